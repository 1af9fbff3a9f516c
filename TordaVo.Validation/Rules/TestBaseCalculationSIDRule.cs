/*
 * Ties BaseCalculationSID to the row's BaseDataTest flag: when Utils.ToBool reads the flag as true
 * the value is required, and otherwise it must be null.
 */
using System.Data;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class TestBaseCalculationSIDRule : IRule
    {
        private readonly DataTable _table;

        public TestBaseCalculationSIDRule(DataTable table)
        {
            _table = table;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            var baseDataTest = Utils.ToBool(_table.Rows[rowIndex]["BaseDataTest"]);
            // The two checks cover the failing combinations: true with null gives 034, and false
            // with a value gives 035. True with a value and false with null both pass.
            if (baseDataTest && Utils.IsNullValue(value))
                return new ValidationError(rowIndex, null, property,
                    "034, BaseCalculationSID is required because BaseDataTest is true");

            if (!baseDataTest && !Utils.IsNullValue(value))
                return new ValidationError(rowIndex, null, property,
                    $"035, BaseCalculationSID '{value}' because BaseDataTest is false");

            return null;
        }
    }
}
