public partial class ProCode_Bas_ItemCompose
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnQuery;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnReturn;
    protected global::System.Web.UI.WebControls.TextBox hidOpenUrl;
    protected global::System.Web.UI.WebControls.TextBox hidSheet_No;
    protected global::System.Web.UI.WebControls.TextBox hidApprove_Flag;
    protected global::System.Web.UI.WebControls.TextBox hidOrder_Status;
    protected global::System.Web.UI.WebControls.Image Image3;
    protected global::Controls_UCBaseCode txtItemNo;
    protected global::Controls_UCBaseCode txtComItemNo;
    protected global::System.Web.UI.WebControls.DropDownList ddlItemType;
    protected global::System.Web.UI.WebControls.Image Image4;
    protected global::EVMETOR.WebControl.GridViewEx gvSheetQuery;
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;
    protected global::System.Web.UI.WebControls.Image Image1;
    protected global::EVMETOR.WebControl.GridViewEx gvStandard;
    protected global::System.Web.UI.WebControls.Button btnSelectRow;
}
