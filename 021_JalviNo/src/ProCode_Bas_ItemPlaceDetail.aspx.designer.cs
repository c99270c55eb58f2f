public partial class ProCode_Bas_ItemPlaceDetail
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.TextBox txtplace_no;

    protected global::System.Web.UI.WebControls.TextBox txtplace_name;

    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;

    protected global::System.Web.UI.WebControls.DropDownList ddlBranchNo;

    protected global::System.Web.UI.WebControls.TextBox txtParentPlace;

    protected global::System.Web.UI.WebControls.TextBox txtPlaceDesc;

    protected global::System.Web.UI.WebControls.TextBox hidParentPlace;

    protected global::System.Web.UI.WebControls.TextBox hidBranchNo;

    protected global::System.Web.UI.WebControls.TextBox hidIsChanged;

    protected global::System.Web.UI.WebControls.CheckBox cbxAdd;

    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.TextBox hidPlaceNo;
}
