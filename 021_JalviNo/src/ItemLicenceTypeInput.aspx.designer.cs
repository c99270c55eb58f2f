public partial class ProCode_Bas_ItemLicenceTypeInput
{
    protected global::System.Web.UI.WebControls.TextBox txtMemo;

    protected global::System.Web.UI.WebControls.TextBox txtTypeName;

    protected global::System.Web.UI.WebControls.TextBox txtTypeNo;
}
