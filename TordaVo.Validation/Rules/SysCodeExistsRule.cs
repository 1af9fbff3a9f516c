/*
 * Requires a system code of the given type whose description equals the cell value's text. Nulls
 * pass unless allowNulls is false, and exceptionCheck can exempt whole rows by index.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Xpo;
using TordaVo.SELVOZODev;

namespace TordaVo.Validation.Rules
{
    public class SysCodeExistsRule : DbQueryRule<HQMS_SysCodes>
    {
        public SysCodeExistsRule(Session session, int sysCodeType, bool allowNulls = true, Func<int, bool> exceptionCheck = null)
            : base(session, CreateSysCodeCheckExpression(sysCodeType), true, allowNulls, exceptionCheck)
        {
            GetErrorMessage = v => ($"033, SysCode {v} of type {sysCodeType} does not exist in the SysCode table", null);
        }

        private static Func<string, object, int, Expression<Func<HQMS_SysCodes, bool>>> CreateSysCodeCheckExpression(int sysCodeType)
        {
            // Matching is on both type and description, so the same description under another type
            // does not count.
            return (m, v, i) => c => c.SysCodeType == sysCodeType && c.SysCodeDesc == v.ToString();
        }
    }
}
