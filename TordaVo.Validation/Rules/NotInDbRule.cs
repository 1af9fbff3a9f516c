/*
 * Forbids a cell value that already exists in the database for the property of T with the same
 * name, reporting error 031.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using DevExpress.Xpo;

namespace TordaVo.Validation.Rules
{
    public class NotInDbRule<T> : DbQueryRule<T>
    {
        public NotInDbRule(Session session)
            : base(session, CreateExistsExpression(), false, false)
        {
            GetErrorMessage = v => ($"031, {v} already exists in DB", "Remove duplicating row");
        }

        private static Func<string, object, int, Expression<Func<T, bool>>> CreateExistsExpression()
        {
            // The property name becomes a member access on T. A name with no matching property
            // makes Expression.Property throw, and the base rule then passes the row because this
            // is an absence check.
            return (m, v, i) =>
            {
                // type => type.m.Equals(v);

                // type
                ParameterExpression type = Expression.Parameter(typeof(T), "type");

                // type.m
                MemberExpression leftSide = Expression.Property(type, m);

                // type.m.Equals(v)
                ConstantExpression rightSide = Expression.Constant(v, typeof(object));
                // Equals(object) is taken from object, so the call is the virtual Equals on the
                // property value, with the cell value typed as object.
                MethodInfo equalsMethod = typeof(object).GetMethod(nameof(Equals), new[] { typeof(object) });
                var body = Expression.Call(leftSide, equalsMethod, rightSide);

                return Expression.Lambda<Func<T, bool>>(body, type);
            };
        }
    }
}
