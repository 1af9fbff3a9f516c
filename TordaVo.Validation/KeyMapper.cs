/*
 * Resolves an imported value to a persistent object through alternative lookup fields that are
 * configured per type. This lets a file refer to a related record by a field other than its
 * primary key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using TordaVo.Validation.Interfaces;

namespace TordaVo.Validation
{
    public class KeyMapper : IKeyMapper
    {
        /// <summary>
        /// Per type, the member names to try in order as lookup keys.
        /// </summary>
        private readonly IDictionary<Type, IEnumerable<string>> _keyMaps;

        public KeyMapper(IDictionary<Type, IEnumerable<string>> keyMaps)
        {
            if (keyMaps == null)
                throw new ArgumentNullException(nameof(keyMaps));

            _keyMaps = keyMaps;
        }

        /// <summary>
        /// An unmapped type yields an empty sequence, so callers simply loop zero times.
        /// </summary>
        public IEnumerable<string> GetKeysFields(Type type)
        {
            return !_keyMaps.TryGetValue(type, out var keys) ? Enumerable.Empty<string>() : keys;
        }

        /// <summary>
        /// Tries each mapped field in order. The first field whose member lookup, conversion and
        /// query complete without throwing wins, even if FindObject finds nothing and returns null.
        /// Example: with fields Code then Name, if converting the key to Code's type throws, Name
        /// is tried next. If every field throws, or none are mapped, the original key is returned
        /// unchanged rather than null.
        /// </summary>
        public object TryToGetObjectByMappedKey(Session session, Type propertyType, XPClassInfo classInfo, object key)
        {
            var keyFields = GetKeysFields(propertyType);
            foreach (var field in keyFields)
            {
                try
                {
                    var fieldType = classInfo.GetMember(field).MemberType;
                    var typedKey = Convert.ChangeType(key, fieldType);
                    key = session.FindObject(propertyType, CriteriaOperator.Parse($"{field}=?", typedKey));
                    break;
                }
                catch
                {
                    continue;
                }
            }

            return key;
        }
    }
}
