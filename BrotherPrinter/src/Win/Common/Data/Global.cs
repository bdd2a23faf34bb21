using System;
using System.Configuration;
using System.IO;

namespace Win.Common.Data
{
    public static class Global
    {
        /// <summary>
        /// Folder of the label printer settings (checkin.json and the .lbx templates): the app
        /// setting PrinterConfigFolder, else the Printer folder beside the program.
        /// </summary>
        public static string PrinterConfigFolder { get; set; } =
            ConfigurationManager.AppSettings["PrinterConfigFolder"] ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Printer");
    }
}
