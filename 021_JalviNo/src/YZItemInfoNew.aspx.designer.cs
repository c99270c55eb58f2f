public partial class ProCode_Weixin_YZItemInfoNew
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.HtmlControls.HtmlTable mainTB;

    protected global::System.Web.UI.UpdatePanel UpdatePanel2;

    protected global::System.Web.UI.WebControls.TreeView TVItemType;

    protected global::System.Web.UI.UpdatePanel UpdatePanel3;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnClassDown;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnItems;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnDeleteItem;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnItemUp;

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

    protected global::System.Web.UI.WebControls.Button hidbtnNext;

    protected global::System.Web.UI.WebControls.Button hidbtnOn;

    protected global::System.Web.UI.WebControls.TextBox hidSheet_No;

    protected global::System.Web.UI.WebControls.TextBox hidItem;
}
