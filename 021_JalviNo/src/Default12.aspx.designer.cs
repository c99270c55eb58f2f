public partial class CommonPage_Default12
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.DropDownList ddlModelName;
    protected global::System.Web.UI.WebControls.TextBox txtModelName;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnSetDefault;
    protected global::System.Web.UI.WebControls.Button btnNewModel;
    protected global::System.Web.UI.WebControls.Button btnDeleteModel;
    protected global::System.Web.UI.WebControls.Button btnHidNewModel;
    protected global::System.Web.UI.WebControls.TextBox hidFrmId;
    protected global::System.Web.UI.WebControls.TextBox hidTransNo;
    protected global::System.Web.UI.WebControls.TextBox txtOffsetTop;
    protected global::System.Web.UI.WebControls.CheckBox chkDisplayHead;
    protected global::System.Web.UI.WebControls.CheckBox chkDisplayPageSum;
    protected global::System.Web.UI.WebControls.Label lbTS;
    protected global::System.Web.UI.WebControls.TextBox txtTSModelName;
    protected global::System.Web.UI.WebControls.Button btnToSave;
    protected global::System.Web.UI.WebControls.TextBox hidPrintDesign;
    protected global::System.Web.UI.WebControls.TextBox hidTableId;
}
