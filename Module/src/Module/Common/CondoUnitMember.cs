/*
 * Serializable link between a user and a condo unit, with the member type, sponsor and responsible
 * flags, contact data, billing addresses and a one-line display label built from them.
 */
using System;
using System.Collections.Generic;

namespace Module.Common
{
    [Serializable]
    public class CondoUnitMember
    {
        public CondoUnitMember()
        {
            // CustomAddress starts empty so addresses can be added without a null check.
            this.CustomAddress = new List<CondoUnitCustomAddress>();
        }
        public string UUN_ID { get; set; }
        public string CNU_ID { get; set; }
        public string UMT_ID { get; set; }
        public string USR_ID { get; set; }
        public string UMT_NAME { get; set; }
        public string USR_NAME { get; set; }
        public bool UUN_SPONSOR { get; set; }
        public bool UUN_RESPONSIBLE { get; set; }
        public bool UUN_BSSENDMAIL { get; set; }
        public string CNB_ID { get; set; }
        public string CNB_NAME { get; set; }
        public string CNU_NAME { get; set; }
        public string CNU_NUMBER { get; set; }
        public string USR_PICTUREURL { get; set; }
        public string UST_NAME { get; set; }
        public string USR_MAIL { get; set; } public string Cpf { get; set; }

        /** Campos de Endereço para envio de pagamento **/
        public List<CondoUnitCustomAddress> CustomAddress { get; set; }

        // Campo auxiliar para exibição no app
        public string NormalizedUnit
        {
            get
            {
                // Optional parts keep their separating spaces, so a non-sponsor with no overdue
                // status ends with two trailing spaces. Example: B1, 101, type T and sponsor gives
                // B1 - 101 - T (Responsável) followed by one space.
                return string.Format("{0} - {1} - {2} {3} {4}", this.CNB_NAME, this.CNU_NAME, this.UMT_NAME, (this.UUN_SPONSOR) ? "(Responsável)" : string.Empty, !string.IsNullOrEmpty(this.STATUS_OVERDUE) ? "S/N: " + this.STATUS_OVERDUE : string.Empty);
            }

        }
        public string PictureUrl { get; set; }
        /// <summary>
        /// Plain settable text here, unlike the computed Sim/Não value on CondoUnitItem; any
        /// non-empty value is shown as S/N: plus the text.
        /// </summary>
        public string STATUS_OVERDUE { get; set; }
        public bool ToRemove { get; set; } = false;
    }
}
