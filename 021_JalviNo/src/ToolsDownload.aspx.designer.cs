public partial class ProCode_Adm_ToolsDownload
{
    protected global::System.Web.UI.WebControls.Label lbSizeTM;
    protected global::System.Web.UI.WebControls.Label lbTimeTM;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label lbSize2;
    protected global::System.Web.UI.WebControls.Label lbTime2;
    protected global::System.Web.UI.WebControls.Button btnDownload2;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div_islogin;
    protected global::System.Web.UI.WebControls.Label Label4;
    protected global::System.Web.UI.WebControls.Label Label5;
    protected global::System.Web.UI.WebControls.Label Label6;
    protected global::System.Web.UI.WebControls.Button Button3;
    protected global::System.Web.UI.WebControls.Label lbsize;
    protected global::System.Web.UI.WebControls.Label lbtime;
    protected global::System.Web.UI.WebControls.Button btnDownload;
}
