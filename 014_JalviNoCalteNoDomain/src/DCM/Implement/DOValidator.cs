/*
 * Validates direct transfer-out sheets, a t_im_sheet_master header with t_im_sheet_detail rows,
 * before a new save, an update save and approval. Each entry point runs a fixed chain of checks,
 * stops at the first one that fails, leaves that check's message in err and returns false; only
 * when every check passes does it defer to the base validator. ValidateMaster chooses between a
 * warehouse-level and a store-level branch check according to a setting. The other checks query
 * the repository directly for delivery limits, stock floors, cost prices, credit, voucher
 * references and termination. All checks share the settings service _doSetSrv and the repository
 * _rep, and several take the first four characters of a branch code as its store.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Infrastructure.Repositories;
using static JalviNo.CalteNo.PublicComponent.GlobalContext;
using System.Data.SqlClient;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
	public partial class DOValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, DCM.Contract.IDOValidator
	{
		/// <summary>
		/// 操作接口类
		/// </summary>
		private ISupplyService _supSrv = new SupplyService();
		/// <summary>
		/// Used only by CheckOrderMan to look up the shipper and see whether that operator is
		/// blocked.
		/// </summary>
		private IOperService _operSrv = new OperService();

		/// <summary>
		/// Supplies the average cost per item that ValidateDetail compares against unit prices.
		/// </summary>
		private IPriceService priceSrv = new PriceService();

		/// <summary>
		/// Resolves and classifies branches for CheckWareHouse and CheckStock: GetBranch for the
		/// out warehouse, and GetOnlyBranch with 6 for warehouse codes or 4 for four-character
		/// store codes.
		/// </summary>
		IBranchService _branchSrv = new BranchService();
		/// <summary>
		/// Read only by ValidateForCombineSta, for the UseMainSupply switch.
		/// </summary>
		private IPOSetting _poSetSrv = new POSetting();
		/// <summary>
		/// Source of every switch and threshold that turns checks on or off, such as the
		/// stock-floor mode, the cost multiplier and the single-reference rules.
		/// </summary>
		private Domain.DCM.Contract.IDOSetting _doSetSrv = new DOSetting();
		/// <summary>
		/// Direct table and SQL access for the checks; each validator instance builds its own
		/// repository and services.
		/// </summary>
		private EvmetorRepository _rep = new EvmetorRepository();

		/// <summary>
		/// 新增保存前验证
		/// </summary>
		/// <param name="master"></param>
		/// <param name="details"></param>
		/// <param name="err"></param>
		/// <param name="focus"></param>
		/// <returns></returns>
		public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
		{
			// Delegates to the overload that takes a DetailErrors; because the instance is created
			// here, anything written to it is not passed back to the caller.
			return ValidateBeforeNewSave(master, details, ref err, focus, new DetailErrors());
		}

		/// <summary>
		/// 修改保存前验证
		/// </summary>
		/// <param name="master"></param>
		/// <param name="details"></param>
		/// <param name="addedDetails"></param>
		/// <param name="updatedDetails"></param>
		/// <param name="deletedDetails"></param>
		/// <param name="err"></param>
		/// <param name="focus"></param>
		/// <returns></returns>
		public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
		{
			// Same delegation as the new-save shortcut; detail errors collected during the check
			// are dropped.
			return ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus, new DetailErrors());
		}

		/// <summary>
		/// 审核前验证
		/// </summary>
		/// <param name="master"></param>
		/// <param name="details"></param>
		/// <param name="err"></param>
		/// <returns></returns>
		public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
		{
			// Same delegation; the approval chain runs with a throwaway DetailErrors.
			return ValidateBeforeApprove(master, details, ref err, focus, new DetailErrors());
		}
		//出现这个前说明，主表数据前端校验已经验证完成，这里提供接口来传递某些参数，看是否通过
		/// <summary>
		/// 新增保存前验证
		/// </summary>
		/// <param name="master"></param>
		/// <param name="details"></param>
		/// <param name="err"></param>
		/// <param name="focus"></param>
		/// <returns></returns>
		public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
		{
			// Branch, warehouse and shipper rules come first, so no item-level query runs for a
			// sheet whose branches are invalid.
			if (!ValidateMaster(master, ref err))
			{
				return false;
			}

			//凭证单号验证
			if (!CheckVoucherSheet(master, false, ref err))
			{
				// With isApprove false, the approved-sheet lookups inside CheckVoucherSheet match
				// nothing, so at save time only the other-sheet reference check, the deleted or
				// terminated source checks and the MD check can fail.
				return false;
			}

			// The sense is inverted here: IsHaveInvalidItemNo returns true when it finds an
			// eliminated item, and that true stops the save.
			if (IsHaveInvalidItemNo(master, details, ref err))
			{
				return false;
			}

			// The first four characters of the receiving code select which store's delivery limits
			// apply, so warehouse-mode and store-mode sheets are both judged against the receiving
			// store.
			if (!ValidateItemDcmSet(details, master.d_branch_no.Substring(0, 4), ref err))
			{
				return false;
			}

			// The first argument is true on both save paths and false on the approval path.
			if (!ValidateWhenStockZero(true, master, details, ref err, detailErrors))
			{
				return false;
			}
			
			// The base validator runs last and only after every transfer-specific rule has passed;
			// its result is returned unchanged.
			var rr= base.ValidateBeforeNewSave(master, details, ref err, focus);
			return rr;
		}

		/// <summary>
		/// 修改保存前验证
		/// </summary>
		/// <param name="master"></param>
		/// <param name="details"></param>
		/// <param name="addedDetails"></param>
		/// <param name="updatedDetails"></param>
		/// <param name="deletedDetails"></param>
		/// <param name="err"></param>
		/// <param name="focus"></param>
		/// <returns></returns>
		public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus, DetailErrors detailErrors)
		{
			if (!ValidateMaster(master, ref err))
			{
				return false;
			}

			//凭证单号验证
			if (!CheckVoucherSheet(master, false, ref err))
			{
				return false;
			}
			if (IsHaveInvalidItemNo(master, details, ref err))
			{
				return false;
			}

			if (!ValidateItemDcmSet(details, master.d_branch_no.Substring(0, 4), ref err))
			{
				return false;
			}
			if (!ValidateWhenStockZero(true, master, details, ref err, detailErrors))
			{
				return false;
			}
			
			// Base update validation receives the added, updated and deleted detail lists; the
			// checks above only look at the full details list.
			var rr= base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);

			return rr;
		}

		/// <summary>
		/// 审核前验证
		/// </summary>
		/// <param name="master"></param>
		/// <param name="details"></param>
		/// <param name="err"></param>
		/// <returns></returns>
		public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
		{
			// Approval repeats the master checks because branch state or settings may have changed
			// since the sheet was saved.
			if (!ValidateMaster(master, ref err))
			{
				return false;
			}

			// The below-cost price check runs only when the price-below-cost warning setting is
			// on, and only at approval.
			if (_doSetSrv.PriceOutCostPriceWarn())
			{
				if (!ValidateDetail(details, master, ref err))
				{
					return false;
				}
			}
			if (!ValidateItemDcmSet(details, master.d_branch_no.Substring(0, 4), ref err))
			{
				return false;
			}
			//凭证单号验证
			if (!CheckVoucherSheet(master, true, ref err))
			{
				return false;
			}
			//验证调出调入商品关系
			if (!ValidateStockTarget(details, master.branch_no, ref err))
			{
				return false;
			}

			if (!ValidateWhenStockZero(false, master, details, ref err, detailErrors))
			{
				return false;
			}
			//验证6-8的信用额度
			if (!ValidateTrade8Credit(master, details, ref err))
			{
				return false;
			}
			//验证单据是否被终止
			if (!ValidateStop(master, ref err))
			{
				return false;
			}
			
			// Only reached when every transfer-specific check above returned true.
			var rr= base.ValidateBeforeApprove(master, details, ref err, focus);
			
			return rr;
		}

		/// <summary>
		/// 验证是否可以被终止
		/// </summary>
		/// <param name="master"></param>
		/// <param name="err"></param>
		/// <returns></returns>
		private bool ValidateStop(t_im_sheet_master master, ref string err)
		{
			//已发货单据 状态为3时可以终止 其余状态终止后提示无法终止
			//DCM.03.09.3【直调单】刚调出保存单据，接着终止单据，终止成功；然后通过“引用要货单”功能引用该单据，大概率引用可以生成，然后审核，发现审核失败，提示数据已终止，按道理终止单据不允许被引用，应销售不允许。
			//所以终止字段backup2 更改为终止标识，提示后前端清空该按钮的值，走审核流程即可
			string ordstr = _rep.t_im_sheet_master.Where(i => i.sheet_no == master.sheet_no).Select(i => i.order_status).FirstOrDefault();
			// Reads order_status from the saved row, not from the master passed in, so an unsaved
			// sheet (no row) yields null and passes; only the value "5" blocks.
			if (ordstr != null && "5".Equals(ordstr))
			{
				err = "单据已被终止，不允许保存或审核！";
				return false;
			}
			return true;
		}
		/// <summary>
		/// 验证商品对应分店的配送设置
		/// </summary>
		/// <param name="details"></param>
		/// <param name="branchNo"></param>
		/// <param name="err"></param>
		/// <returns></returns>
		public bool ValidateItemDcmSet(IList<t_im_sheet_detail> details, string branchNo, ref string err)
		{
			// err is cleared on entry, so any earlier message from the caller is lost even when
			// this check passes.
			bool reVal = true;
			err = "";

			//商品名称集合
			StringBuilder sbErr = new StringBuilder();

			//分店商品配送设置
			List<t_pc_branch_price_extend> plst = _rep.t_pc_branch_price_extend
					  .Where(t => t.branch_no == branchNo || t.branch_no == "ALL")   //limit点击重新装载后会导致最大最小单位配置的值两个单位同时出现
					  .ToList();
			// One query loads the branch's own rows together with the "ALL" rows, and each item is
			// then resolved in memory. No rows at all means no limits, and the check passes.
			if (plst != null && plst.Count > 0)
			{
				foreach (var tmp in details)
				{
					// A row for this exact branch takes priority; the "ALL" row below is the
					// fallback.
					var cp = plst
									.Where(t => t.item_no == tmp.item_no && t.branch_no == branchNo)
									.FirstOrDefault();
					var pl = plst
						.Where(t => t.item_no == tmp.item_no && t.branch_no == "ALL")
						.FirstOrDefault();

					// Max and min fall back independently. Example: the branch row has max 100 and
					// no min, the ALL row has min 10, so the limits become max 100 and min 10.
					decimal? max_vol = null;
					if (cp != null && cp.dm_max_vol != null)
					{
						max_vol = cp.dm_max_vol;
					}
					else if (pl != null && pl.dm_max_vol != null)
					{
						max_vol = pl.dm_max_vol;
					}

					decimal? min_vol = null;
					if (cp != null && cp.dm_min_vol != null)
					{
						min_vol = cp.dm_min_vol;
					}
					else if (pl != null && pl.dm_min_vol != null)
					{
						min_vol = pl.dm_min_vol;
					}

					// Quantity counted against the limits is real_qty plus send_qty, with nulls
					// read as 0. Example: real 8 plus send 2 gives 10, which fails a min of 12.
					decimal this_vol = (tmp.real_qty != null ? tmp.real_qty.Value : 0) + (tmp.send_qty != null ? tmp.send_qty.Value : 0);

					// A null bound is skipped, so an item with no configured max is never too
					// large.
					if (max_vol != null && this_vol > max_vol.Value)
					{
						sbErr.AppendFormat("[{0},]", tmp.item_no);
						reVal = false;
					}

					// An item breaking both bounds (only possible when min is above max) is listed
					// twice; every failing item is collected before returning.
					if (min_vol != null && this_vol < min_vol.Value)
					{
						sbErr.AppendFormat("[{0},]", tmp.item_no);
						reVal = false;
					}
				}
			}

			if (!reVal)
			{
				// The message lists the item numbers in the "[item,]" form built above, one entry
				// per breach.
				err = string.Format("商品{0}数量不满足分店商品配送设置中最大配送量或最小配送量", sbErr.ToString());
			}

			return reVal;
		}

		/// <summary>
		/// 验证商品群内
		/// </summary>
		/// <param name="details"></param>
		/// <param name="branchNo"></param>
		/// <param name="err"></param>
		/// <returns></returns>
		public bool ValidateStockTarget(IList<t_im_sheet_detail> details, string branchNo, ref string err)
		{
			// Stays true unless the floor check finds a shortfall and the mode is stricter than 1.
			var reVal = true;//成功返回true

			/*直调出库设置pm07.5.21
			3 直调出库单时将按调出机构检查【商品群库存下限】，控制 是否允许调出、提醒 或不控制
			0：不控制
			1：略提示
			2：较严提示
			3：非常严格提示
			*/
			var stockageBoundOut = _doSetSrv.StockageBoundOut();

			//验证调出需要验证分店的库存限制值
			if (stockageBoundOut > 0)
			{
				// Only runs when the stock-floor mode is above 0; mode 0 skips the whole check.
				StringBuilder sbErr = new StringBuilder();
				//列出商品列表
				var itemNos = details.Select(c => c.item_no);
				//库存下限商品
				var items = from d in _rep.t_im_stock_target
							where (itemNos.Contains(d.item_no) && d.branch_no == branchNo)
							select new { item_no = d.item_no, min_qty = d.min_qty };

				// Items without a floor row for this branch are never checked; if none have one,
				// the check passes at once.
				var lst = items.ToList();
				if (lst == null || lst.Count == 0)
				{
					return true;
				}

				//分店库存
				var bstock = from d in _rep.t_im_branch_stock
							 where (d.branch_no == branchNo && itemNos.Contains(d.item_no))
							 select new
							 {
								 item_no = d.item_no,
								 stock_qty = d.stock_qty
							 };

				// Stock rows are loaded once and matched to items in memory.
				var stockLst = bstock.ToList();
				//是否验证成功
				var isVal = true;
				// Every item with a floor row is checked. An item with no stock row counts as zero
				// stock.
				foreach (var i in lst)
				{
					//在单据的和
					var didQty = details.Where(c => c.item_no == i.item_no).Sum(c => c.real_qty + (c.send_qty == null ? 0 : c.send_qty));

					var tmp = stockLst.FirstOrDefault(c => c.item_no == i.item_no);
					var a = tmp == null || tmp.stock_qty == null ? 0 : tmp.stock_qty;
					// Sum over nullable decimals skips null terms, so a detail whose real_qty is
					// null contributes nothing, even its send_qty.
					var a1 = didQty == null ? 0 : didQty;
					var a2 = i.min_qty == null ? 0 : i.min_qty;

					// Remaining stock after this sheet, compared with the floor. Example: stock
					// 50, sheet quantity 30 plus 5 gives 15 left, which is below a floor of 20, so
					// the item is listed.
					var l = a - a1;
					var l1 = a2;

					bool isSmall = l < l1;

					if (isSmall)
					{
						sbErr.AppendFormat("商品[{0}]", i.item_no); sbErr.Append("，"); isVal = false;
					}
				}

				if (!isVal)
				{
					//显示提示的方式
					err = string.Format("{0}超出库存下限控制，请处理！", sbErr.ToString().TrimEnd('，'));
					// Mode 1 only warns: it returns true while leaving the message in err. Modes 2
					// and 3 block the save or approval.
					return stockageBoundOut == 1 ? true : false;
				}
			}
			return reVal;
		}

		/// <summary>
		/// 主表验证
		/// </summary>
		/// <param name="model"></param>
		/// <param name="msg"></param>
		/// <returns></returns>
		public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
		{
			// Unlike the entry points, this collects the messages from both the branch check and
			// the shipper check, one per line, before failing.
			StringBuilder sb = new StringBuilder();
			string message = "";

			//验证是否选择仓库进出
			bool needGoodOpenBranch = _doSetSrv.NeedGoodOpenBranch();
			// When the setting is on, d_branch_no is a receiving warehouse code and CheckWareHouse
			// applies; otherwise it is a store code of at most four characters and CheckStock
			// applies.
			if (needGoodOpenBranch)
			{
				if (!CheckWareHouse(model, ref message))
				{
					sb.AppendLine(message);
				}
			}
			else
			{
				if (!CheckStock(model, ref message))
				{
					sb.AppendLine(message);
				}
			}

			// A blank shipper is allowed; only a named shipper that is unknown or blocked adds a
			// message.
			if (!CheckOrderMan(model.order_man, ref message))//销售单中有操作员
			{
				sb.AppendLine(message);
			}


			if (sb.Length > 0)
			{
				msg = sb.ToString();
				return false;
			}

			return true;
		}

		/// <param name="details"></param>
		/// <param name="msg"></param>
		/// <returns></returns>
		private bool ValidateDetail(IList<t_im_sheet_detail> details, t_im_sheet_master model, ref string msg)
		{
			// Collects every item priced below the threshold, so the message names all of them
			// rather than only the first.
			var lst = new List<string>();
			// N in the rule price < average cost × N, taken from the settings service.
			var cost = _doSetSrv.PriceOutCostPriceCount();
			if (details != null && 0 < details.Count && model != null)
			{
				// Average costs are fetched once, for the out branch, for every item on the sheet.
				var priceLst = priceSrv.GetAvgCost(details.Select(p => p.item_no).ToList(), model.branch_no);
				foreach (var item in details)
				{
					if (priceLst.Any(p => p.item_no == item.item_no))
					{
						var exProce = priceLst.FirstOrDefault(p => p.item_no == item.item_no);
						// Example: average cost 10 and multiplier 1.2 give a threshold of 12, so a
						// unit price of 11.5 is listed. Items with no cost row are never flagged.
						if (item.valid_price.Value < exProce.price * cost)
						{
							lst.Add(item.item_no);
						}
					}
				}
			}

			if (lst != null && 0 < lst.Count)
			{
				// Items are joined as [a][b], and the multiplier is echoed; the next line points
				// the user to the setting that enables this warning.
				msg = string.Format("商品{0}单价低于成本价{1}倍", "[" + string.Join("][", lst) + "]", cost.ToString());
				msg = msg + ",设置开关位于[配送]-[配送设置]-[直调出库单单价低于成本价N倍时提示]";
				return false;
			}

			return true;
		}

		/// <summary>
		/// 直调出库点击选项卡引用明细前的检查
		/// </summary>
		/// <param name="param">执行存储过程的参数</param>
		/// <param name="err">返回的错误信息</param>
		/// <returns></returns>
		public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
		{

			string dBranchNo = (dynamic)(param.ContainsKey("dBranchNo") ? param["dBranchNo"] : "");
			string branchNo = (dynamic)(param.ContainsKey("branchNo") ? param["branchNo"] : "");

			// The result is decided by the base check alone; the two branch values read above do
			// not affect it.
			if (!base.ValidateBeforeBatchInputDetails(param, ref err))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 验证加盟店配送信用额度
		/// </summary>
		/// <param name="mst"></param>
		/// <param name="msg"></param>
		/// <returns></returns>
		public bool ValidateTrade8Credit(t_im_sheet_master mst, IList<t_im_sheet_detail> details, ref string msg)
		{
			// sheetAmt is the sum of detail sub_amt; nullable terms that are null are skipped.
			var amount = details.Sum(t => t.sub_amt);
			//amount = 金额
			var sheetAmt = amount == null ? 0 : amount.Value;
			// The receiving store is the first four characters of the receiving code, and its
			// credit limit is read only when its trade type is 8 or 1.
			var branchNo = mst.d_branch_no.Substring(0, 4);

			//验证收货门店的额度要大于当前总金额
			//目的门店的信用额度
			var dCredit = _rep.t_bd_branch_info
				.Where(b => (b.trade_type == "8" || b.trade_type == "1") && b.branch_no == branchNo)
				.Select(b => b.pi_limited)
				.FirstOrDefault();

			var dTradeType = _rep.t_bd_branch_info
				.Where(b => b.branch_no == branchNo)
				.Select(b => b.trade_type)
				.FirstOrDefault();

			var sTradeType = _rep.t_bd_branch_info
				.Where(b => b.branch_no == mst.branch_no.Substring(0, 4))
				.Select(b => b.trade_type)
				.FirstOrDefault();


			// The credit check applies only to two pairings: out store type 0 or 2 sending to type
			// 1 or 8, and out store type 1 or 3 sending to type 8. Every other pairing passes
			// here.
			if (!(((sTradeType == "0" || sTradeType == "2") && (dTradeType == "1" || dTradeType == "8")) ||
				((sTradeType == "1" || sTradeType == "3") && dTradeType == "8")))
			{
				return true;
			}


			var zpDzList = new List<ZPDetailDTO>();
			// A missing credit value or a limit of 0 means no limit is enforced, and the method
			// returns true.
			if (dCredit != null && dCredit.Value != null)
			{
				if (dCredit.Value != 0)
				{
					//信用额度不为0则需进行信用额度比对
					var outBranch = _rep.t_bd_branch_info.Where(t => t.branch_no == mst.branch_no.Substring(0, 4)).FirstOrDefault();
					// The out store's own row is needed below to decide where outstanding amounts
					// are read from.
					if (outBranch == null)
					{
						msg = "调出机构异常！";
						return false;
					}
					bool isUsedHead = false;
					// The join_head_alloc system value "1" switches outstanding amounts to the
					// stored procedure path when the out store is trade type 1.
					t_sys_system mdsys = _rep.t_sys_system.Where(t => t.sys_var_id == "join_head_alloc").FirstOrDefault();
					if (mdsys != null)
					{
						isUsedHead = mdsys.sys_var_value == "1";//统一配送或统一采购时设置为1
					}
					//加盟店统一配送需求，对账加数据根据设置启用或停用
					if (isUsedHead && outBranch.trade_type == "1")
					{
						//统一采购

						string cmdText = "exec get_jms_flow @supcust_no, @d_supcust_no ";
						// The procedure receives the out store code and the receiving store code,
						// both trimmed, and its result columns are mapped by name onto
						// ZPDetailDTO.
						SqlParameter[] sqlParamters = {
                    new SqlParameter("@supcust_no", SqlDbType.VarChar, 20),
                    new SqlParameter("@d_supcust_no", SqlDbType.VarChar, 20)
               };

						sqlParamters[0].Value = mst.branch_no.Substring(0, 4).Trim();//总部编号
						sqlParamters[1].Value = branchNo.Trim();//门店编号

						zpDzList = _rep.Database.SqlQuery<ZPDetailDTO>(cmdText, sqlParamters).ToList();
					}
					else
					{
						// Otherwise outstanding amounts come from internal flow rows for the
						// receiving store that are not fully settled. Example: should 100, already
						// 60, discount 10 gives not_amt 30. This reads the base class's
						// repository.
						zpDzList = base._rep.t_fm_internal_flow
						 //应收金额与应收折让金额设置为零
						.Where(f => f.supcust_no == branchNo && (f.should_amt ?? 0) != (f.already_amt ?? 0) + (f.discount_amt ?? 0))
						.Select(f => new ZPDetailDTO()
						{
							should_amt = f.should_amt ?? 0,
							already_amt = (f.already_amt ?? 0) + (f.discount_amt ?? 0),
							not_amt = (f.should_amt ?? 0) - (f.already_amt ?? 0) - (f.discount_amt ?? 0)
						}).ToList();
					}
					if (zpDzList != null && zpDzList.Count > 0)
					{
						// Outstanding balance is the sum of not_amt over all unsettled rows.
						var zpDzAmt = zpDzList.Sum(t => t.not_amt);
						// Example: limit 1000, this sheet 400, outstanding 700 gives 1100 > 1000,
						// so approval fails. Amounts are shown with two decimals.
						if (dCredit.Value < sheetAmt + zpDzAmt)
						{
							msg = string.Format("门店{3}配送信用额度不足，不能审核，门店信用总额度：{1}，当前订单总额：{0}，门店待结算金额：{2}",
								sheetAmt.ToString("f2"), dCredit.Value.ToString("f2"), zpDzAmt.ToString("f2"), branchNo);
							return false;
						}
					}
					else
					{
						// With no unsettled rows, only this sheet's amount is compared with the
						// limit.
						if (dCredit.Value < sheetAmt)
						{
							msg = string.Format("门店{2}配送信用额度不足，不能审核，门店信用总额度：{1}，当前订单总额：{0}", sheetAmt.ToString("f2"), dCredit.Value.ToString("f2"), branchNo);
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// 明细中如果有捆绑商品则需要验证成分商品
		/// </summary>
		/// <param name="master"></param>
		/// <param name="details"></param>
		/// <param name="err"></param>
		/// <returns></returns>
		private bool ValidateForCombineSta(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
		{
			// Only items flagged combine_sta "1" are treated as bundles; every other item is
			// ignored by this check.
			var itemNos = details.Select(c => c.item_no).ToList();

			var comItems = _rep.t_bd_item_info.Where(r => itemNos.Contains(r.item_no)).Where(i => i.combine_sta == "1").Select(i => new { item_no = i.item_no }).ToList();
			if (comItems != null && comItems.Count() > 0)
			{
				//是否使用主供应商来标识进销属性及供应商
				var useMainSupply = _poSetSrv.UseMainSupply();
				//查商品表，得到成分商品的采购属性，停购属性，淘汰属性，主供应商
				foreach (var item in comItems)
				{
					// Per bundle, loads each component's item record, its sale_flag for the out
					// store from branch pricing, and its quantity with null read as 0.
					var comItemsList = _rep.t_bd_item_combsplit.Join(_rep.t_bd_item_info, c => c.item_no, i => i.item_no, (c, i) => new { c, i }).Where(i => i.c.comb_item_no == item.item_no).Select(i => new PODetailInfo
					{
						combsplit = i.i,
						sale_flag = _rep.t_pc_branch_price.Where(b => b.item_no == i.i.item_no && b.branch_no == master.branch_no.Substring(0, 4)).Select(b => b.sale_flag).FirstOrDefault(),
						item_qty = (decimal)(i.c.item_qty == null ? 0 : i.c.item_qty)
					}).ToList();
					if (comItemsList != null && comItemsList.Count > 0)
					{
						for (int j = 0; j < comItemsList.Count; j++)
						{
							// Components are checked in order and the first failure ends the whole
							// check with a message naming the bundle and the component.
							if (comItemsList[j].item_qty == 0)
							{
								err = string.Format("捆绑商品[{0}]的成分商品[{1}]数量不能为0!", item.item_no, comItemsList[j].combsplit.item_no);
								return false;
							}
							//成分商品不采购则给出提示
							if (!comItemsList[j].combsplit.status.Equals("1"))
							{
								err = string.Format("捆绑商品[{0}]的成分商品[{1}]不允许采购!", item.item_no, comItemsList[j].combsplit.item_no);
								return false;
							}
							//成分商品不控制库存则给出提示
							if (!comItemsList[j].combsplit.item_stock.Equals("1"))
							{
								err = string.Format("捆绑商品[{0}]的成分商品[{1}]不管理库存!", item.item_no, comItemsList[j].combsplit.item_no);
								return false;
							}
							//是否启用了主供应商 如果启用了主供应商的话需要 检验主供应商是否一致
							if (useMainSupply && !comItemsList[j].combsplit.main_supcust.Equals(master.supcust_no.Trim()))
							{
								err = string.Format("捆绑商品[{0}]的成分商品[{1}]的主供应商与选择的供应商不一致!", item.item_no, comItemsList[j].combsplit.item_no);
								return false;
							}
							//配送【补发汇总单】有门店商品单独设置为停购，门店用户补发汇总单时，勾选了补发的商品，汇总单中未增加该商品
							//配送【补发汇总单】有门店商品单独设置为停购，门店用户出库单中没有停购商品,补发汇总单中可以看到
							var itemSaleFlag = "0";
							// For the head office store "0000" the item-level sale_flag is used;
							// any other store uses its branch price flag, with a missing row read
							// as "0".
							if (master.branch_no.Substring(0, 4) == "0000")
							{
								itemSaleFlag = comItemsList[j].combsplit.sale_flag;
							}
							else
							{
								itemSaleFlag = comItemsList[j].sale_flag == null ? "0" : comItemsList[j].sale_flag;
							}

							// Flag "3" and flag "2" block with different messages; other flags
							// pass.
							if (itemSaleFlag.Equals("3"))
							{
								err = string.Format("捆绑商品[{0}]的成分商品[{1}]是停购商品!", item.item_no, comItemsList[j].combsplit.item_no);
								return false;
							}
							if (itemSaleFlag.Equals("2"))
							{
								err = string.Format("捆绑商品[{0}]的成分商品[{1}]是淘汰商品!", item.item_no, comItemsList[j].combsplit.item_no);
								return false;
							}
						}
					}
					else
					{
						// A bundle with no component rows is rejected outright.
						err = string.Format("商品[{0}]是捆绑商品,需要定义成分商品!", item.item_no);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// 单据保存是验证库存是否够
		/// </summary>
		/// <param name="master"></param>
		/// <param name="details"></param>
		/// <returns></returns>
		public bool ValidatePreStockZero(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err)
		{
			// Runs only when the setting returns "1"; any other value returns true without
			// querying.
			var promptPreStockZero = _doSetSrv.PromptPreStockZero();
			var res = false;
			var sb = new StringBuilder();
			if (promptPreStockZero == "1")
			{
				// For each item stocked at the branch, the first part sums real plus send quantity
				// per unapproved DO sheet, and the second sums real quantity per unapproved SO
				// sheet in the wm tables, both restricted to the same branch.
				string cmdText = @"select * from (
 SELECT s.stock_qty,s.item_no,m.sheet_no, 
SUM(ISNULL(d.real_qty,0)+ISNULL(d.send_qty,0)) AS out_qty
FROM dbo.t_im_branch_stock s 
left JOIN dbo.t_im_sheet_detail d ON d.item_no = s.item_no
left JOIN dbo.t_im_sheet_master m ON m.sheet_no = d.sheet_no AND m.trans_no = 'DO' AND m.approve_flag != 1 AND s.branch_no = m.branch_no 
WHERE s.branch_no = @branch_no
GROUP BY s.stock_qty, s.item_no, m.sheet_no 
union all (
 SELECT s.stock_qty,s.item_no,m.sheet_no, 
SUM(ISNULL(d.real_qty,0)) AS out_qty
FROM dbo.t_im_branch_stock s 
left JOIN dbo.t_wm_sheet_detail d ON d.item_no = s.item_no
left JOIN dbo.t_wm_sheet_master m ON m.sheet_no = d.sheet_no AND m.trans_no = 'SO' AND m.approve_flag != 1 AND s.branch_no = m.branch_no 
WHERE s.branch_no = @branch_no
GROUP BY s.stock_qty, s.item_no, m.sheet_no 
)) t";
				// The results are mapped onto ItemQtyModel by column name; real_qty is not
				// selected and stays null.
				var stockCheckLst = _rep.Database.SqlQuery<ItemQtyModel>(cmdText, new SqlParameter("@branch_no", master.branch_no)).ToList();

				foreach (var t in details)
				{
					// Quantity already committed by other pending sheets: rows without a sheet
					// number and rows of this sheet are excluded.
					var useOut = stockCheckLst.Where(t1 => t1.item_no == t.item_no && !string.IsNullOrEmpty(t1.sheet_no) && t1.sheet_no.Trim() != t.sheet_no).Sum(t1 => t1.out_qty);
					var item = stockCheckLst.FirstOrDefault(t1 => t1.item_no == t.item_no);
					// An item with no stock row gets an empty model, so its stock counts as 0.
					item = item != null ? item : new ItemQtyModel();
					var useQty = t.real_qty + (t.send_qty == null ? 0 : t.send_qty);
					// Example: stock 100, other pending 70, this sheet 40 gives 110 > 100, so the
					// item is reported with 30 left. A null real_qty makes the sum null and the
					// comparison false.
					if (useQty + useOut > item.stock_qty)
					{
						sb.AppendFormat("商品[{0}]库存不足，仅剩{1:f2}！{2}", t.item_no, item.stock_qty - useOut, Environment.NewLine);
						res = true;
					}
				}
			}

			if (res)
			{
				err = sb.ToString();
				return false;
			}
			return true;
		}

		//验证单据上的商品在调除机构是否进行区域设置
		private IQueryable<t_im_stock_target> GetItemsStockTarget(List<string> itemNos, string branchNo)
		{
			// Returns an unexecuted query; nothing is read until the caller enumerates it.
			var stockTarget = from p in _rep.t_im_stock_target
							  where itemNos.Contains(p.item_no) && p.branch_no == branchNo
							  select p;
			return stockTarget;

		}

		#region 检查页面区域

		/// <summary>
		/// Holds one bundle component row for ValidateForCombineSta: the item record, its branch
		/// sale_flag and its quantity per bundle.
		/// </summary>
		private class PODetailInfo
		{
			public t_bd_item_info combsplit;
			public string sale_flag;
			public decimal item_qty;
		}

		/// <summary>
		/// Row shape for the pending-quantity SQL in ValidatePreStockZero, filled by column name.
		/// </summary>
		private class ItemQtyModel
		{
			public string sheet_no { get; set; }
			public string item_no { get; set; }
			public decimal? real_qty { get; set; }
			public decimal out_qty { get; set; }
			public decimal stock_qty { get; set; }
		}

		/// <summary>
		/// 检查调出机构类型
		/// </summary>
		/// <param name="master"></param>
		/// <param name="msg"></param>
		/// <returns></returns>
		private bool CheckWareHouse(t_im_sheet_master master, ref string msg)
		{
			// Warehouse-level variant: both codes are warehouses, and their first four characters
			// give the stores used by the trade-type rules.
			var branchNo = master.branch_no;//调出仓库
			var dbranchNo = master.d_branch_no;//收货仓库

			//验证调出仓库编号
			if (string.IsNullOrWhiteSpace(branchNo))
			{
				msg = "调出仓库编号为空!";
				return false;
			}

            //验证收货仓库编号
            if (string.IsNullOrWhiteSpace(dbranchNo))
            {
                msg = "收货仓库编号为空!";
                return false;
            }

            //验证 调出机构与收货机构是不能一样
            if (dbranchNo.Trim() == branchNo.Trim())
            {
                // Compares the full trimmed codes; the next rule also compares the receiving code
                // with the out warehouse's store prefix.
                msg = "调出仓库和收货仓库不能相同!";
                return false;
            }

            //验证 调出机构所在分店与收货机构所在分店是不能一样
            if (branchNo.Trim() != null && dbranchNo.Trim() == branchNo.Trim().Substring(0, 4))
            {
                 msg = "调出仓库所在分店和收货分店不能相同!";
                 return false;
            }

			//验证调出仓库
			var chkbranch = _branchSrv.GetBranch(branchNo.Trim());

			//验证是否存在
			if (chkbranch == null)
			{
				// The out warehouse must exist, be open and not be a sample warehouse before any
				// store-level rule runs.
				msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
				return false;
			}

			//验证是否关闭
			if (_branchSrv.CheckIsClose(chkbranch))
			{
				msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", chkbranch.branch_no);
				return false;
			}

			//验证是否是试用品仓库
			if (_branchSrv.CheckIsSampleBranch(chkbranch))
			{
				msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", chkbranch.branch_no);
				return false;
			}

			//验证调入仓库
			var todBranch = _branchSrv.GetOnlyBranch(dbranchNo.Trim(), 6);//调入仓库
			//验证是否存在
			if (todBranch == null)
			{
				// The receiving warehouse is looked up with level 6 and must exist and be open;
				// its store is looked up next with level 4.
				msg = string.Format("仓库【{0}】不存在!", dbranchNo.Trim());
				return false;
			}
			//验证是否关闭
			if (_branchSrv.CheckIsClose(todBranch))
			{
				msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", chkbranch.branch_no);
				return false;
			}


			//验证调入仓库所在调出仓库的分店
			var todBrStore = _branchSrv.GetOnlyBranch(dbranchNo.Trim().Substring(0, 4), 4);//调入分店

			//验证仓库所在分店是否存在
			if (todBrStore == null)
			{
				msg = string.Format("仓库所在分店【{0}】不存在!", dbranchNo.Trim());
				return false;
			}

			//验证是否关闭
			if (_branchSrv.CheckIsClose(todBrStore))
			{
				msg = string.Format("仓库【{0}】所在门店已关闭，禁止发生业务!", chkbranch.branch_no);
				return false;
			}
			
			//6-8直调出库

			var todBrStoreSix = _branchSrv.GetOnlyBranch(branchNo.Trim().Substring(0, 4), 4);

			//直调出库不受设置控制

			if (todBrStoreSix != null && todBrStore.trade_type == todBrStoreSix.trade_type)
			{
				
				// When both stores have the same trade type and it is 8, the transfer needs the
				// TransferInChainStores setting.
				var  isSix= todBrStore.trade_type == "8";

				if (isSix)
				{
					var isPublic = _doSetSrv.TransferInChainStores();

					if (!isPublic)
					{
						msg = "加盟店之间不能进行直调出库!";
						return false;
					}
					

				}
				
				
			}

			//验证是否是试用品分店
			if (_branchSrv.CheckIsSampleBranch(todBrStore))
			{
				msg = string.Format("仓库所在分店【{0}】是试用品分店，禁止发生业务!", chkbranch.branch_no);
				return false;
			}
			//6型店只能调进6型总部 3分店只能调进3型店
			if (todBrStoreSix.trade_type == "1")
			{
				// For an out store of trade type 1, the receiving side may not be an HQ-owned type
				// 3 store or type 8 warehouse, nor a type 1 store under a different header.
				if (((todBrStore.trade_type == "3" || todBranch.trade_type == "8") && todBrStore.branch_header.Trim() == "0000") ||
					(todBrStore.trade_type == "1" && todBrStore.branch_header.Trim() != todBrStoreSix.branch_header.Trim()))
				{
					msg = "收货仓库所在分店只能为总部、配送中心或该加盟总部/加盟商下属门店!";
					return false;
				}
			}

			//分店权限
			//1.是不是区域经理且是否允许区域经理调拨分店
			//2.是不是总部用户
			string loginBranchNo = Gvar.LoginBranchNo;
			// Permission data for the logged-in user comes from the session globals, not from the
			// sheet.
			bool isAreaOper = Gvar.IsAreaOper;
			string cBranchAearNo = Gvar.CBranchAearNo;
			string tradeType = Gvar.TradeType;
			string bstr = Gvar.BranchHeader;

			bool isAreaDcmInOut = _doSetSrv.AreaDcmInOut();//判断直调是否需要约束
			if (isAreaOper && !string.IsNullOrEmpty(cBranchAearNo))
			{
				//从连营-门店查询中查询允许区域经理用户的区域编号,通过t_bd_branch_info的分类编号branch_clsno进行验证
				if (!isAreaDcmInOut && chkbranch.branch_clsno.Trim().Substring(0, cBranchAearNo.Trim().Length) != cBranchAearNo)
				{
					// Area managers may only use warehouses whose branch_clsno starts with their
					// area code, unless the AreaDcmInOut setting lifts that restriction.
					msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
					return false;
				}
			}
			else
			{
				// Users of trade type 1 may only use out stores under their own header.
				if (tradeType == "1" && todBrStoreSix.branch_header != bstr)
				{
					msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
					return false;
				}


				var isDcm = _doSetSrv.DcmInOut();//判断直调出库单的调出仓库能不能选所有的总部&加盟仓库 FYM3.67.43
												 //加盟用户或正式用户
				if (tradeType != "1")
				{
					//总部下属店不受设置影响只能直调出自己下属仓
					if (loginBranchNo.Substring(0, 4) != "0000" || !isDcm)
					{
						// Users not of trade type 1 are limited to warehouses starting with their
						// own four-character store code, unless they log in under "0000" with
						// DcmInOut on. Example: login 0012 allows 001201 but rejects 003401.
						if (!branchNo.StartsWith(loginBranchNo.Substring(0, 4)))
						{
							msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
							return false;
						}
					}
				}
			}
			//开启调拨机构
			if (_doSetSrv.SecondAllocate() && !string.IsNullOrEmpty(master.other1))
			{
				//二次调拨仓库
				var secAllo = _branchSrv.GetOnlyBranch(master.other1.Trim(), 6);
				//二次调拨门店
				var secAlloSt = _branchSrv.GetOnlyBranch(master.other1.Trim().Substring(0, 4), 4);

				//验证是否存在
				if (secAllo == null)
				{
					// other1 carries the second-allocation warehouse code; the rules in this block
					// apply only when the SecondAllocate setting is on and other1 is filled.
					msg = string.Format("二次调拨仓库【{0}】不存在!", master.other1.Trim());
					return false;
				}

				//验证是否存在
				if (secAlloSt == null)
				{
					msg = string.Format("二次调拨的仓库所在分店【{0}】不存在!", master.other1.Trim());
					return false;
				}

				//总部 加盟店上级机构验证
				if (string.IsNullOrEmpty(bstr))
				{
					msg = "当前用户上级机构异常!";
					return false;
				}

				// The user's header store decides which second-allocation mode applies below.
				var loginHeaderBranch = _branchSrv.GetOnlyBranch(bstr.Trim().Substring(0, 4), 4);

				if (loginHeaderBranch == null)
				{
					msg = string.Format("当前用户的上级机构【{0}】不存在!", bstr.Trim());
					return false;
				}

				// Head office mode: it must send from "0000" to a type 1 store, and the
				// second-allocation warehouse must belong to that receiving store.
				if (loginBranchNo == "0000")
				{
					//总部模式
					if (todBrStoreSix.branch_no != "0000")
					{
						msg = string.Format("总部的二次调拨只允许总部调出【{0}】！", todBrStoreSix.branch_no);
						return false;
					}
					if (todBrStore.trade_type != "1")
					{
						msg = string.Format("总部的二次调拨只允许加盟总部调入【{0}】！", todBrStore.branch_no);
						return false;
					}
					if (secAllo.branch_header != todBrStore.branch_no)
					{
						msg = string.Format("总部的二次调拨机构只能为加盟总部下的机构【{0}】！", secAllo.branch_no);
						return false;
					}
				}
				else if (loginHeaderBranch.trade_type == "1")
				{
					//加盟店模式
					var frombrstore = _branchSrv.GetOnlyBranch(todBrStoreSix.branch_header.Trim().Substring(0, 4), 4);
					// Franchise mode: the out store's header must be type 1, the receiving store
					// type 1, and the second-allocation warehouse must be "0000".
					if (frombrstore.trade_type != "1")
					{
						msg = string.Format("加盟店的二次调拨只允许加盟店调出【{0}】！", todBrStoreSix.branch_no);
						return false;
					}
					if (todBrStore.trade_type != "1")
					{
						msg = string.Format("加盟店的二次调拨只允许加盟总部调入【{0}】！", todBrStore.branch_no);
						return false;
					}
					if (secAllo.branch_no != "0000")
					{
						msg = string.Format("加盟店的二次调拨机构只能为总部【{0}】！", secAllo.branch_no);
						return false;
					}
				}
				else
				{
					// Users whose header is neither head office nor type 1 cannot use second
					// allocation.
					msg = "二次调拨只允许总部及加盟店机构下的用户使用！";
					return false;
				}
			}

			//和总部的业务
			//总部及下属店
			if (todBrStoreSix.trade_type != "1" && todBrStoreSix.branch_header.Trim() == "0000" && todBrStore.branch_header.Trim() != "0000")
			{
				// The rules from here on forbid mixing head office and franchise branches in
				// either direction. This one blocks a non-type-1 HQ store sending to a store
				// outside HQ.
				msg = string.Format("仓库【{0}】属于总部或下属店【{1}】，不允许与加盟总部/加盟商下属店【{2}】发生业务！", branchNo, todBrStoreSix.branch_no, todBrStore.branch_no);
				return false;
			}
			if (todBrStoreSix.branch_header.Trim() != "0000" && todBrStore.trade_type != "1" && todBrStore.branch_header.Trim() == "0000")
			{
				msg = string.Format("仓库【{0}】属于加盟总部/加盟商下属店【{1}】，不允许与总部或下属店【{2}】发生业务！", branchNo, todBrStoreSix.branch_no, todBrStore.branch_no);
				return false;
			}
			//加盟总部与加盟店和加盟店和加盟店的业务
			//加盟总部及下属店
			if (todBrStoreSix.trade_type == "1" && todBrStoreSix.trade_type == todBranch.trade_type && todBrStoreSix.branch_no != todBranch.branch_no && !_doSetSrv.JoinHeadAllocation())
			{
				// Two distinct type 1 branches may trade only when JoinHeadAllocation is on; this
				// rule compares the out store with the receiving warehouse record.
				msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", branchNo, todBrStoreSix.branch_no, todBrStore.branch_no);
				return false;
			}



			if (todBrStoreSix.trade_type == "1" && ((todBrStore.trade_type == "3" || todBrStore.trade_type == "8") && todBrStore.branch_header.Trim() == "0000") ||
				(todBrStore.trade_type == "1" && (todBrStoreSix.trade_type == "3" || todBrStoreSix.trade_type == "8") && todBrStoreSix.branch_header.Trim() == "0000"))
			{
				// The message names the franchise side: the out store's header when it is type 1,
				// otherwise the out store itself.
				msg = todBrStoreSix.trade_type == "1" ? string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与总部下属店【{2}】发生业务！", branchNo, todBrStoreSix.branch_header, todBrStore.branch_no) :
													string.Format("仓库【{0}】属于总部下属店【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", branchNo, todBrStoreSix.branch_no, todBrStore.branch_no);
				return false;
			}

			//加盟总部及下属店
			if ("3,8".IndexOf(todBrStoreSix.trade_type, 0) != -1 && "3,8".IndexOf(todBrStore.trade_type, 0) != -1 && todBrStoreSix.branch_header.Trim() != todBrStore.branch_header.Trim() && todBrStoreSix.branch_header.Trim() != "0000" && todBrStore.branch_header.Trim() != "0000")
			{
				// Two franchise-owned type 3 or 8 stores under different non-HQ headers may not
				// trade with each other.
				msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】下属店【{3}】发生业务！", branchNo, todBrStoreSix.branch_header, todBrStore.branch_header, dbranchNo);
				return false;
			}
			//3型加盟且不是总部
			if (todBrStoreSix.trade_type == "3" || todBrStoreSix.trade_type == "8")
			{
				// A type 3 or 8 out store under a non-HQ header may only send to a type 1 store
				// that is its own header.
				if (todBrStoreSix.branch_header.Trim() != todBrStore.branch_no.Trim() && todBrStoreSix.branch_header.Trim() != "0000" && todBrStore.trade_type == "1")
				{
					msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", branchNo, todBrStoreSix.branch_header, todBrStore.branch_no);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 检查调入机构类型
		/// </summary>
		/// <param name="master"></param>
		/// <param name="msg"></param>
		/// <returns></returns>
		private bool CheckStock(t_im_sheet_master master, ref string msg)
		{
			// Store-level variant: d_branch_no is a receiving store code and the out warehouse's
			// first four characters give the out store.
			var branchNo = master.branch_no;//调出仓库
			var dbranchNo = master.d_branch_no;//收货仓库

			//验证调出仓库编号
			if (string.IsNullOrWhiteSpace(branchNo))
			{
				msg = "调出仓库编号为空!";
				return false;
			}

			//验证收货分店编号
			if (string.IsNullOrWhiteSpace(dbranchNo))
			{
				msg = "收货分店编号为空!";
				return false;
			}

			//验证判断收货分店是否错误
			if (dbranchNo.Trim().Length > 4)
			{
				// A receiving code longer than four characters is a warehouse code, so it is
				// rejected in this mode.
				msg = "收货分店不对!";
				return false;
			}

			//验证 调出仓库所在分店和收货分店不能相同
			if (branchNo.Trim() != null && branchNo.Trim().Length >= 4 && dbranchNo.Trim() == branchNo.Trim().Substring(0, 4))
			{
				// Out warehouse and receiving store may not belong to the same store.
				msg = "调出仓库所在分店和收货分店不能相同!";
				return false;
			}

			//验证调出仓库
			var chkbranch = _branchSrv.GetBranch(branchNo.Trim());

			//验证是否存在
			if (chkbranch == null)
			{
				msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
				return false;
			}

			//验证是否关闭
			if (_branchSrv.CheckIsClose(chkbranch))
			{
				msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", chkbranch.branch_no);
				return false;
			}

			//验证是否是试用品仓库
			if (_branchSrv.CheckIsSampleBranch(chkbranch))
			{
				msg = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", chkbranch.branch_no);
				return false;
			}

			//验证调入分店
			var todBrStore = _branchSrv.GetOnlyBranch(dbranchNo.Trim(), 4);//调入门店
			//验证是否存在
			if (todBrStore == null)
			{
				// The receiving store is looked up with level 4 and must exist, be open and not be
				// a sample store.
				msg = string.Format("分店【{0}】不存在!", dbranchNo.Trim());
				return false;
			}

			//验证是否关闭
			if (_branchSrv.CheckIsClose(todBrStore))
			{
				msg = string.Format("分店【{0}】已关闭，禁止发生业务!", chkbranch.branch_no);
				return false;
			}

			//验证是否是试用品分店
			if (_branchSrv.CheckIsSampleBranch(todBrStore))
			{
				msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", chkbranch.branch_no);
				return false;
			}
			//验证调入仓店所在分店
			var fromBrStore =  _branchSrv.GetOnlyBranch(branchNo.Trim().Substring(0, 4), 4);
			//直调出库不受设置控制

			if (fromBrStore != null && todBrStore.trade_type == fromBrStore.trade_type)
			{

				// Same rule as the warehouse variant: two type 8 stores need the
				// TransferInChainStores setting.
				var isSix = fromBrStore.trade_type == "8";

				if (isSix)
				{
					var isPublic = _doSetSrv.TransferInChainStores();

					if (!isPublic)
					{
						msg = "加盟店之间不能进行直调出库!";
						return false;
					}


				}


			}

			//6型店只能调进6型总部 3分店只能调进3型店
			if (fromBrStore.trade_type == "1")
			{
				// Same receiving-store restriction for type 1 out stores, checked here against the
				// store record only.
				if (((todBrStore.trade_type == "3" || todBrStore.trade_type == "8") && todBrStore.branch_header.Trim() == "0000") ||
					(todBrStore.trade_type == "1" && todBrStore.branch_header.Trim() != fromBrStore.branch_header.Trim()))
				{
					msg = "收货分店只能为总部、配送中心或该加盟总部/加盟商下属门店!";
					return false;
				}
			}


			//分店权限
			//1.是不是区域经理且是否允许区域经理调拨分店
			//2.是不是总部用户
			string loginBranchNo = Gvar.LoginBranchNo;
			// Unlike CheckWareHouse, this variant checks second allocation before the user
			// permission rules; both must pass either way.
			bool isAreaOper = Gvar.IsAreaOper;
			string cBranchAearNo = Gvar.CBranchAearNo;
			string tradeType = Gvar.TradeType;
			string bstr = Gvar.BranchHeader;


			//开启调拨机构
			if (_doSetSrv.SecondAllocate() && !string.IsNullOrEmpty(master.other1))
			{
				//二次调拨仓库
				var secAllo = _branchSrv.GetOnlyBranch(master.other1.Trim(), 6);
				//二次调拨门店
				var secAlloSt = _branchSrv.GetOnlyBranch(master.other1.Trim().Substring(0, 4), 4);

				//验证是否存在
				if (secAllo == null)
				{
					msg = string.Format("二次调拨仓库【{0}】不存在!", master.other1.Trim());
					return false;
				}

				//验证是否存在
				if (secAlloSt == null)
				{
					msg = string.Format("二次调拨的仓库所在分店【{0}】不存在!", master.other1.Trim());
					return false;
				}

				//总部 加盟店上级机构验证
				if (string.IsNullOrEmpty(bstr))
				{
					msg = "当前用户上级机构异常!";
					return false;
				}

				var loginHeaderBranch = _branchSrv.GetOnlyBranch(bstr.Trim().Substring(0, 4), 4);

				if (loginHeaderBranch == null)
				{
					msg = string.Format("当前用户的上级机构【{0}】不存在!", bstr.Trim());
					return false;
				}

				if (loginBranchNo == "0000")
				{
					//总部模式
					if (fromBrStore.branch_no != "0000")
					{
						// Head office second allocation: out store "0000", receiving store type 1,
						// and the second-allocation warehouse under that receiving store.
						msg = string.Format("总部的二次调拨只允许总部调出【{0}】！", fromBrStore.branch_no);
						return false;
					}
					if (todBrStore.trade_type != "1")
					{
						msg = string.Format("总部的二次调拨只允许加盟总部调入【{0}】！", todBrStore.branch_no);
						return false;
					}
					if (secAllo.branch_header != todBrStore.branch_no)
					{
						msg = string.Format("总部的二次调拨机构只能为加盟总部下的机构【{0}】！", secAllo.branch_no);
						return false;
					}
				}
				else if (loginHeaderBranch.trade_type == "1")
				{
					//加盟店模式
					var frombrstore = _branchSrv.GetOnlyBranch(fromBrStore.branch_header.Trim().Substring(0, 4), 4);
					if (frombrstore.trade_type != "1")
					{
						msg = string.Format("加盟店的二次调拨只允许加盟店调出【{0}】！", fromBrStore.branch_no);
						return false;
					}
					if (todBrStore.trade_type != "1")
					{
						msg = string.Format("加盟店的二次调拨只允许加盟总部调入【{0}】！", todBrStore.branch_no);
						return false;
					}
					if (secAllo.branch_no != "0000")
					{
						msg = string.Format("加盟店的二次调拨机构只能为总部【{0}】！", secAllo.branch_no);
						return false;
					}
				}
				else
				{
					msg = "二次调拨只允许总部及加盟店机构下的用户使用！";
					return false;
				}
			}


			bool isAreaDcmInOut = _doSetSrv.AreaDcmInOut();//判断直调是否需要约束
			if (isAreaOper && !string.IsNullOrEmpty(cBranchAearNo))
			{
				//从连营-门店查询中查询允许区域经理用户的区域编号,通过t_bd_branch_info的分类编号branch_clsno进行验证
				if (!isAreaDcmInOut && chkbranch.branch_clsno.Trim().Substring(0, cBranchAearNo.Trim().Length) != cBranchAearNo)
				{
					// Same area manager, header and own-store restrictions as the warehouse
					// variant.
					msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
					return false;
				}
			}
			else
			{
				if (tradeType == "1" && fromBrStore.branch_header != bstr)
				{
					msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
					return false;
				}


				bool isDcm = _doSetSrv.DcmInOut();//判断直调出库单的调出仓库能不能选所有的总部&加盟仓库 FYM3.67.43
												  //加盟用户或正式用户
				if (tradeType != "1")
				{
					//总部下属店不受设置影响只能直调出自己下属仓
					if (loginBranchNo.Substring(0, 4) != "0000" || !isDcm)
					{
						if (!branchNo.StartsWith(loginBranchNo.Substring(0, 4)))
						{
							msg = string.Format("仓库【{0}】不存在或没有权限！", branchNo);
							return false;
						}
					}
				}
			}

			//USE 3型总部
			if (fromBrStore.trade_type != "1" && fromBrStore.branch_header.Trim() == "0000" && todBrStore.branch_header.Trim() != "0000")
			{
				// The same head office and franchise separation rules follow, all comparing the
				// out store with the receiving store.
				msg = string.Format("仓库【{0}】属于总部或下属店【{1}】，不允许与加盟总部/加盟商下属店【{2}】发生业务！", branchNo, fromBrStore.branch_no, todBrStore.branch_no);
				return false;
			}
			//USE 3型加盟
			if (fromBrStore.branch_header.Trim() != "0000" && todBrStore.trade_type != "1" && todBrStore.branch_header.Trim() == "0000")
			{
				msg = string.Format("仓库【{0}】属于加盟总部/加盟商下属店【{1}】，不允许与总部或下属店【{2}】发生业务！", branchNo, fromBrStore.branch_no, todBrStore.branch_no);
				return false;
			}

			//加盟总部及下属店
			if (fromBrStore.trade_type == "1" && fromBrStore.trade_type == todBrStore.trade_type && fromBrStore.branch_no != todBrStore.branch_no && !_doSetSrv.JoinHeadAllocation())
			{
				// Here the type 1 rule compares the two store records, since there is no receiving
				// warehouse.
				msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", branchNo, fromBrStore.branch_no, todBrStore.branch_no);
				return false;
			}


			if (fromBrStore.trade_type == "1" && ((todBrStore.trade_type == "3" || todBrStore.trade_type == "8") && todBrStore.branch_header.Trim() == "0000") ||
				(todBrStore.trade_type == "1" && (fromBrStore.trade_type == "3" || fromBrStore.trade_type == "8") && fromBrStore.branch_header.Trim() == "0000"))
			{
				msg = fromBrStore.trade_type == "1" ? string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与总部下属店【{2}】发生业务！", branchNo, fromBrStore.branch_header, todBrStore.branch_no) :
													string.Format("仓库【{0}】属于总部下属店【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", branchNo, fromBrStore.branch_no, todBrStore.branch_no);
				return false;
			}

			//加盟总部及下属店
			if ("3,8".IndexOf(fromBrStore.trade_type, 0) != -1 && "3,8".IndexOf(todBrStore.trade_type, 0) != -1 && fromBrStore.branch_header.Trim() != todBrStore.branch_header.Trim() && fromBrStore.branch_header.Trim() != "0000" && todBrStore.branch_header.Trim() != "0000")
			{
				msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】下属店【{3}】发生业务！", branchNo, fromBrStore.branch_header, todBrStore.branch_header, dbranchNo);
				return false;
			}
			//3型加盟且不是总部
			if (fromBrStore.trade_type == "3" || fromBrStore.trade_type == "8")
			{
				if (fromBrStore.branch_header.Trim() != todBrStore.branch_no.Trim() && fromBrStore.branch_header.Trim() != "0000" && todBrStore.trade_type == "1")
				{
					msg = string.Format("仓库【{0}】属于加盟总部/加盟商【{1}】，不允许与加盟总部/加盟商【{2}】发生业务！", branchNo, fromBrStore.branch_header, todBrStore.branch_no);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 检查发货人
		/// </summary>
		/// <param name="manNo"></param>
		/// <param name="msg"></param>
		/// <returns></returns>
		private bool CheckOrderMan(string manNo, ref string msg)
		{
			if (string.IsNullOrWhiteSpace(manNo))
			{
				// The shipper is optional, so a blank value passes without a lookup.
				return true;
			}

			var man = _operSrv.GetOperator(manNo.Trim());

			//验证是否存在
			if (man == null)
			{
				msg = string.Format("发货人【{0}】不存在!", manNo.Trim());
				return false;
			}

			//验证是否停用
			if (_operSrv.CheckIsBlockUp(man))
			{
				// An existing but blocked operator is rejected as well as an unknown one.
				msg = string.Format("发货人【{0}】已停用！", manNo.Trim());
				return false;
			}

			return true;
		}

		/// <param name="master"></param>
		/// <param name="msg"></param>
		/// <returns></returns>
		private bool CheckVoucherSheet(t_im_sheet_master master, bool isApprove, ref string msg)
		{
			// A blank voucher passes; otherwise its first two characters (DY, AP, PI or MD) choose
			// which reference rules apply.
			var voucherSheet = master.voucher_no;

			if (!string.IsNullOrEmpty(voucherSheet))
			{
				voucherSheet = voucherSheet.Trim();
				var bill = voucherSheet.Substring(0, 2);

				//判断单据是否已经被应用
				var doMaster = _rep.t_im_sheet_master.Where(t => t.voucher_no == voucherSheet && t.sheet_no != master.sheet_no).FirstOrDefault();
				// Any other sheet citing the same voucher, in any approval state, blocks DY and AP
				// references when the single-reference setting is on.
				if (doMaster != null)
				{
					//要货单
					if (bill == "DY" || bill == "AP")
					{
						if (_doSetSrv.DySheetOne())
						{
							msg = "引用要货单已经被引用过了！";
							return false;
						}

					}
				}

				//被引用的单据 审核时提示
				if ("DY".Equals(bill) || ("AP".Equals(bill)))
				{
					if (_doSetSrv.DySheetOne())
					{
						// At approval, other approved sheets citing the same DY or AP voucher
						// block; when isApprove is false the predicate is false and nothing
						// matches.
						var nbill = _rep.t_im_sheet_master
							.Where(i => i.voucher_no == voucherSheet && i.sheet_no != master.sheet_no && (isApprove ? i.approve_flag == "1" : false))  //审理的单据即使被引用 但是审核时会错误
							.Select(i => i.sheet_no).ToList();
						if (nbill != null && nbill.Count > 0)
						{
							msg = "引用要货单已经被引用过了！";
							return false;
						}
					}

				}

				if ("PI".Equals(bill))
				{
					//未启用要货单一次引用设置 导致采购到货单可以被多次引用
					if (_doSetSrv.PISheetOne())
					{
						// Purchase receipts get their own single-reference setting, with the same
						// approved-only matching at approval.
						var ndbill = _rep.t_im_sheet_master
							.Where(i => i.voucher_no == voucherSheet && i.sheet_no != master.sheet_no && (isApprove ? i.approve_flag == "1" : false))
							.Select(i => i.sheet_no).ToList();
						if (ndbill != null && ndbill.Count > 0)
						{
							msg = "引用采购收货单已经被引用过了！";
							return false;
						}
					}
				}
				// DY sources are read from t_pm_sheet_master and AP sources from
				// t_im_sheet_master; a missing source or a first row with status "3" fails.
				switch (bill)
				{
					case "DY"://要货单
						//单据不存要单

						var doCount = _rep.t_pm_sheet_master.Where(i => i.sheet_no == voucherSheet).Select(i => i.order_status).ToList();

						if (doCount == null || doCount.Count == 0)
						{
							msg = "引用要货单已被删除！";
							return false;
						}

						if (doCount[0] == "3")
						{
							msg = "引用要货单已终止！";
							return false;
						}

						break;
					case "AP":
						var apCount = _rep.t_im_sheet_master.Where(i => i.sheet_no == voucherSheet).Select(i => i.order_status).ToList();

						if (apCount == null || apCount.Count == 0)
						{
							msg = "引用要货单已被删除！";
							return false;
						}

						if (apCount[0] == "3")
						{
							msg = "引用要货单已终止！";
							return false;
						}

						break;
					default:
						break;
				}
				if (master.voucher_no.StartsWith("MD"))
				{
					//单据被引用判断
					var mdCount = _rep.t_im_sheet_master.Where(i => i.voucher_no == master.voucher_no && i.sheet_no != master.sheet_no && i.approve_flag != "1").Select(i => i.sheet_no).ToList();
					if (mdCount != null && mdCount.Count > 0)
					{
						string bd="";
						string sd = "";
						  bd="直调出库单";
						  sd = "单据";
						msg = string.Format("{0}[{2}]已被其他{1}[{3}]引入，请先审核该单据！", sd,bd,master.voucher_no, mdCount[0]);
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// 商品数据有效性验证
		/// </summary>
		/// <param name="master"></param>
		/// <param name="details"></param>
		/// <returns></returns>
		private bool IsHaveInvalidItemNo(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus = null)
		{
			// Returns true when an eliminated item is found, the opposite of most checks here.
			var itemNos = details.Select(c => c.item_no).ToList();

			// Item numbers are passed as generated parameters. Example: three items give
			// @item_no0,@item_no1,@item_no2; an empty list gives '' so no rows match.
			string Cmd = @"select i.item_no,info.sale_flag,info.branch_no,i.combine_sta
from t_bd_item_info i with(nolock)
inner join t_pc_branch_price info with(nolock) on info.item_no=i.item_no
where info.branch_no in (@d_branch_no,@branch_no) and i.item_no in ({0})
            ";
			List<System.Data.SqlClient.SqlParameter> Para = new List<System.Data.SqlClient.SqlParameter>();
			Para.Add(new SqlParameter("@branch_no", master.branch_no));
			Para.Add(new SqlParameter("@d_branch_no", master.d_branch_no));
			var itemParams = new List<string>();
			for (int k = 0; k < itemNos.Count; k++)
			{
				itemParams.Add("@item_no" + k);
				Para.Add(new SqlParameter("@item_no" + k, (object)itemNos[k] ?? DBNull.Value));
			}
			Cmd = string.Format(Cmd, itemParams.Count > 0 ? string.Join(",", itemParams) : "''");

			// Read-uncommitted query, matching the nolock hints in the SQL.
			var queryItems = _rep.QueryReadUncommitted<ValidateItem>(Cmd, Para.ToArray());
			// A null result is treated as having no invalid items.
			if (queryItems == null)
			{
				return false;
			}
			// The receiving branch is checked first; when it has eliminated items, only those are
			// reported, and the out branch is checked only if the receiving branch is clean.
			if (queryItems.Any(i => i.sale_flag == "2" && i.branch_no == master.d_branch_no))
			{
				var arr = queryItems.Where(i => i.sale_flag == "2" && i.branch_no == master.d_branch_no).Select(e => e.item_no);

				var strarr = string.Join(",", arr.ToArray());
				err = string.Format("商品【{0}】在门店【{1}】已淘汰,禁止发生业务！", strarr, master.d_branch_no);

				return true;
			}
			else if (queryItems.Any(i => i.sale_flag == "2" && i.branch_no == master.branch_no))
			{
				var arr = queryItems.Where(i => i.sale_flag == "2" && i.branch_no == master.branch_no).Select(e => e.item_no);

				var strarr = string.Join(",", arr.ToArray());
				err = string.Format("商品【{0}】在门店【{1}】已淘汰,禁止发生业务！", strarr, master.branch_no);
				return true;
			}

			return false;

		}

		/// <summary>
		/// Row shape for the item query in IsHaveInvalidItemNo, filled by column name.
		/// </summary>
		public class ValidateItem
		{
			public string item_no { get; set; }
			public string sale_flag { get; set; }
			public string branch_no { get; set; }
			public string combine_sta { get; set; }
		}

		/// <summary>
		/// Outstanding amount row from either the stored procedure or the internal flow query; only
		/// not_amt is summed in the credit check.
		/// </summary>
		public class ZPDetailDTO
		{
			public decimal should_amt { get; set; }
			public decimal already_amt { get; set; }
			public decimal not_amt { get; set; }
		}
		#endregion
	}
}
