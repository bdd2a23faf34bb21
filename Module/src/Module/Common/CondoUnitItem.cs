/*
 * Defines the serializable records for condo units, their custom billing addresses, document
 * types, document statuses and documents. CondoUnitItem turns raw columns into display values in
 * three ways. It finds the ownership situation by looking UMT_ID up in the static id lists of
 * CondoUnitSituation. It builds an overdue flag from three boolean columns. It derives a document
 * status, image and alt text from the document counters filled by a stored procedure.
 * CondoUnitDocStatus acts as a set of named status values keyed by fixed ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Module.Common
{
    // Mapeia a aprtamento do condomínio.
    [Serializable]
    public class CondoUnitItem
    {
        /// <summary>
        /// CustomAddress starts empty so callers can add addresses without a null check.
        /// </summary>
        public CondoUnitItem()
        {
            this.CustomAddress = new List<CondoUnitCustomAddress>();
        }

        public string CNU_ID { get; set; }
        public string CNU_NAME { get; set; }
        public string CNU_DESC { get; set; }
        public string CNU_IDENTITY { get; set; }
        public string CON_ID { get; set; }
        public int CNU_NUMBER { get; set; }
        public string CNU_FLOOR { get; set; }
        public string CNB_ID { get; set; }
        public int MEMBERCOUNT { get; set; }
        public int GARAGECOUNT { get; set; }
        public int PETCOUNT { get; set; }
        public int VEHICLECOUNT { get; set; }
        public string UNITID { get; set; }
        public string UNITNAME { get; set; }
        public string CNB_NAME { get; set; }
        public string SPONSORID { get; set; }
        public string SPONSORNAME { get; set; }
        public string RESPONSIBLEID { get; set; }
        public string RESPONSIBLENAME { get; set; }
        public string CNU_PARENTID { get; set; }

        public bool CNU_OVERDUE { get; set; } // Indica que o apto está inadimplente
        public bool CNU_IMPEDIMENTO_FINANC { get; set; }
        public string CNU_JUSTIF_IMPEDIMENTO_FINANC { get; set; }

        public UnitCompanyItem UnitCompanyItem { get; set; }

        /** Campos de Endereço para envio de pagamento **/
        public List<CondoUnitCustomAddress> CustomAddress { get; set; }

        // Verifica a situação da titularidade.
        public string Situation
        {
            get
            {
                string situation = null;

                // The lists are checked in the order owner, rent, ceded, and the first hit wins.
                // The comparison ignores case because the lists mix upper- and lower-case ids. A
                // null or unlisted UMT_ID matches nothing, and the property returns null.
                if (CondoUnitSituation.SituationOwner.Any(x => x.Equals(UMT_ID, StringComparison.InvariantCultureIgnoreCase)))
                    situation = "Própria";
                else if (CondoUnitSituation.SituationRent.Any(x => x.Equals(UMT_ID, StringComparison.InvariantCultureIgnoreCase)))
                    situation = "Alugada";
                else if (CondoUnitSituation.SituationCeded.Any(x => x.Equals(UMT_ID, StringComparison.InvariantCultureIgnoreCase)))
                    situation = "Cedida";

                return situation;
            }
        }

        public bool UntBankSlipAddress { get; set; }

        /** Campos da tabela: tbcondominium_situation. **/
        public string CNS_ID { get; set; }
        public string CNS_NAME { get; set; }

        /** Campos da tabela: tbunit_member_type. Tipos de proprietário/residentes. **/
        public string UMT_NAME { get; set; }
        public string UMT_ID { get; set; }

        /** Campos da Stored Procedure. **/
        public int DOCPENDINGCOUNT { get; set; }
        public int DOCVALIDCOUNT { get; set; }
        public int DOCREJECTCOUNT { get; set; }
        public int DOCNONECOUNT { get; set; }
        public int DOCGERALCOUNT { get; set; }
        public bool FINOVERDUE { get; set; }
        public string STATUS_OVERDUE
        {
            get
            {
                // Any one of the financial impediment, the unit overdue flag or the
                // stored-procedure overdue flag makes the answer Sim.
                return (this.CNU_IMPEDIMENTO_FINANC || this.CNU_OVERDUE || this.FINOVERDUE) ? "Sim" : "Não";
            }
        }

        // Verifica a tag do status.
        public CondoUnitDocStatus CondoUnitDocStatus
        {
            get
            {
                // Precedence is all documents valid, then any rejection, then any pending, else no
                // documentation. Example: 3 documents with 2 valid and 1 pending gives Pendente; 0
                // documents gives Sem_Documentacao, because the first test also needs
                // DOCVALIDCOUNT above 0. Each call returns a new status instance, so compare
                // Value.
                if (DOCVALIDCOUNT == DOCGERALCOUNT && DOCVALIDCOUNT > 0)
                    return CondoUnitDocStatus.Aprovado;
                else if (DOCREJECTCOUNT > 0)
                    return CondoUnitDocStatus.Rejeitado;
                else if (DOCPENDINGCOUNT > 0)
                    return CondoUnitDocStatus.Pendente;
                else
                    return CondoUnitDocStatus.Sem_Documentacao;
            }
        }

        // Verifica a imagem
        public string ImageCondoUnitDocStatus
        {
            get
            {
                // The first two tests match the status property, but the third branch checks for
                // zero documents. Any other mix, such as 2 documents with 1 valid and none
                // pending, therefore shows the warning image.
                if (DOCVALIDCOUNT == DOCGERALCOUNT && DOCVALIDCOUNT > 0)
                    return "verified-24_v1.png";
                else if (DOCREJECTCOUNT > 0)
                    return "error-24_v1.png";
                else if (DOCGERALCOUNT == 0)
                    return "nodocument-24_v1.png";
                else
                    return "warning-24_v1.png";
            }
        }

        // Verifica a alt
        public string AltCondoUnitDocStatus
        {
            get
            {
                // Uses the same branches as the image property, so the image and the alt text
                // always describe the same case.
                if (DOCVALIDCOUNT == DOCGERALCOUNT && DOCVALIDCOUNT > 0)
                    return "Documentos entregues e validados.";
                else if (DOCREJECTCOUNT > 0)
                    return "Documentação rejeitada.";
                else if (DOCGERALCOUNT == 0)
                    return "Sem documentação";
                else
                    return "Documentação incompleta.";
            }
        }
    }

    // Mapeia a situação das unidades dos condomínios.
    [Serializable]
    public class CondoUnitSituation
    {

        /// <summary>
        /// Leaves every string field null and Occupant false.
        /// </summary>
        public CondoUnitSituation() { }
        public string Value { get; set; } // Id da situação
        public string Name { get; set; } // Nome
        public string Description { get; set; } // Descrição
        public bool Occupant { get; set; } // Possui recolhimento de taxa condominial. True = Propriétario, False = Locatário

        /// <summary>
        /// Static and mutable: every CondoUnitItem.Situation call reads these shared lists, so
        /// changing them changes the situation of all units.
        /// </summary>
        public static List<string> SituationOwner = new List<string>()
        {
            { "7c582310-6f6c-11e8-9378-061c7c1a0df1" },
            { "7fdf2ce5-6f6c-11e8-9378-061c7c1a0df1" },
            { "9896C342-B5E8-4318-862C-7974F597C58A" }
        };

        public static List<string> SituationRent = new List<string>()
        {
            { "7883d013-6f6c-11e8-9378-061c7c1a0df1" },
            { "C2641FAA-DAB1-4219-9FCC-0CA69BD5A531" }
        };

        public static List<string> SituationCeded = new List<string>()
        {
            { "619de71e-eadd-11e5-a270-d43d7ec42c8e" }
        };
    }

    [Serializable]
    public class CondoUnitCustomAddress
    {
        public string CUA_ID { get; set; }
        public string CNU_ID { get; set; }
        public string CON_ID { get; set; }
        public string CNB_ID { get; set; }
        public string CUA_ZIPCODE { get; set; }
        public string CUA_NUMBER { get; set; }
        public string CUA_STREET { get; set; }
        public string CUA_NEIGHBORHOOD { get; set; }
        public string CUA_CITY { get; set; }
        public string CUA_STATE { get; set; }
        public string CUA_UF { get; set; }

        // Campos auxiliares para exibição no app
        public string NormalizedAddress
        {
            get
            {
                // The street is appended unconditionally. Number and neighborhood are added only
                // when present, and city and state only as a pair. Example: street Rua A, number
                // 10, neighborhood Centro, city X, state Y gives Rua A, 10 - Centro - X/Y; without
                // a state the city is dropped too.
                var normAddress = new StringBuilder();
                normAddress.Append(this.CUA_STREET);

                if (!string.IsNullOrEmpty(this.CUA_NUMBER))
                {
                    normAddress.Append(", ");
                    normAddress.Append(this.CUA_NUMBER);
                }

                if (!string.IsNullOrEmpty(this.CUA_NEIGHBORHOOD))
                {
                    normAddress.Append(" - ");
                    normAddress.Append(this.CUA_NEIGHBORHOOD);
                }

                if (!string.IsNullOrEmpty(this.CUA_CITY) && !string.IsNullOrEmpty(this.CUA_STATE))
                {
                    normAddress.Append(" - ");
                    normAddress.Append(string.Format("{0}/{1}", this.CUA_CITY, this.CUA_STATE));
                }

                return normAddress.ToString();
            }
        }

        public string ZipCode
        {
            get
            {
                // A null or empty CUA_ZIPCODE still yields the bare prefix CEP: followed by a
                // space.
                return "CEP: " + this.CUA_ZIPCODE;
            }
        }
    }

    // Mapeia o tipo do documento.
    [Serializable]
    public class CondoUnitDocType
    {
        public string CDT_ID { get; set; }
        public string CDT_NAME { get; set; }
        public string CDT_DESC { get; set; }
    }

    // Mapeia o status do documento
    [Serializable]
    public class CondoUnitDocStatus
    {
        /// <summary>
        /// Fixed ids of the four statuses; the static properties below wrap them.
        /// </summary>
        public const string IDPendente = "1aa56f39-69ec-11e8-9378-061c7c1a0df1";
        public const string IDAprovado = "2187c1d0-69ec-11e8-9378-061c7c1a0df1";
        public const string IDRejeitado = "24c3e41f-69ec-11e8-9378-061c7c1a0df1";
        public const string IDSem_Documentacao = "2751a8c6-69ec-11e8-9378-061c7c1a0df1";

        #region Status da Documentação

        /// <summary>
        /// Private, so only the static properties create instances with a Value; those instances
        /// leave Name and Description null.
        /// </summary>
        private CondoUnitDocStatus(string value) { Value = value; }
        /// <summary>
        /// Leaves Value, Name and Description null.
        /// </summary>
        public CondoUnitDocStatus() { }
        public string Value { get; set; } // ID do Status. Apoio.
        public string Name { get; set; }
        public string Description { get; set; }

        // Pendente
        public static CondoUnitDocStatus Pendente
        {
            // Each getter returns a new object, so two reads are different instances; the class
            // has no equality override, so compare Value.
            get { return new CondoUnitDocStatus(IDPendente); }
        }

        // Aprovado
        public static CondoUnitDocStatus Aprovado
        {
            get { return new CondoUnitDocStatus(IDAprovado); }
        }

        // Rejeitado
        public static CondoUnitDocStatus Rejeitado
        {
            get { return new CondoUnitDocStatus(IDRejeitado); }
        }

        // Sem Documentação
        public static CondoUnitDocStatus Sem_Documentacao
        {
            get { return new CondoUnitDocStatus(IDSem_Documentacao); }
        }
        #endregion

    }

    // Mapeia a documentação da unidade do condomínio.
    [Serializable]
    public class UnitDocs
    {
        public string CUD_ID { get; set; }
        public string CUD_NAME { get; set; }
        public string CLIENT_CUD_NAME { get; set; }
        public string CUD_DESCRIPTION { get; set; }
        public string CUD_TYPE { get; set; }
        public DateTime CUD_DATE { get; set; }
        public string CUD_DATE_STR { get; set; }
        public string CDT_ID { get; set; }
        public string CDT_NAME { get; set; }
        public string CNU_ID { get; set; }
        public string CDS_ID { get; set; }
        public string CDS_NAME { get; set; }
        public string CUD_MESSAGE_REJECTION { get; set; }
        /// <summary>
        /// Document content as bytes, carried together with its metadata.
        /// </summary>
        public byte[] CUD_DOC_BYTES { get; set; }
    }
}
