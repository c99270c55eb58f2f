public partial class ProCode_Weixin_YZSystemSetting
{
    protected global::System.Web.UI.WebControls.TextBox txtAppID;
    protected global::System.Web.UI.WebControls.TextBox txtAppSecert;
    protected global::Controls_UCBaseCode txtBranchNo;
}
