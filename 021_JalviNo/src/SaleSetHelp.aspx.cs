/*
 * Registers the page for AjaxPro and, on every load, a script that sizes divQuery and fits divTree
 * to the screen height before calling selectText.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ProCode_Rtm_SaleSetHelp : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Rtm_SaleSetHelp),this.Page);

        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 79);selectText();", this.Page);
    }
}
