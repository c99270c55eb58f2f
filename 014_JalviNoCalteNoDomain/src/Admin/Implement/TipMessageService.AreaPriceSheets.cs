/*
 * Counts the price flow master sheets of one transaction type and approval state that a given
 * branch or login operator may see. It also reports the earliest operation date among those
 * sheets. The query is built up as an IQueryable and runs only once, when it is listed.
 */
namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    using JalviNo.CalteNo.Domain.Admin.Contract;
    using JalviNo.CalteNo.Entity;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class TipMessageService : ITipMessageService, IHomeSheetService
    {
        /// <summary>
        /// Returns the number of matching sheets. minDate gets the earliest oper_date as
        /// yyyy-MM-dd, or stays empty when nothing matches. A null or empty branchFlag skips branch
        /// filtering.
        /// </summary>
        private int GetPriceSheetMaster(string transNO, string branchFlag, int approveFlag, bool isArea, string loginOperId, string branchArea, out string minDate)
        {
            int count = 0;
            minDate = string.Empty;
            string approveStr = approveFlag.ToString();
            // approve_flag is compared as text, so approveFlag 1 matches "1".
            IQueryable<t_pc_price_flow_master> source = this._rep.t_pc_price_flow_master.Where<t_pc_price_flow_master>(t => (t.trans_no == transNO) && (t.approve_flag == approveStr));
            if (!string.IsNullOrEmpty(branchFlag))
            {
                if (branchFlag == "0000")
                {
                    if (!isArea)
                    {
                        // Keeps only head-office sheets at approve_flag "0" whose operator has
                        // every area of the login operator, because the Except then leaves
                        // nothing. A login operator with no area rows passes every sheet.
                        source = from t in source
                            where (t.branch_flag == "0000") && (t.approve_flag == "0") && ((from t1 in this._rep.t_sys_operator
                                where t1.oper_id == loginOperId
                                select t1.area_no).Except<string>(from t2 in this._rep.t_sys_operator
                                where t2.oper_id == t.oper_id
                                select t2.area_no).Count<string>() == 0)
                            select t;
                    }
                    else
                    {
                        // Keeps sheets that pass the same area test, or whose four-character
                        // branch number belongs to branch class branchArea and joins to
                        // t_bd_branch_area.
                        source = from t in source
                            where ((from t1 in this._rep.t_sys_operator
                                where t1.oper_id == loginOperId
                                select t1.area_no).Except<string>(from t2 in this._rep.t_sys_operator
                                where t2.oper_id == t.oper_id
                                select t2.area_no).Count<string>() == 0) || ((t.branch_flag != "0000") && (from t3 in this._rep.t_bd_branch_info
                                join t4 in this._rep.t_bd_branch_area on t3.branch_clsno equals t4.branch_clsno
                                where (t3.branch_clsno == branchArea) && (t3.branch_no.Length == 4)
                                select t3.branch_no).Contains<string>(t.branch_flag))
                            select t;
                    }
                }
                else
                {
                    source = from t in source
                        where t.branch_flag == branchFlag
                        select t;
                }
            }
            // Listing once lets the count and the minimum use the same rows.
            IList<t_pc_price_flow_master> sheets = source.ToList<t_pc_price_flow_master>();
            count = sheets.Count<t_pc_price_flow_master>();
            if (count > 0)
            {
                // The nullable Min skips nulls, so it has no value only when every oper_date is
                // null.
                DateTime? minOperDate = sheets.Min<t_pc_price_flow_master, DateTime?>(t => t.oper_date);
                minDate = !minOperDate.HasValue ? string.Empty : minOperDate.Value.ToString("yyyy-MM-dd");
            }
            return count;
        }
    }
}
