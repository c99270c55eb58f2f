public partial class ProCode_Rtm_DuductBrandCopy
{
    protected global::System.Web.UI.WebControls.TextBox ucWarehouse;
    protected global::Controls_UCBaseCode txtItemBrand;
}
