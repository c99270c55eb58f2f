public partial class ProCode_Vip_ScoreEncourage
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.TextBox tbStatus;

    protected global::System.Web.UI.WebControls.TextBox tbParam;

    protected global::System.Web.UI.WebControls.TextBox hidNotCheckMod;

    protected global::System.Web.UI.WebControls.Image Image8;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl sp_basic;

    protected global::System.Web.UI.WebControls.DropDownList ddlCondition;

    protected global::System.Web.UI.WebControls.TextBox txtCondition;

    protected global::System.Web.UI.WebControls.Button btnQuery;

    protected global::System.Web.UI.WebControls.TextBox TextBox1;

    protected global::System.Web.UI.WebControls.TextBox score;

    protected global::System.Web.UI.WebControls.Button btnAddScore;

    protected global::System.Web.UI.WebControls.TextBox memo;

    protected global::System.Web.UI.WebControls.TextBox card_id;

    protected global::System.Web.UI.WebControls.TextBox cardtype;

    protected global::System.Web.UI.WebControls.TextBox card_no;

    protected global::System.Web.UI.WebControls.TextBox vip_name;

    protected global::System.Web.UI.WebControls.TextBox vip_name_hidden;

    protected global::System.Web.UI.WebControls.TextBox vip_add1;

    protected global::System.Web.UI.WebControls.TextBox vip_tel_hidden;

    protected global::System.Web.UI.WebControls.TextBox now_acc_num;

    protected global::System.Web.UI.WebControls.TextBox acc_num;

    protected global::System.Web.UI.WebControls.TextBox card_status;

    protected global::System.Web.UI.WebControls.Button btnZero;
}
