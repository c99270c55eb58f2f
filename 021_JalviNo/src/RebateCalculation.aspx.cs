/*
 * Runs the rebate calculation for one branch. The button handler needs a branch in the picker and
 * picks type "0" (monthly) when r0 is checked, otherwise "1" (yearly). It passes branch, type,
 * current operator and a batch size of 100 to RebateCalculationBll.Calculate. Any exception is
 * caught and its message is shown in the alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using System.Web.Script.Serialization;
using Microsoft.Reporting.WebForms;
using EVMETOR.Common;

public partial class ProCode_Fim_RebateCalculation : BasePage
{
    RebateCalculationBll _bll = new RebateCalculationBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {

        }

    }
    protected void btnCalculate_Click(object sender, EventArgs e) 
    {
        try
        {
            if (string.IsNullOrEmpty(txtBranchNo.objNo.Text.Trim()))
            {
                Alert("请选择要计算返利的分店！", this);
                return;
            }
            // The default here is overwritten by the if/else below, so the radio button alone
            // decides the type.
            string type = "1"; //年折扣
            if (r0.Checked)
            {
                type = "0"; //月折扣
            }
            else
            {
                type = "1"; //年折扣
            }
            string branchNo = txtBranchNo.objNo.Text.Trim();
            string oper_id = GVar.OperId;
            // Passed through as the per-scheme loop count, per the comment; the page does not use
            // it itself.
            int Page_size = 100; //这里存储过程是循环执行 每个方案的循环次数
            _bll.Calculate(branchNo, type, oper_id, Page_size);
            Alert("计算成功！", this);
        }
        catch (Exception ex)
        {
            Alert("计算错误！" + ex.Message, this);
        }
    }
}
