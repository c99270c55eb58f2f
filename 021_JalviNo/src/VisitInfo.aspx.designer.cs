public partial class ProCode_Visit_VisitInfo
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnQuery;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnDelete;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnReturn;
    protected global::System.Web.UI.WebControls.TextBox ctl00_hidSheet_No;
    protected global::System.Web.UI.WebControls.Button btnRefresh;
    protected global::System.Web.UI.WebControls.Image Image3;
    protected global::Controls_UCOperDate txtOperDate;
    protected global::System.Web.UI.WebControls.TextBox txtVipID;
    protected global::Controls_UCBaseCode ucVisitSubject;
    protected global::System.Web.UI.WebControls.RadioButtonList rdoApproveFlag;
    protected global::System.Web.UI.WebControls.Image Image4;
    protected global::EVMETOR.WebControl.GridViewEx gvSheetQuery;
    protected global::System.Web.UI.WebControls.Panel pnlInsert;
    protected global::System.Web.UI.WebControls.Label lblClsTitle;
    protected global::Controls_UCCalendar txtVisitDate;
    protected global::System.Web.UI.WebControls.DropDownList ddlSubjects;
    protected global::System.Web.UI.WebControls.TextBox txtVip;
    protected global::System.Web.UI.WebControls.Label lbInfo;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnBack;
    protected global::System.Web.UI.WebControls.Button btnInsertVip;
    protected global::System.Web.UI.WebControls.TextBox hidVisitNo;
}
