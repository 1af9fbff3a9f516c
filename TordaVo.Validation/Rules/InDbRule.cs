/*
 * Requires that the caller's query finds at least one record and reports error 027 with the cell
 * value; nulls fail unless allowNulls is set.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Xpo;

namespace TordaVo.Validation.Rules
{
    public class InDbRule<T> : DbQueryRule<T>
    {
        public InDbRule(Session session, Func<string, object, int, Expression<Func<T, bool>>> expressionProvider, bool allowNulls = false)
            : base(session, expressionProvider, true, allowNulls)
        {
            GetErrorMessage = v => ($"027, {v} does not exist in DB", null);
        }
    }
}
