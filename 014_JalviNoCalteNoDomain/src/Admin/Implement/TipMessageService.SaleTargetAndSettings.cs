/*
 * Computes how far a branch has reached its monthly sales target, returned as a percentage string,
 * and reads system settings with a fallback value. GetSaleTarget fetches the month aim, sums
 * actual sales from daily summaries unless an amount is passed in, and divides the two. The
 * setting helpers return the stored value, the default, or an empty string.
 */
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    /// <summary>
    /// 消息
    /// </summary>
    public partial class TipMessageService : ITipMessageService, IHomeSheetService
    {
        private String GetSaleTarget(DateTime dtBegin, DateTime dtEnd, string branchNo, decimal? salAmt = null)
        {
            if (string.IsNullOrEmpty(branchNo) || branchNo == "ALL")
            {
                return "请选择机构";
            }

            var queryYearMonth = dtBegin.ToString("yyyyMM");
            // Branches are matched on the first four characters of branch_no, and the month comes
            // only from dtBegin, so dtEnd never changes which aim is used.
            var sellAims = _rep.t_da_sell_aim
                .Where(t => t.flag == "0"
                && t.branch_no.Substring(0, 4) == branchNo
                && t.year_month.Equals(queryYearMonth)
                );
            var sellAimsList = sellAims.ToList();
            if (sellAimsList.Count() == 0)
            {
                return "未设置目标值。";
            }
            // If several rows match the prefix, only the first row's aim is used.
            var aimNum = sellAimsList.Select(t => new { aim = t.month_aim }).FirstOrDefault().aim;
            if (aimNum == null || aimNum == 0)
            {
                return "目标值为0。";
            }

            //计算实际值
            if (salAmt == null)
            {
                string b = dtBegin.ToString("yyyy-MM-dd");
                string e = dtEnd.ToString("yyyy-MM-dd");
                // Dates are compared as yyyy-MM-dd strings, whose text order matches date order,
                // and both ends are inclusive.
                var daySums = _rep.t_da_jxc_daysum.Where(t => string.Compare(t.oper_date, b) >= 0 && string.Compare(t.oper_date, e) <= 0).Where(
                    jd => (jd.pos_qty != null && jd.pos_qty != 0)
                    || (jd.so_amt != null && jd.so_amt != 0)
                    || (jd.pos_amt != null && jd.pos_amt != 0)
                    || (jd.pos_ret_qty != null && jd.pos_ret_qty != 0)
                    || (jd.so_qty != null && jd.so_qty != 0)
                    || (jd.pos_send_qty != null && jd.pos_send_qty != 0)
                    );
                if (!string.IsNullOrEmpty(branchNo) && branchNo != "ALL")
                {
                    daySums = daySums.Where(t => t.branch_no.Substring(0, 4) == branchNo);
                }
                var daySumList = daySums.ToList();
                // Net is so_amt + pos_amt - pos_ret_amt. A row with a negative net, or with any
                // null part, is left out, for example 100 + 50 - 30 gives 120.
                salAmt = daySumList.Where(t => t.so_amt + t.pos_amt - t.pos_ret_amt >= 0).Sum(t => (t.so_amt + t.pos_amt - t.pos_ret_amt) ?? 0);

            }

            decimal aimNewnum = aimNum.Value;
            decimal newsalAmt = salAmt.HasValue ? salAmt.Value : 0;
            // With sales of 120 against an aim of 400, this gives 30.00%.
            var percent = string.Format("{0}%", (newsalAmt / aimNewnum * 100).ToString("f2"));
            return percent;
        }

        private t_sys_system GetSystemSettingByVarId(string varId)
        {
            var setting = _sysSetting.GetSysteItemByVarId(varId, true);
            return setting;
        }

        private string GetSystemValByVarId(string varId, string defaultVal = null)
        {
            var sysSetting = this.GetSystemSettingByVarId(varId);
            if (sysSetting != null && !string.IsNullOrEmpty(sysSetting.sys_var_value))
            {
                return sysSetting.sys_var_value;
            }
            // An empty default is also returned as string.Empty.
            if (string.IsNullOrEmpty(defaultVal))
            {
                return string.Empty;
            }
            return defaultVal;
        }
    }
}
