/*
 * Runs one processing job over a database reached through XPO. ExecuteAsync calls InitData, then
 * the PrepareProcessAsync, DoExecuteAsync and DoneProcessAsync hooks that subclasses override, and
 * always finishes with Dispose. InitData opens optional log writers and, for a connection of type
 * BD, builds the connection string, data layer and shared UnitOfWork. The protected helpers use
 * that UnitOfWork to run SQL, map rows to objects and save single objects, whole collections or
 * batches. Placeholders in caller SQL are numbered format slots, which are rewritten into named
 * parameters whose prefix depends on the provider.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;
using Module.Common.NorviLio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.Interface;

namespace NorviLio
{
    /// <summary>
    /// Connection settings read by ProcessDataCore. The provider type selects the SQL parameter
    /// prefix, and Type decides in InitData whether a database connection is built at all.
    /// </summary>
    public class ConfigGeralConnection
    {
        public ConnectionProviderType ConnectionProviderType { get; set; }
        public string Server { get; set; }
        public string InstanceName { get; set; }
        public bool WindowsIntegratedSecurity { get; set; }
        public string UserAuth { get; set; }
        public string PasswordAuth { get; set; }
        /// <summary>
        /// Compared with EnumTypeBiometryPluginCondo.BD cast to int. Only that value makes InitData
        /// create the data layer and unit of work.
        /// </summary>
        public int Type { get; set; }
    }

    public abstract class ProcessDataCore : IDisposable
    {
        #region ATRIBUTOS
        /// <summary>
        /// Produced by CreateStringConnection in InitData and consumed by CreateDataLayer.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Receives the output of XPO's DataStoreLogger. When it is non-null, CreateDataLayer wraps
        /// the provider with the logger and turns on SQL interception.
        /// </summary>
        private StreamWriter _writerCriteriaOperator;
        /// <summary>
        /// Written line by line through WriteLogSql.
        /// </summary>
        private StreamWriter _writerSQL;
        /// <summary>
        /// One reflection dictionary per instance. The data layer is built on it, and the class
        /// infos of Objects and of saved types are collected into it.
        /// </summary>
        private ReflectionDictionary _dict = new ReflectionDictionary();
        #endregion

        #region CABEÇALHO
        /// <summary>
        /// Only stores the settings and opens nothing. AuthorizationUser and AuthorizationPassword
        /// come from appSettings and are null when those keys are absent.
        /// </summary>
        public ProcessDataCore(AuthResultTicket authenticationTicket, ConfigGeralConnection configConnection)
        {
            AuthenticationTicket = authenticationTicket;
            ConfigConnection = configConnection;
            AuthorizationUser = ConfigurationManager.AppSettings["AuthorizationUser"];
            AuthorizationPassword = ConfigurationManager.AppSettings["AuthorizationPassword"];
        }

        /// <summary>
        /// Called only from InitData and only for a BD connection. The result goes to
        /// XpoDefault.GetConnectionProvider, so it must be a connection string XPO accepts.
        /// </summary>
        protected abstract string CreateStringConnection();
        #endregion

        #region PROPRIEDADES

        public AuthResultTicket AuthenticationTicket { get; set; }
        public ConfigGeralConnection ConfigConnection { get; private set; }
        public string AuthorizationUser { get; set; }
        public string AuthorizationPassword { get; set; }
        /// <summary>
        /// Null until InitData runs for a BD connection, and set back to null by Dispose.
        /// </summary>
        protected CustomDataLayer DataLayer { get; private set; }
        protected CustomUnitOfWork UnitOfWork { get; private set; }
        /// <summary>
        /// Lista de classes que serão criadas as tabelas correspondentes no banco configurado na inicialização
        /// </summary>
        protected virtual IEnumerable<Type> Objects { get; }
        /// <summary>
        /// Passed to Utils.SaveLog when ExecuteAsync catches an exception.
        /// </summary>
        public string ConId { get; set; }
        public string PluginCondoId { get; set; }
        public string EndpointUrl { get; set; }
        public string HubUrl { get; set; }
        #endregion

        #region MÉTODOS PÚBLICOS

        /// <summary>
        /// Calls the steps in a fixed order. If DoExecuteAsync returns false, DoneProcessAsync is
        /// skipped. An exception is logged and not rethrown. Dispose always runs, so the connection
        /// and logs are released after the run.
        /// </summary>
        public async Task ExecuteAsync(object[] args = null)
        {
            bool processOk = false;
            try
            {
                InitData();
                PrepareProcessAsync();
                processOk = await DoExecuteAsync(args);
            }
            catch (Exception ex)
            {
                await Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, ex);
                // The comparison is on the exact type. A ProcessDataException leaves processOk
                // false, so DoneProcessAsync is skipped. Any other exception, including a subclass
                // of ProcessDataException, sets it true, so DoneProcessAsync still runs.
                if (ex.GetType() != typeof(ProcessDataException))
                    processOk = true;
            }
            finally
            {
                if (processOk)
                    DoneProcessAsync();
                Dispose();
            }
        }

        /// <summary>
        /// The default returns true, so a subclass that does not override it still gets
        /// DoneProcessAsync.
        /// </summary>
        protected virtual async Task<bool> DoExecuteAsync(object[] args = null)
        {
            try
            {
                return await Task.FromResult(true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs synchronously after InitData and before DoExecuteAsync. For a BD connection,
        /// DataLayer and UnitOfWork already exist here.
        /// </summary>
        protected virtual void PrepareProcessAsync()
        {
        }

        /// <summary>
        /// Runs synchronously in ExecuteAsync's finally block, before Dispose, so the unit of work
        /// can still be used.
        /// </summary>
        protected virtual void DoneProcessAsync()
        {
        }

        /// <summary>
        /// When ConfigConnection is null, nothing is created and UnitOfWork stays null.
        /// NewConfigGeralConnection returns null for some plugin types. Log files are opened for
        /// any non-null configuration, but the database objects are built only for type BD.
        /// </summary>
        public void InitData()
        {
            if (ConfigConnection != null)
            {
                // This must run before CreateDataLayer, which checks _writerCriteriaOperator to
                // decide whether to wrap the provider in a logger.
                CreateLogFiles();
                if (ConfigConnection.Type == (int)EnumTypeBiometryPluginCondo.BD)
                {
                    _connectionString = CreateStringConnection();                    
                    // The data layer comes before the unit of work, because CreateUnitOfWork wraps
                    // DataLayer.
                    CreateDataLayer();
                    CreateUnitOfWork();
                }
            }
        }

        /// <summary>
        /// Writers are created only when the instance also implements ILog, and then both paths are
        /// required. StreamWriter(path) overwrites an existing file rather than appending to it.
        /// </summary>
        private void CreateLogFiles()
        {
            _writerCriteriaOperator = null;
            _writerSQL = null;
            if (this is ILog)
            {
                string _path = ((ILog)this).PathLogSqlCriteriaOperator;
                if (string.IsNullOrEmpty(_path))
                    throw new ArgumentNullException("Informe o caminho para criação do arquivo de log (criteria operator).");
                _writerCriteriaOperator = new StreamWriter(_path);

                _path = ((ILog)this).PathLogSql;
                if (string.IsNullOrEmpty(_path))
                    throw new ArgumentNullException("Informe o caminho para criação do arquivo de log (SQL).");
                _writerSQL = new StreamWriter(_path);
            }
        }
        #endregion    

        #region MÉTODOS PROTEGIDOS
        protected T GetMax<T>(string key, string tableName)
        {
            // key and tableName are placed into the SQL text as given. For example,
            // GetMax<int>("ID", "CLIENT") runs "select max(ID) from CLIENT".
            object maxValue = UnitOfWork.ExecuteScalar(string.Format("select max({0}) from {1}", key, tableName));
            if (maxValue == null || maxValue is DBNull)
                maxValue = default(T);
            // The value is converted to T, whatever numeric type the provider returns. A null
            // result (empty table) becomes T's zero.
            return (T)Convert.ChangeType(maxValue, typeof(T));
        }

        protected bool Exists(string tableName, string[] parNames, object[] parValues)
        {
            if ((parNames != null && parNames.Length == 0) || (parValues != null && parValues.Length == 0))
                return true;
            string sParNames = string.Join(" AND ", parNames.Select(p => p + " = " + GetCharParameter() + p));
            object match = UnitOfWork.ExecuteScalar("select 'A' from " + tableName + " where " + sParNames, parNames.ToArray(), parValues.ToArray());
            return match != null && match.ToString().Equals("A", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds a runtime type from TResult and finds GetObjectsFromQuery by name through
        /// reflection. It closes that method over the new type and converts the rows into
        /// persistent TResult objects. Renaming GetObjectsFromQuery or
        /// GetObjectsFromQueryWithParams breaks this lookup only at run time.
        /// </summary>
        protected XPCollection GetCollection<TResult>(string sql, bool reloadChangedObjects = true) where TResult : XPBaseObject
        {
            Type typeNew = BuilderClassHelper.CreateNewType<TResult>(UnitOfWork);
            MethodInfo getObjectsMethod = GetType().GetMethod("GetObjectsFromQuery", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).MakeGenericMethod(typeNew);
            object objectList = getObjectsMethod.Invoke(this, new object[] { sql });
            return UnitOfWork.ToPersistent<TResult>(objectList as IEnumerable, reloadChangedObjects);
        }

        /// <summary>
        /// Same as the overload below with reloadChangedObjects set to true.
        /// </summary>
        protected XPCollection GetCollection<TResult>(string sql, params object[] pValues) where TResult : XPBaseObject
        {
            return GetCollection<TResult>(sql, true, pValues);
        }

        protected XPCollection GetCollection<TResult>(string sql, bool reloadChangedObjects, params object[] pValues) where TResult : XPBaseObject
        {
            Type typeNew = BuilderClassHelper.CreateNewType<TResult>(UnitOfWork);
            MethodInfo getObjectsMethod = GetType().GetMethod("GetObjectsFromQueryWithParams", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).MakeGenericMethod(typeNew);
            // pValues is passed as one array element, so it binds to the params parameter of
            // GetObjectsFromQueryWithParams.
            object objectList = getObjectsMethod.Invoke(this, new object[] { sql, pValues });
            return UnitOfWork.ToPersistent<TResult>(objectList as IEnumerable, reloadChangedObjects);
        }

        protected IEnumerable<T> GetObjectsFromQuery<T>(string sql)
        {
            return UnitOfWork.GetObjectsFromQuery<T>(sql);
        }

        protected IEnumerable<TResult> GetObjectsFromQueryWithParams<TResult>(string sql, params object[] pValues)
        {
            Tuple<string, object[]> tupleSQL = GenerateSqlParams(sql, pValues);
            return UnitOfWork.GetObjectsFromQuery<TResult>(tupleSQL.Item1, tupleSQL.Item2);
        }

        /// <summary>
        /// Runs the SQL unchanged, with no placeholder rewriting.
        /// </summary>
        protected IEnumerable<T> GetData<T>(string sql)
        {
            return UnitOfWork.GetObjectsFromQuery<T>(sql);
        }

        protected IEnumerable<T> GetData<T>(string sql, params object[] pValues)
        {
            Tuple<string, object[]> tupleSQL = GenerateSqlParams(sql, pValues);
            return UnitOfWork.GetObjectsFromQuery<T>(tupleSQL.Item1, tupleSQL.Item2);
        }

        /// <summary>
        /// Returns XPO's raw SelectedData instead of mapped objects.
        /// </summary>
        protected SelectedData GetData(string sql)
        {
            return UnitOfWork.ExecuteQuery(sql);
        }

        protected SelectedData GetData(string sql, params object[] pValues)
        {
            Tuple<string, object[]> tupleSQL = GenerateSqlParams(sql, pValues);
            return UnitOfWork.ExecuteQuery(tupleSQL.Item1, tupleSQL.Item2);
        }

        private Tuple<string, object[]> GenerateSqlParams(string sql, params object[] values)
        {
            Tuple<string[], object[]> tupleParam = GenerateParams(values);

            StringBuilder str = new StringBuilder();
            string charParam = GetCharParameter();

            // The handler is set only when criteria-operator logging is on, so ToSql receives the
            // query only in that mode.
            if (DataLayer.InterceptionQuery != null)
                DataLayer.ToSql(sql, tupleParam.Item1, tupleParam.Item2);

            // sql is a composite format string, so any literal brace in it must be doubled.
            str.AppendFormat(sql, tupleParam.Item1.Select(p => charParam + p).ToArray());

            return new Tuple<string, object[]>(str.ToString(), tupleParam.Item2);
        }

        /// <summary>
        /// Names are p0 to pN-1 in the same order as the values, so slot {i} in the SQL maps to
        /// values[i].
        /// </summary>
        private Tuple<string[], object[]> GenerateParams(params object[] values)
        {
            if (values == null || values.Count() == 0)
                return null;
            string[] NamesParam = new string[values.Count()];
            object[] ValueParam = new object[values.Count()];

            for (int i = 0; i < values.Count(); i++)
            {
                NamesParam[i] = string.Format("p{0}", i);
                ValueParam[i] = values[i];
            }

            return new Tuple<string[], object[]>(NamesParam, ValueParam);
        }

        /// <summary>
        /// Firebird, Informix, Oracle and VistaDB5 use ":", OleDB uses "?", and every other
        /// provider falls to "@".
        /// </summary>
        private string GetCharParameter()
        {
            switch (ConfigConnection.ConnectionProviderType)
            {
                case ConnectionProviderType.FirebirdConnectionProvider:
                case ConnectionProviderType.InformixConnectionProvider:
                case ConnectionProviderType.OracleConnectionProvider:
                case ConnectionProviderType.VistaDB5ConnectionProvider:
                    return ":";
                case ConnectionProviderType.OleDBConnectionProvider:
                    return "?";
                default:
                    return "@";
            }
        }

        /// <summary>
        /// With no database configuration, it returns null when the plugin's BPN_TYPE is above 19,
        /// so InitData skips all database setup. Otherwise it throws. BCC_PROVIDER is cast directly
        /// to the XPO provider enum.
        /// </summary>
        public static ConfigGeralConnection NewConfigGeralConnection(BiometryCondo biometryCondo)
        {
            if (biometryCondo.BiometryDBConfgClient == null)
            {
                if (biometryCondo.BiometryPluginCondo.BPN_TYPE > 19)
                    return null;
                else
                    throw new NotImplementedException("Não existe informações sobre o Acesso à Dados da Biometria. Confira suas configurações pelo Painel do DalnoVel.");
            }

            BiometryDBConfgClient biometryConfig = biometryCondo.BiometryDBConfgClient;
            return new ConfigGeralConnection()
            {
                ConnectionProviderType = (ConnectionProviderType)biometryConfig.BCC_PROVIDER,
                InstanceName = biometryConfig.BCC_INSTANCE,
                PasswordAuth = biometryConfig.BCC_PASSWORD,
                Server = biometryConfig.BCC_SERVER,
                UserAuth = biometryConfig.BCC_USER,
                WindowsIntegratedSecurity = biometryConfig.IsWindowsIntegratedSecurity,
                Type = biometryConfig.Type
            };
        }

        /// <summary>
        /// Clones data into T through the unit of work, then saves the clone. If T is not an
        /// XPBaseObject, the cast yields null and the save throws ArgumentNullException.
        /// </summary>
        protected void SaveSingle<T>(object data)
        {
            if (data == null)
                throw new ArgumentNullException("Dados a serem salvos estão nulos");
            T _obj = UnitOfWork.Clone<T>(data);
            SaveSingle(_obj as XPBaseObject);
        }

        /// <summary>
        /// The schema is registered first, so the table exists before saving. DropChanges discards
        /// any pending changes in the shared unit of work, so only this object is committed.
        /// </summary>
        protected void SaveSingle<T>(T data) where T : XPBaseObject
        {
            if (data == null)
                throw new ArgumentNullException("Dados a serem salvos estão nulos");
            AddClassInfoIfNotExist(data);
            UnitOfWork.DropChanges();
            UnitOfWork.Save(data);
            UnitOfWork.CommitChanges();
        }

        /// <summary>
        /// Rethrows the original exception after the rollback.
        /// </summary>
        protected void Save(IEnumerable data)
        {
            if (data == null)
                throw new ArgumentNullException("Nenhuma informação foi passada para atualização");
            // All items go into one explicit transaction and one commit; a failure rolls it back.
            UnitOfWork.DropChanges();
            UnitOfWork.ExplicitBeginTransaction();
            try
            {
                foreach (var item in data)
                    UnitOfWork.Save(item);
                UnitOfWork.CommitChanges();
                UnitOfWork.ExplicitCommitTransaction();
            }
            catch
            {
                UnitOfWork.ExplicitRollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// A batchSize of zero or less becomes 100. Items are read through the enumerator one at a
        /// time, so the source is iterated only once.
        /// </summary>
        protected void Save(IEnumerable data, int batchSize)
        {
            if (batchSize <= 0)
                batchSize = 100;

            if (data == null)
                throw new ArgumentNullException("Nenhuma informação foi passada para atualização");
            UnitOfWork.DropChanges();
            UnitOfWork.ExplicitBeginTransaction();
            try
            {
                UnitOfWork.CommitChanges();
                int count = 0;
                IEnumerator enumerator = data.GetEnumerator();
                bool hasMore = enumerator.MoveNext();
                while (hasMore)
                {
                    if (UnitOfWork == null)
                        throw new ArgumentNullException("UnitOfWork não pode ser nulo");
                    UnitOfWork.Save(enumerator.Current);
                    hasMore = enumerator.MoveNext();
                    count++;
                    // Every batchSize items, and after the last one, the changes are committed,
                    // each batch in its own transaction. For example, 250 items with batchSize
                    // 100 commit after items 100, 200 and 250.
                    if (!hasMore || count >= batchSize)
                    {
                        UnitOfWork.CommitChanges();
                        UnitOfWork.ExplicitCommitTransaction();
                        // A new transaction is opened only when items remain, so the last batch
                        // leaves no transaction open.
                        if (hasMore)
                            UnitOfWork.ExplicitBeginTransaction();
                        count = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the current batch is rolled back. Batches committed earlier stay in the
                // database.
                UnitOfWork.ExplicitRollbackTransaction();
                throw ex;
            }
        }
        #endregion

        #region MÉTODOS PRIVADOS

        /// <summary>
        /// The provider is created with AutoCreateOption.None. Tables are then updated through
        /// UpdateSchema, and only for the classes listed in Objects.
        /// </summary>
        private void CreateDataLayer()
        {
            IDataStore connectionProvider = XpoDefault.GetConnectionProvider(_connectionString, AutoCreateOption.None);
            if (_writerCriteriaOperator != null)
            {
                DataStoreLogger connectionLogger = new DataStoreLogger(connectionProvider, _writerCriteriaOperator);
                DataLayer = new CustomDataLayer(_dict, connectionLogger);
                DataLayer.InterceptionQuery = new InterceptionQueryHandle(WriteLogSql);
            }
            else
                DataLayer = new CustomDataLayer(_dict, connectionProvider);

            if (Objects != null)
            {
                XPClassInfo[] _objectsClassInfo = _dict.CollectClassInfos(Objects.ToArray());
                DataLayer.UpdateSchema(false, _objectsClassInfo);
            }
        }

        /// <summary>
        /// Does nothing when no SQL log file was configured.
        /// </summary>
        private void WriteLogSql(string sqlText)
        {
            if (_writerSQL != null)
                _writerSQL.WriteLine(sqlText);
        }

        /// <summary>
        /// Creates the unit of work once. Setting XpoDefault.Session to null clears XPO's
        /// process-wide default session. The unit of work uses optimistic locking and
        /// case-insensitive comparisons.
        /// </summary>
        private void CreateUnitOfWork()
        {
            if (UnitOfWork == null)
            {
                XpoDefault.Session = null;
                UnitOfWork = new CustomUnitOfWork(DataLayer, new IDisposable[0]) { LockingOption = LockingOption.Optimistic, CaseSensitive = false };
            }
        }

        /// <summary>
        /// Updates the schema only for types that the data layer's dictionary does not already
        /// know, so repeated saves of the same type skip it.
        /// </summary>
        protected void AddClassInfoIfNotExist(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException("Objeto não pode ser nulo");
            if (DataLayer.Dictionary.GetClassInfo(obj) == null)
                DataLayer.UpdateSchema(false, _dict.CollectClassInfos(obj.GetType()));
        }

        /// <summary>
        /// Each writer is closed, disposed and set to null, so a second call does nothing.
        /// </summary>
        public void DisposeLogs()
        {
            if (_writerCriteriaOperator != null)
            {
                _writerCriteriaOperator.Close();
                _writerCriteriaOperator.Dispose();
                _writerCriteriaOperator = null;
            }
            if (_writerSQL != null)
            {
                _writerSQL.Close();
                _writerSQL.Dispose();
                _writerSQL = null;
            }
        }

        /// <summary>
        /// Releases the unit of work, then the data layer and its connection, then the logs. Each
        /// member is set to null after release, so a repeat call skips it.
        /// </summary>
        public void Dispose()
        {
            if (UnitOfWork != null && UnitOfWork.IsConnected)
            {
                UnitOfWork.Disconnect();
                UnitOfWork.Dispose();
                UnitOfWork = null;
            }
            if (DataLayer != null)
            {
                DevExpress.Xpo.IDataLayer dl = DevExpress.Xpo.XpoDefault.GetDataLayer(DataLayer.Connection, new ReflectionDictionary(), DevExpress.Xpo.DB.AutoCreateOption.None, out IDisposable[] objectsToDisposeOnDisconnect);
                
                foreach (var item in objectsToDisposeOnDisconnect)
                    item.Dispose();
                
                DataLayer.Dispose();
                if (DataLayer.Connection != null)
                    DataLayer.Connection.Dispose();
                DataLayer = null;
            }
            DisposeLogs();
        }

        #endregion
    }
}
