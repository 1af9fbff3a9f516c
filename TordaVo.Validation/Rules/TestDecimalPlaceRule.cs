/*
 * Checks the decimal places cell against the row's DataTypeSID text. Unless that text, trimmed, is
 * exactly 2001, the value must be null. When it is 2001, the value's text must be one of 1 to 4.
 */
using System;
using System.Data;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class TestDecimalPlaceRule : Interfaces.IRule
    {
        private DataTable _table;

        public TestDecimalPlaceRule(DataTable table)
        {
            _table = table;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            string dataTypeSid = _table.Rows[rowIndex]["DataTypeSID"]?.ToString().Trim();

            if (dataTypeSid != "2001" && !Utils.IsNullValue(value))
                return new ValidationError(rowIndex, null, property, $"{property} value '037, {value}' should be NULL because DataTypeSID is not 2001");
            if (dataTypeSid != "2001")
                return null;

            string[] allowedValues = { "1", "2", "3", "4" };
            // The match is on exact text, so 2 passes, while 2.0, 5 or a null value gets error
            // 038.
            if (!Array.Exists(allowedValues, i => i == value?.ToString()))
                return new ValidationError(rowIndex, null, property, $"{property} value '038, {value}' is incorrect, must be a whole number between 0 and 5");

            return null;
        }
    }
}
