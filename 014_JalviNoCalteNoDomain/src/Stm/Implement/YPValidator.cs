/*
 * Validates stocktake sheets, each a master with a warehouse plus item detail rows, before a new
 * save, an update save, approval, or a batch detail input. Each public override first runs
 * ValidateMaster, which checks that the warehouse exists, is open and is not a sample warehouse.
 * It then hands off to the matching Sub method or base-class check. Checks run in a fixed order
 * and stop at the first failure, which is reported through the ref error string. The update path
 * re-reads the stored master and details through the repository to catch sheets or rows deleted or
 * approved by someone else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// Adds stocktake-specific rules on top of the generic sheet validator; each entry point
    /// returns false with a message rather than throwing.
    /// </summary>
    public class YPValidator : BaseSheetValidator<t_im_checkrecord_master, t_im_checkrecord_detail>, IYPValidator
    {
        /// <summary>
        /// Each validator instance builds its own services and repository, so lookups from
        /// different instances share no instance state here.
        /// </summary>
        ISupplyService _supSrv = new SupplyService();
        IOperService _operSrv = new OperService();
        IBranchService _branchSrv = new BranchService();
        IPOSetting _poSetSrv = new POSetting();
        EvmetorRepository _rep = new EvmetorRepository();
        /// <summary>
        /// 子类实现的主单和明细单验证
        /// 0：验证主单合法性(不是null，以及其他);
        /// 1：验证明细的合法性(不是null，以及其他)。(新增时，会清除flow_id和row_no再验证)
        /// </summary>
        /// <param name="master">主单</param>
        /// <param name="details">明细</param>
        /// <param name="err">错误信息</param>
        /// <param name="focus">需要focus的控件辅助类</param>
        /// <returns>是不是能通过验证</returns>
        public bool SubValidateBeforeNewSave(t_im_checkrecord_master master, IList<t_im_checkrecord_detail> details, ref string err, FocusHelper focus)
        {
            // trans_no and sheet_no are both required and checked before any database query, so a
            // blank sheet never reaches the repository.
            if(string.IsNullOrEmpty(master.trans_no))
            {
                err = "单据标识为空！";
                return false;
            }
            if(string.IsNullOrEmpty(master.sheet_no))
            {
                err = "单据号为空！";
                return false;
            }
            //明细是否为空
            if (details.Count <= 0)
            {
                err = "明细数据不能为空，请输入！";
                return false;
            }
            //验证商品是否存在
            bool isItemNoOk = CheckValidateItemNo(master, details, ref err);
            if (!isItemNoOk) { return false; }
            //进销存的master合法性验证
            bool s1 = base.ValidateBeforeNewSave(master, details, ref err, focus);
            return s1;
        }

        /// <summary>
        /// 检测商品是否能发生业务
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool CheckValidateItemNo(t_im_checkrecord_master master, IList<t_im_checkrecord_detail> details, ref string err)
        {
            // Duplicated item numbers stay duplicated, so the same number can appear more than
            // once in the error text.
            var itemNos = details.Select(e => e.item_no).ToList();
            List<ItemInfo> itemInfos = GetItemInfo(itemNos);

            // An item counts as missing when no row comes back for it, or when its stored number
            // is empty; for example, details A,B,A with only B found gives the text "A,A".
            var notExistItems = itemNos.Where(i => !itemInfos.Any(e => !string.IsNullOrEmpty(e.ItemNo) && e.ItemNo == i)).ToList();
            // Sale flag "2" marks an item as phased out, matching the error text below; this is
            // tested only after the missing check, so a sheet with both faults reports just the
            // missing items.
            var notSaleItems = itemInfos.Where(i => i.SaleFlag == "2").Select(e => e.ItemNo).ToList();

            StringBuilder stb = new StringBuilder();
            if (notExistItems.Count > 0) //商品不存在
            {
                string itemNoStr = string.Join(",", notExistItems.ToArray());
                err = string.Format("商品【{0}】不存在！", itemNoStr);
                return false;
            }
            if (notSaleItems.Count > 0)  //商品已淘汰
            {
                string itemNoStr = string.Join(",", notSaleItems.ToArray());
                err = string.Format("商品【{0}】已淘汰,禁止发生业务！", itemNoStr);
                return false;
            }
            return true;
        }
      

        /// <summary>
        /// 获取商品相关信息
        /// </summary>
        /// <param name="itemNos"></param>
        /// <returns></returns>
        private List<ItemInfo> GetItemInfo(List<string> itemNos)
        {
            List<ItemInfo> info = new List<ItemInfo>();
            // Filtering with Contains keeps the lookup limited to the requested item numbers, and
            // the projection reads only the number, sale flag and main supplier.
            var s1 = _rep.t_bd_item_info.Where(info1 => itemNos.Contains(info1.item_no));

            var s2 = s1.Select(info1 => new ItemInfo { ItemNo = info1.item_no, SaleFlag = info1.sale_flag,MainSupply = info1.main_supcust });
            info = s2.ToList();
            return info;
        }

        #region 盘点修改保存

        //验证字表是否被修改了（修改有可能导致并发的问题，有新增，删除，不能新增的情况）
        protected virtual bool CheckDeletedDetails(string sheetNo, List<t_im_checkrecord_detail> details, out List<t_im_checkrecord_detail> deletdDetails, ref string msg)
        {
            // Rows are matched only by flow_id, so this needs details that already carry the ids
            // given when they were first saved.
            var flowIds = details.Select(e => e.flow_id).ToList();
            deletdDetails = new List<t_im_checkrecord_detail>();
            List<t_im_checkrecord_detail> existDetails = _rep.Query<t_im_checkrecord_detail, decimal?>(e => flowIds.Contains(e.flow_id), e => e.row_id, true).ToList();
            // Any sent row whose flow_id has no stored match is treated as deleted elsewhere; for
            // example, sending flows 10 and 11 when only 10 is stored reports the item of 11 and
            // returns it in deletdDetails.
            var noExistDetails = details.Where(d => !existDetails.Any(x => x.flow_id == d.flow_id)).ToList();
            string[] pdItemNos = noExistDetails.Select(e => e.item_no).ToArray();
            if (pdItemNos.Length > 0)
            {
                msg = string.Format("商品【{0}】数据已被删除，请刷新！", string.Join(",", pdItemNos));
                deletdDetails.AddRange(noExistDetails);
                return false;
            }
            return true;
        }

        public override bool ValidateBeforeNewSave(t_im_checkrecord_master master, IList<t_im_checkrecord_detail> details, ref string err, FocusHelper focus)
        {
            // The warehouse check runs first, so a bad warehouse is reported before any
            // sheet-number or detail message.
            if (!ValidateMaster(master, ref err)) return false;
            var f1 = SubValidateBeforeNewSave(master, details, ref err, focus);
            return f1;
        }

        /// <summary>
        /// 修改盘点单--保存
        /// 1 单据号不能为空
        /// 2 判断明细行集合是否为空
        /// 3 判断单据是否已经被删除
        /// 4 判断单据是否被审核
        /// 5 判断单据明细是否已经被删除
        /// 6 商品是否能发生业务
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool SubValidateBeforeUpdateSave(t_im_checkrecord_master master, IList<t_im_checkrecord_detail> details,
                                                IList<t_im_checkrecord_detail> addedDetails,
                                                IList<t_im_checkrecord_detail> updatedDetails,
                                                IList<t_im_checkrecord_detail> deletedDetails, ref string err)
        {
            if(string.IsNullOrEmpty(master.sheet_no))
            {
                err = "单据号为空！";
                return false;
            }
            //明细是否为空
            if (details.Count <= 0)
            {
                err = "明细数据不能为空，请输入！";
                return false;
            }
            //判断单据是否已经被删除
            var masterInfo = _rep.Query<t_im_checkrecord_master, string>(e => e.sheet_no == master.sheet_no, e => e.sheet_no, true).FirstOrDefault();
            if (masterInfo == null)
            {
                err = "单据已被删除，请刷新！";
                return false;
            }
            //判断单据是否已经被审核
            if (masterInfo.approve_flag == "1")
            {
                err = "单据已被审核，请重新打开单据！";
                return false;
            }
            //明细是否能被修改，是否已经被删除
            List<t_im_checkrecord_detail> deletdDetails;
            // Only updated rows can have been deleted underneath the caller, so only they go
            // through the flow_id existence check before their items are validated.
            if (updatedDetails != null && updatedDetails.Count > 0)
            {
                if (!CheckDeletedDetails(master.sheet_no, updatedDetails.ToList(), out deletdDetails, ref err)) return false;
                //商品是否存在
                if (!CheckValidateItemNo(master, updatedDetails, ref err)) return false;
            }
            // The whole detail list is checked again, which also covers rows added in this edit.
            if (details != null && details.Count > 0)
            {
                // 判断在进销存里面，商品是能发生业务
                if (!CheckValidateItemNo(master, details, ref err)) return false;
            }
            //进销存的修改验证
            if (!base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, null))
                return false;
            return true;
        }

        public override bool ValidateBeforeUpdateSave(t_im_checkrecord_master master, IList<t_im_checkrecord_detail> details,
                                                IList<t_im_checkrecord_detail> addedDetails,
                                                IList<t_im_checkrecord_detail> updatedDetails,
                                                IList<t_im_checkrecord_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Same order as a new save: warehouse first, then the update-specific checks.
            if (!ValidateMaster(master, ref err)) return false;
            var f1 = SubValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err);
            return f1;
        }
        #endregion

        public override bool ValidateBeforeApprove(t_im_checkrecord_master master, IList<t_im_checkrecord_detail> details, ref string err, FocusHelper focus)
        {
            // Approval repeats the warehouse check so a warehouse closed after saving still blocks
            // approval.
            if (!ValidateMaster(master, ref err)) return false;
            bool res = base.ValidateBeforeApprove(master, details, ref err, focus);
            return res;
        }

        public override bool ValidateMaster(t_im_checkrecord_master model, ref string msg)
        {
            // Messages are collected with AppendLine, so a returned message ends with a line
            // break; at present only the warehouse check adds to it.
            StringBuilder stb = new StringBuilder();
            string tmpMsg = "";
            if (!CheckStock(model, ref tmpMsg))
            {
                stb.AppendLine(tmpMsg);
            }
            if (stb.Length > 0)
            {
                msg = stb.ToString();
                return false;
            }
            return true;
        }

        public bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            // A missing key becomes an empty string instead of a null, so Trim in checkBranchStock
            // always has a string to work on.
            string branchNo = param.ContainsKey("branchNo") ? (dynamic)param["branchNo"] : "";
            string dBranchNo = param.ContainsKey("dBranchNo") ? (dynamic)param["dBranchNo"] : "";
            // The source warehouse is checked before the destination, so when both are bad only
            // the source is reported.
            if (!checkBranchStock(branchNo, true, ref err)) { return false; }
            if (!checkBranchStock(dBranchNo, false, ref err)) { return false; }
            return true;
        }

        private bool checkBranchStock(string branchNo, bool isBranchNo, ref string msg)
        {
            // Input is trimmed before lookup; the "not found" message echoes the trimmed input,
            // while later messages use the stored branch number.
            t_bd_branch_info branch = _branchSrv.GetBranch(branchNo.Trim());
            if (branch == null)
            {
                msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
                return false;
            }
            // Closed warehouses are rejected before sample warehouses, so a warehouse that is both
            // gets the closed message.
            if (_branchSrv.CheckIsClose(branch))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", branch.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", branch.branch_no);
                return false;
            }
            return true;
        }

        private bool CheckStock(t_im_checkrecord_master master, ref string msg)
        {
            string stockNo = master.branch_no;
            // An empty branch number is rejected here, before checkBranchStock would call Trim on
            // it.
            if (string.IsNullOrEmpty(stockNo))
            {
                msg = "仓库编码为空!";
                return false;
            }
            if (!checkBranchStock(stockNo, true, ref msg)) { return false; }
            return true;
        }

        private bool CheckPayDate(DateTime date, ref string msg)
        {
            DateTime payDate = date.Date;
            // Only the calendar day is compared, so any time today passes and any time yesterday
            // fails.
            if (payDate.CompareTo(DateTime.Now.Date) < 0)
            {
                msg = "付款日期不能早于当前日期！";
                return false;
            }
            return true;
        }

        #region 捆绑商品检查
        /// <summary>
        /// For each detail item flagged as combined (combine_sta "1"), loads its components and
        /// rejects the sheet on the first component that breaks a rule.
        /// </summary>
        private bool ValidateForCombineSta(t_im_checkrecord_master master, IList<t_im_checkrecord_detail> details, ref string err)
        {
            //获取检查成功的虚拟录入商品
            List<string> itemNos = details.Select(c => c.item_no).ToList();
            IQueryable<t_bd_item_info> iItemInfos = _rep.t_bd_item_info.Where(r => itemNos.Contains(r.item_no));
            var query = iItemInfos.Where(i => i.combine_sta == "1");
            List<t_bd_item_info> itemCombine = query.ToList();
            if (itemCombine != null && itemCombine.Count() > 0)
            {
                foreach (t_bd_item_info item in itemCombine)
                {
                    //获取捆绑商品成分信息
                    var comItemsList = _rep.t_bd_item_combsplit.Join(_rep.t_bd_item_info,
                    c => c.item_no, i => i.item_no,
                    (c, i) => new { c = c, i = i })
                    .Where(info => info.c.comb_item_no == item.item_no).Select(info =>
                        new PODetailInfo
                        {
                            combsplit = info.i,
                            item_qty = (decimal)(info.c.item_qty == null ? (decimal?)0 : info.c.item_qty),
                            sale_flag = _rep.t_pc_branch_price.Where(b => b.item_no == info.i.item_no && b.branch_no == master.branch_no.Substring(0, 4)).Select(b => b.sale_flag).FirstOrDefault()
                        }).ToList();

                    //判断捆绑商品成分信息是否有错误
                    if (comItemsList != null && comItemsList.Count > 0)
                    {
                        for (int j = 0; j < comItemsList.Count; j++)
                        {
                            //先判断商品数量
                            if (comItemsList[j].item_qty==0)
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, comItemsList[j].combsplit.item_no);
                                return false;
                            }
                            //再判断商品状态
                            if (!comItemsList[j].combsplit.status.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, comItemsList[j].combsplit.item_no);
                                return false;
                            }
                            //再判断是否管理库存
                            if (!comItemsList[j].combsplit.item_stock.Equals("1"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, comItemsList[j].combsplit.item_no);
                                return false;
                            }
                            //是否为停购商品
                            string saleFlgType = "0";
                            // The prefix "0000" selects the item's own sale flag; for example,
                            // warehouse "000012" uses the item master flag, while "010012" uses
                            // the branch price flag, and a missing branch price row counts as "0".
                            if (master.branch_no.Substring(0, 4) == "0000")
                            { //总部的
                                saleFlgType = comItemsList[j].combsplit.sale_flag;
                            }
                            else
                            {
                                saleFlgType = comItemsList[j].sale_flag == null ? "0" : comItemsList[j].sale_flag;
                            }
                            // Flag "3" (stopped purchase) is tested before "2" (phased out); any
                            // other value passes.
                            if (saleFlgType.Equals("3"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, comItemsList[j].combsplit.item_no);
                                return false;
                            }
                            //是否为淘汰商品
                            if (saleFlgType.Equals("2"))
                            {
                                err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, comItemsList[j].combsplit.item_no);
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
        #endregion

        /// <summary>
        /// Internal projection of an item row, holding only the fields the item checks need.
        /// </summary>
        private class ItemInfo
        {
            public string ItemNo { get; set; }
            public string SaleFlag { get; set; }
            public string MainSupply { get; set; }
        }

        /// <summary>
        /// One component of a combined item, with its quantity from the component link and the sale
        /// flag from the branch price table.
        /// </summary>
        private class PODetailInfo
        {
            public t_bd_item_info combsplit;
            public string sale_flag;
            public decimal item_qty;
        }

    }
}
