/*
 * Loads the criteria and test records named by a row's CriteriaID and TestID and checks that they
 * agree. The rule is meant to sit on either of those two columns. A missing record is reported
 * only on its own column and the other column passes, so each problem appears once. When both
 * records exist, their data types must match, and for the numeric decimal type their units of
 * measure must match too.
 */
using System.Data;
using System.Linq;
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class CriteriaTestRule : Interfaces.IRule
    {
        private readonly Session _session;
        private readonly DataTable _table;

        public CriteriaTestRule(Session session, DataTable table)
        {
            _session = session;
            _table = table;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            var criteriaCode = _table.Rows[rowIndex]["CriteriaID"];
            var hqmsCriteria = _session.Query<HQMS_Criteria>().FirstOrDefault(c => c.CriteriaCode == criteriaCode);
            if (hqmsCriteria == null && property == "CriteriaID")
                return new ValidationError(rowIndex,
                    null, property, $"014, CriteriaCode {criteriaCode} does not exist");

            if (hqmsCriteria == null && property == "TestID")
                return null;

            var testCode = _table.Rows[rowIndex]["TestID"];
            var hqmsTest = _session.Query<HQMS_Test>().FirstOrDefault(t => t.TestCode == testCode);
            if (hqmsTest == null && property == "TestID")
                return new ValidationError(rowIndex, null, property, $"015, TestCode {testCode} not exists in DB");

            if (hqmsTest == null && property == "CriteriaID")
                return null;

            // For the CriteriaID and TestID columns, both records are known to exist here, because
            // each missing case returned above.
            if (hqmsCriteria?.DataTypeSID != hqmsTest?.DataTypeSID)
                return new ValidationError(rowIndex, null, property,
                    $"016, Test DataType {hqmsTest?.DataTypeSID?.SysCodeDesc} doesn't match Criteria DataType {hqmsCriteria?.DataTypeSID?.SysCodeDesc}");

            // ReSharper disable once PossibleNullReferenceException
            if (hqmsCriteria?.DataTypeSID?.SysCodesID == HQMS_MConstants.CriteriaTestDataTypes.NumericDecimalSID)
            {
                // e.g. UnitOfMeasureSID can be null in csv
                if (hqmsTest?.UnitOfMeasureSID == null ^ hqmsCriteria.UnitOfMeasureSID == null) return null;

                // Units are compared only when both are set or both are null. If exactly one side
                // has a unit, the exclusive-or check just above passes the row, for example a test
                // with a unit paired with a criteria without one.
                if (hqmsTest?.UnitOfMeasureSID != hqmsCriteria.UnitOfMeasureSID)
                    return new ValidationError(rowIndex, null, property,
                        $"017, Test UnitOfMeasure {hqmsTest?.UnitOfMeasureSID?.SysCodeDesc} doesn't match Criteria UnitOfMeasure {hqmsCriteria.UnitOfMeasureSID?.SysCodeDesc}");
            }

            return null;
        }
    }
}
