public partial class ProCode_Bas_ItemOutDis
{
    protected global::System.Web.UI.WebControls.TreeView TVItemType;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnExport;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnOut;

    protected global::System.Web.UI.WebControls.Button btnQuery;

    protected global::System.Web.UI.HtmlControls.HtmlButton btnRecover;

    protected global::System.Web.UI.WebControls.DropDownList ddlTreeSelect;

    protected global::System.Web.UI.WebControls.FileUpload fileUploadItemNo;

    protected global::EVMETOR.WebControl.GridViewEx gvOrderList;

    protected global::System.Web.UI.WebControls.TextBox hidChkRow;

    protected global::System.Web.UI.WebControls.HiddenField hideFileName;

    protected global::System.Web.UI.WebControls.RadioButtonList rdoItemState;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trYearSeason;

    protected global::System.Web.UI.WebControls.TextBox txtBuildDate;

    protected global::Controls_UCBaseCode txtItemNo;

    protected global::System.Web.UI.WebControls.TextBox txtMonth;

    protected global::Controls_UCBaseCode txtSupNo;

    protected global::Controls_UCBaseCode ucBrand;

    protected global::Controls_UCBaseCode ucCls;

    protected global::Controls_UCBaseCode ucSeason;

    protected global::Controls_UCBaseCode ucYear;
}
