// Stand-in for the DevExpress XPO LINQ provider: the query runs as LINQ to Objects over the
// session's objects, with comparisons and member access made to behave as they do in SQL
// (values compared by value, Equals calls converting as the store does, a null reference in a
// path giving null instead of throwing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DevExpress.Xpo
{
    /// <summary>
    /// Each LINQ operator goes through CreateQuery and gives a new query over the same session, and
    /// the query runs only on enumeration or Execute. The rewriter then swaps the root XPQuery
    /// constant for a list of the session's objects, pending ones included when inTransaction is
    /// set, and passes the rewritten tree to the LINQ to Objects provider.
    /// </summary>
    public class XPQuery<T> : IOrderedQueryable<T>, IQueryProvider
    {
        readonly Session session;
        readonly bool inTransaction;

        public XPQuery(Session session) : this(session, false) { }

        public XPQuery(Session session, bool inTransaction)
        {
            this.session = session;
            this.inTransaction = inTransaction;
            Expression = Expression.Constant(this);
        }

        XPQuery(Session session, bool inTransaction, Expression expression)
        {
            this.session = session;
            this.inTransaction = inTransaction;
            Expression = expression;
        }

        public Type ElementType => typeof(T);
        public Expression Expression { get; }
        public IQueryProvider Provider => this;

        internal IQueryable Source() =>
            session.GetObjects(session.GetClassInfo(typeof(T)), null, inTransaction).Cast<T>().ToList().AsQueryable();

        public IEnumerator<T> GetEnumerator() => Linq.CreateQuery<T>(new SqlLikeRewriter().Visit(Expression)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        static IQueryProvider Linq => Enumerable.Empty<T>().AsQueryable().Provider;

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new XPQuery<TElement>(session, inTransaction, expression);
        public IQueryable CreateQuery(Expression expression) => throw new NotSupportedException();
        public TResult Execute<TResult>(Expression expression) => Linq.Execute<TResult>(new SqlLikeRewriter().Visit(expression));
        public object Execute(Expression expression) => throw new NotSupportedException();
    }

    class SqlLikeRewriter : ExpressionVisitor
    {
        protected override Expression VisitConstant(ConstantExpression node) =>
            node.Value is IQueryable query && query.GetType().IsGenericType && query.GetType().GetGenericTypeDefinition() == typeof(XPQuery<>)
                ? Expression.Constant(query.GetType().GetMethod("Source", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(query, null))
                : node;

        protected override Expression VisitBinary(BinaryExpression node)
        {
            if ((node.NodeType == ExpressionType.Equal || node.NodeType == ExpressionType.NotEqual) && node.Method == null
                && !node.Left.Type.IsValueType && !node.Right.Type.IsValueType)
            {
                Expression equals = Expression.Call(typeof(object).GetMethod(nameof(Equals), new[] { typeof(object), typeof(object) }),
                    Expression.Convert(Visit(node.Left), typeof(object)), Expression.Convert(Visit(node.Right), typeof(object)));
                return node.NodeType == ExpressionType.Equal ? equals : Expression.Not(equals);
            }
            return base.VisitBinary(node);
        }

        static bool NeedsGuard(Expression inner) =>
            inner != null && !inner.Type.IsValueType && !(inner is ConstantExpression) && !(inner is ParameterExpression);

        static Expression Guard(Expression inner, Expression access, Type type) =>
            Expression.Condition(Expression.Equal(inner, Expression.Constant(null, inner.Type)), Expression.Default(type), access);

        protected override Expression VisitMember(MemberExpression node)
        {
            var inner = Visit(node.Expression);
            return NeedsGuard(node.Expression) ? Guard(inner, node.Update(inner), node.Type) : node.Update(inner);
        }

        static bool SqlEquals(object left, object right) => DevExpress.Data.Filtering.CriteriaOperator.Compare(left, right) == 0;

        protected override Expression VisitMethodCall(MethodCallExpression node)
        {
            if (node.Method.Name == nameof(Equals) && node.Object != null && node.Arguments.Count == 1)
                return Expression.Call(typeof(SqlLikeRewriter).GetMethod(nameof(SqlEquals), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static),
                    Expression.Convert(Visit(node.Object), typeof(object)), Expression.Convert(Visit(node.Arguments[0]), typeof(object)));
            var inner = Visit(node.Object);
            var call = node.Update(inner, node.Arguments.Select(Visit));
            return NeedsGuard(node.Object) && node.Type != typeof(void) ? Guard(inner, call, node.Type) : call;
        }
    }
}
