/*
 * Copies chosen local goods into a separate online-shop item list, lets the operator edit their
 * price and memo there, and pushes them to a remote shop API through the YZOpenSDK client, either
 * creating or updating them. The category tree is built from category rows that the download
 * handler stores locally. Selecting a tree node sets hidClsNo, which filters the grid through
 * ClsDataBind and also becomes the class of items added by SelectItems. Hidden text boxes carry
 * the client's selections: hidItemNO holds item numbers to add, and hidSheet_No holds the ids
 * checked for delete, upload or update. Upload must come before update: upload refuses items whose
 * upflag is "1", update refuses items whose upflag is empty, and update sends the num_iid that
 * upload stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using YZApi;
using YZOpenSDK;
using Newtonsoft.Json;

public partial class ProCode_Weixin_YZItemInfoNew : BasePage
{
    /// <summary>
    /// Application credentials read from system settings, empty when unset; a fresh page object
    /// reads them again on each request.
    /// </summary>
    protected string appID = PubClass.GetSystemValue("yz_appid", "");
    protected string appSecert = PubClass.GetSystemValue("yz_appsecert", "");

    protected BDItemClsYZBll objClsYZbll = new BDItemClsYZBll();
    protected BDItemInfoYZBll objItemYZbll = new BDItemInfoYZBll();
    /// <summary>
    /// Filled in Page_Load on every request, postbacks included, because page fields start fresh
    /// each time; the upload, update and category handlers build their Token from it.
    /// </summary>
    private string yz_token = "";

    private BDItemClsBll _objItemClsBll = new BDItemClsBll();
    private SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    /// <summary>
    /// Kept in ViewState so it survives postbacks. It is empty until the query button sets it to
    /// "1", and ClsDataBind passes it to GetItemByID together with the keyword and class.
    /// </summary>
    private string strQurey
    {
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    /// <summary>
    /// Static, so one value is held for the whole application rather than for each page instance;
    /// the paging handlers write it before copying it to the grid.
    /// </summary>
    private static int index = 0;

    #region 系统事件.
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this class with AjaxPro so that client script can call ExecFunc.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Weixin_YZItemInfoNew), Page);
        // While the box still shows its placeholder hint text it is drawn grey, so it reads as a
        // hint; any other text is drawn black.
        if (txtQuery.Text == "关键字可输入编码、名称进行查询")
        {
            txtQuery.ForeColor = Color.Silver;
        }
        else
        {
            txtQuery.ForeColor = Color.Black;
        }
        if (!IsPostBack)
        {
            // Pressing Enter in the query box clicks the query button on the client, so a keyword
            // search runs from the keyboard.
            txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnQuery.ClientID + "').click();}");
            BindTree("");
            this.ClsDataBind();
            this.gvItemCls.DataTableBing();

            // When the page is opened with ComPage=1, the print, column-setting and return buttons
            // are hidden.
            if (SIString.TryStr(Request.QueryString["ComPage"]).Trim() == "1")
            {
                this.btnPrint.Visible = false;
                this.btnSet.Visible = false;
                this.btnReturn.Visible = false;
            }

        }
        yz_token = PubClass.GetSystemValue("yz_token", "");
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 79);selectText();", this.Page);
        // A postback whose event source is btnSet's client id is used as a command channel. Its
        // event argument is the function name passed to ExecFunc, so an argument of "SelectItems"
        // adds the items listed in hidItemNO.
        string strPostEventSourceID = Request.Params.Get(postEventSourceID), strPostEventArgumentID = Request.Params.Get(postEventArgumentID);
        if (strPostEventSourceID == "ctl00_MPContent_btnSet")
        {
            if (!string.IsNullOrEmpty(strPostEventArgumentID))
                ExecFunc(strPostEventArgumentID);
        }
    }

    #region AjaxMethod
    /// <summary>
    /// 执行一个动态函数.
    /// </summary>
    /// <param name="funcName"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public void ExecFunc(string funcName)
    {
        // Only "SelectItems" is handled; any other name falls through and does nothing.
        switch (funcName)
        {

            case "SelectItems":
                this.SelectItems();
                break;
        }
    }
    #endregion
    /// <summary>
    /// 商品添加
    /// </summary>
    /// <returns></returns>
    protected bool SelectItems()
    {
        t_bd_item_info_yz model = new t_bd_item_info_yz();
        // hidItemNO holds comma-separated item numbers picked on the client. An empty value
        // returns false before any lookup is made.
        string strItemNo = hidItemNO.Text.Trim();
        string[] strAryItemNo = strItemNo.Split(',');
        List<string> list = new List<string>();
        if (string.IsNullOrEmpty(strItemNo) || strAryItemNo.Length <= 0)
        {
            return false;
        }
        foreach (string str in strAryItemNo)
        {
            // Each number is wrapped in single quotes and any embedded quote is doubled, so O'K
            // becomes 'O''K'; the list is then handed to GetItemFromBaseByID as built.
            list.Add("'" + str.Replace("'", "''") + "'");
        }
        // Rows come from the base item data. If none match, nothing is added and the method
        // returns false.
        DataTable dt = objItemYZbll.GetItemFromBaseByID(list);
        if (dt == null || dt.Rows.Count == 0)
        {
            return false;
        }
        try
        {
            KDTApiKit kdtKit = new KDTApiKit(appID, appSecert);
            // One model object is refilled for every row before Add, so every field is assigned
            // again on each pass.
            foreach (DataRow dr in dt.Rows)
            {
                model.item_no = dr["item_no"].ToString();
                model.item_name = dr["item_name"].ToString();
                model.item_rem = dr["item_rem"].ToString();
                model.item_size = dr["item_size"].ToString();
                model.price = SIString.TryDec(dr["sale_price"]);
                model.orgi_price = dr["sale_price"].ToString();
                // Every added item takes the class currently selected in the tree. Exists checks
                // the item number and class together, so the same number can be stored under
                // different classes.
                model.item_clsno = hidClsNo.Text;
                model.memo = dr["memo"].ToString();
                // Stock is looked up here for branch "0000", whereas upload and update use the
                // yz_branchno setting.
                model.stock_qty = SIString.TryDec(new PMSheetMasterBll().GetStockQtyByRO(dr["item_no"].ToString().Trim(), "0000"));
                model.unit_no = dr["unit_no"].ToString();
                // A duplicate shows an alert, but the loop carries on, so the remaining rows are
                // still added and the method still returns true.
                if (!objItemYZbll.Exists(model.item_no, model.item_clsno))
                {
                    objItemYZbll.Add(model);
                }
                else
                {
                    Alert("添加失败，存在重复货号的商品", this.Page);
                }
            }
            this.gvItemCls.DataTableBing();
        }
        catch (Exception)
        {
            // Any exception from the lookup or the insert stops the loop. Rows added before it
            // stay stored, and the grid is not rebound.
            Alert("添加失败，请检查是否存在重复货号的商品", this.Page);
            return false;
        }
        return true;
    }
    /// <summary>
    /// 删除商品
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteItem_Click(object sender, EventArgs e)
    {
        // hidSheet_No carries the checked grid ids as a comma list. Blank entries are dropped, so
        // a value such as ",," passes this first check but is rejected by the count check below.
        if (string.IsNullOrEmpty(hidSheet_No.Text.Trim()))
        {
            Alert("请先勾选商品！", this.Page);
            return;
        }
        try
        {
            List<string> itemid = new List<string>();
            foreach (string id in hidSheet_No.Text.Split(','))
            {
                if (id.Trim() != "")
                    itemid.Add(id.Trim());
            }
            if (itemid.Count == 0)
            {
                Alert("商品编号不能为空！", this.Page);
                return;
            }
            // The ids are first resolved to stored rows, and each deletion is then made by that
            // row's item_no.
            DataTable dt = objItemYZbll.GetYZItemByID(itemid);
            KDTApiKit kdtKit = new KDTApiKit(appID, appSecert);
            foreach (DataRow dr in dt.Rows)
            {
                objItemYZbll.Delete(dr["item_no"].ToString().Trim());
            }
            this.gvItemCls.DataTableBing();
        }
        catch (Exception)
        {
            Alert("删除失败！", this.Page);
        }
    }

    /// <summary>
    /// 商品上传
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnItemUp_Click(object sender, EventArgs e)
    {
        // A blank image file is uploaded once and its image id is attached to every item in the
        // batch, because item creation here is always sent an image id.
        string file_path = Server.MapPath("~/Images/BlankImg.jpg");
        if (string.IsNullOrEmpty(hidSheet_No.Text.Trim()))
        {
            Alert("请先勾选商品！", this.Page);
            return;
        }
        try
        {
            List<string> itemid = new List<string>();
            foreach (string id in hidSheet_No.Text.Split(','))
            {
                if (id.Trim() != "")
                    itemid.Add(id.Trim());
            }
            if (itemid.Count == 0)
            {
                Alert("商品编号不能为空！", this.Page);
                return;
            }
            DataTable dt = objItemYZbll.GetYZItemByID(itemid);
            string itemnoup = "";
            string yzbranchno = PubClass.GetSystemValue("yz_branchno", "000001");
            // Any selected item already marked with upflag "1" blocks the whole batch. The
            // trailing comma is trimmed before the alert, so "A01,B02," is shown as [A01,B02].
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["upflag"].ToString().ToLower() == "1")
                    itemnoup = itemnoup + dr["item_no"].ToString().Trim() + ",";
                dr["stock_qty"] = SIString.TryDec(new PMSheetMasterBll().GetStockQtyByRO(dr["item_no"].ToString().Trim(), yzbranchno));
            }
            if (!string.IsNullOrEmpty(itemnoup))
            {
                itemnoup = itemnoup.Substring(0, itemnoup.Length - 1);
                Alert("商品[" + itemnoup + "]已经上传，不允许重复上传！", this.Page);
                return;
            }
            //调用有赞API
            KDTApiKit kdtKit = new KDTApiKit();
            // Calls are authorised with the stored token read into yz_token.
            Auth auth = new YZOpenSDK.Token(yz_token);
            YZClient client = new DefaultYZClient(auth);
            Dictionary<string, Object> parameters = new Dictionary<string, Object>();
            List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();
            files.Add(new KeyValuePair<string, string>("image[]", file_path));
            //调用普通API
            string resultJsonStr = client.Invoke("youzan.materials.storage.platform.img.upload", "3.0.0", "POST", parameters, files);

            // Only response.image_id is used from the reply. A reply without a response object
            // would throw, and the catch at the end reports it.
            ImgDate img_date = JsonConvert.DeserializeObject<ImgDate>(resultJsonStr);
            resultJsonStr = "";
            string itemnoresult = "";
            foreach (DataRow dr in dt.Rows)
            {
                // A fresh dictionary for each row keeps one item's keys from carrying over into
                // the next.
                Dictionary<string, Object> itemparameters = new Dictionary<string, Object>();
                itemparameters.Clear();
                itemparameters.Add("cid", dr["item_clsno"].ToString().Trim());
                // Price is sent in hundredths of the stored price and rounded with Decimal.Round's
                // default round-half-to-even rule: 12.345 gives 1234.5, which rounds to 1234,
                // while 12.355 gives 1235.5, which rounds to 1236.
                itemparameters.Add("price", Decimal.Round((Convert.ToDecimal(dr["price"]) * 100)));
                itemparameters.Add("title", dr["item_name"].ToString().Trim());
                itemparameters.Add("desc", dr["item_name"].ToString().Trim());
                itemparameters.Add("is_virtual", "0");
                itemparameters.Add("post_fee", "0");
                itemparameters.Add("outer_id", dr["item_no"].ToString().Trim());
                itemparameters.Add("item_no", dr["item_no"].ToString().Trim());
                itemparameters.Add("fields", "num_iid");
                itemparameters.Add("image_ids", img_date.response.image_id);
                string ssl = "";
                // sku_stocks is built from the unit and size. When both are present there are two
                // entries, keyed 单位 and 规格; when only one is present there is that single entry;
                // when neither is present ssl stays empty and no sku_stocks is sent. Each SKU row
                // carries the same hundredths price and a quantity of 0.
                if (!string.IsNullOrEmpty(dr["unit_no"].ToString().Trim()) && !string.IsNullOrEmpty(dr["item_size"].ToString().Trim()))
                {
                    ssl = @"[
                        {
                            ""price"": " + Decimal.Round((Convert.ToDecimal(dr["price"]) * 100)) + @",
                            ""quantity"": 0,
                            ""item_no"": """ + dr["item_no"].ToString().Trim() + @""",
                            ""skus"": [
                                {
                                    ""k"": ""单位"",
                                    ""v"": """ + dr["unit_no"].ToString().Trim() + @"""
                                },
                               {
                                    ""k"": ""规格"",
                                    ""v"": """ + dr["item_size"].ToString().Trim() + @"""
                                }
                            ]
                        }
                    ]";
                }
                else if (!string.IsNullOrEmpty(dr["unit_no"].ToString().Trim()) && string.IsNullOrEmpty(dr["item_size"].ToString().Trim()))
                {
                    ssl = @"[
                        {
                            ""price"": " + Decimal.Round((Convert.ToDecimal(dr["price"]) * 100)) + @",
                            ""quantity"": 0,
                            ""item_no"": """ + dr["item_no"].ToString().Trim() + @""",
                            ""skus"": [
                                {
                                    ""k"": ""单位"",
                                    ""v"": """ + dr["unit_no"].ToString().Trim() + @"""
                                }
                            ]
                        }
                    ]";
                }
                else if (string.IsNullOrEmpty(dr["unit_no"].ToString().Trim()) && !string.IsNullOrEmpty(dr["item_size"].ToString().Trim()))
                {
                    ssl = @"[
                        {
                            ""price"": " + Decimal.Round((Convert.ToDecimal(dr["price"]) * 100)) + @",
                            ""quantity"": 0,
                            ""item_no"": """ + dr["item_no"].ToString().Trim() + @""",
                            ""skus"": [                                
                               {
                                    ""k"": ""规格"",
                                    ""v"": """ + dr["item_size"].ToString().Trim() + @"""
                                }
                            ]
                        }
                     ]";
                }
                if (!string.IsNullOrEmpty(ssl))
                {
                    itemparameters.Add("sku_stocks", ssl);
                }
                //调用普通API
                resultJsonStr = client.Invoke("youzan.item.create", "3.0.0", "POST", itemparameters, null);
                // getResult sorts the raw response into an error or a result, given the item
                // number plus an action label.
                kdtResult ret = kdtKit.getResult(resultJsonStr, Server, dr["item_no"].ToString().Trim() + " 商品上传");
                if (ret.retType == ResultType.Error)
                {
                    // Failed item numbers are collected with a leading comma, as in ",A01,B02",
                    // which Substring(1) strips for the alert. The loop then carries on with the
                    // next item.
                    itemnoresult = itemnoresult + "," + dr["item_no"].ToString().Trim();
                }
                else
                {
                    // On success, the returned num_iid is saved against the item number; the
                    // update handler later sends that value as item_id.
                    ItemResult res = JsonConvert.DeserializeObject<ItemResult>(ret.response.ToString());
                    if (res.item != null)
                    {
                        objItemYZbll.UploadIID(dr["item_no"].ToString(), res.item.num_iid.ToString());
                    }
                }
            }
            if (itemnoresult == "")
            {
                Alert("商品上传成功！", this.Page);
            }
            else
            {
                Alert("商品[" + itemnoresult.Substring(1) + "]上传失败！", this.Page);
            }
            this.gvItemCls.DataTableBing();
        }
        catch (Exception ex)
        {
            // Errors outside the per-item result check, such as a failed image upload, abort the
            // rest of the batch and show the exception message.
            Alert("上传失败！" + ex.Message, this.Page);
        }
    }
    /// <summary>
    /// 商品更新
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        string file_path = Server.MapPath("/Images/BlankImg.jpg");
        if (string.IsNullOrEmpty(hidSheet_No.Text.Trim()))
        {
            Alert("请先勾选商品！", this.Page);
            return;
        }
        try
        {
            List<string> itemid = new List<string>();
            foreach (string id in hidSheet_No.Text.Split(','))
            {
                if (id.Trim() != "")
                    itemid.Add(id.Trim());
            }
            if (itemid.Count == 0)
            {
                Alert("商品编号不能为空！", this.Page);
                return;
            }
            DataTable dt = objItemYZbll.GetYZItemByID(itemid);
            string itemnoup = "";
            string yzbranchno = PubClass.GetSystemValue("yz_branchno", "000001");
            foreach (DataRow dr in dt.Rows)
            {
                // This is the reverse of the upload check: items whose upflag is empty have never
                // been uploaded, and any one of them blocks the whole batch.
                if (dr["upflag"].ToString().ToLower() == "")
                    itemnoup = itemnoup + dr["item_no"].ToString().Trim() + ",";
                dr["stock_qty"] = SIString.TryDec(new PMSheetMasterBll().GetStockQtyByRO(dr["item_no"].ToString().Trim(), yzbranchno));
            }
            if (!string.IsNullOrEmpty(itemnoup))
            {
                itemnoup = itemnoup.Substring(0, itemnoup.Length - 1);
                Alert("商品[" + itemnoup + "]尚未上传，不能进行更新", this.Page);
                return;
            }
            //调用有赞API
            KDTApiKit kdtKit = new KDTApiKit();
            Auth auth = new YZOpenSDK.Token(yz_token);
            YZClient client = new DefaultYZClient(auth);
            Dictionary<string, Object> parameters = new Dictionary<string, Object>();
            List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();
            files.Add(new KeyValuePair<string, string>("image[]", file_path));
            //调用普通API
            string resultJsonStr = client.Invoke("youzan.materials.storage.platform.img.upload", "3.0.0", "POST", parameters, files);

            ImgDate img_date = JsonConvert.DeserializeObject<ImgDate>(resultJsonStr);
            resultJsonStr = "";
            string itemnoresult = "";
            foreach (DataRow dr in dt.Rows)
            {
                Dictionary<string, Object> itemparameters = new Dictionary<string, Object>();
                itemparameters.Clear();
                // The fields mirror upload, with the same hundredths price and half-to-even
                // rounding, but no sku_stocks is sent on update.
                itemparameters.Add("cid", dr["item_clsno"].ToString().Trim());
                itemparameters.Add("price", Decimal.Round((Convert.ToDecimal(dr["price"]) * 100)));
                itemparameters.Add("title", dr["item_name"].ToString().Trim());
                itemparameters.Add("desc", dr["item_name"].ToString().Trim());
                itemparameters.Add("is_virtual", "0");
                itemparameters.Add("post_fee", "0");
                itemparameters.Add("outer_id", dr["item_no"].ToString().Trim());
                // The update passes the stored num_iid as item_id, alongside outer_id and item_no.
                itemparameters.Add("item_id", dr["num_iid"].ToString().Trim());
                itemparameters.Add("item_no", dr["item_no"].ToString().Trim());
                itemparameters.Add("fields", "num_iid");
                itemparameters.Add("image_ids", img_date.response.image_id);

                resultJsonStr = client.Invoke("youzan.item.update", "3.0.0", "POST", itemparameters, null);
                kdtResult ret = kdtKit.getResult(resultJsonStr, Server, dr["item_no"].ToString().Trim() + " 商品更新");
                if (ret.retType == ResultType.Error)
                {
                    itemnoresult = itemnoresult + "," + dr["item_no"].ToString().Trim();
                }
                else
                {
                    ItemResult res = JsonConvert.DeserializeObject<ItemResult>(ret.response.ToString());
                    if (res.item != null)
                    {
                        // The returned num_iid is written back with UploadIID1 rather than
                        // UploadIID.
                        objItemYZbll.UploadIID1(dr["item_no"].ToString(), res.item.num_iid.ToString());
                    }
                }
            }
            if (itemnoresult == "")
            {
                Alert("商品更新成功！", this.Page);
            }
            else
            {
                Alert("商品[" + itemnoresult.Substring(1) + "]更新失败！", this.Page);
            }
            this.gvItemCls.DataTableBing();
        }
        catch (Exception)
        {
            // Any exception, including a failed image upload, ends the batch with a generic
            // message.
            Alert("上传失败！", this.Page);
        }
    }

    /// <summary>
    /// 类别下载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClassDown_Click(object sender, EventArgs e)
    {
        KDTApiKit kdtKit = new KDTApiKit();
        Auth auth = new YZOpenSDK.Token(yz_token);
        YZClient client = new DefaultYZClient(auth);
        Dictionary<string, Object> parameters = new Dictionary<string, Object>();
        //调用
        string resultJsonStr = client.Invoke("youzan.itemcategories.get", "3.0.0", "GET", parameters, null);
        //调用普通API
        kdtResult ret = kdtKit.getResult(resultJsonStr, Server, "类别下传");
        if (ret.retType == ResultType.Error)
        {
            Alert(ret.response.ToString(), this.Page);
            return;
        }
        try
        {
            CategorieResult res = JsonConvert.DeserializeObject<CategorieResult>(ret.response.ToString());
            // An empty list leaves the stored categories untouched and shows no message.
            if (res.categories.Length > 0)
            {
                // Stored categories are cleared with an empty filter and then rebuilt from the
                // response, so the local table matches what was just fetched.
                objClsYZbll.DeleteList("");
                foreach (YZCategorie item in res.categories)
                {
                    //添加
                    t_bd_item_cls_yz model = new t_bd_item_cls_yz();
                    model.item_clsno = item.cid;
                    model.item_clsname = item.name;
                    // is_parent becomes "1" or "0", and parent_cid is kept as cls_parent, which
                    // SelectByParentNo uses when building the tree.
                    model.is_parent = item.is_parent ? "1":"0";
                    model.cls_parent = item.parent_cid;
                    objClsYZbll.Add(model);

                    // Only two levels are read: each top category and its direct sub_categories.
                    // Deeper levels are not stored by this loop, and a null sub_categories throws
                    // into the catch after the table has already been cleared.
                    if (item.sub_categories.Length > 0)
                    {
                        foreach (YZCategorie item1 in item.sub_categories)
                        {
                            //添加
                            t_bd_item_cls_yz model1 = new t_bd_item_cls_yz();
                            model1.item_clsno = item1.cid;
                            model1.item_clsname = item1.name;
                            model1.is_parent = item1.is_parent ? "1" : "0";
                            model1.cls_parent = item1.parent_cid;
                            objClsYZbll.Add(model1);
                        }
                    }
                }
                // The tree is rebuilt with no selection so that the new categories show at once.
                BindTree("");
                Alert("更新成功", this.Page);
            }
        }
        catch
        {
            Alert("更新失败！", this.Page);
        }

    }
    /// <summary>
    /// 设置列
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // Opens the column-setting window for this menu with type 1, the same type gvItemCls_Bind
        // loads, and passes the query button's client id.
        string menuid = Request.QueryString["menuId"].ToString();
        int iType = 1;
        OpenColumnsSettingWindow(menuid, iType, GVar.OperId, this.gvItemCls, this.Page, btnQuery.ClientID, null);
    }
    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (this.gvItemCls.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", Page);
            return;
        }
        // When GVar.IsDemo or GVar.IsNoneDog is set, printing is refused unless the print_demo_use
        // setting is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport reportPara = new CommReport();
        string menuid = Request.QueryString["MenuId"].ToString();
        string reportname = "BasicCode";
        Microsoft.Reporting.WebForms.ReportParameter rptParam1 =
            new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter rptParam2 =
            new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(menuid).Trim());
        Microsoft.Reporting.WebForms.ReportParameter rptParam3 =
            new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");

        Microsoft.Reporting.WebForms.ReportParameter[] rptParam = new Microsoft.Reporting.WebForms.ReportParameter[] { rptParam1, rptParam2, rptParam3 };
        PagingBase pageModel = new PagingBase();
        // GeAllData asks ClsDataBind for every matching row rather than a single page, so the
        // report is not limited to the rows on screen.
        pageModel.GeAllData = true;

        reportPara.menuId = menuid;
        reportPara.listDf = this.gvItemCls.Columns;
        reportPara.rptParam = rptParam;
        reportPara.dtdata = ClsDataBind(pageModel).ResultDt;
        // The report data is handed over through the session key pintQryData, and the popup is
        // opened with the report name and the escaped menuId in its query string, then resized to
        // the full available screen.
        Session["pintQryData"] = reportPara;
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + reportname + "&menuId=" + Uri.EscapeDataString(menuid) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }
    /// <summary>
    /// 模糊查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        //记录查询条件

        strQurey = "1";
        // strQurey is now "1" and stays that way in ViewState for later binds on this page.
        this.gvItemCls.DataTableBing();
    }
    #endregion

    #region 自定义事件.
    protected void TVItem_clsno_SelectedNodeChanged(object sender, EventArgs e)
    {
        // The selected node's value becomes both the class filter and the parent class. The root
        // node's value is empty, so choosing the root clears the class filter.
        hidClsNo.Text = "";
        if (this.TVItemType.SelectedNode.ChildNodes != null)
        {
            hidParentCls.Text = TVItemType.SelectedNode.Value;
            hidClsNo.Text = this.TVItemType.SelectedNode.Value;

        }
        else
        {
            if (this.TVItemType.SelectedNode.Parent != null)
            {
                hidParentCls.Text = TVItemType.SelectedNode.Parent.Value;
            }
        }
        // Paging resets to the first page so that a new filter is never shown from a page index
        // beyond its rows.
        gvItemCls.CurrentPageIndex = 0;
        this.gvItemCls.DataTableBing();
    }

    protected void gvItemCls_Bind()
    {

        // The column layout for this menu and operator is applied before the paging model is read
        // from the grid; ClsDataBind then fills that model, and it is written back to the grid.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvItemCls);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvItemCls);
        pageModel = ClsDataBind(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, this.gvItemCls);
    }
    protected void gvItemCls_CellEdit(object sender, GridViewCellEventArgs e)
    {
        t_bd_item_info_yz model = new t_bd_item_info_yz();
        DataRow dr = e.CurrentRow;
        object objTemp = dr[e.ColumnName];
        string strTemp = string.Empty;
        string colName = e.ColumnName.ToLower();

        if (!this.CheckCellEdit())
        {
            e.Cancel = true;
            return;
        }

        // The column name is lowercased, so the match ignores case. Only price and memo edits are
        // saved, each keyed by item_no; edits to other columns are not written back here.
        switch (colName)
        {
            case "price":
                model.item_no = dr["item_no"].ToString();
                model.price = SIString.TryDec(dr["price"].ToString());
                this.objItemYZbll.NewUpdatePrice(model);
                break;
            case "memo": //修改备注
                model.item_no = dr["item_no"].ToString();
                model.memo = dr["memo"].ToString();
                this.objItemYZbll.UpdateDesc(model);
                break;
        }
    }


    protected void TVItem_clsno_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        // Children are loaded when the client expands a node marked PopulateOnDemand.
        AddChilNode(e.Node);

    }

    #endregion

    #region 非事件函数
    #region 引用函数.
    /// <summary>
    /// 往树里增加子节点添加节点
    /// </summary>
    /// <param name="fnode">模块</param>
    private void AddChilNode(TreeNode fnode)
    {
        // Clearing first means that populating the same node again does not add duplicate
        // children.
        fnode.ChildNodes.Clear();
        DataTable dtItemCls = objClsYZbll.SelectByParentNo(fnode.Value);
        foreach (DataRow dr in dtItemCls.Rows)
        {
            TreeNode ChliedNode = new TreeNode();
            ChliedNode.Text = "[" + dr["Item_clsno"].ToString().Trim() + "]" + dr["Item_clsname"].ToString().Trim();
            ChliedNode.Value = dr["Item_clsno"].ToString().Trim();
            // A child is marked PopulateOnDemand only if it has children of its own, which shows
            // its expander without loading the next level; this costs one extra query per child.
            if (objClsYZbll.SelectByParentNo(ChliedNode.Value).Rows.Count > 0)
            {
                ChliedNode.PopulateOnDemand = true;
            }
            fnode.ChildNodes.Add(ChliedNode);
        }
    }

    #endregion


    #region 页面私有函数.
    /// <summary>
    /// 绑定商品类别树
    /// </summary>
    private void BindTree(string selNode)//绑定树状菜单
    {
        // The root node "商品类别" has an empty value, and its direct children are the classes whose
        // parent is empty.
        TVItemType.Nodes.Clear();
        DataTable dt = objClsYZbll.SelectByParentNo("");
        bool bChilds = false;
        if (dt != null)
        {
            TreeNode tnalltype = new TreeNode("商品类别", "");
            tnalltype.Expanded = true;

            foreach (DataRow dr in dt.Rows)
            {
                TreeNode treenode = new TreeNode();
                treenode.Text = "[" + dr["item_clsno"].ToString().Trim() + "]" + dr["item_clsname"].ToString().Trim();
                treenode.Value = dr["item_clsno"].ToString().Trim();
                if (objClsYZbll.SelectByParentNo(treenode.Value).Rows.Count > 0)
                {
                    treenode.PopulateOnDemand = true;
                }
                // selNode selects an exact match and expands any top class it starts with. For
                // example, selNode "0102" selects a top class "0102" and expands a top class "01".
                if (dr["item_clsno"].ToString().Trim().Equals(selNode))
                {
                    treenode.Selected = true;
                    bChilds = true;
                }
                tnalltype.ChildNodes.Add(treenode);
                if (selNode.StartsWith(dr["item_clsno"].ToString().Trim()))
                {
                    treenode.Expanded = true;
                }
                else
                {
                    treenode.Expanded = false;
                }
            }
            // The root is selected when no top class matched selNode, as happens on the "" calls
            // from Page_Load and the category download unless some class number is itself empty.
            tnalltype.Selected = bChilds ? false : true;
            TVItemType.Nodes.Add(tnalltype);
        }
    }
    /// <summary>
    /// 公共方法
    /// 绑定gridview函数
    /// </summary>
    public PagingBase ClsDataBind(PagingBase pageModel)
    {
        // The placeholder hint is treated as no keyword. The class comes from hidClsNo, so the
        // filter follows the last tree selection.
        string strColumn = txtQuery.Text.Trim();
        //加载页面是查询的值
        string treeIndex = hidClsNo.Text;
        if (strColumn == "关键字可输入编码、名称进行查询")
        {
            strColumn = "";
        }

        BDItemInfoYZBll objItemBll = new BDItemInfoYZBll();


        pageModel = objItemBll.GetItemByID(strColumn, treeIndex, strQurey, pageModel);
        return pageModel;
    }
    /// <summary>
    /// 私有方法
    /// 绑定grideview函数
    /// </summary>
    public DataTable ClsDataBind()
    {
        DataTable dt = null;
        string strColumn = txtQuery.Text.Trim();
        //加载页面是查询的值
        string treeIndex = "";
        if (TVItemType.SelectedNode != null)
        {
            treeIndex = TVItemType.SelectedNode.Value.Trim();
        }

        if (strColumn == "关键字可输入编码、名称进行查询")
        {
            strColumn = "";
        }

        return dt;
    }
    #endregion
    #endregion
    //数据验证
    protected bool CheckCellEdit()
    {
        return true;
    }
    /// <summary>
    /// UrlEncode
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string UrlEncode(string str)
    {
        // Every UTF-8 byte is written as % followed by its lowercase hex digits from
        // Convert.ToString base 16; for example, "A" (0x41) becomes %41, and a Chinese character
        // yields three such groups.
        StringBuilder sb = new StringBuilder();
        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
        for (int i = 0; i < byStr.Length; i++)
        {
            sb.Append(@"%" + Convert.ToString(byStr[i], 16));
        }

        return (sb.ToString());
    }
protected void hidbtnNext_Click(object sender, EventArgs e)
{
    // Moves one page forward; the shared index is set first and then copied to the grid.
    int index = gvItemCls.CurrentPageIndex + 1;
    ProCode_Weixin_YZItemInfoNew.index = index;

    if (index < 0)
    {
        ProCode_Weixin_YZItemInfoNew.index = 0;
    }
    gvItemCls.CurrentPageIndex = ProCode_Weixin_YZItemInfoNew.index;
    gvItemCls.DataTableBing();
}
protected void hidbtnOn_Click(object sender, EventArgs e)
{
    // Moves one page back and clamps at 0, so from page 0 the grid stays on page 0.
    int index = gvItemCls.CurrentPageIndex - 1;
    ProCode_Weixin_YZItemInfoNew.index = index;

    if (index < 0)
    {
        ProCode_Weixin_YZItemInfoNew.index = 0;
    }


    gvItemCls.CurrentPageIndex = ProCode_Weixin_YZItemInfoNew.index;
    gvItemCls.DataTableBing();
    }

/// <summary>
/// Target for deserialising the image upload reply; only response.image_id is read on this page.
/// </summary>
public class ImgDate
    {
        public Response response { get; set; }
        public class Response
        {
            public string image_id { get; set; }

            public string image_url { get; set; }

            public string kdt_id { get; set; }
        }
    }
}
