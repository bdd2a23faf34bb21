/*
 * Holds a condo's license state and derives from it the days left, the days since registration,
 * whether the license can be used and whether a payment is under way. The usability check combines
 * ExpirationDate, LicenseExtraDays, the ExpirationDays grace constant and LicenseStatus against
 * today's date. The string constants are package ids that PluginAvailable looks up in Packages.
 * All date math drops the time of day, so results are whole days.
 */
using System;
using System.Collections.Generic;

namespace Module.Common
{
    [Serializable]
    public class CondoLicenseInfo
    {
        public DateTime ExpirationDate { get; set; }
        public LicenseTypeInfo LicenseType { get; set; }
        public LicenseStatusInfo LicenseStatus { get; set; }
        public bool Signed { get; set; }
        public string LastPaymentInfo { get; set; }
        public DateTime LastEventDate { get; set; }
        public int LastTrsId { get; set; }
        public DateTime LastDueDate { get; set; }
        public string SignedUserDoc { get; set; }
        public int LicenseExtraDays { get; set; }
        public DateTime DateReg { get; set; }
        public LicenseSponsor SubscriptionSponsor { get; set; }

        /* Const IDs para validação de sistemas e apps disponíveis na licença.
         * Apenas os que são plugins do DalnoVel.
         * __________________________________________________________________  */
        public const int ExpirationDays = 7; // Valor em dias que complementa o Expiration Date.


        public const string DocumentRecognition = "86c4f66d-bb6d-11e8-9523-63a40f5da62a";
        public const string NorviLio = "5605a6c1-e76b-11e8-8565-6030cd78f14f";
        public const string Printer = "5711a6c1-e76b-11e8-8565-6030cd78f15e";
        public const string PlateRecognition = "6011633c-e76b-11e8-8565-6030cd78f14f";
        public const string DiskSpace500 = "852eacd7-7d64-11e9-9e40-e9f1fd1fa1cc";
        public const string DiskSpace1000 = "58304ee5-7d65-11e9-9e40-e9f1fd1fa1cc";
        public const string MyLocker = "922a1e32-e44c-4692-8962-5b5cee681193";
        public const string LogDeAuditoria = "e20d7e57-efed-11e8-9b33-11cac16bd4e6";
        public const string Customizacao = "b908ab5a-9205-11e9-9c6f-a8eb9e59df54";
        public const string ImplantacaoInicial = "bc04733a-801c-11e9-9e40-e9f1fd1fa1cc";
        public const string Treinamento = "c1dca70d-801c-11e9-9e40-e9f1fd1fa1cc";
        public List<SubscriptionPackageItem> Packages { get; set; }

        /// <summary>
        /// New licenses default to a trial sponsored by the condo with an empty package list, so
        /// PluginAvailable works before any package is loaded.
        /// </summary>
        public CondoLicenseInfo()
        {
            this.LicenseType = LicenseTypeInfo.Trial;
            this.SubscriptionSponsor = LicenseSponsor.Condo;
            this.Packages = new List<SubscriptionPackageItem>();
        }

        /// <summary>
        /// Whole days from today to the expiration date, with no grace days counted; it turns
        /// negative once expired, so a license that expired yesterday gives -1.
        /// </summary>
        public double RemainingDays
        {
            get
            {
                return (this.ExpirationDate.Date - DateTime.Now.Date).TotalDays;
            }
        }

        /// <summary>
        /// Whole days since DateReg; an unset DateReg, which is DateTime.MinValue, yields a very
        /// large count.
        /// </summary>
        public double RunningDays
        {
            get
            {
                return (DateTime.Now.Date - DateReg.Date).TotalDays;
            }
        }

        /// <summary>
        /// The 7-day grace applies only when LicenseExtraDays is 0; a positive value replaces it
        /// rather than adding to it, and a negative value gives no extension. Example: expired 10
        /// days ago with 0 extra days moves 7 days, still 3 days past, so false; with 15 extra days
        /// it moves 15 days, 5 days ahead, so true if the status is Active.
        /// </summary>
        public bool IsAvaibleToUse
        {
            get
            {
                DateTime expDate = this.ExpirationDate.Date;
                if (expDate.Date < DateTime.Now.Date)
                {
                    if (this.LicenseExtraDays == 0)
                        expDate = expDate.AddDays(ExpirationDays);
                }

                if (expDate.Date < DateTime.Now.Date)
                {
                    if (this.LicenseExtraDays > 0)
                        expDate = expDate.AddDays(this.LicenseExtraDays);
                }

                return this.LicenseStatus == LicenseStatusInfo.Active && expDate.Date >= DateTime.Now.Date;
            }
        }

        public bool InPaymentInProcess
        {
            get
            {
                // True only for LastTrsId 1, 2, 5 or 9; any other value, including the default 0,
                // gives false.
                return this.LastTrsId == 1 || this.LastTrsId == 2 || this.LastTrsId == 5 || this.LastTrsId == 9;
            }
        }

        // Verifica se um plugin específico está na lista.
        public bool PluginAvailable(string spuId)
        {
            // The match is exact and case-sensitive on SpuId; a null or empty list returns false
            // without searching.
            if (Packages == null || Packages.Count == 0)
                return false;

            return Packages.Find(p => p.SpuId == spuId) != null;
        }
    }
}
