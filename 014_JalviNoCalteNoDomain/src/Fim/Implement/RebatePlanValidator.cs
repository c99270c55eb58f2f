/*
 * Checks a rebate plan's header and detail lines before a new save, an update save and an
 * approval, returning false with one message at the first failure. Header checks cover the
 * document number, the date range, the branch scope and a non-empty detail list. Detail checks
 * bound each rate to 0–1 and confirm that every referenced item, category or brand code exists. An
 * update save also confirms that the plan's row is still in the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Core;
namespace JalviNo.CalteNo.Domain.Fim.Implement
{  
    public class RebatePlanValidator : BaseBusinessValidator<t_rm_rebate_master, t_rm_rebate_detail>, IRebatePlanValidator
    {
        public override bool ValidateBeforeNewSave(t_rm_rebate_master master, IList<t_rm_rebate_detail> details, ref string err, FocusHelper focus)
        {
            // Header first, so an empty detail list is reported before any detail query runs.
            if(!CheckMaster(master,details,ref err)){
                return false;
            }
            if(!CheckDetails(master, details, ref err)){
                return false;
            }
            return true;
        }
        public override bool ValidateBeforeUpdateSave(t_rm_rebate_master master, IList<t_rm_rebate_detail> details, IList<t_rm_rebate_detail> addedDetails, IList<t_rm_rebate_detail> updatedDetails, IList<t_rm_rebate_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!CheckMaster(master, details, ref err))
            {
                return false;
            }
            if (!CheckDetails(master, details, ref err))
            {
                return false;
            }
            // Runs after the field checks; a count of 0 means the rebate number has no master row
            // any more, and the user is asked to refresh. The number is passed as positional
            // parameter @p0, not concatenated into the text.
            string sql = "select count(1) from t_rm_rebate_master where rebate_no = @p0";
            int r=_rep.Database.SqlQuery<int>(sql, master.rebate_no).FirstOrDefault();
            if(r==0){
                err = "单据已被删除，请刷新！";
                return false;
            }
            return true;
        }
        public override bool ValidateBeforeApprove(t_rm_rebate_master master, IList<t_rm_rebate_detail> details, ref string err, FocusHelper focus)
        {
            if (!CheckMaster(master, details, ref err))
            {
                return false;
            }
            if (!CheckDetails(master, details, ref err))
            {
                return false;
            }
            return true;
        }

        private bool CheckMaster(t_rm_rebate_master master, IList<t_rm_rebate_detail> details, ref string err)
        {
            // Only null or empty is rejected here; a number made of spaces passes.
            if(string.IsNullOrEmpty(master.rebate_no))
            {
                err = "单据号为空！";
                return false;
            }
            // Equal start and end dates are allowed; only an end strictly before the start fails.
            if(master.end_date<master.begin_date){
                err = "结束时间不能小于开始时间！";
                return false;
            }
            if(string.IsNullOrEmpty(master.branch_no))
            {
                err = "返利对象范围为空！";
                return false;
            }
            // This is the check that refuses a plan with zero lines, since CheckDetails lets an
            // empty list pass.
            if(details.Count<=0){
                err = "明细数据不能为空，请输入！";
                return false;
            }
            return true;
        }

        private  bool CheckDetails(t_rm_rebate_master master, IList<t_rm_rebate_detail> details,ref string err){
            if(details!=null&&details.Count>0){
                foreach (t_rm_rebate_detail detail in details)
                {
                    // Each of the three rates must lie in the closed range 0 to 1, so 0 and 1 pass
                    // while 1.05 or -0.1 fails the whole plan at the first offending line.
                    if(detail.bigReg_rate<0||detail.bigReg_rate>1||detail.branch_rate<0||detail.branch_rate>1||detail.reg_rate<0||detail.reg_rate>1)
                    {
                        err = "返利范围必须在0~1之间!";
                        return false;
                    }
                }
                // Lines are grouped by object type; groups whose type is not one of the three
                // names below are not looked up at all.
                var gdetails = details.GroupBy(x => x.obj_type).ToList();
                foreach (var item in gdetails)
                {
                    // Codes are trimmed and upper-cased, and the stored item numbers are
                    // upper-cased in the query too, so " ab01" in a line matches stored "AB01".
                    List<string> itemNos = item.Select(x => x.obj_no.Trim().ToUpper()).ToList();
                    if ("商品".Equals(item.Key))
                    {
                        List<string> queryItemNos = this._rep.t_bd_item_info.Where(x => itemNos.Contains(x.item_no.ToUpper())).Select(x => x.item_no.ToUpper()).ToList();
                        // Except yields the distinct codes with no match; for example, lines
                        // "A1","A1","Z9" with only A1 stored leave "Z9", reported as
                        // "商品编码[Z9]不存在!".
                        List<string> failIds = itemNos.Except(queryItemNos).ToList();
                        if (failIds != null && failIds.Count > 0)
                        {
                            StringBuilder errs = new StringBuilder();
                            foreach (string id in failIds)
                            {
                                errs.AppendFormat("[{0}]", id);
                            }
                            err = string.Format("商品编码{0}不存在!", errs);
                            return false;
                        }
                    }
                    else if ("类别".Equals(item.Key))
                    {
                        // Category codes are trimmed and upper-cased on both sides before
                        // matching.
                        List<string> queryItemNos = this._rep.t_bd_item_cls.Where(x => itemNos.Contains(x.item_clsno.Trim().ToUpper())).Select(x => x.item_clsno.Trim().ToUpper()).ToList();
                        List<string> failIds = itemNos.Except(queryItemNos).ToList();
                        if (failIds != null && failIds.Count > 0)
                        {
                            StringBuilder errs = new StringBuilder();
                            foreach (string id in failIds)
                            {
                                errs.AppendFormat("[{0}]", id);
                            }
                            err = string.Format("类别编码{0}不存在!", errs);
                            return false;
                        }
                    }
                    else if ("品牌".Equals(item.Key))
                    {
                        // Brand codes use the same trimmed, case-insensitive match, and every
                        // missing brand is listed in brackets.
                        List<string> queryItemNos = this._rep.t_bd_item_brand.Where(x => itemNos.Contains(x.item_brand.Trim().ToUpper())).Select(x => x.item_brand.Trim().ToUpper()).ToList();
                        List<string> failIds = itemNos.Except(queryItemNos).ToList();
                        if (failIds != null && failIds.Count > 0)
                        {
                            StringBuilder errs = new StringBuilder();
                            foreach (string id in failIds)
                            {
                                errs.AppendFormat("[{0}]", id);
                            }
                            err = string.Format("品牌编码{0}不存在!", errs);
                            return false;
                        }
                    }
                }

            }
            return true;
        }
    }
}
