// Stand-in for the label printer SDK (COM interop assembly bpac). Nothing is sent to a device:
// each call on a label document (template opened, printer chosen, fields filled, print job
// started, printed and ended, template closed) appends one line to the file named by the
// environment variable BPAC_OUTPUT (default bpac-output.txt in the working folder), and a printed
// job raises the printer's printed event.
using System;
using System.Collections.Generic;
using System.IO;

namespace bpac
{
    [Flags]
    public enum PrintOptionConstants { bpoNone = 0, bpoAutoCut = 1 }

    public class DocumentClass
    {
        private static readonly object _lock = new object();
        private readonly PrinterClass _printer = new PrinterClass();
        private bool _started;

        public static string OutputFile =>
            Environment.GetEnvironmentVariable("BPAC_OUTPUT") ?? "bpac-output.txt";

        /// <summary>
        /// Opens a label template (.lbx); false when the file is not there.
        /// </summary>
        public bool Open(string path)
        {
            Write($"modelo: {path}");
            return File.Exists(path);
        }

        public bool SetPrinter(string printerName, bool fitPage)
        {
            _printer.Name = printerName;
            Write($"impressora: {printerName}");
            return !string.IsNullOrEmpty(printerName);
        }

        public PrinterClass GetPrinter() => _printer;

        /// <summary>
        /// The template object of that name; what is set on its Text goes on the label.
        /// </summary>
        public ObjectClass GetObject(string name) => new ObjectClass(this, name);

        public bool StartPrint(string docName, PrintOptionConstants option)
        {
            _started = true;
            Write($"iniciar impressão: {docName} {option}");
            return true;
        }

        public bool PrintOut(int copyCount, PrintOptionConstants option)
        {
            if (!_started)
                return false;
            Write($"imprimir: {copyCount} cópia(s) {option} em {_printer.Name}");
            _printer.RaisePrinted(0, copyCount);
            return true;
        }

        public bool EndPrint()
        {
            _started = false;
            Write("fim da impressão");
            return true;
        }

        /// <summary>
        /// Closes the template opened by Open.
        /// </summary>
        public bool Close()
        {
            Write("modelo fechado");
            return true;
        }

        internal void Write(string line)
        {
            lock (_lock)
                File.AppendAllText(OutputFile, line + Environment.NewLine);
        }
    }

    public class PrinterClass
    {
        private readonly List<Action<int, object>> _printed = new List<Action<int, object>>();

        internal string Name { get; set; }

        public void AddPrintedEvent(Action<int, object> handler) => _printed.Add(handler);

        internal void RaisePrinted(int status, object value)
        {
            foreach (var handler in _printed)
                handler(status, value);
        }
    }

    public class ObjectClass
    {
        private readonly DocumentClass _doc;
        private readonly string _name;

        internal ObjectClass(DocumentClass doc, string name)
        {
            _doc = doc;
            _name = name;
        }

        public string Text
        {
            set => _doc.Write($"campo {_name}: {value}");
        }
    }
}
