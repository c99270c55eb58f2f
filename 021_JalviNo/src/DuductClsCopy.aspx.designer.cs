public partial class ProCode_Rtm_DuductClsCopy
{
    protected global::System.Web.UI.WebControls.TextBox ucWarehouse;
    protected global::Controls_UCBaseCode txtItemCls;
}
