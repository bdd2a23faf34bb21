/*
 * Abstract base for printer plugins. Construction fetches the condo's print-plugin configuration
 * into BiometryCondo and logs an error if it is missing. DoExecuteAsync checks that a paper or
 * label type is configured, then starts a hub connection that hands PayloadPrinter payloads to the
 * subclass's StartHubPrinter.
 */
using NorviLio;
using Module.Common.NorviLio;
using Win.Common;
using Win.Common.Model;
using System;
using System.Threading.Tasks;

namespace PrinterCore
{
    public abstract class Print : ProcessDataCore
    {
        public Print(AuthResultTicket authenticationTicket, ConfigGeralConnection configConnection)
            : base(authenticationTicket, configConnection)
        {
            InitDataAsync();
        }

        public BiometryCondo BiometryCondo;

        public Print(string endpointUrl, string conId, string hubUrl, string pluginCondoId, AuthResultTicket authenticationTicket, ConfigGeralConnection configConnection)
            : base(authenticationTicket, configConnection)
        {
            // These must be assigned before InitDataAsync, which reads ConId and PluginCondoId.
            ConId = conId;
            PluginCondoId = pluginCondoId;
            EndpointUrl = endpointUrl;
            HubUrl = hubUrl;
            InitDataAsync();
        }

        private void InitDataAsync()
        {
            ApiBiometryCondo apiBiometryCondo = new ApiBiometryCondo(WinAppContext.AuthenticationTicket);

            // Result blocks the constructor until the fetch completes, so BiometryCondo is set,
            // possibly to null, before construction ends.
            BiometryCondo = apiBiometryCondo.GetBiometryCondoAsync(ConId, PluginCondoId).Result;

            // The log call is not awaited and construction carries on; DoExecuteAsync later
            // refuses to start when the configuration is missing.
            if (BiometryCondo == null || string.IsNullOrEmpty(BiometryCondo.BCD_ID))
                Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, "É preciso definir as configurações do Plug-in de impressão").ConfigureAwait(false);
        }

        protected async override Task<bool> DoExecuteAsync(object[] args = null)
        {
            // BPN_ID_AUX holds the configured paper or label type; without it, no hub is started
            // and the method returns false.
            if(BiometryCondo == null || BiometryCondo.BiometryPluginCondo == null || string.IsNullOrEmpty(BiometryCondo.BiometryPluginCondo.BPN_ID_AUX))
            {
                await Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, "É preciso definir um tipo de papel/etiqueta");
                return false;
            }

            // StartHubPrinter is passed as the hub's handler, so the subclass's implementation
            // receives the payloads.
            await Utils.StartHubAsync<NotificationPrinterHubConnection, PayloadPrinter>(
                EndpointUrl, ConId, HubUrl, StartHubPrinter<PayloadPrinter>
            );
            return true;
        }

        /// <summary>
        /// Logs a printing failure to the server, with its kind.
        /// </summary>
        protected void Error(string message, PrinterErrors error)
        {
            Utils.SaveLog(AuthenticationTicket, ConId, EnumBiometryLog.Error, $"{message} ({error})").ConfigureAwait(false);
        }

        protected abstract void StartHubPrinter<T>(T payload) where T : PayloadPrinter;
    }
}
