public partial class ProCode_Vip_RptVipInfoQuery
{
    protected global::EVMETOR.WebControl.GridViewEx gvRpt;
    protected global::Controls_UCBaseCode txtBranch;
    protected global::System.Web.UI.WebControls.TextBox txtCardId;
    protected global::System.Web.UI.WebControls.TextBox txtCardNo;
    protected global::Controls_UCBaseCode txtCardType;
    protected global::Controls_UCOperDate txtOperDate;
    protected global::System.Web.UI.WebControls.TextBox txtTel;
}
