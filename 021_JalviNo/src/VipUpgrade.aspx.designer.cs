public partial class ProCode_Vip_VipUpgrade
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.TextBox menuId;
    protected global::System.Web.UI.WebControls.TextBox hidNotCheckMod;
    protected global::System.Web.UI.WebControls.TextBox OPState;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnIns;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnClose;
    protected global::System.Web.UI.WebControls.RadioButtonList rdoUpgrade;
    protected global::System.Web.UI.WebControls.Label lbShowTip;
    protected global::System.Web.UI.WebControls.TextBox txtType;
    protected global::System.Web.UI.WebControls.TextBox txtTypeID;
    protected global::System.Web.UI.WebControls.CheckBox chkUpdate;
    protected global::System.Web.UI.WebControls.CheckBox chkData;
    protected global::System.Web.UI.WebControls.TextBox txtDataMonth;
    protected global::System.Web.UI.WebControls.CheckBox chkPlus;
    protected global::System.Web.UI.WebControls.CheckBox chkJC;
    protected global::System.Web.UI.WebControls.TextBox txtjifen;
    protected global::System.Web.UI.WebControls.TextBox txtNowacc;
    protected global::System.Web.UI.WebControls.TextBox txtxiaofei;
    protected global::System.Web.UI.WebControls.TextBox txtNowSav;
    protected global::System.Web.UI.WebControls.TextBox hidflg;
    protected global::System.Web.UI.WebControls.TextBox hidBranchClsNo;
    protected global::System.Web.UI.WebControls.TextBox txtsingle;
    protected global::System.Web.UI.WebControls.TextBox txtSaveAmt;
    protected global::EVMETOR.WebControl.GridViewEx gvList;
}
