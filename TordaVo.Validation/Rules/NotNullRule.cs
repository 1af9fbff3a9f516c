/*
 * Fails a cell that Utils.IsNullValue treats as null, with error 032; any other value passes.
 */
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class NotNullRule : IRule
    {
        public ValidationError Check(string property, object value, int rowIndex)
        {
            return !Utils.IsNullValue(value) ? null : new ValidationError(rowIndex, null, property, "032, Value can't be null");
        }
    }
}
