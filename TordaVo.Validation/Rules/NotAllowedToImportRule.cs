/*
 * Flags a column that must not be imported. Whenever the table has a column named exactly like the
 * property, the row gets a NotAllowedColumnValidationError, whatever the cell holds.
 */
using System.Data;
using System.Linq;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class NotAllowedToImportRule : IRule
    {
        private readonly DataTable _table;

        public NotAllowedToImportRule(DataTable table)
        {
            _table = table;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            if (!_table.Columns.OfType<DataColumn>().Any(c => c.ColumnName == property))
                return null;

            return new NotAllowedColumnValidationError(rowIndex, null, property);
        }
    }
}
