using System;

namespace Module.Common
{
    /// <summary>
    /// UnitCompanyItem <see cref="UnitCompanyItem"/>
    /// </summary>
    [Serializable]
    public class UnitCompanyItem
    {
        /// <summary>
        /// Construtor Padrão <see cref="UnitCompanyItem"/>
        /// </summary>
        public UnitCompanyItem()
        {
        }

        /// <summary>
        /// Empresa da Unidade Condominial (CUNIT_COMPANY) <see cref="CUC_ID"/>
        /// </summary>
        public string CUC_ID
        {
            get; set;
        }

        /// <summary>
        /// Nome Social (CUC_SOCIAL_NAME) <see cref="CUC_SOCIAL_NAME"/>
        /// </summary>
        public string CUC_SOCIAL_NAME
        {
            get; set;
        }
        public string CUC_FANTASY_NAME
        {
            get; set;
        }
        public string CUC_CNPJ
        {
            get; set;
        }
    }

    /// <summary>
    /// UnitCompanyFilter <see cref="UnitCompanyFilter"/>
    /// </summary>
    [Serializable]
    public class UnitCompanyFilter
    { 
        /// <summary>
        /// Construtor Padrão <see cref="UnitCompanyFilter"/>
        /// </summary>
        public UnitCompanyFilter()
        {
        }

        /// <summary>
        /// Unidade condominial <see cref="CondoUnitId"/>
        /// </summary>
        public string CondoUnitId
        {
            get; set;
        }

        /// <summary>
        /// Empresa da unidade condominial <see cref="CondoUnitCompanyId"/>
        /// </summary>
        public string CondoUnitCompanyId
        {
            get; set;
        }
    }
}
