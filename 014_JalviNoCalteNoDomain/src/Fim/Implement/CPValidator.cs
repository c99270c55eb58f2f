/*
 * Validates a t_fm_recpay_gx_master sheet and its t_fm_recpay_detail rows before new save, update
 * save and approval, and each override runs its own checks before handing over to
 * BaseSheetValidator. The master check needs a non-blank sup_no that SupplyService finds and does
 * not report as frozen, plus a non-blank pay_way that matches a t_bd_payment_info row with
 * pay_flag "2". Update and approval also read the gx_dp_cp system setting. When that setting is
 * "1", they reject the sheet if any detail voucher still has a t_fm_recpay_flow row with
 * check_flag "0". Messages come back through the ref string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
	public class CPValidator : BaseSheetValidator<t_fm_recpay_gx_master, t_fm_recpay_detail>, ICPValidator
	{
		private ISupplyService _supSrv = new SupplyService();

		private ISysSettingService _sysSetSrv;

		/// <summary>
		/// Used by CheckPayWay and CheckCPAfterDP to query tables directly.
		/// </summary>
		EvmetorRepository _rep = new EvmetorRepository();
		public CPValidator()
		{
			_sysSetSrv = new SysSettingService();
		}

		/// <summary>
		/// New sheets skip the reconciliation check, so only the master rules run before the base
		/// validation.
		/// </summary>
		public override bool ValidateBeforeNewSave(t_fm_recpay_gx_master master, IList<t_fm_recpay_detail> details, ref string err, FocusHelper focus)
		{
			if (!ValidateMaster(master, ref err))
			{
				return false;
			}
			return base.ValidateBeforeNewSave(master, details, ref err, focus);
		}

		/// <summary>
		/// Reconciliation is checked against the full details list, not only addedDetails or
		/// updatedDetails, and a master failure returns before it, so err then holds only master
		/// messages.
		/// </summary>
		public override bool ValidateBeforeUpdateSave(t_fm_recpay_gx_master master, IList<t_fm_recpay_detail> details, IList<t_fm_recpay_detail> addedDetails, IList<t_fm_recpay_detail> updatedDetails, IList<t_fm_recpay_detail> deletedDetails, ref string err, FocusHelper focus)
		{
			if (!ValidateMaster(master, ref err))
			{
				return false;
			}

			//校验明细修改金额后，供应商对账时另外要检查明细
			if (!CheckCPAfterDP(master, details, ref err))
			{
				return false;
			}

			return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
		}

		public override bool ValidateBeforeApprove(t_fm_recpay_gx_master master, IList<t_fm_recpay_detail> details, ref string err, FocusHelper focus)
		{
			if (!ValidateMaster(master, ref err))
			{
				return false;
			}

			//校验明细修改金额后，供应商对账时另外要检查明细
			if (!CheckCPAfterDP(master, details, ref err))
			{
				return false;
			}
			return base.ValidateBeforeApprove(master, details, ref err, focus);
		}

		/// <summary>
		/// Both checks run even when the first fails, so a blank sup_no and a blank pay_way
		/// together give two lines in msg; on success msg is left untouched.
		/// </summary>
		public override bool ValidateMaster(t_fm_recpay_gx_master master, ref string msg)
		{
			StringBuilder sBuilder = new StringBuilder();
			string errrMsg = "";
			//供应商校验
			if (!CheckSupply(master.sup_no, ref errrMsg))
			{
				sBuilder.AppendLine(errrMsg);
			}

			//付款方式校验
			if (!CheckPayWay( master.pay_way, ref errrMsg))
			{
				sBuilder.AppendLine(errrMsg);
			}

			if (sBuilder.Length > 0)
			{
				msg = sBuilder.ToString();
				return false;
			}

			return true;
		}

		private bool CheckPayWay(string payway, ref string msg)
		{
			msg = string.Empty;
			// A whitespace-only value such as "  " trims to empty and counts as missing, and the
			// trimmed value is the one looked up and reported.
			if (payway == null || string.IsNullOrEmpty(payway.Trim()))
			{
				msg = "付款方式为空！";
				return false;
			}

			var entity = _rep.t_bd_payment_info.Where(e => e.pay_flag == "2" && e.pay_way == payway.Trim()).Select(e => new { pay_way = e.pay_way }).FirstOrDefault();
			if (entity == null)
			{
				msg = string.Format("付款方式{0}不存在或无效！", payway.Trim());
				return false;
			}
			return true;
		}

		private bool CheckSupply(string supplyNo, ref string msg)
		{
			if (supplyNo == null || string.IsNullOrEmpty(supplyNo.Trim()))
			{
				msg = "供应商编号为空!";
				return false;
			}
			var supply = _supSrv.GetSupply(supplyNo.Trim());
			if (supply == null)
			{
				msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
				return false;
			}
			// A supplier that exists but is frozen is rejected as well.
			if (_supSrv.CheckIsFrozenCapital(supply))
			{
				msg = string.Format("供应商[{0}]已被冻结账款，禁止发生任何业务！", supplyNo.Trim());
				return false;
			}
			return true;
		}

		/// <summary>
		/// 校验供应商对账
		/// </summary>
		bool CheckCPAfterDP(t_fm_recpay_gx_master master, IList<t_fm_recpay_detail> details, ref string msg)
		{
			// Only the exact value "1" turns the check on, and "0" is the fallback value passed to
			// GetSystemValByVarId.
			var openSupplyCheck = "1".Equals(_sysSetSrv.GetSystemValByVarId("gx_dp_cp", "0", true));

			if (openSupplyCheck)
			{
				// This sequence is lazy over details and is consumed inside the flow query below.
				var voucherNos = details.Select(c => c.voucher_no);
				//当前单据中存在缺少对账记录的明细，则报错，提醒用户去单据操单业务中生成单据。
				var query = _rep.t_fm_recpay_flow
					.Where(d => d.check_flag == "0" && voucherNos.Contains(d.voucher_no))
					.Select(d => new { voucher_no = d.voucher_no });

				// A voucher with several flow rows flagged "0" appears once per row in the joined
				// message.
				var detailsNotInSheet = query.ToList();
				if (detailsNotInSheet != null && detailsNotInSheet.Count > 0)
				{
					msg = string.Format("系统设置->单据设置中已开启供应商对账流程,单据[{0}]未进行对账操作,请处理！",
						string.Join(",", detailsNotInSheet.Select(e => e.voucher_no).ToArray()));
					return false;
				}
			}
			return true;
		}
	}
}
