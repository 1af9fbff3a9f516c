// Stand-in for the DevExpress XPO library (not served by any registry here): the mapping attributes
// and the class/member metadata that XPO builds by reflection from them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;

namespace DevExpress.Xpo
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class KeyAttribute : Attribute
    {
        public KeyAttribute() { }
        public KeyAttribute(bool autoGenerate) { AutoGenerate = autoGenerate; }
        public bool AutoGenerate { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class)]
    public class PersistentAttribute : Attribute
    {
        public PersistentAttribute() { }
        public PersistentAttribute(string mapTo) { MapTo = mapTo; }
        public string MapTo { get; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class)]
    public class NonPersistentAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public class AssociationAttribute : Attribute
    {
        public AssociationAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AggregatedAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public class DelayedAttribute : Attribute
    {
        public DelayedAttribute() { }
        /// <summary>
        /// The argument is discarded and no UpdateModifiedOnly property is kept, unlike XPO's
        /// DelayedAttribute, which exposes it.
        /// </summary>
        public DelayedAttribute(bool updateModifiedOnly) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class SizeAttribute : Attribute
    {
        public const int Unlimited = -1;
        public SizeAttribute(int size) { Size = size; }
        public int Size { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ValueConverterAttribute : Attribute
    {
        public ValueConverterAttribute(Type converterType) { Converter = (ValueConverter)Activator.CreateInstance(converterType); }
        public ValueConverter Converter { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class MemberDesignTimeVisibilityAttribute : Attribute
    {
        /// <summary>
        /// The flag is discarded here, whereas XPO's attribute stores it.
        /// </summary>
        public MemberDesignTimeVisibilityAttribute(bool visible) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnDbDefaultValueAttribute : Attribute
    {
        /// <summary>
        /// The default value is discarded here, whereas XPO's attribute stores it and uses it when
        /// it creates the column.
        /// </summary>
        public ColumnDbDefaultValueAttribute(string value) { }
    }
}

namespace DevExpress.Xpo.Metadata
{
    public enum NullableBehavior { Default, AlwaysAllowNulls, ByUnderlyingType }

    public abstract class ValueConverter
    {
        public abstract Type StorageType { get; }
        public abstract object ConvertToStorageType(object value);
        public abstract object ConvertFromStorageType(object value);
    }

    public class XPDictionary
    {
        readonly Dictionary<Type, XPClassInfo> classes = new Dictionary<Type, XPClassInfo>();
        public NullableBehavior NullableBehavior { get; set; }

        public XPClassInfo GetClassInfo(Type type)
        {
            lock (classes)
            {
                if (!classes.TryGetValue(type, out var info))
                {
                    info = new XPClassInfo(this, type);
                    classes[type] = info;
                    info.Build();
                }
                return info;
            }
        }

        public XPClassInfo[] CollectClassInfos(params Type[] types) => types.Select(GetClassInfo).ToArray();

        public XPClassInfo[] GetDataStoreSchema(params Type[] types) => CollectClassInfos(types);
    }

    public class ReflectionDictionary : XPDictionary { }

    public class XPClassInfo
    {
        readonly List<XPMemberInfo> members = new List<XPMemberInfo>();

        internal XPClassInfo(XPDictionary dictionary, Type type)
        {
            Dictionary = dictionary;
            ClassType = type;
            TableName = type.GetCustomAttribute<PersistentAttribute>()?.MapTo ?? type.Name;
        }

        internal void Build()
        {
            foreach (var property in ClassType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.DeclaringType == typeof(XPBaseObject) || property.DeclaringType == typeof(XPLiteObject)
                    || property.GetIndexParameters().Length > 0)
                    continue;
                members.Add(new XPMemberInfo(this, property));
            }
            KeyProperty = members.FirstOrDefault(m => m.IsKey);
        }

        public XPDictionary Dictionary { get; }
        public Type ClassType { get; }
        public string TableName { get; }
        public XPMemberInfo KeyProperty { get; private set; }
        public IEnumerable<XPMemberInfo> Members => members;
        public IEnumerable<XPMemberInfo> PersistentProperties => members.Where(m => m.IsPersistent);
        public ICollection ObjectProperties => members.Where(m => m.IsPersistent && m.ReferenceType != null).ToList();

        public XPMemberInfo FindMember(string name) => members.FirstOrDefault(m => m.Name == name);

        public XPMemberInfo GetMember(string name) =>
            FindMember(name) ?? throw new ArgumentException($"Member {name} not found in {ClassType.Name}");

        public object CreateNewObject(Session session) => Activator.CreateInstance(ClassType, session);

        public object GetId(object obj) => KeyProperty?.GetValue(obj);

        public override string ToString() => ClassType.FullName;
    }

    public class XPMemberInfo
    {
        readonly PropertyInfo property;
        readonly Dictionary<string, Attribute> attributes;

        internal XPMemberInfo(XPClassInfo owner, PropertyInfo property)
        {
            Owner = owner;
            this.property = property;
            attributes = property?.GetCustomAttributes(true).OfType<Attribute>()
                .GroupBy(a => a.GetType().Name).ToDictionary(g => g.Key, g => g.First()) ?? new Dictionary<string, Attribute>();
        }

        protected XPMemberInfo(XPClassInfo owner) : this(owner, null) { }

        public XPClassInfo Owner { get; }
        public virtual string Name => property.Name;
        public virtual Type MemberType => property.PropertyType;
        public string MappingField => (GetAttributeInfo(typeof(PersistentAttribute)) as PersistentAttribute)?.MapTo ?? Name;
        public bool IsKey => attributes.ContainsKey(nameof(KeyAttribute));
        public bool IsIdentity => (GetAttributeInfo(typeof(KeyAttribute)) as KeyAttribute)?.AutoGenerate == true;
        public bool IsAggregated => attributes.ContainsKey(nameof(AggregatedAttribute));
        public bool IsDelayed => attributes.ContainsKey(nameof(DelayedAttribute));
        public string AssociationName => (GetAttributeInfo(typeof(AssociationAttribute)) as AssociationAttribute)?.Name;
        public ValueConverter Converter => (GetAttributeInfo(typeof(ValueConverterAttribute)) as ValueConverterAttribute)?.Converter;
        public bool IsCollection => typeof(IXPCollection).IsAssignableFrom(MemberType);

        public bool IsPersistent => attributes.ContainsKey(nameof(PersistentAttribute))
            || (!attributes.ContainsKey(nameof(NonPersistentAttribute)) && property.CanWrite && property.SetMethod.IsPublic && !IsCollection);

        public Type ReferenceType => typeof(XPBaseObject).IsAssignableFrom(MemberType) ? MemberType : null;

        public bool IsNullable => Owner.Dictionary.NullableBehavior == NullableBehavior.AlwaysAllowNulls
            || !MemberType.IsValueType || Nullable.GetUnderlyingType(MemberType) != null;

        public Attribute GetAttributeInfo(string attributeName) =>
            attributes.TryGetValue(attributeName, out var a) ? a : null;

        public Attribute GetAttributeInfo(Type attributeType) => GetAttributeInfo(attributeType.Name);

        public virtual object GetValue(object theObject) => property.GetValue(theObject);

        public virtual void SetValue(object theObject, object value) => property.SetValue(theObject, value);

        public bool GetModified(object theObject) => ((XPBaseObject)theObject).ModifiedMembers.Contains(Name);

        public override string ToString() => Name;
    }
}

namespace DevExpress.Xpo.Metadata.Helpers
{
    public class MemberInfoCollection : List<XPMemberInfo>
    {
        public MemberInfoCollection(XPClassInfo owner) { Owner = owner; }
        public MemberInfoCollection(XPClassInfo owner, IEnumerable<XPMemberInfo> members) : base(members) { Owner = owner; }
        public XPClassInfo Owner { get; }
    }

    /// <summary>A column that XPO adds by itself (optimistic lock, deferred deletion).</summary>
    public abstract class ServiceField : XPMemberInfo
    {
        protected ServiceField(XPClassInfo owner) : base(owner) { }
    }
}
