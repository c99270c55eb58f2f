/*
 * Validates a reward value typed into txtPNum and then runs the client function RetSelValue. The
 * value must be non-empty, parse as a decimal and differ from zero; each failure shows an alert
 * and stops.
 */
using System;

public partial class ProCode_Vip_VipBatchScoreEncourageVal : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipBatchScoreEncourageVal), this.Page);
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 79);selectText();", this.Page);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        string pNum = txtPNum.Text.ToString().Trim();
        if (pNum == "")
        {
            Alert("需输入相应的积分奖励值！", this.Page);
            return;
        }

        decimal pVal;
        if (!decimal.TryParse(pNum, out pVal))
        {
            Alert("需输入相应的积分奖励值！", this.Page);
            return;
        }

        // Zero passes parsing but is rejected here, so "0" and "0.00" both alert.
        if (pVal == 0)
        {
            Alert("积分奖励值不能等于0！", this.Page);
            return;
        }
       
        RegisterJs2("retV", "RetSelValue();", this.Page);
    }
}
