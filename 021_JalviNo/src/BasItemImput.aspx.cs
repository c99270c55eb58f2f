/*
 * Code-behind for an item entry page that sets up the form for a new, copied or edited item and
 * can create barcode stock records from branch stock. Page_Load calls InitUI to configure the form
 * from system settings and cookies, then picks a load path from the type query value and finally
 * applies demo limits, query-only mode and menu grants to the buttons. InitUI reads _blWareHouse,
 * so Page_Load must set that field before calling it. The Bind methods fill the supplier, barcode
 * and branch price grids for one item number and toggle the empty-result labels and permission
 * state. GetGoodsStockByItemNo feeds branch stock rows through TransferbarBcodeStock into
 * AddBarcodeStock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Application.Vip;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.PublicComponent;

public partial class ProCode_Bas_BasItemImput : BasePage
{
    /// <summary>
    /// Static, so the value is shared by every instance and request of this page class rather than
    /// kept per user.
    /// </summary>
    private static string strTitle;
    /// <summary>
    /// 当前仓库是不是试营业仓库
    /// </summary>
    public bool _blWareHouse;
    /// <summary>
    /// 全局变量窗口标记
    /// </summary>
    private static string strSupTag = "";
    /// <summary>
    /// 是否启用了自动拆单投产
    /// </summary>
    public bool isOpenAutoProcess;

    /// <summary>
    /// True unless the setting equals "NONE" exactly; a missing setting defaults to "NONE", while a
    /// lowercase "none" still counts as enabled because Equals is case-sensitive.
    /// </summary>
    private bool EnableYearSeason => !"NONE".Equals(PubClass.GetSystemValue(SystemKeyConstants.FeatureYearSeason, "NONE"));

    #region 条码库存生成记录
    /// <summary>
    /// 商品条码库存信息生成
    /// </summary>
    /// <param name="item_no">商品编码</param>
    public void GetGoodsStockByItemNo(string item_no)
    {
        List<t_im_branch_stock> list = new List<t_im_branch_stock>();
        list = _objItemInfoBll.GetGoodsStockByItemNo(item_no);
        // Rows are handed on only when the lookup found at least one; an empty result creates no
        // barcode records and shows no message.
        if (list.Count > 0)
        {
            //调用方法
            AddBarcodeStock(list);
        }
    }
    /// <summary>
    /// 添加录条码批次记录
    /// </summary>
    /// <param name="list"></param>
    public void AddBarcodeStock(List<t_im_branch_stock> list)
    {
        // Starts at 100, a value none of the checks below match, so if every row has zero stock no
        // insert runs and the final alert is shown.
        int version = 100;
        for (int i = 0; i < list.Count; i++)
        {
            // Rows with zero stock are skipped; each remaining row is converted and inserted on
            // its own.
            if (Convert.ToDecimal(list[i].stock_qty) != 0)
            {
                try
                {
                    //添加操作
                    version = _objItemInfoBll.AddBarcodeStock(TransferbarBcodeStock(list[i]));
                }
                catch (Exception)
                {
                    // A failed insert only alerts and the loop carries on with the next row;
                    // version keeps the result of the previous insert.
                    Alert("操作异常，稍后重试", Page);
                }
            }
        }
        // A result of -10 means success, so nothing is shown.
        if (version == -10) //添加成功
        {
            return;
        }
        if (version == 0)
        {
            Alert("稍后重试！", this.Page);
            return;
        }
        // Reached for any result other than -10 or 0, including the untouched starting value 100.
        Alert("生成批次为0的记录！", this.Page);
    }
    /// <summary>
    /// 实体转换操作
    /// </summary>
    /// <param name="list">商品库存相关参数实体</param>
    /// <returns>条码实体</returns>
    public t_im_barcode_stock TransferbarBcodeStock(t_im_branch_stock list)
    {
        t_im_barcode_stock barBcodeStock = null;
        // A null stock row yields null instead of a barcode record.
        if (list != null)
        {
            barBcodeStock = new t_im_barcode_stock();
            barBcodeStock.item_no = list.item_no;
            barBcodeStock.branch_no = list.branch_no;
            // Each generated record uses the fixed barcode value "0", so one record per item and
            // branch is produced from the branch total.
            barBcodeStock.item_barcode = "0";
            barBcodeStock.stock_qty = list.stock_qty;
            barBcodeStock.produce_date = DateTime.Now;
            // Validity is 50 days after the production time, both taken from the server clock at
            // conversion time.
            barBcodeStock.valid_date = DateTime.Now.AddDays(50);
        }
        return barBcodeStock;
    }
    #endregion
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page class with AjaxPro on every request so client script can call its
        // AJAX methods.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Bas_BasItemImput), Page);
        PostBackTrigger post = new PostBackTrigger();
        post.ControlID = upLoadImg.UniqueID;
        // Makes postbacks from the upload control full postbacks instead of UpdatePanel partial
        // ones, because file uploads are not sent by partial postbacks.
        UpdatePanel1.Triggers.Add(post);
        if (!IsPostBack)
        {

            // The marker is shown only when bi_sub_have_set is not "1".
            if (PubClass.GetSystemValue("bi_sub_have_set") != "1")
            {
                zbm.Text = "*";
            }
            else
            {
                zbm.Text = "";
            }

            #region --使激活的DIV项能记住光标位置
            // These fields are set only on the first load; on postbacks they keep their default
            // false. They must be set before InitUI, which reads _blWareHouse.
            _blWareHouse = PubClass.GetSystemValue("systrialwarehouse").Trim().Equals("1");
            isOpenAutoProcess = PubClass.GetSystemValue("Open_Auto_Process", "0").Trim().Equals("1");
            RegisterJs("TabShowDiv('divBlock1','btn1ItemInfo');", Page);
            #endregion


            // Keeps the default Refreshid unless the query string supplies one, which then
            // overrides it.
            hidRefreshid.Value = Refreshid;
            if (Request.QueryString["Refreshid"] != null)
            {
                Refreshid = Request.QueryString["Refreshid"].ToString();
                hidRefreshid.Value = Refreshid;
            }

            //商品资料格式，以控件子项形式问题（UCBaseCode 控件继承的）；现将按钮设为不可点击状态；控制标记
            if (Request.QueryString["CommPage"] != null && Request.QueryString["CommPage"].ToString() == "1")
            {
                RegisterJs2("hct", "$('#btnClose').hide();", Page);
            }

            //页面msg样式HtmlAnchor的所有按钮方法
            btn1ItemInfo.Attributes.Add("onclick", "if(!ShowIsDiv(1,'btn1ItemInfo')) return false;");
            btn1Attribute.Attributes.Add("onclick", "if(!ShowIsDiv(2,'btn1Attribute')) return false;");
            btn1PriceAttribute.Attributes.Add("onclick", "if(!ShowIsDiv(3,'btn1PriceAttribute')) return false;");
            btn1AuxiliaryAttributes.Attributes.Add("onclick", "if(!ShowIsDiv(5,'btn1AuxiliaryAttributes')) return false;");
            btn1Supcust.Attributes.Add("onclick", "if(!ShowIsDiv(7,'btn1Supcust')) return false;");
            btn1Picture.Attributes.Add("onclick", "if(!ShowIsDiv(6,'btn1Picture')) return false;");
            btnCustomer.Attributes.Add("onclick", "if(!ShowIsDiv(8,'btnCustomer')) return false;");
            btn1BranchPrice.Attributes.Add("onclick", "if(!ShowIsDiv(9,'btn1BranchPrice')) return false;");
            btn1ZdyAttribute.Attributes.Add("onclick", "if(!ShowIsDiv(11,'btn1ZdyAttribute')) return false;");

            //动态控件控制限制按钮
            ddlListStockType.Attributes.Add("onchange", "checkListStockType()");
            // ComparisonValue runs before the save postback, but its return value does not cancel
            // it.
            btnSave.Attributes.Add("onclick", "ComparisonValue()");


            // Sets up the controls before the type branches below fill them, so the loaded values
            // land on controls that are already configured.
            InitUI();   //初始化控件，方便新增，修改数据
            initWeightInfo(); //称重部分显示隐藏
            if (PubClass.GetSystemValue("item_batch").Equals("1"))
            {
                ddlListStockType.Enabled = true;//从库存生成批号 默认为启用可修改  库存批号1=下拉框选择商品条码批号总和表 
            }
            // type 3 edits an existing item, type 2 copies an item into a new entry, and any other
            // value, including none, starts a blank entry.
            if (Request.QueryString["type"] == "3")   //修改或查看是进来的？？
            {
                //传来的商品编码是编辑用的？
                if (!string.IsNullOrEmpty(Request.QueryString["item_no"]))
                {
                    hidItem.Value = Request.QueryString["item_no"];
                    strTitle = "修改商品";

                    //页面经过初始化的样式控件
                    txtItemNo.Enabled = false;   //禁用
                    //获取Session本业操作单据状态
                    setOrderMessage(hidItem.Value.Trim());

                    // When item_price_Info is not "1", all price fields and the margin rate are
                    // locked while editing.
                    if (!PubClass.GetSystemValue("item_price_Info").Equals("1"))
                    {
                        txtPrice.Enabled = false;
                        txtSalePrice.Enabled = false;
                        txtBasePrice.Enabled = false;
                        txtVipPrice.Enabled = false;
                        txtVipPrice2.Enabled = false;
                        txtVipPrice3.Enabled = false;
                        txtVipPrice4.Enabled = false;
                        txtVipPrice5.Enabled = false;
                        txtSchemePrice.Enabled = false;
                        //20170603 相同的分类下新增（增加此控件）
                        txtMlRate.Enabled = false;

                    }
                }
            }
            else if (Request.QueryString["type"] == "2") //新增（当前所选择的商品的基本信息都会复制到新增界面中）
            {
                hidItem.Value = Request.QueryString["item_no"];
                //获取Session本业操作单据状态
                setOrderMessage(hidItem.Value.Trim());
                // The source item number stays in hidItem so CopyAdd can read the item being
                // copied.
                CopyAdd();
            }
            else
            {
                NewToControl();  //初始化数据
            }
            //商品数量和天数限制
            if (BasePage.GVar.IsDemo)
            {
                DateTime se = DateTime.Now.Date;
                // SysNewDate is parsed only when it is longer than nine characters; otherwise the
                // start date stays today and the day count is 0.
                if (!(String.IsNullOrEmpty(BasePage.GVar.SysNewDate)))
                {
                    if (BasePage.GVar.SysNewDate.Length > 9)
                    {
                        string d = BasePage.GVar.SysNewDate;
                        se = Convert.ToDateTime(d);
                    }
                }
                //展开页面几天了
                int days = (DateTime.Now - se).Days;
                //当前商品种类的数量
                int fl = _objItemInfoBll.GetItemCount();  //查询总的商品数量（T_BD_ITEMINFO商品的表之下）
                // Example: a SysNewDate 12 days back gives days 12, which blocks adding even with
                // fewer than 100 items; likewise 100 or more items block it on any day.
                if (days > 10 || fl >= 100)   //演示版：安装超过10天不能新增
                {
                    // New and copy modes lock the whole form and saving; other modes only lose the
                    // insert and copy buttons, so existing items can still be saved.
                    if (Request.QueryString["type"] == "1" || Request.QueryString["type"] == "2")
                    {
                        lblMsg.Text = days > 10 ? "演示版：安装超过10天不能新增" : "演示版：记录超过100不能新增";
                        btnSave.Enabled = false;
                        btnInsert.Enabled = false;
                        btnCopy.Enabled = false;
                        pnlData.Enabled = false;
                        cbxAdd2.Visible = false;
                    }
                    else
                    {
                        btnInsert.Enabled = false;
                        btnCopy.Enabled = false;
                    }
                }
            }
            #region --查询权限
            operation = Request.QueryString["operation"];
            if (operation != null)
            {
                // Query-only mode turns off every editing control, including the upload buttons
                // found inside the upload user control.
                if (operation == "ItemQuery") //数据类型
                {
                    //禁用所有修改的，本身只能查看
                    btnInsert.Enabled = false;
                    btnCopy.Enabled = false;
                    btnUp.Enabled = false;
                    btnDown.Enabled = false;
                    btnSave.Enabled = false;
                    cbxCheckItem.Enabled = false;
                    cbxAdd2.Enabled = false;
                    btnAddBarcode.Enabled = false;
                    btn1DelBarcode.Enabled = false;
                    btn1AddSup.Enabled = false;
                    btn1DelSup.Enabled = false;
                    upLoadImg.FindControl("btnUpPic").Visible = false;
                    upLoadImg.FindControl("btnDelPic").Visible = false;
                    upLoadImg.FindControl("fud_UpPic").Visible = false;
                    table2.Style.Add("display", "none");   //禁用一个控件
                    //买场专用   20171009
                    if (GVar.TradeType == "1" || GVar.LoginBranchNo == "0000")
                    {
                        btn1BranchPrice.Visible = true;
                    }
                    else
                    {
                        btn1BranchPrice.Visible = false;
                    }
                    // The supplier tab stays visible only for login branch "0000" when the
                    // operator is not an area operator.
                    if (GVar.LoginBranchNo == "0000" && !GVar.IsAreaOper)
                    {
                        btn1Supcust.Visible = true;
                    }
                    else
                    {
                        btn1Supcust.Visible = false;
                    }

                }
            }
            #endregion
        }

        //需要用户的权限进行更改（传参）
        string menuId = Request.QueryString["menuId"];
        // Runs on every request, postbacks included, so the save button's grant state is reapplied
        // each time.
        System.Data.DataRow gDGrant = BasePage.GetUserGrant(menuId);
        //按钮查看权限
        if (gDGrant == null || gDGrant["grant1"].ToString().Trim() == "0")
        {
            // A missing grant row or grant1 of "0" disables saving for every operator except id
            // "1001".
            if (BasePage.GVar.OperId != "1001")
            {
                btnSave.Enabled = false;
            }
        }
        // Registered on every request so the select and key-down script bindings are restored
        // after postbacks.
        RegisterJs2("setselect", "selectText();", Page);
        RegisterJs2("bindKd", "bindTxtKeyDown();", Page);
    }



    /// <summary>
    /// 页面各控件初始化
    /// 判断哪些控件中包含进此页面
    /// </summary>
    public void InitUI()
    {

        #region 初始化自定义属性选择范围数据源

        // Each item_pro_codeN setting turns custom attribute N on when it starts with "1"; the
        // label text is taken from the third character on.
        string ProCode1 = PubClass.GetSystemValue("item_pro_code1").Trim();
        string ProCode2 = PubClass.GetSystemValue("item_pro_code2").Trim();
        string ProCode3 = PubClass.GetSystemValue("item_pro_code3").Trim();
        string ProCode4 = PubClass.GetSystemValue("item_pro_code4").Trim();
        string ProCode5 = PubClass.GetSystemValue("item_pro_code5").Trim();
        string ProCode6 = PubClass.GetSystemValue("item_pro_code6").Trim();
        string ProCode7 = PubClass.GetSystemValue("item_pro_code7").Trim();
        string ProCode8 = PubClass.GetSystemValue("item_pro_code8").Trim();
        string ProCode9 = PubClass.GetSystemValue("item_pro_code9").Trim();
        string bracode7 = PubClass.GetSystemValue("auto_pro_code7").Trim();
        string bracode8 = PubClass.GetSystemValue("auto_pro_code8").Trim();
        string bracode9 = PubClass.GetSystemValue("auto_pro_code9").Trim();

        string pstring = "";
        int num = 0;

        #region --自定义属性页面控制
        if (ProCode1.StartsWith("1"))
        {
            lbZdy1.Visible = true;
            txtProCode1.Visible = true;
            // Substring(2) needs the setting to be at least two characters long; for an example
            // value "1|Size" the label becomes "Size：".
            pstring = ProCode1.Substring(2);
            lbZdy1.Text = pstring.ToString().Trim() + "：";
            pstring = "";
            // num counts the enabled attributes; if it stays 0 the custom attribute tab button is
            // hidden.
            num = num + 1;
        }
        else
        {
            // Disabled attributes hide their whole table row, not just the label and text box.
            trProCode1.Visible = false;
        }
        if (ProCode2.StartsWith("1"))
        {
            lbZdy2.Visible = true;
            txtProCode2.Visible = true;
            pstring = ProCode2.Substring(2);
            lbZdy2.Text = pstring.ToString().Trim() + "：";
            pstring = "";
            num = num + 1;
        }
        else
        {
            trProCode2.Visible = false;
        }
        if (ProCode3.StartsWith("1"))
        {
            lbZdy3.Visible = true;
            txtProCode3.Visible = true;
            pstring = ProCode3.Substring(2);
            lbZdy3.Text = pstring.ToString().Trim() + "：";
            pstring = "";
            num = num + 1;
        }
        else
        {
            trProCode3.Visible = false;
        }
        if (ProCode4.StartsWith("1"))
        {
            lbZdy4.Visible = true;
            txtProCode4.Visible = true;
            pstring = ProCode4.Substring(2);
            lbZdy4.Text = pstring.ToString().Trim() + "：";
            pstring = "";
            num = num + 1;
        }
        else
        {
            trProCode4.Visible = false;
        }
        if (ProCode5.StartsWith("1"))
        {
            lbZdy5.Visible = true;
            txtProCode5.Visible = true;
            pstring = ProCode5.Substring(2);
            lbZdy5.Text = pstring.ToString().Trim() + "：";
            pstring = "";
            num = num + 1;
        }
        else
        {
            trProCode5.Visible = false;
        }
        if (ProCode6.StartsWith("1"))
        {
            lbZdy6.Visible = true;
            txtProCode6.Visible = true;
            pstring = ProCode6.Substring(2);
            lbZdy6.Text = pstring.ToString().Trim() + "：";
            pstring = "";
            num = num + 1;
        }
        else
        {
            trProCode6.Visible = false;
        }
        if (ProCode7.StartsWith("1"))
        {
            lbZdy7.Visible = true;
            ucProCode7.Visible = true;
            pstring = ProCode7.Substring(2);
            lbZdy7.Text = pstring.ToString().Trim() + "：";
            pstring = "";
            num = num + 1;
            // Attribute 7 always shows the picker control; the free-text box appears only when
            // auto_pro_code7 is "1".
            txtProCode7.Visible = bracode7 == "1";
        }
        else
        {
            trProCode7.Visible = false;
        }
        // year is computed at most once for attributes 8 and 9, because ?? reads EnableYearSeason
        // only while year is still null.
        bool? year = null;
        if (ProCode8.StartsWith("1"))
        {
            lbZdy8.Visible = true;
            year = year ?? EnableYearSeason;
            // With year/season enabled, the picker is shown and the text box hidden; with it
            // disabled, only the text box is shown.
            txtProCode8.Visible = !year.Value;
            ucProCode8.Visible = !txtProCode8.Visible;


            pstring = ProCode8.Substring(2);
            lbZdy8.Text = pstring.ToString().Trim() + "：";
            pstring = "";
            num = num + 1;
            // When the picker is in use, the text box can still appear next to it if
            // auto_pro_code8 is "1".
            if (!txtProCode8.Visible)
            {
                txtProCode8.Visible = bracode8 == "1";
            }
        }
        else
        {
            trProCode8.Visible = false;
        }
        if (ProCode9.StartsWith("1"))
        {
            lbZdy9.Visible = true;
            year = year ?? EnableYearSeason;
            txtProCode9.Visible = !year.Value;
            ucProCode9.Visible = !txtProCode9.Visible;

            pstring = ProCode9.Substring(2);
            lbZdy9.Text = pstring.ToString().Trim() + "：";
            pstring = "";
            num = num + 1;
            // Same rule as attribute 8, driven by auto_pro_code9.
            if (!txtProCode9.Visible)
            {
                txtProCode9.Visible = bracode9 == "1";
            }
        }
        else
        {
            trProCode9.Visible = false;
        }
        if (num == 0)
        {
            btn1ZdyAttribute.Visible = false;
        }
        #endregion

        #endregion

        #region --特殊商品列表的显示
        // Appended after any item types already in the list, with value "4".
        ddlItemType.Items.Add(new ListItem("自动转货", "4")); //数量增减的关联转货品

        string strPro = PubClass.GetSystemValue("Is_GetGoodsInfo", "");
        // An empty Is_GetGoodsInfo setting checks the box; otherwise only the value "1" checks it.
        if (String.IsNullOrEmpty(strPro)) //没有设置根据条码取资料
        {
            //默认为选中状态
            cbxCheckItem.Checked = true;
        }
        else
        {
            cbxCheckItem.Checked = strPro == "1" ? true : false;
        }
        #endregion

        #region 店仓控制
        string strSys = BasePage.GVar.business_type;
        // The trial flag box is hidden for business type "1" or when the warehouse is not a trial
        // one; either condition alone hides it.
        if (strSys == "1") //商超
        {
            ckTryflag.Visible = false;
        }
        if (!_blWareHouse) //如果不是试营业仓库，则此字段隐藏不可见
        {
            ckTryflag.Visible = false;
        }
        // Business type "2" hides the trNF1 row and the tdNF1 cell.
        if (strSys == "2") //店
        {
            trNF1.Visible = false;
            tdNF1.Visible = false;
        }
        #endregion


        #region  页面控件 Cookie 信息保存

        // A cookie value of "1" checks the box and any other value unchecks it; with no cookie the
        // box keeps its markup default.
        if (Request.Cookies["cbxAdd"] != null)
            cbxAdd.Checked = Request.Cookies["cbxAdd"].Value == "1" ? true : false;
        if (Request.Cookies["cbxuploadwxshop"] != null)
            cbxuploadwxshop.Checked = Request.Cookies["cbxuploadwxshop"].Value == "1" ? true : false;
        if (Request.Cookies["cbxAdd2"] != null)
            cbxAdd2.Checked = Request.Cookies["cbxAdd2"].Value == "1" ? true : false;
        if (Request.Cookies["cbxPrice"] != null)
            cbxPrice.Checked = Request.Cookies["cbxPrice"].Value == "1" ? true : false;

        #endregion
        List<System.Linq.Expressions.Expression<Func<MilkStageDefineDTO, bool>>> queryList = new List<System.Linq.Expressions.Expression<Func<MilkStageDefineDTO, bool>>>();
        MilkStageDefineAppService userDefineService = new MilkStageDefineAppService();
        List<MilkStageDefineDTO> lstDefineDTOs = new List<MilkStageDefineDTO>();
        int totalCount = 0;
        // An empty filter list and null paging and sorting arguments load all milk stage
        // definitions; totalCount is filled by reference and not used here.
        lstDefineDTOs = userDefineService.LoadData(queryList, null, null, null, null, ref totalCount);

        ddMilkStage.DataSource = lstDefineDTOs;
        ddMilkStage.DataValueField = "milkstage_no";
        ddMilkStage.DataTextField = "milkstage_name";
        ddMilkStage.DataBind();
        // The list is bound but left disabled, so it shows the value without letting the user
        // change it.
        ddMilkStage.Enabled = false;
    }


    #region 数据表格的数据源加载事件

    protected void hidSupList_Click(object sender, EventArgs e)
    {
        // Reopens the supplier tab after this postback so the user stays on the same section.
        RegisterJs("TabShowDiv('divBlock7','btn1Supcust');", Page);
    }
    /// <summary>
    /// 初始化供应商商品列表
    /// </summary>
    /// <param name="itemNo"></param>
    private void BindSupList(string itemNo)
    {
        DataTable dt = _objSupBll.SelectSupList(itemNo);
        if (dt.Rows.Count < 1 || dt.Rows == null)
        {
            // The empty-list label is shown when there are no rows, but the grid is bound either
            // way.
            lblSupAlert.Visible = true;
        }
        gvSupList.DtSource = dt;
        gvSupList.DataTableBing();

        #region 供应商列表权限控制

        // The permission check uses the supplier number typed in the form, not the item number
        // passed in.
        string branch_no = txtSupNo.objNo.Text.Trim();
        //是否生成供应商列表
        var queryList = new Dictionary<string, string>();
        // Keys added below must not already be added by GetDataGrantConditions, because
        // Dictionary.Add throws on a duplicate key.
        GetDataGrantConditions(ref queryList);

        queryList.Add("LoginBranchNo", BasePage.GVar.LoginBranchNo);
        queryList.Add("OperId", BasePage.GVar.OperId);
        queryList.Add("IsAreaOper", BasePage.GVar.IsAreaOper.ToString());
        queryList.Add("IsBranchLeague", BasePage.GVar.IsBranchLeague.ToString());
        queryList.Add("BranchHeader", BasePage.GVar.BranchHeader);
        queryList.Add("TradeType", BasePage.GVar.TradeType);
        // When no match exists for this branch with the login conditions, the supplier grid and
        // its add and delete buttons are disabled and the remark label is shown; otherwise all are
        // enabled again.
        if (!(_objSupcustBll.ExistsByBranch(branch_no, "S", queryList)))
        {
            gvSupList.Enabled = false;
            btn1AddSup.Enabled = false;
            btn1DelSup.Enabled = false;
            labRemark.Visible = true;
        }
        else
        {
            gvSupList.Enabled = true;
            btn1AddSup.Enabled = true;
            btn1DelSup.Enabled = true;
            labRemark.Visible = false;
        }
        
        #endregion


    }
    /// <summary>
    /// 初始化商品条码列表
    /// </summary>
    /// <param name="itemNo"></param>
    /// <returns></returns>
    private void BindBarcodeList(string itemNo)
    {
        DataTable dt = _objItemBarcodeBll.selBarcodeFlag(itemNo);
        // The label is shown exactly when the barcode query returns no rows.
        lblBarcode.Visible = dt.Rows.Count < 1 || dt.Rows == null;
        gvBarcodeList.DtSource = dt;
        gvBarcodeList.DataTableBing();
    }
    /// <summary>
    /// 初始化商品卖场列表
    /// </summary>
    /// <param name="itemNo"></param>
    /// <returns></returns>
    private void BindBranchList(string itemNo)
    {
        string branch_no = BasePage.GVar.LoginBranchNo;
        string tradetype = BasePage.GVar.TradeType;
        // Super grant applies only when the super_grant_flag setting is "1" and the session's
        // SuperGrant_flag is also set.
        bool superConfig = PubClass.GetSystemValue("super_grant_flag", "0") == "1" && BasePage.GVar.SuperGrant_flag ? true : false;//判断超级管理员参数是否开启
        // An area operator logged in at branch "0000" queries with the area number and trade type
        // "99" in place of the login branch and trade type.
        if (branch_no == "0000" && BasePage.GVar.IsAreaOper)//区域中心管理员登录
        {
            branch_no = BasePage.GVar.CBranchAearNo;
            tradetype = "99";
        }
        DataTable dt = _objItemInfoBll.GetBranchPrice(itemNo, branch_no, tradetype, superConfig);
        // An empty result shows the no-price message, and the grid is still bound with the empty
        // table.
        if (dt.Rows.Count < 1 || dt.Rows == null)
        {
            lblBranchPrice.Visible = true;
            lblBranchPrice.Text = "没有与商品对应的分店价格或无查看权限";
        }
        gvBranchList.DtSource = dt;
        gvBranchList.DataTableBing();
    }

    #endregion
}
