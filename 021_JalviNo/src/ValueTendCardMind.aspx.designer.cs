public partial class ProCode_Vip_ValueTendCardMind
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.HtmlControls.HtmlButton lbtnDelete;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnSave;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnItems;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnExit;

    protected global::System.Web.UI.WebControls.Label lblSearch;

    protected global::System.Web.UI.WebControls.TextBox txtSearchText;

    protected global::System.Web.UI.WebControls.Button btnSearch;

    protected global::System.Web.UI.WebControls.Image Image4;

    protected global::EVMETOR.WebControl.GridViewEx gvVipInfoList;

    protected global::System.Web.UI.WebControls.Button btnSelectRow;

    protected global::System.Web.UI.WebControls.HiddenField HSelectItems;

    protected global::System.Web.UI.WebControls.Button btnItemSelect;

    protected global::System.Web.UI.WebControls.HiddenField HCardID;

    protected global::System.Web.UI.WebControls.HiddenField HCardNO;

    protected global::EVMETOR.WebControl.GridViewEx gvTendItemList;

    protected global::System.Web.UI.WebControls.HiddenField HItemRow;
}
