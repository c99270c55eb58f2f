//------------------------------------------------------------------------------
// Controls that the code-behind of CommonPage_UCPromotionProject uses; the markup declares them with these IDs.
//------------------------------------------------------------------------------

public partial class CommonPage_UCPromotionProject
{
    protected global::EVMETOR.WebControl.GridViewEx gvBaseCode;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
}
