/*
 * Checks that a value is of type T or can be converted to it, and reports error 044 otherwise.
 */
using System;
using TordaVo.Validation.Interfaces;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Rules
{
    public class TypeRule<T> : IRule
    {
        private readonly Type _expectedType;

        public TypeRule()
        {
            _expectedType = typeof(T);
        }

        public ValidationError? Check(string property, object value, int rowIndex)
        {
            // An exact runtime type match skips conversion. For example, with T = int the string
            // "12" converts and passes, while "abc" fails.
            if (value?.GetType() != _expectedType && !CanConvert(value))
                return new ValidationError(
                    rowIndex,
                    null,
                    property,
                    $"044, Wrong type: {value?.GetType().Name} of value '{value}'. Expected type: {_expectedType.Name}",
                    null);
            return null;
        }

        private bool CanConvert(object? value)
        {
            // Values that Utils.IsNullValue accepts count as convertible, so this rule never
            // reports them.
            if (Utils.IsNullValue(value))
                return true;

            if (_expectedType == typeof(bool) && Utils.CanConvertToBool(value))
                return true;

            // Any exception from the conversion attempt means the value is not convertible; the
            // converted result is discarded.
            try
            {
                Convert.ChangeType(value, _expectedType);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
