/*
 * Applies one batch of attribute changes to many items at once, with the items chosen by branch,
 * category, supplier, brand and extended-property filters. Page_Load rebuilds the
 * extended-property filter rows and update rows on every request, and GetItemProCodes decides
 * which of those properties appear. Every button ends up in setModel, which reads the form into
 * the shared model field, validates when asked, and then either opens a confirmation grid of
 * matching items or calls Save. BtnOk_Click completes the confirmation: after a date-based code
 * check it copies the matched items through CopyItem, then runs setModel again in save mode. Save
 * writes the update, adjusts sale status, reports the outcome and writes one operation log entry
 * for each changed attribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using AjaxPro;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.Bas;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Domain;
using EVMETOR.Common;

public partial class ProCode_Bas_ItemAllUpdate : BasePage
{
    #region 变量定义
    //商品批量修改业务类
    ItemUpDateBll _bdb = new ItemUpDateBll();
    /// <summary>
    /// Used by setModel to confirm that an area operator's area contains branch "0000", and to
    /// expand a "|"-separated branch list into one row per branch for the per-branch checks.
    /// </summary>
    BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    CommonBLL _commBll = new CommonBLL();
    /// <summary>
    /// Replaced at the start of every setModel call. BtnOk_Click and gvItem_Bind depend on this so
    /// that their queries use the values currently on the form. Save receives the model as an
    /// argument.
    /// </summary>
    Itemupdate model = new Itemupdate();//批量修改商品实体Model
    /// <summary>
    /// Collects a summary of the branch, category, supplier and brand filters in setModel. Save
    /// puts it in front of every operation log message, so each entry records what the change
    /// applied to.
    /// </summary>
    private string info = string.Empty;//操作信息
    /// <summary>
    /// Copied from rdChangePrice at the start of setModel. When set, a branch selection is
    /// required, the branch must be exactly "0000", and the price dropdowns and discount are put
    /// into the model.
    /// </summary>
    private bool isChangePrice = false;//是否进行商品改价
    PCBranchPriceBll _objPCBranchPriceBll = new PCBranchPriceBll();

    //商品扩展属性业务类
    private BDBaseCodeBll _objBaseCodeBll = new BDBaseCodeBll();

    /// <summary>
    /// Holds one branch code or several codes joined by "|". setModel treats any value containing
    /// "|" as a list and expands it through SelectBranchSome.
    /// </summary>
    protected TextBox txtBranchList;
    protected HtmlImage txtBranchImg;
    protected Controls_UCBaseCode txtItemCls;
    protected Controls_UCBaseCode txtSupNo;
    protected Controls_UCBaseCode txtBrand;
    /// <summary>
    /// Receives the filter rows built in Page_Load, two properties per row. setModel later walks
    /// these rows and reads the first control of each value cell.
    /// </summary>
    protected PlaceHolder phMoreCondition;
    protected Label note;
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
    protected CheckBox rd17;
    protected TextBox txtPurchaseSpec;
    protected CheckBox rdChangePrice;
    protected DropDownList ddlPrice;
    protected DropDownList ddlPriceMulVal;
    protected TextBox txtDiscount;
    protected CheckBox rdRateType;
    protected DropDownList ddlListDpfmType;
    protected TextBox txtRate;
    protected CheckBox rdRateChangeCls;
    protected CheckBox rdRateChangeBrand;
    protected DropDownList ddlSSWR;
    protected CheckBox rd9;
    protected TextBox txtFirst_remind;
    protected TextBox txtSecond_remind;
    protected TextBox txtThird_remind;
    protected CheckBox rd11;
    protected TextBox txtSupcustRate;
    protected CheckBox rd14;
    protected Panel Panel7;
    protected RadioButton rdoDayClearY;
    protected RadioButton rdoDayClearN;
    protected CheckBox rd16;
    protected TextBox txtSupCombRate;
    protected CheckBox rd15;
    protected DropDownList ddlMeasureFlag;
    /// <summary>
    /// The four year/season cells are shown on first load only when EnableYearSeason is true.
    /// setModel and Save also ignore rd18 and rd19 unless the feature is on.
    /// </summary>
    protected HtmlTableCell isEnableYear1;

    protected CheckBox rd18;
    protected Label lbZdy8;
    protected HtmlTableCell isEnableYear2;
    protected Controls_UCBaseCode ucProCode8;
    /// <summary>
    /// Free-text year entry, visible only when auto_pro_code8 is "1". When it is visible and not
    /// blank, its text is used instead of ucProCode8, and Save registers the value as a new base
    /// code.
    /// </summary>
    protected TextBox txtProCode8;
    protected HtmlTableCell isEnableSeason1;

    protected CheckBox rd19;
    protected Label lbZdy9;
    protected HtmlTableCell isEnableSeason2;
    protected Controls_UCBaseCode ucProCode9;
    protected TextBox txtProCode9;

    /// <summary>
    /// Receives update rows built in Page_Load. Each row has a checkbox with ID "rd" plus the
    /// property name and a selector with ID "uc" plus the property name, and setModel finds them by
    /// those exact IDs.
    /// </summary>
    protected PlaceHolder phMoreUpdate;
    /// <summary>
    /// Turned red when the number of matching items exceeds the threshold read from
    /// item_batch_safe_len_num.
    /// </summary>
    protected Label lblWarn;
    /// <summary>
    /// Shows the total number of items the confirmed update would touch, taken from the paged
    /// query's RowCount.
    /// </summary>
    protected Label lblSafeLenNum;
    /// <summary>
    /// Entry for the confirmation code checked in BtnOk_Click. It is cleared each time the
    /// confirmation dialog is opened.
    /// </summary>
    protected TextBox txtPwd;
    protected Button BtnOk;
    protected Button btnCancel;
    /// <summary>
    /// Holds "1" while the confirmation dialog should be open and "0" once it has been cancelled or
    /// completed.
    /// </summary>
    protected Label lblShow;
    /// <summary>
    /// Confirmation grid listing the items that match the current filters, paged through
    /// GetItemInfoForSafeLen.
    /// </summary>
    protected GridViewEx gvItem;
    protected Button btnSave;
    protected Button Button2;
    #endregion

    /// <summary>
    /// Reads the system value on every access. Only the exact string "1" turns on the year and
    /// season options; any other value, including empty, leaves them off.
    /// </summary>
    private bool EnableYearSeason
    {
        get { return "1".Equals(PubClass.GetSystemValue(SystemKeyConstants.FeatureYearSeason)); }
    }
    #region 页面加载函数
    /// <summary>
    /// 是否启用 0库存数量不能修改管理库存
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public bool IsZeroCanChangeStock()
    {
        // "0" is passed as the fallback, so the stock check in setModel is off unless
        // item_zero_can_change_stock is exactly "1".
        if (PubClass.GetSystemValue("item_zero_can_change_stock", "0").Equals("1"))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender">控件对象</param>
    /// <param name="e">事件参数</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //初始化异步模式
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Bas_ItemAllUpdate), this.Page);

        btnCancel.Attributes.Add("onkeydown", "if(event.which||event.keyCode){if ((event.which==13 ) || (event.keyCode==13)) { document.getElementById('" + btnCancel.UniqueID + "').click(); alert('aaaaa'); }}else{return true};");

        // Visibility and label settings are applied only on the first request. Visible and
        // Label.Text are kept in view state, so they carry over to later postbacks.
        if (!IsPostBack)
        {
            // The client-side checkItemsave() runs before the postback. If it returns false, the
            // submit is cancelled and btnSave_Click never runs.
            btnSave.Attributes.Add("onclick", "if(!checkItemsave()) return false;");

            if (EnableYearSeason)
            {
                isEnableYear1.Visible = true;
                isEnableYear2.Visible = true;
                isEnableSeason1.Visible = true;
                isEnableSeason2.Visible = true;

                // Captions and free-text settings for properties 8 and 9 come from their own
                // system values, separate from the dynamic filter table built below.
                string item_pro_code8 = PubClass.GetSystemValue("item_pro_code8").Trim();
                string item_pro_code9 = PubClass.GetSystemValue("item_pro_code9").Trim();

                string auto_pro_code8 = PubClass.GetSystemValue("auto_pro_code8").Trim();
                string auto_pro_code9 = PubClass.GetSystemValue("auto_pro_code9").Trim();

                // A caption is used only when the value starts with "1". The text after its first
                // two characters becomes the label; for example, "1_Year" gives "Year：".
                if (item_pro_code8.StartsWith("1"))
                {
                    lbZdy8.Text = item_pro_code8.Substring(2).ToString().Trim() + "：";

                    // The free-text box appears only when auto_pro_code8 is exactly "1". Otherwise
                    // the user picks the year from ucProCode8.
                    txtProCode8.Visible = "1".Equals(auto_pro_code8);
                }

                if (item_pro_code9.StartsWith("1"))
                {
                    lbZdy9.Text = item_pro_code9.Substring(2).ToString().Trim() + "：";

                    txtProCode9.Visible = "1".Equals(auto_pro_code9);
                }
            }
        }
        #region 动态添加商品扩展分类
        #region 添加条件
        // This runs on every request, postbacks included. Dynamically added controls must be
        // recreated on each request for their posted values to be read back; otherwise setModel
        // would find no filter selectors and no update checkboxes. PubClass.GetSysParms fills each
        // key with its configured caption.
        Hashtable hashTableItemProcode = new Hashtable();
        hashTableItemProcode.Add("item_pro_code1", string.Empty);
        hashTableItemProcode.Add("item_pro_code2", string.Empty);
        hashTableItemProcode.Add("item_pro_code3", string.Empty);
        hashTableItemProcode.Add("item_pro_code4", string.Empty);
        hashTableItemProcode.Add("item_pro_code5", string.Empty);
        hashTableItemProcode.Add("item_pro_code6", string.Empty);
        hashTableItemProcode.Add("item_pro_code7", string.Empty);
        hashTableItemProcode.Add("item_pro_code8", string.Empty);
        hashTableItemProcode.Add("item_pro_code9", string.Empty);
        PubClass.GetSysParms(hashTableItemProcode);

        // Only properties whose caption is enabled are returned, so the number of rows depends on
        // configuration.
        List<t_sys_system> itemPropertyCodes = GetItemProCodes(hashTableItemProcode);
        TableRow tr = null;
        for (int i = 0; i < itemPropertyCodes.Count; i++)
        {
            // Two properties go in each row: a new row starts at every even index. For example,
            // five properties give rows for indexes 0-1, 2-3 and 4.
            if (i % 2 == 0)
            {
                tr = new TableRow();
                phMoreCondition.Controls.Add(tr);
            }

            TableCell tdName = new TableCell();
            tdName.CssClass = "TdName";
            tdName.Style["white-space"] = "nowrap";
            tdName.Text = itemPropertyCodes[i].sys_var_desc;
            tr.Cells.Add(tdName);

            TableCell tdValue = new TableCell();
            tdValue.CssClass = "TdValue";
            tdValue.Style["white-space"] = "nowrap";
            // The code attribute carries the property name, such as pro_code1. setModel passes it
            // to model.AddProCode as the key for the value read from this cell.
            tdValue.Attributes["code"] = itemPropertyCodes[i].sys_var_name;

            // The as-cast leaves objectNo null if the loaded control is not a Controls_UCBaseCode,
            // and the value cell is then added empty.
            Controls_UCBaseCode objectNo = LoadControl("~/Controls/UCBaseCode.ascx") as Controls_UCBaseCode;

            if (objectNo != null)
            {
                // The memo number set in GetItemProCodes is cast to UCType and chooses which code
                // list the selector offers.
                objectNo.UCBaseType = (UCType)SIString.TryInt(itemPropertyCodes[i].memo);
                tdValue.Controls.Add(objectNo);
            }
            tr.Cells.Add(tdValue);

            // When the count is odd, the last row gets two empty padding cells so it has as many
            // cells as the full rows. For example, with five properties the third row holds one
            // name/value pair plus two blanks.
            if (i == itemPropertyCodes.Count - 1 && itemPropertyCodes.Count % 2 > 0)
            {
                TableCell td1 = new TableCell();
                td1.CssClass = "TdName";
                td1.Style["white-space"] = "nowrap";
                tr.Cells.Add(td1);
                TableCell td2 = new TableCell();
                td2.CssClass = "TdValue";
                td2.Style["white-space"] = "nowrap";
                tr.Cells.Add(td2);
            }
        }
        #endregion

        #region 修改条件
        Hashtable hashTableItemProcode2 = new Hashtable();
        hashTableItemProcode2.Add("item_pro_code1", string.Empty);
        hashTableItemProcode2.Add("item_pro_code2", string.Empty);
        hashTableItemProcode2.Add("item_pro_code3", string.Empty);
        hashTableItemProcode2.Add("item_pro_code4", string.Empty);
        hashTableItemProcode2.Add("item_pro_code5", string.Empty);
        hashTableItemProcode2.Add("item_pro_code6", string.Empty);
        PubClass.GetSysParms(hashTableItemProcode2);

        // Passing false limits the update section to properties 1 to 6. Year and season are
        // changed through rd18 and rd19 instead.
        List<t_sys_system> itemPropertyCodes2 = GetItemProCodes(hashTableItemProcode2, false);
        TableRow tr2 = null;
        for (int i = 0; i < itemPropertyCodes2.Count; i++)
        {
            if (i % 2 == 0)
            {
                tr2 = new TableRow();
                phMoreUpdate.Controls.Add(tr2);
            }

            TableCell tdName = new TableCell();
            tdName.CssClass = "TdName";
            tdName.Style["white-space"] = "nowrap";

            HtmlGenericControl span = new HtmlGenericControl("span");
            span.Style["float"] = "left";
            span.Style["padding-left"] = "95px";
            //check
            CheckBox check = new CheckBox();
            // These IDs must match the literal IDs setModel looks up with FindControl, such as
            // "rdpro_code1" and "ucpro_code1". If either side is renamed, setModel simply skips
            // the property.
            check.ID = "rd" + itemPropertyCodes2[i].sys_var_name;
            //描述
            Label label = new Label();
            label.Text = itemPropertyCodes2[i].sys_var_desc;
            //贴
            span.Controls.Add(check);
            span.Controls.Add(label);
            tdName.Controls.Add(span);
            tr2.Cells.Add(tdName);

            TableCell tdValue = new TableCell();
            tdValue.CssClass = "TdValue";
            tdValue.Style["white-space"] = "nowrap";
            tdValue.Attributes["code"] = itemPropertyCodes2[i].sys_var_name;

            Controls_UCBaseCode objectNo = LoadControl("~/Controls/UCBaseCode.ascx") as Controls_UCBaseCode;

            if (objectNo != null)
            {
                objectNo.UCBaseType = (UCType)SIString.TryInt(itemPropertyCodes2[i].memo);
                objectNo.ID = "uc" + itemPropertyCodes2[i].sys_var_name;
                tdValue.Controls.Add(objectNo);
            }
            tr2.Cells.Add(tdValue);

            if (i == itemPropertyCodes2.Count - 1 && itemPropertyCodes2.Count % 2 > 0)
            {
                TableCell td1 = new TableCell();
                td1.CssClass = "TdName";
                td1.Style["white-space"] = "nowrap";
                tr2.Cells.Add(td1);
                TableCell td2 = new TableCell();
                td2.CssClass = "TdValue";
                td2.Style["white-space"] = "nowrap";
                tr2.Cells.Add(td2);
            }
        }

        #endregion

        RegisterJs("SetDivHegith(2, '', 'divQuery',51);", this.Page);

        #endregion
    }

    /// <summary>
    /// Builds a fresh candidate list on each call, so captions written into entries never carry
    /// over between calls. It keeps only entries whose caption in htParam is enabled. isAll true
    /// covers properties 1 to 9; false covers 1 to 6.
    /// </summary>
    private List<t_sys_system> GetItemProCodes(Hashtable htParam, bool isAll = true)
    {


        var itemPropertyCodes = new List<t_sys_system>();
        if (isAll)
        {
            // sys_var_id matches the system parameter key. sys_var_name is the name used in
            // control IDs and in the code attribute. memo holds the selector type number that
            // Page_Load casts to UCType.
            itemPropertyCodes = new List<t_sys_system>
                        {                    
                                                         new t_sys_system{sys_var_id="item_pro_code1",sys_var_name="pro_code1",memo="45"},
                                                         new t_sys_system{sys_var_id="item_pro_code2",sys_var_name="pro_code2",memo="46"},
                                                         new t_sys_system{sys_var_id="item_pro_code3",sys_var_name="pro_code3",memo="47"},
                                                         new t_sys_system{sys_var_id="item_pro_code4",sys_var_name="pro_code4",memo="48"},
                                                         new t_sys_system{sys_var_id="item_pro_code5",sys_var_name="pro_code5",memo="49"},
                                                         new t_sys_system{sys_var_id="item_pro_code6",sys_var_name="pro_code6",memo="50"},
                                                         new t_sys_system{sys_var_id="item_pro_code7",sys_var_name="pro_code7",memo="75"},
                                                         new t_sys_system{sys_var_id="item_pro_code8",sys_var_name="pro_code8",memo="73"},
                                                         new t_sys_system{sys_var_id="item_pro_code9",sys_var_name="pro_code9",memo="74"}
                        };
        }
        else
        {
            itemPropertyCodes = new List<t_sys_system>
    {                    
                                     new t_sys_system{sys_var_id="item_pro_code1",sys_var_name="pro_code1",memo="45"},
                                     new t_sys_system{sys_var_id="item_pro_code2",sys_var_name="pro_code2",memo="46"},
                                     new t_sys_system{sys_var_id="item_pro_code3",sys_var_name="pro_code3",memo="47"},
                                     new t_sys_system{sys_var_id="item_pro_code4",sys_var_name="pro_code4",memo="48"},
                                     new t_sys_system{sys_var_id="item_pro_code5",sys_var_name="pro_code5",memo="49"},
                                     new t_sys_system{sys_var_id="item_pro_code6",sys_var_name="pro_code6",memo="50"}            
    };
        }


        // Keys in htParam with no matching entry are ignored, because Find then returns null.
        foreach (string key in htParam.Keys)
        {
            string desc = SIString.TryStr(htParam[key]).Trim();
            // A caption counts as enabled only when it starts with "1" and has more than two
            // characters. A value of just "1_", or one starting with "0", leaves the entry without
            // a description.
            if (desc.Length > 2 && desc.StartsWith("1"))
            {
                var x = itemPropertyCodes.Find(p => p.sys_var_id == key);
                if (x != null)
                {
                    // Drops the first two characters and appends a full-width colon; for example,
                    // "1_Colour" becomes "Colour：".
                    x.sys_var_desc = string.Format("{0}：", desc.Substring(2));
                }
            }
        }

        // Entries still without a description are the disabled properties. Removing them here is
        // what hides their filter and update rows.
        itemPropertyCodes.RemoveAll(p => string.IsNullOrEmpty(p.sys_var_desc));
        return itemPropertyCodes;
    }
    #endregion
    #region 保存
    /// <summary>
    /// Validates the form. Depending on item_batch_safe_len, it then either opens the confirmation
    /// grid or saves at once. Because isSave is false, the confirmed-save branch is not taken here.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        setModel(true, false);
    }
    #endregion

    #region 提交操作
    /// <summary>
    /// Handles acceptance of the confirmation dialog. The steps run in a fixed order: rebuild the
    /// model without validation, look up and copy the matching items, then call setModel in
    /// validate-and-save mode.
    /// </summary>
    protected void BtnOk_Click(object sender, EventArgs e)
    {
        // The code entered must equal the server's current date in yyyyMMdd form. On a mismatch,
        // lblShow stays "1" and OpenFrom() shows the dialog again.
        if (txtPwd.Text.Trim() != DateTime.Now.ToString("yyyyMMdd"))
        {
            lblShow.Text = "1";
            Alert("请输入特殊密码！", this.Page);
            RegisterJs("OpenFrom();", this.Page);
            return;
        }

        // With flag false, all alerts and the save are suppressed, so this call only refreshes the
        // model field from the form for the query below.
        setModel(false, false);
        string strItemNo = "";
        // Unpaged query of every item matched by the current filters, the same set the
        // confirmation grid listed.
        DataTable table = _bdb.GetItemInfoForSafeLen(model);
        if (table.Rows.Count > 0)
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // Builds a quoted list with a comma after each code; for example, rows A1 and B2
                // give 'A1','B2', and the final comma is removed when CopyItem is called.
                strItemNo = strItemNo + "'" + table.Rows[i]["item_no"] + "',";
            }
        }

        // CopyItem is skipped when nothing matched, so the final-comma removal never runs on an
        // empty string.
        if (!string.IsNullOrWhiteSpace(strItemNo))
            _bdb.CopyItem(strItemNo.Remove(strItemNo.Length - 1, 1));

        // Second pass: validates again and, because isSave is true, calls Save and closes the
        // dialog. A validation failure alerts and returns before UpdItems runs.
        setModel(true, true);

        // Tells the client script the dialog is finished and closes it.
        lblShow.Text = "0";
        RegisterJs("CloseFrom();", this.Page);
    }

    /// <summary>
    /// Closes the confirmation dialog without touching any data. lblShow "0" tells the client
    /// script the dialog is no longer open.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        lblShow.Text = "0";
        RegisterJs("CloseFrom();", this.Page);
    }
    #endregion

    #region 格式化

    /// <summary>
    /// 格式化分享率
    /// </summary>
    /// <param name="rate"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string FormatRate(string rate)
    {
        // Exposed to client script through AjaxPro and passes the text straight to
        // PubClass.FormatRate.
        return PubClass.FormatRate(rate);
    }
    #endregion
    #region 数据绑定
    /// <summary>
    /// Rebuilds the model from the current form without validation, so paging the confirmation grid
    /// queries the same filters the dialog was opened with.
    /// </summary>
    public void gvItem_Bind()
    {
        setModel(false, false);

        PagingBase objPagingBase = ColumnsSetting.GetPagingModel(gvItem);
        objPagingBase = _bdb.GetItemInfoForSafeLen(model, objPagingBase);
        ColumnsSetting.SetPagingModel(objPagingBase, gvItem);
    }
    #endregion

    #region 赋值Model
    /// <summary>
    /// 赋值商品档案修改对应信息
    /// </summary>
    /// <param name="flag">判断是否需要检查相关的验证</param>
    public void setModel(bool flag, bool isSave)
    {
        //商品信息批量修改对象
        model = new Itemupdate();
        //操作信息
        info = string.Empty;
        // Flag becomes true once any update option is chosen. The local a stays empty unless the
        // status/price block runs ("rd1") or Flag is set ("ishave"), and an empty a leads to the
        // closing "choose an option" alert. Call modes: (true,false) validates and may open the
        // dialog, (false,false) only rebuilds the model, (true,true) validates and saves.
        bool Flag = false;

        #region 批量修改类对象赋值

        // Read first because the branch checks below depend on it as well as on rd1.
        isChangePrice = rdChangePrice.Checked;

        // An area operator may run a validated batch only if their login area includes branch
        // "0000", which the alert calls head office.
        if (GVar.IsAreaOper)
        {
            if (flag)
            {
                if (!_objBranchBll.ExistBranchArear(GVar.CBranchAearNo, "0000"))
                {
                    Alert("商品属性批量修改必须为总部操作,该区域不包含总部机构，请重新登录总部！", this.Page);
                    return;
                }
            }
        }

        string a = "";//复选框闭合标签搜索字符串
        #region a条件

        //判断门店是否为空
        if (rd1.Checked || isChangePrice)
        {
            // Status changes and price changes need at least one branch. When not validating, an
            // empty list just skips the branch block below.
            if (flag)
            {
                if (txtBranchList.Text.Trim() == "")
                {
                    Alert("门店为空，请选择！", this.Page);
                    return;
                }
            }
        }
        #region 商品改价判断门店
        if (isChangePrice)
        {
            // Price changes require the branch text to be exactly "0000", so a list such as
            // "0000|0001" is rejected too.
            if (txtBranchList.Text.Trim() != "0000")
            {
                if (flag)
                {
                    Alert("商品改价只对总部有效，请重新选择门店或取消勾选商品改价！", this.Page);
                    return;
                }
            }
        }
        #endregion
        // Set only by the TryParse inside the validation. The stored value is converted separately
        // from the same text.
        float rate;
        // 提成类型
        if (rdRateType.Checked)
        {

            Flag = true;
            if (flag)
            {
                if (txtRate.Text.Trim() == "" || !(float.TryParse(txtRate.Text.Trim().ToString(), out rate)))
                {
                    Alert("需录入有效的提成数值！", this.Page);
                    return;
                }

                // With commission type "0" the alert treats the value as a proportion that must be
                // below 1: 0.05 passes, while 1 or 1.5 is rejected. Other types accept any number
                // that parses.
                if (rate >= 1 && ddlListDpfmType.SelectedValue == "0")
                {
                    Alert("按比例的提成数值不能大于1！", this.Page);
                    return;
                }
            }
            model.return_rate = Convert.ToDecimal(txtRate.Text.Trim());
            model.dpfm_type = ddlListDpfmType.SelectedValue;
        }
        #region 计价方式

        // The measure mode is copied as the dropdown value, with no validation.
        if (rd15.Checked)
        {
            Flag = true;

            model.measure_flag = ddlMeasureFlag.SelectedValue;

        }

        #endregion


        #region 判断如果修改管理库存需要判断库存是否为0
        if (rd7.Checked)
        {
            // When item_zero_can_change_stock is "1", any stock reported by
            // CheckItemStockForElimination blocks the stock-management change. This check runs in
            // every call mode, not only when flag is true.
            if (IsZeroCanChangeStock() && _bdb.CheckItemStockForElimination(model))
            {
                Alert(string.Format("机构{0}下存在库存不为零的商品，不允许变更管理库存！", model.branch_no), this.Page);
                return;
            }

        }
        #endregion

        #region 修改商品属性

        // The branch-scoped status checks run only when branches are entered and a status or price
        // change is requested.
        if (txtBranchList.Text.Trim() != "")
        {
            if (rd1.Checked || isChangePrice)
            {
                DataTable objBranch = new DataTable();
                // An empty status choice leaves sale_flag at whatever value the new model starts
                // with.
                if (ddlItemStatusFlag.SelectedValue.Trim() != "")
                {
                    Flag = true;
                    model.sale_flag = (int)Convert.ToInt16(ddlItemStatusFlag.SelectedValue);
                }
                if (txtBranchList.Text.Trim() != "")
                {
                    model.branch_no = txtBranchList.Text.Trim();
                }
                // Records that this block ran, which lets the final section proceed even when no
                // other option set Flag.
                a = "rd1";

                #region 淘汰商品公共验证
                objBranch = new DataTable();
                // For a "|"-separated list, SelectBranchSome returns one row per branch, used by
                // the per-branch loops below.
                if (model.branch_no.Contains("|"))
                {
                    objBranch = _objBranchBll.SelectBranchSome(model.branch_no);
                }
                //如果是淘汰，则判断库存
                if (!string.IsNullOrEmpty(model.branch_no))
                {
                    // The alerts treat sale flag 2 as elimination. The category, supplier and
                    // brand filters are copied into the model first, so the stock check covers
                    // only the items this batch would touch.
                    if (model.sale_flag == 2)
                    {
                        #region 淘汰商品状态
                        string item_clsno = txtItemCls.objNo.Text;
                        string supcust = txtSupNo.objNo.Text;
                        var brand = txtBrand.objNo.Text;
                        // Category and brand codes are upper-cased and the supplier is only
                        // trimmed, the same handling the Flag block applies to these filters
                        // later.
                        model.item_clsno = (!string.IsNullOrEmpty(item_clsno) ? item_clsno.Trim().ToUpper() : "");
                        model.main_supcust = supcust.Trim();
                        model.item_brand = (!string.IsNullOrEmpty(brand.Trim()) ? brand.Trim().ToUpper() : "");
                        if (model.branch_no.IndexOf("|") > -1)
                        {
                            if (objBranch.Rows.Count > 0)
                            {
                                // model.branch_no is overwritten with each branch in turn, so
                                // CheckItemStockForElimination runs once per branch. The first
                                // branch with stock stops the whole batch and names that branch in
                                // the alert.
                                for (int i = 0; i < objBranch.Rows.Count; i++)
                                {
                                    model.branch_no = objBranch.Rows[i]["branch_no"].ToString();
                                    if (flag)
                                    {
                                        if (_bdb.CheckItemStockForElimination(model))
                                        {
                                            Alert(string.Format("机构{0}下存在库存商品，不允许淘汰！", model.branch_no), this.Page);
                                            return;
                                        }
                                    }
                                }
                                // Restores the full branch text, so the later update and the logs
                                // use all selected branches rather than the last one checked.
                                model.branch_no = txtBranchList.Text.Trim();
                            }
                        }
                        else
                        {
                            if (flag)
                            {
                                if (_bdb.CheckItemStockForElimination(model))
                                {
                                    Alert(string.Format("机构{0}下存在库存不为零的商品，不允许淘汰！", model.branch_no), this.Page);
                                    return;
                                }
                            }
                        }
                        #endregion
                    }
                    else if (model.sale_flag == 0)
                    {
                        #region 商品状态正常
                        // The alerts treat sale flag 0 as normal status. It is refused when any
                        // combination item linked to the selected items has status "1", "2" or "3"
                        // at that branch, which the alert describes as eliminated, stopped for
                        // purchase or stopped for sale.
                        BDItemCombsplitBll objBll = new BDItemCombsplitBll();
                        PCBranchPriceBll _pcbll = new PCBranchPriceBll();

                        if (model.branch_no.IndexOf("|") > -1)
                        {
                            if (objBranch.Rows.Count > 0)
                            {
                                if (flag)
                                {
                                    for (int i = 0; i < objBranch.Rows.Count; i++)
                                    {
                                        model.branch_no = objBranch.Rows[i]["branch_no"].ToString();
                                        // GetCombineByItemNos receives the model while its
                                        // branch_no holds the branch being checked, so the lookup
                                        // is per branch.
                                        var objTable = _bdb.GetCombineByItemNos(model);
                                        if (objTable.Rows.Count > 0)
                                        {
                                            for (int j = 0; j < objTable.Rows.Count; j++)
                                            {
                                                // Only the first price row returned for the
                                                // combination item at that branch is inspected.
                                                var comdt = _pcbll.SelectPCBranchPriceInfo(model.branch_no, objTable.Rows[j]["comb_item_no"].ToString());
                                                if (comdt.Rows.Count > 0)
                                                {
                                                    string combflag = comdt.Rows[0]["sale_flag"].ToString();
                                                    if (combflag == "1" || combflag == "2" || combflag == "3")
                                                    {
                                                        Alert(string.Format("机构{0}下存在自动转货商品的商品状态是被淘汰、停购或者停售，不允许修改成分商品！", model.branch_no), this.Page);
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // Puts the full branch text back after the per-branch loop, the
                                // same as in the elimination case.
                                model.branch_no = txtBranchList.Text.Trim();
                            }
                        }
                        else
                        {
                            if (flag)
                            {
                                var objTable = _bdb.GetCombineByItemNos(model);
                                if (objTable.Rows.Count > 0)
                                {
                                    for (int j = 0; j < objTable.Rows.Count; j++)
                                    {
                                        var comdt = _pcbll.SelectPCBranchPriceInfo(model.branch_no, objTable.Rows[j]["comb_item_no"].ToString());
                                        if (comdt.Rows.Count > 0)
                                        {
                                            string combflag = comdt.Rows[0]["sale_flag"].ToString();
                                            if (combflag == "1" || combflag == "2" || combflag == "3")
                                            {
                                                Alert(string.Format("机构{0}下存在自动转货商品的商品状态是被淘汰、停购或者停售，不允许修改成分商品！", model.branch_no), this.Page);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
                #endregion
            }
        }
        // info starts with the branch text whenever one is entered, even if no branch-scoped
        // option was chosen.
        if (!string.IsNullOrEmpty(txtBranchList.Text))
        {
            info = "门店[" + txtBranchList.Text.Trim() + "];";
        }
        #endregion

        #region 修改商品品牌
        //修改品牌
        if (rd0.Checked)
        {
            Flag = true;
            if (flag)
            {
                // The new brand must be non-empty and must pass CommonBLL.ExistBrand. The check
                // uses the trimmed text; the stored code is upper-cased afterwards.
                if (string.IsNullOrEmpty(txtNewBrand.objNo.Text.Trim()))
                {
                    Alert("修改品牌不能为空，请选择品牌！", this.Page);
                    return;
                }
                if (!CommonBLL.ExistBrand(txtNewBrand.objNo.Text.Trim()))
                {
                    Alert("修改品牌信息不存在，请重新选择品牌！", this.Page);
                    return;
                }
            }
            model.new_item_brand = txtNewBrand.objNo.Text.Trim().ToUpper();
        }
        #endregion

        #region 修改类别
        if (rd8.Checked)
        {
            Flag = true;
            if (flag)
            {
                // Same two checks as for the brand, against ExistCLS. The stored category code is
                // upper-cased.
                if (string.IsNullOrEmpty(txtNewCls.objNo.Text.Trim()))
                {
                    Alert("修改类别不能为空，请选择类别！", this.Page);
                    return;
                }
                if (!CommonBLL.ExistCLS(txtNewCls.objNo.Text.Trim()))
                {
                    Alert("修改类别信息不存在，请重新选择类别！", this.Page);
                    return;
                }
            }
            model.new_item_clsno = txtNewCls.objNo.Text.Trim().ToUpper();
        }
        #endregion

        #region 修改供应商
        if (rd10.Checked)
        {
            Flag = true;
            if (flag)
            {
                // Same pattern for the main supplier, using ExistMain_Sup. Unlike the supplier
                // filter, the new supplier code is upper-cased.
                if (string.IsNullOrEmpty(txtNewSup.objNo.Text.Trim()))
                {
                    Alert("修改供应商不能为空，请选择供应商！", this.Page);
                    return;
                }
                if (!CommonBLL.ExistMain_Sup(txtNewSup.objNo.Text.Trim()))
                {
                    Alert("修改供应商信息不存在，请重新选择供应商！", this.Page);
                    return;
                }
            }
            model.new_main_supcust = txtNewSup.objNo.Text.Trim().ToUpper();
        }
        #endregion

        #region 进项税/销项税
        if (rd12.Checked)//修改进项税
        {
            Flag = true;
            if (flag)
            {
                // Only emptiness is checked here. The numeric conversion is left to decimal.Parse
                // on the trimmed text below.
                if (string.IsNullOrEmpty(txtPurchaseTax.Text.Trim()))
                {
                    Alert("修改进项税不能为空，请填写进项税！", this.Page);
                    return;
                }
            }
            model.new_purchase_tax = txtPurchaseTax.Text.Trim() != "" ? decimal.Parse(txtPurchaseTax.Text.Trim()) : 0;
        }
        if (rd13.Checked)//修改销项税
        {
            Flag = true;
            if (flag)
            {
                if (string.IsNullOrEmpty(txtSaleTax.Text.Trim()))
                {
                    Alert("修改销项税不能为空，请填写销项税！", this.Page);
                    return;
                }
            }
            // The sale tax uses SIString.TryDec on the untrimmed text instead of decimal.Parse.
            model.new_sale_tax = txtSaleTax.Text.Trim() != "" ? SIString.TryDec(txtSaleTax.Text) : 0;
        }
        #endregion
        #region 分店变价
        // Each yes/no option from here on follows one pattern: its checkbox opts in, the Y radio
        // maps to 1, and any other choice maps to 0.
        if (rd2.Checked)
        {
            Flag = true;
            if (rdoBranchPriceInputY.Checked)
            {
                model.branch_price = 1;
            }
            else
            {
                model.branch_price = 0;
            }
        }
        #endregion
        #region 前台议价
        if (rd3.Checked)
        {
            Flag = true;
            if (rdoChangePriceInputY.Checked)
            {
                model.pos_change_price = 1;
            }
            else
            {
                model.pos_change_price = 0;
            }
        }
        #endregion
        #region 前台打折
        if (rd4.Checked)
        {
            Flag = true;
            if (rdoCPriceInputY.Checked)
            {
                model.en_dis = 1;
            }
            else
            {
                model.en_dis = 0;
            }
        }
        #endregion
        #region 前台赠送
        if (rd5.Checked)
        {
            Flag = true;
            if (rdoPresentItemInputY.Checked)
            {
                model.en_gift = 1;
            }
            else
            {
                model.en_gift = 0;
            }
        }

        #endregion

        #region 前台积分
        if (rd6.Checked)
        {
            Flag = true;
            if (rdoPointInputY.Checked)
            {
                model.vip_acc_flag = 1;
            }
            else
            {
                model.vip_acc_flag = 0;
            }
        }


        #endregion
        #region 管理库存
        if (rd7.Checked)
        {
            Flag = true;
            if (rdoStockInputY.Checked)
            {
                model.item_stock = 1;
            }
            else
            {
                model.item_stock = 0;
            }
        }
        #endregion
        #region 参与促销
        if (chkPromotion.Checked)
        {
            Flag = true;
            // The promotion option stores the strings "Y" and "N" instead of 1 and 0.
            if (rdoPromotionY.Checked)
            {
                model.promote_flag = "Y";
            }
            else
            {
                model.promote_flag = "N";
            }
        }


        #endregion

        #region 到期预警提醒
        if (rd9.Checked)
        {
            Flag = true;
            // Reminder days are parsed only when validating, so the unvalidated rebuilds in
            // BtnOk_Click and gvItem_Bind leave them unset.
            if (flag)
            {
                model.first_remind = SIString.TryInt(txtFirst_remind.Text);
                model.second_remind = SIString.TryInt(txtSecond_remind.Text);
                model.third_remind = SIString.TryInt(txtThird_remind.Text);
                // The days must not increase from first to third wherever both values of a pair
                // are present: 30, 15, 7 passes, and 10, 20, 5 fails because second exceeds first.
                // Equal values pass.
                if (
                   ((model.third_remind > model.second_remind) && model.third_remind.HasValue && model.second_remind.HasValue) ||
                   ((model.second_remind > model.first_remind) && model.second_remind.HasValue && model.first_remind.HasValue)
                   )
                {
                    Alert("请设置正确的日期数，到期预警提醒：一级>二级>三级！", this.Page);
                    return;
                }
            }
        }
        #endregion

        #region 商品改价
        if (isChangePrice)
        {
            Flag = true;
            decimal dicount = 0;
            // A discount that does not parse raises an alert only when validating; otherwise the
            // discount stays 0.
            if (flag &&
                !decimal.TryParse(txtDiscount.Text.Trim(), out dicount))
            {
                Alert("会员折扣输入错误!", this.Page);
                return;
            }
            // The price column names are taken from the dropdown values and passed to the data
            // layer unchanged.
            model.price_ValName = ddlPrice.SelectedValue.Trim();
            model.price_MulValName = ddlPriceMulVal.SelectedValue.Trim();
            model.price_discount = dicount;
        }
        #endregion

        #region 修改联营扣率
        if (rd11.Checked)
        {
            Flag = true;
            decimal _SupHoldRate = 0;
            if (flag &&
                !decimal.TryParse(txtSupcustRate.Text.Trim(), out _SupHoldRate))
            {
                Alert("联营扣率输入错误！", this.Page);
                return;
            }

            // is_supcust_rate marks the column for update even when the rate is 0.
            model.is_supcust_rate = true;
            model.supcust_rate = _SupHoldRate;
        }
        #endregion

        #region 修改代销扣率
        if (rd16.Checked)
        {
            Flag = true;
            decimal _SupCombRate = 0;
            if (flag &&
                !decimal.TryParse(txtSupCombRate.Text.Trim(), out _SupCombRate))
            {
                Alert("代销扣率输入错误！", this.Page);
                return;
            }

            model.is_supcomb_rate = true;
            model.supcomb_rate = _SupCombRate;
        }
        #endregion

        #region 修改进货规格
        // Purchase spec follows the same parse-then-flag pattern as the two rates above: an alert
        // when validating, 0 otherwise.
        if (rd17.Checked)
        {
            Flag = true;
            decimal purchaseSpec = 0;
            if (flag &&
                !decimal.TryParse(txtPurchaseSpec.Text.Trim(), out purchaseSpec))
            {
                Alert("进货规格输入错误！", this.Page);
                return;
            }
            model.is_purchase_spec = true;
            model.purchase_spec = purchaseSpec;

        }

        #endregion
        #region 修改年份
        // Takes effect only while the year/season feature is on, matching the visibility set in
        // Page_Load.
        if (rd18.Checked && EnableYearSeason)
        {
            Flag = true;
            model.is_pro_code8Year = true;
            // Typed text is used only when the free-text box is visible and not blank. Otherwise
            // the selector's display name (objName) is stored, not its code.
            if (txtProCode8.Visible && !string.IsNullOrWhiteSpace(txtProCode8.Text))
            {
                model.pro_code8Year = txtProCode8.Text.Trim();
            }
            else
            {
                model.pro_code8Year = ucProCode8.objName.Text;
            }
        }
        #endregion

        #region 修改季节
        if (rd19.Checked && EnableYearSeason)
        {
            Flag = true;
            model.is_pro_code9Season = true;
            if (txtProCode9.Visible && !string.IsNullOrWhiteSpace(txtProCode9.Text))
            {
                model.pro_code9Season = txtProCode9.Text.Trim();
            }
            else
            {
                model.pro_code9Season = ucProCode9.objName.Text;
            }
        }
        #endregion

        #region 扩展属性


        #region 动态添加修改属性
        // These IDs must match those set in Page_Load. For a disabled property no controls exist,
        // FindControl returns null, and the property is skipped.
        CheckBox checkbox = (CheckBox)phMoreUpdate.FindControl("rdpro_code1");
        Controls_UCBaseCode prouc1 = (Controls_UCBaseCode)phMoreUpdate.FindControl("ucpro_code1");

        if (checkbox != null && checkbox.Checked && prouc1 != null)
        {
            Flag = true;
            model.is_pro_code1 = true;
            // Stores the selector's code (objNo), unlike year and season, which store objName.
            model.pro_code1 = prouc1.objNo.Text;
        }


        CheckBox checkbox1 = (CheckBox)phMoreUpdate.FindControl("rdpro_code2");
        Controls_UCBaseCode prouc2 = (Controls_UCBaseCode)phMoreUpdate.FindControl("ucpro_code2");

        if (checkbox1 != null && checkbox1.Checked && prouc2 != null)
        {
            Flag = true;
            model.is_pro_code2 = true;
            model.pro_code2 = prouc2.objNo.Text;
        }

        CheckBox checkbox2 = (CheckBox)phMoreUpdate.FindControl("rdpro_code3");
        Controls_UCBaseCode prouc3 = (Controls_UCBaseCode)phMoreUpdate.FindControl("ucpro_code3");

        if (checkbox2 != null && checkbox2.Checked && prouc3 != null)
        {
            Flag = true;
            model.is_pro_code3 = true;
            model.pro_code3 = prouc3.objNo.Text;
        }

        CheckBox checkbox3 = (CheckBox)phMoreUpdate.FindControl("rdpro_code4");
        Controls_UCBaseCode prouc4 = (Controls_UCBaseCode)phMoreUpdate.FindControl("ucpro_code4");

        if (checkbox3 != null && checkbox3.Checked && prouc4 != null)
        {
            Flag = true;
            model.is_pro_code4 = true;
            model.pro_code4 = prouc4.objNo.Text;
        }

        CheckBox checkbox4 = (CheckBox)phMoreUpdate.FindControl("rdpro_code5");
        Controls_UCBaseCode prouc5 = (Controls_UCBaseCode)phMoreUpdate.FindControl("ucpro_code5");

        if (checkbox4 != null && checkbox4.Checked && prouc5 != null)
        {
            Flag = true;
            model.is_pro_code5 = true;
            model.pro_code5 = prouc5.objNo.Text;
        }

        CheckBox checkbox5 = (CheckBox)phMoreUpdate.FindControl("rdpro_code6");
        Controls_UCBaseCode prouc6 = (Controls_UCBaseCode)phMoreUpdate.FindControl("ucpro_code6");

        if (checkbox5 != null && checkbox5.Checked && prouc6 != null)
        {
            Flag = true;
            model.is_pro_code6 = true;
            model.pro_code6 = prouc6.objNo.Text;
        }

        #endregion

        #endregion

        #region 日清商品

        // Day-clear uses the same mapping as the options above: Y gives 1, anything else 0.
        if (rd14.Checked)
        {
            Flag = true;
            if (rdoDayClearY.Checked)
            {
                model.item_day_clear = 1;
            }
            else
            {
                model.item_day_clear = 0;
            }
        }
        #endregion

        #region 动态生成的属性
        // The filters are copied into the model only here, so they apply only when some option set
        // Flag.
        if (Flag)
        {
            if (txtItemCls.objNo.Text.Trim() != "")
            {
                model.item_clsno = txtItemCls.objNo.Text.Trim().ToUpper();
                info = info + "商品类别[" + txtItemCls.objNo.Text.Trim() + "];";
            }
            if (txtSupNo.objNo.Text.Trim() != "")
            {
                model.main_supcust = txtSupNo.objNo.Text.Trim();
                info = info + "供应商[" + txtSupNo.objNo.Text.Trim() + "];";
            }
            if (txtBrand.objNo.Text.Trim() != "")
            {
                model.item_brand = txtBrand.objNo.Text.Trim().ToUpper();
                info = info + "品牌[" + txtBrand.objNo.Text.Trim() + "];";
            }
            // Walks the filter rows built in Page_Load. Name cells and padding cells have no child
            // controls and are skipped.
            foreach (Control item in phMoreCondition.Controls)
            {
                TableRow tr = item as TableRow;
                if (tr != null)
                {
                    foreach (TableCell itemTd in tr.Cells)
                    {
                        if (itemTd.Controls.Count == 0)
                            continue;
                        Controls_UCBaseCode objectNo = itemTd.Controls[0] as Controls_UCBaseCode;

                        if (objectNo != null)
                        {
                            string objNo = objectNo.objNo.Text.Trim();

                            // For property types 7, 8 and 9 the display name, not the code, is
                            // used as the filter value.
                            if (objectNo.UCBaseType == UCType.Item_Pro_Code_7 || objectNo.UCBaseType == UCType.Item_Pro_Code_8 || objectNo.UCBaseType == UCType.Item_Pro_Code_9)
                            {
                                objNo = objectNo.objName.Text.Trim();
                            }
                            if (objNo.Length > 0)
                            {
                                // The cell's code attribute, such as pro_code3, is the key. An
                                // empty selection adds nothing.
                                model.AddProCode(itemTd.Attributes["code"], objNo);
                            }
                        }
                    }
                }
            }
            a = "ishave";
        }

        #endregion
        #endregion
        #endregion
        // Reached when the status/price block ran or any option was chosen. An empty a means there
        // is nothing to update.
        if (a.Trim() != "")
        {
            // These is_* switches tell the data layer which columns to change. They are set from
            // the checkboxes in every call mode, whether or not the values were validated.
            model.is_new_item_brand = rd0.Checked;
            model.is_new_item_clsno = rd8.Checked;
            model.is_new_main_supcust = rd10.Checked;
            model.is_new_purchase_tax = rd12.Checked;
            model.is_new_sale_tax = rd13.Checked;
            model.is_sale_falg = rd1.Checked;
            model.is_branch_price = rd2.Checked;
            model.is_pos_change_price = rd3.Checked;
            model.is_en_dis = rd4.Checked;
            model.is_en_gift = rd5.Checked;
            model.is_vip_acc_flag = rd6.Checked;
            model.is_item_stock = rd7.Checked;
            model.is_change_price = isChangePrice;
            model.is_return_typerate = rdRateType.Checked;
            model.is_change_clsrate = rdRateChangeCls.Checked;
            model.is_change_brandrate = rdRateChangeBrand.Checked;
            // Rounding choice for price changes, passed on as the dropdown value.
            model.priceupdate_round = ddlSSWR.SelectedValue.ToString().Trim();

            model.is_remind_flag = rd9.Checked;
            model.is_day_clear = rd14.Checked;
            model.is_measure_flag = rd15.Checked;

            model.is_promote_flag = chkPromotion.Checked;

            // An item_batch_safe_len of "0" means save at once. Any other value goes through the
            // confirmation grid first.
            if (flag)
            {
                //获取批量系统配置：安全长度
                string itemBatchSafeLen = PubClass.GetSystemValue("item_batch_safe_len");
                //不等始值0，启用安全长度判断方式,其他情况直接执行更新操作
                if (!itemBatchSafeLen.Equals("0"))
                {
                    //模态窗口加载数据
                    if (!isSave)
                    {
                        //重新构造分页实体
                        PagingBase objPagingBase = ColumnsSetting.GetPagingModel(gvItem);
                        // Loads page 0 of the grid with the items this update would touch.
                        // RowCount is the total across all pages.
                        objPagingBase = _bdb.GetItemInfoForSafeLen(model, objPagingBase);
                        ColumnsSetting.SetPagingModel(objPagingBase, gvItem);
                        gvItem.CurrentPageIndex = 0;
                        gvItem.DataTableBing();

                        //显示Label控件信息及参数
                        lblSafeLenNum.Text = objPagingBase.RowCount.ToString();
                        lblShow.Style.Add("display", "none");
                        // The threshold is item_batch_safe_len_num, with 1000 passed to
                        // SIString.TryInt as the fallback. Going over it highlights the warning
                        // and focuses Cancel; for example, 1500 matches against the 1000 fallback.
                        if (objPagingBase.RowCount > SIString.TryInt(PubClass.GetSystemValue("item_batch_safe_len_num"),1000))
                        {
                            lblWarn.Style.Add("color", "red");
                            btnCancel.Focus();
                        }
                        // Empties the code box so the dialog always opens with a blank
                        // confirmation code.
                        txtPwd.Text = "";
                        RegisterJs("OpenFrom();", this.Page);
                        lblShow.Text = "1";
                    }
                }
                else
                {
                    // Direct save when the confirmation step is switched off.
                    Save(model, info, isChangePrice);
                }
            }
            // Confirmed path from BtnOk_Click: save, then close the dialog.
            if (isSave)
            {
                Save(model, info, isChangePrice);
                RegisterJs("CloseFrom();", this.Page);
            }
        }
        else
        {
            if (flag)
            {
                Alert("请选择修改选项！", this.Page);
            }
        }
    }

    /// <summary>
    /// Applies the prepared model. The count returned by UpdItems decides the outcome: positive
    /// means success, 0 means no item matched, and anything else is reported as a failure. The log
    /// messages read the form controls again, so Save must run in the same request that built the
    /// model.
    /// </summary>
    private void Save(Itemupdate model, string info, bool isChangePrice)
    {
        int i = _bdb.UpdItems(model);
        if (i > 0)
        {
            string tradeVersions = PubClass.GetSystemValue("TradeVersions", string.Empty);
            // Any non-zero sale_flag also goes through UpdateItemSaleFlag after the general
            // update; status 0 does not.
            if (model.sale_flag != 0)
            {
                _bdb.UpdateItemSaleFlag(model);
            }
            // The alert tells the user which items the stock-management change leaves out. When
            // stock management is turned off, items with non-zero stock are left out as well.
            if (rd7.Checked)
            {
                if (model.item_stock == 0)
                {
                    Alert("批量修改完成!库存不为0的商品、联营商品、自动转货成分商品，不修改是否管理库存！", this.Page);
                }
                else
                {
                    Alert("批量修改完成！联营商品、自动转货成分商品不修改是否管理库存!", this.Page);
                }
            }
            else
            {
                Alert("批量修改完成!", this.Page);
            }


            // The grid note now marks the values shown as the updated ones.
            note.Text = "此为商品修改后的内容";
            #region 操作日志
            //修改品牌
            if (rd0.Checked)
            {
                // Each changed option writes its own log entry. info goes first, so the entry
                // records the branches and filters it applied to.
                PubClass.GetOperLog("商品批量修改", info + "品牌修改为" + txtNewBrand.objNo.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }
            //修改商品状态
            if (rd1.Checked)
            {
                // The log wording maps sale_flag 0 to normal, 1 to stopped for sale, and any other
                // value to eliminated.
                if (model.sale_flag == 0)
                {
                    PubClass.GetOperLog("商品批量修改", info + "属性修改为正常", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
                else if (model.sale_flag == 1)
                {
                    PubClass.GetOperLog("商品批量修改", info + "属性修改为停售", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
                else
                {
                    PubClass.GetOperLog("商品批量修改", info + "属性修改为淘汰", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
            }

            //修改分店变价
            if (rd2.Checked)
            {
                if (rdoBranchPriceInputY.Checked)
                {
                    PubClass.GetOperLog("商品批量修改", info + "分店变价修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
                else
                {
                    PubClass.GetOperLog("商品批量修改", info + "分店变价修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
            }

            //修改前台议价
            if (rd3.Checked)
            {
                if (rdoChangePriceInputY.Checked)
                {
                    PubClass.GetOperLog("商品批量修改", info + "前台议价修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
                else
                {
                    PubClass.GetOperLog("商品批量修改", info + "前台议价修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
            }

            //修改前台打折
            if (rd4.Checked)
            {
                if (rdoCPriceInputY.Checked)
                {
                    PubClass.GetOperLog("商品批量修改", info + "前台打折修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
                else
                {
                    PubClass.GetOperLog("商品批量修改", info + "前台打折修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
            }

            //修改前台赠送
            if (rd5.Checked)
            {
                if (rdoPresentItemInputY.Checked)
                {
                    PubClass.GetOperLog("商品批量修改", info + "前台赠送修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
                else
                {
                    PubClass.GetOperLog("商品批量修改", info + "前台赠送修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
            }

            //修改前台积分
            if (rd6.Checked)
            {
                if (rdoPointInputY.Checked)
                {
                    PubClass.GetOperLog("商品批量修改", info + "前台积分修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
                else
                {
                    PubClass.GetOperLog("商品批量修改", info + "前台积分修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
            }

            //修改管理库存
            if (rd7.Checked)
            {
                if (rdoStockInputY.Checked)
                {
                    PubClass.GetOperLog("商品批量修改", info + "管理库存修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
                else
                {
                    PubClass.GetOperLog("商品批量修改", info + "管理库存修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
            }

            //参与促销
            if (chkPromotion.Checked)
            {
                if (rdoPromotionY.Checked)
                {
                    PubClass.GetOperLog("商品批量修改", info + "参与促销修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
                else
                {
                    PubClass.GetOperLog("商品批量修改", info + "参与促销修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
            }
            //修改商品改价
            if (isChangePrice)
            {
                // The price-change entry records the selected price column and the discount text
                // as typed.
                PubClass.GetOperLog("商品批量修改", info + "商品改价[" + ddlPrice.Text + "]修改为零售价乘以 " + txtDiscount.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }
            //修改类别
            if (rd8.Checked)
            {
                PubClass.GetOperLog("商品批量修改", info + "类别修改为" + txtNewCls.objNo.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }

            //修改供应商
            if (rd10.Checked)
            {
                PubClass.GetOperLog("商品批量修改", info + "供应商修改为" + txtNewSup.objNo.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }
            //修改进项税
            if (rd12.Checked)
            {
                PubClass.GetOperLog("商品批量修改", info + "进项税修改为" + txtPurchaseTax.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }
            //修改销项税
            if (rd13.Checked)
            {
                PubClass.GetOperLog("商品批量修改", info + "销项税修改为" + txtSaleTax.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }
            // 修改提成
            if (rdRateType.Checked)
            {
                // Uses the commission dropdown's display text, then notes whether brand and
                // category commissions were changed along with it.
                string log = string.Format(@"{0}提成方式修改为{1},提成数值修改为{2}", info, ddlListDpfmType.SelectedItem.Text, txtRate.Text.Trim());
                if (rdRateChangeBrand.Checked)
                {
                    log += @",同步修改品牌提成";
                }
                if (rdRateChangeCls.Checked)
                {
                    log += @",同步修改类别提成";
                }
                PubClass.GetOperLog("商品批量修改", log, "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }

            //到期预警提醒
            if (rd9.Checked)
            {
                PubClass.GetOperLog("商品批量修改", string.Format("{0}到期预警提醒修改为一级{1}二级{2}三级{3}", info, txtFirst_remind.Text.Trim(), txtSecond_remind.Text.Trim(), txtThird_remind.Text.Trim()), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }


            if (rd11.Checked)
            {
                PubClass.GetOperLog("商品批量修改", info + "联营扣率修改为" + txtSupcustRate.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }

            if (rd14.Checked)
            {
                if (rdoDayClearY.Checked)
                {
                    PubClass.GetOperLog("商品批量修改", info + "日清商品修改为修改为启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
                else
                {
                    PubClass.GetOperLog("商品批量修改", info + "日清商品修改为修改为不启用", "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
                }
            }
            if (rd16.Checked)
            {
                PubClass.GetOperLog("商品批量修改", info + "代销扣率修改为" + txtSupCombRate.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }

            //修改计价方式
            if (rd15.Checked)
            {
                PubClass.GetOperLog("商品批量修改", info + "计价方式修改为" + ddlMeasureFlag.SelectedItem.Text, "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }

            //修改进货规格
            if (rd17.Checked)
            {
                PubClass.GetOperLog("商品批量修改", info + "进货规格修改为" + txtPurchaseSpec.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }

            if (rd18.Checked && EnableYearSeason)
            {
                PubClass.GetOperLog("商品批量修改", info + "年份修改为" + ucProCode8.objNo.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }

            if (rd19.Checked && EnableYearSeason)
            {
                PubClass.GetOperLog("商品批量修改", info + "季节修改为" + ucProCode9.objNo.Text.Trim(), "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }

            // The extended-property logs read the values stored in the model rather than the
            // controls.
            if (model.is_pro_code1)
            {
                PubClass.GetOperLog("商品批量修改", info + "属性1修改为" + model.pro_code1, "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }
            if (model.is_pro_code2)
            {
                PubClass.GetOperLog("商品批量修改", info + "属性2修改为" + model.pro_code2, "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }
            if (model.is_pro_code3)
            {
                PubClass.GetOperLog("商品批量修改", info + "属性3修改为" + model.pro_code3, "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }
            if (model.is_pro_code4)
            {
                PubClass.GetOperLog("商品批量修改", info + "属性4修改为" + model.pro_code4, "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }
            if (model.is_pro_code5)
            {
                PubClass.GetOperLog("商品批量修改", info + "属性5修改为" + model.pro_code5, "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }
            if (model.is_pro_code6)
            {
                PubClass.GetOperLog("商品批量修改", info + "属性6修改为" + model.pro_code6, "U", "商品批量修改", "t_bd_item_info", "后台数据库日志");
            }



            #endregion
            #region 保存扩展属性

            if (model != null)
            {
                // Only typed year and season values (text box visible) are registered as base
                // codes, under the types "S8" and "S9". Values picked from the selectors are not
                // created again.
                if (model.is_pro_code8Year && txtProCode8.Visible && !string.IsNullOrWhiteSpace(model.pro_code8Year))
                {
                    //更新年份
                    _objBaseCodeBll.GenerateBaseCode("S8", model.pro_code8Year);
                }
                //更新季节
                if (model.is_pro_code9Season && txtProCode9.Visible && !string.IsNullOrWhiteSpace(model.pro_code9Season))
                {
                    _objBaseCodeBll.GenerateBaseCode("S9", model.pro_code9Season);
                }
            }

            #endregion
        }
        else
        {
            // i of 0 means no item matched the filters. Any other non-positive value is reported
            // as a failure.
            if (i == 0)
            {
                Alert("没有商品可以修改，请重新选择!!", this.Page);
            }
            else
            {
                Alert("批量修改失败,请联系管理员进行相关处理!!", this.Page);
            }
        }
    }
    #endregion
}
