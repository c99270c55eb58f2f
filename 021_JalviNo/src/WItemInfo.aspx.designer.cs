public partial class ProCode_Weixin_WItemInfo
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.HtmlControls.HtmlTable mainTB;
    protected global::System.Web.UI.WebControls.TreeView TVItemType;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnDelete;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnItems;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnDeleteItem;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnGroup;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnUnder;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnCom;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnReturn;
    protected global::System.Web.UI.WebControls.TextBox hidClsNo;
    protected global::System.Web.UI.WebControls.TextBox hidParentCls;
    protected global::System.Web.UI.WebControls.TextBox hidItemNO;
    protected global::System.Web.UI.WebControls.TextBox hidItemDetail;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::EVMETOR.WebControl.GridViewEx gvItemCls;
    protected global::System.Web.UI.WebControls.Panel pnlInsert;
    protected global::System.Web.UI.WebControls.Label lblClsTitle;
    protected global::System.Web.UI.WebControls.RadioButtonList rdbMode;
    protected global::Controls_UCBaseCode txtItemCls;
    protected global::System.Web.UI.WebControls.TextBox txtClsNO;
    protected global::System.Web.UI.WebControls.TextBox txtClsName;
    protected global::System.Web.UI.WebControls.CheckBox chkInsert;
    protected global::System.Web.UI.WebControls.Label lbInfo;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnBack;
    protected global::System.Web.UI.WebControls.Button hidbtnNext;
    protected global::System.Web.UI.WebControls.Button hidbtnOn;
    protected global::System.Web.UI.WebControls.TextBox hidSheet_No;
    protected global::System.Web.UI.WebControls.TextBox hidItem;
}
