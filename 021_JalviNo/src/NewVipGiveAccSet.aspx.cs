/*
 * Edits, per member card type, whether a give setting is switched on and what value it uses. The
 * type list is bound first, so that ShowInfo reads the setting of the selected type with the fixed
 * kind 1 that save also passes. Changing the type reloads the form, and the radio handler keeps
 * the value box enabled only while Yes is chosen.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using EVMETOR.ISHOP4.BLL;
using AjaxPro;

public partial class ProCode_Vip_NewVipGiveAccSet : BasePage
{
    private RMVipTypeBll _rmVipTypeBll = new RMVipTypeBll();
    private RMVipSetBll _rmVipSetBll = new RMVipSetBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The AjaxPro registration runs on every request, postbacks included.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_NewVipGiveAccSet), this.Page);
        if (!this.Page.IsPostBack)
        {
            //绑定会员卡类型
            BindType();
            ShowInfo();
        }
    }

    //绑定会员卡类型
    private void BindType()
    {
        DataTable dbl = _rmVipTypeBll.Select();
        ddlviptype.DataSource = dbl;
        ddlviptype.DataTextField = "TYPE_NAME";
        ddlviptype.DataValueField = "TYPE_ID";
        ddlviptype.DataBind();
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    public void ShowInfo()
    {
        // With no stored row, the form falls back to No with an empty, disabled value box.
        DataTable dt = _rmVipSetBll.GetVipGiveSetInfo(ddlviptype.SelectedValue, "1");
        if (dt.Rows.Count > 0)
        {
            string scoreFlag = dt.Rows[0]["give_flag"].ToString().Trim();
            // Only a give_flag of 1 counts as on; any other value shows No.
            if (scoreFlag == "1")
            {
                radScoreY.Checked = true;
                radScoreN.Checked = false;
                txtScoreVal.Enabled = true;
            }
            else
            {
                radScoreY.Checked = false;
                radScoreN.Checked = true;
                txtScoreVal.Enabled = false;
            }
            string scoreVal = dt.Rows[0]["give_val"].ToString().Trim();
            txtScoreVal.Text = scoreVal;
        }
        else
        {
            radScoreN.Checked = true;
            radScoreY.Checked = false;
            txtScoreVal.Text = "";
            txtScoreVal.Enabled = false;
        }
    }

    #region 事件

    //会员卡类型改变
    protected void ddlviptype_SelectedIndexChanged(object sender, EventArgs e)
    {
        ShowInfo();
    }


    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // When No is chosen, the value is blanked first, so an empty value is saved together
            // with flag 0.
            if (!radScoreY.Checked)
            {
                txtScoreVal.Text = "";
            }

            _rmVipSetBll.SaveVipGiveSet(ddlviptype.SelectedValue, "1", radScoreY.Checked ? "1" : "0", txtScoreVal.Text.ToString().Trim(), GVar.OperId);
            Alert("保存成功！", this.Page);
        }
        catch (Exception ex)
        {
            // Any exception from the save is shown with its message in place of the success alert.
            Alert("保存异常，异常原因：" + ex.Message.ToString(), this.Page);
        }
    }

    /// <summary>
    /// radSocre选择
    /// </summary>
    protected void radScore_OnCheckedChaged(object sender, EventArgs e)
    {
        if (radScoreY.Checked)
        {
            txtScoreVal.Enabled = true;
        }

        if (radScoreN.Checked)
        {
            txtScoreVal.Enabled = false;
        }
    }

    #endregion
}
