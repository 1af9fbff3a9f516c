/*
 * Allows a non-null value only when the row's DataTypeSID description resolves to the numeric
 * decimal system code ID; a null value always passes.
 */
using System.Data;
using System.Linq;
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class TestDataTypeRequiredRule : Interfaces.IRule
    {
        private DataTable _table;
        private Session _session;

        public TestDataTypeRequiredRule(Session session, DataTable table)
        {
            _session = session;
            _table = table;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            if (Utils.IsNullValue(value)) return null;

            var dataTypeSid = _table.Rows[rowIndex]["DataTypeSID"]?.ToString();

            // The description is looked up among all system codes regardless of type. When none
            // matches, FirstOrDefault yields the ID type's default, which is then compared like
            // any other ID.
            var dataTypeSidValue = _session.Query<HQMS_SysCodes>().Where(s => s.SysCodeDesc == dataTypeSid)
                .Select(s => s.SysCodesID).FirstOrDefault();

            if (dataTypeSidValue != HQMS_MConstants.CriteriaTestDataTypes.NumericDecimalSID)
                return new ValidationError(rowIndex, null, property, $"036, Value '{value}' should be NULL, because DataTypeSID isn't 2001");

            return null;
        }
    }
}
