/*
 * Requires a defect whose DefectCode equals the cell value's text, and does not allow nulls.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Xpo;
using TordaVo.SELVOZODev;

namespace TordaVo.Validation.Rules
{
    public class DefectCodeExistsRule : DbQueryRule<HQMS_Defect>
    {
        public DefectCodeExistsRule(Session session, int defectCode)
            : base(session, CreateDefectCodeCheckExpression(defectCode), true, false)
        {
            GetErrorMessage = v => ($"026, Defect {v} Code {defectCode} does not exist in the SysCode table", null);
        }

        private static Func<string, object, int, Expression<Func<HQMS_Defect, bool>>> CreateDefectCodeCheckExpression(int defectCode)
        {
            // The returned provider ignores the property name and row index and matches on the
            // value alone.
            return (m, v, i) => c => c.DefectCode == v.ToString();
        }
    }
}
