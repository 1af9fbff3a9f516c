using DevExpress.Xpo.Metadata;
using System;

namespace TordaVo.ValueConverters
{
    public class None2NullValueConverter : ValueConverter
    {
        public override Type StorageType => typeof(string);

        public override object ConvertFromStorageType(object value) // Gets the value after reading it from the database. 
        {
            return value;
        }

        public override object ConvertToStorageType(object value) // Gets the value before saving it to the database. 
        {
            if (value == null) return null;

            // The match ignores case, so "<NONE>" is stored as null as well; any other value is
            // saved as its text.
            return value.ToString().ToLower() == "<none>" ? null : value.ToString();
        }
    }
}
