/*
 * For the system code list, list and boolean data types, requires the row's NegativeTolerance and
 * PositiveTolerance cells to be null; other types and a null value pass.
 */
using System.Data;
using System.Linq;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class DataTypeToleranceRule : IRule
    {
        private readonly DataTable _table;

        public DataTypeToleranceRule(DataTable table)
        {
            _table = table;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            var val = value?.ToString().ToLower();
            if (val != "system code list" && val != "list" && val != "boolean") return null;

            // Each column yields a message or null. Blank results are dropped and the rest are
            // joined with commas, so a boolean row with both tolerances set gets one error holding
            // two 022 messages.
            string message = string.Join(", ", new string[]
            {
                CheckColumnForNull(rowIndex, "NegativeTolerance", val),
                CheckColumnForNull(rowIndex, "PositiveTolerance", val)
            }.Where(r => !string.IsNullOrWhiteSpace(r)));

            return string.IsNullOrWhiteSpace(message) ? null : new ValidationError(rowIndex, null, property, message);
        }

        private string CheckColumnForNull(int rowIndex, string columnName, string dataType)
        {
            // A table without the column has nothing to check, so the column is skipped rather
            // than failing.
            if (!_table.Columns.Contains(columnName))
                return null;

            if (!Utils.IsNullValue(_table.Rows[rowIndex][columnName]))
                return $"022, DataType is {dataType} but {columnName} isn't NULL";


            return null;
        }
    }
}
