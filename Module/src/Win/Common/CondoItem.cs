/*
 * Data classes for a condominium record and its unit groups. CondoItem holds the record's text and
 * date fields, starts with an empty CondoUnitsList, builds a one-line address on demand and offers
 * a shallow copy through Clone. CondoUnitsList is a List of CondoUnit that adds lookup and removal
 * by Id. CondoUnit describes one unit group's numbering, floors and counts.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Win.Common
{
    [Serializable]
    public class CondoItem : ICloneable
    {
        public string ConId { get; set; }
        public string Name { get; set; }
        public string TypeId { get; set; }
        public string ZipCode { get; set; }
        public string Number { get; set; }
        public string Address { get; set; }
        public string Neighborhood { get; set; }
        public string City { get; set; }
        public string UF { get; set; }
        public string State { get; set; }
        public string CNPJ { get; set; }
        public string CondoSlug { get; set; }
        public DateTime DateReg { get; set; }
        public string TypeName { get; set; }
        public string Mail { get; set; }
        public string Phone { get; set; }
        public DateTime BuildDate { get; set; }
        public string Description { get; set; }
        public DateTime ExpirationDate { get; set; }
        public int SubscriptionPeriod { get; set; }
        public string SubscriptionPeriodName { get; set; }
        public string SignedRequesterName { get; set; }
        public string CopId { get; set; }
        public string PTR_ID { get; set; }

        /// <summary>
        /// The constructor sets this to an empty list, so callers can add units without a null
        /// check unless someone assigns null later.
        /// </summary>
        public CondoUnitsList CondoUnits { get; set; }
            
        public string NormalizedAddress
        {
            get
            {
                // Starts from Address, then adds ", Number", " - Neighborhood" and " -
                // City/State", each only when present. With Address A, Number N, Neighborhood B,
                // City C and State S the result is "A, N - B - C/S". A missing State drops City as
                // well.
                StringBuilder sb = new StringBuilder();
                // A null Address appends nothing, so the text can begin with the next part's
                // separator, for example ", N".
                sb.Append(this.Address);
                if (!string.IsNullOrEmpty(Number))
                {
                    sb.Append(", ");
                    sb.Append(Number);
                }
                if (!string.IsNullOrEmpty(Neighborhood))
                {
                    sb.Append(" - ");
                    sb.Append(Neighborhood);
                }
                if (!string.IsNullOrEmpty(City) && !string.IsNullOrEmpty(State))
                {
                    sb.Append(" - ");
                    sb.Append(string.Format("{0}/{1}", City, State));
                }
                return sb.ToString();
            }
        }

        public CondoItem()
        {
            CondoUnits = new CondoUnitsList();
        }

        public object Clone()
        {
            // Shallow copy: strings and dates are copied, but the clone and the original share one
            // CondoUnits list, so adding or removing units in either shows in both.
            return this.MemberwiseClone();
        }
    }

    [Serializable]
    public class CondoUnitsList : List<CondoUnit>
    {
        public CondoUnitsList() { }

        /// <summary>
        /// Removes only the first unit whose Id matches; an Id that matches nothing leaves the list
        /// unchanged.
        /// </summary>
        public void RemoveUnit(string id)
        {
            CondoUnit condoUnit = FindUnitById(id);
            if (condoUnit != null)
            {
                this.Remove(condoUnit);
            }
        }

        /// <summary>
        /// Uses ordinal string equality and returns the first match or null; a null id matches
        /// units whose Id is null.
        /// </summary>
        public CondoUnit FindUnitById(string id)
        {
            return this.Find((x) => x.Id == id);

        }
    }

    /// <summary>
    /// Each entry describes a group of units whose counts are stored as given; for example,
    /// UnitCount is not derived from FlatByFloor times FloorCount.
    /// </summary>
    [Serializable]
    public class CondoUnit
    { 
        /// <summary>
        /// Refência ao ID correspondente ao tipo de Unidade
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Tipo de unidade
        /// </summary>
        public string TypeName { get; set; }
        /// <summary>
        /// Bloco
        /// </summary>
        public string BlockName { get; set; }
        /// <summary>
        /// Divisões do condomínios. Torres ou separação por quadras.
        /// </summary>
        public string DivisionId { get; set; }
        /// <summary>
        /// Número casa inicial
        /// </summary>
        public int HouseNumberStart { get; set; }
        /// <summary>
        /// Número casa final
        /// </summary>
        public int HouseNumberEnd { get; set; }
        /// <summary>
        /// Flats por andar
        /// </summary>
        public int FlatByFloor { get; set; }
        /// <summary>
        /// Total de andares
        /// </summary>
        public int FloorCount { get; set; }
        /// <summary>
        /// Total de Unidades
        /// </summary>
        public int UnitCount { get; set; }
        /// <summary>
        /// QTD vagas de garagem por unidade.
        /// </summary>
        public int UnitGarageCount { get; set; }
    }
}
