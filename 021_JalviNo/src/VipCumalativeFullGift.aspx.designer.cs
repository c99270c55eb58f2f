public partial class ProCode_Vip_VipCumalativeFullGift
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlButton btnQuery;
    protected System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected System.Web.UI.HtmlControls.HtmlButton btnCopy;
    protected System.Web.UI.HtmlControls.HtmlButton btnDelete;
    protected System.Web.UI.HtmlControls.HtmlButton btnApprove;
    protected System.Web.UI.HtmlControls.HtmlButton btnGqi;
    protected System.Web.UI.HtmlControls.HtmlButton btnHfu;
    protected System.Web.UI.HtmlControls.HtmlButton btnStop;
    protected System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected System.Web.UI.HtmlControls.HtmlButton btnReturn;
    protected System.Web.UI.WebControls.TextBox ctl00_hidSheet_No;
    protected System.Web.UI.WebControls.Image Image3;
    protected Controls_UCOperDate txtOperDate;
    protected Controls_UCBaseCode txtVipType;
    protected Controls_UCBaseCode txtOperID;
    protected System.Web.UI.WebControls.TextBox txtSheetNo;
    protected System.Web.UI.WebControls.RadioButtonList rblApproveFlag;
    protected System.Web.UI.WebControls.Image Image4;
    protected EVMETOR.WebControl.GridViewEx gvSheetQuery;
}
