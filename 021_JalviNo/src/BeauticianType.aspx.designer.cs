using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.WebControl;

public partial class ProCode_CL_BeauticianType
{
    protected UpdatePanel UpdatePanel1;
    protected HtmlTable mainTB;
    protected Button btnInsert;
    protected Button btnModify;
    protected Button btnDelete;
    protected Button btnPrint;
    protected Button btnSet;
    protected Button btnReturn;
    protected HiddenField hfCurrentTypeNo;
    protected TextBox txtQuery;
    protected Button btnQuery;
    protected GridViewEx gvList;
    protected Panel pnlInsert;
    protected Label lblPanelTitle;
    protected TextBox txtTypeNO;
    protected TextBox txtTypeName;
    protected TextBox txtMemo;
    protected Label lbInfo;
    protected CheckBox chkInsert;
    protected Button btnSave;
    protected Button btnBack;
}
