using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ProCode_CL_BeauticianInfoEdit
{
    protected UpdatePanel UpdatePanel1;
    protected TextBox txtBeauticianNo;
    protected TextBox txtBeauticianName;
    protected DropDownList ddlType;
    protected Controls_UCBranchNo txtBranchNo;
    protected CheckBox chkStatus;
    protected TextBox txtMemo;
    protected TextBox hidIsChanged;
    protected CheckBox chkContinue;
    protected Button btnSave;
    protected Button btnClose;
}
