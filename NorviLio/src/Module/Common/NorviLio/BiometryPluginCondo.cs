/*
 * Binds a condo to a plugin (BPN_ID), an optional auxiliary plugin and a database configuration
 * (BCC_ID) in fw_biometry_plugin_condo. The plugin type, factory name and description are carried
 * with it but are not stored in this table.
 */
using System;

namespace Module.Common.NorviLio
{
    [Serializable]
    [Attributes.Table("fw_biometry_plugin_condo")]
    public class BiometryPluginCondo : IStatusTracking, ICondo
    {
        [Attributes.Key]
        public string BPC_ID { get; set; }
        public string BPC_TITLE { get; set; }
        public string BPC_DESCRIPTION { get; set; }
        public string BPC_DEFAULT { get; set; }
        public int Status { get; set; } = (int)Common.Enum.EnumStatus.Active;

        public string CON_ID { get; set; }
        public string BCC_ID { get; set; }
        public string BPN_ID { get; set; }
        public string BPN_ID_AUX { get; set; }
        public string BPN_AUX_EMP_CNPJ { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string UserId { get; set; }

        [Attributes.NotMapped] public int BPN_TYPE { get; set; }


        [Attributes.NotMapped] public string BPN_FACTORY_NAME { get; set; }


        [Attributes.NotMapped] public string BPN_DESCRIPTION { get; set; }
    }
}
