public partial class ProCode_Bas_NewItemDefault
{
    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.DropDownList ddlItemType;

    protected global::System.Web.UI.WebControls.DropDownList ddlListDpfmType;

    protected global::System.Web.UI.WebControls.RadioButtonList rdoBranchPrice;

    protected global::System.Web.UI.WebControls.RadioButtonList rdoChangePrice;

    protected global::System.Web.UI.WebControls.RadioButtonList rdoDiscount;

    protected global::System.Web.UI.WebControls.RadioButtonList rdoPoint;

    protected global::System.Web.UI.WebControls.RadioButtonList rdoPosgive;

    protected global::System.Web.UI.WebControls.RadioButtonList rdoPromotionFlag;

    protected global::System.Web.UI.WebControls.RadioButtonList rdoPurchase;

    protected global::System.Web.UI.WebControls.RadioButtonList rdoStock;

    protected global::System.Web.UI.WebControls.TextBox txtBasePrice;

    protected global::Controls_UCBaseCode txtBranch;

    protected global::System.Web.UI.WebControls.TextBox txtHelpCode;

    protected global::Controls_UCBaseCode txtItemCls;

    protected global::System.Web.UI.WebControls.TextBox txtItemSize;

    protected global::System.Web.UI.WebControls.TextBox txtPoCycle;

    protected global::System.Web.UI.WebControls.TextBox txtPrice;

    protected global::System.Web.UI.WebControls.TextBox txtPurchaseTax;

    protected global::System.Web.UI.WebControls.TextBox txtRate;

    protected global::System.Web.UI.WebControls.TextBox txtSaleMinPrice;

    protected global::System.Web.UI.WebControls.TextBox txtSalePrice;

    protected global::System.Web.UI.WebControls.TextBox txtSaleTax;

    protected global::System.Web.UI.WebControls.TextBox txtSchemePrice;

    protected global::System.Web.UI.WebControls.TextBox txtSubName;

    protected global::Controls_UCBaseCode txtSupNo;

    protected global::System.Web.UI.WebControls.TextBox txtUnitNo;

    protected global::System.Web.UI.WebControls.TextBox txtVipPrice;
}
