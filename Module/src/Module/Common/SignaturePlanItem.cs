using System;

namespace Module.Common
{
    // Mapeia o plano de pagamento do condomínio.
    [Serializable]
    public class SignaturePlanItem
    {
        /// <summary>
        /// Holds only a plan's id and name.
        /// </summary>
        public string SIG_ID { get; set; }
        public string SIG_NAME { get; set; }
    }
}
