public partial class ProCode_Bas_BasItemImput
{
    protected global::System.Web.UI.WebControls.Button hidBtnDelItem;

    protected global::System.Web.UI.WebControls.HiddenField HLastID;

    protected global::System.Web.UI.WebControls.HiddenField HLastName;

    protected global::System.Web.UI.WebControls.HiddenField HisSave;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.Button btn1AddSup;

    protected global::System.Web.UI.WebControls.Button btn1Attribute;

    protected global::System.Web.UI.WebControls.Button btn1AuxiliaryAttributes;

    protected global::System.Web.UI.WebControls.Button btn1BranchPrice;

    protected global::System.Web.UI.WebControls.Button btn1DelBarcode;

    protected global::System.Web.UI.WebControls.Button btn1DelSup;

    protected global::System.Web.UI.WebControls.Button btn1ItemInfo;

    protected global::System.Web.UI.WebControls.Button btn1Picture;

    protected global::System.Web.UI.WebControls.Button btn1PriceAttribute;

    protected global::System.Web.UI.WebControls.Button btn1Supcust;

    protected global::System.Web.UI.WebControls.Button btn1ZdyAttribute;

    protected global::System.Web.UI.WebControls.Button btnAddBarcode;

    protected global::System.Web.UI.WebControls.Button btnCopy;

    protected global::System.Web.UI.WebControls.Button btnCustomer;

    protected global::System.Web.UI.WebControls.Button btnDown;

    protected global::System.Web.UI.WebControls.Button btnInsert;

    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.Button btnUp;

    protected global::System.Web.UI.WebControls.CheckBox cbxAdd;

    protected global::System.Web.UI.WebControls.CheckBox cbxAdd2;

    protected global::System.Web.UI.WebControls.CheckBox cbxCheckItem;

    protected global::System.Web.UI.WebControls.CheckBox cbxPrice;

    protected global::System.Web.UI.WebControls.CheckBox cbxuploadwxshop;

    protected global::EVMETOR.WebControl.GridViewEx gvCustomerList;

    protected global::System.Web.UI.WebControls.HiddenField hidBtnState;

    protected global::System.Web.UI.WebControls.TextBox hidCustomerCode;

    protected global::System.Web.UI.WebControls.TextBox hidCustomerIsDeleteRow;

    protected global::System.Web.UI.WebControls.TextBox hidDelStock;

    protected global::System.Web.UI.WebControls.TextBox hidIsDeleteRow;

    protected global::System.Web.UI.WebControls.HiddenField hidItem;

    protected global::System.Web.UI.WebControls.TextBox hidNOCode;

    protected global::System.Web.UI.WebControls.HiddenField hidRefreshid;

    protected global::System.Web.UI.WebControls.HiddenField hidSelectedItemType;

    protected global::System.Web.UI.WebControls.TextBox hidSupCode;

    protected global::System.Web.UI.WebControls.TextBox hidSupNo;

    protected global::System.Web.UI.WebControls.Label labRemark;

    protected global::System.Web.UI.WebControls.Label lbZdy1;

    protected global::System.Web.UI.WebControls.Label lbZdy2;

    protected global::System.Web.UI.WebControls.Label lbZdy3;

    protected global::System.Web.UI.WebControls.Label lbZdy4;

    protected global::System.Web.UI.WebControls.Label lbZdy5;

    protected global::System.Web.UI.WebControls.Label lbZdy6;

    protected global::System.Web.UI.WebControls.Label lbZdy7;

    protected global::System.Web.UI.WebControls.Label lbZdy8;

    protected global::System.Web.UI.WebControls.Label lbZdy9;

    protected global::System.Web.UI.WebControls.Label lblBarcode;

    protected global::System.Web.UI.WebControls.Label lblBranchPrice;

    protected global::System.Web.UI.WebControls.Label lblMsg;

    protected global::System.Web.UI.WebControls.Label lblSupAlert;

    protected global::System.Web.UI.WebControls.TextBox pnlData;

    protected global::System.Web.UI.WebControls.HiddenField stockTypeAlter;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl table2;

    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdNF1;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trNF1;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trProCode1;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trProCode2;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trProCode3;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trProCode4;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trProCode5;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trProCode6;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trProCode7;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trProCode8;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow trProCode9;

    protected global::System.Web.UI.WebControls.TextBox txtAddBarcode;

    protected global::System.Web.UI.WebControls.TextBox txtMlRate;

    protected global::System.Web.UI.WebControls.TextBox txtModiDate;

    protected global::System.Web.UI.WebControls.TextBox txtModiOper;

    protected global::System.Web.UI.WebControls.HiddenField txtSize;

    protected global::System.Web.UI.WebControls.Label zbm;
}
