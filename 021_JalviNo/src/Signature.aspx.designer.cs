public partial class ProCode_Adm_Signature
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnUpload1;

    protected global::System.Web.UI.WebControls.Button btnHeaderReset;

    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnUpload2;

    protected global::System.Web.UI.WebControls.Button btnFooterReset;
}
