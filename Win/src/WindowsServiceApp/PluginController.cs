using Module.Common.NorviLio;
using NorviLio;
using System;
using System.Threading.Tasks;
using Win.Common;

namespace WindowsServiceApp
{
    /// <summary>
    /// Creates the plug-in that a configuration's BPN_TYPE names and runs it, a new instance each
    /// run.
    /// </summary>
    public class PluginController
    {
        public PluginController(string endpointUrl, string conId, string hubUrl, string pluginCondoId, AuthResultTicket ticket, BiometryCondo biometryCondo)
        {
            EndpointUrl = endpointUrl;
            ConId = conId;
            HubUrl = hubUrl;
            PluginCondoId = pluginCondoId;
            Ticket = ticket;
            BiometryCondo = biometryCondo;
        }

        public string EndpointUrl { get; }
        public string ConId { get; }
        public string HubUrl { get; }
        public string PluginCondoId { get; }
        public AuthResultTicket Ticket { get; }
        public BiometryCondo BiometryCondo { get; }

        public ProcessDataCore CreatePlugin(bool forceSync)
        {
            var config = ProcessDataCore.NewConfigGeralConnection(BiometryCondo);
            var type = (EnumBiometryPluginType)BiometryCondo.BiometryPluginCondo.BPN_TYPE;
            switch (type)
            {
                case EnumBiometryPluginType.NorviLioVIRDI:
                case EnumBiometryPluginType.NorviLioVIRDI_V2:
                case EnumBiometryPluginType.HVX:
                case EnumBiometryPluginType.Siscond:
                    return new NorviLio.Virdi.Main(EndpointUrl, ConId, HubUrl, PluginCondoId, Ticket, config, type, forceSync);
                case EnumBiometryPluginType.NorviLioTELTEVEL:
                    return new NorviLio.Teltevel.Main(EndpointUrl, ConId, HubUrl, PluginCondoId, Ticket, config, forceSync);
                case EnumBiometryPluginType.NorviLioMelneria:
                    return new NorviLio.Melneria.Main(EndpointUrl, ConId, HubUrl, PluginCondoId, Ticket, config, forceSync);
                case EnumBiometryPluginType.NorviLioAcessoNET:
                    return new NorviLio.AcessoNET.Main(EndpointUrl, ConId, PluginCondoId, HubUrl, Ticket, config, forceSync);
                case EnumBiometryPluginType.NorviLioWAccess:
                    return new NorviLio.W_Access.Main(EndpointUrl, ConId, PluginCondoId, HubUrl, Ticket, config, forceSync);
                case EnumBiometryPluginType.NorviLioForacesso:
                    return new NorviLio.Foracesso.Main(EndpointUrl, ConId, PluginCondoId, HubUrl, Ticket, config, forceSync);
                case EnumBiometryPluginType.PrinterBrother:
                    return new BrotherPrinter.Main(EndpointUrl, ConId, HubUrl, PluginCondoId, Ticket, config);
                case EnumBiometryPluginType.ControliD:
                    return new ControliD.Main(EndpointUrl, ConId, HubUrl, PluginCondoId, Ticket, config);
                default:
                    throw new NotSupportedException($"Tipo de plug-in não suportado: {BiometryCondo.BiometryPluginCondo.BPN_TYPE}");
            }
        }

        /// <summary>
        /// Runs one sync (args: hub payloads for a partial sync) and logs what it throws.
        /// </summary>
        public async Task RunAsync(bool forceSync, object[] args = null)
        {
            try
            {
                await CreatePlugin(forceSync).ExecuteAsync(args).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                await Utils.SaveLog(Ticket, ConId, EnumBiometryLog.Error, ex).ConfigureAwait(false);
            }
        }
    }
}
