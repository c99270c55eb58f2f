public partial class ProCode_Weixin_YZSheetQuery
{
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::EVMETOR.WebControl.GridViewEx gvOrder;
    protected global::System.Web.UI.WebControls.HiddenField hidMenuId;
    protected global::System.Web.UI.WebControls.RadioButtonList rdoStatus;
    protected global::System.Web.UI.WebControls.TextBox txtBuyerNick;
    protected global::Controls_UCOperDate txtOperDate;
    protected global::System.Web.UI.WebControls.TextBox txtReceiverMobilel;
    protected global::System.Web.UI.WebControls.TextBox txtReceiverName;
    protected global::System.Web.UI.WebControls.TextBox txtSheetNo;
}
