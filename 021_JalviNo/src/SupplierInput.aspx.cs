/*
 * Maintains one supplier record (supFlag "S") or customer record (supFlag "C") and that record's
 * list of item prices. On the first load, Page_Load shows or hides controls by flag and fills the
 * drop-down lists. Then, by the query type, it loads a record for editing (type 3), loads one and
 * clears its identity fields for copying (type 2), or resets the form to defaults. btnSave_Click
 * checks the inputs, copies the controls into the page-wide `model` through ControlToModel, and
 * updates or inserts through BDSupcustInfoBll, optionally creating a linked VIP record. It then
 * reloads the saved record and moves on according to hidBtnState. The item-price tab edits
 * gvItemList.DtSource in place (batch selection, Excel import, price adjustment, row deletion),
 * and that same table is passed to the update when an existing record is saved.
 */
using System;
using System.Data;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System.Collections.Generic;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.Common;
using SIString = EVMETOR.Common.SIString;
using PageType = EVMETOR.Common.PageType;

public partial class ProCode_Pur_SupplierInput : BasePage
{
    SIFunctions _comFun = new SIFunctions();

    /// <summary>
    /// Business-layer helpers, created anew for each page instance and so for each request; none of
    /// them keeps state between postbacks.
    /// </summary>
    BDPaymentInfoBll _objPaymentInfoBll = new BDPaymentInfoBll();
    BDItemInfoBll _objItemInfoBll = new BDItemInfoBll();
    BDSupcustInfoBll _objSupcustBll = new BDSupcustInfoBll();
    RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    BDBaseCodeBll _objBasecode = new BDBaseCodeBll();
    BDSupcustClsBll _objSupClsBll = new BDSupcustClsBll();
    BDSupcustItemBll _objSupcustItemBll = new BDSupcustItemBll();

    /// <summary>
    /// Page-wide record that ControlToModel fills from the controls. btnSave_Click, CreateLog and
    /// ConvertToVip then read it, so ControlToModel must run before any of them uses it. Fields
    /// that ControlToModel does not set keep the defaults of a fresh instance on every request.
    /// </summary>
    t_bd_supcust_info model = new t_bd_supcust_info();
    SYSOperatorBll _objOperatorBll = new SYSOperatorBll();
    BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    RMVipTypeBll _objVipTypeBll = new RMVipTypeBll();
    /// <summary>
    /// Kept in the page's view state, so each user's page keeps its own value from the first
    /// load carrying Refreshid. Later redirects and close scripts use it.
    /// </summary>
    public string Refreshid
    {
        // When nothing is stored yet, the getter returns the placeholder "noRefreshid" instead of
        // null, so URL building and script strings that concatenate this value always get text.
        get { return Convert.ToString(ViewState["Refreshid"] ?? "noRefreshid"); }
        set { ViewState["Refreshid"] = value; }
    }
    /// <summary>
    /// Held per page instance. It is only written when supFlag is present and is read later on the
    /// same first load for the read-only check on suppliers from another branch.
    /// </summary>
    private string supcustFlag = string.Empty;
    //合作伙伴是否同步到会员
    private bool supcust_async_vip
    {
        get
        {
            // The system setting is read again on every access, with "0" as the default when it is
            // missing; only the exact value "1" turns partner-to-VIP syncing on.
            var sys_value = PubClass.GetSystemValue("supcust_async_vip", "0");
            return sys_value == "1" ? true : false;
        }
    }

    private static bool saveBl = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so that the [AjaxPro.AjaxMethod] members
        // ChineseCap and IsExsitItem stay callable from client script.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Pur_SupplierInput), this.Page);
        // Everything in this block runs only on the first GET; on postbacks the controls keep
        // their lists, visibility and values through view state.
        if (!IsPostBack)
        {
            // On first load the page starts on the customer-info tab; the item-price handlers
            // later switch to divBlock2 themselves.
            RegisterJs("TabShowDiv('divBlock5','btnCustomerInfo');", this.Page);
            
            //此客户已发生业务且未结算完，不能更改所属机构！
            lblBranchNo.Text = "此客户已发生业务且未结算完，不能更改所属机构！";

            //是否存在编辑窗口
            if (SIString.TryStr(Request.QueryString["ComPage"]).Trim() == "1")
            {
                // ComPage=1 means the page is shown inside another editing window, where the close
                // button is hidden; btnSave_Click then also clicks the parent's refresh element.
                btnClose.Visible = false;
            }

            if (Request.QueryString["Refreshid"] != null)
            {
                // Captured only on first load; view state carries the value through later
                // postbacks, so the query string doesn't have to be re-read.
                Refreshid = Request.QueryString["Refreshid"].ToString();
            }
            //供应商，客户类型限制
            if (Request.QueryString["supFlag"] != null)
            {
                supcustFlag = Request.QueryString["supFlag"].ToString();
            }

            //合作伙伴同步到会员相关
            if (supcust_async_vip)
            {
                // The sync checkbox and the VIP card-type list appear only when supcust_async_vip
                // is on; the insert path of btnSave_Click checks the same setting again before it
                // uses either of them.
                chkAsync_Vip.Visible = true;
                BindCardTypeData();
            }
            else
            {
                chkAsync_Vip.Visible = false;
            }
            // Customer layout: shows the credit amount, the ddlAccLevel price list, the combined
            // rate and the branch selector, and hides the supplier-only fields (purchase cycle,
            // sale way, ddlAccLevelS). Every other supFlag value, "S" included, takes the else
            // branch.
            if (Request.QueryString["supFlag"].ToString() == "C")//客户
            {
                ucOther1.PageName = PageType.DepartmentArea;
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
                lblOther1.Visible = true;//分店归属
                // The VIP card selector is shown for customers only when the system value wmusevip
                // is "1"; setOrderMessage may show it again for loaded records.
                if (PubClass.GetSystemValue("wmusevip").Equals("1"))
                {
                    lblvip.Visible = true;
                    ucvip.Visible = true;
                }
                // Level "8" is always added first, so for customers it is index 0 of ddlAccLevel
                // whatever grants the operator has.
                AddAccLevel("8");//价格默认增加一个值为0的
                // With price_data_grant set to "0", every level is offered. Otherwise the list is
                // cut down by the login operator's price_grant flags, read from the first row of
                // the operator table.
                if (PubClass.GetSystemValue("price_data_grant").Equals("0"))
                {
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
                    AddAccLevel("Y");
                }
                else
                {
                    DataTable dt = this._objOperatorBll.SelectOperatorById(GVar.OperId);
                    string str = dt.Rows[0]["price_grant"].ToString().Trim();

                    // The stored flags are padded before being cut to six characters by
                    // SIString.GetString. Operator 1001 is padded with '1's and everyone else with
                    // '0's, so positions missing from a short stored value count as granted only
                    // for operator 1001.
                    if (GVar.OperId == "1001")
                    {
                        str = SIString.GetString(str + "111111", 6);
                    }
                    else
                    {
                        str = SIString.GetString(str + "000000", 6);
                    }

                    if (str != "" || str != null)
                    {
                        // Each flag position maps to a group of levels: 0 gives "0"; 1 gives "3";
                        // 2 gives "2" and "5"; 3 gives "1", "A"–"H" and "Y"; 4 gives "9" and
                        // "I"–"L"; 5 gives "X". For example, flags "010110" add "3", then "1",
                        // "A"–"H" and "Y", then "9" and "I"–"L".
                        char[] s = str.ToCharArray();
                        if (s[0].Equals('1')) AddAccLevel("0");
                        if (s[1].Equals('1')) AddAccLevel("3");
                        if (s[2].Equals('1'))
                        {
                            AddAccLevel("2");
                            AddAccLevel("5");
                        }
                        if (s[3].Equals('1'))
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
                            AddAccLevel("Y");
                        }
                        if (s[4].Equals('1'))
                        {
                            AddAccLevel("9");
                            AddAccLevel("I");
                            AddAccLevel("J");
                            AddAccLevel("K");
                            AddAccLevel("L");
                        }
                        // Only the sixth position is guarded by a length check; positions 0 to 4
                        // are indexed directly.
                        if (s.Length > 5 && s[5].Equals('1'))
                        {
                            AddAccLevel("X");
                        }
                    }
                }

                // Fills the item-price grid from the customer number in item_no; on a new record
                // that value is empty. The grid's DtSource table is what the price-tab handlers
                // later change in place.
                this.BindCustomerPriceList(Request.QueryString["item_no"]);

            }
            else
            {
                // Suppliers never get to change the owning branch from this control on first load;
                // setOrderMessage also disables it for loaded supplier records.
                ucOther1.ctlEnabled = false;
            }

            // Pressing Enter while the save button has focus triggers a jQuery click on it, so the
            // client onclick checks added in AddAttribute still run.
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + btnSave.ClientID + "').click();}");
            txtOther3.Attributes.Add("onblur", "document.getElementById('" + btnCopy.ClientID + "').focus();"); //业务员加焦点

            // AddAttribute and InitUI run before the type branches because setOrderMessage and
            // NewToControl select values in the lists that InitUI binds.
            AddAttribute();

            InitUI();

            if (Request.QueryString["type"] == "3")
            {
                if (string.IsNullOrEmpty(Request.QueryString["item_no"]) == false)
                {
                    //更新状态界面关闭掉与会员绑定
                    this.chkAsync_Vip.Visible = false;

                    hidItem.Text = Request.QueryString["item_no"];
                    lblTitle.Text = "修改";
                    txtSupcustNo.Enabled = false;
                    // Loads the record into the controls, including ucOther1.objNo, which the
                    // read-only check below compares with the login branch.
                    this.setOrderMessage(this.hidItem.Text.Trim());

                    //非本机构的供应商只读
                    if (ucOther1.objNo.Text != GVar.LoginBranchNo && SIString.TryStr(supcustFlag, "").Trim() == "S" && GVar.OperId != "1001")
                    {
                        this.DisableControls(this.Page);
                        this.btnInsert.Enabled = true;
                        this.btnCopy.Enabled = true;
                        this.btnClose.Enabled = true;
                    }

                }

            }
            else if (Request.QueryString["type"] == "2")
            {
                // Copy mode: the source record is loaded first, and CopyAdd then clears the
                // number, the name and hidItem so that saving takes the insert path.
                hidItem.Text = Request.QueryString["item_no"];
                this.setOrderMessage(this.hidItem.Text.Trim());
                CopyAdd();
            }
            else
            {
                NewToControl();
            }

            // Runs after the record or the defaults have been applied, so the enabled state of the
            // check-out day and date boxes matches the selected check-out flag.
            setPayFlagOjbEnabled();

            //新增时没有修改基本信息,价格名称控件为不可点击
            if (string.IsNullOrWhiteSpace(Request.QueryString["item_no"]) || Request.QueryString["type"].ToString() != "3")
            {
                btnItemPrice.Enabled = false;
            }


            //给标签页按钮添加客户端的单击事件函数
            btnCustomerInfo.Attributes.Add("onclick", "if(!ShowIsDiv(5,'btnCustomerInfo')) return false;");
            btnItemPrice.Attributes.Add("onclick", "if(!ShowIsDiv(2,'btnItemPrice')) return false;");


        }

        // Registered on every request, postbacks included, so selectText and bindTxtKeyDown are
        // bound again after each partial or full refresh.
        RegisterJs2("setselect", "selectText();", this.Page);
        RegisterJs2("bindKd", "bindTxtKeyDown();", this.Page);
    }


    private void BindCustomerPriceList(string customerNo)
    {
        // The grid keeps this table as its DtSource. Batch selection, import, adjustment and
        // deletion all edit that same table, and btnSave_Click passes it to the update.
        DataTable dt = this._objSupcustItemBll.SelectCustomerPoointPriceList(customerNo);
        gvItemList.DtSource = dt;
        gvItemList.DataTableBing();
    }

    private void AddAttribute()
    {
        // Client-side check run before the postback: lenB on the phone box over 18 or on the
        // mobile box over 11 shows an alert and cancels the submit. The server-side format checks
        // in btnSave_Click still apply afterwards.
        btnSave.Attributes.Add("onclick", " if(document.getElementById('" + txtSupTel.ClientID + "').value.lenB()>18){alert('电话长度不能大于18位！'); return false;}"
                                                    + "if(document.getElementById('" + txtOther1.ClientID + "').value.lenB()>11){alert('手机长度不能大于11位！'); return false;}"
            );
    }
    private void AddAccLevel(string value)
    {
        // Appends one list item per known code; any other code adds nothing. Repeated calls with
        // the same code add duplicates, which is why setOrderMessage calls FindByValue first.
        switch (value)
        {
            case "0": ddlAccLevel.Items.Add(new ListItem("进货价", "0")); break;
            case "1": ddlAccLevel.Items.Add(new ListItem("批发价", "1")); break;
            case "2": ddlAccLevel.Items.Add(new ListItem("零售价", "2")); break;
            case "3": ddlAccLevel.Items.Add(new ListItem("当前成本价", "3")); break;
            case "5": ddlAccLevel.Items.Add(new ListItem("最近售价", "5")); break;
            case "8": ddlAccLevel.Items.Add(new ListItem("价格为零", "8")); break;
            case "9": ddlAccLevel.Items.Add(new ListItem("会员价", "9")); break;
            case "A": ddlAccLevel.Items.Add(new ListItem("批发价1", "A")); break;
            case "B": ddlAccLevel.Items.Add(new ListItem("批发价2", "B")); break;
            case "C": ddlAccLevel.Items.Add(new ListItem("批发价3", "C")); break;
            case "D": ddlAccLevel.Items.Add(new ListItem("批发价4", "D")); break;
            case "E": ddlAccLevel.Items.Add(new ListItem("批发价5", "E")); break;
            case "F": ddlAccLevel.Items.Add(new ListItem("批发价6", "F")); break;
            case "G": ddlAccLevel.Items.Add(new ListItem("批发价7", "G")); break;
            case "H": ddlAccLevel.Items.Add(new ListItem("批发价8", "H")); break;
            case "I": ddlAccLevel.Items.Add(new ListItem("会员价2", "I")); break;
            case "J": ddlAccLevel.Items.Add(new ListItem("会员价3", "J")); break;
            case "K": ddlAccLevel.Items.Add(new ListItem("会员价4", "K")); break;
            case "L": ddlAccLevel.Items.Add(new ListItem("会员价5", "L")); break;
            case "X": ddlAccLevel.Items.Add(new ListItem("配送价", "X")); break;
            case "Y": ddlAccLevel.Items.Add(new ListItem("约定价格", "Y")); break;
        }

    }

    public void InitUI()
    {
        // Partner types come from the "CT" code list. When that query returns nothing, only
        // DataSource is cleared and DataBind is not called, so the list keeps whatever items it
        // already had.
        DataTable dt = this._objItemInfoBll.GetLeaguerTypeList("CT");
        if (dt != null && dt.Rows.Count > 0)
        {
            ddlSupType.DataSource = dt;
            ddlSupType.DataTextField = "code_name";
            ddlSupType.DataValueField = "code_id";
            ddlSupType.DataBind();
        }
        else
        {
            ddlSupType.DataSource = null;
        }

        DataTable dts = this._objBasecode.Select("SW");
        ddlSaleWay.DataSource = dts;
        ddlSaleWay.DataTextField = "code_name";
        ddlSaleWay.DataValueField = "code_id";
        ddlSaleWay.DataBind();

        // The class list is filtered by supFlag, so customers and suppliers each see only their
        // own classes; NewToControl and setOrderMessage later select from it.
        ddlRegionNo.DataSource = this._objSupClsBll.GetLeaguerTypeList(Request.QueryString["supFlag"].ToString());
        ddlRegionNo.DataTextField = "supcust_clsname";
        ddlRegionNo.DataValueField = "supcust_clsno";
        ddlRegionNo.DataBind();
        // Under TradeType "1" the sale way cannot be changed here; NewToControl also rebinds it to
        // a narrower list for new suppliers.
        if (GVar.TradeType == "1") //联营机构左表启用字段
        {
            ddlSaleWay.Enabled = false;
        }
    }
    //新增
    private void NewToControl()
    {
        txtSupcustNo.Enabled = true;

        // Customers preselect their class from the regionNo query value and suppliers from
        // supperNo. btnInsert_Click and btnCopy_Click pass the current class as supperNo, so a
        // follow-on new record keeps the previous class.
        if (Request.QueryString["supFlag"].ToString() == "C")
        {
            if (!string.IsNullOrEmpty(Request.QueryString["regionNo"]))
            {
                ddlRegionNo.SelectedValue = Request.QueryString["regionNo"].ToString();
            }
            else
            {
                ddlRegionNo.SelectedIndex = 0;
            }
            // This is overwritten with the login branch near the end of this method, so after the
            // call the branch box always holds the login branch.
            ucOther1.objNo.Text = "";

            //客户-存储规格
            string branch_memo = PubClass.GetSystemValue("bi_auto_cust_set", "0");
            //客户2
            if (!branch_memo.Equals("0"))
            {
                // A non-"0" bi_auto_cust_set shows lblAutoSet. The same setting lets the insert
                // path of btnSave_Click generate a customer number when txtSupcustNo is left
                // empty.
                lblAutoSet.Visible = true;
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(Request.QueryString["supperNo"]))
            {
                ddlRegionNo.SelectedValue = Request.QueryString["supperNo"].ToString();
            }
            else
            {
                ddlRegionNo.SelectedIndex = 0;
            }

            //供应商
            string branch_memo = PubClass.GetSystemValue("bi_auto_sup_set", "0");
            if (!branch_memo.Equals("0"))
            {
                lblAutoSet.Visible = true;
            }
            // New suppliers are owned by the login branch; for suppliers ControlToModel copies
            // this value into both branch_grant and other1.
            ucOther1.objNo.Text = GVar.LoginBranchNo;

            if (GVar.TradeType == "1") //联营机构左表启用字段
            {
                //绑定-经营方式
                DataTable dt = this._objBasecode.SelectInfo("SW", "A");
                ddlSaleWay.DataSource = dt;
                ddlSaleWay.DataTextField = "code_name";
                ddlSaleWay.DataValueField = "code_id";
                ddlSaleWay.DataBind();
                ddlSaleWay.Enabled = false;
            }

        }
        // Keeps the sale way passed in the URL by btnInsert_Click, so adding several records in a
        // row keeps the same sale way; otherwise the first item is selected.
        if (!string.IsNullOrEmpty(Request.QueryString["saleWay"]))
        {
            ddlSaleWay.SelectedValue = Request.QueryString["saleWay"].ToString();
        }
        else
        {
            ddlSaleWay.SelectedIndex = 0;
        }

        // Backup amount and discount are relevant only to suppliers with sale way F or C. Only F
        // changes the two label texts here; C keeps the label texts from the markup.
        if (SIString.TryStr(Request.QueryString["supFlag"]) == "S")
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

        // Defaults for a new record: credit 0.00, combined rate 1.00, check-out date and day 30,
        // purchase cycle 7; every text box is cleared.
        txtCreditAmt.Text = "0.00";
        lblTitle.Text = "新增";
        txtAccLevel.Text = "";
        txtCombRate.Text = "1.00";

        txtCheckOutDate.Text = "30";
        //账期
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
        ///价格
        if (ddlAccLevel.Items.Count > 5)
        {
            ddlAccLevel.SelectedIndex = 5;
        }
        ddlSupType.SelectedIndex = 0;
        cbxAdd.Enabled = true;
        // A checked cbxAdd makes a successful save of a new record go straight to a fresh new form
        // (see the end of btnSave_Click).
        cbxAdd.Checked = true;

        ucOther1.objNo.Text = GVar.LoginBranchNo;

        txtSupcustNo.Focus();

        // The two fields are filled through PubClass.FormatRate and PubClass.FormatAmount, the
        // same helpers setOrderMessage uses for stored values.
        txtDiscount.Text = PubClass.FormatRate("0.00");
        txtBackupAmt.Text = PubClass.FormatAmount("0.00");

    }
    //复制新增
    private void CopyAdd()
    {
        // Clearing hidItem makes the next save take the insert path. Only the identity fields
        // (number, name, sub number, operator) are cleared; every other field keeps the values
        // loaded from the source record.
        lblTitle.Text = "复制新增";
        cbxAdd.Enabled = false;
        txtSupcustNo.Enabled = true;
        hidItem.Text = "";
        txtSupcustNo.Text = "";
        txtSupName.Text = "";
        txtSubNo.Text = "";

        txtSupcustNo.Focus();

        cbxAdd.Enabled = false;
        // cbxAdd is cleared and locked, and the title is no longer the new-record title, so after
        // a copy is saved the automatic jump to a new form does not happen.
        cbxAdd.Checked = false;
        txtOperID.objTextShow.Text = "";
        txtOperID.objNo.Text = "";

        if (Request.QueryString["supFlag"].ToString() == "C")
        {
            //客户-存储规格
            string branch_memo = PubClass.GetSystemValue("bi_auto_cust_set", "0").Trim();
            //客户2
            if (!branch_memo.Equals("0"))
            {
                lblAutoSet.Visible = true;
            }
        }
        else
        {
            //供应商
            string branch_memo = PubClass.GetSystemValue("bi_auto_sup_set", "0").Trim();
            if (!branch_memo.Equals("0"))
            {
                lblAutoSet.Visible = true;
            }
        }
        // A copy is always owned by the login branch, whatever branch the source record had.
        ucOther1.objNo.Text = GVar.LoginBranchNo;
    }
    //显示编辑信息
    private void setOrderMessage(string strItemNO)
    {
        // Fetches the record by flag and number. When no row comes back, none of the controls
        // change, so after a save or in edit mode the form keeps what it already showed.
        DataTable dt = this._objSupcustItemBll.SelectOrderMessage(Request.QueryString["supFlag"].ToString(), strItemNO);

        if (dt.Rows.Count > 0)
        {
            if (Request.QueryString["supFlag"].ToString() == "C")
            {
                // Customers keep their combined rate in the discount column; suppliers use the
                // same column for the F/C discount, filled further down.
                txtCombRate.Text = PubClass.FormatRate(dt.Rows[0]["discount"].ToString().Trim());

                string aclv = dt.Rows[0]["acc_level"].ToString().Trim();
                // The stored level may be one the operator has no grant for, so it is added to the
                // list before being selected; otherwise it could not be shown.
                if (this.ddlAccLevel.Items.FindByValue(aclv) == null)
                {
                    this.AddAccLevel(aclv);
                }
                ddlAccLevel.SelectedValue = aclv;

                // An empty stored branch is shown as "0000", the same value ControlToModel stores
                // when the branch box is empty.
                string branch_no = dt.Rows[0]["other1"].ToString().Trim();
                if (branch_no == "")
                {
                    ucOther1.objNo.Text = "0000";
                }
                else
                {
                    ucOther1.objNo.Text = dt.Rows[0]["other1"].ToString().Trim();
                }
                //会员相关
                var vipid = dt.Rows[0]["vip_card_id"].ToString().Trim();
                if (string.IsNullOrWhiteSpace(vipid) == false)
                {
                    ucvip.objNo.Text = dt.Rows[0]["vip_card_id"].ToString().Trim();
                }

                // Counts this customer's business records; a positive count locks the branch box
                // for a login at branch "0000".
                int count = this._objSupcustBll.ExistBuss(dt.Rows[0]["supcust_no"].ToString().Trim());

                //分店权限控制
                if ((!GVar.LoginBranchNo.Equals("0000")
                    || !_objBranchBll.ExistBranchArear(GVar.CBranchAearNo.Trim(), "0000"))
                    && GVar.OperId != "1001")
                {
                    ucOther1.ctlEnabled = false;
                }
                else if (count > 0 && GVar.LoginBranchNo.Equals("0000"))
                {
                    ucOther1.ctlEnabled = false;
                    //此客户已发生业务且未结算完，不能更改所属机构！
                    lblBranchNo.Text = "此客户已发生业务且未结算完，不能更改所属机构！";
                    trBranchNo.Visible = true;
                }
            }
            else
            {
                // Supplier records always lock the branch box once loaded. The sale way is also
                // locked when the owning branch differs from the login branch.
                ddlAccLevelS.SelectedValue = dt.Rows[0]["acc_level"].ToString().Trim();
                string branch_no = dt.Rows[0]["branch_no"].ToString().Trim();
                if (branch_no == "")
                {
                    ucOther1.objNo.Text = "0000";
                }
                else
                {
                    ucOther1.objNo.Text = dt.Rows[0]["branch_no"].ToString().Trim();
                }
                ucOther1.ctlEnabled = false;
                if (ucOther1.objNo.Text != GVar.LoginBranchNo)
                {
                    ddlSaleWay.Enabled = false;
                }
            }

            // The VIP card selector is shown when wmusevip is "1" and the record is not self-bound
            // (vip_bind_type other than "1").
            if (dt.Rows[0]["vip_bind_type"].ToString().Trim() != "1" && PubClass.GetSystemValue("wmusevip").Equals("1"))
            {
                lblvip.Visible = true;
                ucvip.Visible = true;
            }

            txtCreditAmt.Text = PubClass.FormatAmount(dt.Rows[0]["credit_amt"].ToString().Trim());
            txtCheckOutDate.Text = dt.Rows[0]["check_out_date"].ToString().Trim();
            //账期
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
            // Contact person and telephone are read from the sup_man_hidden and sup_tel_hidden
            // columns, not from sup_man and sup_tel.
            txtSupMan.Text = dt.Rows[0]["sup_man_hidden"].ToString().Trim();
            txtSupName.Text = dt.Rows[0]["sup_name"].ToString().Trim();
            txtSupTaxNo.Text = dt.Rows[0]["sup_tax_no"].ToString().Trim();
            txtSupAcctName.Text = dt.Rows[0]["sup_acct_name"].ToString().Trim();
            txtSupTel.Text = dt.Rows[0]["sup_tel_hidden"].ToString().Trim();
            txtZip.Text = dt.Rows[0]["zip"].ToString().Trim();

            // Check-out flag and sale way are read from the check_out_flag1 and sale_way1 columns.
            ddlCheckOutFlag.SelectedValue = dt.Rows[0]["check_out_flag1"].ToString().Trim();
            ddlOrderFlag.SelectedValue = dt.Rows[0]["order_flag"].ToString().Trim();
            ddlPayFlag.SelectedValue = dt.Rows[0]["pay_flag"].ToString().Trim();
            ddlSaleWay.SelectedValue = dt.Rows[0]["sale_way1"].ToString().Trim();
            // If the stored class is not in the bound list, setting SelectedValue throws; the
            // catch then falls back to the first class for customers and to "QY" for suppliers,
            // the same choice made when no class is stored.
            if (dt.Rows[0]["supcust_clsno"].ToString().Trim() != "")
            {
                try
                {
                    ddlRegionNo.SelectedValue = dt.Rows[0]["supcust_clsno"].ToString().Trim();
                }
                catch (Exception ex)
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

            // For F/C suppliers the stored discount and backup amount are shown; for other sale
            // ways those fields stay hidden and keep their previous text.
            if (SIString.TryStr(Request.QueryString["supFlag"]) == "S")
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
        }
    }
    /// <summary>
    /// 设置不需要编辑的控件Enabled属性为False
    /// </summary>
    /// <param name="control">表示当前的界面控件</param>
    private void DisableControls(Control control)
    {
        
        // Walks the control tree recursively. Reflection finds a public Enabled property on any
        // control type, web or user control, and sets it to false; controls without such a
        // property are passed over but their children are still visited.
        foreach (Control c in control.Controls)
        {

            Type ctrlType = c.GetType();
            PropertyInfo prop = ctrlType.GetProperty("Enabled");
            if (prop != null)
            {
                prop.SetValue(c, false, null);
            }
            if (c.Controls.Count > 0)
            {
                this.DisableControls(c);
            }

        }
    }

    protected void ddlSaleWay_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Applies only to suppliers. F and C show the backup and discount fields and reset both to
        // zero; C gets a different discount label from F. Other sale ways hide the fields, and
        // ControlToModel then ignores their text.
        if (SIString.TryStr(Request.QueryString["supFlag"]) == "S")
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


    }
    /// <summary>
    /// 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // The overload registers a script that loads a fresh new-record page in the browser. The
        // lines after it also reset the current form on the server, so it shows new-record state
        // if the script does not navigate.
        btnInsert_Click();
        hidItem.Text = "";
        NewToControl();
        hidBtnState.Text = "";
        cbxAdd.Checked = true;
        cbxAdd.Enabled = true;
    }
    protected void btnInsert_Click()
    {
        // The URL ends in a JavaScript fragment ("'+Math.random()"): the browser opens it by script, after the
        // alerts registered before (a redirect would drop them).
        string url = "SupplierInput.aspx?menuId=" + Request.QueryString["menuId"].ToString() + "&item_no=&saleWay=" + ddlSaleWay.SelectedValue + "&supperNo=" + ddlRegionNo.SelectedValue + "&supFlag=S&type=1&Refreshid=" + Refreshid + "&filter='+Math.random()";

        if (Request.QueryString["supFlag"].ToString() == "C")
        {
            url = "SupplierInput.aspx?menuId=" + Request.QueryString["menuId"].ToString() + "&item_no=&saleWay=" + ddlSaleWay.SelectedValue + "&supperNo=" + ddlRegionNo.SelectedValue + "&supFlag=C&type=1&Refreshid=" + Refreshid + "&filter='+Math.random()";
        }

        RegisterJs("location.href='" + url + ";", this.Page);
    }
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        btnCopy_Click();
        CopyAdd();
        hidBtnState.Text = "";
        txtSupcustNo.Focus();
    }
    /// <summary>
    /// Redirects to the copy URL using the record number as item_no, with type=2 for both
    /// suppliers and customers.
    /// </summary>
    protected void btnCopy_Click()
    {

        string url = "SupplierInput.aspx?menuId=" + Request.QueryString["menuId"].ToString() + "&item_no=" + txtSupcustNo.Text.Trim() + "&saleWay=" + ddlSaleWay.SelectedValue + "&supperNo=" + ddlRegionNo.SelectedValue + "&supFlag=S&type=2&Refreshid=" + Refreshid + "&filter='+Math.random()";

        if (Request.QueryString["supFlag"].ToString() == "C")
        {
            url = "SupplierInput.aspx?menuId=" + Request.QueryString["menuId"].ToString() + "&item_no=" + txtSupcustNo.Text.Trim() + "&saleWay=" + ddlSaleWay.SelectedValue + "&supperNo=" + ddlRegionNo.SelectedValue + "&supFlag=C&type=2&Refreshid=" + Refreshid + "&filter='+Math.random()";
        }
        // Passing true ends the response once the redirect is issued, so the browser loads the
        // copy page with the carried-over parameters.
        Response.Redirect(url, true);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // For sale way F the discount must lie between 0 and 1 inclusive: "0.15" passes and
            // "1.2" is rejected. Text that is not a number makes Convert.ToDecimal throw, and the
            // outer catch then shows the generic failure alert.
            if (ddlSaleWay.SelectedValue == "F")
            {
                if (Convert.ToDecimal(txtDiscount.Text) > Convert.ToDecimal(1) || Convert.ToDecimal(txtDiscount.Text) < Convert.ToDecimal(0))
                {
                    BasePage.Alert("联营扣率必须大于0且小于1", Page);
                    return;
                }
            }

            // A non-empty hidItem means an existing record is being edited. Page_Load sets it for
            // type 3, and the default case after a save sets it too; CopyAdd and btnInsert_Click
            // clear it.
            if (hidItem.Text.Trim() != "")//进行修改操作
            {
               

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
                    SYSOperatorBll syO = new SYSOperatorBll();
                    if (!syO.Exists(txtOperID.objNo.Text.Trim()))
                    {
                        BasePage.Alert("业务员不存在或停用，请重新输入！", Page);
                        txtOperID.objNo.Focus();
                        return;
                    }
                }

                // A mobile number must be exactly 11 digits (IsTelephone1); a landline must match
                // one of the IsTelephone patterns. Either field may be left empty.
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
                if (ucOther1.objNo.Text.Trim() != "" && !this._objSupcustBll.ExistBranch(ucOther1.objNo.Text.Trim()))
                {
                    BasePage.Alert("机构不存在，请重新输入！", Page);
                    ucOther1.objNo.Focus();
                    return;
                }

                if (PubClass.GetSystemValue("wmusevip").Equals("1") && ucvip.objNo.Text.Trim() != "" && !this._objSupcustBll.ExistVip(ucvip.objNo.Text.Trim()))
                {
                    BasePage.Alert("会员不存在，请重新输入！", Page);
                    ucvip.objNo.Focus();
                    return;
                }

                // ControlToModel must run first because the lookups below read model. The stored
                // row is fetched before the update so that CreateLog can compare old and new
                // values.
                ControlToModel();
                DataTable oldModelDt = _objSupcustBll.SelectCust(model.supcust_no);
                
                //如果VIP绑定合作伙伴关系类型为 同站点
                //那么会员卡号必须关联自身
                if (supcust_async_vip)
                {
                    if (model.vip_card_id != model.supcust_no)
                    {
                        model.vip_bind_type = "0";
                    }
                    else
                    {
                        model.vip_bind_type = "1";
                    }
                }

                //营业执照代码重复性校验
                if (txtShopCard.Text.Trim() != "" && PubClass.GetSystemValue("wm_shop_card").Equals("0"))
                {
                    List<string> codeList = _objSupcustBll.GetExistShopCard(txtShopCard.Text.Trim(), "C");
                    if (codeList.Count > 0)
                    {
                        if (!codeList.Exists(x => x == txtSupcustNo.Text.Trim()) || codeList.Count >= 2)
                        {
                            BasePage.Alert("营业执号已经存在，请重新输入！", Page);
                            txtShopCard.Focus();
                            return;
                        }
                    }
                }

                // The duplicate-name check runs only when the flag's setting is "1"; the record's
                // own number is passed along with the name and flag.
                if (Request.QueryString["supFlag"].ToString() == "S")
                {
                    if (PubClass.GetSystemValue("bi_sup_repeat_set").Equals("1")
                        && _objSupcustBll.SelectSupName(model.sup_name, model.supcust_no, "S"))
                    {
                        BasePage.Alert("编码名称[" + model.sup_name + "]已经存在,请重新输入！", Page);
                        txtSupName.Focus();
                        return;
                    }
                }
                else
                {
                    if (PubClass.GetSystemValue("bi_cust_repeat_set").Equals("1")
                        && _objSupcustBll.SelectSupName(model.sup_name, model.supcust_no, "C"))
                    {
                        BasePage.Alert("编码名称[" + model.sup_name + "]已经存在,请重新输入！", Page);
                        txtSupName.Focus();
                        return;
                    }
                }

                //删除商品代码空的行
                DataTable dt = this.gvItemList.DtSource;
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    for (int i = dt.Rows.Count - 1; i >= 0; i--)
                    {
                        //商品代码为空删除该行
                        if ((dt.Rows[i] == null) || dt.Rows[i]["item_no"] == null || String.IsNullOrWhiteSpace(dt.Rows[i]["item_no"].ToString()))
                        {
                            dt.Rows.RemoveAt(i);

                        }

                    }

                    this.gvItemList.DataTableBing();
                }

                // With syncing on, the update goes through the variant that also writes the VIP
                // bind type computed above; either call also receives the price table.
                if (supcust_async_vip)
                {
                    _objSupcustBll.UpdateAndVipBindType(model, dt);
                }
                else
                {
                    _objSupcustBll.Update(model, dt);
                }


                //记录变更日志
                CreateLog(model, oldModelDt);

                // When hidChange is "1", a sale-way change is pushed to the supplier's items with
                // UpdateSaleWay, and a log entry is written only if rows were affected. Sale ways
                // C and D get a memo that mentions stock records and the table name
                // t_bd_item_info; every other value logs against t_im_branch_stock.
                if (hidChange.Text.Trim() == "1")
                {
                    string sale_way = ddlSaleWay.SelectedValue;
                    string supcust_no = txtSupcustNo.Text;
                    int fRet = _objSupcustBll.UpdateSaleWay(supcust_no, sale_way);
                    //供应商变更经营方式
                    //客户变更经营方式
                    if (fRet > 0)
                    {
                        string memo = "供应商[" + supcust_no.Trim() + "]变更经营方式，修改为[" + ddlSaleWay.SelectedItem.Text + "]";
                        string operFunction = "t_bd_item_info";
                        if (sale_way == "C" || sale_way == "D")
                        {
                            memo += "且所供商品的经营方式同步变更及库存记录被删除!";
                        }
                        else
                        {
                            memo += "且所供商品的经营方式同步变更!";
                            operFunction = "t_im_branch_stock";
                        }

                        PubClass.GetOperLog("供应商变更经营方式", memo, "U", supcust_no.Trim(), operFunction, "后台数据库日志");
                    }
                    hidChange.Text = "";
                }
            }
            else//进行插入操作
            {
                // An empty number on insert is generated only when the flag's auto-numbering
                // setting is non-empty and not "0"; a class must be chosen because AutoSupNo takes
                // the class number.
                if (txtSupcustNo.Text.Trim() == "")//进行自动编码
                {
                    string branch_memo = PubClass.GetSystemValue("bi_auto_sup_set").Trim();
                
                    if (Request.QueryString["supFlag"].ToString() == "C")
                    {
                        branch_memo = PubClass.GetSystemValue("bi_auto_cust_set").Trim();                      
                    }
                        
                    if (branch_memo == "" || branch_memo == "0")
                    {
                        BasePage.Alert("编码不能为空，请输入！", Page);
                        txtSupcustNo.Focus();
                        return;
                    }
                    if (ddlRegionNo.SelectedValue.Trim() == "")
                    {
                        BasePage.Alert("请选择区域！", Page);
                        return;
                    }
                    txtSupcustNo.Text = this._objSupcustBll.AutoSupNo(branch_memo, ddlRegionNo.SelectedValue.Trim(), Request.QueryString["supFlag"].ToString());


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
                    SYSOperatorBll syO = new SYSOperatorBll();
                    if (!syO.Exists(txtOperID.objNo.Text.Trim()))
                    {
                        BasePage.Alert("业务员不存在或停用，请重新输入！", Page);
                        txtOperID.objNo.Focus();
                        return;
                    }
                }

                if (ucOther1.objNo.Text.Trim() != "" && !this._objSupcustBll.ExistBranch(ucOther1.objNo.Text.Trim()))
                {
                    BasePage.Alert("机构不存在，请重新输入！", Page);
                    ucOther1.objNo.Focus();
                    return;
                }

                if (PubClass.GetSystemValue("wmusevip").Equals("1") && ucvip.objNo.Text.Trim() != "" && !this._objSupcustBll.ExistVip(ucvip.objNo.Text.Trim()))
                {
                    BasePage.Alert("会员不存在，请重新输入！", Page);
                    ucvip.objNo.Focus();
                    return;
                }


                // For a new number, ControlToModel runs before the duplicate checks. The number
                // must be unused in both customer and supplier records, whatever this page's flag
                // is.
                ControlToModel();

                //合作伙伴编码重复性校验
                if (this._objSupcustBll.Exists(model.supcust_no, "C"))
                {
                    BasePage.Alert("编码[" + model.supcust_no + "]客户档案中已存在,请重新输入！", Page);
                    txtSupcustNo.Focus();
                    return;
                }
                if (this._objSupcustBll.Exists(model.supcust_no, "S"))
                {
                    BasePage.Alert("编码[" + model.supcust_no + "]供应商档案中已存在,请重新输入！", Page);
                    txtSupcustNo.Focus();
                    return;
                }

                //营业执照代码重复性校验
                if (txtShopCard.Text.Trim() != "" && PubClass.GetSystemValue("wm_shop_card").Equals("0"))
                {
                    if (_objSupcustBll.GetExistShopCard(txtShopCard.Text.Trim(), "C").Count > 0)
                    {
                        BasePage.Alert("营业执号已经存在，请重新输入！", Page);
                        txtShopCard.Focus();
                        return;
                    }

                }

                if (Request.QueryString["supFlag"].ToString() == "S")
                {
                    if (PubClass.GetSystemValue("bi_sup_repeat_set").Equals("1")
                        && _objSupcustBll.SelectSupName(model.sup_name, model.supcust_no, "S"))
                    {
                        BasePage.Alert("编码名称[" + model.sup_name + "]已经存在,请重新输入！", Page);
                        txtSupName.Focus();
                        return;
                    }
                }
                else
                {
                    if (PubClass.GetSystemValue("bi_cust_repeat_set").Equals("1")
                        && _objSupcustBll.SelectSupName(model.sup_name, model.supcust_no, "C"))
                    {
                        BasePage.Alert("编码名称[" + model.sup_name + "]已经存在,请重新输入！", Page);
                        txtSupName.Focus();
                        return;
                    }
                }

                //如果VIP绑定合作伙伴关系类型为 同站点
                //那么会员卡号必须关联自身
                if (supcust_async_vip)
                {
                    // With syncing on and the box ticked, a card type is required. The VIP record
                    // built from model uses the partner number as its card id, and model is
                    // pointed at it with bind type "1". Nothing is written if CheckVip fails;
                    // otherwise Insert(model, vip) saves both, and a false result shows a failure
                    // alert.
                    if (chkAsync_Vip.Checked)
                    {
                        //会员相关判断
                        string msg = string.Empty;
                        if (string.IsNullOrWhiteSpace(card_type.SelectedValue))
                        {
                            BasePage.Alert("请选择会员等级！", Page);
                            txtSupcustNo.Focus();
                            return;
                        }

                        var vip = this.ConvertToVip(model, card_type.SelectedValue);

                        //特殊处理替换
                        model.vip_bind_type = "1";
                        model.vip_card_id = vip.card_id;

                        if (!this.CheckVip(vip, out msg))
                        {
                            BasePage.Alert(msg, Page);
                            txtSupcustNo.Focus();
                            return;
                        }

                        if (!_objSupcustBll.Insert(model, vip))
                        {
                            BasePage.Alert("保存失败,请重新操作！", Page); txtSupcustNo.Focus(); return;
                        }

                    }
                    else
                    {
                        // When the box is not ticked, or syncing is off, only the partner record
                        // is inserted, and the result of the call is not checked.
                        _objSupcustBll.Insert(model);
                    }

                }
                else
                {
                    _objSupcustBll.Insert(model);
                }
            }

            //当页面为弹出窗口时(ComPage==1) 需要执行该句

            if (SIString.TryStr(Request.QueryString["ComPage"]).Trim() == "1")
            {
                // In popup mode the parent dialog's element named by the Refreshid query value is
                // clicked so that the calling list reloads. The value is JavaScript-string
                // encoded, and the try/catch hides a missing parent or element.
                RegisterJs("try{Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["Refreshid"].ToString()) + "').click();}catch(e){}", this.Page);
            }

            // After a successful save the number is locked and the record is reloaded from
            // storage, so the form shows the stored values, including a generated number.
            txtSupcustNo.Enabled = false;
            this.setOrderMessage(txtSupcustNo.Text.Trim());
            // A new record saved with cbxAdd ticked and no pending button action shows the success
            // alert and goes straight to a new form.
            if (hidBtnState.Text == "" && lblTitle.Text == "新增" && cbxAdd.Checked)
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "popscript1", "<script>alert('保存成功!');</script>", false);
                btnInsert_Click(sender, e);
            }
            else
            {
                // hidBtnState chooses the next step: "add" opens a new form, "copy" goes to the
                // copy URL, and "close" closes the window. Any other value keeps the form and sets
                // hidItem, so the next save updates this record.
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
            // Any exception in validation, saving or navigation ends here with a generic alert;
            // the exception details are not shown or logged here.
            BasePage.Alert("保存失败!", Page);
        }
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Closes the parent window and clicks its refresh element. If that throws, the parent
        // reloads its own URL with a random filter value appended.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>parent.close();try{parent.document.getElementById('" + HttpUtility.JavaScriptStringEncode(Refreshid) + "').click();}catch(e){parent.location.href = parent.location.href  + '?filter='+Math.random();}</script>", false);
    }

    #region 助记符生成
    [AjaxPro.AjaxMethod]
    public string ChineseCap(string chrstr)
    {
        // Called from client script with the text typed so far; the same PubClass.getZJMCode
        // helper fills vip_zjm in ConvertToVip.
        return PubClass.getZJMCode(chrstr);
    }
    #endregion 助记符生成

    protected void CheckOutFlag_Changed(object sender, EventArgs e)
    {
        setPayFlagOjbEnabled();
    }
    protected void ddlAccLevel_Changed(object sender, EventArgs e)
    {
        // Choosing price level "5" resets the combined rate to 1.00; other levels leave the rate
        // as typed.
        if (ddlAccLevel.SelectedValue == "5")
            txtCombRate.Text = "1.00";
    }
    protected void setPayFlagOjbEnabled()      //供应商结账
    {
        string CheckOutFlag;
        CheckOutFlag = ddlCheckOutFlag.SelectedValue;
        // Flags "0" and "1" disable both the day and date boxes, "2" enables only the day box, and
        // "3" enables only the date box. Any other value, an empty selection included, enables
        // both.
        switch (CheckOutFlag)
        {
            case "0":    //每周
                txtCheckOutDay.Enabled = false;
                txtCheckOutDate.Enabled = false;
                break;
            case "1":    //每月
                txtCheckOutDay.Enabled = false;
                txtCheckOutDate.Enabled = false;
                break;
            case "2":    //周期
                txtCheckOutDay.Enabled = true;
                txtCheckOutDate.Enabled = false;
                break;
            case "3":    //日期
                txtCheckOutDay.Enabled = false;
                txtCheckOutDate.Enabled = true;
                break;
            default:
                txtCheckOutDay.Enabled = true;
                txtCheckOutDate.Enabled = true;
                break;
        }
    }
    //电话格式验证
    public bool IsTelephone(string str_telephone)
    {
        // The first alternative is not anchored, so any run of 11 digits anywhere in the text
        // matches. Otherwise the whole text must be 7–8 digits, a 3–4 digit area code, a hyphen
        // and 7–8 digits, or either form followed by a hyphen and a 1–4 digit extension. For
        // example, "010-12345678" and "12345678-123" pass, while "123-456" fails.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"((\d{11})|^((\d{7,8})|(\d{4}|\d{3})-(\d{7,8})|(\d{4}|\d{3})-(\d{7,8})-(\d{4}|\d{3}|\d{2}|\d{1})|(\d{7,8})-(\d{4}|\d{3}|\d{2}|\d{1}))$)");
        return regex.IsMatch(str_telephone);
    }
    //手机格式验证
    public bool IsTelephone1(string str_telephone)
    {
        // The whole text must be exactly 11 digits: "12345678901" passes, while a leading "+" or
        // any space fails.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^\d{11}$");
        return regex.IsMatch(str_telephone);
    }

    //检查是否存在商品信息
    [AjaxPro.AjaxMethod]
    public string IsExsitItem(string supNo)
    {
        // Exposed to client script; returns the business layer's answer for the supplier number
        // unchanged.
        return _objSupcustBll.IsExsitItem(supNo);
    }

    /// <summary>
    /// 合作伙伴会员绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void Async_VipChange(object sender, EventArgs e)
    {
        // The card-type list is shown only while the box is ticked; btnSave_Click requires a card
        // type only in that case.
        if (this.chkAsync_Vip.Checked)
        {
            card_type.Visible = true;
        }
        else
        {
            card_type.Visible = false;
        }
    }
  

    public void BindCardTypeData()
    {
        string mgr_area = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");

        // VIP card types are filtered by the login branch, the vip_manage_by_area setting (default
        // "0"), whether the operator is an area operator, and the operator's area number.
        card_type.DataSource = this._objVipTypeBll.getVipTypeInfoByArea(GVar.LoginBranchNo, mgr_area, GVar.IsAreaOper, GVar.CBranchAearNo);
        card_type.DataTextField = "TYPE_NAME";
        card_type.DataValueField = "TYPE_ID";
        card_type.DataBind();

    }

    private t_rm_vip_info ConvertToVip(t_bd_supcust_info entity, string card_type)
    {
        t_rm_vip_info vip = new t_rm_vip_info();

        // Card id and card number both take the partner number, and CheckVip rejects that id if
        // another branch already has it. An empty operator falls back to the login operator, and
        // an empty branch (other1) to the login branch.
        vip.card_id = entity.supcust_no;
        vip.card_no = entity.supcust_no;
        vip.oper_id = string.IsNullOrWhiteSpace(entity.oper_id) ? GVar.OperId : entity.oper_id;
        vip.vip_name = entity.sup_man == null ? null : entity.sup_man;
        vip.vip_zjm = string.IsNullOrWhiteSpace(vip.vip_name) ? null : PubClass.getZJMCode(vip.vip_name);
        vip.vip_tel = entity.sup_tel == null ? null : entity.sup_tel;
        vip.mobile = entity.mobile == null ? null : entity.mobile;
        vip.oper_date = DateTime.Now;
        vip.vip_email = entity.sup_email == null ? null : entity.sup_email;
        // Both validity periods start now and end two years from now; the card status is set to
        // "0".
        vip.vip_start_date = vip.sav_start_date = DateTime.Now;
        vip.vip_end_date = vip.sav_end_date = DateTime.Now.AddYears(2);
        vip.card_type = card_type;
        vip.card_status = "0";
        vip.branch_no = string.IsNullOrWhiteSpace(entity.other1) ? GVar.LoginBranchNo : entity.other1;
        vip.modify_date = DateTime.Now;
        vip.modify_oper = vip.oper_id;
        vip.sale_id = GVar.Sale_id;

        //卡等级表
        RMVipTypeBll vipBll = new RMVipTypeBll();
        DataTable dt = vipBll.GetVipTypeById(card_type);
        if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
        {
            // use_num comes from the card type's limit_times only when GetVipTypeById returns a
            // row; otherwise the new instance's value stays.
            vip.use_num = SIConverter.TryInt(dt.Rows[0]["limit_times"]);
        }

        return vip;
    }

    private bool CheckVip(t_rm_vip_info vip, out string msg)
    {
        // Three checks run in order, and the first one that fails sets msg and returns false. A
        // mobile number is required when must_vip_tel_in is "1"; a duplicate mobile is refused
        // when can_vip_tel_same is "1"; and a card id already present in any branch is refused.
        msg = string.Empty;

        if (PubClass.GetSystemValue("must_vip_tel_in", "0") == "1" && vip.mobile.Trim() == "")
        {
            msg = "手机不允许为空,可以在[会员管理]->[业务设置]中关闭此设置！";
            return false;
        }
        //验证：必须验证手机是否已经在系统中存在
        if (PubClass.GetSystemValue("can_vip_tel_same", "0") == "1" && vip.mobile.Trim() != "" &&
            _objVipInfoBll.TelSame(vip.mobile.Trim(), vip.mobile.Trim()))
        {
            msg = "保存失败：会员手机号不允许重复！可以在[会员管理]->[业务设置]中关闭此设置.";
            return false;
        }

        string brenchNo = this._objVipInfoBll.ExistsBranch(vip.card_id.Trim());
        if (brenchNo != "")
        {
            msg = string.Format("保存失败：会员ID[{0}]重复，该ID已存在分店" + brenchNo + "中！", vip.card_id.Trim());
            return false;
        }

        return true;
    }

    /// <summary>
    /// 客户信息变更记录
    /// </summary>
    /// <param name="newInfo">多方式更改过后的对象</param>
    /// <param name="modelDt">保存在Model中的所有信息替换的原来信息的表格</param>
    private void CreateLog(t_bd_supcust_info newInfo, DataTable modelDt)
    {
        //创建原始信息对象
        t_bd_supcust_info originalInfo = new t_bd_supcust_info();
        // When the stored row is missing, the original object keeps its defaults, so every
        // compared field that was set on the new record counts as changed.
        if (modelDt != null && modelDt.Rows != null && modelDt.Rows.Count > 0)
        {
            originalInfo.discount = SIString.TryDec(modelDt.Rows[0]["discount"]);
            originalInfo.acc_level = SIString.TryStr(modelDt.Rows[0]["acc_level"]);
            originalInfo.oper_id = SIString.TryStr(modelDt.Rows[0]["oper_id"]);
        }

        //比较变更项
        StringBuilder log = new StringBuilder();
        
        string tmpSupplierFlagValue = Request.QueryString["supFlag"] != null ? Request.QueryString["supFlag"].ToString() : string.Empty;
        // Only customer saves are logged here; supplier updates produce no entry from this method.
        if (tmpSupplierFlagValue == "C")
        {
            if (newInfo.discount != originalInfo.discount)
            {
                log.Append(string.Format("-折扣比率-原值:{0}-新值:{1}", originalInfo.discount.Value, newInfo.discount.Value));                    
            }
            if (newInfo.acc_level != originalInfo.acc_level)
            {
                // Levels are logged by their list texts, not their codes; a code missing from
                // ddlAccLevel is logged as an empty string. For example, changing "2" to "5" logs
                // the list texts of those two codes.
                string originalItemAccLevelName = this.ddlAccLevel.Items.FindByValue(originalInfo.acc_level) != null ? this.ddlAccLevel.Items.FindByValue(originalInfo.acc_level).Text :string.Empty;
                string newItemAccLevelName =  this.ddlAccLevel.Items.FindByValue(newInfo.acc_level) != null ? this.ddlAccLevel.Items.FindByValue(newInfo.acc_level).Text: string.Empty;
                                                      
                log.Append(string.Format("-默认价格-原值:{0}-新值:{1}", originalItemAccLevelName, newItemAccLevelName));
            }
            if (newInfo.oper_id != originalInfo.oper_id)
            {
                log.Append(string.Format("-业务员-原值:{0}-新值:{1}", originalInfo.oper_id, newInfo.oper_id));                                    
            }
            
        }
      
        // Nothing is logged when no compared field changed; otherwise one entry holds the record
        // number followed by all the changed pieces.
        if (!string.IsNullOrWhiteSpace(log.ToString()))
        {
            string funcname = "客户档案";
            string tmpparam = "客户档案[" + newInfo.supcust_no.Trim() + "]";


            string operateType = "U";
            string id = newInfo.supcust_no.Trim();

            string tableName = "t_bd_item_info";

            tmpparam += log.ToString();
            PubClass.GetOperLog(funcname, tmpparam, operateType, id, tableName, "后台数据库日志");

        }

    }
    private void ControlToModel()
    {
        // Customers store the combined rate as discount (with 1 passed to SIString.TryDec) and the
        // level from ddlAccLevel. Suppliers use ddlAccLevelS, store backup amount and discount
        // only for sale ways F and C, and record the branch box in branch_grant.
        if (Request.QueryString["supFlag"].ToString() == "C")
        {
            model.discount = SIString.TryDec(txtCombRate.Text.Trim(), 1);
            model.acc_level = ddlAccLevel.SelectedValue;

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
            model.acc_level = ddlAccLevelS.SelectedValue;//供应商价格
            if (ddlSaleWay.SelectedValue == "F" || ddlSaleWay.SelectedValue == "C")
            {
                model.backup_amt = SIString.TryDec(txtBackupAmt.Text.Trim(), 0);
                model.discount = SIString.TryDec(txtDiscount.Text.Trim(), 0);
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

        // An empty VIP box stores an empty card id; with syncing on, btnSave_Click compares this
        // value with supcust_no to set the bind type.
        if (ucvip.objNo.Text.Trim() == "")
        {
            model.vip_card_id = "";
        }
        else
        {
            model.vip_card_id = ucvip.objNo.Text.Trim();
        }//会员相关 如果customer_id != supcust_no则是客户的会员
        // Both flags end up with other1 set from the branch box, or "0000" when it is empty.
        if (ucOther1.objNo.Text.Trim() == "")//分店归属
        {
            model.other1 = "0000";
        }
        else
        {
            model.other1 = ucOther1.objNo.Text.Trim();
        }
        // Numeric fields are parsed through SIString.TryDec and SIString.TryInt with 0 passed as
        // the second argument; the text fields are copied as typed, except the account name, which
        // is trimmed.
        model.check_out_date = SIString.TryDec(txtCheckOutDate.Text.Trim(), 0);
        //账期
        model.check_out_day = SIString.TryDec(txtCheckOutDay.Text.Trim(), 0);
        model.check_out_flag = ddlCheckOutFlag.SelectedValue;

        model.credit_amt = SIString.TryDec(txtCreditAmt.Text.Trim(), 0);
        model.oper_id = txtOperID.objNo.Text;
        model.order_flag = ddlOrderFlag.SelectedValue;
        model.mobile = txtOther1.Text;
        model.memo = txtOther3.Text;
        model.pay_flag = ddlPayFlag.SelectedValue;
        model.po_cycle = SIString.TryInt(txtpo_cycle.Text.Trim(), 0);
        model.reg_type = txtRegType.Text;
        model.sale_way = ddlSaleWay.SelectedValue;
        model.shopcard = txtShopCard.Text;
        model.sub_no = txtSubNo.Text;
        model.sup_acct_back = txtSupAcctBack.Text;
        model.sup_acct_no = txtSupAcctNo.Text;
        model.sup_addr = txtSupAddr.Text;
        model.sup_email = txtSupEmail.Text;
        model.sup_fax = txtSupFax.Text;
        model.sup_man = txtSupMan.Text;
        model.sup_name = txtSupName.Text;
        model.sup_tax_no = txtSupTaxNo.Text;
        model.sup_acct_name = txtSupAcctName.Text.Trim();
        model.sup_tel = txtSupTel.Text;
        model.sup_type = ddlSupType.SelectedValue;
        model.supcust_clsno = ddlRegionNo.SelectedValue;
        // The flag and number come straight from the query string and the number box; on insert
        // the number may already have been generated by AutoSupNo.
        model.supcust_flag = Request.QueryString["supFlag"].ToString();
        model.supcust_no = txtSupcustNo.Text;
        model.zip = txtZip.Text;
    }

    #region 供应商经营商品

    #region 批量选择新增商品

    /// <summary>
    /// 批量选择商品
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnBatchSelectGoods_Click(object sender, EventArgs e)
    {
        try
        {
            // The hidden field holds comma-separated item numbers; empty entries are dropped, so
            // "A,,B" gives A and B.
            var itemNos = this.batchSelectGoods.Value;

            if (string.IsNullOrWhiteSpace(itemNos))
            {
                BasePage.Alert("请选择商品", Page);
                return;
            }
            string[] splits = itemNos.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (splits == null || splits.Count() <= 0)
            {
                BasePage.Alert("请选择商品", Page);
                return;
            }

            var itemNosList = splits.ToList<string>();
            //过滤重复商品代码
            DataTable dt = this.gvItemList.DtSource;

            // Empty-number rows are removed first, so the duplicate filter below compares only
            // real item numbers.
            FilterNullOrEmptygvItemList(dt);

            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if ((dt.Rows[i] != null) && dt.Rows[i]["item_no"] != null && !String.IsNullOrWhiteSpace(dt.Rows[i]["item_no"].ToString()))
                    {
                        // ToList runs inside the loop, so each pass filters with the current i.
                        // Example: selecting "A,B,C" while the grid already holds B leaves A and C
                        // to fetch.
                        itemNosList = itemNosList.Where(p => p != dt.Rows[i]["item_no"].ToString()).ToList<string>();
                    }

                }

            }
            if (itemNosList == null || itemNosList.Count <= 0)
            {
                return;
            }

            BDItemInfoBll itemBll = new BDItemInfoBll();
            DataTable itemDt = itemBll.GetItemListByNos(itemNosList.ToArray());
            if (itemDt != null && itemDt.Rows != null && itemDt.Rows.Count > 0)
            {
                for (int i = 0; i < itemDt.Rows.Count; i++)
                {
                    // New rows start with an agreed price of 0 and a profit rate of 0; price and
                    // class come from the item record.
                    var row = dt.NewRow();
                    row["item_no"] = itemDt.Rows[i]["item_no"].ToString();
                    row["item_name"] = itemDt.Rows[i]["item_name"].ToString();
                    row["appointed_price"] = "0";
                    row["price"] = itemDt.Rows[i]["price"].ToString();
                    row["profit_per"] = "0";
                    row["item_clsno"] = itemDt.Rows[i]["item_clsno"].ToString();
                    dt.Rows.Add(row);
                }
            }
            this.gvItemList.DtSource = dt;
            this.gvItemList.DataTableBing();


        }
        catch (Exception ex)
        {
            BasePage.Alert("操作失败!", Page);
        }
        finally
        {

            fileUploadItemNo = null;
            // The finally block switches back to the price tab whether the add succeeded, failed
            // or returned early.
            BasePage.RegisterJs("TabShowDiv('divBlock2','btnItemPrice');", this.Page);
        }
    }

    #endregion

    #region 批量导入

    /// <summary>
    /// 上传商品货号文件（批量新增商品信息）
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUploadItemNo_Click(object sender, EventArgs e)
    {
        try
        {
            // hideFileName holds the name of the file chosen on the client; UploadAndImportFile
            // reads the upload control fileUploadItemNo for the content itself.
            string fileName = this.hideFileName.Value.Trim();
            if (string.IsNullOrEmpty(fileName))
            {
                BasePage.Alert("请先选择要导入的文件，然后再导入!", Page);
                return;
            }


            #region 文件导入
            this.UploadAndImportFile(fileName, "fileUploadItemNo");
            #endregion

        }
        catch (Exception ex)
        {
            BasePage.Alert("操作失败!", Page);
        }
        finally
        {

            fileUploadItemNo = null;
            BasePage.RegisterJs("TabShowDiv('divBlock2','btnItemPrice');", this.Page);
        }
    }


    #endregion

    protected void btDelCustomerPrice_Click(object sender, EventArgs e)
    {
        RegisterJs("TabShowDiv('divBlock2','btnItemPrice');", this.Page);

        // hidCustomerCode holds a 1-based row number, so "3" removes table row 2. Only the upper
        // bound is checked before RemoveAt.
        int index = SIString.TryInt(hidCustomerCode.Text) - 1;

        if (gvItemList.DtSource.Rows.Count > index)
        {

            gvItemList.DtSource.Rows.RemoveAt(index);
            gvItemList.DataTableBing();
            hidCustomerIsDeleteRow.Text = string.Empty;
            hidCustomerCode.Text = string.Empty;
        }
    }

    protected void btnAdjust_Click(object sender, EventArgs e)
    {
        // Adjustment is refused when the grid has no rows or the first row's second column is
        // empty; otherwise the client SelectAdjust script runs and the price tab is shown again.
        if (gvItemList.DtSource.Rows.Count == 0 || ((gvItemList.DtSource.Rows[0][1] ?? "").ToString() == ""))
        {
            BasePage.Alert("明细为空,无法调价", Page);
            BasePage.RegisterJs("TabShowDiv('divBlock2','btnItemPrice');", this.Page);
            return;
        }

        RegisterJs("SelectAdjust();TabShowDiv('divBlock2','btnItemPrice');", this.Page);
    }

    protected void btnRefreshItem_Click(object sender, EventArgs e)
    {
        DataTable dt = this.gvItemList.DtSource;
        string classNo = this.classNo.Value;
        decimal ratioValue = Convert.ToDecimal(this.ratio.Value);
        decimal priceValue = Convert.ToDecimal(this.price.Value);

        // Selects rows whose item_clsno starts with classNo, doubling single quotes for the
        // DataTable filter syntax; an empty class becomes LIKE '%' and selects every row.
        DataRow[] selectData = dt.Select(" item_clsno like '" + (classNo ?? string.Empty).Replace("'", "''") + "%'");

        foreach (DataRow dr in selectData)
        {
            //调整后售价=进价*比率+调价
            dr["appointed_price"] = (Convert.ToDecimal(dr["price"]) * ratioValue + priceValue).ToString();
            dr["profit_per"] = Convert.ToDecimal(dr["appointed_price"]) == 0 ? 0 : (Convert.ToDecimal(dr["appointed_price"]) - Convert.ToDecimal(dr["price"])) / Convert.ToDecimal(dr["appointed_price"]);
        }

        this.gvItemList.DtSource = dt;
        this.gvItemList.DataTableBing();
        RegisterJs("TabShowDiv('divBlock2','btnItemPrice');", this.Page);
    }


    /// <summary>
    /// 过滤空的商品
    /// </summary>
    /// <param name="dt"></param>
    private void FilterNullOrEmptygvItemList(DataTable dt)
    {
        if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
        {
            // Walks backwards so that RemoveAt does not shift rows that haven't been checked yet;
            // a null or empty table is left untouched.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                //商品代码为空删除该行
                if ((dt.Rows[i] == null) || dt.Rows[i]["item_no"] == null || String.IsNullOrWhiteSpace(dt.Rows[i]["item_no"].ToString()))
                {
                    dt.Rows.RemoveAt(i);

                }

            }

        }
    }

    /// <summary>
    /// 上传导入
    /// </summary>
    /// <param name="fileName">文件表字段</param>
    /// <param name="strUploadType">文件控件ID</param>
    private void UploadAndImportFile(string fileName, string strUploadType)
    {
        var itemNosList = new List<string>();

        DataTable dt = this.gvItemList.DtSource;

        this.FilterNullOrEmptygvItemList(dt);

        string error = string.Empty;
        int index = 0;
        decimal tryPrice;
        string path = string.Empty;
        try
        {
            // The upload folder is derived from the ChartImageHandler app setting: split on ';',
            // take the third segment and drop its first four characters. For "a;b;dir=~/temp/"
            // that gives "~/temp/", which MapPath then resolves. A missing or shorter setting
            // lands in the catch, shows an alert and imports nothing.
            path = Server.MapPath(ConfigurationManager.AppSettings["ChartImageHandler"].Split(new char[] { ';' })[2].Substring(4));
        }
        catch
        {
            BasePage.Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", Page);
            return;
        }
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        string fName = Path.GetFileNameWithoutExtension(fileName);
        string fExtension = Path.GetExtension(fileName);
        // A timestamp (yyyyMMddhhmmss, with a 12-hour hour) is inserted between the base name and
        // the extension, so "items.xlsx" gets its stamp before ".xlsx".
        string nFileName = string.Format("{0}{1}{2}", fName, DateTime.Now.ToString("yyyyMMddhhmmss"), fExtension);

        //获取web路径
        string fullfile = Path.Combine(path, nFileName);//系统中有配置文件，需要使用此方式进行拼接

        if (File.Exists(fullfile))
        {
            File.Delete(fullfile);
        }
        // The extension check ignores case and happens before the file is saved, so other file
        // types are never written to disk.
        if (!fExtension.ToUpper().Equals(".XLS") && !fExtension.ToUpper().Equals(".XLSX"))
        {
            BasePage.Alert("导入的格式不正确，只能导入Excel文件!", Page);
            return;
        }

        //上传文件
        this.fileUploadItemNo.PostedFile.SaveAs(fullfile);

        DataTable dat = null;

        if (fExtension.ToUpper().Equals(".XLS") || fExtension.ToUpper().Equals(".XLSX"))
        {
            // The rows that follow read the first column by the name "C0" and the second by
            // position.
            dat = JalviNo.CalteNo.Common.ExcelHelper.GetDataTable(fullfile, false, null, false);
        }

        //判断导入是否没有数据
        if (dat == null || dat.Rows.Count == 0)
        {
            // An import that yields no rows deletes the saved file; a successful import leaves it
            // in the upload folder.
            if (File.Exists(fullfile))
            {
                File.Delete(fullfile);
            }
            BasePage.Alert("导入文件没有任何有效数据！", Page);
            return;
        }

        //判断导入文件列数
        int importDtCol = dat.Columns.Count;
        if (importDtCol < 1)
        {
            if (File.Exists(fullfile))
            {
                File.Delete(fullfile);
            }
            BasePage.Alert("导入文件至少包含一列，第一列为货号，第二列可为约定价格！", Page);
            return;
        }
        else if (importDtCol > 1)
        {
            //价格大于小于0
            foreach (DataRow row in dat.Rows)
            {
                // With a second column present, every row must give a non-negative price. A row is
                // rejected when SIConverter.TryDec with -1 as its second argument yields -1 or any
                // negative value. The message counts data rows from 1, and nothing is imported
                // when any row fails.
                if (SIConverter.TryDec(row[1], -1) == -1 || SIConverter.TryDec(row[1], -1) < 0)
                {
                    error = string.Format("文件第{0}行第二列的约定价格({1})格式有误，请导入正确的约定价格！", (index + 1).ToString(), row[1].ToString());
                    BasePage.Alert(error, Page);
                    return;
                }

                index += 1;
            }
        }

        foreach (DataRow row in dat.Rows)
        {
            itemNosList.Add(row["C0"].ToString());
        }

        //重复性校验
        if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if ((dt.Rows[i] != null) && dt.Rows[i]["item_no"] != null && !String.IsNullOrWhiteSpace(dt.Rows[i]["item_no"].ToString()))
                {
                    // Item numbers already in the grid are dropped, with the same per-pass
                    // filtering as the batch selection. If nothing remains, an alert says so and
                    // the grid is left unchanged.
                    itemNosList = itemNosList.Where(p => p != dt.Rows[i]["item_no"].ToString()).ToList<string>();
                }

            }

        }
        if (itemNosList == null || itemNosList.Count <= 0)
        {
            BasePage.Alert("过滤结束,未找到任何有效的数据", Page);
            return;
        }


        BDItemInfoBll itemBll = new BDItemInfoBll();
        DataTable itemDt = itemBll.GetItemListByNos(itemNosList.ToArray());
        if (itemDt != null && itemDt.Rows != null && itemDt.Rows.Count > 0)
        {
            string priceValue = string.Empty;//约定价格
            for (int i = 0; i < itemDt.Rows.Count; i++)
            {
                var row = dt.NewRow();
                row["item_no"] = itemDt.Rows[i]["item_no"].ToString();
                row["item_name"] = itemDt.Rows[i]["item_name"].ToString();
                row["appointed_price"] = "0";//先给出一个初始值

                if (importDtCol > 1)//导入的货号列表满足两列条件
                {
                    //获取约定价格的值,将取到的值同当前行的商品代码进行比对，筛选符合条件的自动给约定价格赋值
                    //查询导入的分店货号列表，是否存在当前商品代码
                    var dataRow = dat.AsEnumerable().Where(data => data.Field<string>("C0") == itemDt.Rows[i]["item_no"].ToString());

                    //如果存在填写约定价格，否则默认给个0
                    if (importDtCol > 1)
                    {
                        priceValue = dataRow != null ? dataRow.AsDataView()[0][1].ToString() : "0";
                    }
                }

                row["appointed_price"] = string.IsNullOrWhiteSpace(priceValue) ? "0" : priceValue;

                row["price"] = itemDt.Rows[i]["price"].ToString();
                row["profit_per"] = "0";
                row["item_clsno"] = itemDt.Rows[i]["item_clsno"].ToString();
                dt.Rows.Add(row);
            }
        }
        this.gvItemList.DtSource = dt;
        this.gvItemList.DataTableBing();

    }


    protected void gvItemList_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        // The scroll offset is (row index + 1) × 22; editing row 4 gives 110. bindScroll,
        // registered at the end of this handler, is the client function that receives the scroll
        // call.
        this.scrollVal.Text = ((e.RowIndex + 1) * 22).ToString();//滚动条的值等于滚动条的高度

        DataRow currentRow = e.CurrentRow;
        var curValue = currentRow[e.ColumnName];//当前单元格的值
        
        switch (e.ColumnName.ToLower())
        {

            case "appointed_price":
                // Editing the agreed price recomputes the profit rate with the same formula as
                // btnRefreshItem: agreed 8 and price 6 give (8 − 6) / 8 = 0.25, and an agreed
                // price of 0 gives 0.
                currentRow["profit_per"] = SIString.TryDec(currentRow["appointed_price"]) == 0 ? new decimal(0)
                    : (SIString.TryDec(currentRow["appointed_price"]) - SIString.TryDec(currentRow["price"])) / SIString.TryDec(currentRow["appointed_price"]);
                BasePage.RegisterJs("TabShowDiv('divBlock2','btnItemPrice');", this.Page);
                break;
            case "branch_no":
                BasePage.RegisterJs("TabShowDiv('divBlock2','btnItemPrice');", this.Page);
                break;
            default:
                // Edits to any other column switch to divBlock1, using hidCustomerCode as the tab
                // argument.
                BasePage.RegisterJs("TabShowDiv('divBlock1','hidCustomerCode');", this.Page);
                break;
        }
        BasePage.RegisterJs2("scroll", "bindScroll()", this.Page);
    }

    protected void gvItemList_Bind()
    {
        // Applies the shared column settings from ColumnsSetting to the item-price grid.
        ColumnsSetting.SetGeneralColunms(this.gvItemList);
    }

    #endregion
}
