public partial class ProCode_Adm_BusinessNavigation
{
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidIsShowRpt;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidMenu;
    protected System.Web.UI.WebControls.Literal literContent;
}
