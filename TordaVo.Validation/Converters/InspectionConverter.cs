/*
 * Implements IConverter as an identity conversion: Convert hands back the given value itself.
 */
using DevExpress.Xpo;
using TordaVo.SELVOZODev;
using TordaVo.Validation.Interfaces;

namespace TordaVo.Validation.Converters
{
    public class InspectionConverter : IConverter
    {
        public object Convert(object value)
        {
            return value;
        }
    }
}
