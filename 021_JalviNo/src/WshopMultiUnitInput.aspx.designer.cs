public partial class ProCode_Bas_WshopMultiUnitInput
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm fmSheetMaster;
    protected global::System.Web.UI.ScriptManager ScriptManager2;
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSave;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnItems;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnReturn;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnQuery;
    protected global::System.Web.UI.WebControls.Button ctl00_btnGoServer;
    protected global::System.Web.UI.WebControls.TextBox hidReturnUrl;
    protected global::System.Web.UI.WebControls.TextBox hidNewUrl;
    protected global::System.Web.UI.WebControls.TextBox hidTransNO;
    protected global::System.Web.UI.WebControls.TextBox hidSheetNo;
    protected global::System.Web.UI.WebControls.TextBox hidTempSheetNo;
    protected global::System.Web.UI.WebControls.TextBox hidSheetState;
    protected global::System.Web.UI.WebControls.TextBox hidIsChange;
    protected global::System.Web.UI.WebControls.TextBox hidViewtState;
    protected global::System.Web.UI.WebControls.TextBox hidItems;
    protected global::System.Web.UI.WebControls.Button btnSelectAll;
    protected global::System.Web.UI.WebControls.TextBox ctl00_hidCurrSelectedRowId;
    protected global::System.Web.UI.WebControls.TextBox PromptApprove;
    protected global::System.Web.UI.WebControls.Image Image3;
    protected global::System.Web.UI.WebControls.TextBox txtCode_id;
    protected global::System.Web.UI.WebControls.TextBox txtCode_Name;
    protected global::System.Web.UI.WebControls.TextBox txtMemo;
    protected global::System.Web.UI.WebControls.Image Image4;
    protected global::System.Web.UI.WebControls.Button btnLeft;
    protected global::System.Web.UI.WebControls.Button ImgDeleteRow;
    protected global::EVMETOR.WebControl.GridViewEx gvStandard;
    protected global::System.Web.UI.WebControls.HiddenField HSelectID;
}
