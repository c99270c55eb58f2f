/*
 * Serves a page that edits attributes of many selected items in one save. On every request
 * Page_Load registers the page's Ajax methods and adds one checkbox and one code selector for each
 * enabled custom code into phMoreUpdate. On first load only, it also shows or hides the optional
 * rows according to system settings. btnSave_Click reads the comma-separated item numbers from
 * hidItem_No and validates each ticked option, stopping with an alert at the first failure. It
 * then fills one Itemupdate object with new values and matching is_* flags, passes it to
 * ItemUpDateBll, and writes one operation log line per applied change.
 */
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.Bas;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Page class whose markup declares the fields below; btnSave_Click is the only place that turns
/// their state into a database update.
/// </summary>
public class ProCode_Bas_ItemAllUpdateOther : BasePage
{
    /// <summary>
    /// Business-layer helpers are created once per page instance, so each request gets fresh
    /// objects.
    /// </summary>
    private PCBranchPriceBll _objPCBranchPriceBll = new PCBranchPriceBll();
    /// <summary>
    /// Runs the stock checks and the actual bulk updates; every save path goes through it.
    /// </summary>
    private ItemUpDateBll _bdb = new ItemUpDateBll();
    /// <summary>
    /// Used for the headquarters area check and for listing all branches when the branch number
    /// contains "ALL".
    /// </summary>
    private BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    /// <summary>
    /// Creates base-code entries for values typed into the free-text boxes for codes 7, 8 and 9
    /// after a successful save.
    /// </summary>
    private BDBaseCodeBll _objBaseCodeBll = new BDBaseCodeBll();
    /// <summary>
    /// Re-reads the system setting on every access, so a change to the setting takes effect on the
    /// next request without restarting; only the exact text "1" turns it on.
    /// </summary>
    private Boolean EnableYearSeason
    {
        get
        {
            return "1".Equals(PubClass.GetSystemValue(JalviNo.CalteNo.Domain.SystemKeyConstants.FeatureYearSeason));
        }
    }

    /// <summary>
    /// Branch selector; its objNo text is the branch number that status, price and logging logic
    /// all read, with "0000" meaning headquarters.
    /// </summary>
    protected Controls_UCBaseCode txtBranchNO;
    protected HtmlTableRow trBrand;
    protected Controls_UCBaseCode txtBrand;
    protected HtmlTableRow trCls;
    protected Controls_UCBaseCode txtCls;
    /// <summary>
    /// Each rdN, chk* or rd* checkbox below gates one update: unticked options are neither
    /// validated nor sent, and the matching is_* flag on the update object mirrors its state.
    /// </summary>
    protected CheckBox rd0;
    protected Controls_UCBaseCode txtNewBrand;
    protected CheckBox rd1;
    protected DropDownList ddlItemStatusFlag;
    protected CheckBox rd8;
    protected Controls_UCBaseCode txtNewCls;
    protected CheckBox rd10;
    protected Controls_UCBaseCode txtNewSup;
    protected CheckBox rd12;
    protected TextBox txtPurchaseTax;
    protected CheckBox rd13;
    protected TextBox txtSaleTax;
    protected CheckBox rd2;
    /// <summary>
    /// Each Panel holds a Y/N radio pair; only the Y radio is read, so anything other than Y
    /// checked is treated as "disable".
    /// </summary>
    protected Panel Panel1;
    protected RadioButton rdoBranchPriceInputY;
    protected RadioButton rdoBranchPriceInputN;
    protected CheckBox rd3;
    protected Panel Panel2;
    protected RadioButton rdoChangePriceInputY;
    protected RadioButton rdoChangePriceInputN;
    protected CheckBox rd4;
    protected Panel Panel3;
    protected RadioButton rdoCPriceInputY;
    protected RadioButton rdoCPriceInputN;
    protected CheckBox rd5;
    protected Panel Panel4;
    protected RadioButton rdoPresentItemInputY;
    protected RadioButton rdoPresentItemInputN;
    protected CheckBox rd6;
    protected Panel Panel5;
    protected RadioButton rdoPointInputY;
    protected RadioButton rdoPointInputN;
    protected CheckBox rd7;
    protected Panel Panel6;
    protected RadioButton rdoStockInputY;
    protected RadioButton rdoStockInputN;
    protected CheckBox chkPromotion;
    protected Panel Panel8;
    protected RadioButton rdoPromotionY;
    protected RadioButton rdoPromotionN;
    protected CheckBox rdHYYYTC;
    protected Panel Panel7;
    protected RadioButton rdoHYYYTCY;
    protected RadioButton rdoHYYYTCN;
    protected CheckBox chkIsFocus;
    protected Panel Panel9;
    protected RadioButton rdoIsFocusY;
    protected RadioButton rdoIsFocusN;
    /// <summary>
    /// Ticking this requires branch "0000" and a numeric discount, and turns on the price rewrite
    /// built from ddlPrice, ddlPriceMulVal, txtDiscount and ddlPricePoint.
    /// </summary>
    protected CheckBox rdChangePrice;
    protected DropDownList ddlPrice;
    protected DropDownList ddlPriceMulVal;
    protected TextBox txtDiscount;
    protected DropDownList ddlPricePoint;
    /// <summary>
    /// Together with trBrand and trCls, this row is shown only when TradeVersions is "B"; the save
    /// logic checks each row's Visible state before reading its inputs.
    /// </summary>
    protected HtmlTableRow trVipAccNum;
    protected CheckBox chkVipAccNum;
    protected DropDownList ddlVipAccNumPrice;
    protected TextBox txtVipAccNumRate;
    protected DropDownList ddlVipAccNumPricePoint;
    protected CheckBox rd9;
    protected TextBox txtFirst_remind;
    protected TextBox txtSecond_remind;
    protected TextBox txtThird_remind;
    protected CheckBox rdRateType;
    protected DropDownList ddlListDpfmType;
    protected TextBox txtRate;
    protected CheckBox rd14;
    protected TextBox txtSupCombRate;
    protected CheckBox rd11;
    protected TextBox txtSupcustRate;
    protected CheckBox rd15;
    protected TextBox txtPurchaseSpec;
    protected CheckBox chkJJ;
    protected DropDownList ddlMeasureFlag;
    /// <summary>
    /// Container for the dynamically built custom-code rows; the checkboxes inside are found later
    /// by the IDs "rd" plus the code name.
    /// </summary>
    protected PlaceHolder phMoreUpdate;
    protected HtmlTableRow trProCode7;
    protected CheckBox chkProCode7;
    protected Label lblProCode7Name;
    protected Controls_UCBaseCode ucProCode7;
    protected TextBox txtProCode7;
    /// <summary>
    /// These cells and isEnableSeason are made visible only when EnableYearSeason is on; rd16 and
    /// rd17 are honoured on save only under the same condition.
    /// </summary>
    protected HtmlTableCell isEnableYear1;
    protected CheckBox rd16;
    protected HtmlTableCell isEnableYear2;
    protected Label lbZdy8;
    protected HtmlTableCell isEnableYear3;
    protected Controls_UCBaseCode ucProCode8;
    protected TextBox txtProCode8;
    protected HtmlTableRow isEnableSeason;
    protected CheckBox rd17;
    protected Label lbZdy9;
    protected Controls_UCBaseCode ucProCode9;
    protected TextBox txtProCode9;
    protected Button btnSave;
    protected Button Button2;
    /// <summary>
    /// Holds the selected item numbers as one comma-separated string; empty pieces are dropped when
    /// it is split on save.
    /// </summary>
    protected TextBox hidItem_No;

    /// <summary>
    /// Exposed to client script through AjaxPro and also called directly during save; returns true
    /// only when the setting is exactly "1", and its missing value is read as "0".
    /// </summary>
    [AjaxPro.AjaxMethod]
    public bool IsZeroCanChangeStock()
    {
        if (PubClass.GetSystemValue("item_zero_can_change_stock", "0").Equals("1"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rebuilds the custom-code controls on every request, postbacks included, so their checked
    /// state and values exist when btnSave_Click looks them up by ID.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Registration happens before the postback test so the client-side proxy for
        // IsZeroCanChangeStock and FormatRate is emitted on every response.
        Utility.RegisterTypeForAjax(typeof(ProCode_Bas_ItemAllUpdateOther), this.Page);
        if (!IsPostBack)
        {
            // The client-side checkItemsave function can cancel the postback by returning false,
            // so server validation runs only after it passes.
            btnSave.Attributes.Add("onclick", "if(!checkItemsave()) return false;");
            InitBeautyInfo();
            if (this.EnableYearSeason)
            {
                isEnableYear1.Visible = true;
                isEnableYear2.Visible = true;
                isEnableYear3.Visible = true;
                isEnableSeason.Visible = true;

                // Code settings use the form "1" plus one separator character plus a label; for
                // example "1,Year" shows the label "Year：" because Substring(2) drops the first
                // two characters.
                string pro_code8 = PubClass.GetSystemValue("item_pro_code8").Trim();
                string pro_code9 = PubClass.GetSystemValue("item_pro_code9").Trim();
                string auto_pro_code8 = PubClass.GetSystemValue("auto_pro_code8").Trim();
                string auto_pro_code9 = PubClass.GetSystemValue("auto_pro_code9").Trim();
                if (pro_code8.StartsWith("1"))
                {
                    this.lbZdy8.Text = pro_code8.Substring(2).ToString().Trim() + "：";
                    // The free-text box appears only when the matching auto setting is "1"; on
                    // save, text typed there wins over the selector, and it is also used to
                    // generate a new base code.
                    this.txtProCode8.Visible = "1".Equals(auto_pro_code8);
                }
                if (pro_code9.StartsWith("1"))
                {
                    this.lbZdy9.Text = pro_code9.Substring(2).ToString().Trim() + "：";
                    this.txtProCode9.Visible = "1".Equals(auto_pro_code9);
                }

            }
            // Code 7 follows the same label convention as codes 8 and 9 but does not depend on the
            // year/season switch.
            string pro_code7 = PubClass.GetSystemValue("item_pro_code7").Trim();
            string auto_pro_code7 = PubClass.GetSystemValue("auto_pro_code7").Trim();
            if (pro_code7.StartsWith("1"))
            {
                this.trProCode7.Visible = true;
                this.lblProCode7Name.Text = pro_code7.Substring(2).ToString().Trim() + "：";
                this.txtProCode7.Visible = "1".Equals(auto_pro_code7);
            }
        }

        // Only codes 1 to 6 are requested here, so GetItemProCodes can describe just those; codes
        // 7 to 9 have their own fixed rows instead.
        Hashtable htCodeParmas = new Hashtable();
        htCodeParmas.Add("item_pro_code1", string.Empty);
        htCodeParmas.Add("item_pro_code2", string.Empty);
        htCodeParmas.Add("item_pro_code3", string.Empty);
        htCodeParmas.Add("item_pro_code4", string.Empty);
        htCodeParmas.Add("item_pro_code5", string.Empty);
        htCodeParmas.Add("item_pro_code6", string.Empty);
        PubClass.GetSysParms(htCodeParmas);

        // Only codes whose setting is enabled come back, in pro_code1 to pro_code6 order, and that
        // order decides their position in the grid.
        List<t_sys_system> lstCustomCode = GetItemProCodes(htCodeParmas);
        TableRow tr = null;
        for (Int32 i = 0; i < lstCustomCode.Count; i++)
        {
            // Two codes share each table row; a new row starts at every even index. For three
            // codes, indexes 0 and 1 fill the first row and index 2 starts the second.
            if (i % 2 == 0)
            {
                tr = new TableRow();
                this.phMoreUpdate.Controls.Add(tr);
            }

            //左边的checkbox
            TableCell tdCheckBox = new TableCell();
            tdCheckBox.CssClass = "TdName";
            tdCheckBox.Style["white-space"] = "nowrap";
            CheckBox cbKeyTemp = new CheckBox();
            cbKeyTemp.Checked = false;
            // AutoPostBack makes ticking a custom code post the page at once; the handlers never
            // read the checked state until save.
            cbKeyTemp.AutoPostBack = true;
            // The IDs built here, for example "rdpro_code1" and "ucpro_code1", must match the
            // literal IDs that btnSave_Click passes to FindControl.
            cbKeyTemp.ID = "rd" + lstCustomCode[i].sys_var_name;
            tdCheckBox.Controls.Add(cbKeyTemp);
            tr.Cells.Add(tdCheckBox);
            //标题
            TableCell tdTitle = new TableCell();
            tdTitle.CssClass = "TdName";
            tdTitle.Style["white-space"] = "nowrap";
            tdTitle.Text = lstCustomCode[i].sys_var_desc;
            tr.Cells.Add(tdTitle);
            //值
            TableCell tdValue = new TableCell();
            tdValue.CssClass = "TdValue";
            tdValue.Style["white-space"] = "nowrap";
            // The custom "code" attribute records which field this cell edits, so client script
            // can identify the cell.
            tdValue.Attributes["code"] = lstCustomCode[i].sys_var_name;
            Controls_UCBaseCode ucTemp = LoadControl("~/Controls/UCBaseCode.ascx") as Controls_UCBaseCode;
            if (ucTemp != null)
            {
                // The memo text from GetItemProCodes is converted to an integer and cast to
                // UCType, which sets what kind of code list the selector offers.
                ucTemp.UCBaseType = (UCType)SIString.TryInt(lstCustomCode[i].memo);
                ucTemp.ID = "uc" + lstCustomCode[i].sys_var_name;
                tdValue.Controls.Add(ucTemp);
            }
            tr.Cells.Add(tdValue);

            // When the list has an odd length, the last row gets an empty title cell and an empty
            // value cell so its layout lines up with the full rows above.
            if (i == lstCustomCode.Count - 1 && (lstCustomCode.Count % 2) > 0)
            {
                TableCell tdtitleNull = new TableCell();
                tdtitleNull.CssClass = "TdName";
                tdtitleNull.Style["white-space"] = "nowrap";
                tr.Cells.Add(tdtitleNull);

                TableCell tdValueNull = new TableCell();
                tdValueNull.CssClass = "TdValue";
                tdValueNull.Style["white-space"] = "nowrap";
                tr.Cells.Add(tdValueNull);
            }
        }
    }

    /// <summary>
    /// Builds the list of custom codes to offer. Each entry's sys_var_id is matched against the
    /// keys of htParam, and a description is set only for enabled codes. Entries left without a
    /// description are removed. isAll adds codes 7 to 9 to the candidates, but they survive only if
    /// htParam also carries their keys.
    /// </summary>
    private List<t_sys_system> GetItemProCodes(Hashtable htParam, Boolean isAll = true)
    {
        List<t_sys_system> lstItemCode = new List<t_sys_system>();
        if (isAll)
        {
            lstItemCode = new List<t_sys_system>()
            { 
                 new t_sys_system(){sys_var_id="item_pro_code1", sys_var_name ="pro_code1",memo = "45" }
                ,new t_sys_system(){sys_var_id="item_pro_code2",  sys_var_name ="pro_code2",memo = "46"}
                ,new t_sys_system(){sys_var_id="item_pro_code3",  sys_var_name ="pro_code3",memo = "47"}
                ,new t_sys_system(){sys_var_id="item_pro_code4",  sys_var_name ="pro_code4",memo = "48"}
                ,new t_sys_system(){sys_var_id="item_pro_code5", sys_var_name ="pro_code5",memo="49"}
                ,new t_sys_system(){sys_var_id="item_pro_code6",  sys_var_name ="pro_code6",memo = "50"}
                ,new t_sys_system(){sys_var_id="item_pro_code7",  sys_var_name ="pro_code7",memo = "75"}
                ,new t_sys_system(){sys_var_id="item_pro_code8", sys_var_name ="pro_code8",memo="73"}
                ,new t_sys_system(){sys_var_id="item_pro_code9",  sys_var_name ="pro_code9",memo = "74"}
            };
        }
        else
        {
            lstItemCode = new List<t_sys_system>()
            { 
                 new t_sys_system(){sys_var_id="item_pro_code1", sys_var_name ="pro_code1",memo = "45" }
                ,new t_sys_system(){sys_var_id="item_pro_code2",  sys_var_name ="pro_code2",memo = "46"}
                ,new t_sys_system(){sys_var_id="item_pro_code3",  sys_var_name ="pro_code3",memo = "47"}
                ,new t_sys_system(){sys_var_id="item_pro_code4",  sys_var_name ="pro_code4",memo = "48"}
                ,new t_sys_system(){sys_var_id="item_pro_code5", sys_var_name ="pro_code5",memo = "49"}
                ,new t_sys_system(){sys_var_id="item_pro_code6",  sys_var_name ="pro_code6",memo = "50"}
            };
        }


        // Each value is trimmed first. Values of two characters or fewer are skipped, which leaves
        // their entry without a description. For example "1," is skipped, while "1,Size" becomes
        // "Size：".
        foreach (String key in htParam.Keys)
        {
            String itemValue = SIString.TryStr(htParam[key]).Trim();
            if (itemValue.Length <= 2)
            {
                continue;
            }
            // A leading "1" marks the code as enabled; any other first character leaves the entry
            // undescribed, so it is removed below.
            if (itemValue.StartsWith("1"))
            {
                t_sys_system sysItem = lstItemCode.Find(delegate(t_sys_system p)
                {
                    return p.sys_var_id == key;
                });
                if (sysItem != null)
                {
                    sysItem.sys_var_desc = String.Format("{0}：", itemValue.Substring(2));
                }
            }
        }
        // Removal is based on the description, so a key in htParam with no matching candidate
        // simply has no effect.
        lstItemCode.RemoveAll(delegate(t_sys_system p)
        {
            return string.IsNullOrEmpty(p.sys_var_desc);
        });

        return lstItemCode;
    }

    /// <summary>
    /// Save handler. Guards run in order: headquarters area, branch presence, price-change branch,
    /// rate value, item selection, stock rules, then per-option input checks. Any failure shows an
    /// alert and returns before any database write. Afterwards exactly one of two update calls
    /// runs, followed by logging and base-code generation.
    /// </summary>
    protected void btnSave_Click(object sender, System.EventArgs e)
    {
        string tradeV = PubClass.GetSystemValue("TradeVersions");
        string strUpdateParam = string.Empty;
        EVMETOR.ISHOP4.MODEL.Bas.Itemupdate eu = new EVMETOR.ISHOP4.MODEL.Bas.Itemupdate();
        bool allowUpdate = false;
        string itemNos = string.Empty;
        // Captured once because the price-change choice is consulted by several checks, by the
        // branch logic and by the final flag and log.
        bool isChangePrice = rdChangePrice.Checked;


        // An area operator may save only if the current area contains branch "0000"; operators
        // outside an area skip this check.
        if (BasePage.GVar.IsAreaOper && !_objBranchBll.ExistBranchArear(BasePage.GVar.CBranchAearNo, "0000"))
        {
            Alert("商品属性批量修改必须为总部操作,该区域不包含总部机构，请重新登录总部！", this.Page);
            return;
        }

        //加判断 如果是门店的时候要输入门店编号
        string rd1_check = "";
        // Status changes and price changes are both per-branch, so either one requires a branch
        // number before anything else is checked.
        if (this.rd1.Checked || isChangePrice)
        {
            if (this.txtBranchNO.objNo.Text.Trim() == "")
            {
                Alert("门店不能为空，请选择门店！", this.Page);
                return;
            }
        }
        if (isChangePrice)
        {
            if (string.Equals(this.txtBranchNO.objNo.Text.Trim(), "0000") == false)
            {
                Alert("商品改价只对总部有效，请重新选择门店或取消勾选商品改价！", this.Page);
                return;
            }
        }
        // The rate must parse as a float before Convert.ToDecimal runs, so for example "3.5"
        // passes and "abc" stops with an alert.
        if (rdRateType.Checked)
        {
            allowUpdate = true;
            float temp;
            if (this.txtRate.Text.Trim() == "" || !float.TryParse(this.txtRate.Text.Trim().ToString(), out temp))
            {
                Alert("需录入有效的提成数值！", this.Page);
                return;
            }
            eu.return_rate = Convert.ToDecimal(this.txtRate.Text.Trim());
            eu.dpfm_type = this.ddlListDpfmType.SelectedValue;
        }
        // Because RemoveEmptyEntries is used, input such as ",A01,,B02," yields two item numbers,
        // and a string of only commas counts as no selection.
        string[] strArr = this.hidItem_No.Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        if (strArr == null || strArr.Length <= 0)
        {
            Alert("没有选择需要修改信息的商品！", this.Page);
            return;
        }
        // The stock-management change is checked against stock only when IsZeroCanChangeStock is
        // on; a true result from the business layer blocks the save.
        if (this.rd7.Checked)
        {
            if (IsZeroCanChangeStock())
            {
                if (_bdb.CheckItemStockForElimination(eu))
                {
                    Alert(string.Format("机构{0}下存在库存不为零的商品，不允许变更管理库存！", eu.branch_no), this.Page);
                    return;
                }
            }
        }
        // Every item number is wrapped in single quotes with any inner single quote doubled, then
        // joined with commas. For example A01 and O'K become 'A01','O''K' after the trailing comma
        // is trimmed.
        foreach (string str in strArr)
        {
            itemNos = itemNos + "'" + str.Replace("'", "''") + "',";

        }
        itemNos = itemNos.TrimEnd(',');
        eu.item_no = itemNos;
        {
            if (txtBranchNO.objNo.Text.Trim() != "")
            {
                // Sets the status and branch, then runs checks that depend on the target status.
                // Reaching this block also marks rd1_check, which alone lets the save pass the
                // final "nothing selected" test.
                if (rd1.Checked || isChangePrice)
                {
                    if (ddlItemStatusFlag.SelectedValue.Trim() != "")
                    {
                        allowUpdate = true;
                        // The dropdown value is stored as a 16-bit status code; an empty selection
                        // leaves sale_flag at its default.
                        eu.sale_flag = Convert.ToInt16(ddlItemStatusFlag.SelectedValue);
                    }
                    if (this.txtBranchNO.objNo.Text.Trim() != "")
                    {
                        eu.branch_no = txtBranchNO.objNo.Text.Trim();
                    }
                    rd1_check = "rd1";

                    // 如果选择了门店，就检查这个门店是否使用了商品
                    if (!string.IsNullOrEmpty(eu.branch_no) && eu.sale_flag == 2)
                    {
                        if (eu.branch_no.IndexOf("ALL") > -1)
                        {
                            DataTable dtAllBranchNos = _objBranchBll.SelectBranch();
                            if (dtAllBranchNos.Rows.Count > 0)
                            {
                                for (int j = 0; j < dtAllBranchNos.Rows.Count; j++)
                                {
                                    // branch_no is temporarily overwritten with each real branch
                                    // so the stock check runs per branch. The alert therefore
                                    // names the first branch that fails, and the value is reset to
                                    // "ALL" only when every branch passes.
                                    eu.branch_no = dtAllBranchNos.Rows[j]["branch_no"].ToString();
                                    if (_bdb.CheckItemStockForEliminationOther(eu))
                                    {
                                        Alert(string.Format("机构{0}下存在库存不为零的商品，不允许淘汰！", eu.branch_no), this.Page);
                                        return;
                                    }
                                }
                                eu.branch_no = "ALL";
                            }
                        }
                        else
                        {
                            if (_bdb.CheckItemStockForEliminationOther(eu))
                            {
                                Alert(string.Format("机构{0}下存在库存不为零的商品，不允许淘汰！", eu.branch_no), this.Page);
                                return;
                            }
                        }

                    }

                    // 修改商品状态的时候检查一次自动转货
                    if (!string.IsNullOrEmpty(eu.branch_no) && eu.sale_flag == 0)
                    {
                        BDItemCombsplitBll bll = new BDItemCombsplitBll();
                        PCBranchPriceBll pBll = new PCBranchPriceBll();
                        if (eu.branch_no.IndexOf("ALL") > -1)
                        {
                            DataTable dtAllBranchNos = _objBranchBll.SelectBranch();
                            if (dtAllBranchNos.Rows.Count > 0)
                            {
                                for (int j = 0; j < dtAllBranchNos.Rows.Count; j++)
                                {
                                    // As in the status 2 check, the loop reuses branch_no as its
                                    // cursor and restores "ALL" afterwards; only the first price
                                    // row per component is inspected.
                                    eu.branch_no = dtAllBranchNos.Rows[j]["branch_no"].ToString();
                                    if (!string.IsNullOrEmpty(eu.item_no))
                                    {
                                        DataTable dt = bll.GetCombItemNos(eu.item_no);
                                        if (dt.Rows.Count > 0)
                                        {
                                            for (int k = 0; k < dt.Rows.Count; k++)
                                            {
                                                DataTable itmDt = pBll.SelectPCBranchPriceInfo(eu.branch_no, dt.Rows[k]["comb_item_no"].ToString());
                                                if (itmDt.Rows.Count > 0)
                                                {
                                                    string saleFlag = itmDt.Rows[0]["sale_flag"].ToString();
                                                    if (saleFlag == "1" || saleFlag == "2" || saleFlag == "3")
                                                    {
                                                        Alert(string.Format("机构{0}下存在自动转货商品的商品状态是被淘汰、停购或者停售，不允许修改成分商品！", eu.branch_no), this.Page);
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                eu.branch_no = "ALL";
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(eu.item_no))
                            {
                                DataTable dt = bll.GetCombItemNos(eu.item_no);
                                if (dt.Rows.Count > 0)
                                {
                                    for (int k = 0; k < dt.Rows.Count; k++)
                                    {
                                        DataTable itmDt = pBll.SelectPCBranchPriceInfo(eu.branch_no, dt.Rows[k]["comb_item_no"].ToString());
                                        if (itmDt.Rows.Count > 0)
                                        {
                                            string saleFlag = itmDt.Rows[0]["sale_flag"].ToString();
                                            if (saleFlag == "1" || saleFlag == "2" || saleFlag == "3")
                                            {
                                                Alert(string.Format("机构{0}下存在自动转货商品的商品状态是被淘汰、停购或者停售，不允许修改成分商品！", eu.branch_no), this.Page);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // strUpdateParam prefixes every log line with the branch number, or is left empty when
            // no branch was chosen.
            if (!string.IsNullOrEmpty(this.txtBranchNO.objNo.Text))
            {
                strUpdateParam = "门店[" + this.txtBranchNO.objNo.Text.Trim() + "];";
            }
            if (this.rd0.Checked)
            {
                allowUpdate = true;
                if (string.IsNullOrEmpty(txtNewBrand.objNo.Text.Trim()))
                {
                    Alert("修改品牌不能为空，请选择品牌！", this.Page);
                    return;
                }
                // Codes for brand, class and supplier are upper-cased before storage, so a typed
                // "ab01" is saved as "AB01".
                eu.new_item_brand = this.txtNewBrand.objNo.Text.Trim().ToUpper();
            }
            if (this.rd8.Checked)
            {
                allowUpdate = true;
                if (string.IsNullOrEmpty(txtNewCls.objNo.Text.Trim()))
                {
                    Alert("修改类别不能为空，请选择类别！", this.Page);
                    return;
                }
                eu.new_item_clsno = this.txtNewCls.objNo.Text.Trim().ToUpper();
            }
            if (this.rd10.Checked)
            {
                allowUpdate = true;
                if (string.IsNullOrEmpty(txtNewSup.objNo.Text.Trim()))
                {
                    Alert("修改供应商不能为空，请选择供应商！", this.Page);
                    return;
                }
                // The supplier must also exist as a main supplier, not just be non-empty.
                if (!CommonBLL.ExistMain_Sup(txtNewSup.objNo.Text.Trim()))
                {
                    Alert("修改供应商信息不存在，请重新选择供应商！", this.Page);
                    return;
                }
                eu.new_main_supcust = this.txtNewSup.objNo.Text.Trim().ToUpper();

            }
            if (this.rd12.Checked)
            {
                allowUpdate = true;
                if (string.IsNullOrEmpty(txtPurchaseTax.Text.Trim()))
                {
                    Alert("修改进项税不能为空，请填写进项税！", this.Page);
                    return;
                }
                eu.new_purchase_tax = this.txtPurchaseTax.Text.Trim() != "" ? decimal.Parse(this.txtPurchaseTax.Text.Trim()) : 0;

            }
            if (this.rd13.Checked)
            {
                allowUpdate = true;
                if (string.IsNullOrEmpty(txtSaleTax.Text.Trim()))
                {
                    Alert("修改销项税不能为空，请填写销项税！", this.Page);
                    return;
                }
                eu.new_sale_tax = txtSaleTax.Text.Trim() != "" ? SIString.TryDec(this.txtSaleTax.Text) : 0;
            }
            // The Y/N toggles from here down all follow one pattern: a ticked option sets
            // allowUpdate, and the Y radio decides between the values 1 and 0, or "Y" and "N" for
            // promotion.
            if (this.rd2.Checked)
            {
                allowUpdate = true;
                if (this.rdoBranchPriceInputY.Checked)
                {
                    eu.branch_price = 1;
                }
                else
                {
                    eu.branch_price = 0;
                }
            }
            if (this.rd3.Checked)
            {
                allowUpdate = true;
                if (this.rdoChangePriceInputY.Checked)
                {
                    eu.pos_change_price = 1;
                }
                else
                {
                    eu.pos_change_price = 0;
                }
            }
            if (this.rd4.Checked)
            {
                allowUpdate = true;
                if (this.rdoCPriceInputY.Checked)
                {
                    eu.en_dis = 1;
                }
                else
                {
                    eu.en_dis = 0;
                }
            }
            if (this.rd5.Checked)
            {
                allowUpdate = true;
                if (this.rdoPresentItemInputY.Checked)
                {
                    eu.en_gift = 1;
                }
                else
                {
                    eu.en_gift = 0;
                }
            }
            if (this.rd6.Checked)
            {
                allowUpdate = true;
                if (this.rdoPointInputY.Checked)
                {
                    eu.vip_acc_flag = 1;
                }
                else
                {
                    eu.vip_acc_flag = 0;
                }
            }
            if (this.rd7.Checked)
            {
                allowUpdate = true;
                if (this.rdoStockInputY.Checked)
                {
                    eu.item_stock = 1;
                }
                else
                {
                    eu.item_stock = 0;
                }
            }
            if (chkPromotion.Checked)
            {
                allowUpdate = true;
                if (this.rdoPromotionY.Checked)
                {
                    eu.promote_flag = "Y";
                }
                else
                {
                    eu.promote_flag = "N";
                }
            }
            if (this.rdHYYYTC.Checked)
            {
                allowUpdate = true;
                if (this.rdoHYYYTCY.Checked)
                {
                    eu.vip_mark_percentage = "1";
                }
                else
                {
                    eu.vip_mark_percentage = "0";
                }
            }
            if (this.chkIsFocus.Checked)
            {
                allowUpdate = true;
                eu.is_focus = this.rdoIsFocusY.Checked ? "1" : "0";
            }
            if (isChangePrice)
            {
                allowUpdate = true;
                decimal txtDiscountValue = 0;
                if (!decimal.TryParse(this.txtDiscount.Text.Trim(), out txtDiscountValue))
                {
                    Alert("会员折扣输入错误!", this.Page);
                    return;
                }
                // The chosen price field, multiplier field, discount factor and rounding point
                // travel together, and the log later records the change as "retail price times"
                // the discount text.
                eu.price_ValName = ddlPrice.SelectedValue.Trim();
                eu.price_MulValName = ddlPriceMulVal.SelectedValue.Trim();
                eu.price_discount = txtDiscountValue;
                eu.price_point = SIString.TryInt(ddlPricePoint.SelectedValue);
            }
            if (this.rd9.Checked)
            {
                allowUpdate = true;
                eu.first_remind = SIString.TryInt(this.txtFirst_remind.Text);
                eu.second_remind = SIString.TryInt(this.txtSecond_remind.Text);
                eu.third_remind = SIString.TryInt(this.txtThird_remind.Text);
                // Warning days must not increase from level one to level three; equal values pass.
                // For example 30, 15, 7 is accepted, but 10, 15, 5 is rejected because 15 > 10.
                if (eu.third_remind > eu.second_remind || eu.second_remind > eu.first_remind)
                {
                    Alert("请设置正确的日期数，到期预警提醒：一级>二级>三级！", this.Page);
                    return;
                }
            }
            if (this.rd11.Checked)
            {
                allowUpdate = true;
                decimal supcustRate = 0;
                if (!decimal.TryParse(this.txtSupcustRate.Text.Trim(), out supcustRate))
                {
                    Alert("联营扣率输入错误！", this.Page);
                    return;
                }
                // The is_* flags for the supplier rates and purchase spec are set here, not in the
                // flag block further down, so they are true only after the value parsed.
                eu.is_supcust_rate = true;
                eu.supcust_rate = supcustRate;

            }
            if (this.rd14.Checked)
            {
                allowUpdate = true;
                decimal supCombRate = 0;
                if (!decimal.TryParse(this.txtSupCombRate.Text.Trim(), out supCombRate))
                {
                    Alert("代销扣率输入错误！", this.Page);
                    return;
                }
                eu.is_supcomb_rate = true;
                eu.supcomb_rate = supCombRate;
            }
            if (this.rd15.Checked)
            {
                allowUpdate = true;
                decimal purchase_spec = 0;
                if (!decimal.TryParse(this.txtPurchaseSpec.Text.Trim(), out purchase_spec))
                {
                    Alert("进货规格输入错误！", this.Page);
                    return;
                }
                eu.is_purchase_spec = true;
                eu.purchase_spec = purchase_spec;

            }
            // Year and season updates are ignored when the feature is off, even if their checkbox
            // was posted as ticked.
            if (this.rd16.Checked && this.EnableYearSeason)
            {
                allowUpdate = true;
                eu.is_pro_code8Year = true;
                // Text in the visible free-text box takes priority. Otherwise the selector's
                // display name, not its code number, is stored.
                if (this.txtProCode8.Visible && !string.IsNullOrWhiteSpace(this.txtProCode8.Text))
                {
                    eu.pro_code8Year = this.txtProCode8.Text.Trim();
                }
                else
                {
                    eu.pro_code8Year = this.ucProCode8.objName.Text;
                }


            }
            if (this.rd17.Checked && this.EnableYearSeason)
            {
                allowUpdate = true;
                eu.is_pro_code9Season = true;
                if (this.txtProCode9.Visible && !string.IsNullOrWhiteSpace(this.txtProCode9.Text))
                {
                    eu.pro_code9Season = this.txtProCode9.Text.Trim();
                }
                else
                {
                    eu.pro_code9Season = this.ucProCode9.objName.Text;
                }
            }
            if (this.chkProCode7.Checked)
            {
                allowUpdate = true;
                eu.is_pro_code7 = true;
                if (this.txtProCode7.Visible && !string.IsNullOrWhiteSpace(this.txtProCode7.Text))
                {
                    eu.pro_code7 = this.txtProCode7.Text.Trim();
                }
                else
                {
                    eu.pro_code7 = this.ucProCode7.objName.Text;
                }
            }
            //自定义扩展属性
            CheckBox cbKeyUpdate = this.phMoreUpdate.FindControl("rdpro_code1") as CheckBox;
            Controls_UCBaseCode ucKeyUpdate = this.phMoreUpdate.FindControl("ucpro_code1") as Controls_UCBaseCode;
            if (cbKeyUpdate != null && cbKeyUpdate.Checked && ucKeyUpdate != null)
            {
                allowUpdate = true;
                eu.is_pro_code1 = true;
                eu.pro_code1 = ucKeyUpdate.objNo.Text;
            }
            cbKeyUpdate = this.phMoreUpdate.FindControl("rdpro_code2") as CheckBox;
            ucKeyUpdate = this.phMoreUpdate.FindControl("ucpro_code2") as Controls_UCBaseCode;
            if (cbKeyUpdate != null && cbKeyUpdate.Checked && ucKeyUpdate != null)
            {
                allowUpdate = true;
                eu.is_pro_code2 = true;
                eu.pro_code2 = ucKeyUpdate.objNo.Text;
            }
            cbKeyUpdate = this.phMoreUpdate.FindControl("rdpro_code3") as CheckBox;
            ucKeyUpdate = this.phMoreUpdate.FindControl("ucpro_code3") as Controls_UCBaseCode;
            if (cbKeyUpdate != null && cbKeyUpdate.Checked && ucKeyUpdate != null)
            {
                allowUpdate = true;
                eu.is_pro_code3 = true;
                eu.pro_code3 = ucKeyUpdate.objNo.Text;
            }
            cbKeyUpdate = this.phMoreUpdate.FindControl("rdpro_code4") as CheckBox;
            ucKeyUpdate = this.phMoreUpdate.FindControl("ucpro_code4") as Controls_UCBaseCode;
            if (cbKeyUpdate != null && cbKeyUpdate.Checked && ucKeyUpdate != null)
            {
                allowUpdate = true;
                eu.is_pro_code4 = true;
                eu.pro_code4 = ucKeyUpdate.objNo.Text;
            }
            cbKeyUpdate = this.phMoreUpdate.FindControl("rdpro_code5") as CheckBox;
            ucKeyUpdate = this.phMoreUpdate.FindControl("ucpro_code5") as Controls_UCBaseCode;
            if (cbKeyUpdate != null && cbKeyUpdate.Checked && ucKeyUpdate != null)
            {
                allowUpdate = true;
                eu.is_pro_code5 = true;
                eu.pro_code5 = ucKeyUpdate.objNo.Text;
            }
            cbKeyUpdate = this.phMoreUpdate.FindControl("rdpro_code6") as CheckBox;
            ucKeyUpdate = this.phMoreUpdate.FindControl("ucpro_code6") as Controls_UCBaseCode;
            if (cbKeyUpdate != null && cbKeyUpdate.Checked && ucKeyUpdate != null)
            {
                allowUpdate = true;
                eu.is_pro_code6 = true;
                eu.pro_code6 = ucKeyUpdate.objNo.Text;
            }
            if (this.chkJJ.Checked)
            {
                allowUpdate = true;
                eu.measure_flag = this.ddlMeasureFlag.SelectedValue;
                eu.is_measure_flag = true;
            }

            // intTemp is shared by the brand, class and points checks; TryDec is given 0 as its
            // fallback, so unparsable text counts as zero and fails these checks.
            decimal? intTemp = null;
            string brandCode = string.Empty, clsCode = string.Empty;
            // Choosing a brand or class filter requires the points option to be ticked with a
            // nonzero rate; the filter only narrows the points update.
            if (trBrand.Visible)
            {
                brandCode = txtBrand.objNo.Text;
                if (!string.IsNullOrEmpty(brandCode) && !string.IsNullOrWhiteSpace(brandCode.Trim()))
                {
                    intTemp = SIString.TryDec(txtVipAccNumRate.Text, 0);
                    if (!chkVipAccNum.Checked || intTemp == 0 || intTemp == null)
                    {
                        Alert("已选择了按品牌修改积分值，请填写积分值！", this.Page);
                        return;
                    }
                }
            }
            if (trCls.Visible)
            {
                clsCode = txtCls.objNo.Text;
                if (!string.IsNullOrEmpty(clsCode) && !string.IsNullOrWhiteSpace(clsCode.Trim()))
                {
                    intTemp = SIString.TryDec(txtVipAccNumRate.Text, 0);
                    if (!chkVipAccNum.Checked || intTemp == 0 || intTemp == null)
                    {
                        Alert("已选择了按类别修改积分值，请填写积分值！", this.Page);
                        return;
                    }
                }
            }
            // Packs the points recalculation settings. The rounding point falls back to 1 when the
            // dropdown value is not an integer.
            if (trVipAccNum.Visible && chkVipAccNum.Checked)
            {
                intTemp = SIString.TryDec(txtVipAccNumRate.Text, 0);
                if (intTemp == 0 || intTemp == null)
                {
                    Alert("请输入积分值计算比率！", this.Page);
                    return;
                }
                allowUpdate = true;
                eu.ItemUpdateVipAccNum = new ItemUpdateVipAccNum();
                eu.ItemUpdateVipAccNum.IsUpdateVipAccNum = true;
                eu.ItemUpdateVipAccNum.PriceField = SIString.TryStr(ddlVipAccNumPrice.SelectedValue);
                eu.ItemUpdateVipAccNum.Rate = intTemp;
                eu.ItemUpdateVipAccNum.Point = SIString.TryInt(ddlVipAccNumPricePoint.SelectedValue, 1);
                eu.ItemUpdateVipAccNum.FilterBrand = brandCode;
                eu.ItemUpdateVipAccNum.FilterCls = clsCode;
            }

            // rd1_check stays empty only when neither the branch block nor any other option ran.
            // For example, with nothing ticked it is "", and with one toggle ticked it is
            // "ishave".
            if (allowUpdate)
            {
                rd1_check += "ishave";
            }
            if (string.IsNullOrEmpty(rd1_check) || string.IsNullOrWhiteSpace(rd1_check.Trim()))
            {
                Alert("请选择修改选项！", this.Page);
                return;
            }
            // The is_* flags tell the business layer which fields to change, so fields whose
            // option is unticked keep their stored values even though other eu members hold
            // defaults.
            eu.is_new_item_brand = rd0.Checked;
            eu.is_new_item_clsno = rd8.Checked;
            eu.is_new_main_supcust = rd10.Checked;
            eu.is_new_purchase_tax = rd12.Checked;
            eu.is_new_sale_tax = rd13.Checked;
            eu.is_sale_falg = rd1.Checked;
            eu.is_branch_price = rd2.Checked;
            eu.is_pos_change_price = rd3.Checked;
            eu.is_en_dis = rd4.Checked;
            eu.is_en_gift = rd5.Checked;
            eu.is_vip_acc_flag = rd6.Checked;
            eu.is_vip_tc_flag = rdHYYYTC.Checked;
            eu.is_item_stock = rd7.Checked;
            eu.is_change_price = isChangePrice;
            eu.is_return_typerate = this.rdRateType.Checked;
            eu.is_remind_flag = this.rd9.Checked;
            eu.is_promote_flag = chkPromotion.Checked;
            eu.is_focus_updated = chkIsFocus.Checked;
            // When a brand or class filter is set, only UpdateItemsVipAccNum runs and
            // UpdItemsOther is not called. Without a filter, the points settings ride along inside
            // UpdItemsOther.
            if (eu.ItemUpdateVipAccNum != null && (!string.IsNullOrEmpty(brandCode) || !string.IsNullOrEmpty(clsCode)))
            {
                if (_bdb.UpdateItemsVipAccNum(eu) > 0)
                {
                    Alert("批量修改完成!", this.Page);
                    // The log text depends on which filters were used: brand only, class only, or
                    // both, each with the branch appended when one was chosen.
                    if (!string.IsNullOrEmpty(brandCode) && string.IsNullOrEmpty(clsCode))
                    {
                        PubClass.GetOperLog("商品批量修改", string.Format("品牌编码：{0}{1}", brandCode, (!string.IsNullOrEmpty(this.txtBranchNO.objNo.Text) ? string.Format("，分店：{0}", this.txtBranchNO.objNo.Text) : "")), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                    }
                    else if (string.IsNullOrEmpty(brandCode) && !string.IsNullOrEmpty(clsCode))
                    {
                        PubClass.GetOperLog("商品批量修改", string.Format("类别编码：{0}{1}", clsCode, (!string.IsNullOrEmpty(this.txtBranchNO.objNo.Text) ? string.Format("，分店：{0}", this.txtBranchNO.objNo.Text) : "")), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                    }
                    else if (!string.IsNullOrEmpty(brandCode) && !string.IsNullOrEmpty(clsCode))
                    {
                        PubClass.GetOperLog("商品批量修改", string.Format("类别编码：{0}，品牌编码：{1}{2}", clsCode, brandCode, (!string.IsNullOrEmpty(this.txtBranchNO.objNo.Text) ? string.Format("，分店：{0}", this.txtBranchNO.objNo.Text) : "")), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                    }
                }
                else
                {
                    Alert("批量修改失败,请联系管理员进行相关处理!!", this.Page);
                    return;
                }
            }
            else
            {
                // Success is judged by a positive affected count; zero makes the whole save report
                // failure and skip all logging.
                if (_bdb.UpdItemsOther(eu) > 0)
                {
                    // A second status-specific update runs whenever sale_flag is nonzero, after
                    // the main update has already succeeded.
                    if (eu.sale_flag != 0)
                    {
                        _bdb.UpdateItemSaleFlagOther(eu);
                    }
                    // The completion message for the stock-management change differs by direction,
                    // to list which kinds of items the update left unchanged.
                    if (this.rd7.Checked) // 添加权限是否管理库存修改提示信息
                    {
                        if (eu.item_stock == 0)
                        {
                            Alert("批量修改完成!库存不为0的商品和联营商品，不修改是否管理库存！", this.Page);
                        }
                        else
                        {
                            Alert("批量修改完成！联营商品不修改是否管理库存!混售商品和自动转货的成分商品不修改是否管理库存!", this.Page);
                        }
                    }
                    else
                    {
                        Alert("批量修改完成!", this.Page);
                    }

                    if (this.rd0.Checked)
                    {
                        PubClass.GetOperLog("商品批量修改", strUpdateParam + "品牌修改为" + this.txtNewBrand.objNo.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                    }
                    // Status logging treats 0 as normal and 1 as stop-sale, and any other value as
                    // eliminated.
                    if (this.rd1.Checked)
                    {
                        if (eu.sale_flag == 0)
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "属性修改为正常", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                        else if (eu.sale_flag == 1)
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "属性修改为停售", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                        else
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "属性修改为淘汰", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (this.rd2.Checked)
                    {
                        if (this.rdoBranchPriceInputY.Checked)
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "分店变价修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                        else
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "分店变价修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (this.rd3.Checked)
                    {
                        if (this.rdoChangePriceInputY.Checked)
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "前台议价修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                        else
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "前台议价修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (this.rd4.Checked)
                    {
                        if (this.rdoCPriceInputY.Checked)
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "前台打折修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                        else
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "前台打折修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (this.rd5.Checked)
                    {
                        if (this.rdoPresentItemInputY.Checked)
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "前台赠送修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                        else
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "前台赠送修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (this.rd6.Checked)
                    {
                        if (this.rdoPointInputY.Checked)
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "前台积分修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                        else
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "前台积分修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (rdHYYYTC.Checked)
                    {
                        if (this.rdoHYYYTCY.Checked)
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "会员营销提成计算修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                        else
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "会员营销提成计算修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (chkPromotion.Checked)
                    {
                        if (this.rdoPromotionY.Checked)
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "参与促销修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                        else
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "参与促销修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (this.rd7.Checked)
                    {
                        if (this.rdoStockInputY.Checked)
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "管理库存修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                        else
                        {
                            PubClass.GetOperLog("商品批量修改", strUpdateParam + "管理库存修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (isChangePrice)
                    {
                        PubClass.GetOperLog("商品批量修改", strUpdateParam + "商品改价[" + ddlPrice.Text + "]修改为零售价乘以 " + txtDiscount.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                    }

                }
                else
                {
                    Alert("批量修改失败,请联系管理员进行相关处理!!", this.Page);
                    return;
                }
            }

            // Base codes are generated only after a successful update, and only from text typed
            // into a visible free-text box. Code 7 is checked against its checkbox instead of the
            // box's visibility.
            if (eu != null)
            {
                if (eu.is_pro_code8Year && this.txtProCode8.Visible && !string.IsNullOrWhiteSpace(eu.pro_code8Year))
                {
                    // The prefixes S8, S9 and S7 select which code list receives the new value.
                    _objBaseCodeBll.GenerateBaseCode("S8", eu.pro_code8Year);
                }
                if (eu.is_pro_code9Season && this.txtProCode9.Visible && !string.IsNullOrWhiteSpace(eu.pro_code9Season))
                {
                    _objBaseCodeBll.GenerateBaseCode("S9", eu.pro_code9Season);
                }
                if (eu.is_pro_code7 && this.chkProCode7.Checked && !string.IsNullOrWhiteSpace(eu.pro_code7))
                {
                    _objBaseCodeBll.GenerateBaseCode("S7", eu.pro_code7);
                }
            }



        }
    }

    /// <summary>
    /// Exposed to client script and reused by InitBeautyInfo, so the server and the browser format
    /// the rate the same way.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string FormatRate(string rate)
    {
        return PubClass.FormatRate(rate);
    }
    /// <summary>
    /// 按租户信息变化
    /// </summary>
    private void InitBeautyInfo()
    {
        string tradeV = PubClass.GetSystemValue("TradeVersions");
        if (!"B".Equals(tradeV))
        {
            // Hiding these rows also turns off their checks in btnSave_Click, because every one of
            // those checks tests Visible first.
            if (trBrand.Visible)
            {
                trBrand.Visible = false;
            }
            if (trCls.Visible)
            {
                trCls.Visible = false;
            }
            if (trVipAccNum.Visible)
            {
                trVipAccNum.Visible = false;
            }
            return;
        }

        if (!trBrand.Visible)
        {
            trBrand.Visible = true;
        }
        if (!trCls.Visible)
        {
            trCls.Visible = true;
        }
        if (!trVipAccNum.Visible)
        {
            trVipAccNum.Visible = true;
        }
        // An empty rate box is formatted from "0", so the field always shows a formatted value on
        // first display.
        string formatValue = txtVipAccNumRate.Text;
        if (string.IsNullOrEmpty(formatValue))
        {
            formatValue = "0";
        }
        txtVipAccNumRate.Text = FormatRate(formatValue);
    }
}
