public partial class ProCode_Vip_NewVipDefault
{
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::Controls_UCBaseCode card_type;
    protected global::System.Web.UI.WebControls.TextBox pass;
    protected global::Controls_UCBaseCode sale_id;
    protected global::System.Web.UI.WebControls.TextBox sav_end_date;
    protected global::System.Web.UI.WebControls.TextBox sav_start_date;
    protected global::System.Web.UI.WebControls.TextBox vip_creditamt;
    protected global::System.Web.UI.WebControls.TextBox vip_end_date;
    protected global::System.Web.UI.WebControls.DropDownList vip_sex;
    protected global::System.Web.UI.WebControls.TextBox vip_start_date;
}
