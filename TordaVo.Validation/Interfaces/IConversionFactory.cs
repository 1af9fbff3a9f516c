/*
 * Contracts for building an IConverter from XPO class metadata and applying it to single values.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace TordaVo.Validation.Interfaces
{
    public interface IConversionFactory
    {
        IConverter CreateConverter(XPClassInfo type);
    }

    public interface IConverter
    {
        object Convert(object value);
    }
}
