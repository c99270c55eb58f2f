/*
 * Validates business sheets against the database before deletion and while checking submitted
 * detail rows, using the repository instance each validator creates in _rep. ValidateBeforeDelete
 * rejects empty sheet numbers, sheets no longer stored and approved sheets, and only then defers
 * to the base sheet validator. CheckDeletedDetails and CheckValidateItemNo compare submitted rows
 * with stored detail rows or branch item data. On a problem they fill the caller's message and,
 * when a FocusHelper is given, point it at the first offending item number. The batch-input and
 * stop hooks accept everything here, leaving subclasses to override them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Common;


namespace JalviNo.CalteNo.Domain.Core
{
    /// <summary>
    /// 商品业务验证器基类
    /// </summary>
    /// <typeparam name="TMaster">单据主表</typeparam>
    /// <typeparam name="TDetail">单据明细表</typeparam>
    public class BaseBusinessValidator<TMaster, TDetail> : BaseSheetValidator<TMaster, TDetail>, IBusinessValidator<TMaster, TDetail>
        where TMaster : BaseBusinessMaster
        where TDetail : BaseBusinessDetail
    {
        /// <summary>
        /// Siss仓储实例
        /// </summary>
        protected EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// Checks run in order and stop at the first failure, so err carries a single message, and
        /// the base checks run only after every business check here passes.
        /// </summary>
        public override bool ValidateBeforeDelete(string sheetNo, ref string err)
        {
            //业务验证
            if (string.IsNullOrEmpty(sheetNo))
            {
                err = "单据号为空！";
                return false;
            }

            // FirstOrDefault yields null when no row has this sheet number, and that is reported
            // as the sheet having been deleted.
            TMaster master = _rep.Query<TMaster, String>(e => e.sheet_no == sheetNo, e => e.sheet_no, true).FirstOrDefault();
            if (master == null)
            {
                err = "单据已被删除，请刷新！";
                return false;
            }

            // Only ApproveFlag.Approved ("1") blocks deletion; sheets flagged "0" or "2" continue
            // to the base check.
            if (master.approve_flag == ApproveFlag.Approved)
            {
                err = "单据已被审核，不允许删除该单据！";
                return false;                
            }
            return base.ValidateBeforeDelete(sheetNo, ref err);
        }

        /// <summary>
        /// 检查提交人否获得修改的明细是否已经被删除
        /// </summary>
        /// <param name="sheetNo">单据编号</param>
        /// <param name="details">提交的明细</param>
        /// <param name="deletdDetails">删除的明细</param>
        /// <param name="msg">消息</param>
        /// <param name="focus">焦点对象</param>
        /// <returns>false=存在删除的行</returns>
        protected virtual bool CheckDeletedDetails(string sheetNo, List<TDetail> details, out List<TDetail> deletdDetails, ref string msg, FocusHelper focus = null)
        {
            // The out list is always assigned, empty when nothing is missing, so callers can read
            // it after either result.
            deletdDetails = new List<TDetail>();
            var ids = details.Select(e => e.flow_id).ToList();

            // Fetches the stored rows whose flow_id appears among the submitted rows.
            var existDetails = _rep.Query<TDetail, decimal?>(e => ids.Contains(e.flow_id), e => e.row_id, true).ToList();
            // Submitted rows with no stored match count as deleted; for example, submitted flow
            // ids 1, 2, 3 against stored 1, 3 leave only row 2.
            var curDetails=details.Where(d => !existDetails.Any(e => e.flow_id == d.flow_id)).ToList();                       
            var noArr = curDetails.Select(e => e.item_no).ToArray();
            if (noArr.Length > 0)
            {
                // Every missing row's item number goes into the message, comma-joined, so an item
                // repeated across rows appears more than once.
                msg = string.Format("商品【{0}】数据已被删除，请刷新！", string.Join(",", noArr));
                deletdDetails.AddRange(curDetails);
                if (focus != null)
                {
                    // Only the first missing item is focused, even when several rows are missing.
                    focus.key = new Dictionary<string, string>() {
                        {"item_no", noArr[0]}
                    };

                    focus.field = "item_no";
                }
                return false;
            }
            return true;
        }

        #region 批量录入明细

        /// <summary>
        /// 商品信息
        /// </summary>
        private class ItemInfo
        { //t_bd_item_info
            /// <summary>
            /// 商品号
            /// </summary>
            public string ItemNo { get; set; }
            
            /// <summary>
            /// 销售标志
            /// </summary> 
            public string SaleFlag { get; set; }

            /// <summary>
            /// 主供应商
            /// </summary>
            public string MainSupply { get; set; }
        }

        /// <summary>
        /// 批量录入明细之前的业务验证 
        /// </summary>
        /// <param name="param">参数</param>
        /// <param name="err">错误信息</param>
        /// <returns>true=通过 false=拒绝</returns>
        public virtual bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            // Accepts every batch input; subclasses override to add rules.
            return true;
        }

        /// <summary>
        /// 单据终止之前的业务验证
        /// </summary>
        /// <param name="master">单据主表</param>
        /// <param name="details">单据明细</param>
        /// <param name="err">错误信息</param>
        /// <returns>true=通过 false=拒绝</returns>
        public virtual bool ValidateBeforeStop(TMaster master, IList<TDetail> details, ref string err)
        {
            // Accepts every stop request; subclasses override to add rules.
            return true;
        }

        /// <summary>
        /// 获取指定的商品信息
        /// </summary>
        /// <param name="itemNos">商品编号列表</param>
        /// <returns>商品信息列表</returns>
        private List<ItemInfo> GetItemInfo(List<string> itemNos)
        {
            var list = new List<ItemInfo>();
            // The query runs on ToList below, returning at most one ItemInfo per matching
            // t_bd_item_info row.
            var query = _rep.t_bd_item_info.Where(info => itemNos.Contains(info.item_no))
                .Select(info => new ItemInfo { ItemNo = info.item_no, SaleFlag = info.sale_flag,MainSupply=info.main_supcust });

            list = query.ToList();
            return list;
        }

        #endregion 批量录入明细

        /// <summary>
        /// 检查商品是否已经被淘汰
        /// </summary>
        /// <param name="branchNo">门店编号</param>
        /// <param name="details">商品列表</param>
        /// <param name="err">异常信息</param>
        /// <param name="focus">定位信息</param>
        /// <returns>true=存在被淘汰的商品</returns>
        public bool CheckValidateItemNo(string branchNo, IList<TDetail> details, ref string err, FocusHelper focus = null)
        {
            // Unlike the other checks, true here means a blocked item was found and err was set;
            // false means all items pass and err is left untouched.
            var itemNoList = details.Select(c => c.item_no).ToList();
            //业务验证
            var infoList = this.GetItemInfo(itemNoList, branchNo);

            // Only branch price rows with sale_flag "2" are collected; items with no row for this
            // branch are absent from infoList and therefore pass.
            var itemDel = infoList.Where(i => i.SaleFlag == "2").Select(e => e.ItemNo).ToList();
            var delCount = itemDel.Count;
            if (delCount == 0)
            {
                return false;
            }

            var itemStr = string.Join(",", itemDel.ToArray());
            err = string.Format("商品【{0}】已淘汰,禁止发生业务！", itemStr);

            if (focus != null)
            {
                // Focus goes to the first blocked item in query order.
                focus.key = new Dictionary<string, string>() {
                        {"item_no", itemDel[0]}
                    };
                focus.field = "item_no";
            }

            return true;
        }

        /// <summary>
        /// 获取指定门店的商品信息
        /// </summary>
        /// <param name="itemNos">商品编号列表</param>
        /// <param name="branchNo">门店编号</param>
        /// <returns>商品信息列表</returns>
        private List<ItemInfo> GetItemInfo(List<string> itemNos, string branchNo)
        {
            // Only rows for the given branch count, and MainSupply stays null in this projection.
            var query = _rep.t_pc_branch_price.Where(info => info.branch_no == branchNo && itemNos.Contains(info.item_no))
                .Select(info => new ItemInfo { ItemNo = info.item_no, SaleFlag = info.sale_flag });

            return query.ToList();
        }
    }
}
