/*
 * Rejects a row whose CriteriaID and TestID pair already exists as a criteria-test link in the
 * database, or appears on another row of the same table.
 */
using System.Data;
using System.Linq;
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class CriteriaTestUniqueRule : Interfaces.IRule
    {
        private readonly Session _session;
        
        private readonly DataTable _table;

        public CriteriaTestUniqueRule(Session session, DataTable table)
        {
            _session = session;
            _table = table;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            object testCode = _table.Rows[rowIndex]["TestID"];
            object criteriaCode = _table.Rows[rowIndex]["CriteriaID"];

            // Both codes are compared as text against the linked records' codes. The database
            // check runs first, so a pair that is both stored and repeated in the file reports 018
            // only.
            var exists = _session.Query<HQMS_CriteriaTest>().Any(c =>
                c.CriteriaID.CriteriaCode == criteriaCode.ToString() && c.TestID.TestCode == testCode.ToString());
            if (exists)
                return new ValidationError(rowIndex, null, property,
                    $"018, Record for Criteria {criteriaCode} and Test {testCode} is already in DB",
                    "Remove duplicating row");

            // The index counter lets the scan skip the row itself. The scan compares raw cell
            // values, so rows 2 and 5 holding the same pair each get error 019 on their own check.
            int i = 0;
            foreach (DataRow row in _table.Rows)
            {
                if (i != rowIndex && Equals(row["CriteriaID"], criteriaCode) && Equals(row["TestID"], testCode))
                    return new ValidationError(rowIndex, null, property,
                        $"019, Record for Criteria {criteriaCode} and Test {testCode} is duplicated in the file",
                        "Remove duplicating row");
                i++;
            }

            return null;
        }
    }
}
