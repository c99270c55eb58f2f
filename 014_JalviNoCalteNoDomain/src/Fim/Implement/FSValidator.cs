/*
 * Validates a t_fm_recpay_ft_master sheet and its t_fm_recpay_ft_detail rows before new save,
 * update save and approval, and each override runs its own checks before handing over to
 * BaseSheetValidator. ValidateMaster requires supcust_no to name an existing, unfrozen supplier
 * and pay_way to match a t_bd_payment_info row with pay_flag "2", and it gathers both messages.
 * Update and approval also read the gx_dp_cp row from t_sys_system directly. When that value is
 * "1", they reject details whose voucher_no has a t_fm_recpay_flow row with check_flag "0".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Fim.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.Domain.Fim.Implement
{
	public class FSValidator : BaseSheetValidator<t_fm_recpay_ft_master, t_fm_recpay_ft_detail>, ICPValidator
	{
		private ISupplyService _supSrv = new SupplyService();

		/// <summary>
		/// Used by CheckPayWay and CheckCPAfterDP to query tables directly.
		/// </summary>
		EvmetorRepository _rep = new EvmetorRepository();

		/// <summary>
		/// New sheets skip the reconciliation check, so only the master rules run before the base
		/// validation.
		/// </summary>
		public override bool ValidateBeforeNewSave( t_fm_recpay_ft_master master, IList<t_fm_recpay_ft_detail> details, ref string err, FocusHelper focus)
		{
			if (!ValidateMaster(master, ref err))
			{
				return false;
			}
			return base.ValidateBeforeNewSave(master, details, ref err, focus);
		}

		public override bool ValidateBeforeUpdateSave(t_fm_recpay_ft_master master, IList<t_fm_recpay_ft_detail> details, IList<t_fm_recpay_ft_detail> addedDetails, IList<t_fm_recpay_ft_detail> updatedDetails, IList<t_fm_recpay_ft_detail> deletedDetails, ref string err, FocusHelper focus)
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

			// Reconciliation was checked against the full details list, not only the added or
			// updated rows.
			return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
		}

		public override bool ValidateBeforeApprove( t_fm_recpay_ft_master master, IList<t_fm_recpay_ft_detail> details, ref string err, FocusHelper focus)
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
		/// Both checks always run, and each failure adds one line to msg, so a blank supcust_no and
		/// a blank pay_way give two lines.
		/// </summary>
		public override bool ValidateMaster(t_fm_recpay_ft_master master, ref string msg)
		{
			StringBuilder sBuilder = new StringBuilder();
			string errrMsg = "";
			//供应商校验
			if (!CheckSupply(master.supcust_no, ref errrMsg))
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

		private bool CheckPayWay( string payway, ref string msg)
		{
			msg = string.Empty;
			// A whitespace-only value trims to empty and counts as missing, and the trimmed value
			// is used for the lookup and the message.
			if (payway == null || string.IsNullOrEmpty(payway.Trim()))
			{
				msg = "付款方式为空！";
				return false;
			}

			var entity = _rep.t_bd_payment_info.FirstOrDefault(e => e.pay_flag =="2"  && e.pay_way == payway.Trim());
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
			// The trimmed number is used both for the lookup and in the messages below.
			var supply = _supSrv.GetSupply(supplyNo.Trim());
			if (supply == null)
			{
				msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
				return false;
			}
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
		bool CheckCPAfterDP(t_fm_recpay_ft_master master, IList<t_fm_recpay_ft_detail> details, ref string msg)
		{
			// A missing gx_dp_cp row counts as off, and so does any value other than "1".
			var sysSetEntity = _rep.t_sys_system.FirstOrDefault(e => e.sys_var_id == "gx_dp_cp");
			bool openSupplyCheck = sysSetEntity == null ?false : sysSetEntity.sys_var_value == "1";

			if (openSupplyCheck)
			{
				//当前单据中存在缺少对账记录的明细，则报错，提醒用户去单据操单业务中生成单据。
				var detailsNotInSheet = details.SelectMany(d => _rep.t_fm_recpay_flow, (d, rec) => new { d = d, rec = rec })
					.Where(a => a.d.voucher_no == a.rec.voucher_no && a.rec.check_flag =="0").Select(a => a.d);

				// The query is lazy, so Any and the message's Select each evaluate it again.
				if (detailsNotInSheet.Any())
				{
					msg = string.Format("系统设置->单据设置中已开启供应商对账流程,单据[{0}]未进行对账操作,请处理！", 
						string.Join(",",detailsNotInSheet.Select(e=>e.voucher_no).ToArray()));
					return false;
				}
			}
			return true;
		}
	}
}
