public partial class ProCode_Bas_ItemTaxNoInput
{
    protected global::System.Web.UI.WebControls.TextBox txtitem_no;

    protected global::System.Web.UI.WebControls.TextBox txttax_no;
}
