/*
 * Checks one imported row's comparison operator for a criteria evaluation. The value must be
 * exactly "<" or ">". It must not already exist as an active evaluation in the database for the
 * row's CriteriaID code. It must not repeat an earlier row of the same table that has the same
 * operator and CriteriaID.
 */
using System.Data;
using System.Linq;
using TordaVo.Validation.Interfaces;
using DevExpress.Xpo;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class CriteriaEvaluationOperatorRule : IRule
    {
        private readonly Session _session;
        private readonly DataTable _table;

        public CriteriaEvaluationOperatorRule(Session session, DataTable table)
        {
            this._session = session;
            this._table = table;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            var stringValue = value?.ToString();

            // A null value gives a null string and also fails here, so the row gets error 005
            // before any lookup is made.
            if (stringValue != "<" && stringValue != ">")
            {
                return new ValidationError(rowIndex, null, property, $"005, Value {value} is incorrect. Operator can only be < or >");
            }

            // The criteria code comes from the same row's CriteriaID column, and both duplicate
            // checks below compare on this string.
            var criteriaCode = _table.Rows[rowIndex]["CriteriaID"]?.ToString();

            if (_session.Query<SELVOZODev.HQMS_CriteriaEvaluation>().Any(ce =>
                ce.Operator == stringValue &&
                ce.IsActive == true &&
                ce.CriteriaID.CriteriaCode == criteriaCode))
            {
                return new ValidationError(
                    rowIndex,
                    null,
                    property,
                    $"003, '{stringValue}' Operator is already in DB for '{criteriaCode}' Criteria",
                    $"Remove duplicating operator row");
            }

            // Only rows before this one are scanned, so the first of two duplicates passes and the
            // later one is flagged. With rows 0 and 1 both holding ">" for criteria C1, row 0
            // returns null and row 1 gets error 004.
            for (var checkedRowIndex = 0; checkedRowIndex < rowIndex; checkedRowIndex++)
            {
                var rowOperator = _table.Rows[checkedRowIndex]["Operator"]?.ToString();

                if (rowOperator == stringValue)
                {
                    if (_table.Rows[checkedRowIndex]["CriteriaID"]?.ToString() == criteriaCode)
                    {
                        return new ValidationError(
                            rowIndex,
                            null,
                            property,
                            $"004, '{stringValue}' Operator is already added for '{criteriaCode}' Criteria",
                            $"Remove duplicating operator row");
                    }
                }
            }

            return null;
        }
    }
}
