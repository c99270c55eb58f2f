/*
 * Adds the reading of the tax ticket print setting to PosTaxTicketBll, and the day range setting
 * to ChartVipSaleRateAnalysisAppService.
 */
using System.Data.Entity;
using System.Linq;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Rpt
{
    public partial class TaxTicketSetDTO
    {
        public long Id { get; set; }
        public string branch_no { get; set; }
        public decimal tax { get; set; }
        public string payer { get; set; }
        public string checker { get; set; }
        public string saler_addr { get; set; }
        public string saler_tel { get; set; }
        public string saler_bank { get; set; }
        public string saler_account { get; set; }
    }

    public partial class PosTaxTicketBll
    {
        /// <summary>
        /// 税票打印设置 (t_bd_tax_ticket_set); null when none is set.
        /// </summary>
        public TaxTicketSetDTO GetTaxTicketSet()
        {
            using (var repository = CreateRepository())
            {
                // Read without change tracking. With several rows and no ordering, whichever row
                // the database returns first is used.
                return Map<TaxTicketSetDTO>(repository.t_bd_tax_ticket_set.AsNoTracking().FirstOrDefault());
            }
        }
    }

    public partial class ChartVipSaleRateAnalysisAppService
    {
        /// <summary>
        /// 报表查询天数范围 (系统设置)
        /// </summary>
        public int QueryDayRange
        {
            // Read anew from the system settings on every access. The chart reads it only when the
            // request has no begin date.
            get { return new SysSettingService().ReportQueryDayRange(); }
        }
    }
}
