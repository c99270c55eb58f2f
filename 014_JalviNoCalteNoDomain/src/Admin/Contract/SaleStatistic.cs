/*
 * Carries sales totals: amount, profit amount, count and a rise in owed money, plus a
 * target-achievement ratio held as preformatted text that starts as "0.00%" and is never computed
 * here.
 */
using System;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    public class SaleStatistic
    {
        public System.Decimal SaleAmt { get; set; }

        public System.Decimal SaleSaleProfitAmt { get; set; }

        public System.Int32 SaleCount { get; set; }

        public System.Decimal IncreaseOweMoney { get; set; }
        
        private string _arriveSaleTargetRatio = "0.00%";

        public string ArriveSaleTargetRatio
        {
            get { return _arriveSaleTargetRatio; }
            set { _arriveSaleTargetRatio = value; }
        }
    }
}
