namespace PrinterCore
{
    /// <summary>
    /// Printer settings of a label printer, read from checkin.json ("default" entry).
    /// </summary>
    public class PrinterConfig
    {
        public string PrinterName { get; set; }
    }

    /// <summary>
    /// Kinds of printing failure reported to the server.
    /// </summary>
    public enum PrinterErrors
    {
        NotEnoughInformationOnLabel,
        PrinterNull
    }
}
