/*
 * Maps one row of an XPO table keyed by the string USR_ID, with two string numbers, a nullable
 * integer and a nullable date-time. As in integracao_externa, every setter goes through
 * SetPropertyValue, so the Session sees only real changes.
 */
using DevExpress.Xpo;
using System;

namespace NorviLio.AcessoNET.Tables
{
    public class temp_registro_saida_dalnovel : XPLiteObject
    {
        public temp_registro_saida_dalnovel(Session session) : base(session) { }

        string _usr_id;
        /// <summary>
        /// USR_ID is an assigned key, not a generated one, so the caller sets it before saving and
        /// rows are told apart by it rather than by N_FOLHA.
        /// </summary>
        [Key()]
        public string USR_ID
        {
            get { return _usr_id; }
            set { SetPropertyValue<string>(nameof(USR_ID), ref _usr_id, value); }
        }

        string _n_folha;
        public string N_FOLHA
        {
            get { return _n_folha; }
            set { SetPropertyValue<string>(nameof(N_FOLHA), ref _n_folha, value); }
        }

        string _n_identificador;
        public string N_IDENTIFICADOR
        {
            get { return _n_identificador; }
            set { SetPropertyValue<string>(nameof(N_IDENTIFICADOR), ref _n_identificador, value); }
        }

        /// <summary>
        /// As int?, this column lets a row be saved without ID_PESSOA_ACESSO_NET, stored as null
        /// rather than 0.
        /// </summary>
        int? _id_pessoa_acesso_net;
        public int? ID_PESSOA_ACESSO_NET
        {
            get { return _id_pessoa_acesso_net; }
            set { SetPropertyValue<int?>(nameof(ID_PESSOA_ACESSO_NET), ref _id_pessoa_acesso_net, value); }
        }

        DateTime? _data_hora_saida;
        public DateTime? DATA_HORA_SAIDA
        {
            get { return _data_hora_saida; }
            set { SetPropertyValue<DateTime?>(nameof(DATA_HORA_SAIDA), ref _data_hora_saida, value); }
        }
    }
}
