/*
 * Runs one or more sync or print services. LoadControllerAsync reads a service's installed
 * parameters, signs in, fills the static APIResource and WinAppContext, checks the licence for the
 * plug-in's type, and hands a PluginController to StartAsync. StartAsync runs the plug-in once
 * and, for non-printer plug-ins kept running, adds timers to _timers and listens to the biometry
 * hub. OnStop disposes those timers under the same lock that StartAsync takes. The endpoint and
 * context values are static, so every service loaded in this process shares them.
 */
using Module.Common.NorviLio;
using NorviLio;
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using Win.Client;
using Win.Common;
using Win.Common.API;
using Win.Common.Model;

namespace WindowsServiceApp
{
    /// <summary>
    /// The sync and print service: for each service name it reads the installed parameters, signs
    /// in, checks the licence and runs the plug-in that the configuration names.
    /// </summary>
    public class ServiceCtrl : ServiceBase
    {
        #region Parâmetros instalados
        public static readonly string[] ParameterNames = { "ConId", "PluginCondo", "endpointUrl", "hubUrl", "timeout", "hourexecsync", "UserName", "Password" };
        #endregion

        private readonly List<Timer> _timers = new List<Timer>();

        public ServiceCtrl(string[] args)
        {
            // With no arguments the name is "WindowsServiceApp", which is the text nameof gives.
            ServiceName = args != null && args.Length > 0 ? args[0] : nameof(WindowsServiceApp);
        }

        protected override void OnStart(string[] args)
        {
            // keepRunning is true, so LoadControllers does not wait, and OnStart returns while the
            // service loads on the thread pool.
            LoadControllers(new[] { ServiceName }, true);
        }

        protected override void OnStop()
        {
            // Disposing a timer stops its later callbacks. Clearing the list lets a later
            // StartAsync begin with an empty set.
            lock (_timers)
            {
                _timers.ForEach(t => t.Dispose());
                _timers.Clear();
            }
        }

        /// <summary>
        /// Without keepRunning, one forced sync of each service runs now and this call waits for
        /// it; with keepRunning, the services start in the background and keep syncing.
        /// </summary>
        public void LoadControllers(string[] serviceNames, bool keepRunning)
        {
            foreach (var serviceName in serviceNames)
            {
                // Without keepRunning, the Wait makes the services run one after another. With
                // keepRunning, they load at the same time, and each one overwrites the shared
                // static values.
                var task = Task.Run(() => LoadControllerAsync(serviceName, keepRunning));
                if (!keepRunning)
                    task.Wait();
            }
        }

        /// <summary>
        /// The parameters that ProjectInstaller wrote for the service.
        /// </summary>
        public static Dictionary<string, string> ReadParameters(string serviceName)
        {
            var parameters = new Dictionary<string, string>();
            foreach (var name in ParameterNames)
                parameters[name] = Utils.GetValueRegisterKey(serviceName, name)?.ToString() ?? string.Empty;
            return parameters;
        }

        public async Task LoadControllerAsync(string serviceName, bool keepRunning)
        {
            Dictionary<string, string> parameters;
            AuthResultTicket ticket;
            try
            {
                parameters = ReadParameters(serviceName);
                APIResource.EndpointUrl = parameters["endpointUrl"];
                ticket = await new TokenProxy().RequestTokenAsync(new AuthRequest { User = parameters["UserName"], Password = parameters["Password"] }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Any failure while reading parameters or getting the token ends this service
                // here, with no retry.
                Utils.WriteEventLog($"{serviceName}: serviço não instalado ou falha ao autenticar: {ex.Message}", System.Diagnostics.EventLogEntryType.Error);
                return;
            }
            string conId = parameters["ConId"], pluginCondoId = parameters["PluginCondo"];
            string endpointUrl = parameters["endpointUrl"], hubUrl = parameters["hubUrl"];

            // The context is filled before the licence reset and the checks that follow.
            WinAppContext.SetAuthTicket(ticket, parameters["Password"]);
            WinAppContext.SelectedCondoId = conId;
            WinAppContext.SelectedPluginCondo = pluginCondoId;
            WinAppContext.ServiceName = serviceName;
            Utils.ResetCondoLicenseInfo();

            var biometryCondo = await new ApiBiometryCondo(ticket).GetBiometryCondoAsync(conId, pluginCondoId).ConfigureAwait(false);
            var printer = IsPrinter(biometryCondo);
            // Printer plug-ins need the print licence and all others need the biometry licence.
            // Without it, an error log is saved and no timers or hub are started.
            if (!(printer ? Utils.HasPrint : Utils.HasLicenseBiometry))
            {
                await Utils.SaveLog(ticket, conId, EnumBiometryLog.Error, $"O condomínio não possui licença ativa para {(printer ? "impressão" : "biometria")}. O serviço {serviceName} não será executado.").ConfigureAwait(false);
                return;
            }

            var controller = new PluginController(endpointUrl, conId, hubUrl, pluginCondoId, ticket, biometryCondo);
            await StartAsync(controller, keepRunning, parameters["timeout"], parameters["hourexecsync"]).ConfigureAwait(false);
        }

        /// <summary>
        /// Runs the plug-in once (forced without keepRunning); with keepRunning a sync plug-in then
        /// repeats every timeout minutes and daily at hourexecsync, and runs a partial sync for each
        /// message of the biometry hub.
        /// </summary>
        public async Task StartAsync(PluginController controller, bool keepRunning, string timeout, string hourExecSync)
        {
            // The run is forced only when it is a one-off run.
            await controller.RunAsync(!keepRunning).ConfigureAwait(false);
            // Printer plug-ins run once even when kept running: they get no timers and no hub.
            if (!keepRunning || IsPrinter(controller.BiometryCondo))
                return;

            lock (_timers)
            {
                // An unparsable or non-positive timeout adds no periodic timer. For example, "30"
                // runs first after 30 minutes and then every 30 minutes.
                if (int.TryParse(timeout, out int minutes) && minutes > 0)
                    _timers.Add(new Timer(_ => controller.RunAsync(false).Wait(), null, TimeSpan.FromMinutes(minutes), TimeSpan.FromMinutes(minutes)));

                if (TimeSpan.TryParse(hourExecSync, out TimeSpan hour))
                {
                    // For example, with hourexecsync "02:00" at 14:00, the wait is -12 h; adding
                    // one day makes it 12 h, so the first run is at 02:00 tomorrow and then every
                    // day.
                    var wait = DateTime.Today.Add(hour) - DateTime.Now;
                    if (wait < TimeSpan.Zero)
                        wait += TimeSpan.FromDays(1);
                    _timers.Add(new Timer(_ => controller.RunAsync(false).Wait(), null, wait, TimeSpan.FromDays(1)));
                }
            }

            // Each hub message runs the plug-in again, unforced, with the payload as its only
            // argument.
            await Utils.StartHubAsync<NotificationBiometryHubConnection, Payload>(controller.EndpointUrl, controller.ConId, controller.HubUrl,
                payload => controller.RunAsync(false, new object[] { payload }).Wait()).ConfigureAwait(false);
        }

        public static bool IsPrinter(BiometryCondo biometryCondo)
            => biometryCondo.BiometryPluginCondo.BPN_TYPE >= (int)EnumBiometryPluginType.PrinterBrother;
    }
}
