/*
 * Prints visitor tickets on a receipt printer when the hub asks for them. The constructor starts
 * one static printer that every instance shares. A payload lists guest-book access IDs and,
 * optionally, target hosts. If the request is meant for this machine, each ID's record is fetched
 * and laid out line by line, each line centred before it is printed. Records that cannot be
 * printed, and any exceptions, go to the event log through SaveLog.
 */
namespace ControliD
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Net;
    using Win.Common.API;
    using Win.Common.Model.AccessControl;

    public sealed class Main : PrinterCore.Print
    {
        /// <summary>
        /// Passes every setting to the base class, then starts the shared printer. A startup
        /// exception is rethrown unless a debugger is attached, so a debug session keeps running
        /// without a printer.
        /// </summary>
        public Main(string endpointUrl, string conId, string hubUrl, string pluginCondoId, Win.Common.AuthResultTicket authenticationTicket, NorviLio.ConfigGeralConnection configConnection) : base(endpointUrl, conId, hubUrl, pluginCondoId, authenticationTicket, configConnection)
        {
            try
            {
                cidPrinter.Iniciar();
            }
            catch (Exception ex)
            {
                if (!Debugger.IsAttached)
                    throw ex;
            }
        }

        protected override string CreateStringConnection()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Nothing happens, not even logging, unless the payload has at least one non-empty
        /// AccessID. Exceptions are caught below and saved through SaveLog instead of reaching the
        /// caller.
        /// </summary>
        protected override async void StartHubPrinter<T>(T payload) 
        {
            try
            {
                if (payload != null && payload.AccessID != null && payload.AccessID.Any(p => !string.IsNullOrEmpty(p)))
                {
                    Win.Common.Utils.WriteEventLog($"Impressão: {payload}", EventLogEntryType.Information);

                    var sendToHostName = string.IsNullOrEmpty(payload.SendToHostName) ? null : payload.SendToHostName.Split(',')?.ToList();

                    // These are this machine's addresses, used for the IP-based match below.
                    var hosts = Dns.GetHostAddresses(Dns.GetHostName());

                    // The request is for this machine when no target list is given, when a listed
                    // entry is this host name, when a listed entry is one of this machine's IP
                    // addresses, or when an address is the text before the first colon of the raw
                    // list; an entry is compared without its ":port" (so a "host:port" value
                    // still matches).
                    var valid = ((sendToHostName == null || sendToHostName.Count == 0 || sendToHostName.Any(h => string.Equals(h.Split(':')[0].Trim(), Dns.GetHostName(), StringComparison.OrdinalIgnoreCase)))
                          || (hosts != null
                             && hosts.Any(x =>
                                          sendToHostName.Any(h => string.Equals(h.Split(':')[0].Trim(), x.ToString(), StringComparison.OrdinalIgnoreCase))
                                          || string.Equals(x.ToString(), payload.SendToHostName.Split(':')[0], StringComparison.OrdinalIgnoreCase))));

                    if (valid)
                    {
                        // Each ID's record is awaited before the next is fetched, so tickets come
                        // out in list order.
                        foreach (var cgbId in payload.AccessID)
                        {
                            var api = new ApiGuestBook(Win.Common.WinAppContext.AuthenticationTicket, ConId, cgbId);
                            GuestBookItemClient guestBook = (await api.GetGuestBookAsync());
                            // A missing record, or one with an empty CGB_ID, is logged with its ID
                            // instead of being printed, and the loop moves on to the next ID.
                            if (guestBook != null && !string.IsNullOrEmpty(guestBook.CGB_ID))
                            {
                                //primeira linha
                                cidPrinter.AlinharCentral();
                                cidPrinter.ImprimirFormatado($"{guestBook?.CON_NAME ?? "Condomínio"} \n");
                                
                                //segunda linha
                                cidPrinter.AlinharCentral();
                                // The name, visitor-type and access-tag lines share one flag
                                // pattern that the other lines do not use.
                                cidPrinter.ImprimirFormatado($"{guestBook?.CGB_NAME ?? "Pessoa não identificada"} \n", false, false, false, true, false);

                                // terceira linha
                                cidPrinter.AlinharCentral();
                                cidPrinter.ImprimirFormatado($"{(guestBook?.BlockName ?? "Bloco não informado")} | {(guestBook.UnitName ?? "Unidade não informada")} \n");

                                cidPrinter.AlinharCentral();
                                // A rule of 30 underscores separates the address block from the
                                // visitor type.
                                cidPrinter.ImprimirFormatado($"{new string('_', 30)}\n");

                                cidPrinter.AlinharCentral();
                                cidPrinter.ImprimirFormatado($"{(guestBook?.CGT_NAME ?? "VISITANTE")} \n\n", false, false, false, true, false);

                                if (!string.IsNullOrEmpty(guestBook?.CGB_ACCESSTAG))
                                {
                                    cidPrinter.AlinharCentral();
                                    cidPrinter.ImprimirFormatado($"{guestBook?.CGB_ACCESSTAG} \n", false, false, false, true, false);
                                    int modulo = 10;

                                    cidPrinter.AlinharCentral();
                                    // The text line above shows the raw tag, but the QR code holds
                                    // the tag after conversion by RFIDConverter.ToSimpleCode. It
                                    // uses low error correction and model 2.
                                    cidPrinter.ImprimirCodigoQR(Module.Common.RFIDConverter.ToSimpleCode(guestBook?.CGB_ACCESSTAG), modulo, CIDPrinter.QRCorrecaoErro.L, CIDPrinter.QRModelo.Modelo2);
                                }

                                // Prints a footer with the local time as day/month/year, then the
                                // literal "às" and the 24-hour time.
                                cidPrinter.ImprimirFormatado($"DalnoVel.com | {DateTime.Now:dd/MM/yyyy à\\s\\ HH:mm} | Zenravel \n");

                                // A partial cut after each record gives every ID its own ticket.
                                cidPrinter.AtivarGuilhotina(CIDPrinter.TipoCorte.Parcial);
                            }
                            else
                                await Win.Common.Utils.SaveLog(AuthenticationTicket, ConId, Module.Common.NorviLio.EnumBiometryLog.Error, $"Falha na impressão do ticket. Registro de acesso (CGB_ID): {cgbId}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await Win.Common.Utils.SaveLog(AuthenticationTicket, ConId, Module.Common.NorviLio.EnumBiometryLog.Error, ex);
            }
        }

        private void Doc_Printed(int status, object value)
        {
        }

        /// <summary>
        /// This printer is static, so all instances share it, and every constructor call runs
        /// Iniciar on it again.
        /// </summary>
        public static CIDPrinter.ICIDPrint cidPrinter = new CIDPrinter.CIDPrintiD();
    }
}
