/*
 * Runs a caller-supplied predicate that sees the property name, the value and the whole table, but
 * not the row index.
 */
using System;
using System.Data;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class TableRule : IRule
    {
        private readonly Func<string, object, DataTable, bool> _predicate;
        private readonly DataTable _table;

        public TableRule(DataTable table, Func<string, object, DataTable, bool> predicate)
        {
            _table = table;
            _predicate = predicate;
        }

        public Func<object, string> ErrorMessage { get; set; }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            // ErrorMessage is called only when the predicate fails, so a rule whose predicate
            // always holds works without it.
            return _predicate(property, value, _table) ? null : new ValidationError(rowIndex, null, property, ErrorMessage(value));
        }
    }
}
