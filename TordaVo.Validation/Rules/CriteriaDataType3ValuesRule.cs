/*
 * Accepts a data type name only if, ignoring case, it is number, boolean, system code list or
 * list; any other text gives error 001 for the row.
 */
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    internal class CriteriaDataType3ValuesRule : Interfaces.IRule
    {
        public ValidationError Check(string property, object value, int rowIndex)
        {
            var dataType = value.ToString().ToLower();
            if (dataType != "number" && dataType != "boolean" && dataType != "system code list" && dataType != "list")
                return new ValidationError(rowIndex, null, property,
                    $"001, DataTypeSID {value} must be Number, Boolean or System Code List", "Fix the DataTypeSID value");

            return null;
        }
    }
}
