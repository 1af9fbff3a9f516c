using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

namespace TordaVo.Validation.Interfaces
{
    /// <summary>
    /// Maps model object data properties to table key field
    /// </summary>
    public interface IKeyMapper
    {
        /// <summary>
        /// Return object property names whose members are compared to determine the referenced object
        /// </summary>
        /// <param name="type">Type of object.</param>
        /// <returns>Enumerable of key components names for the referenced type.</returns>
        IEnumerable<string> GetKeysFields(Type type);

        /// <summary>
        /// Try to get a object over mapping key info
        /// </summary>
        /// <param name="session">pointer to master object session.</param>
        /// <param name="propertyType">Type of object.</param>
        /// <param name="classInfo">Mapped class information.</param>
        /// <param name="key">Foreign key value.</param>
        /// <returns>Return the object, or null if object not found.</returns>
        object TryToGetObjectByMappedKey(Session session, Type propertyType, XPClassInfo classInfo, object key);
    }
}
