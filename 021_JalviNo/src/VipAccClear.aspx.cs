/*
 * Checks a special password, then calls RMVipInfoBll.Clear with the chosen VIP types, branches and
 * an optional end date. The password must equal the server's current date written as yyyyMMdd. The
 * click handler turns each picker into either "ALL" or a quoted comma list. It passes these,
 * together with the login branch, the upper-cased machine name, the operator and the data-grant
 * branches, to Clear. The outcome is reported through an alert script.
 */
using System;
using System.Web.UI;

public partial class ProCode_Vip_VipAccClear : BasePage
{
    #region Fields.
    private EVMETOR.ISHOP4.BLL.RMVipInfoBll _rmVipInfoBll = new EVMETOR.ISHOP4.BLL.RMVipInfoBll();
    #endregion Fields.



    #region Methods.
    /// <summary>
    /// 页面初始化事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// 确定操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSign_Click(object sender, EventArgs e)
    {
        string passwordInput = this.txtPassword.Text.Trim();
        if (string.IsNullOrEmpty(passwordInput)) { BasePage.Alert("请输入特殊密码！",this.Page);  return; }
        // The expected password is today's server date; for example, on the 5th of March of some
        // year it is that year followed by 0305.
        DateTime now = DateTime.Now;
        string pStr = now.ToString("yyyyMMdd");
        if (pStr != passwordInput) { BasePage.Alert("特殊密码错误！", this.Page); return; }
        string vipTypeIds = string.Empty;
        string branchNos = string.Empty;
        // With no date entered, the end date stays DateTime.MaxValue. A date that cannot be parsed
        // leaves DateTime.MinValue, because TryParse writes that value on failure.
        DateTime vipEndDate = DateTime.MaxValue;
        if (this.vip_end_date.Text != "")
        {
            DateTime.TryParse(this.vip_end_date.Text, out vipEndDate);
        }

        // An empty picker, or one whose text contains "ALL" anywhere, means every VIP type.
        if (string.IsNullOrEmpty(this.txtVipType.objNo.Text))
        {
            vipTypeIds = "ALL";
        }
        else if (this.txtVipType.objNo.Text.IndexOf("ALL") > -1)
        {
            vipTypeIds = "ALL";
        }
        else
        {
            // Trailing commas are removed before splitting, so the last element is normally
            // non-empty.
            string tmp_vip_type_id = this.txtVipType.objNo.Text.Trim().TrimEnd(',');
            string[] vip_list = tmp_vip_type_id.Split(',');
            if (vip_list != null && vip_list.Length > 0)
            {
                vipTypeIds = "";
                for (int i = 0; i < vip_list.Length; i++)
                {
                    if (vip_list[i] != "")
                    {
                        // Each id is wrapped in single quotes with embedded quotes doubled. For
                        // example, "01,0'2," becomes '01','0''2'. A comma follows every kept item
                        // except the last index, and empty items from ",," are skipped.
                        vipTypeIds += "'" + vip_list[i].Replace("'", "''") + "'";
                        if (i < vip_list.Length - 1)
                        {
                            vipTypeIds += ",";
                        }
                    }
                }
            }
        }

        // Branches follow the same rule as VIP types: empty or containing "ALL" gives "ALL",
        // otherwise a quoted comma list.
        if (string.IsNullOrEmpty(this.txtBranchNo.objNo.Text))
        {
            branchNos = "ALL";

        }
        else if (this.txtBranchNo.objNo.Text.IndexOf("ALL") > -1)
        {
            branchNos = "ALL";
        }
        else
        {
            string tmp_branch_nos = this.txtBranchNo.objNo.Text.Trim().TrimEnd(',');
            string[] branch_list = tmp_branch_nos.Split(',');
            if (branch_list != null && branch_list.Length > 0)
            {
                branchNos = "";
                for (int i = 0; i < branch_list.Length; i++)
                {
                    if (branch_list[i] != "")
                    {
                        branchNos += "'" + branch_list[i].Replace("'", "''") + "'";
                        if (i < branch_list.Length - 1)
                        {
                            branchNos += ",";
                        }
                    }
                }
            }
        }
        
        string areaRemoveGramt = BasePage.GetDataGrantBranch();
        // A false result from Clear shows the failure tip and skips the success message.
        if (!this._rmVipInfoBll.Clear(BasePage.GVar.LoginBranchNo, branchNos, vipTypeIds, System.Environment.MachineName.ToUpper(), BasePage.GVar.OperId, vipEndDate, areaRemoveGramt))
        {
            ShowTip("操作失败！");
            return;
        }

        this.ShowTip("操作成功！");
    }

    private void ShowTip(string mess)
    {
        // The message is placed directly inside a JavaScript string literal. Every caller here
        // passes a fixed text.
        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "popscript", "<script>alert('" + mess + "');</script>", false);
    }
    #endregion Methods.
}
