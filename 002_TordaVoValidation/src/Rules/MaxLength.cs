using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    /// <summary>
    /// Null values pass, because the lifted comparison with a null length is false.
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
            int maxLength = _maxLength;
            // A null length makes "<=" false, but "value?." keeps null from reaching the message.
            if (length <= maxLength) return null;

            return new ValidationError(rowIndex, null, property, $"028, Length of '{value}': {value.ToString().Length}. Max Length: {_maxLength:G}");
        }
    }
}
