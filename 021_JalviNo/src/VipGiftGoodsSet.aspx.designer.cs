using EVMETOR.WebControl;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class ProCode_Vip_VipGiftGoodsSet
{
    protected UpdatePanel UpdatePanel1;
    protected HtmlButton btnItems;
    protected HtmlButton btnDeleteItem;
    protected HtmlButton btnPrint;
    protected HtmlButton btnSet;
    protected HtmlButton btnReturn;
    protected TextBox txtQuery;
    protected Button btnQuery;
    protected GridViewEx gvItemCls;
    protected TextBox hidSheet_No;
    protected TextBox hidItemNO;
}
