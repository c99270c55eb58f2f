public partial class ProCode_Adm_SysTool
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
