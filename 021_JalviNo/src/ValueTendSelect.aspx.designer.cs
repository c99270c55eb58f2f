//------------------------------------------------------------------------------
// Controls that the code-behind of CommonPage_ValueTendSelect uses; the markup declares them with these IDs.
//------------------------------------------------------------------------------

public partial class CommonPage_ValueTendSelect
{
    protected global::EVMETOR.WebControl.GridViewEx gvVipTendInfo;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
}
