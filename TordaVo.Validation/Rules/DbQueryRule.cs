/*
 * Base for rules that answer by running one query over persistent objects of type T. The query
 * predicate is built on each call from the property name, cell value and row index. The rule
 * either requires a match or forbids one, and subclasses supply the error text through
 * GetErrorMessage.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Xpo;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class DbQueryRule<T> : IRule
    {
        protected readonly Session _session;

        private readonly Func<string, object, int, Expression<Func<T, bool>>> _expressionProvider;

        private readonly bool _checkForExists;
        private readonly Func<int, bool> _exceptionCheck;

        private bool _allowNulls;

        public DbQueryRule(Session session, Func<string, object, int, Expression<Func<T, bool>>> expressionProvider, bool checkForExists, bool allowNulls, Func<int, bool> exceptionCheck = null)
        {
            _session = session;
            _expressionProvider = expressionProvider;
            _checkForExists = checkForExists;
            _allowNulls = allowNulls;
            _exceptionCheck = exceptionCheck;
        }

        /// <summary>
        /// Called first in every Check and outside the try, so it must be assigned before any check
        /// runs; each subclass here sets it in its constructor.
        /// </summary>
        public Func<object, (string error, string note)> GetErrorMessage { get; set; }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            var error = GetErrorMessage(value);

            var validationError = new ValidationError(rowIndex, null, property, error.error, error.note);

            try
            {
                if (_exceptionCheck?.Invoke(rowIndex) == true)
                    return null;

                if (Utils.IsNullValue(value) && _allowNulls)
                    return null;

                // The exclusive-or gives an error when existence is required and nothing matches,
                // or when existence is forbidden and something does.
                if (_checkForExists ^ _session.Query<T>().Any(_expressionProvider(property, value, rowIndex)))
                    return validationError;

                return null;
            }
            catch (Exception)
            {
                // Any failure while building or running the query fails an existence check but
                // passes an absence check.
                if (_checkForExists)
                    return validationError;
                return null;
            }
        }
    }
}
