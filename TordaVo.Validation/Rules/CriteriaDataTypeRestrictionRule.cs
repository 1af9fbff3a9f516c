/*
 * Checks a cell against its row's DataTypeSID. A value that the supplied predicate flags is
 * accepted only when the row's data type equals the type this rule was built for, compared without
 * regard to case.
 */
using System;
using System.Data;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class CriteriaDataTypeRestrictionRule : IRule
    {
        private DataTable _table;
        private Predicate<object> _restriction;
        private string _dataType;

        public CriteriaDataTypeRestrictionRule(DataTable table, string dataType, Predicate<object> restriction)
        {
            _table = table;
            _dataType = dataType;
            _restriction = restriction;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            var dataTypeTest = _table.Rows[rowIndex]["DataTypeSID"]?.ToString().ToLower();
            // The row passes when the types match, with a row type of list counting as system code
            // list, or when the predicate returns false. For example, a rule built for Number
            // gives error 002 to a row typed boolean whose value the predicate flags.
            if ((dataTypeTest == "list" ? _dataType.ToLower() == "system code list" : dataTypeTest == _dataType.ToLower()) || !_restriction(value)) return null;
            return new ValidationError(rowIndex, null, property, $"002, The'{value}' value is incorrect because DataType isn't '{_dataType}'", $"Fix the '{property}' value to match '{_dataType}' DataType");
        }
    }
}
