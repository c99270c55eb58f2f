//------------------------------------------------------------------------------
// Controls that the code-behind of CommonPage_ValueTendItemSelect uses; the markup declares them with these IDs.
//------------------------------------------------------------------------------

public partial class CommonPage_ValueTendItemSelect
{
    protected global::EVMETOR.WebControl.GridViewEx gvVipTendInfo;
}
