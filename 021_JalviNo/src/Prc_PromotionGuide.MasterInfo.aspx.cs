/*
 * Moves promotion plan header data between a t_rm_plan_master record and the page's form controls,
 * and checks the form before saving. ModelToBaseInfo fills the controls from a record,
 * BaseInfoToModel writes them back, and MasterValid checks the same controls. Because
 * BaseInfoToModel converts date text with Convert.ToDateTime, running MasterValid first catches
 * text it would throw on. Both logged methods write begin and end entries to the "Promotion" log,
 * serialize and log any exception, then rethrow it.
 */
using Newtonsoft.Json;
using EVMETOR.Common;
using EVMETOR.Common.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
	/// <summary>
	/// Returns true only when every assignment succeeds; any exception propagates after logging.
	/// </summary>
	private bool ModelToBaseInfo(t_rm_plan_master master)
	{
		try
		{
			try
			{
				string str;
				LogHelper.WriteLog("Promotion", "ModelToBaseInfo begin");
				this.txtPlanNo.Text = master.plan_no;
				this.txtPlanName.Text = master.plan_name;
				this.txtPlanMemo.Text = master.plan_memo;
				this.txtBeginAndEnd.Text = master.begin_date.ToString("yyyy-MM-dd");
				this.txtBeginAndEnd.Text2 = master.end_date.ToString("yyyy-MM-dd");
				this.txtTime.Text = master.begin_date.ToString("HH:mm:ss");
				str = master.end_date.ToString("HH:mm:ss");
				// A stored end time of midnight is shown as 23:59:59.
				if (str == "00:00:00")
				{
					str = "23:59:59";
				}
				this.txtTime.Text2 = str;
				this.SetWeek(master.week);
				// This also writes "ALL" back into the passed record, not just into the control.
				if (master.vip_type == string.Empty)
				{
					master.vip_type = "ALL";
				}
				this.txtVipType.objNo.Text = master.vip_type;
				this.txtBranchList.Text = master.branch_list;
				// Outside branch "0000", and unless TradeType is "1", the stored branch list is
				// replaced by the user's own branch.
				if (!GVar.LoginBranchNo.Equals("0000") && GVar.TradeType != "1")
				{
					this.txtBranchList.Text = GVar.LoginBranchNo;
				}
				this.txtOperName.Text = CommonBLL.GetOperName(master.oper_man);
				this.txtOperDate.Text = PubClass.FormatDate(master.oper_date);
				this.txtConfirmName.Text = CommonBLL.GetOperName(master.confirm_man);
				this.txtConfirmDate.Text = PubClass.FormatDate(master.confirm_date);
				this.txtStopName.Text = CommonBLL.GetOperName(master.stop_man);
				this.txtStopDate.Text = ((master.stop_date.HasValue ? Convert.ToDateTime(master.stop_date).ToString("yyyy-MM-dd") : string.Empty));
				this.rdoPGT.Checked = (master.no_check == "1");
				this.hidruno.Text = master.rule_no;
				// Area is copied only for a plan that already has a number.
				if (!string.IsNullOrEmpty(master.plan_no))
				{
					this.hidArea.Text = master.plan_area;
					this.txtArea.Text = master.plan_area;
				}
				this.chkAccFlag.Checked = (master.acc_flag == "1");
				// Year and season are used only when the system setting feature_year_season is
				// "1"; BaseInfoToModel applies the same gate.
				if ("1".Equals(PubClass.GetSystemValue("feature_year_season")))
				{
					this.ddlYearNo.SelectedValue = master.year_no;
					this.ddlSeasonId.SelectedValue = master.season_id;
				}
			}
			catch (Exception ex)
			{
				string str1 = JsonConvert.SerializeObject(ex);
				LogHelper.WriteLog("Promotion", str1);
				throw ex;
			}
		}
		finally
		{
			LogHelper.WriteLog("Promotion", "ModelToBaseInfo end");
			// Writes an 80-dash separator line.
			LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
		}
		return true;
	}

	/// <summary>
	/// plan_no, rule_no and the operator fields are not written here.
	/// </summary>
	private bool BaseInfoToModel(t_rm_plan_master master)
	{
		master.plan_name = this.txtPlanName.Text.Trim();
		master.plan_memo = this.txtPlanMemo.Text.Trim();
		master.begin_date = Convert.ToDateTime(this.txtBeginAndEnd.Text + " " + this.txtTime.Text);
		master.end_date = Convert.ToDateTime(this.txtBeginAndEnd.Text2 + " " + this.txtTime.Text2);
		master.week = this.GetWeek();
		master.vip_type = this.txtVipType.objNo.Text;
		master.branch_list = this.txtBranchList.Text;
		// A checked but hidden option is stored as "0".
		master.no_check = ((this.rdoPGT.Checked && this.rdoPGT.Visible) ? "1" : "0");
		// The area comes from the hidden field, not from txtArea.
		master.plan_area = this.hidArea.Text;
		master.acc_flag = (this.chkAccFlag.Checked ? "1" : "0");
		if ("1".Equals(PubClass.GetSystemValue("feature_year_season")))
		{
			master.year_no = this.ddlYearNo.SelectedValue;
			master.season_id = this.ddlSeasonId.SelectedValue;
		}
		return true;
	}

	/// <summary>
	/// Stops at the first failed check, putting its message in retMsg and returning false; on
	/// success retMsg is empty.
	/// </summary>
	private bool MasterValid(ref string retMsg)
	{
		try
		{
			try
			{
				LogHelper.WriteLog("Promotion", "MasterValid begin");
				retMsg = string.Empty;
				if (this.txtPlanName.Text.Trim() == string.Empty)
				{
					retMsg = "方案名称不能为空，请重新输入！";
					return false;
				}
				DateTime now = DateTime.Now;
				DateTime dateTime = DateTime.Now;
				if (!DateTime.TryParse(this.txtBeginAndEnd.Text + " " + this.txtTime.Text, out now) || !DateTime.TryParse(this.txtBeginAndEnd.Text2 + " " + this.txtTime.Text2, out dateTime))
				{
					retMsg = "促销日期或促销时段有误！";
					return false;
				}
				if (now > dateTime)
				{
					retMsg = "促销开始日期不能大于促销结束日期！";
					return false;
				}
				// Both clock times are placed on today's date, so only the times of day are
				// compared: 09:00:00 to 08:00:00 fails even when the end date is days later.
				DateTime dateTime1 = DateTime.Now;
				DateTime now1 = DateTime.Now;
				DateTime.TryParse(dateTime1.ToString("yyyy-MM-dd") + " " + this.txtTime.Text, out dateTime1);
				DateTime.TryParse(now1.ToString("yyyy-MM-dd") + " " + this.txtTime.Text2, out now1);
				if (dateTime1 >= now1)
				{
					retMsg = "促销开始时间不能大于或等于促销结束时间！";
					return false;
				}
				// A week pattern of all zeros means no weekday is selected.
				if (this.GetWeek() == "0000000")
				{
					retMsg = "促销日期必须存在至少一天!";
					return false;
				}
				if (this.txtVipType.objNo.Text.Trim() == string.Empty)
				{
					retMsg = "会员等级不能为空！";
					return false;
				}
				if (this.txtVipType.objNo.Text.Trim() != "ALL" && this.txtVipType.objNo.Text.Trim() != "N" && this.txtVipType.objNo.Text.Trim() != "Y")
				{
					RMVipTypeBll rMVipTypeBll = new RMVipTypeBll();
				}
				if (this.txtBranchList.Text.Trim() == string.Empty)
				{
					retMsg = "分店选择不能为空！";
					return false;
				}
				if (this.txtArea.Text.Trim() == string.Empty)
				{
					retMsg = "区域选择不能为空！";
					return false;
				}
				// For a rate the value must lie in [0, 1), e.g. 0.3 passes and 1 fails.
				if (this.rdoRate.Checked && (string.IsNullOrEmpty(this.txbShareValue.Text.Trim()) || SIString.TryDec(this.txbShareValue.Text.Trim()) < 0M || SIString.TryDec(this.txbShareValue.Text.Trim()) >= 1M))
				{
					retMsg = "分摊方式为【按比率】情况下，分摊值录入比率值为（0-1）";
					return false;
				}
				// For a fixed amount only negative values are rejected.
				if (this.rdoFixed.Checked && (string.IsNullOrEmpty(this.txbShareValue.Text.Trim()) || SIString.TryDec(this.txbShareValue.Text.Trim()) < 0M))
				{
					retMsg = "分摊方式为【按固定值】情况下，分摊值录入需大于0";
					return false;
				}
				if (this.rdoSip.Checked && string.IsNullOrEmpty(this.txtSupNo.objNo.Text))
				{
					retMsg = "指定供应商分摊不能为空！";
					return false;
				}
			}
			catch (Exception ex)
			{
				string str = JsonConvert.SerializeObject(ex);
				LogHelper.WriteLog("Promotion", str);
				throw ex;
			}
		}
		finally
		{
			LogHelper.WriteLog("Promotion", "MasterValid end");
			LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
		}
		return true;
	}
}
