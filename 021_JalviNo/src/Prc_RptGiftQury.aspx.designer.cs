public partial class ProCode_Prc_RptGiftQury
{
    protected global::Controls_UCOperDate txtOperDate;
    protected global::System.Web.UI.WebControls.TextBox txtGiftNo;
    protected global::Controls_UCBaseCode txtOperMan;
    protected global::System.Web.UI.WebControls.DropDownList rblStatus;
    protected global::EVMETOR.WebControl.GridViewEx gvRpt;
}
