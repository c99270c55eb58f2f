public partial class ProCode_Rtm_DeliveryStaffList
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected System.Web.UI.HtmlControls.HtmlButton btnModify;
    protected System.Web.UI.HtmlControls.HtmlButton btnDelete;
    protected System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected System.Web.UI.HtmlControls.HtmlButton btnReturn;
    protected System.Web.UI.WebControls.TextBox hidOpenUrl;
    protected System.Web.UI.WebControls.TextBox hidSheet_No;
    protected System.Web.UI.WebControls.TextBox hidApprove_Flag;
    protected System.Web.UI.WebControls.TextBox hidOrder_Status;
    protected System.Web.UI.WebControls.Button btnRefresh;
    protected System.Web.UI.WebControls.TextBox txtKeyword;
    protected Controls_UCBranchNo txtBranch;
    protected System.Web.UI.WebControls.Button btnQuery;
    protected EVMETOR.WebControl.GridViewEx gvSalesList;
    protected System.Web.UI.WebControls.TextBox hidGvColIndex;
    protected System.Web.UI.WebControls.HiddenField hidSaleID;
}
