/*
 * Maps one row of the ESTRUTURA_ORGANIZACIONAL table to an XPO object bound to a Session, with a
 * decimal key, a required name, a short number and several optional numeric and text columns. The
 * hierarchy is held only as the numeric CD_ESTRUTURA_RELACIONADA value. The childs list is not
 * persisted and stays null until other code assigns it.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;


namespace NorviLio.Teltevel
{
    [Persistent("ESTRUTURA_ORGANIZACIONAL")]
    public class EstruturaOrganizacional : XPLiteObject
    {
        private decimal _cdEstruturaOrganizacional;
        [Key, Nullable(false)]
        public decimal CD_ESTRUTURA_ORGANIZACIONAL
        {
            get { return _cdEstruturaOrganizacional; }
            set { SetPropertyValue("CD_ESTRUTURA_ORGANIZACIONAL", ref _cdEstruturaOrganizacional, value); }
        }

        private string _nuEstrutura;
        [Size(10)]
        public string NU_ESTRUTURA
        {
            get { return _nuEstrutura; }
            set { SetPropertyValue<string>("NU_ESTRUTURA", ref _nuEstrutura, value); }
        }

        private string _nmEstrutura;
        /// <summary>
        /// Nullable(false) makes the column NOT NULL in a schema generated by XPO, and a new
        /// instance holds null here, so this must be set before committing.
        /// </summary>
        [Size(100), Nullable(false)]
        public string NM_ESTRUTURA
        {
            get { return _nmEstrutura; }
            set { SetPropertyValue<string>("NM_ESTRUTURA", ref _nmEstrutura, value); }
        }

        #region Estruturas não obrigatórias
        private decimal? _nuCnpj;
        public decimal? NU_CNPJ
        {
            get { return _nuCnpj; }
            set { SetPropertyValue<decimal?>("NU_CNPJ", ref _nuCnpj, value); }
        }

        private string _dsRazaoSocial;
        [Size(150)]
        public string DS_RAZAO_SOCIAL
        {
            get { return _dsRazaoSocial; }
            set { SetPropertyValue<string>("DS_RAZAO_SOCIAL", ref _dsRazaoSocial, value); }
        }

        private string _dsCei;
        [Size(12)]
        public string DS_CEI
        {
            get { return _dsCei; }
            set { SetPropertyValue<string>("DS_CEI", ref _dsCei, value); }
        }

        private decimal? _cdEstruturaRelacionada;
        public decimal? CD_ESTRUTURA_RELACIONADA
        {
            get { return _cdEstruturaRelacionada; }
            set { SetPropertyValue<decimal?>("CD_ESTRUTURA_RELACIONADA", ref _cdEstruturaRelacionada, value); }
        }

        private decimal? _tpEstrutura;
        public decimal? TP_ESTRUTURA
        {
            get { return _tpEstrutura; }
            set { SetPropertyValue<decimal?>("TP_ESTRUTURA", ref _tpEstrutura, value); }
        }
        #endregion

        /// <summary>
        /// Not stored or loaded by XPO. CD_ESTRUTURA_RELACIONADA is a plain value rather than an
        /// association, so callers have to build this list themselves.
        /// </summary>
        [NonPersistent]
        public IEnumerable<EstruturaOrganizacional> childs { get; set; }


        public EstruturaOrganizacional(Session session)
      : base(session) {
        }
    }
}
