/*
 * Checks that a row's Value cell can be read as the type named by the checked DataTypeSID value. A
 * number must parse as a decimal, and a boolean must pass Utils.CanConvertToBool. A system code
 * list or list value must be the description of a system code of the row's SysCodeTypeSID type.
 * Unknown types and null pass, while the known types require the Value column.
 */
using System;
using System.Data;
using DevExpress.Xpo;
using TordaVo.Validation.Extensions;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class DataTypeValueRule : IRule
    {
        private readonly DataTable _table;
        private readonly Session _session;

        public DataTypeValueRule(DataTable table, Session session)
        {
            _table = table;
            _session = session;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            var val = value?.ToString().ToLower();
            if (val != "number" && val != "boolean" && val != "system code list" && val != "list") return null;
            if (_table.Columns.Contains("Value") == false) return new ValidationError(rowIndex, null, property, $"023, Datatype is '{val}' but no Value column", "Add the Value column");

            string v = _table.Rows[rowIndex]["Value"]?.ToString();
            // Built once and shared by the number and boolean branches, which report the same 024
            // message.
            var error = new ValidationError(rowIndex, null, property, $"024, Can't convert Value '{v}' to {val} type");
            switch (val)
            {
                case "number":
                    // This overload parses with the current culture, so the accepted decimal
                    // separator follows the machine's settings.
                    if (!decimal.TryParse(v, out var _))
                        return error;

                    return null;
                case "boolean":
                    if (!Utils.CanConvertToBool(v))
                        return error;

                    return null;
                case "system code list":
                case "list":
                    // Without a SysCodeTypeSID column the type is not found.
                    var s = _table.Columns.Contains("SysCodeTypeSID") ? _table.Rows[rowIndex]["SysCodeTypeSID"]?.ToString() : null;
                    var sysID = _session.SysCodeIdByDescription(s);
                    if (sysID == 0)
                        return new ValidationError(rowIndex, null, property,
                            $"025, Datatype is 'System Code List' and systemcodeTypeSID {s} is not in HQMS_SysCodes");

                    // Delegates to SysCodeExistsRule with nulls disallowed, so an empty Value
                    // fails. The error it returns names the Value column instead of the checked
                    // one.
                    return new SysCodeExistsRule(_session, sysID, false).Check("Value", v, rowIndex);
                default:
                    return null;
            }
        }
    }
}
