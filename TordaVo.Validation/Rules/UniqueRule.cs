/*
 * A table rule that passes a value unless at least two non-empty cells of the named column equal
 * it.
 */
using System;
using System.Data;
using System.Linq;

namespace TordaVo.Validation.Rules
{
    public class UniqueRule : TableRule
    {
        public UniqueRule(DataTable table) : base(
            table,
            (member, value, dataTable) =>
            {
                // A missing column is a usage error, so this throws rather than reporting a
                // validation error.
                if (!dataTable.Columns.Contains(member))
                    throw new ArgumentException("053, Table doesn't contain " + member + " column");

                var foundValue = false;

                foreach (DataRow row in dataTable.Rows)
                {
                    var itemValue = row[member];
                    if (Utils.IsNullValue(itemValue) || !Equals(itemValue, value))
                        continue;

                    // For example, with column values 5, 5, 7, checking 5 returns false at the
                    // second match, while 7 or an absent value returns true.
                    if (foundValue)
                        return false;

                    foundValue = true;
                }

                return true;
            }
        )
        {
            ErrorMessage = v => $"Duplicated value: {v}";
        }
    }
}
