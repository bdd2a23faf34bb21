/*
 * Maps one row of an XPO-persisted table, keyed by the string n_folha, to an object whose
 * properties each read a private backing field and write through SetPropertyValue.
 * SetPropertyValue records a change only when the new value differs from the old one, so the
 * Session that built the object can tell which columns to write when it commits. The class holds
 * no logic of its own. Values arrive from whatever code loads or fills the object through its
 * Session, and leave when that Session saves. Dates and the decimal are nullable, while the bool
 * and byte columns fall back to false and 0 when unset.
 */
using DevExpress.Xpo;
using System;

namespace NorviLio.AcessoNET.Tables
{
    /// <summary>
    /// Derives from XPLiteObject, so XPO gives it neither an optimistic-lock column nor deferred
    /// deletion. Deleting it through the Session removes the row outright, and no version field
    /// detects two edits to the same row.
    /// </summary>
    public class integracao_externa: XPLiteObject
    {
        /// <summary>
        /// Every instance must be created against a Session. That Session tracks the object and is
        /// the one whose commit writes its changes.
        /// </summary>
        public integracao_externa(Session session) : base(session) { }

        string _n_folha;
        /// <summary>
        /// Key without AutoGenerate means XPO does not produce this value. The caller must set
        /// n_folha before the first save, and a new object whose n_folha matches a stored row
        /// conflicts with that row's key.
        /// </summary>
        [Key()]
        public string n_folha
        {
            get { return _n_folha; }
            // The field is assigned and the change raised only when the value differs. For
            // example, setting n_folha to the string it already holds leaves the object
            // unmodified.
            set { SetPropertyValue<string>(nameof(n_folha), ref _n_folha, value); }
        }

        string _n_identificador;
        /// <summary>
        /// None of the string properties in this class carries a Size attribute. If XPO creates or
        /// updates the schema, each string column gets XPO's default length, and longer text would
        /// not fit such a column.
        /// </summary>
        public string n_identificador
        {
            get { return _n_identificador; }
            set { SetPropertyValue<string>(nameof(n_identificador), ref _n_identificador, value); }
        }

        string _rg;
        public string rg
        {
            get { return _rg; }
            set { SetPropertyValue<string>(nameof(rg), ref _rg, value); }
        }

        string _cpf;
        public string cpf
        {
            get { return _cpf; }
            set { SetPropertyValue<string>(nameof(cpf), ref _cpf, value); }
        }

        string _nome;
        public string nome
        {
            get { return _nome; }
            set { SetPropertyValue<string>(nameof(nome), ref _nome, value); }
        }

        string _empresa_cnpj;
        public string empresa_cnpj
        {
            get { return _empresa_cnpj; }
            set { SetPropertyValue<string>(nameof(empresa_cnpj), ref _empresa_cnpj, value); }
        }

        string _horario_nome;
        public string horario_nome
        {
            get { return _horario_nome; }
            set { SetPropertyValue<string>(nameof(horario_nome), ref _horario_nome, value); }
        }

        string _nivel_nome;
        public string nivel_nome
        {
            get { return _nivel_nome; }
            set { SetPropertyValue<string>(nameof(nivel_nome), ref _nivel_nome, value); }
        }

        /// <summary>
        /// As a non-nullable byte, estado saves as 0 when never set, and it cannot hold values
        /// outside 0 to 255.
        /// </summary>
        byte _estado;
        public byte estado
        {
            get { return _estado; }
            set { SetPropertyValue<byte>(nameof(estado), ref _estado, value); }
        }

        string _classificacao;
        public string classificacao
        {
            get { return _classificacao; }
            set { SetPropertyValue<string>(nameof(classificacao), ref _classificacao, value); }
        }

        /// <summary>
        /// The start date is a nullable DateTime while its hour is kept as a separate string.
        /// Nothing in this class checks that the hour text is a time or that the start comes before
        /// validade_data_fim.
        /// </summary>
        DateTime? _validade_data_ini;
        public DateTime? validade_data_ini
        {
            get { return _validade_data_ini; }
            set { SetPropertyValue<DateTime?>(nameof(validade_data_ini), ref _validade_data_ini, value); }
        }

        string _validade_hora_ini;
        public string validade_hora_ini
        {
            get { return _validade_hora_ini; }
            set { SetPropertyValue<string>(nameof(validade_hora_ini), ref _validade_hora_ini, value); }
        }

        /// <summary>
        /// Null means no end date was supplied, and XPO stores it as a database null rather than as
        /// DateTime.MinValue.
        /// </summary>
        DateTime? _validade_data_fim;
        public DateTime? validade_data_fim
        {
            get { return _validade_data_fim; }
            set { SetPropertyValue<DateTime?>(nameof(validade_data_fim), ref _validade_data_fim, value); }
        }

        string _validade_hora_fim;
        public string validade_hora_fim
        {
            get { return _validade_hora_fim; }
            set { SetPropertyValue<string>(nameof(validade_hora_fim), ref _validade_hora_fim, value); }
        }

        string _obs;
        public string obs
        {
            get { return _obs; }
            set { SetPropertyValue<string>(nameof(obs), ref _obs, value); }
        }
        string _estrutura_codigo;
        public string estrutura_codigo
        {
            get { return _estrutura_codigo; }
            set { SetPropertyValue<string>(nameof(estrutura_codigo), ref _estrutura_codigo, value); }
        }
        string _email;
        public string email
        {
            get { return _email; }
            set { SetPropertyValue<string>(nameof(email), ref _email, value); }
        }
        DateTime? _rg_exped;
        public DateTime? rg_exped
        {
            get { return _rg_exped; }
            set { SetPropertyValue<DateTime?>(nameof(rg_exped), ref _rg_exped, value); }
        }
        string _rg_ssp;
        public string rg_ssp
        {
            get { return _rg_ssp; }
            set { SetPropertyValue<string>(nameof(rg_ssp), ref _rg_ssp, value); }
        }
        string _n_provisorio;
        public string n_provisorio
        {
            get { return _n_provisorio; }
            set { SetPropertyValue<string>(nameof(n_provisorio), ref _n_provisorio, value); }
        }
        DateTime? _provisorio_inicio;
        public DateTime? provisorio_inicio
        {
            get { return _provisorio_inicio; }
            set { SetPropertyValue<DateTime?>(nameof(provisorio_inicio), ref _provisorio_inicio, value); }
        }
        DateTime? _provisorio_fim;
        public DateTime? provisorio_fim
        {
            get { return _provisorio_fim; }
            set { SetPropertyValue<DateTime?>(nameof(provisorio_fim), ref _provisorio_fim, value); }
        }
        string _filtro1;
        public string filtro1
        {
            get { return _filtro1; }
            set { SetPropertyValue<string>(nameof(filtro1), ref _filtro1, value); }
        }
        string _filtro2;
        public string filtro2
        {
            get { return _filtro2; }
            set { SetPropertyValue<string>(nameof(filtro2), ref _filtro2, value); }
        }
        string _filtro3;
        public string filtro3
        {
            get { return _filtro3; }
            set { SetPropertyValue<string>(nameof(filtro3), ref _filtro3, value); }
        }
        string _filtro4;
        public string filtro4
        {
            get { return _filtro4; }
            set { SetPropertyValue<string>(nameof(filtro4), ref _filtro4, value); }
        }
        string _foto;
        public string foto
        {
            get { return _foto; }
            set { SetPropertyValue<string>(nameof(foto), ref _foto, value); }
        }
        /// <summary>
        /// As a non-nullable bool, excluir_pessoa saves as false when unset. A stored false
        /// therefore cannot be told apart from a flag that was never supplied, and the same holds
        /// for the other bool columns.
        /// </summary>
        bool _excluir_pessoa;
        public bool excluir_pessoa
        {
            get { return _excluir_pessoa; }
            set { SetPropertyValue<bool>(nameof(excluir_pessoa), ref _excluir_pessoa, value); }
        }
        /// <summary>
        /// leitura_status, leitura_data and leitura_resposta are independent columns. Setting one
        /// leaves the other two as they were, so any code that updates them together must assign
        /// each one.
        /// </summary>
        bool _leitura_status;
        public bool leitura_status
        {
            get { return _leitura_status; }
            set { SetPropertyValue<bool>(nameof(leitura_status), ref _leitura_status, value); }
        }
        DateTime? _leitura_data;
        public DateTime? leitura_data
        {
            get { return _leitura_data; }
            set { SetPropertyValue<DateTime?>(nameof(leitura_data), ref _leitura_data, value); }
        }
        string _leitura_resposta;
        public string leitura_resposta
        {
            get { return _leitura_resposta; }
            set { SetPropertyValue<string>(nameof(leitura_resposta), ref _leitura_resposta, value); }
        }
        /// <summary>
        /// Declaration order does not matter to XPO. Each property maps to a column by its name,
        /// not by its position among the other members.
        /// </summary>
        string _filtro5;
        public string filtro5
        {
            get { return _filtro5; }
            set { SetPropertyValue<string>(nameof(filtro5), ref _filtro5, value); }
        }
        string _n_pis;
        public string n_pis
        {
            get { return _n_pis; }
            set { SetPropertyValue<string>(nameof(n_pis), ref _n_pis, value); }
        }
        string _endereco;
        public string endereco
        {
            get { return _endereco; }
            set { SetPropertyValue<string>(nameof(endereco), ref _endereco, value); }
        }
        string _bairro;
        public string bairro
        {
            get { return _bairro; }
            set { SetPropertyValue<string>(nameof(bairro), ref _bairro, value); }
        }
        string _cidade;
        public string cidade
        {
            get { return _cidade; }
            set { SetPropertyValue<string>(nameof(cidade), ref _cidade, value); }
        }
        string _uf;
        public string uf
        {
            get { return _uf; }
            set { SetPropertyValue<string>(nameof(uf), ref _uf, value); }
        }
        string _cep;
        public string cep
        {
            get { return _cep; }
            set { SetPropertyValue<string>(nameof(cep), ref _cep, value); }
        }
        string _telefone;
        public string telefone
        {
            get { return _telefone; }
            set { SetPropertyValue<string>(nameof(telefone), ref _telefone, value); }
        }
        string _celular;
        public string celular
        {
            get { return _celular; }
            set { SetPropertyValue<string>(nameof(celular), ref _celular, value); }
        }
        string _nome_pai;
        public string nome_pai
        {
            get { return _nome_pai; }
            set { SetPropertyValue<string>(nameof(nome_pai), ref _nome_pai, value); }
        }
        string _nome_mae;
        public string nome_mae
        {
            get { return _nome_mae; }
            set { SetPropertyValue<string>(nameof(nome_mae), ref _nome_mae, value); }
        }
        DateTime? _nascimento;
        public DateTime? nascimento
        {
            get { return _nascimento; }
            set { SetPropertyValue<DateTime?>(nameof(nascimento), ref _nascimento, value); }
        }
        bool _sexo_masculino;
        public bool sexo_masculino
        {
            get { return _sexo_masculino; }
            set { SetPropertyValue<bool>(nameof(sexo_masculino), ref _sexo_masculino, value); }
        }
        string _naturalidade;
        public string naturalidade
        {
            get { return _naturalidade; }
            set { SetPropertyValue<string>(nameof(naturalidade), ref _naturalidade, value); }
        }
        string _nacionalidade;
        public string nacionalidade
        {
            get { return _nacionalidade; }
            set { SetPropertyValue<string>(nameof(nacionalidade), ref _nacionalidade, value); }
        }
        string _estado_civil;
        public string estado_civil
        {
            get { return _estado_civil; }
            set { SetPropertyValue<string>(nameof(estado_civil), ref _estado_civil, value); }
        }
        bool _master;
        public bool master
        {
            get { return _master; }
            set { SetPropertyValue<bool>(nameof(master), ref _master, value); }
        }
        bool _nao_digital;
        public bool nao_digital
        {
            get { return _nao_digital; }
            set { SetPropertyValue<bool>(nameof(nao_digital), ref _nao_digital, value); }
        }
        string _refeicao_controle;
        public string refeicao_controle
        {
            get { return _refeicao_controle; }
            set { SetPropertyValue<string>(nameof(refeicao_controle), ref _refeicao_controle, value); }
        }
        /// <summary>
        /// Being decimal?, refeicao_valor_unico keeps an absent amount as null instead of 0. No
        /// attribute fixes its precision, so that is left to XPO's default decimal mapping.
        /// </summary>
        decimal? _refeicao_valor_unico;
        public decimal? refeicao_valor_unico
        {
            get { return _refeicao_valor_unico; }
            set { SetPropertyValue<decimal?>(nameof(refeicao_valor_unico), ref _refeicao_valor_unico, value); }
        }
        string _refeicao_tabela;
        public string refeicao_tabela
        {
            get { return _refeicao_tabela; }
            set { SetPropertyValue<string>(nameof(refeicao_tabela), ref _refeicao_tabela, value); }
        }
        bool _refeicao_conta_corrente;
        public bool refeicao_conta_corrente
        {
            get { return _refeicao_conta_corrente; }
            set { SetPropertyValue<bool>(nameof(refeicao_conta_corrente), ref _refeicao_conta_corrente, value); }
        }
        /// <summary>
        /// No constructor or override fills data_inclusao. It stays null unless the caller sets it
        /// before saving.
        /// </summary>
        DateTime? _data_inclusao;
        public DateTime? data_inclusao
        {
            get { return _data_inclusao; }
            set { SetPropertyValue<DateTime?>(nameof(data_inclusao), ref _data_inclusao, value); }
        }
    }
}
