/*
 * For rows whose data type is system code list or list, requires a SysCodeTypeSID column and
 * checks that the row's SysCodeTypeSID description resolves to a system code type ID. Other data
 * types, and a null value, pass.
 */
using System.Data;
using DevExpress.Xpo;
using TordaVo.Validation.Extensions;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class DataTypeSysCodeRule : IRule
    {
        private readonly Session _session;
        private readonly DataTable _table;

        public DataTypeSysCodeRule(Session session, DataTable table)
        {
            _session = session;
            _table = table;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            var val = value?.ToString().ToLower();
            if (val != "system code list" && val != "list") return null;

            // A missing column fails every such row rather than reaching the cell lookup below.
            if (_table.Columns.Contains("SysCodeTypeSID") == false) return new ValidationError(rowIndex, null, property, "020, Datatype is 'System Code List' but there is no SysCodeTypeSID column", "Add SysCodeTypeSID column");

            var s = _table.Rows[rowIndex]["SysCodeTypeSID"]?.ToString();
            var sysID = _session.SysCodeIdByDescription(s);

            // Any ID of zero or less from the lookup counts as not found.
            return sysID <= 0
                ? new ValidationError(rowIndex, null, property,
                    $"021, Datatype is 'System Code List' and systemcodeTypeSID {s} is not in HQMS_SysCodes")
                : null;
        }
    }
}
