// Stand-in for the SDK of the thermal ticket printer (assembly CIDPrinter). Nothing is sent to a
// device: every call appends what the printer would put on paper (text with its alignment and
// style, QR data and its options, cuts) as one line to the file named by the environment variable
// CIDPRINTER_OUTPUT (default cidprinter-output.txt in the working folder).
using System;
using System.Collections.Generic;
using System.IO;

namespace CIDPrinter
{
    public enum QRCorrecaoErro { L }

    public enum QRModelo { Modelo2 }

    public enum TipoCorte { Parcial }

    public interface ICIDPrint
    {
        void Iniciar();
        void AlinharCentral();
        void ImprimirFormatado(string texto);
        void ImprimirFormatado(string texto, bool italico, bool sublinhado, bool expandido, bool negrito, bool condensado);
        void ImprimirCodigoQR(string dados, int tamanhoModulo, QRCorrecaoErro correcao, QRModelo modelo);
        void AtivarGuilhotina(TipoCorte corte);
    }

    public class CIDPrintiD : ICIDPrint
    {
        private static readonly object _lock = new object();
        private bool _iniciada;
        private string _alinhamento = "esquerda";

        public static string OutputFile =>
            Environment.GetEnvironmentVariable("CIDPRINTER_OUTPUT") ?? "cidprinter-output.txt";

        public void Iniciar()
        {
            _iniciada = true;
            Write("[iniciar]");
        }

        public void AlinharCentral()
        {
            _alinhamento = "centro";
        }

        public void ImprimirFormatado(string texto)
        {
            ImprimirFormatado(texto, false, false, false, false, false);
        }

        public void ImprimirFormatado(string texto, bool italico, bool sublinhado, bool expandido, bool negrito, bool condensado)
        {
            var estilo = new List<string> { _alinhamento };
            if (italico) estilo.Add("italico");
            if (sublinhado) estilo.Add("sublinhado");
            if (expandido) estilo.Add("expandido");
            if (negrito) estilo.Add("negrito");
            if (condensado) estilo.Add("condensado");
            Write($"[{string.Join(",", estilo)}] {texto}");
        }

        public void ImprimirCodigoQR(string dados, int tamanhoModulo, QRCorrecaoErro correcao, QRModelo modelo)
        {
            Write($"[{_alinhamento},qr modulo={tamanhoModulo} correcao={correcao} modelo={modelo}] {dados}");
        }

        public void AtivarGuilhotina(TipoCorte corte)
        {
            Write($"[corte {corte}]");
        }

        private void Write(string linha)
        {
            // The device only prints after it was started.
            if (!_iniciada)
                throw new InvalidOperationException("Impressora não iniciada.");
            lock (_lock)
                File.AppendAllText(OutputFile, linha.TrimEnd(' ', '\n') + Environment.NewLine);
        }
    }
}
