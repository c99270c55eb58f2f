public partial class ProCode_Weixin_WVipInfo
{
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::EVMETOR.WebControl.GridViewEx gvOrder;
    protected global::System.Web.UI.WebControls.HiddenField hidMenuId;
    protected global::System.Web.UI.WebControls.TextBox hidSheetNo;
    protected global::System.Web.UI.WebControls.RadioButtonList rblApprove;
    protected global::System.Web.UI.WebControls.TextBox txtCardNo;
    protected global::System.Web.UI.WebControls.TextBox txtCardType;
    protected global::System.Web.UI.WebControls.TextBox txtMobileNo;
    protected global::System.Web.UI.WebControls.TextBox txtVipName;
}
