/*
 * A plugin catalog row in fw_biometry_plugin. The computed Version is what the version check
 * compares against the running assembly.
 */
using System;

namespace Module.Common.NorviLio
{
    [Serializable]
    [Attributes.Table("fw_biometry_plugin")]
    public class BiometryPlugin
    {
        [Attributes.Key]
        public string BPN_ID { get; set; }
        public string BPN_DESCRIPTION { get; set; }
        public string BPN_FACTORY_NAME { get; set; }
        public int BPN_TYPE { get; set; } = 1;
        public string BPN_CURRENT_VERSION { get; set; }

        [Attributes.NotMapped]
        public Version Version
        {
            // Returns the parsed BPN_CURRENT_VERSION when it parses. A null, blank or unparseable
            // value falls back to 1.0.0.0. For example, "2.1" parses to 2.1, where Build and
            // Revision are -1.
            get
            {
                Version dataVersao = null;
                if (!string.IsNullOrEmpty(BPN_CURRENT_VERSION) && !string.IsNullOrWhiteSpace(BPN_CURRENT_VERSION))
                    if (Version.TryParse(BPN_CURRENT_VERSION, out dataVersao))
                        return dataVersao;
                return new Version(1,0,0,0);
            }
        }
    }
}
