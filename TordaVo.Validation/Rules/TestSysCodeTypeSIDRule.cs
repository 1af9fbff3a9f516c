/*
 * Validates a column whose required presence depends on the same row's DataTypeSID. The row's data
 * type description is resolved to a SysCode ID. Only the collection data type allows a value here,
 * and it then demands one that names an existing system code.
 */
using System.Data;
using System.Linq;
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using TordaVo.Validation.Extensions;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class TestSysCodeTypeSIDRule : IRule
    {
        private DataTable _table;
        private Session _session;

        public TestSysCodeTypeSIDRule(Session session, DataTable table)
        {
            _session = session;
            _table = table;
        }

        public ValidationError? Check(string property, object value, int rowIndex)
        {
            // rowIndex must address a row of the table passed to the constructor, and that table
            // must have a DataTypeSID column.
            var dataTypeSid = _table.Rows[rowIndex]["DataTypeSID"]?.ToString();

            // Unlike SysCodeIdByDescription, this lookup has no type or ID range filter; 0 means
            // no description matched.
            var dataTypeSysCodeId = _session.Query<HQMS_SysCodes>()
                .Where(s => s.SysCodeDesc == dataTypeSid)
                .Select(s => s.SysCodesID)
                .FirstOrDefault();

            if (dataTypeSysCodeId != HQMS_MConstants.CriteriaTestDataTypes.SysCodeCollectionSID)
                return Utils.IsNullValue(value)
                    ? null
                    : new ValidationError(rowIndex, null, property, $"041, '{value}' must be NULL because DataTypeSID is '{dataTypeSysCodeId}'", null);

            if (Utils.IsNullValue(value))
                return new ValidationError(rowIndex, null, property, $"042, Can't be NULL because SampleSizeSID is '{dataTypeSysCodeId}'", null);

            if (_session.SysCodeIdByDescription(value?.ToString()) == 0)
                return new ValidationError(rowIndex, null, property, $"043, Can't find SysCode '{value}'", null);

            return null;
        }
    }
}
