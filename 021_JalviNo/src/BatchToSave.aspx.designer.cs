public partial class ProCode_VIP_BatchToSave
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.Image Image8;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span1;
    protected global::System.Web.UI.WebControls.Label lbTip;
    protected global::System.Web.UI.WebControls.TextBox txtCondCardId;
    protected global::System.Web.UI.WebControls.TextBox txtCondCardNo;
    protected global::System.Web.UI.WebControls.Button btnQ;
    protected global::System.Web.UI.WebControls.DropDownList ddlCardType;
    protected global::System.Web.UI.WebControls.TextBox txtCondAccNum;
    protected global::System.Web.UI.WebControls.TextBox hidTxtLoad;
    protected global::EVMETOR.WebControl.GridViewEx gvVipInfoList;
    protected global::System.Web.UI.WebControls.RadioButton rdoLowScoreA;
    protected global::System.Web.UI.WebControls.RadioButton rdoLowScoreN;
    protected global::System.Web.UI.WebControls.DropDownList conversionType;
    protected global::System.Web.UI.WebControls.TextBox txtUseNum;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl proportion;
    protected global::System.Web.UI.WebControls.Button btnConvert;
    protected global::System.Web.UI.WebControls.TextBox hidNSelectedCards;
}
