/*
 * Serializable payment plan for a condo, carrying its prices, unit count, period and plugin
 * packages, and deriving the per-unit price and the period's display name from them.
 */
using System;
using System.Collections.Generic;

namespace Module.Common
{
    // Mapeia o plano de pagamento do condomínio.
    [Serializable]
    public class CondoPlanItem
    {
        public string COP_ID { get; set; } // (pk)
        public string CPP_ID { get; set; }
        public string CON_ID { get; set; }
        public string PTR_ID { get; set; }
        public string SIG_ID { get; set; }
        public decimal Price { get; set; }
        public decimal DiscountPrice { get; set; }
        public decimal FinalPrice { get; set; }
        public decimal MinimumPrice { get; set; }
        public bool IsAdvert { get; set; }

        // Preco por apto
        public decimal UnitPrice
        {
            get
            {
                Decimal unitPrice = new Decimal();

                // Both checks avoid dividing by zero and keep the result at 0 for unpriced plans:
                // FinalPrice 500 over 40 units gives 12.5, while 0 units gives 0.
                if (FinalPrice > Decimal.Zero && CondoUnitCount > 0)
                    unitPrice = FinalPrice / CondoUnitCount;

                return unitPrice;
            }
        }

        public int CondoUnitCount { get; set; }
        public string CondoName { get; set; }
        public string CondoAddress { get; set; }
        public string CondoPicUrl { get; set; }
        public string ApplyUnitDiscount { get; set; }
        public decimal BaseUnitPrice { get; set; } // Preco base vindo da assinatura.
        public string PromoCode { get; set; } // Desconto por promocao
        public int Period { get; set; }
        public decimal PlanPrice { get; set; } // Preco do plan * periodo. 
        public LicenseSponsor Sponsor { get; set; } // Tipo do parceiro(condomínio)
        public string SubscriptionName { get; set; } // Nome da assinatura.
        public string PeriodName
        {
            get
            {
                string name = null;
                // Only periods 1, 2, 3, 6 and 12 have names; any other value, including 0, returns
                // null.
                if (Period == 1)
                    name = "Mensal";
                else if (Period == 2)
                    name = "Bimestral";
                else if (Period == 3)
                    name = "Trimestral";
                else if (Period == 6)
                    name = "Semestral";
                else if (Period == 12)
                    name = "Anual";

                return name;
            }
        }

        // Plugins
        public List<SubscriptionPackageItem> Packages { get; set; } // Lista de plugins da assinatura do condomínio.

        /// <summary>
        /// Packages starts empty so it can be filled without a null check.
        /// </summary>
        public CondoPlanItem()
        {
            Packages = new List<SubscriptionPackageItem>();
        }
    }
}
