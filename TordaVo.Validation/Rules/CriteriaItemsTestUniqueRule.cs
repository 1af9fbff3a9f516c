/*
 * Rejects an imported row whose ItemID and TestID pair already exists, first as an
 * HQMS_CriteriaItems record (error 059) and then in any other row of the same table (error 060); a
 * null result means the row passes.
 */
using System.Data;
using System.Linq;
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    /// <summary>
    /// An item has one criteria per test: the ItemID and TestID pair of a row may stand neither in
    /// HQMS_CriteriaItems nor in another row of the file.
    /// </summary>
    public class CriteriaItemsTestUniqueRule : Interfaces.IRule
    {
        private readonly Session _session;
        private readonly DataTable _table;

        public CriteriaItemsTestUniqueRule(Session session, DataTable table)
        {
            _session = session;
            _table = table;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            // Both keys come from the row itself and the value argument is never read, so the rule
            // gives the same answer on whichever column it is attached to.
            object itemNumber = _table.Rows[rowIndex]["ItemID"];
            object testCode = _table.Rows[rowIndex]["TestID"];

            if (_session.Query<HQMS_CriteriaItems>().Any(c =>
                    c.ItemID.ItemNumber == itemNumber.ToString() && c.TestID.TestCode == testCode.ToString()))
                return new ValidationError(rowIndex, null, property,
                    $"059, Criteria for Item {itemNumber} and Test {testCode} is already in DB", "Remove duplicating row");

            for (var i = 0; i < _table.Rows.Count; i++)
            {
                // Each row of a duplicated pair fails its own check: if rows 0 and 3 are both
                // A1/T5, each of them gets a 060 error.
                if (i != rowIndex && Equals(_table.Rows[i]["ItemID"], itemNumber) && Equals(_table.Rows[i]["TestID"], testCode))
                    return new ValidationError(rowIndex, null, property,
                        $"060, Criteria for Item {itemNumber} and Test {testCode} is duplicated in the file", "Remove duplicating row");
            }

            return null;
        }
    }
}
