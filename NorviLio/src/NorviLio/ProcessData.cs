/*
 * Base class for one biometry sync run. Condo data comes from web APIs, and the target database is
 * reached through XPO. Construction stores the condo and plugin ids and fills the shared
 * WinAppContext selection when it is empty. PrepareProcessAsync refuses to start while another
 * sync is running unless ForceSync is set, launches a plugin version check, and marks the condo
 * record InProgress; DoneProcessAsync marks it Done. FetchBiometryDataAsync loads the condo's data
 * once and keeps it until ClearBiometryData. The filter helpers turn payload arguments into SQL
 * WHERE clauses, and XpoExtensions capture the SQL that XPO generates.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;
using Module.Common.NorviLio;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Win.Common;
using Win.Common.API;
using Win.Common.Model;
using BiometryCondo = Module.Common.NorviLio.BiometryCondo;
using BiometryData = Module.Common.NorviLio.BiometryData;
using BiometryFilterItems = Module.Common.NorviLio.BiometryFilterItems;
using ConnectionProviderType = Win.Common.ConnectionProviderType;
using Utils = Win.Common.Utils;

namespace NorviLio
{
    public abstract class ProcessData : ProcessDataCore
    {
        public string PathLogSql => "c:\\temp\\myLog_SQL.log";
        public string PathLogSqlCriteriaOperator => "c:\\temp\\myLog_CriteriaOperator.log";

        /// <summary>
        /// The lock is static, so every instance in the process shares it. This makes each
        /// read-change-post of the sync status in UpdateProcessAsync run one at a time.
        /// </summary>
        protected static Object locker = new Object();


        /// <summary>
        /// Filled by FetchBiometryDataAsync and reset by ClearBiometryData.
        /// </summary>
        private BiometryData _biometryData;

        private ApiAllowsyncbiometry _apiAllowsyncbiometry;
        private ApiBiometryPlugin _apiBiometryPlugin;
        private ApiBiometryCondo _apiBiometryCondo;

        public ProcessData(string endpointUrl,
                            string conId,
                            string pluginCondoId,
                            string hubUrl,
                           AuthResultTicket authenticationTicket,
                           ConfigGeralConnection configConnection,
                           bool forceSync = false) : base(authenticationTicket, configConnection)
        {
            ConId = conId;
            PluginCondoId = pluginCondoId;

            ForceSync = forceSync;
            EndpointUrl = endpointUrl;
            HubUrl = hubUrl;
            // The context is only filled when empty, so the first process created keeps its condo
            // and plugin selection.
            if (string.IsNullOrEmpty(WinAppContext.SelectedCondoId))
                WinAppContext.SelectedCondoId = ConId;

            if (string.IsNullOrEmpty(WinAppContext.SelectedPluginCondo))
                WinAppContext.SelectedPluginCondo = PluginCondoId;
        }

        #region Prop

        protected bool ForceSync { get; private set; }

        public ApiAllowsyncbiometry ApiAllowsyncbiometry
        {
            // The client is created on first access and then reused for the life of this instance.
            // The same pattern applies to the other two API properties.
            get { return _apiAllowsyncbiometry = _apiAllowsyncbiometry ?? CreateApi<ApiAllowsyncbiometry>(); }
        }

        public ApiBiometryPlugin ApiBiometryPlugin
        {
            get { return _apiBiometryPlugin = _apiBiometryPlugin ?? CreateApi<ApiBiometryPlugin>(); }
        }

        public ApiBiometryCondo ApiBiometryCondo
        {
            get { return _apiBiometryCondo = _apiBiometryCondo ?? CreateApi<ApiBiometryCondo>(); }
        }

        /// <summary>
        /// Activator passes the ticket as the only constructor argument, so each API type T must
        /// have a public constructor that takes it.
        /// </summary>
        private T
            CreateApi<T>() where T : APIResourceAuth => (T)Activator.CreateInstance(typeof(T), AuthenticationTicket);

        #endregion Prop

        #region Funções

        /// <summary>
        /// Builds the connection string from ConfigConnection for the selected XPO provider.
        /// Unknown providers throw NotImplementedException.
        /// </summary>
        protected override string CreateStringConnection()
        {
            switch (ConfigConnection.ConnectionProviderType)
            {
                case ConnectionProviderType.MSSqlConnectionProvider:
                    // Integrated security leaves out the user and password and passes only the
                    // server and instance.
                    var connectionStringMSSql = ConfigConnection.WindowsIntegratedSecurity
                                                    ? MSSqlConnectionProvider
                                                          .GetConnectionString(ConfigConnection.Server,
                                                                               ConfigConnection.InstanceName)
                                                    : MSSqlConnectionProvider
                                                          .GetConnectionString(ConfigConnection.Server,
                                                                               ConfigConnection.UserAuth,
                                                                               ConfigConnection.PasswordAuth,
                                                                               ConfigConnection.InstanceName);

                    // Each default is added only when its key is absent, and the check ignores
                    // case. For example, a string that already contains "Pooling=false" keeps that
                    // setting but still gains the timeout and pool sizes.
                    if (connectionStringMSSql.IndexOf("Connection Timeout", StringComparison.OrdinalIgnoreCase) < 0)
                        connectionStringMSSql += ";Connection Timeout=60";

                    if (connectionStringMSSql.IndexOf("pooling", StringComparison.OrdinalIgnoreCase) < 0)
                        connectionStringMSSql += ";pooling=true";

                    if (connectionStringMSSql.IndexOf("Min Pool Size", StringComparison.OrdinalIgnoreCase) < 0)
                        connectionStringMSSql += ";Min Pool Size=10";

                    if (connectionStringMSSql.IndexOf("max pool size", StringComparison.OrdinalIgnoreCase) < 0)
                        connectionStringMSSql += ";max pool size=30";

                    return connectionStringMSSql;

                case ConnectionProviderType.MySqlConnectionProvider:
                    return MySqlConnectionProvider
                        .GetConnectionString(ConfigConnection.Server,
                                             ConfigConnection.UserAuth,
                                             ConfigConnection.PasswordAuth,
                                             ConfigConnection.InstanceName);

                // The three Oracle variants share the ODP builder, which takes only the server and
                // credentials; InstanceName is not used.
                case ConnectionProviderType.ODPConnectionProvider:
                case ConnectionProviderType.ODPManagedConnectionProvider:
                case ConnectionProviderType.OracleConnectionProvider:
                    return ODPConnectionProvider
                        .GetConnectionString(ConfigConnection.Server,
                                             ConfigConnection.UserAuth,
                                             ConfigConnection.PasswordAuth);
                // Access gets only Server and the password.
                case ConnectionProviderType.AccessConnectionProvider:
                    return AccessConnectionProvider.GetConnectionStringACE(ConfigConnection.Server,
                                                                           ConfigConnection.PasswordAuth);

                case ConnectionProviderType.DB2ConnectionProvider:
                    return DB2ConnectionProvider.GetConnectionString(ConfigConnection.Server,
                                                                     ConfigConnection.InstanceName,
                                                                     ConfigConnection.UserAuth,
                                                                     ConfigConnection.PasswordAuth);

                case ConnectionProviderType.FirebirdConnectionProvider:
                    return FirebirdConnectionProvider.GetConnectionString(ConfigConnection.Server,
                                                                          ConfigConnection.UserAuth,
                                                                          ConfigConnection.PasswordAuth,
                                                                          ConfigConnection.InstanceName);

                // SQLite uses InstanceName and the password, not Server.
                case ConnectionProviderType.SQLiteConnectionProvider:
                    return SQLiteConnectionProvider.GetConnectionString(ConfigConnection.InstanceName,
                                                                        ConfigConnection.PasswordAuth);

                default:
                    throw new NotImplementedException("Connection String não implementada para esse provider: " +
                                                      ConfigConnection.ConnectionProviderType);
            }
        }

        /// <summary>
        /// The steps run in order: base preparation, the concurrency gate, the version check, then
        /// marking the run InProgress. The gate throws ProcessDataException when the API reports
        /// that a sync is already running.
        /// </summary>
        protected override void PrepareProcessAsync()
        {
            base.PrepareProcessAsync();

            if (!ForceSync && !AllowSyncBiometry())
                throw new ProcessDataException("Existe uma sincronização em andamento.");

            // CheckVersionAssembly is async void and is not awaited. It keeps running while the
            // status is set, and its errors are only logged inside it.
            CheckVersionAssembly();
            StartProcessAsync();
        }

        private async void CheckVersionAssembly()
        {
            try
            {
                var asm = GetType().Assembly;
                var versionAsm = asm.GetName().Version;

                //Validar complução com versão mais nova
                var plugins = await ApiBiometryPlugin.GetBiometryPluginAsync(); // Consulta os planos disponíveis, apenas para efeito de versão por enquanto

                var biometryCondo = await ApiBiometryCondo.GetBiometryCondoAsync(ConId, PluginCondoId);

                // Matches the catalog entry by the BPN_ID held in the condo's plugin binding.
                var plugin = plugins.FirstOrDefault(p => p.BPN_ID == biometryCondo.BiometryPluginCondo.BPN_ID);
                if (plugin.Version > versionAsm)
                    throw new ApplicationException("Existe uma versão mais nova do plug-in. Por favor faça a atualização");
            }
            catch (Exception ex)
            {
                await Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, ex);
            }
        }

        #region Update Process Async

        /// <summary>
        /// Checks the ids, then blocks on the API call. Any API failure surfaces wrapped in an
        /// AggregateException because of .Result.
        /// </summary>
        public bool AllowSyncBiometry()
        {
            ValidInfo();
            return ApiAllowsyncbiometry.Allowsyncbiometry(ConId, PluginCondoId).Result;
        }

        protected void StartProcessAsync()
        {
            UpdateProcessAsync(EnumBiometryStatus.InProgress);
        }

        protected override void DoneProcessAsync()
        {
            UpdateProcessAsync(EnumBiometryStatus.Done);
        }

        /// <summary>
        /// Inside the shared lock, this fetches the current condo record, sets the new status, and
        /// stamps BCD_START_SYNC only for InProgress, so Done keeps the original start time. It
        /// then posts the record back. Both calls block, and the post result is not used.
        /// </summary>
        private void UpdateProcessAsync(EnumBiometryStatus status)
        {
            lock (locker)
            {
                ValidInfo();

                var pluginSync = ApiBiometryCondo.GetBiometryCondoAsync(ConId, PluginCondoId).Result;
                pluginSync.BCD_STATUS_SYNC = (int)status;

                if (status == EnumBiometryStatus.InProgress)
                    pluginSync.BCD_START_SYNC = DateTime.Now;

                var result = ApiBiometryCondo.PostBiometryCondoAsync(pluginSync).Result;
            }
        }

        #endregion Update Process Async

        /// <summary>
        /// Every API call in this class runs this first. It throws when the condo id or plugin
        /// condo id is null or empty.
        /// </summary>
        public void ValidInfo()
        {
            if (string.IsNullOrEmpty(ConId))
                throw new ArgumentNullException("Id do condomínio não pode ser nulo");

            if (string.IsNullOrEmpty(PluginCondoId))
                throw new ArgumentNullException("Id do plug-ing não pode ser nulo");
        }

        /// <summary>
        /// Faz a consulta dos dados somente uma vez em memória
        /// </summary>
        /// <param name="args">Se informado, filtra os Ids </param>
        public async Task<BiometryData> FetchBiometryDataAsync(object[] args)
        {
            // Data is fetched again only when nothing is cached or the cached CON_ID is empty. So
            // args matter only on the first call: later calls with other args return the cached
            // data until ClearBiometryData is called.
            if (_biometryData == null || string.IsNullOrEmpty(_biometryData.CON_ID))
            {
                try
                {
                    ValidInfo();

                    var apiBiometryData = new ApiBiometryData(AuthenticationTicket, ConId, PluginCondoId);
                    // When no args are given the filter list is null, and it is sent as null.
                    _biometryData = await apiBiometryData.PostBiometryDataAsync(ArgsPayloadToListString(args));
                }
                catch (Exception ex)
                {
                    // Failures are written to the event log and passed on to the caller.
                    Utils.WriteEventLog("FetchBiometryDataAsync: " + ex.Message, EventLogEntryType.Warning);
                    throw;
                }
            }
            return _biometryData;
        }

        /// <summary>
        /// Returns null for null or empty args, not an empty list. Every element is cast to
        /// Payload, so any other element type throws InvalidCastException. Entries with an empty
        /// UserID are dropped, so the result can be an empty list.
        /// </summary>
        public List<BiometryFilterItems> ArgsPayloadToListString(object[] args)
        {
            List<BiometryFilterItems> biometryItems = null;
            if (args != null && args.Count() > 0)
            {
                biometryItems = new List<BiometryFilterItems>();
                biometryItems
                    .AddRange(args.Cast<Payload>()
                        .Where(s => !string.IsNullOrEmpty(s.UserID))
                        .Select(s => new BiometryFilterItems { Id = s.UserID, RelatedId = s.RelatedId, Type = s.Type }));
            }

            return biometryItems;
        }

        public string GetFilterParams(object[] args, string columnNameRef = "USR_ID")
        {
            return GetFilterParams(ArgsPayloadToListString(args), columnNameRef);
        }

        /// <summary>
        /// Builds one OR-joined equality test per entry on columnNameRef, using only Id, and
        /// doubles single quotes inside it. For example, ids "1" and "O'K" give " WHERE (USR_ID =
        /// '1' OR USR_ID = 'O''K')". A null Id compares to ''. A null or empty list gives an empty
        /// string, so callers can append the result directly.
        /// </summary>
        public string GetFilterParams(List<BiometryFilterItems> idUsers, string columnNameRef = "USR_ID")
        {
            var filter = string.Empty;
            if (idUsers != null && idUsers.Count > 0)
                filter = " WHERE (" + string.Join(" OR ", idUsers.Select(s => $"{columnNameRef} = '{s.Id?.Replace("'", "''")}'")) + ")";

            return filter;
        }

        /// <summary>
        /// The next FetchBiometryDataAsync call will query the API again.
        /// </summary>
        public void ClearBiometryData()
        {
            _biometryData = null;
        }

        /// <summary>
        /// With no SQL given, this queries the table named after TResult with a condition that is
        /// never true. The result is an empty collection of that type.
        /// </summary>
        protected XPCollection FetchTargetData<TResult>(string sql = null) where TResult : XPBaseObject
        {
            try
            {
                if (string.IsNullOrWhiteSpace(sql) || string.IsNullOrEmpty(sql))
                    sql = $"SELECT * FROM {typeof(TResult).Name} where 1=0";

                return GetCollection<TResult>(sql, true);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        #endregion Funções
    }

    /// <summary>
    /// Helpers for XPO objects and queries: saving a loaded object as an update, and reading the
    /// SQL that a query runs.
    /// </summary>
    public static class XpoExtensions
    {
        /// <summary>
        /// Marks a record read from the database as changed, so that it is saved as an UPDATE by its key.
        /// </summary>
        public static void SetModified<T>(ref T obj) where T : XPBaseObject
        {
            // obj must already belong to a session. It is marked as loaded first so that Save
            // treats it as an existing row.
            obj.Session.MarkAsLoaded(obj);
            obj.Session.Save(obj);
        }

        /// <summary>
        /// Returns an empty string unless the session's data layer is a CustomDataLayer. Otherwise
        /// it runs the cursor against the database with interception on and returns the SQL
        /// captured along the way. Interception is switched off in finally, even when the query
        /// throws.
        /// </summary>
        public static string ToSql(this XPCursor source)
        {
            CustomDataLayer dataLayer = source.Session.DataLayer as CustomDataLayer;
            if (dataLayer == null) return String.Empty;

            dataLayer.BeginInterception();
            try
            {
                source.OfType<Object>().ToList();
                return dataLayer.SQL;
            }
            finally
            {
                dataLayer.EndInterception();
            }
        }
        /// <summary>
        /// Works the same way for LINQ queries. Anything that is not an XPO query, or that uses
        /// another data layer, returns an empty string. ToList runs the query for real while its
        /// SQL is captured.
        /// </summary>
        public static string ToSql<T>(this IQueryable<T> source)
        {
            XPQueryBase xpQuery = source as XPQueryBase;
            if (xpQuery == null) return String.Empty;

            CustomDataLayer dataLayer = xpQuery.Session.DataLayer as CustomDataLayer;
            if (dataLayer == null) return String.Empty;

            dataLayer.BeginInterception();
            try
            {
                source.ToList();
                return dataLayer.SQL;
            }
            finally
            {
                dataLayer.EndInterception();
            }
        }
    }
}
