public partial class ProCode_Vip_VipAccClear
{
    protected global::Controls_UCBaseCode txtBranchNo;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::Controls_UCBaseCode txtVipType;
    protected global::System.Web.UI.WebControls.TextBox vip_end_date;
}
