/*
 * Rejects a value whose text is longer than the given limit.
 */
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    /// <summary>
    /// Null values pass: a null length is never over the limit.
    /// </summary>
    public class MaxLength : Interfaces.IRule
    {
        private readonly int _maxLength;

        public MaxLength(int maxLength)
        {
            _maxLength = maxLength;
        }

        public ValidationError Check(string property, object value, int rowIndex)
        {
            int? length = value?.ToString().Length; 
            // The limit is inclusive: with a maximum of 5, 'abcde' passes and 'abcdef' (6
            // characters) gets error 028.
            if (length == null || length <= _maxLength) return null;

            return new ValidationError(rowIndex, null, property, $"028, Length of '{value}': {value.ToString().Length}. Max Length: {_maxLength:G}");
        }
    }
}
