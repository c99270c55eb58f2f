/*
 * Loads and saves the large and small pictures of one item, identified by the item_no query value.
 * On first load both picture controls are cleared, the Show buttons get a client-side guard, and
 * LoadPic fills the controls from the stored row. btnConfirm_Click reads the controls' current
 * URLs and writes both back through UploadPic.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;

public partial class ProCode_Weixin_WItemPicInfo : BasePage
{


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Both controls are cleared first, so an item with no stored row shows empty pictures;
            // LoadPic only overwrites them when a row is found.
            this.bigImg.SetImage("");
            this.smallImg.SetImage("");

            // If ShowIsDiv returns false, the click is cancelled before any postback.
            btn1bigpic.Attributes.Add("onclick", "if(!ShowIsDiv(1,'btn1bigpic')) return false;");
            btn1smallpic.Attributes.Add("onclick", "if(!ShowIsDiv(2,'btn1smallpic')) return false;");

            //获取商品图片
            this.LoadPic(Request.QueryString["item_no"].ToString().Trim());
        }

    }

    protected void btnConfirm_Click(object sender, EventArgs e)
    {

        try
        {
            t_bd_item_info_weixin bll = new t_bd_item_info_weixin();
            if (string.IsNullOrEmpty(Request.QueryString["item_no"]))
            {
                Alert("获取商品信息失败！", this.Page); return;
            }

            string item_no = Request.QueryString["item_no"].ToString().Trim();

            string bigImgStr = bigImg.imgUrl;
            string smallImgStr = smallImg.imgUrl;

            // One picture is enough: the save goes ahead with the other URL left empty.
            if (string.IsNullOrEmpty(bigImgStr) && string.IsNullOrEmpty(smallImgStr))
            {
                Alert("请先设置图片！", this.Page); return;
            }

            bll.UploadPic(item_no, bigImgStr, smallImgStr);

            Alert("保存商品图片成功！", this.Page);

        }
        catch
        {
            Alert("保存商品图片失败！", this.Page);
        }
    }



    /// <summary>
    /// 根据 商品编号加载图片
    /// </summary>
    /// <param name="item_no"></param>
    public void LoadPic(string item_no)
    {
        t_bd_item_info_weixin bll = new t_bd_item_info_weixin();

        List<string> listno = new List<string>();
        // GetWItemByID takes a list, so the single number is wrapped in one; only the first
        // returned row is read.
        listno.Add(item_no);
        System.Data.DataTable dt = bll.GetWItemByID(listno);

        if (dt != null && dt.Rows.Count > 0)
        {
            // A DBNull cell is not null, but its ToString also gives an empty string.
            string row_bigPic = (dt.Rows[0]["big_pic"] == null) ? "" : dt.Rows[0]["big_pic"].ToString();//大图
            string row_smallpic = (dt.Rows[0]["small_pic"] == null) ? "" : dt.Rows[0]["small_pic"].ToString();//小图

            this.bigImg.SetImage(row_bigPic);
            this.smallImg.SetImage(row_smallpic);
        }
    }


}
