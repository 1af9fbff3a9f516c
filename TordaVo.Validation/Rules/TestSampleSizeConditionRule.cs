/*
 * Decides whether a value may be set, based on the row's SampleSizeSID. Its description is
 * resolved to a system code ID, which is then looked up in two caller-supplied lists. An ID in the
 * null list forbids a value, an ID in the not-null list requires one, and any other ID allows
 * both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class TestSampleSizeConditionRule : Interfaces.IRule
    {
        private readonly Session _session;
        private readonly DataTable _table;
        private readonly IEnumerable<int> _nullValues;
        private readonly IEnumerable<int> _notNullValues;

        public TestSampleSizeConditionRule(Session session, DataTable table, IEnumerable<int> nullValues, IEnumerable<int> notNullValues )
        {
            _session = session;
            _table = table;
            _nullValues = nullValues;
            _notNullValues = notNullValues;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            var sampleSizeSid = _table.Rows[rowIndex]["SampleSizeSID"]?.ToString();
            // An unmatched description gives the default ID, so such a row is constrained only if
            // the lists contain that default.
            var dataTypeSid = _session.Query<HQMS_SysCodes>().Where(s => s.SysCodeDesc == sampleSizeSid).Select(s => s.SysCodesID).FirstOrDefault();
            if (!Utils.IsNullValue(value))
            {
                if (_nullValues.Contains(dataTypeSid))
                    return new ValidationError(rowIndex, null, property, $"039, '{value}' must be NULL because SampleSizeSID is '{dataTypeSid}'");
            }
            else
            {
                // For example, with notNullValues holding 5 and SampleSizeSID resolving to 5, a
                // null value gets error 040.
                if (_notNullValues.Contains(dataTypeSid))
                    return new ValidationError(rowIndex, null, property, $"040, Can't be NULL because SampleSizeSID is '{dataTypeSid}'");
            }
                
            return null;
        }
    }
}
