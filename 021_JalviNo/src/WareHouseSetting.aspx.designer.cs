public partial class ProCode_Stm_WareHouseSetting 
{
    /// <summary>
    /// rdoPDorZCbyHeadY 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoPDorZCbyHeadY;

    /// <summary>
    /// rdoPDorZCbyHeadN 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoPDorZCbyHeadN;

    /// <summary>
    /// rdoYPLinkageY 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoYPLinkageY;

    /// <summary>
    /// rdoYPLinkageN 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoYPLinkageN;

    /// <summary>
    /// rdoStoreY 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoStoreY;

    /// <summary>
    /// rdoStoreN 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoStoreN;

    /// <summary>
    /// rdoTips1 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoTips1;

    /// <summary>
    /// rdoTips2 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoTips2;

    /// <summary>
    /// cbxTips 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox cbxTips;

    /// <summary>
    /// rdoStockQueryY 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoStockQueryY;

    /// <summary>
    /// rdoStockQueryN 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoStockQueryN;

    /// <summary>
    /// rdoCHCheckQtyY 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoCHCheckQtyY;

    /// <summary>
    /// rdoCHCheckQtyN 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoCHCheckQtyN;

    /// <summary>
    /// rdoRtCostPriceY 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoRtCostPriceY;

    /// <summary>
    /// rdoRtCostPriceN 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoRtCostPriceN;

    /// <summary>
    /// txtCostInPriceTimes 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtCostInPriceTimes;

    /// <summary>
    /// rdoCRQtyY 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoCRQtyY;

    /// <summary>
    /// rdoCRQtyN 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdoCRQtyN;

    /// <summary>
    /// btnSave 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnSave;

    /// <summary>
    /// btnDefault 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnDefault;

    /// <summary>
    /// Button2 控件。
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Button2;
}
