using System;

namespace Module.Common
{
    /// <summary>
    /// Vehicle record. Picture data can come as bytes, as a URI string, or as a URL; nothing here
    /// keeps those three in sync.
    /// </summary>
    [Serializable]
    public class VehicleItem
    {
        /// <summary>
        /// Identificador Único <see cref="VEH_ID"/>
        /// </summary>
        public string VEH_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Montadora <see cref="VEH_MAKE"/>
        /// </summary>
        public string VEH_MAKE
        {
            get;
            set;
        }
        /// <summary>
        /// Modelo do Veículo <see cref="VEH_MODEL"/>
        /// </summary>
        public string VEH_MODEL
        {
            get;
            set;
        }
        /// <summary>
        /// Cor do Veículo <see cref="VEH_COLOR"/>
        /// </summary>
        public string VEH_COLOR
        {
            get;
            set;
        }
        /// <summary>
        /// Placa do Veículo <see cref="VEH_LICENSEPLATE"/>
        /// </summary>
        public string VEH_LICENSEPLATE
        {
            get;
            set;
        }
        /// <summary>
        /// Data de Criação do Registro <see cref="VEH_CREATEDDATE"/>
        /// </summary>
        public DateTime VEH_CREATEDDATE
        {
            // A non-nullable DateTime, so a missing value shows as DateTime.MinValue, not null.
            get;
            set;
        }
        /// <summary>
        /// Identificador único do usuário <see cref="USR_ID"/>
        /// </summary>
        public string USR_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Identificador único do condomínio <see cref="CON_ID"/>
        /// </summary>
        public string CON_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Identificador único do tipo do veículo <see cref="VET_ID"/>
        /// </summary>
        public string VET_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Identificador único da unidade <see cref="CNU_ID"/>
        /// </summary>
        public string CNU_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Identificador único do bloco <see cref="CNB_ID"/>
        /// </summary>
        public string CNB_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Nome do Tipo do Veículo <see cref="VET_NAME"/>
        /// </summary>
        public string VET_NAME
        {
            get;
            set;
        }
        /// <summary>
        /// Foto do Veículo (API11_VEHICLE.VEH_PICTURE) <see cref="VEH_PICTURE"/>
        /// </summary>
        public byte[] VEH_PICTURE
        {
            get;
            set;
        }
        /// <summary>
        /// Foto do Veículo URI <see cref="VEH_PICTUREDATA"/>
        /// </summary>
        public string VEH_PICTUREDATA
        {
            get;
            set;
        }
        /// <summary>
        /// Foto do Veículo (API11_VEHICLE.VEH_PICTUREURL) <see cref="VEH_PICTUREURL"/>
        /// </summary>
        public string VEH_PICTUREURL
        {
            get;
            set;
        }
        /// <summary>
        /// Nome do Bloco (CONDOBLOCK.CNB_NAME) <see cref="CNB_NAME"/>
        /// </summary>
        public string CNB_NAME
        {
            get;
            set;
        }
        /// <summary>
        /// Identificação da Unidade (CONDOUNIT.CNU_NAME) <see cref="CNU_NAME"/>
        /// </summary>
        public string CNU_NAME
        {
            get;
            set;
        }
        /// <summary>
        /// Código da TAG RFID (API11_VEHICLE.VEH_TAG) <see cref="VEH_TAG"/>
        /// </summary>
        public string VEH_TAG
        {
            // The RFID tag text is stored as given. Any format conversion is done through
            // RFIDConverter.
            get;
            set;
        }
        /// <summary>
        /// Identificador do usuário do veículo <see cref="VEH_USR_ID"/>
        /// </summary>
        public string VEH_USR_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Nome da Pessoa que é Dona do Veículo (CONDOUSER.USR_FULLNAME) <see cref="OwnerName"/>
        /// </summary>
        public string OwnerName
        {
            // The owner and user-type fields are display values joined from other tables, not
            // columns of the vehicle row.
            get;
            set;
        }
        /// <summary>
        /// Nome do Tipo do Usuário (FW_USERTYPE.UST_NAME) <see cref="OwnerUserType"/>
        /// </summary>
        public string OwnerUserType
        {
            get;
            set;
        }
        /// <summary>
        /// Cor do Tipo de Usuário (FW_USERTYPE.USR_COLOR) <see cref="OwnerUserTypeColor"/>
        /// </summary>
        public string OwnerUserTypeColor
        {
            get;
            set;
        }
        /// <summary>
        /// Nome do Tipo de Usuário da Unidade (FW_USERTYPE.USR_NAME) <see cref="OwnerUserUnitType"/>
        /// </summary>
        public string OwnerUserUnitType
        {
            get;
            set;
        }
        /// <summary>
        /// Cor do Tipo de Usuário da Unidade (FW_USERTYPE.USR_COLOR) <see cref="OwnerUserUnitTypeColor"/>
        /// </summary>
        public string OwnerUserUnitTypeColor
        {
            get;
            set;
        }
    }
}
