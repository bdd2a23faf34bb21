using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Win.Common.Data;
using Win.Common.Model.AccessControl;

namespace Win.Common.Model.Db
{
    /// <summary>
    /// Label templates; each is the file {name}.lbx in the printer configuration folder.
    /// </summary>
    public enum TemplateName
    {
        VISITANTE,
        AUTO_CADASTRO
    }

    public static class CheckinLabelExtensions
    {
        /// <summary>
        /// (template, .lbx file) pairs of the templates present in the printer configuration folder.
        /// </summary>
        public static List<Tuple<TemplateName, string>> CheckinLabels(this GuestBookItemClient guestBook)
        {
            return Enum.GetValues(typeof(TemplateName)).Cast<TemplateName>()
                .Select(t => Tuple.Create(t, Path.Combine(Global.PrinterConfigFolder, t + ".lbx")))
                .Where(p => File.Exists(p.Item2))
                .ToList();
        }
    }
}
