public partial class ProCode_Rtm_DuductItemCopy
{
    protected global::Controls_UCBranchNo ucWarehouse;
    protected global::Controls_UCBaseCode txtItemCls;
    protected global::Controls_UCBaseCode txtItemBrand;
}
