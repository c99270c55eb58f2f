public partial class ProCode_Adm_SheetSetting
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;

    protected global::System.Web.UI.WebControls.RadioButton rdoSheetAutoSaveY;

    protected global::System.Web.UI.WebControls.RadioButton rdoSheetAutoSaveN;

    protected global::System.Web.UI.WebControls.RadioButton rdoSheetApproveY;

    protected global::System.Web.UI.WebControls.RadioButton rdoSheetApproveN;

    protected global::System.Web.UI.WebControls.RadioButton rdoShowNonInventoryY;

    protected global::System.Web.UI.WebControls.RadioButton rdoShowNonInventoryN;

    protected global::System.Web.UI.WebControls.RadioButton rdoSheetTitleY;

    protected global::System.Web.UI.WebControls.RadioButton rdoSheetTitleN;

    protected global::System.Web.UI.WebControls.RadioButton rodSheetViewControlY;

    protected global::System.Web.UI.WebControls.RadioButton rodSheetViewControlN;

    protected global::System.Web.UI.WebControls.RadioButton rdoQtyAmtY;

    protected global::System.Web.UI.WebControls.RadioButton rdoQtyAmtN;

    protected global::System.Web.UI.WebControls.RadioButton rdoSheetNoShowLargeY;

    protected global::System.Web.UI.WebControls.RadioButton rdoSheetNoShowLargeN;

    protected global::System.Web.UI.WebControls.RadioButton rdoEditLargeQtyY;

    protected global::System.Web.UI.WebControls.RadioButton rdoEditLargeQtyN;

    protected global::System.Web.UI.WebControls.TextBox txtSheetPosPrintFontSize;

    protected global::System.Web.UI.WebControls.RadioButton rdoPOSPrintShowSendY;

    protected global::System.Web.UI.WebControls.RadioButton rdoPOSPrintShowSendN;

    protected global::System.Web.UI.WebControls.TextBox txtFreshNo;

    protected global::System.Web.UI.WebControls.TextBox txtFreshAmt;

    protected global::System.Web.UI.WebControls.TextBox txtFreshWgt;

    protected global::System.Web.UI.WebControls.TextBox txtFreshQty;

    protected global::System.Web.UI.WebControls.RadioButton rdoCodeFmtY;

    protected global::System.Web.UI.WebControls.RadioButton rdoCodeFmtN;

    protected global::System.Web.UI.WebControls.TextBox txtWgtLen;

    protected global::System.Web.UI.WebControls.TextBox txtWgtxsw;

    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.Button btnDefault;

    protected global::System.Web.UI.WebControls.Button Button2;

    protected global::System.Web.UI.WebControls.TextBox hidDescription;

    protected global::System.Web.UI.WebControls.TextBox hidModifyValue;
}
