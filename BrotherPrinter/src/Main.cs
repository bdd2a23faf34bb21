/*
 * Prints visitor check-in labels through the bpac label document API. For each non-empty
 * controlled id in a hub payload, it checks the person in through the guest book API and picks a
 * label template from how the visitor was registered. It then loads printer settings from
 * checkin.json, fills the template's objects by reflection from a Printer built from the guest
 * book, and prints one auto-cut copy. A missing settings file, too little label data or an empty
 * default printer name is reported through Error and skips that id.
 */
using NorviLio;
using Newtonsoft.Json;
using PrinterCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Win.Common;
using Win.Common.API;
using Win.Common.Data;
using Win.Common.Model;
using Win.Common.Model.AccessControl;
using Win.Common.Model.AccessControl.DTO;
using Win.Common.Model.Db;

namespace BrotherPrinter
{
    /// <summary>
    /// Print plugin whose only working entry point is the hub print request; it passes every
    /// constructor argument straight to the base class.
    /// </summary>
    public sealed class Main : Print
    {
        public Main(string endpointUrl, string conId, string hubUrl, string pluginCondoId, AuthResultTicket authenticationTicket, ConfigGeralConnection configConnection) : base(endpointUrl, conId, hubUrl, pluginCondoId, authenticationTicket, configConnection)
        {
        }

        protected override string CreateStringConnection()
        {
            // No connection string is built here; any call throws.
            throw new NotImplementedException();
        }

        protected override async void StartHubPrinter<T>(T payload)
        {
            // A null list is treated as empty and blank ids are dropped, so a payload without ids
            // prints nothing.
            var controlledIdlist = (payload.ControlledIdList ?? new List<string>()).Where(p => !string.IsNullOrEmpty(p)).ToList();
            foreach (var controlledId in controlledIdlist)
            {
                var apiGb = new ApiGuestBook(this.EndpointUrl, this.AuthenticationTicket);
                var fisicalPersonId = Convert.ToInt32(payload.PersonId);
                var deviceId = Convert.ToInt32(payload.DeviceId);

                // Each controlled id gets its own check-in, and the returned guest book entry
                // supplies both the template choice and the label text.
                var resultGb = await apiGb.CheckInAsync(fisicalPersonId, deviceId, controlledId);
                var guestBook = resultGb.Data;

                //Impressora
                var doc = new bpac.DocumentClass();
                // The fallback template sits one level above the config folder: for C:\cfg\printer
                // it is C:\cfg\checkin.lbx.
                var path = Directory.GetParent(Global.PrinterConfigFolder);
                //carregar template
                TemplateName nomeLabel = TemplateName.VISITANTE;

                //detectar o nome do label de acordo com o checkin ele será alterado
                switch (GestOn.GetStrValueFromCammelCase(guestBook?.UserRegName))
                {
                    case GestOn.Auto_cadastro:
                        nomeLabel = TemplateName.AUTO_CADASTRO;
                        break;
                    default:
                        nomeLabel = TemplateName.VISITANTE;
                        break;
                }

                // A null guest book or no tuple matching the chosen template leaves labels null or
                // empty, so the fallback path below is used.
                var labels = guestBook?.CheckinLabels().Where(p => p.Item1 == nomeLabel).ToList();
                var paramLabel = labels != null && labels.Any() ? labels[0].Item2 : path.FullName + "\\" + "checkin" + ".lbx";
                doc.Open(paramLabel);
                //settar os valores
                var item = new Printer(guestBook);
                // Unlike the fallback template, the settings file is read from inside the config
                // folder itself.
                var alternatePath = $"{Global.PrinterConfigFolder}{Path.DirectorySeparatorChar}checkin.json";

                //carrega parametros do arquivo checkin caso nao exista carrega os padroes
                Dictionary<string, PrinterCore.PrinterConfig> parameters =
                    new Dictionary<string, PrinterCore.PrinterConfig>();

                // Without checkin.json there is no printer to use: the failure is logged and the loop
                // moves on to the next identifier.
                if (File.Exists(alternatePath))
                    parameters = JsonConvert.DeserializeObject<Dictionary<string, PrinterCore.PrinterConfig>>(File.ReadAllText(alternatePath));
                else
                {
                    doc.Close();
                    Error("PrinterError: PrinterNull_Label", PrinterErrors.PrinterNull);
                    continue;
                }

                // Fields are filled before the information check, so a skipped label has still had
                // its template loaded and written to.
                this.SetParameterToPrint(ref doc, parameters, item);
                //Setar o Parametro de impressão
                string printerDefault = parameters["default"].PrinterName;

                if (!item.HasInformationEnough())
                {
                    doc.Close();
                    Error("Faltando informações para impressão da etiqueta do visitante", PrinterErrors.NotEnoughInformationOnLabel);
                    continue;
                }

                if (!string.IsNullOrEmpty(printerDefault))
                {
                    doc.SetPrinter(printerDefault, false);
                }
                else
                {
                    doc.Close();
                    Error("PrinterError: PrinterNull_Label", PrinterErrors.PrinterNull);
                    continue;
                }

                // The printed handler does nothing, so print completion is not tracked.
                doc.GetPrinter().AddPrintedEvent(Doc_Printed);

                // The job is opened with auto-cut, one copy is queued with no extra options, and
                // the job is ended before the document is closed.
                doc.StartPrint("", bpac.PrintOptionConstants.bpoAutoCut);

                doc.PrintOut(1, bpac.PrintOptionConstants.bpoNone);

                doc.EndPrint();
                doc.Close();

            }
        }

        /// <summary>
        /// Fills each template object named after a Printer property with the visitor's value.
        /// </summary>
        private void SetParameterToPrint(ref bpac.DocumentClass doc, Dictionary<string, PrinterCore.PrinterConfig> parameters, Printer printer)
        {
            // Every public Printer property is written to the template object of the same name; a
            // null value becomes an empty string through Convert.ToString.
            foreach (var property in typeof(Printer).GetProperties())
                doc.GetObject(property.Name).Text = Convert.ToString(property.GetValue(printer));
        }

        /// <summary>
        /// Receives printed events for each job and ignores them.
        /// </summary>
        private void Doc_Printed(int status, object value)
        {

        }
    }
}
