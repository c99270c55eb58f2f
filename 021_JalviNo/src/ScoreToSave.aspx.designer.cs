public partial class ProCode_VIP_ScoreToSave
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.Image Image8;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span1;
    protected global::System.Web.UI.WebControls.Label lbTip;
    protected global::System.Web.UI.WebControls.TextBox cardid;
    protected global::System.Web.UI.WebControls.Button btnQ;
    protected global::System.Web.UI.WebControls.Button btnConvert;
    protected global::System.Web.UI.WebControls.TextBox use_accnum;
    protected global::System.Web.UI.WebControls.TextBox res_amt;
    protected global::System.Web.UI.WebControls.TextBox hidAcc2Amt;
    protected global::System.Web.UI.WebControls.TextBox txtFlow_no;
    protected global::System.Web.UI.WebControls.TextBox txtBranch_no;
    protected global::System.Web.UI.WebControls.TextBox txtCard_id;
    protected global::System.Web.UI.WebControls.TextBox txtVip_name;
    protected global::System.Web.UI.WebControls.TextBox vip_name_hidden;
    protected global::System.Web.UI.WebControls.TextBox txtCard_type;
    protected global::System.Web.UI.WebControls.TextBox txtCard_status;
    protected global::System.Web.UI.WebControls.TextBox txtVip_tel;
    protected global::System.Web.UI.WebControls.TextBox vip_tel_hidden;
    protected global::System.Web.UI.WebControls.TextBox txtOper_id;
    protected global::System.Web.UI.WebControls.TextBox txtCon_date;
    protected global::System.Web.UI.WebControls.TextBox txtRem_acc;
    protected global::System.Web.UI.WebControls.TextBox txtRem_amt;
    protected global::System.Web.UI.WebControls.Button btnZero;
}
