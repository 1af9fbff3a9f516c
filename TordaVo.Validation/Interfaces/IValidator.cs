/*
 * A factory builds an IValidator from XPO class metadata and lists the class names it supports. A
 * validator checks either one value at a given row or a whole table; the table check takes a
 * progress reporter and a cancellation token.
 */
using System.Collections.Generic;
using TordaVo.Validation.ValidationErrors;

namespace TordaVo.Validation.Interfaces
{
    public interface IValidatorFactory
    {
        IValidator CreateValidator(DevExpress.Xpo.Metadata.XPClassInfo type);

        IEnumerable<string> SupportedClasses { get; }
    }

    public interface IValidator
    {
        string KeyColumn { get; }
        ValidationError[] Validate(string? propertyName, object? value, int rowIndex);

        ValidationError[] ValidateTable(IProgressWithTotal<int> progress, System.Threading.CancellationToken cancellationToken);
    }
}
