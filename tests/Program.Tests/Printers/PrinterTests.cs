/*
 * Builds the ControliD.Main and BrotherPrinter.Main printer plug-ins against the
 * CentralServerFixture server. It checks what they print for guest-book entries, which host they
 * print for, what errors they log and what they write back. Each test seeds a fresh condo and
 * entries and points the output environment variable and printer config folder at new temp paths.
 * It then starts the plug-in through StartAsync, and messages arrive over the hub by
 * BroadcastAsync or straight to the handler by Receive. Output and logs appear asynchronously, so
 * assertions follow polling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Module.Common;
using Module.Common.NorviLio;
using Newtonsoft.Json.Linq;
using NorviLio;
using PrinterCore;
using Program.Tests.Server;
using Win.Common;
using Win.Common.Data;
using Win.Common.Model;
using Xunit;

namespace Program.Tests.Printers
{
    /// <summary>
    /// The printer plug-ins built as the service host builds them, against the central server
    /// stand-in; what they print is read from the files the printer SDK stand-ins write.
    /// </summary>
    [Collection("CentralServer")]
    public class PrinterTests
    {
        /// <summary>
        /// Plug-in and paper/label type ids, stored in BPN_ID and BPN_ID_AUX of the plug-in condo.
        /// </summary>
        private const string ControlIdPlugin = "p0000000-0000-0000-0000-000000000101";
        private const string BrotherPlugin = "p0000000-0000-0000-0000-000000000100";
        private const string PaperType = "p0000000-0000-0000-0000-000000000130";
        private readonly CentralServerFixture _central;

        public PrinterTests(CentralServerFixture central) => _central = central;

        [Fact]
        public async Task ControlId_PrintsTheTicketOfAHubMessageForThisHostOnly()
        {
            var output = OutputFile("CIDPRINTER_OUTPUT");
            var (conId, bpcId) = await PrinterCondoAsync(ControlIdPlugin, PaperType);
            // Both entries are on the same condo and unit; only the one sent to this machine's
            // host name may be printed.
            var here = await GuestBookAsync(conId, "Rita Alves", "12300077", "101");
            var there = await GuestBookAsync(conId, "Paulo Reis", "12300078", "101");
            await StartAsync<ControliD.Main>(conId, bpcId, true);

            // The other host's message goes first, so if it were printed it would already be in
            // the file when the second ticket's cut marker is awaited.
            await BroadcastAsync(conId, new PayloadPrinter { AccessID = new List<string> { there }, SendToHostName = "estacao-portaria" });
            await BroadcastAsync(conId, new PayloadPrinter { AccessID = new List<string> { here }, SendToHostName = Dns.GetHostName() });

            // Waits for the partial-cut marker that ends a ticket before reading the whole output.
            var printed = await WaitForAsync(output, "[corte Parcial]");
            Assert.Contains("[centro] Condomínio Jardim das Flores", printed);
            Assert.Contains("[centro,negrito] Rita Alves", printed);
            Assert.Contains("[centro] Bloco A | 101", printed);
            Assert.Contains("[centro,negrito] Visitante", printed);
            Assert.Contains("[centro,negrito] 12300077", printed);
            // The QR code holds the tag as converted by RFIDConverter.ToSimpleCode, not the raw
            // tag.
            Assert.Contains($"[centro,qr modulo=10 correcao=L modelo=Modelo2] {RFIDConverter.ToSimpleCode("12300077")}", printed);
            Assert.DoesNotContain("Paulo Reis", printed);
        }

        /// <summary>
        /// {0} stands for one of this machine's addresses, {1} for its name, {2} for that address
        /// without its first character (27.0.0.1 beside 127.0.0.1).
        /// </summary>
        [Theory]
        [InlineData(null, true)]
        [InlineData("{0}:9100", true)]
        [InlineData("{0}0", false)]
        [InlineData("{2}", false)]
        [InlineData("{1}-2", false)]
        public async Task ControlId_PrintsOnlyForThisHost(string target, bool printsHere)
        {
            var output = OutputFile("CIDPRINTER_OUTPUT");
            var (conId, bpcId) = await PrinterCondoAsync(ControlIdPlugin, PaperType);
            var cgbId = await GuestBookAsync(conId, "Rui Matos", "12300079", "101");
            // Not run: Receive hands the message to the handler directly, so no hub connection is
            // needed.
            var plugin = await StartAsync<ControliD.Main>(conId, bpcId, false);
            var ip = Dns.GetHostAddresses(Dns.GetHostName())[0].ToString();
            target = target == null ? null : string.Format(target, ip, Dns.GetHostName(), ip.Substring(1));

            Receive(plugin, new PayloadPrinter { AccessID = new List<string> { cgbId }, SendToHostName = target });

            // Negative cases wait only one second for output before checking that the guest is
            // absent.
            Assert.Equal(printsHere, (await WaitForAsync(output, "[corte Parcial]", printsHere ? 30000 : 1000)).Contains("Rui Matos"));
        }

        [Fact]
        public async Task Brother_ChecksTheVisitorInAndPrintsTheLabel()
        {
            var output = OutputFile("BPAC_OUTPUT");
            var folder = PrinterConfigFolder("QL-800", true);
            var (conId, bpcId) = await PrinterCondoAsync(BrotherPlugin, PaperType);
            var cgbId = await GuestBookAsync(conId, "Lia Prado", "12300080", "101");
            await StartAsync<BrotherPrinter.Main>(conId, bpcId, true);

            // The empty first id must not keep the tag after it from being handled; DeviceId 3 is
            // expected back on the guest-book entry.
            await BroadcastAsync(conId, new PayloadPrinter { ControlledIdList = new List<string> { "", "12300080" }, PersonId = "7", DeviceId = "3" });

            var printed = await WaitForAsync(output, "fim da impressão");
            Assert.Contains($"modelo: {Path.Combine(folder, "VISITANTE.lbx")}", printed);
            Assert.Contains("campo Nome: Lia Prado", printed);
            Assert.Contains("campo Unidade: 101", printed);
            Assert.Contains("impressora: QL-800", printed);
            Assert.Contains("iniciar impressão:  bpoAutoCut", printed);
            Assert.Contains("imprimir: 1 cópia(s) bpoNone em QL-800", printed);
            var entry = _central.Server.Records("guestbooks").Single(g => (string)g["CGB_ID"] == cgbId);
            Assert.Equal(3, (int)entry["DeviceId"]);
            // GuestBookAsync stores a fixed past entry time, so a value within the last minute
            // shows the check-in wrote a new one.
            Assert.True((DateTime)entry["CGB_DATEIN"] > DateTime.Now.AddMinutes(-1));
        }

        [Fact]
        public async Task Brother_PrintsASelfRegistrationOnItsOwnTemplate()
        {
            var output = OutputFile("BPAC_OUTPUT");
            var folder = PrinterConfigFolder("QL-800", true);
            // An AUTO_CADASTRO template beside VISITANTE; the entry below has UserRegName
            // AutoCadastro and must print on this one.
            File.WriteAllText(Path.Combine(folder, "AUTO_CADASTRO.lbx"), "");
            var (conId, bpcId) = await PrinterCondoAsync(BrotherPlugin, PaperType);
            await GuestBookAsync(conId, "Ivo Sales", "12300083", "101", "AutoCadastro");
            var plugin = await StartAsync<BrotherPrinter.Main>(conId, bpcId, false);

            Receive(plugin, new PayloadPrinter { ControlledIdList = new List<string> { "12300083" }, PersonId = "9", DeviceId = "3" });

            Assert.Contains($"modelo: {Path.Combine(folder, "AUTO_CADASTRO.lbx")}", await WaitForAsync(output, "fim da impressão"));
        }

        [Theory]
        [InlineData("", "101", "12300081", "(PrinterNull)")]
        [InlineData("QL-800", null, "12300082", "(NotEnoughInformationOnLabel)")]
        public async Task Brother_ReportsWhatKeepsTheLabelFromPrinting(string printerName, string unit, string tag, string error)
        {
            var output = OutputFile("BPAC_OUTPUT");
            // No VISITANTE template here; the first case has an empty printer name, the second a
            // missing unit, and each must log its own error.
            var folder = PrinterConfigFolder(printerName, false);
            var (conId, bpcId) = await PrinterCondoAsync(BrotherPlugin, PaperType);
            await GuestBookAsync(conId, "Davi Nunes", tag, unit);
            var plugin = await StartAsync<BrotherPrinter.Main>(conId, bpcId, false);

            Receive(plugin, new PayloadPrinter { ControlledIdList = new List<string> { tag }, PersonId = "8", DeviceId = "3" });

            // Polls the condo's log every 100 ms, up to 150 times (15 seconds), for a description
            // ending with the expected error.
            for (var i = 0; i < 150 && !Logs(conId).Any(l => l.EndsWith(error)); i++)
                await Task.Delay(100);
            Assert.Contains(Logs(conId), l => l.EndsWith(error));
            var printed = Printed(output);
            // A checkin.lbx path in the folder above Printer is still written, but no print call
            // is.
            Assert.Contains($"modelo: {Directory.GetParent(folder).FullName}\\checkin.lbx", printed);
            Assert.DoesNotContain("imprimir:", printed);
        }

        [Fact]
        public async Task WithoutAPaperType_TheRunIsLoggedAndTheHubIsNotStarted()
        {
            var (conId, bpcId) = await PrinterCondoAsync(ControlIdPlugin, null);

            await StartAsync<ControliD.Main>(conId, bpcId, true);

            Assert.Contains("É preciso definir um tipo de papel/etiqueta", Logs(conId));
            // The reply is "0" because no connection of this condo received the broadcast, so the
            // plug-in never joined the hub; ApiClientTests gets "1" once one has.
            Assert.Equal("0", await BroadcastAsync(conId, new PayloadPrinter { AccessID = new List<string> { "x" } }));
        }

        #region Helpers

        /// <summary>A condo with a printer plug-in condo (printer plug-in and paper/label type).</summary>
        private async Task<(string conId, string bpcId)> PrinterCondoAsync(string bpnId, string paperType)
        {
            // A new condo id per call keeps records, logs and hub groups apart from every other
            // test.
            var conId = Guid.NewGuid().ToString();
            var saved = await _central.SavePluginCondoAsync(new BiometryPluginCondo { CON_ID = conId, BPN_ID = bpnId, BPN_ID_AUX = paperType, BPC_DESCRIPTION = "Impressora da portaria" });
            return (conId, saved.BPC_ID);
        }

        private async Task<string> GuestBookAsync(string conId, string name, string tag, string unit, string userRegName = null)
        {
            // The server answers with a JSON array, and CGB_ID of its first element is the id it
            // assigned to the new entry.
            var saved = JArray.Parse(await _central.PostStubAsync("stub/records/guestbooks", new
            {
                CON_ID = conId, CON_NAME = "Condomínio Jardim das Flores", CGB_NAME = name, CGB_ACCESSTAG = tag,
                BlockName = "Bloco A", UnitName = unit, CGT_NAME = "Visitante", CGB_DATEIN = new DateTime(2024, 5, 10, 9, 0, 0),
                UserRegName = userRegName,
            }));
            return (string)saved[0]["CGB_ID"];
        }

        /// <summary>
        /// The plug-in as the service host makes it: session and condo in WinAppContext, config
        /// from the BiometryCondo, then (when run) ExecuteAsync.
        /// </summary>
        private async Task<T> StartAsync<T>(string conId, string bpcId, bool run) where T : Print
        {
            var url = _central.Server.Url.TrimEnd('/');
            var condo = WinAppContext.SelectedCondoId;
            // Set before the plug-in is built and run; SelectedCondoId is put back in finally so
            // other tests keep the fixture's condo.
            WinAppContext.SelectedCondoId = conId;
            WinAppContext.SelectedPluginCondo = bpcId;
            try
            {
                var config = ProcessDataCore.NewConfigGeralConnection(await new ApiBiometryCondo(_central.Ticket).GetBiometryCondoAsync(conId, bpcId));
                // T needs a public constructor taking these six arguments in this order, or
                // Activator.CreateInstance throws.
                var plugin = (T)Activator.CreateInstance(typeof(T), url, conId, url, bpcId, _central.Ticket, config);
                if (run)
                    await plugin.ExecuteAsync();
                return plugin;
            }
            finally
            {
                WinAppContext.SelectedCondoId = condo;
            }
        }

        /// <summary>Hands a message to the plug-in as its hub callback does.</summary>
        private static void Receive(Print plugin, PayloadPrinter payload) =>
            plugin.GetType().GetMethod("StartHubPrinter", BindingFlags.Instance | BindingFlags.NonPublic)
                .MakeGenericMethod(typeof(PayloadPrinter)).Invoke(plugin, new object[] { payload });

        /// <summary>
        /// Posts to the hub broadcast endpoint for group conId and returns the reply text as it
        /// comes.
        /// </summary>
        private Task<string> BroadcastAsync(string conId, PayloadPrinter payload) =>
            _central.PostStubAsync($"stub/broadcast/NotificationPrinterHub/{conId}", payload);

        private List<string> Logs(string conId) =>
            _central.Server.Records("biometrylog").Where(l => (string)l["CON_ID"] == conId).Select(l => (string)l["BLG_DESC"]).ToList();

        /// <summary>A fresh output file for the printer SDK stand-in that reads this variable.</summary>
        private static string OutputFile(string variable)
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            // Process-wide, so each test points it at its own new temp file before starting a
            // plug-in.
            Environment.SetEnvironmentVariable(variable, file);
            return file;
        }

        /// <summary>A printer configuration folder with checkin.json and, if asked, the VISITANTE template.</summary>
        private static string PrinterConfigFolder(string printerName, bool withTemplate)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Printer");
            Directory.CreateDirectory(folder);
            // Writes {"default":{"PrinterName":"QL-800"}} for the QL-800 cases, and an empty name
            // for the PrinterNull case.
            File.WriteAllText(Path.Combine(folder, "checkin.json"), new JObject { ["default"] = new JObject { ["PrinterName"] = printerName } }.ToString());
            if (withTemplate)
                File.WriteAllText(Path.Combine(folder, "VISITANTE.lbx"), "");
            // Static, so it stays on this folder until the next test sets another.
            Global.PrinterConfigFolder = folder;
            return folder;
        }

        private static async Task<string> WaitForAsync(string file, string text, int milliseconds = 30000)
        {
            // Re-reads the file every 100 ms, up to 300 reads at the default 30000; the content is
            // returned even on timeout, so callers assert on it.
            for (var waited = 0; waited < milliseconds && !Printed(file).Contains(text); waited += 100)
                await Task.Delay(100);
            return Printed(file);
        }

        /// <summary>
        /// What the printer SDK stand-in wrote so far, read without keeping it from appending (a
        /// read that shares the file only for reading makes its next append fail).
        /// </summary>
        private static string Printed(string file)
        {
            // Before the first write the file does not exist, and that reads as no output.
            if (!File.Exists(file))
                return "";
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }

        #endregion
    }
}
