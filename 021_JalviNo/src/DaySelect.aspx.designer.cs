//------------------------------------------------------------------------------
// Controls that the code-behind of CommonPage_DaySelect uses; the markup declares them with these IDs.
//------------------------------------------------------------------------------

public partial class CommonPage_DaySelect
{
    protected global::System.Web.UI.WebControls.TextBox hidsendValue;
    protected global::System.Web.UI.WebControls.TextBox hidsetId;
}
