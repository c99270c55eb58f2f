public partial class ProCode_Rtm_DuductClsInput
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::Controls_UCBranchNo ucWarehouse;
    protected global::System.Web.UI.WebControls.TextBox txtDiscount;
    protected global::Controls_UCBaseCode txtItemClsNo;
    protected global::System.Web.UI.WebControls.TextBox txtMomo;
    protected global::System.Web.UI.WebControls.Button btnInsert;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnClose;
    protected global::System.Web.UI.WebControls.TextBox hidSave;
}
