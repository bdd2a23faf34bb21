/*
 * Serializable package line of a subscription, holding either the subscription itself or a plugin.
 * It stores per-period prices and a Period count, and derives from them display names and totals
 * for the whole period.
 */
using System;

namespace Module.Common
{
    [Serializable]
    public class SubscriptionPackageItem
    {
        public string SpcId { get; set; }
        public string SpuId { get; set; }
        public string Name { get; set; }
        public string Observacao { get; set; }
        public decimal Price { get; set; }
        public decimal Discount { get; set; }
        public decimal FinalPrice { get; set; }
        public string PackageName
        {
            get
            {
                string name = null;

                // Subscription packages get a composed name from the plan name and the period
                // name; plugins use Name as is; any other Type returns null.
                if (this.Type == SubscriptionPackageType.Subscription)
                    name = string.Format("Assinatura DalnoVel - Plano {0} - {1}", this.Name, this.PeriodName);
                else if (this.Type == SubscriptionPackageType.Plugin)
                    name = this.Name;

                return name;
            }
        }
        /// <summary>
        /// Totals multiply the per-period value by Period: Price 30 with Period 3 gives 90, and
        /// Period 0 gives 0.
        /// </summary>
        public decimal PackagePrice { get { return this.Price * this.Period; } }
        public decimal PackageDiscount { get { return this.Discount * this.Period; } }
        public decimal PackageFinalPrice { get { return this.FinalPrice * this.Period; } }
        public SubscriptionPackageType Type { get; set; }
        public int Period { get; set; }
        public string PeriodName
        {
            get
            {
                string name = null;
                // Uses the same mapping as CondoPlanItem.PeriodName. Unnamed periods return null,
                // and the composed subscription name then ends with an empty period.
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

        public SubscriptionPackageItem()
        {
        }
    }
}
