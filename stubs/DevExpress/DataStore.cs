// Stand-in for the DevExpress XPO data layer: instead of the SQL Server named in the connection
// string, each connection string gets one store whose tables are kept in memory, so every session
// on that data layer sees the same rows. No network call is made.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo.DB
{
    public enum AutoCreateOption { DatabaseAndSchema, SchemaOnly, None, SchemaAlreadyExists }

    public interface IDataStore
    {
        AutoCreateOption AutoCreateOption { get; }
    }

    public class SelectStatementResultRow
    {
        public SelectStatementResultRow(object[] values) { Values = values; }
        public object[] Values { get; }
    }

    public class SelectStatementResult
    {
        public SelectStatementResult(IEnumerable<object[]> rows) { Rows = rows.Select(r => new SelectStatementResultRow(r)).ToArray(); }
        public SelectStatementResultRow[] Rows { get; }
    }

    public class SelectedData
    {
        public SelectedData(params SelectStatementResult[] resultSet) { ResultSet = resultSet; }
        public SelectStatementResult[] ResultSet { get; }
    }

    /// <summary>One table: rows by key, each row a column-to-value map.</summary>
    public class StoreTable
    {
        public Dictionary<object, Dictionary<string, object>> Rows { get; } = new Dictionary<object, Dictionary<string, object>>();
        public long LastIdentity { get; set; }
        public bool IdentityInsert { get; set; }
    }

    public class InMemoryDataStore : IDataStore
    {
        readonly Dictionary<string, StoreTable> tables = new Dictionary<string, StoreTable>(StringComparer.OrdinalIgnoreCase);

        public InMemoryDataStore(AutoCreateOption option) { AutoCreateOption = option; }
        public AutoCreateOption AutoCreateOption { get; }
        public object SyncRoot => tables;

        public StoreTable Table(string name)
        {
            lock (tables)
            {
                if (!tables.TryGetValue(name, out var table)) tables[name] = table = new StoreTable();
                return table;
            }
        }

        public int ExecuteNonQuery(string sql)
        {
            var m = Regex.Match(sql, @"^\s*SET\s+IDENTITY_INSERT\s+\[?([\w#]+)\]?\s+(ON|OFF)\s*;?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success) throw new NotSupportedException("Only SET IDENTITY_INSERT is supported: " + sql);
            lock (tables) Table(m.Groups[1].Value).IdentityInsert = m.Groups[2].Value.ToUpperInvariant() == "ON";
            return 0;
        }

        public SelectedData ExecuteSproc(string name, object[] parameters)
        {
            var procedure = StoredProcedures.Find(name);
            lock (tables) return new SelectedData(new SelectStatementResult(procedure.Run(this, parameters).ToList()));
        }

        /// <summary>Column name and type of each column that "EXEC name ..." returns.</summary>
        public SelectedData ExecuteQueryWithMetadata(string sql)
        {
            var m = Regex.Match(sql, @"^\s*EXEC(?:UTE)?\s+([\w\.\[\]]+)", RegexOptions.IgnoreCase);
            if (!m.Success) throw new NotSupportedException("Only EXEC of a stored procedure is supported: " + sql);
            var procedure = StoredProcedures.Find(m.Groups[1].Value);
            return new SelectedData(new SelectStatementResult(procedure.Columns.Select(c => new object[] { c.name, c.type.Name })));
        }
    }
}

namespace DevExpress.Xpo
{
    public interface IDataLayer
    {
        XPDictionary Dictionary { get; }
        IDataStore ConnectionProvider { get; }
    }

    public class SimpleDataLayer : IDataLayer
    {
        public SimpleDataLayer(XPDictionary dictionary, IDataStore provider)
        {
            Dictionary = dictionary ?? new ReflectionDictionary();
            ConnectionProvider = provider;
        }
        public XPDictionary Dictionary { get; }
        public IDataStore ConnectionProvider { get; }
    }

    /// <summary>
    /// This stub's ThreadSafeDataLayer adds no locking of its own and acts exactly as
    /// SimpleDataLayer, unlike XPO's ThreadSafeDataLayer, which serializes access from several
    /// threads.
    /// </summary>
    public class ThreadSafeDataLayer : SimpleDataLayer
    {
        public ThreadSafeDataLayer(XPDictionary dictionary, IDataStore provider) : base(dictionary, provider) { }
    }

    public static class XpoDefault
    {
        static readonly Dictionary<string, InMemoryDataStore> stores = new Dictionary<string, InMemoryDataStore>();

        public static IDataLayer DataLayer { get; set; }
        public static Session Session { get; set; }

        /// <summary>
        /// A second call with the same connection string returns the first store and ignores its
        /// autoCreateOption, whereas XPO builds a new provider on each call.
        /// </summary>
        public static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption)
        {
            lock (stores)
            {
                if (!stores.TryGetValue(connectionString, out var store))
                    stores[connectionString] = store = new InMemoryDataStore(autoCreateOption);
                return store;
            }
        }

        public static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption, out IDisposable[] objectsToDisposeOnDisconnect)
        {
            // The array is always empty here, whereas XPO puts the connection it opens in it for
            // the caller to dispose.
            objectsToDisposeOnDisconnect = new IDisposable[0];
            return GetConnectionProvider(connectionString, autoCreateOption);
        }

        public static IDataLayer GetDataLayer(string connectionString, XPDictionary dictionary, AutoCreateOption autoCreateOption) =>
            new SimpleDataLayer(dictionary, GetConnectionProvider(connectionString, autoCreateOption));
    }
}
