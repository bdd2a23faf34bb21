/*
 * Serializable record of one condo block: its keys, floor and flat counts, number range and
 * per-block limits on vehicles, members, employees and authorized people, plus the condo name used
 * only for search display.
 */
using System;

namespace Module.Common
{
    // Mapeia o condomínio
    [Serializable]
    public class CondoBlockItem
    {
        public string CNB_ID { get; set; } // (pk)
        public string CNB_NAME { get; set; }
        public string CNB_DESCRIPTION { get; set; }
        public int CNB_FLOORS { get; set; }
        public int CNB_FLATBYFLOOR { get; set; }
        public string CON_ID { get; set; }
        public string CND_ID { get; set; }
        public int CNB_NUMBERSTART { get; set; }
        public int CNB_NUMBEREND { get; set; }
        public int MAX_VEHICLE { get; set; }
        public int MAX_MEMBERS { get; set; }
        public int MAX_EMPLOYEES { get; set; }
        public int MAX_AUTHORIZED_PERSON { get; set; }
        /// <summary>
        /// Starts at 0 unless the loader sets another value.
        /// </summary>
        public int StartFloor { get; set; } = 0;

        // Campo válido para exibição na busca de condomínios
        public string CND_NAME { get; set; }
    }
}
