/*
 * Serializable summary of a user payment plan: its name, plan and unit prices, two integer price
 * fields, unit count and condo name, with no derived values.
 */
using System;

namespace Module.Common
{
    // Mapeia o plano de pagamento de usuários.
    [Serializable]
    public class SignaturePlanInfo
    {
        public string PlanName { get; set; }
        public decimal PlanPrice { get; set; }
        public decimal UnitPrice { get; set; }
        public int UnitPriceNumber { get; set; }
        public int UnitPriceDecimalNumber { get; set; }
        public int UnitCount { get; set; }
        public string CondoName { get; set; }
    }
}
