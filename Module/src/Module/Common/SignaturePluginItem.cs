/*
 * Serializable record of a subscription plugin with its id, name, notes, description and price; it
 * has no behavior of its own.
 */
using System;

namespace Module.Common
{
    // Mapeia os plugins de assinatura
    [Serializable]
    public class SignaturePluginItem
    {
        public string SPU_ID { get; set; }
        public string SPU_NAME { get; set; }
        public string SPU_OBS { get; set; }
        public string SPU_DESC { get; set; }
        public decimal SPU_PRICE { get; set; }
    }
}
