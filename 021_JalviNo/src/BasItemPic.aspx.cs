/*
 * Shows an item's stored picture in the upload control. On the first request it reads item_no from
 * the query string, looks up that item's record and passes its item_picture value to
 * upLoadImg.SetImage; postbacks skip the lookup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;

public partial class ProCode_Bas_BasItemPic : BasePage
{
    BDItemInfoBll _objItemInfoBll = new BDItemInfoBll();
    protected Controls_UCPictureUpload upLoadImg;
    private string ItemNo = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        PostBackTrigger _post = new PostBackTrigger();
        _post.ControlID = upLoadImg.UniqueID;

        if (!IsPostBack)
        {
            ItemNo = SIString.TryStr(Request.QueryString["item_no"]).Trim();//Param 商品编号
            InitUI(ItemNo);
        }
    }

    #region 公共方法

    /// <summary>
    /// 初始化页面数据
    /// </summary>
    /// <param name="itemNo">商品资料编号</param>
    public void InitUI(string itemNo)
    {
        DataTable _objItemDt = _objItemInfoBll.GetItemInfoByItem(itemNo);
        if (_objItemDt.Rows.Count > 0)
        {
            // When no row matches or the picture value is empty, SetImage is never called and the
            // control is left as it is.
            if (_objItemDt.Rows[0]["item_picture"].ToString() == "")
            {
                return;
            }
            upLoadImg.SetImage(_objItemDt.Rows[0]["item_picture"].ToString());

        }
    }

    #endregion
}
