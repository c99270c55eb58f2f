/*
 * Validates stock-count sheets (a t_im_check_init master with t_im_check_sum detail rows) before
 * new save, update save, approval and deletion. Each public entry point runs shared checks in a
 * fixed order: master warehouse, warehouse and count-range consistency, and bundle components. It
 * then runs operation-specific checks and finally defers to BaseSheetValidator. Every check stops
 * at its first failure and writes the message into the ref err/msg string. The checks read the
 * database through one repository instance and the branch service, both held by the validator.
 */
using JalviNo.CalteNo.Common.Enums;
using JalviNo.CalteNo.Common.Logging;
using JalviNo.CalteNo.Common.Utils;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.PublicComponent.OrderNoGenerate;
using System;
using System.Data.Entity;
using System.Linq;
using System.Collections.Generic;
using System.Text;

using System.Data.SqlClient;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    public class PDValidator : BaseSheetValidator<t_im_check_init, t_im_check_sum>, IPDValidator
    {
        /// <summary>
        /// Branch service used only by checkBranchStock to look up a warehouse and to test its
        /// closed and sample-warehouse states.
        /// </summary>
        IBranchService _branchSrv = new BranchService();
        /// <summary>
        /// Repository shared by every query in this validator; it is created with the validator
        /// instance, so all checks on one instance go through the same context.
        /// </summary>
        EvmetorRepository _rep = new EvmetorRepository();
        /// <summary>
        /// Runs as the last step of ValidateBeforeNewSave, after the master, warehouse-range and
        /// bundle checks have passed. It requires a trans_no, a sheet_no and at least one detail,
        /// then item validity, and only then the base class new-save validation.
        /// </summary>
        public bool SubValidateBeforeNewSave(t_im_check_init master, IList<t_im_check_sum> details, ref string err, FocusHelper focus)
        {
            if (string.IsNullOrEmpty(master.trans_no))
            {
                err = "单据标识为空！"; return false;
            }
            if (string.IsNullOrEmpty(master.sheet_no))
            {
                err = "单据号为空！"; return false;
            }
            if (details.Count <= 0)
            {
                err = "明细数据不能为空，请输入！"; return false;
            }
            // Item existence and the obsolete-item rule are checked here, before the base
            // validation, so a bad item number stops the save with an item-specific message.
            var flag = CheckValidateItemNo(master,details, ref err);
            if (!flag) return false;

            var result = base.ValidateBeforeNewSave(master, details, ref err, focus);

            return result;
        }
        //不存在的商品资料和淘汰的商品资料
        public bool CheckValidateItemNo(t_im_check_init master,IList<t_im_check_sum> details, ref string err)
        {
            var dataAll = details.Select(e => e.item_no).ToList();
            List<ItemInfo> itemInfo = this.GetItemInfo(dataAll);
            // An item counts as existing only if a returned row has a non-empty ItemNo equal to
            // it.
            List<string> dataNoExist = dataAll.Where(i => !itemInfo.Any(e => !string.IsNullOrEmpty(e.ItemNo) && e.ItemNo == i)).ToList();

            // A sale_flag of "2" marks an obsolete item, which may not take part in any business.
            var dataLayOut = itemInfo.Where(e=>e.SaleFlag== "2").Select(e=>e.ItemNo).ToList();
           
            StringBuilder content = new StringBuilder();
            if (dataNoExist.Count > 0)
            {
                var result = string.Join(",", dataNoExist.ToArray());
                err = $"商品【{result}】不存在！";
                return false;
            }
            if ( dataLayOut.Count > 0)
            {
                var result = string.Join(",", dataLayOut.ToArray());
                err = $"商品【{result}】已淘汰,禁止发生业务！";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Loads item number, sale flag and main supplier for the given item numbers. The filter is
        /// built by wrapping each number in single quotes and joining them with commas. A row
        /// matches when its own quoted item_no occurs in that string. Example: ["A1","B2"] becomes
        /// "'A1','B2'", and a row with item_no "A1" matches because "'A1'" occurs in it.
        /// </summary>
        private List<ItemInfo> GetItemInfo(List<string> itemNos)
        {
            List<ItemInfo> itemsList = new List<ItemInfo>();
            List<string> itemStr = itemNos.Select(d => { return string.Format("'{0}'", d); }).ToList();
            string itemsStr = string.Join(",", itemStr.ToArray());
            itemsList =(from info in _rep.t_bd_item_info
                       where  itemsStr.Contains("'" + info.item_no + "'")
                       select new ItemInfo
                       {
                           ItemNo = info.item_no,
                           SaleFlag = info.sale_flag,
                           MainSupply = info.main_supcust
                       }).ToList();

            return itemsList;
        }
        //检查明细是否已被删除
        protected virtual bool CheckDeletedDetails(string sheetNo, List<t_im_check_sum> details, out List<t_im_check_sum> deletdDetails, ref string msg)
        {
            deletdDetails = new List<t_im_check_sum>();
            var ids = details.Select(e => e.flow_id).ToList();
            // Only flow_id is used for matching; the row_id ordering does not affect the outcome.
            var existDetails = _rep.Query<t_im_check_sum, decimal?>(e => ids.Contains(e.flow_id), e => e.row_id, true).ToList();
            var deletedRecords = details.Where(d => !existDetails.Any(x => x.flow_id == d.flow_id)).ToList();
            var deletedItems = deletedRecords.Select(e => e.item_no).ToArray();
            if (deletedItems.Length > 0)
            {
                msg = $"商品【{string.Join(",", deletedItems)}】数据已被删除，请刷新！";
                deletdDetails.AddRange(deletedRecords);
                return false;
            }
            return true;
        }
        /// <summary>
        /// New-save entry point. The order is master warehouse, the count-range check against the
        /// stored sheet, then bundle components, then SubValidateBeforeNewSave. That last step
        /// calls base.ValidateBeforeNewSave rather than this override, so the chain does not loop
        /// back here.
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_check_init master, IList<t_im_check_sum> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (!ValidateCheckNo(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err)) {
                return false;
            }
            var result = SubValidateBeforeNewSave(master, details, ref err, focus);
            if (!result)
            {
                return false;

            }
            return true;
        }
        /// <summary>
        /// Runs as the last step of ValidateBeforeUpdateSave. The stored sheet must still exist and
        /// must not be approved (approve_flag "1"). Updated rows must still exist and hold valid
        /// items, and the full detail list is item-checked too. Rows in both lists are therefore
        /// checked twice. The base update validation is called with a null FocusHelper.
        /// </summary>
        public bool SubValidateBeforeUpdateSave(t_im_check_init master, IList<t_im_check_sum> details,
            IList<t_im_check_sum> addedDetails, IList<t_im_check_sum> updatedDetails, IList<t_im_check_sum> deletedDetails, ref string err)
        {
            if (string.IsNullOrEmpty(master.sheet_no))
            {
                err = "单据号为空！"; return false;
            }
            if (details.Count <= 0)
            {
                err = "明细数据不能为空，请输入！"; return false;
            }
            // Reads the current stored header rather than the passed master, so a sheet deleted or
            // approved by someone else since it was opened is caught.
            var entity = _rep.Query<t_im_check_init, string>(e => e.sheet_no == master.sheet_no, e => e.sheet_no, true).FirstOrDefault();
            if (entity == null)
            {
                err = "单据已被删除，请刷新！"; return false;
            }
            if (entity.approve_flag == "1")
            {
                err = "单据已被审核，请重新打开单据！"; return false;
            }
            if (updatedDetails != null && updatedDetails.Count > 0)
            {
                List<t_im_check_sum> deletedRecords;
                if (!CheckDeletedDetails(master.sheet_no, updatedDetails.ToList(), out deletedRecords, ref err))
                {
                    return false;
                }
                var flag = CheckValidateItemNo(master, updatedDetails, ref err);
                if (!flag) return false;
            }
            if (details != null && details.Count > 0)
            {
                var flag = CheckValidateItemNo(master, details, ref err);
                if (!flag) return false;
            }
            if (!base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails,
                ref err, null))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Update-save entry point; runs the same shared checks in the same order as the new-save
        /// path before the update-specific ones.
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_im_check_init master, IList<t_im_check_sum> details,
            IList<t_im_check_sum> addedDetails, IList<t_im_check_sum> updatedDetails, IList<t_im_check_sum> deletedDetails, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (!ValidateCheckNo(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            var result = SubValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err);
            if (!result)
            {
                return false;
            }
            return true;
        }
        //审核时检查
        public override bool ValidateBeforeApprove(t_im_check_init master, IList<t_im_check_sum> details, ref string err,
            FocusHelper focuse, DetailErrors detailErrors)
        {
            if (!ValidateMaster(master, ref err))
            {
                return false;
            }
            if (!ValidateCheckNo(master, details, ref err))
            {
                return false;
            }
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }
            var result = base.ValidateBeforeApprove(master, details, ref err, focuse);
            return result;
        }
        /// <summary>
        /// Collects warehouse check messages line by line into msg. With the single check present,
        /// a failure yields that message followed by a line break.
        /// </summary>
        public bool ValidateMaster(t_im_check_init model, ref string msg)
        {
            StringBuilder sbMessage = new StringBuilder();
            string message = "";
            if (!CheckStock(model, ref message))
            {
                sbMessage.AppendLine(message);

            }
            if (sbMessage.Length > 0)
            {
                msg = sbMessage.ToString();
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判断差异表中的仓库和盘点仓库是否一致
        /// </summary>
        /// <param name="model"></param>
        /// <param name="details"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool ValidateCheckNo(t_im_check_init model, IList<t_im_check_sum> details, ref string msg)
        {
            if (model == null || string.IsNullOrEmpty(model.sheet_no) || details == null || details.Count == 0)
            {
                return true;
            }
            var entity = _rep.t_im_check_init.AsNoTracking().Where(x => x.sheet_no == model.sheet_no).FirstOrDefault();
            if (entity == null)
            {
                return true;
            }
            // Counts rows already stored for this sheet in the database, not the passed details.
            var entityCount = _rep.t_im_check_sum.Where(t => t.sheet_no == model.sheet_no && t.branch_no.Trim().ToUpper() != entity.branch_no.Trim().ToUpper()).Count();
            if (entityCount > 0)
            {
                msg = string.Format("盘点差异中存在{0}条数据的仓库不属于当前盘点仓库,请检查数据", entityCount.ToString());
                return false;
            }
            #region 盘点指定小类 或者盘点品牌小类  判断盘点范围
            if ("2".Equals(entity.oper_range) || "3".Equals(entity.oper_range))
            {
                if (!string.IsNullOrEmpty(entity.check_cls))
                {
                    List<string> item = details.Select(x => x.item_no).ToList();
                    // check_cls holds comma-separated category or brand codes, each used as a
                    // prefix match.
                    string[] clsOrBrandNo = entity.check_cls.Split(',');
                    //指定盘点必须在类别范围内
                    if ("2".Equals(entity.oper_range))
                    {
                        StringBuilder builder = new StringBuilder();
                        // Builds a query that returns a row for any item whose category starts
                        // with none of the listed prefixes. Example: items X, Y and check_cls
                        // "01,02" give "... where i.item_no in ('X','Y') and not ( c.item_clsno
                        // like '01%' or  c.item_clsno like '02%')". Because of the inner join, an
                        // item with no matching category row returns nothing and is not flagged.
                        builder.Append("select 1 from t_bd_item_info i with(nolock) inner join t_bd_item_cls c with(nolock) on i.item_clsno=c.item_clsno where i.item_no in (");
                        for (int i = 0; i < item.Count; i++)
                        {
                            builder.AppendFormat("'{0}'", EscapeSqlLiteral(item[i]));
                            if (i < item.Count - 1)
                            {
                                builder.Append(",");
                            }
                        }
                        builder.Append(") and not (");
                        for (int j = 0; j < clsOrBrandNo.Length; j++)
                        {
                            builder.AppendFormat(" c.item_clsno like '{0}%'", EscapeSqlLiteral(clsOrBrandNo[j]));
                            if (j < clsOrBrandNo.Length - 1)
                            {
                                builder.Append(" or ");
                            }
                        }
                        builder.Append(")");
                        // The values are inlined into the SQL text, so the parameter array is
                        // empty.
                        var query = _rep.Database.SqlQuery<int>(builder.ToString(), new SqlParameter[0]);
                        if (query.Any())
                        {
                            msg = "存在货号不属于盘点类别";
                            return false;
                        }
                    }//指定盘点必须在品牌范围内
                    else if ("3".Equals(entity.oper_range))
                    {
                        StringBuilder builder = new StringBuilder();
                        // Same shape as the category query, but it joins on brand and
                        // prefix-matches item_brand against the listed codes.
                        builder.Append("select 1 from t_bd_item_info i with(nolock) inner join t_bd_item_brand c with(nolock) on i.item_brand=c.item_brand where i.item_no in (");
                        for (int i = 0; i < item.Count; i++)
                        {
                            builder.AppendFormat("'{0}'", EscapeSqlLiteral(item[i]));
                            if (i < item.Count - 1)
                            {
                                builder.Append(",");
                            }
                        }
                        builder.Append(") and not (");
                        for (int j = 0; j < clsOrBrandNo.Length; j++)
                        {
                            builder.AppendFormat(" c.item_brand like '{0}%'", EscapeSqlLiteral(clsOrBrandNo[j]));
                            if (j < clsOrBrandNo.Length - 1)
                            {
                                builder.Append(" or ");
                            }
                        }
                        builder.Append(")");
                        var query = _rep.Database.SqlQuery<int>(builder.ToString(), new SqlParameter[0]);
                        if (query.Any())
                        {
                            msg = "存在货号不属于盘点品牌";
                            return false;
                        }
                    }
                }
            }
            #endregion
            return true;
        }
        /// <summary>
        /// Doubles each single quote, so a value like O'K becomes O''K inside a quoted SQL literal;
        /// null stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// A warehouse passes only if it exists, is not closed and is not a sample warehouse,
        /// checked in that order. The number is trimmed before lookup and in the not-found message.
        /// </summary>
        private bool checkBranchStock(string branchNo, bool isBranchNo, ref string msg)
        {
            var branch = _branchSrv.GetBranch(branchNo.Trim());
            if (branch == null)
            {

                msg = $"仓库【{branchNo.Trim()}】不存在!";
                return false;
            }

            if (_branchSrv.CheckIsClose(branch))
            {
                msg = $"仓库【{branch.branch_no}】已关闭，禁止发生业务!";
                return false;
            }

            if (_branchSrv.CheckIsSampleBranch(branch))

            {
                msg = $"仓库【{branch.branch_no}】是试用品仓库，禁止发生业务!";
                return false;
            }

            return true;
        }
        /// <summary>
        /// Requires a non-empty branch_no on the master before the branch-service checks run.
        /// </summary>
        private bool CheckStock(t_im_check_init master, ref string msg)
        {
            var branch_no = master.branch_no;
            if (string.IsNullOrEmpty(branch_no))
            {
                msg = "调出仓库编码为空!"; return false;
            }
            if (!checkBranchStock(branch_no, true, ref msg)) return false;
            return true;
        }
        /// <summary>
        /// Deletion is refused when the sheet number is empty, when the sheet no longer exists, or
        /// when it is approved (approve_flag "1"); otherwise the base delete validation decides.
        /// </summary>
        public override bool ValidateBeforeDelete(string sheetNo, ref string err)
        {
            if (string.IsNullOrEmpty(sheetNo))
            {
                err = "单据号为空！";
                return false;
            }
            // Only approve_flag is projected, so a null result means no header row exists for the
            // sheet number.
            var approveFlag = _rep.t_im_check_init.Where(t => t.sheet_no == sheetNo).Select(t => new { approve_flag = t.approve_flag }).FirstOrDefault();
            if (approveFlag == null)
            {
                err = "单据已被删除，请刷新！";
                return false;
            }
            else
            {
                if (approveFlag.approve_flag == "1")
                {
                    err = "单据已被审核，不允许删除该单据！";
                    return false;
                }
            }
            var result = base.ValidateBeforeDelete(sheetNo, ref err);


            return result;
        }
        /// <summary>
        /// For each detail item marked as a bundle (combine_sta "1"), loads its component items and
        /// rejects the sheet on the first bad component. A component fails if its quantity is zero
        /// or null, its status is not "1", its item_stock is not "1", or its effective sale flag is
        /// "3" (stopped) or "2" (obsolete). A bundle with no components also fails.
        /// master.branch_no must have at least four characters, because its first four are used as
        /// a branch key.
        /// </summary>
        private bool ValidateForCombineSta(t_im_check_init master, IList<t_im_check_sum> details, ref string err)
        {
            var itemNos = details.Select(c => c.item_no).ToList();
            var items = _rep.t_bd_item_info.Where(r => itemNos.Contains(r.item_no)).Where(i => i.combine_sta == "1").ToList();
            if (items != null && items.Count > 0)
            {
                foreach (var item in items)
                {
                    // Each component row pairs the component's item record and quantity with the
                    // sale_flag from t_pc_branch_price for the branch numbered by the first four
                    // characters of the master's branch.
                    var detailList = from c in _rep.t_bd_item_combsplit
                                     join i in _rep.t_bd_item_info on c.item_no equals i.item_no
                                     where c.comb_item_no == item.item_no
                                     select new PODetailInfo
                                     {
                                         combsplit = i,
                                         item_qty = (decimal)(c.item_qty == null ? (decimal?)0 : c.item_qty),
                                         sale_flag = (from b in _rep.t_pc_branch_price where (b.item_no == i.item_no) && (b.branch_no == master.branch_no.Substring(0, 4)) select b.sale_flag).FirstOrDefault()
                                     };
                    var itemList = detailList.ToList();
                    if (itemList != null && itemList.Count > 0)
                    {
                        for (int i = 0; i < itemList.Count; i++)
                        {
                            if (itemList[i].item_qty == 0)
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, itemList[i].combsplit.item_no);
                                return false;
                            }
                            if (!itemList[i].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, itemList[i].combsplit.item_no);
                                return false;
                            }
                            if (!itemList[i].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, itemList[i].combsplit.item_no);
                                return false;
                            }
                            var sale_flag = "0";
                            // Branch prefix "0000" uses the item's own sale_flag. Any other prefix
                            // uses the branch price sale_flag, and a missing branch price row
                            // becomes "0", which passes.
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                sale_flag = itemList[i].combsplit.sale_flag;
                            }
                            else
                            {
                                sale_flag = itemList[i].sale_flag == null ? "0" : itemList[i].sale_flag;
                            }
                            if (sale_flag.Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, itemList[i].combsplit.item_no);
                                return false;
                            }
                            if (sale_flag.Equals("2"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, itemList[i].combsplit.item_no);
                                return false;
                            }
                        }
                    }
                    else
                    {
                        err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Projection returned by GetItemInfo for the existence and obsolete checks in
        /// CheckValidateItemNo; MainSupply is filled but not read in this class.
        /// </summary>
        private class ItemInfo
        {
            public string ItemNo { get; set; }
            public string SaleFlag { get; set; }
            public string MainSupply { get; set; }
        }
        /// <summary>
        /// One bundle component row built in ValidateForCombineSta: the component's item record,
        /// its branch-level sale flag and its quantity in the bundle.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty;
        }
    }
}
