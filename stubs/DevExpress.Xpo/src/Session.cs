// Stand-in for the ORM library's sessions (Session, UnitOfWork) and defaults (XpoDefault), as
// the project calls them. Work goes to MariaDB through the data layer's store (SqlStore.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    /// <summary>
    /// Imitates XPO sessions over the SqlStore of a SimpleDataLayer. Raw SQL calls go through
    /// Store, which raises OnBeforeConnect once on first use. Load turns result rows into objects
    /// by column name or position. Changed persistent objects wait in a locked list until
    /// CommitChanges writes them as INSERT or key-based UPDATE, opening a transaction only when
    /// none is open.
    /// </summary>
    public class Session : Component
    {
        readonly XPDictionary dictionary;
        readonly IDataLayer layer;
        readonly IDisposable[] disposeOnDisconnect;
        readonly List<PersistentBase> changed = new List<PersistentBase>();
        bool connected, disconnected;

        /// <summary>
        /// With no layer this session is never connected, so any database call throws. XPO's
        /// parameterless Session instead falls back to XpoDefault's data layer.
        /// </summary>
        public Session() { }
        public Session(IContainer container) { container?.Add(this); }
        public Session(XPDictionary dictionary) { this.dictionary = dictionary; }
        public Session(IDataLayer layer, params IDisposable[] disposeOnDisconnect)
        {
            this.layer = layer;
            this.disposeOnDisconnect = disposeOnDisconnect;
        }
        public Session(IObjectLayer layer, params IDisposable[] disposeOnDisconnect) : this(layer?.DataLayer, disposeOnDisconnect) { }

        public IDataLayer DataLayer => layer;
        public XPDictionary Dictionary => dictionary ?? layer?.Dictionary;
        /// <summary>
        /// LockingOption and CaseSensitive are stored but never applied. The UPDATE built in Write
        /// has no optimistic-lock check, unlike XPO, which compares the optimistic lock field by
        /// default.
        /// </summary>
        public LockingOption LockingOption { get; set; }
        public bool CaseSensitive { get; set; }
        public bool IsConnected => layer != null && !disconnected;

        internal SqlStore Store
        {
            get
            {
                if (!IsConnected)
                    throw new InvalidOperationException("The session has no data layer.");
                if (!connected)
                {
                    connected = true;
                    OnBeforeConnect();
                }
                return SqlStore.Unwrap(((SimpleDataLayer)layer).ConnectionProvider);
            }
        }

        protected virtual void OnBeforeConnect() { }
        protected virtual void OnObjectLoading(ObjectManipulationEventArgs e) { }

        public XPClassInfo GetClassInfo<T>() => XPClassInfo.Of(typeof(T));

        #region Commands
        public int ExecuteNonQuery(string sql) => ExecuteNonQuery(sql, null, null);
        public int ExecuteNonQuery(string sql, string[] parameterNames, object[] parameterValues)
            => Store.Run(sql, parameterNames, parameterValues, true, c => c.ExecuteNonQuery());

        public object ExecuteScalar(string sql) => ExecuteScalar(sql, null, null);
        public object ExecuteScalar(string sql, string[] parameterNames, object[] parameterValues)
        {
            var value = Store.Run(sql, parameterNames, parameterValues, true, c => c.ExecuteScalar());
            return value is DBNull ? null : value;
        }

        public SelectedData ExecuteQuery(string sql) => ExecuteQuery(sql, null, null);
        public SelectedData ExecuteQuery(string sql, object[] parameterValues) => ExecuteQuery(sql, Names(parameterValues), parameterValues);
        public SelectedData ExecuteQuery(string sql, string[] parameterNames, object[] parameterValues)
        {
            _ = Store; // checks the session and raises OnBeforeConnect once
            return layer.SelectData(new SelectStatement(sql, parameterNames, parameterValues));
        }

        /// <summary>Calls a stored procedure; the parameters go in order.</summary>
        public SelectedData ExecuteSproc(string sprocName, params OperandValue[] parameters)
        {
            var values = parameters.Select(p => p.Value).ToArray();
            var names = Names(values);
            return ExecuteQuery($"CALL {sprocName}({string.Join(", ", names.Select(n => "@" + n))})", names, values);
        }

        public ICollection<T> GetObjectsFromQuery<T>(string sql) => GetObjectsFromQuery<T>(sql, null, null);
        public ICollection<T> GetObjectsFromQuery<T>(string sql, object[] parameterValues) => GetObjectsFromQuery<T>(sql, Names(parameterValues), parameterValues);

        /// <summary>Each row becomes a T: columns go to properties by name, else by position.</summary>
        public ICollection<T> GetObjectsFromQuery<T>(string sql, string[] parameterNames, object[] parameterValues)
            => Load(typeof(T), ExecuteQuery(sql, parameterNames, parameterValues)).Cast<T>().ToList();

        public virtual ICollection[] GetObjects(ObjectsQuery[] queries)
            => queries.Select(q => (ICollection)Load(q.ClassInfo.ClassType, ExecuteQuery(
                $"SELECT * FROM {q.ClassInfo.TableName}" + (q.TopSelectedRecords > 0 ? " LIMIT " + q.TopSelectedRecords : "")))).ToArray();

        public virtual object GetObjectsAsync(ObjectsQuery[] queries, AsyncLoadObjectsCallback callback)
            => Task.Run(() =>
            {
                ICollection[] result = null;
                Exception error = null;
                try { result = GetObjects(queries); } catch (Exception ex) { error = ex; }
                callback?.Invoke(result, error);
            });

        static string[] Names(object[] values) => values?.Select((v, i) => "p" + i).ToArray();

        List<object> Load(Type type, SelectedData data)
        {
            var list = new List<object>();
            var result = data.ResultSet.FirstOrDefault(r => r.Names != null);
            if (result == null)
                return list;
            var props = Settable(type).ToArray();
            var byColumn = result.Names.Select((n, i) => props.FirstOrDefault(p => string.Equals(p.Name, n, StringComparison.OrdinalIgnoreCase))
                                                        ?? (i < props.Length ? props[i] : null)).ToArray();
            foreach (var row in result.Rows)
            {
                object o;
                if (!typeof(PersistentBase).IsAssignableFrom(type))
                    o = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : FormatterServices.GetUninitializedObject(type);
                else if (!type.Assembly.IsDynamic && type.GetConstructor(new[] { typeof(Session) }) != null)
                    o = Activator.CreateInstance(type, this);
                else
                    o = FormatterServices.GetUninitializedObject(type);
                var p = o as PersistentBase;
                if (p != null)
                {
                    lock (changed) changed.Remove(p);
                    p.session = this;
                    p.loaded = p.loading = true;
                    OnObjectLoading(new ObjectManipulationEventArgs(this, o));
                }
                for (int i = 0; i < byColumn.Length; i++)
                    byColumn[i]?.SetValue(o, ConvertTo(row.Values[i], byColumn[i].PropertyType));
                if (p != null)
                    p.loading = false;
                list.Add(o);
            }
            return list;
        }
        #endregion

        #region Changes
        internal void Register(PersistentBase o)
        {
            lock (changed)
                if (o != null && !changed.Contains(o))
                    changed.Add(o);
        }

        /// <summary>
        /// Save only queues the object until CommitChanges, even on a plain Session. XPO's Session
        /// writes it at once when no transaction is open, and only a UnitOfWork or an open
        /// transaction defers it.
        /// </summary>
        public void Save(object theObject) => Register((PersistentBase)theObject);
        public void TriggerObjectChanged(object changedObject, ObjectChangeEventArgs e) => Register(changedObject as PersistentBase);

        /// <summary>Takes the object as a row already in the database, so that saving it updates that row by key.</summary>
        public void MarkAsLoaded(object theObject) => ((PersistentBase)theObject).loaded = true;

        /// <summary>Forgets the pending changes; the objects keep their values.</summary>
        public void DropChanges() { lock (changed) changed.Clear(); }

        /// <summary>Writes the pending objects: INSERT for new ones, UPDATE by key for loaded ones.</summary>
        public virtual void CommitChanges()
        {
            PersistentBase[] items;
            lock (changed) items = changed.ToArray();
            if (items.Length == 0)
                return;
            var store = Store;
            bool own = store.BeginIfNone();
            try
            {
                foreach (var o in items)
                    Write(o);
                if (own) store.End(true);
            }
            catch
            {
                if (own) store.End(false);
                throw;
            }
            lock (changed) changed.RemoveAll(items.Contains);
        }

        void Write(PersistentBase o)
        {
            var ci = o.ClassInfo;
            if (!ci.IsPersistent)
                return;
            o.OnSaving();
            var values = ci.Members.Select(m => Param(m.GetValue(o))).ToArray();
            var columns = ci.Members.Select(m => m.MappingField).ToArray();
            if (o.loaded)
            {
                if (ci.KeyMembers.Length == 0)
                    throw new InvalidOperationException(ci.TableName + " has no key.");
                var set = columns.Select((c, i) => $"`{c}` = @p{i}").Where((c, i) => !ci.Members[i].IsKey);
                var where = columns.Select((c, i) => $"`{c}` = @p{i}").Where((c, i) => ci.Members[i].IsKey);
                ExecuteNonQuery($"UPDATE `{ci.TableName}` SET {string.Join(", ", set)} WHERE {string.Join(" AND ", where)}", Names(values), values);
                return;
            }
            var insert = Enumerable.Range(0, columns.Length).Where(i => !ci.Members[i].IsAutoGenerate).ToArray();
            var auto = ci.Members.FirstOrDefault(m => m.IsAutoGenerate);
            var sql = $"INSERT INTO `{ci.TableName}` ({string.Join(", ", insert.Select(i => $"`{columns[i]}`"))}) VALUES ({string.Join(", ", insert.Select(i => "@p" + i))})";
            if (auto == null)
                ExecuteNonQuery(sql, Names(values), values);
            else
                auto.SetValue(o, ExecuteScalar(sql + "; SELECT LAST_INSERT_ID()", Names(values), values));
            o.loaded = true;
        }

        static object Param(object v) => v is Enum ? Convert.ToInt64(v) : v is char ? v.ToString() : v;
        #endregion

        #region Transactions
        /// <summary>BeginTransaction and ExplicitBeginTransaction open the same database transaction.</summary>
        public void BeginTransaction() => Store.BeginIfNone();
        public void ExplicitBeginTransaction() => Store.BeginIfNone();
        public void CommitTransaction()
        {
            CommitChanges();
            Store.End(true);
        }
        public void ExplicitCommitTransaction() => Store.End(true);
        public void RollbackTransaction()
        {
            DropChanges();
            Store.End(false);
        }
        public void ExplicitRollbackTransaction() => Store.End(false);
        #endregion

        public void Disconnect()
        {
            if (disconnected)
                return;
            disconnected = true;
            foreach (var d in disposeOnDisconnect ?? new IDisposable[0])
                d?.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Disconnect();
            base.Dispose(disposing);
        }

        #region Reflection helpers
        internal static IEnumerable<PropertyInfo> Props(Type t)
            => t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(p => p.GetIndexParameters().Length == 0 && p.DeclaringType.Assembly != typeof(Session).Assembly);

        internal static IEnumerable<PropertyInfo> Settable(Type t) => Props(t).Where(p => p.SetMethod != null);

        internal static object ConvertTo(object value, Type type)
        {
            var u = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
                return type.IsValueType && u == type ? Activator.CreateInstance(type) : null;
            if (u.IsInstanceOfType(value))
                return value;
            if (u.IsEnum)
                return Enum.ToObject(u, Convert.ChangeType(value, Enum.GetUnderlyingType(u), CultureInfo.InvariantCulture));
            if (u == typeof(Guid))
                return value is byte[] b ? new Guid(b) : Guid.Parse(value.ToString());
            if (u == typeof(bool) && !(value is string))
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0;
            return Convert.ChangeType(value, u, CultureInfo.InvariantCulture);
        }
        #endregion
    }

    public class UnitOfWork : Session
    {
        public UnitOfWork() { }
        public UnitOfWork(IContainer container) : base(container) { }
        public UnitOfWork(XPDictionary dictionary) : base(dictionary) { }
        public UnitOfWork(IDataLayer layer, params IDisposable[] disposeOnDisconnect) : base(layer, disposeOnDisconnect) { }
        public UnitOfWork(IObjectLayer layer, params IDisposable[] disposeOnDisconnect) : base(layer, disposeOnDisconnect) { }
    }

    public static class XpoDefault
    {
        public static Session Session { get; set; }

        /// <summary>The store for a connection string made by a *ConnectionProvider.GetConnectionString helper.</summary>
        public static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption)
            => SqlStore.Open(connectionString, autoCreateOption);

        public static IDataLayer GetDataLayer(IDbConnection connection, XPDictionary dictionary, AutoCreateOption autoCreateOption, out IDisposable[] objectsToDisposeOnDisconnect)
        {
            // Only a MySqlConnector connection is accepted here, since any other IDbConnection
            // fails the cast. XPO's own overload picks a provider that matches the connection it
            // gets.
            var store = new SqlStore((MySqlConnector.MySqlConnection)connection, false, autoCreateOption);
            objectsToDisposeOnDisconnect = new IDisposable[] { store };
            return new SimpleDataLayer(dictionary, store);
        }
    }
}
