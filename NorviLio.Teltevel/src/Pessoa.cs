/*
 * Maps one person row to an XPO object bound to a Session, holding identity, access and credential
 * columns as plain values. No Persistent attribute is given, so XPO uses the class name as the
 * table name. Every setter goes through SetPropertyValue, which updates the field and raises
 * change notification when the value differs, so the Session sees the object as modified. Links to
 * structures, profiles, groups, areas and credentials are stored as raw decimal codes, not XPO
 * associations, so nothing is loaded or checked across tables here.
 */
using System;
using DevExpress.Xpo;

namespace NorviLio.Teltevel
{
    public class Pessoa : DevExpress.Xpo.XPLiteObject
    {
        /// <summary>
        /// The object is created inside the given Session, and that Session is what saves it when
        /// changes are committed.
        /// </summary>
        public Pessoa(Session session)
            : base(session)
        {
        }

        private decimal _cdPessoa;
        /// <summary>
        /// CD_PESSOA is the key and XPO does not generate it, so callers must assign a unique
        /// value. A fresh object starts at 0, and a second object saved with the same value would
        /// clash on the key.
        /// </summary>
        [Key, Nullable(false)]
        public decimal CD_PESSOA
        {
            get { return _cdPessoa; }
            set { SetPropertyValue("CD_PESSOA", ref _cdPessoa, value); }
        }

        private decimal _nuMatricula;
        /// <summary>
        /// Non-nullable decimal columns such as this one default to 0 on a new object, so the NOT
        /// NULL rule is met even if the caller never sets them.
        /// </summary>
        [Nullable(false)]
        public decimal NU_MATRICULA
        {
            get { return _nuMatricula; }
            set { SetPropertyValue("NU_MATRICULA", ref _nuMatricula, value); }
        }

        private string _nmPessoa;
        /// <summary>
        /// Unlike the decimal columns, this string starts as null on a new object, so it must be
        /// filled before saving when the table enforces NOT NULL.
        /// </summary>
        [Size(150), Nullable(false)]
        public string NM_PESSOA
        {
            get { return _nmPessoa; }
            set { SetPropertyValue<string>("NM_PESSOA", ref _nmPessoa, value); }
        }

        private decimal _cdSituacaoPessoa;
        [Nullable(false)]
        public decimal CD_SITUACAO_PESSOA
        {
            get { return _cdSituacaoPessoa; }
            set { SetPropertyValue("CD_SITUACAO_PESSOA", ref _cdSituacaoPessoa, value); }
        }

        private decimal _cdEstruturaOrganizacional;
        /// <summary>
        /// Both structure codes are plain decimals rather than references to
        /// EstruturaOrganizacional. Matching them against its CD_ESTRUTURA_ORGANIZACIONAL is left
        /// to querying code.
        /// </summary>
        [Nullable(false)]
        public decimal CD_ESTRUTURA_ORGANIZACIONAL
        {
            get { return _cdEstruturaOrganizacional; }
            set { SetPropertyValue("CD_ESTRUTURA_ORGANIZACIONAL", ref _cdEstruturaOrganizacional, value); }
        }

        private decimal _cdEstruturaOrgEmpresa;
        [Nullable(false)]
        public decimal CD_ESTRUTURA_ORG_EMPRESA
        {
            get { return _cdEstruturaOrgEmpresa; }
            set { SetPropertyValue("CD_ESTRUTURA_ORG_EMPRESA", ref _cdEstruturaOrgEmpresa, value); }
        }

        private string _nuCpf;
        /// <summary>
        /// Size sets the column length used when XPO generates the schema. The setter does not
        /// reject a longer string, so length limits come from the database.
        /// </summary>
        [Size(25)]
        public string NU_CPF
        {
            get { return _nuCpf; }
            set { SetPropertyValue<string>("NU_CPF", ref _nuCpf, value); }
        }

        private string _nuRg;
        [Size(25)]
        public string NU_RG
        {
            get { return _nuRg; }
            set { SetPropertyValue<string>("NU_RG", ref _nuRg, value); }
        }

        private string _nuPis;
        [Size(25)]
        public string NU_PIS
        {
            get { return _nuPis; }
            set { SetPropertyValue<string>("NU_PIS", ref _nuPis, value); }
        }

        private string _dsEmail;
        [Size(50)]
        public string DS_EMAIL
        {
            get { return _dsEmail; }
            set { SetPropertyValue<string>("DS_EMAIL", ref _dsEmail, value); }
        }

        private string _nuRamal;
        [Size(10)]
        public string NU_RAMAL
        {
            get { return _nuRamal; }
            set { SetPropertyValue<string>("NU_RAMAL", ref _nuRamal, value); }
        }

        private string _dsObservacao;
        [Size(50)]
        public string DS_OBSERVACAO
        {
            get { return _dsObservacao; }
            set { SetPropertyValue<string>("DS_OBSERVACAO", ref _dsObservacao, value); }
        }

        private string _dsSenha;
        [Size(12)]
        public string DS_SENHA
        {
            get { return _dsSenha; }
            set { SetPropertyValue<string>("DS_SENHA", ref _dsSenha, value); }
        }

        private decimal _tpMaster;
        /// <summary>
        /// TP_MASTER and the FL_ flags below are NOT NULL decimals, so each reads 0 unless set. The
        /// code here gives no meaning to any particular value.
        /// </summary>
        [Nullable(false)]
        public decimal TP_MASTER
        {
            get { return _tpMaster; }
            set { SetPropertyValue("TP_MASTER", ref _tpMaster, value); }
        }

        private decimal _flReentrada;
        [Nullable(false)]
        public decimal FL_REENTRADA
        {
            get { return _flReentrada; }
            set { SetPropertyValue("FL_REENTRADA", ref _flReentrada, value); }
        }

        private decimal _flQuebraSequencia;
        [Nullable(false)]
        public decimal FL_QUEBRA_SEQUENCIA
        {
            get { return _flQuebraSequencia; }
            set { SetPropertyValue("FL_QUEBRA_SEQUENCIA", ref _flQuebraSequencia, value); }
        }

        private decimal _flDispensaSenha;
        [Nullable(false)]
        public decimal FL_DISPENSA_SENHA
        {
            get { return _flDispensaSenha; }
            set { SetPropertyValue("FL_DISPENSA_SENHA", ref _flDispensaSenha, value); }
        }

        private decimal _flDispensaDigital;
        [Nullable(false)]
        public decimal FL_DISPENSA_DIGITAL
        {
            get { return _flDispensaDigital; }
            set { SetPropertyValue("FL_DISPENSA_DIGITAL", ref _flDispensaDigital, value); }
        }

        private decimal _flAutorizadorExcepcional;
        [Nullable(false)]
        public decimal FL_AUTORIZADOR_EXCEPCIONAL
        {
            get { return _flAutorizadorExcepcional; }
            set { SetPropertyValue("FL_AUTORIZADOR_EXCEPCIONAL", ref _flAutorizadorExcepcional, value); }
        }

        private decimal? _cdPerfilAcesso;
        /// <summary>
        /// Nullable decimal codes like this one map to columns that accept NULL, so null means no
        /// value rather than 0.
        /// </summary>
        public decimal? CD_PERFIL_ACESSO
        {
            get { return _cdPerfilAcesso; }
            set { SetPropertyValue<decimal?>("CD_PERFIL_ACESSO", ref _cdPerfilAcesso, value); }
        }

        private string _txCampo01;
        /// <summary>
        /// The ten TX_CAMPO columns share one pattern: 50-character strings with no other rule.
        /// Each setter passes its own property name to SetPropertyValue. Copying this pattern with
        /// the wrong name string would raise change notification for the wrong property.
        /// </summary>
        [Size(50)]
        public string TX_CAMPO01
        {
            get { return _txCampo01; }
            set { SetPropertyValue<string>("TX_CAMPO01", ref _txCampo01, value); }
        }

        private string _txCampo02;
        [Size(50)]
        public string TX_CAMPO02
        {
            get { return _txCampo02; }
            set { SetPropertyValue<string>("TX_CAMPO02", ref _txCampo02, value); }
        }

        private string _txCampo03;
        [Size(50)]
        public string TX_CAMPO03
        {
            get { return _txCampo03; }
            set { SetPropertyValue<string>("TX_CAMPO03", ref _txCampo03, value); }
        }

        private string _txCampo04;
        [Size(50)]
        public string TX_CAMPO04
        {
            get { return _txCampo04; }
            set { SetPropertyValue<string>("TX_CAMPO04", ref _txCampo04, value); }
        }

        private string _txCampo05;
        [Size(50)]
        public string TX_CAMPO05
        {
            get { return _txCampo05; }
            set { SetPropertyValue<string>("TX_CAMPO05", ref _txCampo05, value); }
        }

        private string _txCampo06;
        [Size(50)]
        public string TX_CAMPO06
        {
            get { return _txCampo06; }
            set { SetPropertyValue<string>("TX_CAMPO06", ref _txCampo06, value); }
        }

        private string _txCampo07;
        [Size(50)]
        public string TX_CAMPO07
        {
            get { return _txCampo07; }
            set { SetPropertyValue<string>("TX_CAMPO07", ref _txCampo07, value); }
        }

        private string _txCampo08;
        [Size(50)]
        public string TX_CAMPO08
        {
            get { return _txCampo08; }
            set { SetPropertyValue<string>("TX_CAMPO08", ref _txCampo08, value); }
        }

        private string _txCampo09;
        [Size(50)]
        public string TX_CAMPO09
        {
            get { return _txCampo09; }
            set { SetPropertyValue<string>("TX_CAMPO09", ref _txCampo09, value); }
        }

        private string _txCampo10;
        [Size(50)]
        public string TX_CAMPO10
        {
            get { return _txCampo10; }
            set { SetPropertyValue<string>("TX_CAMPO10", ref _txCampo10, value); }
        }

        private decimal? _cdGrupoPessoa;
        /// <summary>
        /// CD_GRUPO_PESSOA, CD_AREA and the credential codes are nullable, unlike the structure
        /// codes above, so a person can be saved without them.
        /// </summary>
        public decimal? CD_GRUPO_PESSOA
        {
            get { return _cdGrupoPessoa; }
            set { SetPropertyValue<decimal?>("CD_GRUPO_PESSOA", ref _cdGrupoPessoa, value); }
        }

        private DateTime? _dtUltimaAutorizacaoAcesso;
        /// <summary>
        /// Nullable DateTime columns stay null until set, and the assigned value is stored as
        /// given, with no conversion in this class.
        /// </summary>
        public DateTime? DT_ULTIMA_AUTORIZACAO_ACESSO
        {
            get { return _dtUltimaAutorizacaoAcesso; }
            set { SetPropertyValue<DateTime?>("DT_ULTIMA_AUTORIZACAO_ACESSO", ref _dtUltimaAutorizacaoAcesso, value); }
        }

        private decimal? _cdEqpUltAutorizacaoAcesso;
        /// <summary>
        /// Paired with DT_ULTIMA_AUTORIZACAO_ACESSO, but the two setters are independent, so code
        /// that updates one must update the other itself.
        /// </summary>
        public decimal? CD_EQP_ULT_AUTORIZACAO_ACESSO
        {
            get { return _cdEqpUltAutorizacaoAcesso; }
            set { SetPropertyValue<decimal?>("CD_EQP_ULT_AUTORIZACAO_ACESSO", ref _cdEqpUltAutorizacaoAcesso, value); }
        }

        private decimal? _cdArea;
        public decimal? CD_AREA
        {
            get { return _cdArea; }
            set { SetPropertyValue<decimal?>("CD_AREA", ref _cdArea, value); }
        }

        private decimal? _cdCredencial;
        public decimal? CD_CREDENCIAL
        {
            get { return _cdCredencial; }
            set { SetPropertyValue<decimal?>("CD_CREDENCIAL", ref _cdCredencial, value); }
        }

        private decimal? _cdCredencialRep;
        public decimal? CD_CREDENCIAL_REP
        {
            get { return _cdCredencialRep; }
            set { SetPropertyValue<decimal?>("CD_CREDENCIAL_REP", ref _cdCredencialRep, value); }
        }

        private decimal _flBloqPorProvisorio;
        /// <summary>
        /// FL_BLOQ_POR_PROVISORIO and DT_BLOQ_POR_PROVISORIO are likewise set separately; nothing
        /// here keeps the flag and its date in step.
        /// </summary>
        [Nullable(false)]
        public decimal FL_BLOQ_POR_PROVISORIO
        {
            get { return _flBloqPorProvisorio; }
            set { SetPropertyValue("FL_BLOQ_POR_PROVISORIO", ref _flBloqPorProvisorio, value); }
        }

        private decimal _tpCondicaoSituacao;
        [Nullable(false)]
        public decimal TP_CONDICAO_SITUACAO
        {
            get { return _tpCondicaoSituacao; }
            set { SetPropertyValue("TP_CONDICAO_SITUACAO", ref _tpCondicaoSituacao, value); }
        }

        private DateTime? _dtRecolheFimValidade;
        public DateTime? DT_RECOLHE_FIM_VALIDADE
        {
            get { return _dtRecolheFimValidade; }
            set { SetPropertyValue<DateTime?>("DT_RECOLHE_FIM_VALIDADE", ref _dtRecolheFimValidade, value); }
        }

        private DateTime? _dtBloqPorProvisorio;
        public DateTime? DT_BLOQ_POR_PROVISORIO
        {
            get { return _dtBloqPorProvisorio; }
            set { SetPropertyValue<DateTime?>("DT_BLOQ_POR_PROVISORIO", ref _dtBloqPorProvisorio, value); }
        }

        private decimal _flRequerAutorizador;
        [Nullable(false)]
        public decimal FL_REQUER_AUTORIZADOR
        {
            get { return _flRequerAutorizador; }
            set { SetPropertyValue("FL_REQUER_AUTORIZADOR", ref _flRequerAutorizador, value); }
        }

        private decimal _tpCarregaBiometria;
        /// <summary>
        /// Like the other TP_ and FL_ columns, this is NOT NULL and reads 0 on a new object.
        /// </summary>
        [Nullable(false)]
        public decimal TP_CARREGA_BIOMETRIA
        {
            get { return _tpCarregaBiometria; }
            set { SetPropertyValue("TP_CARREGA_BIOMETRIA", ref _tpCarregaBiometria, value); }
        }

        private decimal? _cdCredencialFace;
        /// <summary>
        /// CD_CREDENCIAL_FACE, CD_CREDENCIAL and CD_CREDENCIAL_REP are separate nullable codes, and
        /// none is tied to the others in this class.
        /// </summary>
        public decimal? CD_CREDENCIAL_FACE
        {
            get { return _cdCredencialFace; }
            set { SetPropertyValue<decimal?>("CD_CREDENCIAL_FACE", ref _cdCredencialFace, value); }
        }

        private string _nuCelular;
        /// <summary>
        /// Size(11) limits only the generated column length. The value is held as text, so any
        /// formatting is kept exactly as assigned.
        /// </summary>
        [Size(11)]
        public string NU_CELULAR
        {
            get { return _nuCelular; }
            set { SetPropertyValue<string>("NU_CELULAR", ref _nuCelular, value); }
        }
    }
}
