using EVMETOR.WebControl;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ProCode_Vip_VipDaySet
{
    protected UpdatePanel UpdatePanel1;
    protected RadioButton radVipDayY;
    protected RadioButton radVipDayN;
    protected RadioButton radDiscount1;
    protected DropDownList ddlDay;
    protected RadioButton radDiscount2;
    protected TextBox txtVipDayVal;
    protected Button btnVipDayVal;
    protected TextBox txtVipTypeList;
    protected Button btnVipType;
    protected GridViewEx gvClsList;
    protected TextBox hidCls;
    protected TextBox hidClsName;
    protected HiddenField hidGoodsSelectRowID;
    protected Button btnCls;
    protected Button btnAllCls;
    protected Button btnSelCls;
    protected Button btnClsDelete;
    protected Button btnSave;
    protected Button btnCancel;
}
