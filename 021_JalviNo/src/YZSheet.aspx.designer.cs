public partial class ProCode_Weixin_YZSheet
{
    protected global::System.Web.UI.WebControls.CheckBox chkis_no_express;
    protected global::System.Web.UI.WebControls.DropDownList ddlout_stype;
    protected global::EVMETOR.WebControl.GridViewEx gvRpt;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl trout;
    protected global::System.Web.UI.WebControls.TextBox txtBranch;
    protected global::System.Web.UI.WebControls.TextBox txtDate;
    protected global::System.Web.UI.WebControls.TextBox txtSheetNo;
    protected global::System.Web.UI.WebControls.TextBox txtStatus;
    protected global::System.Web.UI.WebControls.TextBox txtout_sid;
    protected global::System.Web.UI.WebControls.TextBox txtpay_type;
    protected global::System.Web.UI.WebControls.TextBox txtpayment;
    protected global::System.Web.UI.WebControls.TextBox txtreceiver_address;
    protected global::System.Web.UI.WebControls.TextBox txtreceiver_mobile;
    protected global::System.Web.UI.WebControls.TextBox txtreceiver_name;
}
