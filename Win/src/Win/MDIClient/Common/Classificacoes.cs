/*
 * Plain data holders with settable properties and no behaviour: a classification with flags and
 * optional parking capacity counts, a company's name and cnpj, and an access level with flags plus
 * a creator id and creation time.
 */
using System;

namespace Win.MDIClient.Common
{
    public class Classificacoes
    {
        public int id { get; set; }

        public string descricao { get; set; }

        public bool usar_urna { get; set; }

        /// <summary>
        /// Nullable, so null means no capacity is set, which differs from zero vacancies.
        /// </summary>
        public int? estacionamento_vagas_maxima { get; set; }

        public int? estacionamento_vagas_ocupadas { get; set; }

        public bool apartamento_obrigatorio { get; set; }

        public bool box_obrigatorio { get; set; }

        public bool deposito_obrigatorio { get; set; }

        public string elevador_perfil { get; set; }
    }

    public class Empresa
    {
        public string nome { get; set; }

        public string cnpj { get; set; }
    }

    public class NivelAcesso
    {
        public int id { get; set; }

        public string descricao { get; set; }

        public bool usar_rota { get; set; }

        public bool listar_portaria { get; set; }

        public int criacao_usu_id { get; set; }

        public DateTime criacao_data { get; set; }
    }
}
