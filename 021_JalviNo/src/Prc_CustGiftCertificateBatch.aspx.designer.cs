public partial class ProCode_Prc_CustGiftCertificateBatch
{
    protected global::System.Web.UI.WebControls.TextBox txtVipSearch;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatusAll;
    protected global::System.Web.UI.WebControls.TextBox hidGiftType;
    protected global::EVMETOR.WebControl.GridViewEx gvVipInfo;
    protected global::System.Web.UI.WebControls.DropDownList ddlVipGrade;
    protected global::System.Web.UI.WebControls.DropDownList ddlCertTypeAll;
    protected global::System.Web.UI.WebControls.TextBox txtCertCodeAll;
    protected global::System.Web.UI.WebControls.TextBox txtDescribleAll;
    protected global::System.Web.UI.WebControls.TextBox txtCertValAll;
    protected global::Controls_UCCalendar txtValidDateAll;
    protected global::System.Web.UI.WebControls.TextBox txtBranchAll;
    protected global::System.Web.UI.WebControls.TextBox txtOperIdAll;
    protected global::System.Web.UI.WebControls.TextBox txtOperDateAll;
}
