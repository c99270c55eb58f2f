/*
 * Creates, copies and edits one supplier or customer record. The query value supFlag picks
 * customer (C) or supplier (S) mode, and type picks edit (3), copy (2) or new. On first load the
 * price levels and drop-down lists are built; then setOrderMessage fills the controls from the
 * stored row, or NewToControl and CopyAdd reset them. The hidden field hidItem decides what
 * btnSave_Click does: non-empty updates, empty inserts. Either way ControlToModel first copies the
 * controls into the page-level model, and after the write the record is reloaded.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL.Reports;
using EVMETOR.ISHOP4.BLL.Reports.Pur;
using EVMETOR.ISHOP4.BLL.Reports.CommInfo;
using System.Reflection;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

public partial class ProCode_Pur_SupplierInputWithOtherInfo : BasePage
{
    #region 变量，属性
    #region
    /// <summary>
    /// Filled by ControlToModel and passed to Insert or Update in btnSave_Click. Web Forms builds a
    /// new page instance per request, so fields ControlToModel does not set (backup_amt and
    /// discount for some sale ways) keep the model's defaults.
    /// </summary>
    t_bd_supcust_info model = new t_bd_supcust_info();
    #endregion
    /// <summary>
    /// Client id of the element in the opening window that is clicked to refresh it. It is kept in
    /// ViewState so it survives postbacks, and reads as "noRefreshid" when none was passed.
    /// </summary>
    public string Refreshid
    {
        get { return Convert.ToString(ViewState["Refreshid"] ?? "noRefreshid"); }
        set { ViewState["Refreshid"] = value; }
    }
    private static string supcustFlag = string.Empty;
    private static bool saveBl = false;
    BDPaymentInfoBll _objPaymentInfoBll = new BDPaymentInfoBll();
    BDItemInfoBll _objItemInfoBll = new BDItemInfoBll();
    BDSupcustInfoBll _objSupcustBll = new BDSupcustInfoBll();
    BDBaseCodeBll _objBasecode = new BDBaseCodeBll();
    BDSupcustClsBll _objSupClsBll = new BDSupcustClsBll();
    BDSupcustItemBll _objSupcustItemBll = new BDSupcustItemBll();
    private SYSOperatorBll _objOperatorBll = new SYSOperatorBll();
    private BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();//分店档案
    private EVMETOR.Common.SIFunctions _comFun = new EVMETOR.Common.SIFunctions();
    #endregion

    #region 页面加载
    #region
    /// <summary>
    /// Runs on every request. Everything inside the IsPostBack test runs only on the first load, so
    /// the price levels, bound lists, tab script and record values are built once and then carried
    /// by view state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        
        // Registered on every request so client script can call the AjaxMethod members ChineseCap,
        // IsExsitItem and IsStockItem of this page.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Pur_SupplierInputWithOtherInfo), Page);
        if (!IsPostBack)
        {
            // 在供应商进入客户档案界面，隐藏按钮
            if (EVMETOR.Common.SIString.TryStr(Request.QueryString["ComPage"]).Trim() == "1")
            {
                btnClose.Visible = false;
            }
            if (Request.QueryString["Refreshid"] != null)
            {
                Refreshid = Request.QueryString["Refreshid"].ToString();
            }
            if (Request.QueryString["supFlag"] != null)
            {
                supcustFlag = Request.QueryString["supFlag"].ToString();
            }
            // Customer mode shows the customer-only fields (credit amount, combined rate, price
            // level list, owning branch, optionally the member card) and hides the supplier ones.
            // In supplier mode the else branch below only locks the branch picker.
            if (Request.QueryString["supFlag"].ToString() == "C")
            {
                ucOther1.PageName = EVMETOR.Common.PageType.Branch;
                lblAccLevel.Visible = false;
                lblAccLevelC.Visible = true;
                lblCreditAmt.Visible = true;
                lblpo_cycle.Visible = false;
                txtCreditAmt.Visible = true;
                txtAccLevel.Visible = false;
                ddlAccLevel.Visible = true;
                txtpo_cycle.Visible = false;
                lblCombRate.Visible = true;
                txtCombRate.Visible = true;
                lblSaleWay.Visible = false;
                ddlSaleWay.Visible = false;
                lblAccLevelS.Visible = false;
                ddlAccLevelS.Visible = false;
                lblOther1.Visible = true;
                //是否使用会员卡：1、使用0、不使用
                if (PubClass.GetSystemValue("wmusevip").Equals("1"))
                {
                    lblvip.Visible = true;
                    ucvip.Visible = true;
                }
                //是否启用零价销售功能
                AddAccLevel("8");
                // Code 8 goes into the list first in every case. When price_data_grant is "0"
                // every level is added in a fixed order, so the list reads 8,0,3,2,5,1,A…H,9,I…L,X
                // and index 5 is code 1, the level NewToControl preselects.
                if (PubClass.GetSystemValue("price_data_grant").Equals("0"))
                {
                    #region
                    AddAccLevel("0");
                    AddAccLevel("3");
                    AddAccLevel("2");
                    AddAccLevel("5");
                    AddAccLevel("1");
                    AddAccLevel("A");
                    AddAccLevel("B");
                    AddAccLevel("C");
                    AddAccLevel("D");
                    AddAccLevel("E");
                    AddAccLevel("F");
                    AddAccLevel("G");
                    AddAccLevel("H");
                    AddAccLevel("9");
                    AddAccLevel("I");
                    AddAccLevel("J");
                    AddAccLevel("K");
                    AddAccLevel("L");
                    AddAccLevel("X");
                    #endregion
                }
                else
                {
                    // Otherwise the operator's price_grant text is padded (with 1s for operator
                    // 1001, 0s for others) and passed to GetString with length 6. Each character
                    // position then gates one group of levels.
                    DataTable dtPrice = _objOperatorBll.SelectOperatorById(GVar.OperId);
                    string price_grant = dtPrice.Rows[0]["price_grant"].ToString().Trim();
                    if (GVar.OperId == "1001")
                    {
                        price_grant = EVMETOR.Common.SIString.GetString(price_grant + "111111", 6);
                    }
                    else
                    {
                        price_grant = EVMETOR.Common.SIString.GetString(price_grant + "000000", 6);
                    }
                    if (price_grant != "" || price_grant != null)
                    {
                        // Position 0 adds code 0, 1 adds 3, 2 adds 2 and 5, 3 adds 1 and A–H, 4
                        // adds 9 and I–L, 5 adds X. For example "101000" yields 8,0,2,5: four
                        // items, so NewToControl's index-5 preselection is skipped.
                        char[] ch = price_grant.ToCharArray();
                        if (ch[0].Equals('1'))
                        {
                            AddAccLevel("0");
                        }
                        if (ch[1].Equals('1'))
                        {
                            AddAccLevel("3");
                        }
                        if (ch[2].Equals('1'))
                        {
                            AddAccLevel("2");
                            AddAccLevel("5");
                        }
                        if (ch[3].Equals('1'))
                        {
                            AddAccLevel("1");
                            AddAccLevel("A");
                            AddAccLevel("B");
                            AddAccLevel("C");
                            AddAccLevel("D");
                            AddAccLevel("E");
                            AddAccLevel("F");
                            AddAccLevel("G");
                            AddAccLevel("H");
                        }
                        if (ch[4].Equals('1'))
                        {
                            AddAccLevel("9");
                            AddAccLevel("I");
                            AddAccLevel("J");
                            AddAccLevel("K");
                            AddAccLevel("L");
                        }
                        if (ch.Length > 5 && ch[5].Equals('1'))
                        {
                            AddAccLevel("X");
                        }
                    }
                }
            }
            else
            {
                // In supplier mode the owning-branch picker is read-only; NewToControl and
                // setOrderMessage fill it.
                ucOther1.ctlEnabled = false;
            }
            //增加这句代码的目的是：能让焦点跳到控件上，而不是tag上面
            RegisterJs("TabShowDivBySupply('divBlock5','btnBaseInfo');", Page);
            // Client script clicks the save button when Enter (key code 13) is pressed while it
            // has focus.
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + btnSave.ClientID + "').click();}");
            //设置当前焦点
            txtOther3.Attributes.Add("onblur", "document.getElementById('" + btnCopy.ClientID + "').focus();");
            AddAttribute();

            // Each tab button posts back only when ShowIsDivBySupply returns true; returning false
            // cancels the click. The numbers 5 to 8 are the same ids used by later
            // ShowIsDivBySupply calls that reopen a tab after a postback.
            btnBaseInfo.Attributes.Add("onclick", "if(!ShowIsDivBySupply(5,'btnBaseInfo')) return false;");
            btnShopCardPicture.Attributes.Add("onclick", "if(!ShowIsDivBySupply(6,'btnShopCardPicture')) return false;");
            btnAccNoPicture.Attributes.Add("onclick", "if(!ShowIsDivBySupply(7,'btnAccNoPicture')) return false;");
            btnSupplyFee.Attributes.Add("onclick", "if(!ShowIsDivBySupply(8,'btnSupplyFee')) return false;");
            // InitUI binds the drop-down lists first. setOrderMessage and NewToControl below
            // assign SelectedValue on them, and a ListControl throws for a value missing from its
            // items.
            InitUI();
            // type 3 edits the record named by item_no, type 2 loads a record and turns it into a
            // copy, and any other value opens a blank new form.
            if (Request.QueryString["type"] == "3")
            {
                if (!String.IsNullOrEmpty(Request.QueryString["item_no"]))
                {
                    hidItem.Text = Request.QueryString["item_no"];
                    lblTitle.Text = "修改";
                    txtSupcustNo.Enabled = false;
                    setOrderMessage(hidItem.Text.Trim());
                    // A record owned by another branch is shown read-only unless the operator is
                    // 1001. DisableControls turns off every control that has an Enabled property,
                    // then only Insert, Copy and Close are turned back on. It runs after
                    // setOrderMessage, so the loaded values stay displayed.
                    if (ucOther1.objNo.Text != GVar.LoginBranchNo && GVar.OperId != "1001")
                    {
                        DisableControls(Page);
                        btnInsert.Enabled = true;
                        btnCopy.Enabled = true;
                        btnClose.Enabled = true;
                    }
                }
            }
            else if (Request.QueryString["type"] == "2")
            {
                // The source record is loaded first, then CopyAdd clears the code, name and sub
                // number and empties hidItem. The next save therefore takes the insert path, with
                // the other values copied.
                hidItem.Text = Request.QueryString["item_no"];
                setOrderMessage(hidItem.Text.Trim());
                CopyAdd();
            }
            else
            {
                NewToControl();
            }
            // Runs after the check-out flag has its final value, so the check-out day and date
            // boxes match the loaded or default flag.
            setPayFlagOjbEnabled();
        }
        //注册CTRL+ENTER的快捷设定
        RegisterJs2("setselect", "selectText();", Page);
        // Like the call above, this runs on every request outside the IsPostBack test, so text
        // selection and key bindings are reinstalled after each postback re-renders the page.
        RegisterJs2("bindKd", "bindTxtKeyDown();", Page);
    }
    #endregion
    #endregion

    #region 增加一个属性
    /// <summary>
    /// Adds a client-side check to the save button. The click is cancelled with an alert when the
    /// telephone text exceeds 18, or the mobile text exceeds 11, as measured by the page's lenB
    /// helper. btnSave_Click repeats the format checks on the server.
    /// </summary>
    private void AddAttribute()
    {
        btnSave.Attributes.Add("onclick", " if(document.getElementById('" + txtSupTel.ClientID + "').value.lenB()>18){alert('电话长度不能大于18位！'); return false;}if(document.getElementById('" + txtOther1.ClientID + "').value.lenB()>11){alert('手机长度不能大于11位！'); return false;}");
        
    }
    #endregion

    #region 手动增加价格等级
    #region
    /// <summary>
    /// Appends one price level to ddlAccLevel by its code; an unknown code adds nothing. No
    /// duplicate check is made here, so callers add each code once; setOrderMessage calls it only
    /// after FindByValue finds the code missing. Call order sets item order, which NewToControl's
    /// index-based preselection depends on.
    /// </summary>
    private void AddAccLevel(string value)
    {
        switch (value)
        {
            case "0":
                ddlAccLevel.Items.Add(new ListItem("进货价", "0"));
                break;
            case "1":
                ddlAccLevel.Items.Add(new ListItem("批发价", "1"));
                break;
            case "2":
                ddlAccLevel.Items.Add(new ListItem("零售价", "2"));
                break;
            case "3":
                ddlAccLevel.Items.Add(new ListItem("当前成本价", "3"));
                break;
            case "5":
                ddlAccLevel.Items.Add(new ListItem("最近售价", "5"));
                break;
            case "8":
                ddlAccLevel.Items.Add(new ListItem("价格为零", "8"));
                break;
            case "9":
                ddlAccLevel.Items.Add(new ListItem("会员价", "9"));
                break;
            case "A":
                ddlAccLevel.Items.Add(new ListItem("批发价1", "A"));
                break;
            case "B":
                ddlAccLevel.Items.Add(new ListItem("批发价2", "B"));
                break;
            case "C":
                ddlAccLevel.Items.Add(new ListItem("批发价3", "C"));
                break;
            case "D":
                ddlAccLevel.Items.Add(new ListItem("批发价4", "D"));
                break;
            case "E":
                ddlAccLevel.Items.Add(new ListItem("批发价5", "E"));
                break;
            case "F":
                ddlAccLevel.Items.Add(new ListItem("批发价6", "F"));
                break;
            case "G":
                ddlAccLevel.Items.Add(new ListItem("批发价7", "G"));
                break;
            case "H":
                ddlAccLevel.Items.Add(new ListItem("批发价8", "H"));
                break;
            case "I":
                ddlAccLevel.Items.Add(new ListItem("会员价2", "I"));
                break;
            case "J":
                ddlAccLevel.Items.Add(new ListItem("会员价3", "J"));
                break;
            case "K":
                ddlAccLevel.Items.Add(new ListItem("会员价4", "K"));
                break;
            case "L":
                ddlAccLevel.Items.Add(new ListItem("会员价5", "L"));
                break;
            case "X":
                ddlAccLevel.Items.Add(new ListItem("配送价", "X"));
                break;
        }
    }
    #endregion
    #endregion

    #region 初始的设定
    #region
    /// <summary>
    /// Binds the delivery-type list from GetLeaguerTypeList("CT"), the sale-way list from base code
    /// SW, and the region list from the classes of the current supFlag. When no delivery types come
    /// back, that list is left unbound.
    /// </summary>
    public void InitUI()
    {
        //初始化配送类型
        DataTable dtSupType;
        dtSupType = _objItemInfoBll.GetLeaguerTypeList("CT");
        if (dtSupType != null && dtSupType.Rows.Count > 0)
        {
            ddlSupType.DataSource = dtSupType;
            ddlSupType.DataTextField = "code_name";
            ddlSupType.DataValueField = "code_id";
            ddlSupType.DataBind();
        }
        else
        {
            ddlSupType.DataSource = null;
        }
        DataTable dtsaleway = _objBasecode.Select("SW");

        // Removes sale way B from the table before binding; DxFilter decides when it is kept.
        DxFilter(dtsaleway);

        ddlSaleWay.DataSource = dtsaleway;
        ddlSaleWay.DataTextField = "code_name";
        ddlSaleWay.DataValueField = "code_id";
        ddlSaleWay.DataBind();

        ddlRegionNo.DataSource = _objSupClsBll.GetLeaguerTypeList(Request.QueryString["supFlag"].ToString());
        ddlRegionNo.DataTextField = "supcust_clsname";
        ddlRegionNo.DataValueField = "supcust_clsno";
        ddlRegionNo.DataBind();

        //门店，不允许修改经营方式
        if (GVar.TradeType == "1")
        {
            ddlSaleWay.Enabled = false;
        }
    }
    #endregion
    #endregion

    #region 新增的设定
    #region
    /// <summary>
    /// Resets the form for a new record. Region and sale way come from the query string (regionNo
    /// for customers, supperNo for suppliers, saleWay for both), falling back to the first item.
    /// lblAutoSet is shown when the mode's auto-numbering setting is not "0", in which case save
    /// can generate a blank code.
    /// </summary>
    private void NewToControl()
    {
        txtSupcustNo.Enabled = true;
        if (Request.QueryString["supFlag"].ToString() == "C")
        {
            if (!string.IsNullOrEmpty(Request.QueryString["regionNo"]))
                ddlRegionNo.SelectedValue = Request.QueryString["regionNo"].ToString();
            else
                ddlRegionNo.SelectedIndex = 0;

            ucOther1.objNo.Text = "";

            string autoSet = PubClass.GetSystemValue("bi_auto_cust_set", "0");
            if (!autoSet.Equals("0"))
            {
                lblAutoSet.Visible = true;
            }
        }

        else
        {
            if (!string.IsNullOrEmpty(Request.QueryString["supperNo"]))
                ddlRegionNo.SelectedValue = Request.QueryString["supperNo"].ToString();
            else
                ddlRegionNo.SelectedIndex = 0;
            
            string autoSet = PubClass.GetSystemValue("bi_auto_sup_set", "0");
            if (!autoSet.Equals("0"))
            {
                lblAutoSet.Visible = true;
            }
            
            ucOther1.objNo.Text = GVar.LoginBranchNo;

            //门店，不允许修改经营方式
            if (GVar.TradeType == "1")
            {
                // In supplier mode with trade type "1", the sale-way list is rebound from
                // SelectInfo("SW","A") and locked. This replaces the list InitUI bound.
                DataTable dtsaleway = _objBasecode.SelectInfo("SW", "A");
                ddlSaleWay.DataSource = dtsaleway;
                ddlSaleWay.DataTextField = "code_name";
                ddlSaleWay.DataValueField = "code_id";
                ddlSaleWay.DataBind();
                ddlSaleWay.Enabled = false;
            }
        }

        if (!string.IsNullOrEmpty(Request.QueryString["saleWay"]))
            ddlSaleWay.SelectedValue = Request.QueryString["saleWay"].ToString();
        else
            ddlSaleWay.SelectedIndex = 0;

        // Supplier sale ways F and C show the guarantee amount and rate fields; F also relabels
        // them.
        if (EVMETOR.Common.SIString.TryStr(Request.QueryString["supFlag"]) == "S")
        {
            if (ddlSaleWay.SelectedValue == "F" || ddlSaleWay.SelectedValue == "C")
            {
                lblBackupAmt.Visible = true;
                txtBackupAmt.Visible = true;
                lblDiscount.Visible = true;
                txtDiscount.Visible = true;
                if (ddlSaleWay.SelectedValue == "F")
                {
                    lblBackupAmt.Text = "保底定额：";
                    lblDiscount.Text = "代销扣率：";
                }
            }
        }
        // Defaults for a new record: credit 0.00, combined rate 1.00, check-out date and period
        // 30, order cycle 7.
        txtCreditAmt.Text = "0.00";
        lblTitle.Text = "新增";
        txtAccLevel.Text = "";
        txtCombRate.Text = "1.00";
        txtCheckOutDate.Text = "30";
        txtCheckOutDay.Text = "30";
        txtOperID.objNo.Text = "";
        txtOperID.objName.Text = "";

        txtOther1.Text = "";
        txtOther3.Text = "";
        txtpo_cycle.Text = "7";
        txtRegType.Text = "";
        txtShopCard.Text = "";
        txtSubNo.Text = "";
        txtSupAcctBack.Text = "";
        txtSupAcctNo.Text = "";
        txtSupAddr.Text = "";
        txtSupcustNo.Text = "";
        txtSupEmail.Text = "";
        txtSupFax.Text = "";
        txtSupMan.Text = "";
        txtSupName.Text = "";
        txtSupTaxNo.Text = "";
        txtSupAcctName.Text = "";
        txtSupTel.Text = "";
        txtZip.Text = "";
        ddlCheckOutFlag.SelectedIndex = 0;
        ddlOrderFlag.SelectedIndex = 0;
        ddlPayFlag.SelectedIndex = 0;
        // Preselects the sixth price level only when more than five exist; with the full customer
        // list that is code 1.
        if (ddlAccLevel.Items.Count > 5)
        {
            ddlAccLevel.SelectedIndex = 5;
        }

        ddlSupType.SelectedIndex = 0;
        // A checked cbxAdd makes a successful save of a new record reset the form for another
        // entry (see the end of btnSave_Click).
        cbxAdd.Enabled = true;
        cbxAdd.Checked = true;
        ucOther1.objNo.Text = GVar.LoginBranchNo;
        txtSupcustNo.Focus();

        txtDiscount.Text = PubClass.FormatRate("0.00");
        txtBackupAmt.Text = PubClass.FormatAmount("0.00");
        // Passing "0.0000" lets the dx_flag rules show a zero guarantee amount when the sale way
        // is B.
        SwitchBackupAmtControl("0.0000");
    }
    #endregion
    #endregion

    #region 复制新增的设定
    #region
    /// <summary>
    /// Turns the loaded record into a template by clearing code, name, sub number, salesperson and
    /// hidItem, so the next save inserts. cbxAdd is unchecked and disabled, so the form is not
    /// reset after that save. The owning branch becomes the login branch.
    /// </summary>
    private void CopyAdd()
    {
        lblTitle.Text = "复制新增";
        cbxAdd.Enabled = false;
        txtSupcustNo.Enabled = true;
        hidItem.Text = "";
        txtSupcustNo.Text = "";
        txtSupName.Text = "";
        txtSubNo.Text = "";
        txtSupcustNo.Focus();
        cbxAdd.Enabled = false;
        cbxAdd.Checked = false;
        txtOperID.objTextShow.Text = "";
        txtOperID.objNo.Text="";

        if (Request.QueryString["supFlag"].ToString() == "C")
        {
            string autoSet = PubClass.GetSystemValue("bi_auto_cust_set").Trim();
            if (!autoSet.Equals("0"))
            {
                lblAutoSet.Visible = true;
            }
        }
        else
        {
            string autoSet = PubClass.GetSystemValue("bi_auto_sup_set").Trim();

            if (!autoSet.Equals("0"))
            {
                lblAutoSet.Visible = true;
            }
        }
        ucOther1.objNo.Text = GVar.LoginBranchNo;
    }
    #endregion
    #endregion

    #region 绑定列表
    /// <summary>
    /// Binds to gridSupplyFee the fee items that getSupplyFee returns for this code as of the
    /// current time. A null or empty result shows the empty label, and the grid is still given the
    /// table.
    /// </summary>
    private void BindItemList(string supNo)
    {
        //获取供应商相关的收费项目
        DataTable dt = _objSupcustItemBll.getSupplyFee(DateTime.Now, supNo);
        if (dt == null || dt.Rows.Count == 0)
        {
            lbSupplyFeeEmpty.Visible = true;
        }
        gridSupplyFee.DtSource = dt;
        gridSupplyFee.DataTableBing();
    }
    #endregion

    #region 把界面信息写入供应商实体类
    #region
    /// <summary>
    /// Copies every control into model before Insert or Update. Customer mode stores the combined
    /// rate in discount and the price level from ddlAccLevel. Supplier mode takes the level from
    /// ddlAccLevelS and writes backup_amt and discount only for sale ways F, C and B. A blank
    /// owning branch is stored as "0000".
    /// </summary>
    private void ControlToModel()
    {
        if (Request.QueryString["supFlag"].ToString() == "C")
        {
            //客户扣率 初始值为1
            model.discount = EVMETOR.Common.SIString.TryDec(txtCombRate.Text.Trim(), 1);
            //价格等级 初始值为0
            model.acc_level = ddlAccLevel.SelectedValue;
            //所属机构     
            if (ucOther1.objNo.Text.Trim() == "")
            {
                model.other1 = "0000";
            }
            else
            {
                model.other1 = ucOther1.objNo.Text.Trim();
            }
        }
        else
        {
            //价格等级
            model.acc_level = ddlAccLevelS.SelectedValue;
            // For any other supplier sale way, backup_amt and discount are not assigned and keep
            // the model's defaults.
            if (ddlSaleWay.SelectedValue == "F" || ddlSaleWay.SelectedValue == "C" || ddlSaleWay.SelectedValue == "B")
            {
                model.backup_amt = EVMETOR.Common.SIString.TryDec(txtBackupAmt.Text.Trim());
                model.discount = EVMETOR.Common.SIString.TryDec(txtDiscount.Text.Trim());
            }
            if (ucOther1.objNo.Text.Trim() == "")
            {
                model.branch_grant = "0000";
            }
            else
            {
                model.branch_grant = ucOther1.objNo.Text.Trim();
            }
        }
        //会员卡
        if (ucvip.objNo.Text.Trim() == "")
        {
            model.vip_card_id = "";
        }
        else
        {
            model.vip_card_id = ucvip.objNo.Text.Trim();
        }
        //所属机构     
        if (ucOther1.objNo.Text.Trim() == "")
        {
            model.other1 = "0000";
        }
        else
        {
            model.other1 = ucOther1.objNo.Text.Trim();
        }
        //结账日期	Decimal 6  	
        model.check_out_date = EVMETOR.Common.SIString.TryDec(txtCheckOutDate.Text.Trim());
        //结账周期
        model.check_out_day = EVMETOR.Common.SIString.TryDec(txtCheckOutDay.Text.Trim());
        //结账方式
        model.check_out_flag = ddlCheckOutFlag.SelectedValue;
        //信用额度
        model.credit_amt = EVMETOR.Common.SIString.TryDec(txtCreditAmt.Text.Trim());
        //客户负责人，供应商联系人	
        model.oper_id = txtOperID.objNo.Text;
        //订货标志
        model.order_flag = ddlOrderFlag.SelectedValue;
        
        // The mobile number is read from txtOther1 and the memo from txtOther3.
        model.mobile = txtOther1.Text;
        model.memo = txtOther3.Text;
        model.pay_flag = ddlPayFlag.SelectedValue;
        //订货周期
        model.po_cycle = EVMETOR.Common.SIString.TryInt(txtpo_cycle.Text.Trim());
        //起用票据
        model.reg_type = txtRegType.Text;
        //经营方式	
        model.sale_way = ddlSaleWay.SelectedValue;
        //营业执号
        model.shopcard = txtShopCard.Text;
        //联行号	
        model.sub_no = txtSubNo.Text;
        //开户银行
        model.sup_acct_back = txtSupAcctBack.Text;
        //账户号码
        model.sup_acct_no = txtSupAcctNo.Text;
        //地址	
        model.sup_addr = txtSupAddr.Text;
        //邮箱，供应商	
        model.sup_email = txtSupEmail.Text;
        //传真号	
        model.sup_fax = txtSupFax.Text;
        //联系人
        model.sup_man = txtSupMan.Text;
        //名称 
        model.sup_name = txtSupName.Text;
        //供应商税号 
        model.sup_tax_no = txtSupTaxNo.Text;
        //帐户名称
        model.sup_acct_name = txtSupAcctName.Text.Trim();
        //电话	
        model.sup_tel = txtSupTel.Text;
        //供应商配送类型
        model.sup_type = ddlSupType.SelectedValue;
        //供应商区域号	
        model.supcust_clsno = ddlRegionNo.SelectedValue;
        //供应商往来标识
        model.supcust_flag = Request.QueryString["supFlag"].ToString();
        //供应商号	
        model.supcust_no = txtSupcustNo.Text;
        //邮政编码
        model.zip = txtZip.Text;

        // The image URLs are app-relative paths set by btnHid_Click or loaded by setOrderMessage;
        // an empty URL is stored when the picture was deleted.
        model.shop_card_picture = img_UpPic.ImageUrl;
        model.sup_accno_picture = img_UpPic2.ImageUrl;
    }
    #endregion
    #endregion

    #region 修改的操作，根据供应商编号查询供应商的信息
    #region
    /// <summary>
    /// Loads one record by mode and code from SelectOrderMessage and copies row 0 into the
    /// controls; with no rows nothing changes. Used for edit and copy on first load, and after
    /// every save so the form shows the stored values. Some columns are read under other names
    /// (sup_man_hidden, sup_tel_hidden, check_out_flag1, sale_way1).
    /// </summary>
    private void setOrderMessage(string strItemNO)
    {
        //获取供应商的其他相关的操作
        DataTable dt = _objSupcustItemBll.SelectOrderMessage(Request.QueryString["supFlag"].ToString(), strItemNO);
        if (dt.Rows.Count > 0)
        {
            if (Request.QueryString["supFlag"].ToString() == "C")
            {
                txtCombRate.Text = PubClass.FormatRate(dt.Rows[0]["discount"].ToString().Trim());

                string strAccLevel = dt.Rows[0]["acc_level"].ToString().Trim();
                // The operator's price grant may not include the stored level. Adding it first
                // keeps the SelectedValue assignment below from throwing.
                if (ddlAccLevel.Items.FindByValue(strAccLevel) == null)
                {
                    AddAccLevel(strAccLevel);
                }
                ddlAccLevel.SelectedValue = strAccLevel;
                string other1 = dt.Rows[0]["other1"].ToString().Trim();
                if (other1 == "")
                {
                    ucOther1.objNo.Text = "0000";
                }
                else
                {
                    ucOther1.objNo.Text = dt.Rows[0]["other1"].ToString().Trim();
                }
                //vip
                string vip = dt.Rows[0]["vip_card_id"].ToString().Trim();
                if (!string.IsNullOrWhiteSpace(vip))
                {
                    ucvip.objNo.Text = dt.Rows[0]["vip_card_id"].ToString().Trim();
                }
                //判断客户是否能修改登录机构
                int busscount = _objSupcustBll.ExistBuss(dt.Rows[0]["supcust_no"].ToString().Trim());
                // Only operator 1001 can change a customer's owning branch, or a login at branch
                // "0000" whose area ExistBranchArear confirms for "0000". Even then, when
                // ExistBuss reports business under the branch, the picker is locked and the
                // message row is shown.
                if ((!GVar.LoginBranchNo.Equals("0000") || !_objBranchBll.ExistBranchArear(GVar.CBranchAearNo.Trim(), "0000"))
                    && GVar.OperId != "1001")
                {
                    ucOther1.ctlEnabled = false;
                }
                else if (busscount > 0 && GVar.LoginBranchNo.Equals("0000"))
                {
                    ucOther1.ctlEnabled = false;
                    lblBranchNo.Text = "此客户已在所属机构下发生业务且未结算完，不能更改所属机构！";
                    trBranchNo.Visible = true;
                }
            }
            else
            {
                //二级价格管理 由不受控制 变成全部不能操作
                ddlAccLevelS.SelectedValue = dt.Rows[0]["acc_level"].ToString().Trim();
                string other1 = dt.Rows[0]["branch_no"].ToString().Trim();
                if (other1 == "")
                {
                    ucOther1.objNo.Text = "0000";
                }
                else
                {
                    ucOther1.objNo.Text = dt.Rows[0]["branch_no"].ToString().Trim();
                }

                // A supplier's owning branch is not editable here, and the sale way is also locked
                // when the record belongs to a branch other than the login branch.
                ucOther1.ctlEnabled = false;
                if (ucOther1.objNo.Text != GVar.LoginBranchNo)
                {
                    ddlSaleWay.Enabled = false;
                }
            }

            txtCreditAmt.Text = PubClass.FormatAmount(dt.Rows[0]["credit_amt"].ToString().Trim());
            txtCheckOutDate.Text = dt.Rows[0]["check_out_date"].ToString().Trim();
            txtCheckOutDay.Text = dt.Rows[0]["check_out_day"].ToString().Trim();
            txtOperID.objNo.Text = dt.Rows[0]["oper_id"].ToString().Trim();
            txtOperID.objName.Text = dt.Rows[0]["oper_name"].ToString().Trim();
            txtOther1.Text = dt.Rows[0]["mobile"].ToString().Trim();
            txtOther3.Text = dt.Rows[0]["memo"].ToString().Trim();
            txtpo_cycle.Text = dt.Rows[0]["po_cycle"].ToString().Trim();
            txtRegType.Text = dt.Rows[0]["reg_type"].ToString().Trim();
            txtShopCard.Text = dt.Rows[0]["shopcard"].ToString().Trim();
            txtSubNo.Text = dt.Rows[0]["sub_no"].ToString().Trim();
            txtSupAcctBack.Text = dt.Rows[0]["sup_acct_back"].ToString().Trim();
            txtSupAcctNo.Text = dt.Rows[0]["sup_acct_no"].ToString().Trim();
            txtSupAddr.Text = dt.Rows[0]["sup_addr"].ToString().Trim();
            txtSupcustNo.Text = dt.Rows[0]["supcust_no"].ToString().Trim();
            txtSupEmail.Text = dt.Rows[0]["sup_email"].ToString().Trim();
            txtSupFax.Text = dt.Rows[0]["sup_fax"].ToString().Trim();
            txtSupMan.Text = dt.Rows[0]["sup_man_hidden"].ToString().Trim();
            txtSupName.Text = dt.Rows[0]["sup_name"].ToString().Trim();
            txtSupTaxNo.Text = dt.Rows[0]["sup_tax_no"].ToString().Trim();
            txtSupAcctName.Text = dt.Rows[0]["sup_acct_name"].ToString().Trim();
            txtSupTel.Text = dt.Rows[0]["sup_tel_hidden"].ToString().Trim();
            txtZip.Text = dt.Rows[0]["zip"].ToString().Trim();
            ddlCheckOutFlag.SelectedValue = dt.Rows[0]["check_out_flag1"].ToString().Trim();
            ddlOrderFlag.SelectedValue = dt.Rows[0]["order_flag"].ToString().Trim();
            ddlPayFlag.SelectedValue = dt.Rows[0]["pay_flag"].ToString().Trim();
            ddlSaleWay.SelectedValue = dt.Rows[0]["sale_way1"].ToString().Trim();

            img_UpPic.ImageUrl = dt.Rows[0]["shop_card_picture"].ToString();
            img_UpPic2.ImageUrl = dt.Rows[0]["sup_accno_picture"].ToString();
            // An image is shown only when a URL is stored; MakeZeroImage then sizes the control
            // from the file on disk.
            if (!string.IsNullOrEmpty(img_UpPic.ImageUrl))
            {
                img_UpPic.Visible = true;
            }
            if (!string.IsNullOrEmpty(img_UpPic2.ImageUrl))
            {
                img_UpPic2.Visible = true;
            }
            MakeZeroImage(img_UpPic);
            MakeZeroImage(img_UpPic2);

            // The stored region may no longer be in the list, so the assignment is wrapped. On
            // failure or an empty value, customers fall back to the first region and suppliers to
            // "QY".
            if (dt.Rows[0]["supcust_clsno"].ToString().Trim() != "")
            {
                try
                {
                    ddlRegionNo.SelectedValue = dt.Rows[0]["supcust_clsno"].ToString().Trim();
                }
                catch (Exception)
                {
                    if (Request.QueryString["supFlag"].ToString() == "C")
                    {
                        ddlRegionNo.SelectedIndex = 0;
                    }
                    else
                    {
                        ddlRegionNo.SelectedValue = "QY";
                    }
                }
            }
            else
            {
                if (Request.QueryString["supFlag"].ToString() == "C")
                {
                    ddlRegionNo.SelectedIndex = 0;
                }
                else
                {
                    ddlRegionNo.SelectedValue = "QY";
                }
            }
            ddlSupType.SelectedValue = dt.Rows[0]["sup_type"].ToString().Trim();
            // On reload this restores the F/C field visibility and fills them from the stored
            // discount and backup_amt.
            if (EVMETOR.Common.SIString.TryStr(Request.QueryString["supFlag"]) == "S")
            {
                if (ddlSaleWay.SelectedValue == "F" || ddlSaleWay.SelectedValue == "C")
                {
                    lblBackupAmt.Visible = true;
                    txtBackupAmt.Visible = true;
                    lblDiscount.Visible = true;
                    txtDiscount.Visible = true;
                    txtDiscount.Text = PubClass.FormatRate(dt.Rows[0]["discount"].ToString().Trim());
                    txtBackupAmt.Text = PubClass.FormatAmount(dt.Rows[0]["backup_amt"].ToString().Trim());
                    if (ddlSaleWay.SelectedValue == "F")
                    {
                        lblBackupAmt.Text = "保底定额：";
                        lblDiscount.Text = "代销扣率：";
                    }
                }
            }
            BindItemList(strItemNO);
            // Runs after the sale way has been set from the record, so the dx rules see the stored
            // sale way and amount.
            SwitchBackupAmtControl(dt.Rows[0]["backup_amt"]);
        }
    }
    #endregion
    #endregion

    #region 设定不能编辑
    /// <summary>
    /// Walks the control tree depth-first. Reflection finds an Enabled property on each control's
    /// type, and where it exists it is set to false, so text boxes, buttons and user controls are
    /// all covered. Controls without the property are skipped, but their children are still
    /// visited.
    /// </summary>
    private void DisableControls(Control control)
    {
        foreach (Control c in control.Controls)
        {
            // Get the Enabled property by reflection.
            Type type = c.GetType();
            PropertyInfo prop = type.GetProperty("Enabled");

            // Set it to False to disable the control.
            if (prop != null)
            {
                prop.SetValue(c, false, null);
            }

            // Recurse into child controls.
            if (c.Controls.Count > 0)
                this.DisableControls(c);
        }
    }
    #endregion

    #region 经营方式的选择
    /// <summary>
    /// Postback handler for the sale-way list. In supplier mode, F and C show the guarantee amount
    /// and rate fields with their own labels and reset both to zero; any other sale way hides them.
    /// SwitchBackupAmtControl then applies the dx_flag override for B.
    /// </summary>
    protected void ddlSaleWay_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (EVMETOR.Common.SIString.TryStr(Request.QueryString["supFlag"]) == "S")
        {
            if (ddlSaleWay.SelectedValue == "F" || ddlSaleWay.SelectedValue == "C")
            {
                lblBackupAmt.Visible = true;
                txtBackupAmt.Visible = true;
                lblDiscount.Visible = true;
                txtDiscount.Visible = true;
                if (ddlSaleWay.SelectedValue == "F")
                {
                    lblBackupAmt.Text = "保底定额：";
                    lblDiscount.Text = "代销扣率：";
                }
                else
                {
                    lblBackupAmt.Text = "保底定额：";
                    lblDiscount.Text = "联营扣率：";
                }
                txtDiscount.Text = PubClass.FormatRate("0.00");
                txtBackupAmt.Text = PubClass.FormatAmount("0.00");
            }
            else
            {
                lblBackupAmt.Visible = false;
                txtBackupAmt.Visible = false;
                lblDiscount.Visible = false;
                txtDiscount.Visible = false;
            }
        }
        SwitchBackupAmtControl("0.0000");
    }
    #endregion

    #region 新增操作
    /// <summary>
    /// Clears hidItem so the next save inserts, resets the form to a blank new record and rearms
    /// cbxAdd.
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        //New
        hidItem.Text = "";
        NewToControl();
        hidBtnState.Text = "";
        cbxAdd.Checked = true;
        cbxAdd.Enabled = true;
    }
    /// <summary>
    /// Overload without parameters that redirects to a new-record form carrying the current sale
    /// way and region. Customers go to SupplierInput.aspx, suppliers to this page.
    /// </summary>
    protected void btnInsert_Click()
    {
        string url = "/ProCode/Pur/SupplierInputWithOtherInfo.aspx?menuId=" + Request.QueryString["menuId"].ToString() + "&item_no=&saleWay=" + ddlSaleWay.SelectedValue + "&supperNo=" + ddlRegionNo.SelectedValue + "&supFlag=S&type=1&Refreshid=" + Refreshid + "&filter='+Math.random()";
        if (Request.QueryString["supFlag"].ToString() == "C")
        {
            url = "/ProCode/Pur/SupplierInput.aspx?menuId=" + Request.QueryString["menuId"].ToString() + "&item_no=&saleWay=" + ddlSaleWay.SelectedValue + "&supperNo=" + ddlRegionNo.SelectedValue + "&supFlag=C&type=1&Refreshid=" + Refreshid + "&filter='+Math.random()";
        }
        Response.Redirect(url);
    }
    #endregion

    #region 复制操作
    /// <summary>
    /// Keeps the current values but clears the identity fields through CopyAdd, so the next save
    /// inserts a copy.
    /// </summary>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        CopyAdd();
        //Copy
        hidBtnState.Text = "";
        txtSupcustNo.Focus();
    }

    /// <summary>
    /// Overload without parameters that redirects to this page in copy mode (type=2) for the
    /// current code.
    /// </summary>
    protected void btnCopy_Click()
    {
        string url = "SupplierInputWithOtherInfo.aspx?menuId=" + Request.QueryString["menuId"].ToString() + "&item_no=" + txtSupcustNo.Text.Trim() + "&supFlag=S&type=2&Refreshid=" + Refreshid + "&filter='+Math.random()";
        Response.Redirect(url);
    }
    #endregion

    #region 保存操作
    #region
    /// <summary>
    /// Saves the form. After the dx stock check and the F rate check, hidItem picks the path:
    /// non-empty updates, empty inserts. Each failed validation alerts, focuses the field and
    /// returns without writing. After a write the record is reloaded and hidBtnState picks the next
    /// step.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The postback re-renders the page, so the tab the user was on (HLastID/HLastName) is
        // reopened first; this also holds when a validation returns early.
        RegisterJs("ShowIsDivBySupply(" + HLastID.Value + ",'" + HLastName.Value + "');", Page);

        try
        {
            //切换经营方式前，检查供应商名下商品库存是否为0
            if (IsDxFunctionOn() && hidChange.Text.Equals("1") && "B".Equals(ddlSaleWay.SelectedValue))
            {
                int num = _objSupcustBll.GetNotZeroStockItemsTotal(this.txtSupcustNo.Text);
                if (num > 0)
                {
                    BasePage.Alert("供应商切换经营方式请确保其名下商品库存为0，对实物库存重请新做采购单进行入库(不可使用盘点等其它单据替代)，以防止结算不准的问题。", Page);
                    return;
                }
            }

            // Sale way F requires a rate between 0 and 1 inclusive. Convert.ToDecimal throws on
            // non-numeric text, which lands in the catch at the end.
            if (ddlSaleWay.SelectedValue == "F")//联营
            {
                if (Convert.ToDecimal(txtDiscount.Text) > 1 || Convert.ToDecimal(txtDiscount.Text) < 0)
                {
                    BasePage.Alert("联营扣率必须大于0且小于1", Page);
                    return;
                }
            }
            //不为空则为修改
            if (hidItem.Text.Trim() != "")
            {
                #region 修改更新
                // Update path: name and check-out period are required; every other check runs only
                // when its field is filled.
                if (txtSupName.Text.Trim() == "")
                {
                    BasePage.Alert("名称不能为空，请输入！", Page);
                    txtSupName.Focus();
                    return;
                }
                if (txtCheckOutDay.Text.Trim() == "")
                {
                    BasePage.Alert("结账周期不能为空，请输入！", Page);
                    txtCheckOutDay.Focus();
                    return;
                }
                // A salesperson code, when given, must pass SYSOperatorBll.Exists.
                if (txtOperID.objNo.Text.Trim() != "")
                {
                    SYSOperatorBll _objOperBll = new SYSOperatorBll();
                    if (!_objOperBll.Exists(txtOperID.objNo.Text.Trim()))
                    {
                        BasePage.Alert("业务员不存在或停用，请重新输入！", Page);
                        txtOperID.objNo.Focus();
                        return;
                    }
                }

                // The mobile must be exactly 11 digits (IsTelephone1), and the telephone must
                // match IsTelephone.
                if (txtOther1.Text.Trim() != "" && !IsTelephone1(txtOther1.Text.Trim()))
                {
                    BasePage.Alert("手机号码不正确，请重新输入！", Page);
                    txtOther1.Focus();
                    return;
                }
                if (txtSupTel.Text.Trim() != "" && !IsTelephone(txtSupTel.Text.Trim()))
                {
                    BasePage.Alert("电话号码不正确，请重新输入！", Page);
                    txtSupTel.Focus();
                    return;
                }

                if (ucOther1.objNo.Text.Trim() != "")
                {
                    if (!_objSupcustBll.ExistBranch(ucOther1.objNo.Text.Trim()))
                    {
                        BasePage.Alert("机构不存在，请重新输入！", Page);
                        ucOther1.objNo.Focus();
                        return;
                    }
                }
                if (PubClass.GetSystemValue("wmusevip").Equals("1") && ucvip.objNo.Text.Trim() != "")
                {
                    if (!_objSupcustBll.ExistVip(ucvip.objNo.Text.Trim()))
                    {
                        BasePage.Alert("会员不存在，请重新输入！", Page);
                        ucvip.objNo.Focus();
                        return;
                    }
                }
                // The model is filled before the shop-card and name checks, because SelectSupName
                // reads model.sup_name and model.supcust_no.
                ControlToModel();

                if (txtShopCard.Text.Trim() != "" && PubClass.GetSystemValue("wm_shop_card").Equals("0"))
                {
                    // When wm_shop_card is "0", the returned list holds the codes already using
                    // this shop card number. An edit passes only when the list is empty or holds
                    // just this record. For example, {S01} while editing S01 passes; {S02} or
                    // {S01,S02} fails.
                    List<string> lstItem = _objSupcustBll.GetExistShopCard(txtShopCard.Text.Trim(), "C");
                    if (lstItem.Count > 0)
                    {
                        bool isExists = lstItem.Exists(x => x == txtSupcustNo.Text.Trim());
                        if (!isExists || lstItem.Count >= 2)
                        {
                            BasePage.Alert("营业执号已经存在，请重新输入！", Page);
                            txtShopCard.Focus();
                            return;
                        }
                    }
                }

                // When the mode's repeat setting is "1", a name already used under another code of
                // the same kind is refused.
                if (Request.QueryString["supFlag"].ToString() == "S")
                {
                    if (PubClass.GetSystemValue("bi_sup_repeat_set").Equals("1"))
                    {
                        if (_objSupcustBll.SelectSupName(model.sup_name, model.supcust_no, "S"))
                        {
                            BasePage.Alert("编码名称[" + model.sup_name + "]已经存在,请重新输入！", Page);
                            txtSupName.Focus();
                            return;
                        }
                    }
                }
                else
                {
                    if (PubClass.GetSystemValue("bi_cust_repeat_set").Equals("1"))
                    {
                        if (_objSupcustBll.SelectSupName(model.sup_name, model.supcust_no, "C"))
                        {
                            BasePage.Alert("编码名称[" + model.sup_name + "]已经存在,请重新输入！", Page);
                            txtSupName.Focus();
                            return;
                        }
                    }
                }

                //返回成功：两种，一种供应商修改经营方式，关闭页面重新更新状态，一种经营方式未修改
                _objSupcustBll.Update(model);
                // hidChange "1" marks a changed sale way. UpdateSaleWay pushes the selected sale
                // way to this supplier's data, and when it reports affected rows an operation log
                // entry is written. Clearing hidChange keeps a later save from repeating this.
                if (hidChange.Text.Trim() == "1")
                {
                    string order_flag = ddlSaleWay.SelectedValue;
                    string supplierNo = txtSupcustNo.Text;
                    int ix = _objSupcustBll.UpdateSaleWay(supplierNo, order_flag);
                    if (ix > 0)
                    {
                        string rMemo = "供应商[" + supplierNo.Trim() + "]变更经营方式，修改为[" + ddlSaleWay.SelectedItem.Text + "]";
                        string rTableName = "t_bd_item_info";
                        // Sale ways C and D log against t_bd_item_info with a memo about deleted
                        // stock records; other sale ways log against t_im_branch_stock.
                        if (order_flag == "C" || order_flag == "D")
                        {
                            rMemo += "且所供商品的经营方式同步变更及库存记录被删除!";
                        }
                        else
                        {
                            rMemo += "且所供商品的经营方式同步变更!";
                            rTableName = "t_im_branch_stock";
                        }
                        PubClass.GetOperLog("供应商变更经营方式", rMemo, "U", supplierNo.Trim(), rTableName, "后台数据库日志");
                    }

                    hidChange.Text = "";
                }
                #endregion    
            }
            else
            {
                #region 新增更新
                // A blank code is allowed only when the mode's auto-numbering setting is neither
                // "" nor "0". AutoSupNo then builds the code from that setting, the selected
                // region and the mode. The result is written into the box so ControlToModel picks
                // it up.
                if (txtSupcustNo.Text.Trim() == "")
                {
                    string autoSet = PubClass.GetSystemValue("bi_auto_sup_set").Trim();
                    if (Request.QueryString["supFlag"].ToString() == "C")
                    {
                        autoSet = PubClass.GetSystemValue("bi_auto_cust_set").Trim();
                    }
                    if (autoSet == "" || autoSet == "0")
                    {
                        BasePage.Alert("编码不能为空，请输入！", Page);
                        txtSupcustNo.Focus();
                        return;
                    }
                    else 
                    {
                        if (ddlRegionNo.SelectedValue.Trim() == "")
                        {
                            BasePage.Alert("请选择区域！", Page);
                            return;
                        }
                        else
                        {
                            txtSupcustNo.Text = _objSupcustBll.AutoSupNo(autoSet, ddlRegionNo.SelectedValue.Trim(), Request.QueryString["supFlag"].ToString());
                        }
                    }
                }

                if (txtOther1.Text.Trim() != "" && !IsTelephone1(txtOther1.Text.Trim()))
                {
                    BasePage.Alert("手机号码不正确，请重新输入！", Page);
                    txtOther1.Focus();
                    return;
                }
                if (txtSupTel.Text.Trim() != "" && !IsTelephone(txtSupTel.Text.Trim()))
                {
                    BasePage.Alert("电话号码不正确，请重新输入！", Page);
                    txtSupTel.Focus();
                    return;
                }
                if (ddlRegionNo.SelectedValue.Trim() == "")
                {
                    BasePage.Alert("请选择区域！", Page);
                    return;
                }
                if (txtSupName.Text.Trim() == "")
                {
                    BasePage.Alert("名称不能为空，请输入！", Page);
                    txtSupName.Focus();
                    return;
                }
                if (txtCheckOutDay.Text.Trim() == "")
                {
                    BasePage.Alert("结账周期不能为空，请输入！", Page);
                    txtCheckOutDay.Focus();
                    return;
                }
                if (txtOperID.objNo.Text.Trim() != "")
                {
                    SYSOperatorBll _objOperBll = new SYSOperatorBll();
                    if (!_objOperBll.Exists(txtOperID.objNo.Text.Trim()))
                    {
                        BasePage.Alert("业务员不存在或停用，请重新输入！", Page);
                        txtOperID.objNo.Focus();
                        return;
                    }
                }

                if (ucOther1.objNo.Text.Trim() != "")
                {
                    if (!_objSupcustBll.ExistBranch(ucOther1.objNo.Text.Trim()))
                    {
                        BasePage.Alert("机构不存在，请重新输入！", Page);
                        ucOther1.objNo.Focus();
                        return;
                    }
                }
                if (PubClass.GetSystemValue("wmusevip").Equals("1") && ucvip.objNo.Text.Trim() != "")
                {
                    if (!_objSupcustBll.ExistVip(ucvip.objNo.Text.Trim()))
                    {
                        BasePage.Alert("会员不存在，请重新输入！", Page);
                        ucvip.objNo.Focus();
                        return;
                    }
                }
                ControlToModel();
                // New codes are checked against both the customer and the supplier files, so a
                // code in use in either file is refused.
                if (_objSupcustBll.Exists(model.supcust_no, "C"))
                {
                    BasePage.Alert("编码[" + model.supcust_no + "]客户档案中已存在,请重新输入！", Page);
                    txtSupcustNo.Focus();
                    return;
                }
                if (_objSupcustBll.Exists(model.supcust_no, "S"))
                {
                    BasePage.Alert("编码[" + model.supcust_no + "]供应商档案中已存在,请重新输入！", Page);
                    txtSupcustNo.Focus();
                    return;
                }
                if (txtShopCard.Text.Trim() != "" && PubClass.GetSystemValue("wm_shop_card").Equals("0"))
                {
                    // For a new record, any existing use of the shop card number refuses the save.
                    if (_objSupcustBll.GetExistShopCard(txtShopCard.Text.Trim(), "C").Count > 0)
                    {
                        BasePage.Alert("营业执号已经存在，请重新输入！", Page);
                        txtShopCard.Focus();
                        return;
                    }
                }

                if (Request.QueryString["supFlag"].ToString() == "S")
                {
                    if (PubClass.GetSystemValue("bi_sup_repeat_set").Equals("1"))
                    {
                        if (_objSupcustBll.SelectSupName(model.sup_name, model.supcust_no, "S"))
                        {
                            BasePage.Alert("编码名称[" + model.sup_name + "]已经存在,请重新输入！", Page);
                            txtSupName.Focus();
                            return;
                        }
                    }
                }
                else
                {
                    if (PubClass.GetSystemValue("bi_cust_repeat_set").Equals("1"))
                    {
                        if (_objSupcustBll.SelectSupName(model.sup_name, model.supcust_no, "C"))
                        {
                            BasePage.Alert("编码名称[" + model.sup_name + "]已经存在,请重新输入！", Page);
                            txtSupName.Focus();
                            return;
                        }
                    }
                }

                _objSupcustBll.Insert(model);
                #endregion
            }
            //此页面是从供应商界面进入的,刷新
            if (EVMETOR.Common.SIString.TryStr(Request.QueryString["ComPage"]).Trim() == "1")
            {
                // When opened from another page (ComPage "1"), the refresh element named by
                // Refreshid in the parent dialog is clicked. Errors are caught in the script, so a
                // missing parent does not stop the page.
                RegisterJs("try{Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["Refreshid"].ToString()) + "').click();}catch(e){}", Page);
            }
            // After a save the code is locked and the record reloaded, so the form shows what was
            // stored, including a generated code.
            txtSupcustNo.Enabled = false;
            //添加一方法刷新
            setOrderMessage(txtSupcustNo.Text.Trim());

            // Only a plain new record (the title NewToControl sets) with cbxAdd checked and no
            // pending button state is reset for another entry.
            if (hidBtnState.Text == "" && lblTitle.Text == "新增" && cbxAdd.Checked)
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "popscript1", "<script>alert('保存成功!');</script>", false);
                btnInsert_Click(sender, e);
            }
            else
            {
                // hidBtnState names the action to follow the save: add resets for a new record,
                // copy keeps the values as a copy, close closes the dialog. Otherwise hidItem
                // takes the saved code, so the next save updates instead of inserting again.
                switch (hidBtnState.Text)
                {
                    case "add":
                        btnInsert_Click(sender, e);
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "popscript1", "<script>alert('保存成功!');</script>", false);
                        txtSupcustNo.Focus();
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "clientScript", "<script>javascript:setDialogTitle(true);</script>", false);
                        break;
                    case "copy":
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "popscript1", "<script>alert('保存成功!');</script>", false);
                        btnCopy_Click(sender, e);
                        txtSupcustNo.Focus();
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "clientScript", "<script>javascript:setDialogTitle(true);</script>", false);
                        break;
                    case "close":
                        btnClose_Click(sender, e);
                        break;
                    default:
                        hidItem.Text = txtSupcustNo.Text.Trim();
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "popscript1", "<script>alert('保存成功!');</script>", false);
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            // Shows a failure alert, then rethrows the exception.
            BasePage.Alert("保存失败!", Page);
            throw ex;
        }
    }
    #endregion
    #endregion

    #region 关闭操作
    //彻底关闭模态对话框
    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Closes the parent window and clicks its refresh element. If that fails, the parent
        // reloads with a random query value so a cached page is not reused. Refreshid is
        // JavaScript-string-encoded before it goes into the script.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>parent.close();try{parent.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Refreshid) + "').click();}catch(e){parent.location.href = parent.location.href  + '?filter='+Math.random();}</script>", false);
    }
    #endregion

    #region 中文转拼音码
    //将中文汉字转化为对应的拼音码（在线交互）
    [AjaxPro.AjaxMethod()]
    public string ChineseCap(string chrstr)
    {
        // Exposed to client script through AjaxPro; returns PubClass.getZJMCode for the given
        // text.
        return PubClass.getZJMCode(chrstr);
    }

    #endregion

    #region 结账方式发生改变
    protected void CheckOutFlag_Changed(object sender, EventArgs e)
    {
        // Reapplies the day and date box rules whenever the check-out flag changes.
        setPayFlagOjbEnabled();
    }
    #endregion

    #region 付款方式处理
    protected void ddlAccLevel_Changed(object sender, EventArgs e)
    {
        // Choosing price level 5 resets the combined rate to 1.00.
        if (ddlAccLevel.SelectedValue == "5")
        {
            txtCombRate.Text = "1.00";
        }
    }
    #endregion

    #region 根据结账方式判断显示规则
    protected void setPayFlagOjbEnabled()
    {
        // Flags 0 and 1 disable both the check-out day and date, 2 enables only the day, 3 only
        // the date, and any other value enables both.
        string selectedValue = ddlCheckOutFlag.SelectedValue;
        switch (selectedValue)
        {
            case "0":
                txtCheckOutDay.Enabled = false;
                txtCheckOutDate.Enabled = false;
                break;
            case "1":
                txtCheckOutDay.Enabled = false;
                txtCheckOutDate.Enabled = false;
                break;
            case "2":
                txtCheckOutDay.Enabled = true;
                txtCheckOutDate.Enabled = false;
                break;
            case "3":
                txtCheckOutDay.Enabled = false;
                txtCheckOutDate.Enabled = true;
                break;
            default:
                txtCheckOutDay.Enabled = true;
                txtCheckOutDate.Enabled = true;
                break;
        }
    }
    #endregion

    #region 联系电话验证
    public bool IsTelephone(string str_telephone)
    {
        // Accepts a 7–8 digit number, optionally preceded by a 3 or 4 digit area code and a
        // hyphen, and optionally followed by a hyphen and a 1–4 digit extension, or 11 digits. For
        // example "010-1234567" and "1234567-89" match.
        return Regex.IsMatch(str_telephone, @"((\d{11})|^((\d{7,8})|(\d{4}|\d{3})-(\d{7,8})|(\d{4}|\d{3})-(\d{7,8})-(\d{4}|\d{3}|\d{2}|\d{1})|(\d{7,8})-(\d{4}|\d{3}|\d{2}|\d{1}))$)");
    }

    //手机号码验证
    public bool IsTelephone1(string str_telephone)
    {
        // Exactly eleven digits and nothing else: "12345678901" matches, while a ten-digit string
        // or one with spaces does not.
        return Regex.IsMatch(str_telephone, "^\\d{11}$");
    }
    #endregion

    #region 判断是否已经存在此供应商/客户的商品
    [AjaxPro.AjaxMethod()]
    public string IsExsitItem(string supNo)
    {
        // Returns the BLL result string to client script unchanged.
        return _objSupcustBll.IsExsitItem(supNo);//供应数量超过0
    }

    [AjaxPro.AjaxMethod()]
    public string IsStockItem(string supNo)
    {
        return _objSupcustBll.IsStockItem(supNo);
    }
    #endregion

    #region 图像的上传和删除

    /// <summary>
    /// 上传照片
    /// </summary>
    protected void btnUpload1_Click(object sender, EventArgs e)
    {
        // Opens UploadImage.aspx modally, passing the client ids of btnHid, hidPageName and
        // hidImg, which btnHid_Click reads, and of btnCloseUpload. PageName SupplierInput marks
        // the shop-card picture.
        string url = "UploadImage.aspx?PageName=SupplierInput&SaveImgPath=Supply&ControParam=" + btnHid.ClientID + "|" + hidPageName.ClientID + "|" + hidImg.ClientID + "&CloseBtn=" + btnCloseUpload.ClientID;
        string var = "var iWidth=720;var iHeight=500;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + var + "window.showModalDialog('" + url + " &filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px;title=" + Title + " - 上传; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    /// <summary>
    /// 上传照片
    /// </summary>
    protected void btnUpload2_Click(object sender, EventArgs e)
    {
        // Same dialog as btnUpload1_Click, but PageName SupplierInput2 and SaveImgPath Supply2
        // mark the account picture.
        string url = "UploadImage.aspx?PageName=SupplierInput2&SaveImgPath=Supply2&ControParam=" + btnHid.ClientID + "|" + hidPageName.ClientID + "|" + hidImg.ClientID + "&CloseBtn=" + btnCloseUpload.ClientID;
        string var = "var iWidth=720;var iHeight=500;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + var + "window.showModalDialog('" + url + " &filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px;title=" + Title + " - 上传; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    /// <summary>
    /// 关闭上传页面
    /// </summary>
    protected void btnCloseUpload_Click(object sender, EventArgs e)
    {
        // Reopens the picture tab (6 or 7) the upload was started from, chosen by hidPageName.
        string PageName = hidPageName.Value;
        if (PageName == "SupplierInput")
        {
            RegisterJs("ShowIsDivBySupply('6','btnShopCardPicture');", Page);
        }
        if (PageName == "SupplierInput2")
        {
            RegisterJs("ShowIsDivBySupply('7','btnAccNoPicture');", Page);
        }
    }

    /// <summary>
    /// 删除图片
    /// </summary>
    protected void btnDelImg1_Click(object sender, EventArgs e)
    {
        // Deletes the file on disk at once. The stored record keeps its URL until the next save
        // writes the now empty ImageUrl through ControlToModel.
        string imgPath = Server.MapPath(img_UpPic.ImageUrl.Trim());
        if (System.IO.File.Exists(imgPath))
        {
            File.Delete(imgPath);
        }
        img_UpPic.ImageUrl = "";
        img_UpPic.Visible = false;
        MakeZeroImage(img_UpPic);
        RegisterJs("ShowIsDivBySupply('6','btnShopCardPicture');", Page);
    }
    #endregion

    #region 收费项目
    protected void gridSupplyFee_Bind()
    {
        // Applies the general column settings to the fee grid.
        ColumnsSetting.SetGeneralColunms(gridSupplyFee);
    }

    /// <summary>
    /// 删除图片
    /// </summary>
    protected void btnDelImg2_Click(object sender, EventArgs e)
    {
        // Same as btnDelImg1_Click for the account picture, reopening tab 7.
        string imgPath = Server.MapPath(img_UpPic2.ImageUrl.Trim());
        if (System.IO.File.Exists(imgPath))
        {
            File.Delete(imgPath);
        }
        img_UpPic2.ImageUrl = "";
        img_UpPic2.Visible = false;
        MakeZeroImage(img_UpPic2);
        RegisterJs("ShowIsDivBySupply('7','btnAccNoPicture');", Page);
    }

    /// <summary>
    /// 地址隐藏按钮触发事件
    /// </summary>
    protected void btnHid_Click(object sender, EventArgs e)
    {
        // Handles the return from the upload dialog. hidPageName picks which image, and the file
        // name from hidImg (backslashes turned into slashes before GetFileName keeps only the
        // name) is placed under ~/Photo/Item/. An empty hidImg leaves the image unchanged; the tab
        // is reopened either way.
        string PageName = hidPageName.Value;
        string ImgPath = hidImg.Value;
        if (PageName == "SupplierInput")
        {
            if (!string.IsNullOrEmpty(ImgPath))
            {
                img_UpPic.Visible = true;
                img_UpPic.ImageUrl = "~/Photo/Item/" + System.IO.Path.GetFileName(ImgPath.Replace('\\', '/'));
                MakeZeroImage(img_UpPic);
            }
            RegisterJs("ShowIsDivBySupply('6','btnShopCardPicture');", Page);
        }
        if (PageName == "SupplierInput2")
        {
            if (!string.IsNullOrEmpty(ImgPath))
            {
                img_UpPic2.Visible = true;
                img_UpPic2.ImageUrl = "~/Photo/Item/" + System.IO.Path.GetFileName(ImgPath.Replace('\\', '/'));
                MakeZeroImage(img_UpPic2);
            }
            RegisterJs("ShowIsDivBySupply('7','btnAccNoPicture');", Page);
        }
    }

    //检查图片大小 过大的图片进行缩放
    private void MakeZeroImage(System.Web.UI.WebControls.Image img)
    {
        // Sizes the Image control to fit within 320×240 keeping its aspect ratio; images below
        // both limits keep their size. The branch compares w/h with 320/240 by cross-multiplying:
        // 800×300 gives 192000 > 96000, so width 320 and height round(320·300/800)=120. For
        // 640×480 the products are equal, so height 240 and width 320. Only the control is sized,
        // not the file.
        if (!string.IsNullOrEmpty(img.ImageUrl))
        {
            string path = Server.MapPath(img.ImageUrl);
            if (System.IO.File.Exists(path))
            {
                // The bitmap is opened only to read its size and is disposed afterwards.
                System.Drawing.Bitmap mp = new System.Drawing.Bitmap(path);
                decimal w = mp.Width;
                decimal h = mp.Height;
                int w1 = 0, h1 = 0;
                if (w >= 320 || h >= 240)
                {
                    if (w * 240 > h * 320)
                    {
                        h1 =Int32.Parse(Math.Round(320 * h / w, 0).ToString());
                        w1 = 320;
                    }
                    else
                    {
                        w1 = Int32.Parse(Math.Round(w * 240 / h, 0).ToString());
                        h1 = 240;
                    }
                }
                else
                {
                    w1 = (int)w;
                    h1 = (int)h;
                }
                img.Width = w1;
                img.Height = h1;
                mp.Dispose();
                mp = null;
            }
        }
    }
    #endregion

    #region 是否启用联营模式
    /// <summary>
    /// 是否启用联营模式
    /// </summary>
    private static Boolean IsDxFunctionOn()
    {
        // Any setting value other than "1" leaves the mode off.
        var mo = PubClass.GetSystemValue("dx_flag", "0");
        Boolean m = "1".Equals(mo);
        return m;
    }

    /// <summary>
    /// 未启用联营模式或联营门店时，除去联营的经营方式
    /// </summary>
    private static void DxFilter(DataTable dt)
    {
        // Sale way B stays in the list only when dx_flag is on and the session is not a league
        // branch (GVar.IsBranchLeague). In every other case rows with code_id B are removed. A
        // null or empty table is left alone.
        if (dt == null || dt.Rows.Count == 0)
        {
            return;
        }
        var m_dxflag = IsDxFunctionOn();
        var m_columname = "code_id";
        var m_val = "B";
        if (m_dxflag)
        {
            if (GVar.IsBranchLeague)
            {
                RemoveRow(dt, m_columname, m_val);
            }
        }
        else
        {
            RemoveRow(dt, m_columname, m_val);
        }

    }

    /// <summary>
    /// 从DataTable除去匹配项
    /// </summary>
    /// <param name="dt">数据项</param>
    /// <param name="columnName">列名</param>
    /// <param name="value">匹配项</param>
    private static void RemoveRow(DataTable dt, String columnName, String value)
    {
        // A table without the column is left unchanged. Delete marks matching rows inside the
        // loop, and AcceptChanges then removes them from Rows, so the bound list never shows them.
        DataColumnCollection cols = dt.Columns;
        if (!cols.Contains(columnName))
        {
            return;
        }
        foreach (DataRow row in dt.Rows)
        {
            if (value.Equals( EVMETOR.Common.SIString.TryStr(row[columnName])))
            {
                row.Delete();
            }
        }
        dt.AcceptChanges();
    }



    /// <summary>
    /// 自身门店，返利类型的联营模式，扣率不可编辑
    /// </summary>
    private void SwitchBackupAmtControl(Object backupAmt)
    {
        // Acts only when dx_flag is on, the page is in supplier mode, the sale way is B and the
        // session is not a league branch. It then hides the rate, shows the guarantee amount with
        // the given value formatted, and sets its label. The value passed is "0.0000" for new
        // records and sale-way changes, and the stored backup_amt on load.
        var m = IsDxFunctionOn();
        if(!m)
        {
            return;
        }

        if( "S" != EVMETOR.Common.SIString.TryStr(Request.QueryString["supFlag"]) )
        {
            return;
        }
        if("B" != ddlSaleWay.SelectedValue)
        {
            return;
        }
        if(BasePage.GVar != null && BasePage.GVar.IsBranchLeague)
        {
            return;
        }

        //    lblBackupAmt==保底金额
        //    txtBackupAmt==保底金额
        //    lblDiscount==扣点
        //    txtDiscount==扣点
        //特将扣点 改成不可修改
        if (lblDiscount.Visible)
        {
            lblDiscount.Visible = false;
        }
        if (txtDiscount.Visible)
        {
            txtDiscount.Visible = false;
        }

        if (!lblBackupAmt.Visible)
        {
            lblBackupAmt.Visible = true;
        }
        if (!txtBackupAmt.Visible)
        {
            txtBackupAmt.Visible = true;
        }
        txtBackupAmt.Text = PubClass.FormatAmount(backupAmt);
        lblBackupAmt.Text = "保底定额：";
    }

    #endregion
}
