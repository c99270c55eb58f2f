public partial class ProCode_Adm_BranchZfb
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlButton btnSave;
    protected System.Web.UI.HtmlControls.HtmlButton btnExit;
    protected System.Web.UI.WebControls.HiddenField HSelectItems;
    protected System.Web.UI.WebControls.HiddenField HCardID;
    protected System.Web.UI.WebControls.HiddenField HCardNO;
    protected System.Web.UI.WebControls.HiddenField HCardType;
    protected EVMETOR.WebControl.GridViewEx gvTendItemList;
    protected System.Web.UI.WebControls.HiddenField HItemRow;
    protected System.Web.UI.WebControls.HiddenField HItemNo;
}
