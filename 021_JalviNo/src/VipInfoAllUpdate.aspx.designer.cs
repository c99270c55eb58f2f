public partial class ProCode_Vip_VipInfoAllUpdate
{
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.TextBox note;
    protected global::System.Web.UI.WebControls.RadioButton rd20;
    protected global::System.Web.UI.WebControls.RadioButton rd21;
    protected global::System.Web.UI.WebControls.RadioButton rd22;
    protected global::System.Web.UI.WebControls.RadioButton rd23;
    protected global::System.Web.UI.WebControls.RadioButton rd30;
    protected global::System.Web.UI.WebControls.RadioButton rd31;
    protected global::System.Web.UI.WebControls.RadioButton rd32;
    protected global::System.Web.UI.WebControls.RadioButton rd33;
    protected global::System.Web.UI.WebControls.TextBox txtAmountGreater;
    protected global::System.Web.UI.WebControls.TextBox txtAmountLess;
    protected global::Controls_UCBaseCode txtBranch;
    protected global::System.Web.UI.WebControls.TextBox txtGuaZhang;
    protected global::System.Web.UI.WebControls.TextBox txtIntegralValidity;
    protected global::System.Web.UI.WebControls.TextBox txtMobile;
    protected global::System.Web.UI.WebControls.TextBox txtPointGreater;
    protected global::Controls_UCBaseCode txtSale;
    protected global::Controls_UCBaseCode txtSaleman;
    protected global::System.Web.UI.WebControls.TextBox txtStoredValidityDate;
    protected global::System.Web.UI.WebControls.TextBox txtVipCardId;
    protected global::Controls_UCBaseCode txtVipType;
}
