// Stand-in for the ORM library's data layer, data stores, select results and connection-string
// helpers, as the project calls them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// Imitates the XPO data layer over one SQL store. SimpleDataLayer and the store wrappers pass
    /// their work to SqlStore.Unwrap. Select statements carry raw SQL text and parameters instead
    /// of criteria. The connection-string helpers build XpoProvider-tagged strings with
    /// DbConnectionStringBuilder.
    /// </summary>
    public abstract class CriteriaOperator { }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
    }
}

namespace DevExpress.Xpo
{
    public interface IDataLayer : IDisposable
    {
        XPDictionary Dictionary { get; }
        IDbConnection Connection { get; }
        SelectedData SelectData(params SelectStatement[] selects);
    }

    public interface IObjectLayer
    {
        IDataLayer DataLayer { get; }
    }

    public class SimpleDataLayer : IDataLayer
    {
        public SimpleDataLayer(IDataStore provider) : this(new ReflectionDictionary(), provider) { }
        public SimpleDataLayer(XPDictionary dictionary, IDataStore provider)
        {
            Dictionary = dictionary;
            ConnectionProvider = provider;
        }

        public XPDictionary Dictionary { get; }
        public IDataStore ConnectionProvider { get; }
        public IDbConnection Connection => SqlStore.Unwrap(ConnectionProvider).Connection;

        public virtual SelectedData SelectData(params SelectStatement[] selects)
        {
            var store = SqlStore.Unwrap(ConnectionProvider);
            return new SelectedData(selects.SelectMany(s => store.Select(s.Sql, s.ParameterNames, s.ParameterValues)).ToArray());
        }

        /// <summary>Creates the missing tables of the given classes and adds their missing columns.</summary>
        public void UpdateSchema(bool dontCreateIfFirstTableNotExist, params XPClassInfo[] types)
        {
            // dontCreateIfFirstTableNotExist is never read in this stub. XPO's SimpleDataLayer
            // creates no schema when it is true and the first class's table is missing.
            Dictionary.CollectClassInfos(types.Select(t => t.ClassType).ToArray());
            SqlStore.Unwrap(ConnectionProvider).UpdateSchema(types);
        }

        public virtual void Dispose() => (ConnectionProvider as IDisposable)?.Dispose();
    }
}

namespace DevExpress.Xpo.DB
{
    public enum AutoCreateOption { DatabaseAndSchema, SchemaOnly, None, SchemaAlreadyExists }

    public interface IDataStore
    {
        AutoCreateOption AutoCreateOption { get; }
    }

    public interface ISqlGeneratorFormatter { }

    /// <summary>Writes every statement that the nested store runs to the given writer.</summary>
    public class DataStoreLogger : IDataStore, IDisposable
    {
        public DataStoreLogger(IDataStore nestedDataStore, TextWriter logWriter)
        {
            NestedDataStore = nestedDataStore;
            SqlStore.Unwrap(nestedDataStore).Log = logWriter;
        }
        public IDataStore NestedDataStore { get; }
        public AutoCreateOption AutoCreateOption => NestedDataStore.AutoCreateOption;
        public void Dispose() => (NestedDataStore as IDisposable)?.Dispose();
    }

    /// <summary>Hands calls to the nested store one at a time (the store serialises them already).</summary>
    public class DataStoreSerialized : IDataStore, IDisposable
    {
        public DataStoreSerialized(IDataStore nestedDataStore) { NestedDataStore = nestedDataStore; }
        public IDataStore NestedDataStore { get; }
        public AutoCreateOption AutoCreateOption => NestedDataStore.AutoCreateOption;
        public void Dispose() => (NestedDataStore as IDisposable)?.Dispose();
    }

    public class SelectStatement
    {
        internal SelectStatement(string sql, string[] names, object[] values) { Sql = sql; ParameterNames = names; ParameterValues = values; }
        internal string Sql { get; }
        internal string[] ParameterNames { get; }
        internal object[] ParameterValues { get; }
    }

    public class SelectStatementResultRow
    {
        public SelectStatementResultRow(object[] values) { Values = values; }
        public object[] Values { get; }
    }

    public class SelectStatementResult
    {
        public SelectStatementResult() : this(new SelectStatementResultRow[0]) { }
        public SelectStatementResult(params SelectStatementResultRow[] rows) { Rows = rows; }
        public SelectStatementResultRow[] Rows { get; }
        internal string[] Names { get; set; }
    }

    public class SelectedData
    {
        public SelectedData(params SelectStatementResult[] resultSet) { ResultSet = resultSet; }
        public SelectStatementResult[] ResultSet { get; }
    }

    public class QueryParameterCollection : List<OperandValue> { }

    public class Query
    {
        public Query(string sql, QueryParameterCollection parameters, IList<string> parametersNames) { Sql = sql; Parameters = parameters; ParametersNames = parametersNames; }
        public string Sql { get; }
        public QueryParameterCollection Parameters { get; }
        public IList<string> ParametersNames { get; }
    }

    #region Connection strings
    static class ConnectionString
    {
        internal static string Make(string provider, params string[] pairs)
        {
            var b = new DbConnectionStringBuilder { ["XpoProvider"] = provider };
            for (int i = 0; i < pairs.Length; i += 2)
                b[pairs[i]] = pairs[i + 1] ?? "";
            return b.ConnectionString;
        }
    }

    public static class MSSqlConnectionProvider
    {
        public static string GetConnectionString(string server, string database)
            => ConnectionString.Make("MSSqlServer", "data source", server, "integrated security", "SSPI", "initial catalog", database);
        public static string GetConnectionString(string server, string userId, string password, string database)
            => ConnectionString.Make("MSSqlServer", "data source", server, "user id", userId, "password", password, "initial catalog", database, "Persist Security Info", "true");
    }

    public static class MySqlConnectionProvider
    {
        public static string GetConnectionString(string server, string userId, string password, string database)
            => ConnectionString.Make("MySql", "server", server, "user id", userId, "password", password, "database", database, "persist security info", "true");
    }

    public static class ODPConnectionProvider
    {
        public static string GetConnectionString(string server, string userId, string password)
            => ConnectionString.Make("ODP", "Data Source", server, "user id", userId, "password", password);
    }

    public static class AccessConnectionProvider
    {
        public static string GetConnectionStringACE(string database, string password)
            => ConnectionString.Make("MSAccess", "Provider", "Microsoft.ACE.OLEDB.12.0", "Data Source", database, "Jet OLEDB:Database Password", password);
    }

    public static class DB2ConnectionProvider
    {
        public static string GetConnectionString(string server, string database, string userId, string password)
            => ConnectionString.Make("DB2", "server", server, "database", database, "user id", userId, "password", password);
    }

    public static class FirebirdConnectionProvider
    {
        public static string GetConnectionString(string server, string userId, string password, string database)
            => ConnectionString.Make("Firebird", "DataSource", server, "User", userId, "Password", password, "Database", database);
    }

    public static class SQLiteConnectionProvider
    {
        public static string GetConnectionString(string database, string password)
            => ConnectionString.Make("SQLite", "Data Source", database, "Password", password);
    }
    #endregion
}

namespace DevExpress.Xpo.DB.Helpers
{
    /// <summary>Gives the SQL text and parameters a select statement will run with.</summary>
    public class SelectSqlGenerator
    {
        /// <summary>
        /// The formatter is ignored here, and GenerateSql passes on the statement's own SQL text.
        /// XPO's generator instead builds the SQL from the statement's criteria through the
        /// formatter.
        /// </summary>
        public SelectSqlGenerator(ISqlGeneratorFormatter formatter) { }

        public Query GenerateSql(SelectStatement select)
        {
            var parameters = new QueryParameterCollection();
            parameters.AddRange((select.ParameterValues ?? new object[0]).Select(v => new OperandValue(v)));
            return new Query(select.Sql, parameters, select.ParameterNames ?? new string[0]);
        }
    }
}
