using DevExpress.Xpo.Metadata;
using System;

namespace TordaVo.ValueConverters
{
    /// <summary>
    /// Stores 0 as a database null and reads null back as 0, so code never sees a null int.
    /// </summary>
    public class Zero2NullValueConverter : ValueConverter
    {
        public override Type StorageType => typeof(int);

        public override object ConvertFromStorageType(object value) // Gets the value after reading it from the database. 
        {
            // A null read from storage becomes 0.
            return (int?)value == null ? 0 : (int?)value;
        }

        public override object ConvertToStorageType(object value) // Gets the value before saving it to the database. 
        {
            // Both null and 0 are written as null, so a stored 0 and a missing value cannot be
            // told apart.
            return (int?)value == null || (int?)value == 0 ? null : (int?)value;
        }
    }
}
