/*
 * A single-value check at a given row, returning a ValidationError, or null when the value is
 * valid.
 */
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Interfaces
{
    public interface IRule
    {
        ValidationError? Check(string property, object value, int rowIndex);
    }
}
