// Stand-in for the DevExpress XPO library: sessions with an identity map, units of work, persistent
// base objects and their collections, working against the in-memory store of DataStore.cs.
// A plain Session writes on Save and Delete at once; a UnitOfWork writes everything at commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;

namespace DevExpress.Xpo
{
    /// <summary>
    /// Objects built outside a load register with their session as new. Load builds or reuses an
    /// object from a copied store row through the identity map, converts the stored values and
    /// resolves reference columns by key. Write does the reverse: it first saves an unstored
    /// referenced object of the same session, then stores that object's id. A UnitOfWork only
    /// queues saves and deletions; Flush writes the queued objects and every stored object with
    /// modified members, then removes the queued deletions. Each table read or write holds the
    /// store's SyncRoot lock.
    /// </summary>
    public abstract class XPBaseObject
    {
        readonly Dictionary<string, object> delayedValues = new Dictionary<string, object>();
        readonly Dictionary<string, IXPCollection> collections = new Dictionary<string, IXPCollection>();
        internal readonly HashSet<string> ModifiedMembers = new HashSet<string>();
        internal bool IsStored;

        protected XPBaseObject(Session session)
        {
            Session = session ?? throw new ArgumentNullException(nameof(session));
            ClassInfo = session.GetClassInfo(GetType());
            if (!session.IsObjectsLoading)
            {
                session.RegisterNew(this);
                AfterConstruction();
            }
        }

        public Session Session { get; }
        public XPClassInfo ClassInfo { get; }
        public bool IsLoading { get; internal set; }
        public bool IsDeleted { get; internal set; }

        public virtual void AfterConstruction() { }
        protected virtual void OnSaving() { }
        protected virtual void OnSaved() { }
        protected virtual void OnDeleting() { }
        protected virtual void OnChanged(string propertyName, object oldValue, object newValue) { }

        internal void RaiseSaving() => OnSaving();
        internal void RaiseSaved() => OnSaved();
        internal void RaiseDeleting() => OnDeleting();

        protected bool SetPropertyValue<T>(string propertyName, ref T propertyValueHolder, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(propertyValueHolder, newValue)) return false;
            var oldValue = propertyValueHolder;
            propertyValueHolder = newValue;
            if (!IsLoading) ModifiedMembers.Add(propertyName);
            OnChanged(propertyName, oldValue, newValue);
            return true;
        }

        protected T GetDelayedPropertyValue<T>(string propertyName) =>
            delayedValues.TryGetValue(propertyName, out var value) ? (T)value : default;

        protected bool SetDelayedPropertyValue<T>(string propertyName, T value)
        {
            var holder = GetDelayedPropertyValue<T>(propertyName);
            if (!SetPropertyValue(propertyName, ref holder, value)) return false;
            delayedValues[propertyName] = value;
            return true;
        }

        public object GetMemberValue(string propertyName) => ClassInfo.GetMember(propertyName).GetValue(this);

        public void SetMemberValue(string propertyName, object newValue) => ClassInfo.GetMember(propertyName).SetValue(this, newValue);

        protected XPCollection<T> GetCollection<T>(string propertyName)
        {
            if (!collections.TryGetValue(propertyName, out var collection))
            {
                var association = ClassInfo.GetMember(propertyName).AssociationName;
                var reference = Session.GetClassInfo(typeof(T)).Members.First(m =>
                    m.AssociationName == association && m.ReferenceType != null && m.ReferenceType.IsInstanceOfType(this));
                collections[propertyName] = collection = new XPCollection<T>(this, reference);
            }
            return (XPCollection<T>)collection;
        }

        public void Save() => Session.Save(this);
        public void Delete() => Session.Delete(this);
    }

    public abstract class XPLiteObject : XPBaseObject
    {
        protected XPLiteObject(Session session) : base(session) { }
    }

    public class Session : IDisposable
    {
        readonly Dictionary<(Type, object), XPBaseObject> identityMap = new Dictionary<(Type, object), XPBaseObject>();
        protected readonly List<XPBaseObject> newObjects = new List<XPBaseObject>();
        protected readonly List<XPBaseObject> objectsToSave = new List<XPBaseObject>();
        protected readonly List<XPBaseObject> objectsToDelete = new List<XPBaseObject>();
        int loading;

        public Session() : this(XpoDefault.DataLayer) { }

        public Session(IDataLayer dataLayer)
        {
            // A null data layer, including an unset XpoDefault.DataLayer, throws in this stub,
            // whereas XPO builds a default data layer from its connection string.
            DataLayer = dataLayer ?? throw new InvalidOperationException("XpoDefault.DataLayer is not set: connect first");
        }

        public static Session DefaultSession => XpoDefault.Session ??= new Session();

        public IDataLayer DataLayer { get; }
        public XPDictionary Dictionary => DataLayer.Dictionary;
        InMemoryDataStore Store => (InMemoryDataStore)DataLayer.ConnectionProvider;
        /// <summary>
        /// Nothing in this stub reads this flag, so an update always writes every persistent
        /// property; in XPO, turning it on makes an update write only the modified ones.
        /// </summary>
        public bool TrackPropertiesModifications { get; set; }
        public bool IsObjectsLoading => loading > 0;
        protected virtual bool DefersWrites => false;

        public XPClassInfo GetClassInfo(Type type) => Dictionary.GetClassInfo(type);
        public XPClassInfo GetClassInfo(object theObject) => GetClassInfo(theObject.GetType());

        internal void RegisterNew(XPBaseObject obj) => newObjects.Add(obj);

        public bool IsNewObject(object theObject) => !((XPBaseObject)theObject).IsStored;

        #region Reading
        object NormalizeKey(XPClassInfo info, object key)
        {
            if (key == null) return null;
            var keyType = Nullable.GetUnderlyingType(info.KeyProperty.MemberType) ?? info.KeyProperty.MemberType;
            return key.GetType() == keyType ? key : Convert.ChangeType(key, keyType, CultureInfo.InvariantCulture);
        }

        public T GetObjectByKey<T>(object id) => (T)GetObjectByKey(typeof(T), id, false);
        public T GetObjectByKey<T>(object id, bool alwaysGetFromStore) => (T)GetObjectByKey(typeof(T), id, alwaysGetFromStore);
        public object GetObjectByKey(Type classType, object id) => GetObjectByKey(classType, id, false);

        public object GetObjectByKey(Type classType, object id, bool alwaysGetFromStore)
        {
            var info = GetClassInfo(classType);
            var key = NormalizeKey(info, id);
            if (key == null) return null;
            if (identityMap.TryGetValue((info.ClassType, key), out var cached) && !alwaysGetFromStore) return cached;
            Dictionary<string, object> row;
            lock (Store.SyncRoot)
                row = Store.Table(info.TableName).Rows.TryGetValue(key, out var stored) ? new Dictionary<string, object>(stored) : null;
            return row == null ? null : Load(info, key, row, cached);
        }

        XPBaseObject Load(XPClassInfo info, object key, Dictionary<string, object> row, XPBaseObject existing = null)
        {
            loading++;
            var obj = existing ?? (XPBaseObject)Activator.CreateInstance(info.ClassType, this);
            identityMap[(info.ClassType, key)] = obj;
            obj.IsLoading = true;
            try
            {
                foreach (var member in info.PersistentProperties)
                {
                    row.TryGetValue(member.MappingField, out var value);
                    if (member.ReferenceType != null)
                        value = value == null ? null : GetObjectByKey(member.ReferenceType, value);
                    else
                    {
                        if (member.Converter != null) value = member.Converter.ConvertFromStorageType(value);
                        var type = Nullable.GetUnderlyingType(member.MemberType) ?? member.MemberType;
                        if (value != null && !type.IsInstanceOfType(value)) value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                    }
                    member.SetValue(obj, value);
                }
            }
            finally
            {
                obj.IsLoading = false;
                loading--;
            }
            obj.IsStored = true;
            obj.ModifiedMembers.Clear();
            return obj;
        }

        /// <summary>Stored objects of a class that fit the criteria; in transaction mode also the
        /// objects still pending in this session, without those it is to delete.</summary>
        public List<object> GetObjects(XPClassInfo info, CriteriaOperator criteria, bool inTransaction)
        {
            List<KeyValuePair<object, Dictionary<string, object>>> rows;
            lock (Store.SyncRoot)
                rows = Store.Table(info.TableName).Rows.Select(r => new KeyValuePair<object, Dictionary<string, object>>(r.Key, new Dictionary<string, object>(r.Value))).ToList();
            var objects = rows.Select(r => identityMap.TryGetValue((info.ClassType, r.Key), out var cached) ? cached : Load(info, r.Key, r.Value)).ToList();
            if (inTransaction)
            {
                objects.AddRange(newObjects.Concat(objectsToSave).Where(o => !o.IsStored && !o.IsDeleted && info.ClassType.IsInstanceOfType(o)).Distinct());
                objects.RemoveAll(o => objectsToDelete.Contains(o));
            }
            return objects.Where(o => criteria is null || criteria.Fit(o)).Cast<object>().ToList();
        }

        public object FindObject(Type classType, CriteriaOperator criteria) => GetObjects(GetClassInfo(classType), criteria, false).FirstOrDefault();
        public T FindObject<T>(CriteriaOperator criteria) => (T)FindObject(typeof(T), criteria);

        public XPQuery<T> Query<T>() => new XPQuery<T>(this);

        public object Evaluate(Type objectType, CriteriaOperator expression, CriteriaOperator criteria) =>
            expression.EvaluateAggregate(GetObjects(GetClassInfo(objectType), criteria, false));

        public int ExecuteNonQuery(string sql) => Store.ExecuteNonQuery(sql);

        public SelectedData ExecuteSproc(string sprocName, params OperandValue[] parameters) =>
            Store.ExecuteSproc(sprocName, parameters.Select(p => p.Value).ToArray());

        public SelectedData ExecuteQueryWithMetadata(string sql) => Store.ExecuteQueryWithMetadata(sql);
        #endregion

        #region Writing
        protected virtual MemberInfoCollection GetPropertiesListForUpdateInsert(object theObject, bool isUpdate, bool addDelayedReference)
        {
            var info = GetClassInfo(theObject);
            return new MemberInfoCollection(info, info.PersistentProperties.Where(m => !(isUpdate && m.IsKey)));
        }

        public void Save(object theObject)
        {
            var obj = (XPBaseObject)theObject;
            if (DefersWrites) { if (!objectsToSave.Contains(obj)) objectsToSave.Add(obj); }
            else Write(obj, new HashSet<XPBaseObject>());
        }

        void Write(XPBaseObject obj, HashSet<XPBaseObject> writing)
        {
            if (obj.IsDeleted || !writing.Add(obj)) return;
            obj.RaiseSaving();
            var info = obj.ClassInfo;
            bool isUpdate = obj.IsStored;
            var members = GetPropertiesListForUpdateInsert(obj, isUpdate, false);
            var values = new Dictionary<string, object>();
            foreach (var member in members)
            {
                var value = member.GetValue(obj);
                if (member.ReferenceType != null && value is XPBaseObject reference)
                {
                    if (!reference.IsStored && reference.Session == this) Write(reference, writing);
                    value = reference.ClassInfo.GetId(reference);
                }
                else if (member.Converter != null) value = member.Converter.ConvertToStorageType(value);
                values[member.MappingField] = value;
            }
            lock (Store.SyncRoot)
            {
                var table = Store.Table(info.TableName);
                var keyMember = info.KeyProperty;
                if (isUpdate)
                {
                    var row = table.Rows[NormalizeKey(info, keyMember.GetValue(obj))];
                    foreach (var pair in values) row[pair.Key] = pair.Value;
                }
                else
                {
                    if (keyMember.IsIdentity && !table.IdentityInsert)
                        keyMember.SetValue(obj, Convert.ChangeType(++table.LastIdentity, Nullable.GetUnderlyingType(keyMember.MemberType) ?? keyMember.MemberType));
                    var key = NormalizeKey(info, keyMember.GetValue(obj));
                    if (key == null || table.Rows.ContainsKey(key))
                        throw new InvalidOperationException($"Cannot insert a duplicate or null key '{key}' into {info.TableName}");
                    if (CriteriaOperator.IsNumeric(key)) table.LastIdentity = Math.Max(table.LastIdentity, Convert.ToInt64(key));
                    values[keyMember.MappingField] = key;
                    table.Rows[key] = values;
                    identityMap[(info.ClassType, key)] = obj;
                }
            }
            obj.IsStored = true;
            obj.ModifiedMembers.Clear();
            newObjects.Remove(obj);
            objectsToSave.Remove(obj);
            obj.RaiseSaved();
        }

        public void Delete(ICollection objects)
        {
            foreach (var obj in objects.Cast<object>().ToList()) Delete(obj);
        }

        public void Delete(object theObject)
        {
            var obj = (XPBaseObject)theObject;
            if (obj.IsDeleted) return;
            obj.RaiseDeleting();
            foreach (var member in obj.ClassInfo.Members.Where(m => m.IsAggregated && m.IsCollection))
                Delete((ICollection)member.GetValue(obj));
            obj.IsDeleted = true;
            newObjects.Remove(obj);
            objectsToSave.Remove(obj);
            if (!obj.IsStored) return;
            if (DefersWrites) objectsToDelete.Add(obj);
            else Remove(obj);
        }

        void Remove(XPBaseObject obj)
        {
            var key = NormalizeKey(obj.ClassInfo, obj.ClassInfo.GetId(obj));
            lock (Store.SyncRoot) Store.Table(obj.ClassInfo.TableName).Rows.Remove(key);
            identityMap.Remove((obj.ClassInfo.ClassType, key));
            obj.IsStored = false;
        }

        /// <summary>Writes what this session holds pending: new, saved and changed objects, then deletions.</summary>
        protected void Flush()
        {
            var writing = new HashSet<XPBaseObject>();
            var pending = newObjects.Concat(objectsToSave)
                .Concat(identityMap.Values.Where(o => o.IsStored && o.ModifiedMembers.Count > 0)).Distinct().ToList();
            foreach (var obj in pending) Write(obj, writing);
            foreach (var obj in objectsToDelete.ToList()) Remove(obj);
            objectsToDelete.Clear();
        }

        public virtual void CommitTransaction()
        {
            if (DefersWrites) Flush();
        }

        public virtual void RollbackTransaction()
        {
            foreach (var obj in objectsToDelete) obj.IsDeleted = false;
            newObjects.Clear();
            objectsToSave.Clear();
            objectsToDelete.Clear();
        }
        #endregion

        public void Dispose() { }
    }

    public class UnitOfWork : Session
    {
        public UnitOfWork() { }
        public UnitOfWork(IDataLayer dataLayer) : base(dataLayer) { }
        protected override bool DefersWrites => true;
        public void CommitChanges() => Flush();
    }

    public interface IXPCollection { }

    public class XPCollection<T> : IXPCollection, ICollection, IEnumerable<T>
    {
        readonly Session session;
        readonly XPBaseObject owner;
        readonly XPMemberInfo reference;
        CriteriaOperator criteria;
        List<T> loaded;

        public XPCollection(Session session) : this(session, (CriteriaOperator)null) { }

        public XPCollection(Session session, CriteriaOperator criteria)
        {
            this.session = session;
            this.criteria = criteria;
        }

        internal XPCollection(XPBaseObject owner, XPMemberInfo reference)
        {
            session = owner.Session;
            this.owner = owner;
            this.reference = reference;
        }

        public CriteriaOperator Criteria
        {
            get => criteria;
            set { criteria = value; loaded = null; }
        }

        /// <summary>An association collection follows its owner, pending objects of the session included.</summary>
        List<T> Items => owner != null
            ? session.GetObjects(session.GetClassInfo(typeof(T)), null, true).Where(o => reference.GetValue(o) == owner).Cast<T>().ToList()
            : loaded ??= session.GetObjects(session.GetClassInfo(typeof(T)), criteria, false).Cast<T>().ToList();

        public void Reload() => loaded = null;
        public int Count => Items.Count;
        public T this[int index] => Items[index];
        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        void ICollection.CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
    }

    public enum SortDirection { None, Ascending, Descending }

    public class ViewProperty
    {
        /// <summary>
        /// In this stub the sorting, group and fetch arguments are ignored, so rows keep store
        /// order and are never grouped, unlike XPO, which applies them to the view.
        /// </summary>
        public ViewProperty(string name, SortDirection sorting, string property, bool group, bool fetch)
        {
            Name = name;
            Property = CriteriaOperator.Parse(property);
        }
        public string Name { get; }
        public CriteriaOperator Property { get; }
    }

    public class ViewRecord
    {
        readonly Dictionary<string, object> values;
        internal ViewRecord(Dictionary<string, object> values) { this.values = values; }
        public object this[string name] => values[name];
    }

    /// <summary>Rows of evaluated properties; a view of aggregates only gives one row.</summary>
    public class XPView
    {
        readonly Session session;
        readonly Type objectType;

        public XPView(Session session, Type objectType)
        {
            this.session = session;
            this.objectType = objectType;
        }

        public List<ViewProperty> Properties { get; } = new List<ViewProperty>();
        public CriteriaOperator Criteria { get; set; }

        List<ViewRecord> Rows
        {
            get
            {
                var objects = new Session(session.DataLayer).GetObjects(session.GetClassInfo(objectType), Criteria, false);
                if (Properties.All(p => p.Property is AggregateOperand))
                    return new List<ViewRecord> { new ViewRecord(Properties.ToDictionary(p => p.Name, p => p.Property.EvaluateAggregate(objects))) };
                return objects.Select(o => new ViewRecord(Properties.ToDictionary(p => p.Name, p => p.Property.Evaluate(o)))).ToList();
            }
        }

        public int Count => Rows.Count;
        public ViewRecord this[int index] => Rows[index];
    }
}
