/*
 * Checks one imported row against the database. The row's CriteriaID, TestID and ItemID must each
 * resolve to an existing record. The criteria and the test must share a data type and, for
 * numeric-decimal criteria, a unit of measure. The same rule runs for several columns, and each
 * failed lookup is reported only when the column being checked is the one that failed. The type
 * and unit comparisons run for every column that gets that far.
 */
using System.Data;
using TordaVo.Validation.Interfaces;
using DevExpress.Xpo;
using TordaVo.Validation.ValidationErrors;
using System.Linq;

namespace TordaVo.Validation.Rules
{
    public class CriteriaItemsTestRule : IRule
    {
        private readonly Session _session;
        private readonly DataTable _table;

        public CriteriaItemsTestRule(Session session, DataTable table)
        {
            _session = session;
            _table = table;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            var criteriaCode = _table.Rows[rowIndex]["CriteriaID"];
            var criteria = _session.Query<SELVOZODev.HQMS_Criteria>().FirstOrDefault(c => c.CriteriaCode == criteriaCode);
            // A missing criteria seen while checking another column does not stop the rule, and
            // the comparisons further down then work with a null criteria.
            if (criteria == null && property == nameof(SELVOZODev.HQMS_ValueTypeMapping.CriteriaID))
            {
                return new ValidationError(
                    rowIndex,
                    null,
                    property,
                    $"006, CriteriaCode {criteriaCode} does not exist in SELVOZO");
            }

            var testCode = _table.Rows[rowIndex]["TestID"];
            var test = _session.Query<SELVOZODev.HQMS_Test>().FirstOrDefault(t => t.TestCode == testCode);
            if (test == null && property == nameof(SELVOZODev.HQMS_ValueTypeMapping.TestID))
            {
                return new ValidationError(
                    rowIndex,
                    null,
                    property,
                    $"007, TestCode {testCode} does not exist in SELVOZO");
            }

            var itemNumber = _table.Rows[rowIndex]["ItemID"];
            var item = _session.Query<SELVOZODev.HQMS_Items_1>().FirstOrDefault(i => i.ItemID == itemNumber);
            if (item == null && property == nameof(SELVOZODev.HQMS_ValueTypeMapping.ItemID))
            {
                return new ValidationError(
                    rowIndex,
                    null,
                    property,
                    $"008, Item Number {itemNumber} does not exist in SELVOZO");
            }

            // Both sides are read through null-conditional access. If both records are missing
            // they compare equal and pass, while a missing record set against one with a data type
            // gives error 009.
            if (criteria?.DataTypeSID != test?.DataTypeSID)
            {
                return new ValidationError(
                    rowIndex,
                    null,
                    property,
                    $"009, Test DataType {test?.DataTypeSID?.SysCodeDesc} doesn't match Criteria DataType {criteria?.DataTypeSID?.SysCodeDesc}");
            }

            // The unit check applies only to number criteria.
            if (criteria?.DataTypeSID?.SysCodesID == HQMS_MConstants.CriteriaTestDataTypes.NumericDecimalSID)
            {
                // When exactly one of the two units is null, the rule returns no error. Error 010
                // follows only when both units are set and they are not equal.
                if (test.UnitOfMeasureSID == null ^ criteria.UnitOfMeasureSID == null)
                {
                    return null;
                }

                if (test?.UnitOfMeasureSID != criteria.UnitOfMeasureSID)
                {
                    return new ValidationError(
                    rowIndex,
                    null,
                    property,
                    $"010, Test UnitOfMeasure {test?.UnitOfMeasureSID?.SysCodeDesc} doesn't match Criteria UnitOfMeasure {criteria.UnitOfMeasureSID?.SysCodeDesc}");
                }
            }

            return null;
        }
    }
}
