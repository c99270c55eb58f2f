using EVMETOR.WebControl;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ProCode_Vip_VipGiftGoodsSelect
{
    protected UpdatePanel UpdatePanel1;
    protected TextBox txtPItemNo;
    protected TextBox txtPSubno;
    protected Button btnPQuery;
    protected Controls_UCBaseCode ucPCls;
    protected Controls_UCBaseCode ucPBrand;
    protected GridViewEx gvItemCls;
    protected TextBox txtPStartDate;
    protected TextBox txtPEndDate;
    protected TextBox txtPNum;
    protected Button btnSave;
    protected TextBox hidSheet_No;
    protected TextBox hidItemNO;
}
