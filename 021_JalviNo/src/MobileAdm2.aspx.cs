/*
 * Manages the mobile shop page, including its URL, its QR code image, registration of the app with
 * an activation service, and a paged list of carousel pictures. On first load, InitSrvInfo fills
 * the URL box and the two QR images, and the grid is bound. SaveShowMobile and SaveShowApp
 * regenerate the images on button clicks through GetQrCode and GetQrCode2. Settings such as the
 * URL, the QR file name, the shop code and the activation host are read and written as named
 * system parameters through GetValueByPramId and SetValueByPramId. The list buttons use hidId, a
 * 1-based row number that GetRealId maps to the bound row's Id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;

public partial class ProCode_Adm_MobileAdm2 : BasePage
{
    /// <summary>
    /// 手机版图片下路径
    /// </summary>
    private string _dicPath = "../../PhoneWeb/image/";
    //手机端二维码图片名称
    private string _mobileName = "PhoneWeb2.png";
    //手机端APP图片保存路径
    private string _orgdicPath = "../../PhoneWeb/image/";

    //PhoneWeb图片轮播管理BLL类
    private PhonePituresBll bll = new PhonePituresBll();

    #region Page_Load
    /// <summary>
    /// Fields are reset on every request, so postbacks reload _mobileName from the stored
    /// parameter. Without this, GetQrCode would delete the default file instead of the current one.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //初始化页面数据
        if (!IsPostBack)
        {
            // Runs only on the first request. On postbacks, txtWWW keeps the value the user posted
            // back.
            InitSrvInfo();

            //初始化列表、下拉框等控件
            gvOrderList.CurrentPageIndex = 0;
            // Binding starts at page 0 so the list always opens on its first page.
            gvOrderList.DataTableBing();
        }
        else
        {
            //手机端二维码名称
            var name = GetValueByPramId("sys_mobile2_name");
            // An empty stored name falls back to PhoneWeb2.png. GetValueByPramId trims, so a
            // whitespace-only value also counts as empty.
            _mobileName = name == "" ? "PhoneWeb2.png" : name;
        }

        //1-连锁总部，2-连锁门店,3-单体批发,4单体零售,5-便利连锁
        if (GVar.TradeType == "1")
        {
            // Trade type "1" disables QR generation, activation and all picture editing. Every
            // other value enables them. This is recomputed on every request, including postbacks.
            btnMobile.Enabled = false;
            btnApp.Enabled = false;
            btnInsert.Disabled = true;
            btnModify.Disabled = true;
            btnDelete.Disabled = true;
        }
        else
        {
            btnMobile.Enabled = true;
            btnApp.Enabled = true;
            btnInsert.Disabled = false;
            btnModify.Disabled = false;
            btnDelete.Disabled = false;
        }
    }


    /// <summary>
    /// 初始化服务器信息
    /// </summary>
    public void InitSrvInfo()
    {
        //手机端网址
        var phurl = GetValueByPramId("sys_mobile2_rul");
        if (string.IsNullOrEmpty(phurl))
        {
            var basepath = EVMETOR.Common.SIString.TryStr(Request.Url).Trim().ToLower();
            var index = basepath.IndexOf("procode/adm");
            if (index > 0)
            {
                txtWWW.Text = basepath.Substring(0, index).Trim().ToLower() + "phoneweb2/Index.html";
            }
            else
            {
                // The failure text is written into txtWWW itself, so SaveShowMobile would save and
                // encode it unless the user edits the box first.
                txtWWW.Text = "网址截取失败！";
            }
        }
        else
        {
            txtWWW.Text = phurl;
        }
        //手机端二维码名称
        var name = GetValueByPramId("sys_mobile2_name");
        _mobileName = name == "" ? "PhoneWeb2.png" : name;

        // The image and its label are shown only when the QR file named by the parameter exists on
        // disk.
        System.IO.FileInfo file1 = new System.IO.FileInfo(Server.MapPath(_dicPath + _mobileName));
        if (file1.Exists)
        {
            imgMobile.ImageUrl = "~/PhoneWeb/image/" + _mobileName;
            imgMobile.Visible = true;
            lbShow.Visible = true;
        }
        else
        {
            imgMobile.Visible = false;
            lbShow.Visible = false;
        }

        //app
        var appshopCode = GetValueByPramId("wx_shopCode_app");
        // A shop code saved by an earlier successful activation is shown again on first load.
        if (!string.IsNullOrEmpty(appshopCode))
        {
            lblAppMessage.Text = "您的商户号为：" + appshopCode;
        }
        // Download.png is the fixed file name that GetQrCode2 overwrites.
        System.IO.FileInfo fileApp = new System.IO.FileInfo(Server.MapPath("~/PhoneWeb/image/Download.png"));
        if (fileApp.Exists)
        {
            imgApp.ImageUrl = "~/PhoneWeb/image/Download.png";
            imgApp.Visible = true;
            lbShow2.Visible = true;
        }
        else
        {
            imgApp.Visible = false;
            lbShow2.Visible = false;
        }
    }

    /// <summary>
    /// 保存并显示
    /// </summary>
    private void SaveShowMobile()
    {
        // The URL is saved before encoding, so it stays saved even if GetQrCode throws.
        SetValueByPramId("sys_mobile2_rul", txtWWW.Text);

        // GetQrCode deletes the file for the current _mobileName and writes a new, uniquely named
        // file, returning its name.
        var tempName = GetQrCode(txtWWW.Text);

        if (tempName.Trim() != "")
        {
            SetValueByPramId("sys_mobile2_name", tempName);
            // The new name must be recorded before the existence check below, otherwise the
            // deleted old file would be checked.
            _mobileName = tempName.Trim();
        }
        System.IO.FileInfo file = new System.IO.FileInfo(Server.MapPath(_dicPath + _mobileName));
        if (file.Exists)
        {
            imgMobile.ImageUrl = "~/PhoneWeb/image/" + _mobileName;
            imgMobile.Visible = true;
            lbShow.Visible = true;
        }
        else
        {
            imgMobile.Visible = false;
            lbShow.Visible = false;
        }
    }
    private void SaveShowApp()
    {
        #region -----接口配置信息------
        //域名
        if (txtWWW.Text.Trim().IndexOf("phoneweb2") < 0)
        {
            lblAppMessage.Text = "激活失败，原因：网址截取失败！";
            return;
        }
        string shopUrl = txtWWW.Text.Trim().Substring(0, txtWWW.Text.Trim().IndexOf("phoneweb2"));
        //HttpClient(.Net4.0版本)
        var client = new System.Net.Http.HttpClient()
        {
            Timeout = TimeSpan.FromMinutes(2)
        };
        //数据源
        System.Data.SqlClient.SqlConnectionStringBuilder sb = new System.Data.SqlClient.SqlConnectionStringBuilder(EVMETOR.ISHOP4.DAL.DBHelper.ConnectString);
        //商户号
        string shopCode = GetValueByPramId("wx_shopCode_app");
        //商家id
        string wx_shopid = GetValueByPramId("wx_shopid");
        //APP接口版本号(1门店     2连锁）
        string ProductType = GetValueByPramId("TradeVersions");
        //激活服务域名地址
        string orgUrl = GetValueByPramId("app_active_url");
        // An empty app_active_url parameter falls back to the built-in host.
        if (string.IsNullOrEmpty(orgUrl))
        {
            orgUrl = "www.shop-activation.example";
        }
        #endregion

        // Network, timeout, JSON and file errors all land in the same catch below.
        try
        {
            //构造Config实体
            JalviNo.CalteNo.Application.WeiXin.WeiXinConfigurationDTO model = new JalviNo.CalteNo.Application.WeiXin.WeiXinConfigurationDTO()
            {
                ShopCode = shopCode,
                LockNo = JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.LockKey,
                wx_shopid = wx_shopid,
                ProductType = ProductType,
                DataName = sb.InitialCatalog,
                Type = ProductType,      //接口版本 1：Index.aspx  2：Index_Chain.aspx
                RedirectUri = System.Web.HttpUtility.UrlDecode(string.Format("{0}Do.aspx", shopUrl)),
                ReportUri = System.Web.HttpUtility.UrlDecode(string.Format("{0}api/WeiXin/Config", shopUrl)),
                ShopName = JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.ArrLockUser[0].ToString() == "" ? "演示账户" : JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.ArrLockUser[0].ToString(),
                version = "4.0"
            };


            //Json
            var reqContent = new System.Net.Http.StringContent(model.ToString(), System.Text.Encoding.UTF8, "application/json");
            var url = "http://" + orgUrl + "/WebApi/ShopReg/";
            // Blocks the request thread until the service answers or the two-minute client timeout
            // throws into the catch.
            var res = client.PostAsync(url, reqContent).Result;
            // Only status 200 is treated as a reachable service. Any other status offers the
            // replacement-host input instead.
            if (res.StatusCode == System.Net.HttpStatusCode.OK)
            {
                var responseStr = res.Content.ReadAsStringAsync().Result;
                var result1 = Newtonsoft.Json.JsonConvert.DeserializeObject<JalviNo.CalteNo.Application.WeiXin.ApiResult>(responseStr);
                // On success, the returned data becomes the stored shop code used on later page
                // loads.
                if (result1.success)
                {
                    lblAppMessage.Text = "激活成功，您的商户号为：" + result1.data;
                    //保存商户号
                    SetValueByPramId("wx_shopCode_app", result1.data.ToString());
                }
                else
                {
                    // After a 200 reply with success false, execution still continues to
                    // regenerate the download QR code.
                    lblAppMessage.Text = "激活失败，原因：" + result1.message;
                }
            }
            else
            {
                // Reveals the host box and its save button, which btnActiveServerUrl_Click uses to
                // store a new app_active_url.
                txtActiveServerUrl.Visible = true;
                btnActiveServerUrl.Visible = true;
                lblAppMessage.Text = "激活失败，原因：当前服务器不可用,请输入新激活域名地址";
                return;
            }

            GetQrCode2(txtWWW.Text.Trim().Substring(0, txtWWW.Text.Trim().IndexOf("phoneweb2")) + "download.html");
            System.IO.FileInfo fileApp = new System.IO.FileInfo(Server.MapPath(_orgdicPath + "Download.png"));
            if (fileApp.Exists)
            {
                // The file name never changes, so the timestamp query string makes the browser
                // fetch the new image instead of a cached one.
                imgApp.ImageUrl = "~/PhoneWeb/image/Download.png?v=" + DateTime.Now.ToString("yyyyMMddHHmmss");
                imgApp.Visible = true;
                lbShow2.Visible = true;
            }
            else
            {
                imgApp.Visible = false;
                lbShow2.Visible = false;
            }
        }
        catch (Exception ee)
        {
            // Any exception, including one from GetQrCode2 after a successful activation, shows
            // the same server-unavailable message and host box.
            txtActiveServerUrl.Visible = true;
            btnActiveServerUrl.Visible = true;
            lblAppMessage.Text = "激活失败，原因：当前服务器不可用,请输入新激活域名地";
            return;
        }
    }

    #region 生成二维码
    /// <summary>
    /// 生成二维码
    /// </summary>
    /// <param name="QrCodeStr"></param>
    /// <returns></returns>
    public string GetQrCode(string QrCodeStr)
    {
        // Removes the previous QR file; this relies on _mobileName having been restored from the
        // parameter for this request.
        System.IO.FileInfo file1 = new System.IO.FileInfo(Server.MapPath(_dicPath + _mobileName));
        if (file1.Exists)
        {
            System.IO.File.Delete(Server.MapPath(_dicPath + _mobileName));
        }
        // The name is the operator id, a 17-digit millisecond timestamp and "PhoneWeb2.png", so
        // each regeneration gets a fresh file name and avoids stale browser caches.
        string name = GVar.OperId + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "PhoneWeb2.png";
        string savePath = Server.MapPath(_dicPath + name);

        try
        {
            // encode the data using the error correction level.
            Gma.QrCodeNet.Encoding.QrEncoder encoder = new Gma.QrCodeNet.Encoding.QrEncoder(Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.L);
            Gma.QrCodeNet.Encoding.QrCode qrCode = new Gma.QrCodeNet.Encoding.QrCode();
            // Level L is the lowest error correction, giving the smallest symbol. The renderer
            // below draws 5 pixels per module with a two-module quiet zone.
            encoder.TryEncode(QrCodeStr, out qrCode);

            // Encode the matrix to PNG
            Gma.QrCodeNet.Encoding.Windows.Render.GraphicsRenderer gr = new Gma.QrCodeNet.Encoding.Windows.Render.GraphicsRenderer(new Gma.QrCodeNet.Encoding.Windows.Render.FixedModuleSize(5, Gma.QrCodeNet.Encoding.Windows.Render.QuietZoneModules.Two), System.Drawing.Brushes.Black, System.Drawing.Brushes.White);

            // FileMode.Create overwrites any existing file at savePath.
            using (var stream = new System.IO.FileStream(savePath, System.IO.FileMode.Create))
            {
                gr.WriteToStream(qrCode.Matrix, System.Drawing.Imaging.ImageFormat.Png, stream);
            }
        }
        catch (Exception ee)
        {
            // The exception is rethrown, so the caller receives the exception rather than an empty
            // name.
            name = "";
            throw ee;
        }
        return name;
    }
    #endregion
    #region 生成App下载二维码
    /// <summary>
    /// 生成二维码
    /// </summary>
    /// <param name="QrCodeStr"></param>
    /// <returns></returns>
    public string GetQrCode2(string QrCodeStr)
    {
        // Unlike GetQrCode, this always writes to the fixed file Download.png and returns that
        // constant name.
        System.IO.FileInfo file1 = new System.IO.FileInfo(Server.MapPath(_orgdicPath + "Download.png"));
        if (file1.Exists)
        {
            System.IO.File.Delete(Server.MapPath(_orgdicPath + "Download.png"));
        }
        string savePath = Server.MapPath(_orgdicPath + "Download.png");

        try
        {
            // encode the data using the error correction level.
            Gma.QrCodeNet.Encoding.QrEncoder encoder = new Gma.QrCodeNet.Encoding.QrEncoder(Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.L);
            Gma.QrCodeNet.Encoding.QrCode qrCode = new Gma.QrCodeNet.Encoding.QrCode();
            encoder.TryEncode(QrCodeStr, out qrCode);


            // Encode the matrix to PNG
            Gma.QrCodeNet.Encoding.Windows.Render.GraphicsRenderer gr = new Gma.QrCodeNet.Encoding.Windows.Render.GraphicsRenderer(new Gma.QrCodeNet.Encoding.Windows.Render.FixedModuleSize(5, Gma.QrCodeNet.Encoding.Windows.Render.QuietZoneModules.Two), System.Drawing.Brushes.Black,
                System.Drawing.Brushes.White);
            using (var stream = new System.IO.FileStream(savePath, System.IO.FileMode.Create))
            {
                gr.WriteToStream(qrCode.Matrix, System.Drawing.Imaging.ImageFormat.Png, stream);
            }
        }
        catch (Exception ee)
        {
            throw ee;
        }
        return "Download.png";
    }
    #endregion
    #endregion

    #region --事件--
    /// <summary>
    /// Saves the URL box and regenerates the mobile QR image.
    /// </summary>
    protected void btnDownload_Click(object sender, EventArgs e)
    {
        SaveShowMobile();
    }


    /// <summary>
    /// 修改激活服务器的地址
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnActiveServerUrl_Click(object sender, EventArgs e)
    {
        //保存服务器地址
        SetValueByPramId("app_active_url", txtActiveServerUrl.Text.Trim());
        // Only stores the host; the user must press the activate button again to retry.
        txtActiveMessage.Text = "保存成功,请重新激活";
    }

    /// <summary>
    /// App图片下载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnApp_Click(object sender, EventArgs e)
    {
        SaveShowApp();
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// 根据参数ID获取数据库参数
    /// </summary>
    private string GetValueByPramId(string pramId)
    {
        // Values are trimmed, which is why callers compare results against "".
        return CommonBLL.GetSystemValue(pramId).Trim();
    }


    private bool SetValueByPramId(string key, string value)
    {
        //判断是否存在-如果存在更新，不存在，添加
        return CommonBLL.SetSystemValue(key, value);
    }
    #endregion


    #region 列表按钮事件
    /// <summary>
    /// 查询按钮-查询事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        try
        {
            // Each list handler queues the client call TabSelect('Set') before doing anything
            // else.
            RegisterJs("TabSelect('Set');", Page);
            //为了控件分页动态添加时不乱序，初始化时需要排序的操作
            gvOrderList.CurrentPageIndex = 0;
            gvOrderList.DataTableBing();
        }
        catch (Exception ex)
        {
            Alert("查询失败!", Page);
        }
    }
    /// <summary>
    /// 新增按钮-新增事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        try
        {
            RegisterJs("TabSelect('Set');", Page);
            // The dialog size is fixed at 400 by 400 pixels.
            string strParas = "var iWidth=400;var iHeight=400;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
            // A new record is opened with an empty item_no, supFlag=C and type=1. Refreshid passes
            // btnRefresh's client id to the dialog, and Math.random() makes each dialog URL
            // unique. A missing menuId throws here and is reported by the catch.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + strParas + "window.showModalDialog('MobileAdmPictureEdit.aspx?menuId=" + HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString()) + "&item_no=&supFlag=C&type=1&Refreshid=" + btnRefresh.ClientID + "&filter='+Math.random()"
                + ", window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=" + Title + " - 新增;center=yes; scroll=no; resizable=no; status=no');</script>", false);

        }
        catch (Exception ex)
        {
            Alert("打开新增窗口失败!", Page);

        }
    }
    /// <summary>
    /// 编辑按钮-编辑事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        try
        {
            RegisterJs("TabSelect('Set');", Page);
            // hidId holds the selected row's 1-based number, not the record key.
            if (string.IsNullOrWhiteSpace(hidId.Text.Trim()))
            {
                Alert("请选择要修改的数据", Page);
                return;
            }
            // Converts the row number to the record's Id through the currently bound table.
            string realId = GetRealId(hidId.Text.Trim());
            if (string.IsNullOrWhiteSpace(realId))
            {
                Alert("数据不存在", Page);
                return;
            }
            string strParas = "var iWidth=400;var iHeight=400;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + strParas + "window.showModalDialog('MobileAdmPictureEdit.aspx?menuId=" + HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString()) + "&hidId=" + realId + "&Refreshid=" + btnRefresh.ClientID + "&filter='+Math.random()"
                + ", window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=" + Title + "-编辑;center=yes; scroll=no; resizable=no; status=no');</script>", false);

        }
        catch (Exception ex)
        {
            Alert("打开修改窗口失败!", Page);
        }
    }
    /// <summary>
    /// 删除按钮-删除事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {
            var table = gvOrderList.DtSource;
            RegisterJs("TabSelect('Set');", Page);
            if (string.IsNullOrWhiteSpace(hidId.Text.Trim()))
            {
                Alert("请选择要删除的数据", Page);
                return;
            }
            string realId = GetRealId(hidId.Text.Trim());
            if (string.IsNullOrWhiteSpace(realId))
            {
                Alert("数据不存在", Page);
                return;
            }
            // Delete returns an affected count, and zero or less is reported as failure.
            if (this.bll.Delete(realId) <= 0)
            {
                Alert("删除失败", Page);
                return;
            }
            // The grid is rebound so the deleted row disappears before the success alert.
            gvOrderList.DataTableBing();
            Alert("删除成功", Page);

        }
        catch (Exception ex)
        {
            Alert("删除失败", Page);
        }
    }
    #endregion

    #region gvOrderList
    protected void gvOrderList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }

    /// <summary>
    /// gv控件绑定
    /// </summary>
    protected void gvOrderList_Bind()
    {
        // Request["menuId"] searches the query string, form, cookies and server variables in turn.
        // A missing value throws on Trim.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvOrderList);
        //------------分页(要自己写Select的控件需处理)----------
        EVMETOR.ISHOP4.MODEL.PagingBase pagingBase = ColumnsSetting.GetPagingModel(gvOrderList);
        // DataBindGridView fills the same paging model through bll.Select, and SetPagingModel then
        // writes it back to the grid.
        pagingBase = DataBindGridView(pagingBase);

        //特殊处理标题列头（使其差值后依然有排序功能）
        ColumnsSetting.SetPagingModel(pagingBase, gvOrderList);
    }

    public EVMETOR.ISHOP4.MODEL.PagingBase DataBindGridView(EVMETOR.ISHOP4.MODEL.PagingBase pageModel)
    {
        Dictionary<string, string> dictFilter = new Dictionary<string, string>();
        // Data-permission filters are copied first. Dictionary.Add throws if a filter already uses
        // one of the fixed keys added below.
        GetDataGrantConditions(ref dictFilter);
        Dictionary<string, object> dictCondition = new Dictionary<string, object>();
        //数据权限条件加入查询
        if (dictFilter != null && dictFilter.Count > 0)
        {
            foreach (System.Collections.Generic.KeyValuePair<string, string> pair in dictFilter)
            {
                dictCondition.Add(pair.Key, pair.Value);
            }
        }
        dictCondition.Add("LoginBranchNo", GVar.LoginBranchNo);
        dictCondition.Add("OperId", GVar.OperId);
        dictCondition.Add("IsAreaOper", GVar.IsAreaOper.ToString());
        dictCondition.Add("IsBranchLeague", GVar.IsBranchLeague.ToString());
        dictCondition.Add("BranchHeader", GVar.BranchHeader);
        dictCondition.Add("TradeType", GVar.TradeType);
        //关键字
        string keyword = txtItemNo.Text.Trim();
        // The keyword is skipped only when the box still shows the placeholder text; an empty box
        // adds an empty keyword.
        if (txtItemNo.Text != "关键字可输入名称进行查询")
        {
            dictCondition.Add("keyword", keyword);
        }
        bll.Select(pageModel, dictCondition);
        return pageModel;
    }

    #endregion

    /// <summary>
    /// Rebinds the list; its client id is passed to the edit dialogs as Refreshid.
    /// </summary>
    public void btnRefresh_Click(object sender, EventArgs e)
    {
        RegisterJs("TabSelect('Set');", Page);
        gvOrderList.DataTableBing();
    }


    /// <summary>
    /// 根据序号获取该行的主键值
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private string GetRealId(string id)
    {
        // An absent or empty table returns an empty Id, which the callers report as "数据不存在".
        DataTable table = gvOrderList.DtSource;
        if (table == null || table.Rows == null || table.Rows.Count <= 0)
            return string.Empty;
        // The row number is read from hidId.Text, the same value both callers pass in as id. For
        // example, "3" selects Rows[2]["Id"]. A non-numeric or out-of-range number throws, and the
        // callers' catch blocks handle it.
        id = table.Rows[Convert.ToInt32(hidId.Text.Trim()) - 1]["Id"].ToString();
        return id;
    }





}
