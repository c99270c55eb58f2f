/*
 * Runs a web form for creating and editing a member level record. On first load it reads the mode
 * and level id from the query string into ViewState, fills the drop-downs, and copies the stored
 * row into the controls. Save checks the inputs and copies the controls into the shared model
 * field. It then inserts or updates the level and writes the level's item list, category discounts
 * and multi-tier amounts from hidden fields that client script fills. After a save, the ViewState
 * keys OperType and TypeID switch the page into edit mode for the saved level.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxPro;
using Newtonsoft.Json.Linq;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Domain;

public partial class ProCode_Vip_VipTypeInput : BasePage
{
    private static string supcustFlag = string.Empty;
    /// <summary>
    /// 业务逻辑层处理  用户会员基本信息表  
    /// </summary>
    RMVipTypeBll _rmVipTypeBll = new RMVipTypeBll();
    /// <summary>
    /// Serves the level's item-list queries, both for the AJAX checks and for writing or deleting
    /// the item list on save.
    /// </summary>
    RMTendVipInfoBll _tendBll = new RMTendVipInfoBll();
    /// <summary>
    /// 品类折扣业务层
    /// </summary>
    private readonly RMVipDiscountBll _vipDisBll = new RMVipDiscountBll();

    /// <summary>
    /// 当前操作状态
    /// </summary>
    public int OperType
    {
        get
        {
            // With no mode in ViewState, for example after a postback on a page opened without a
            // type query parameter, the page acts as an edit of an existing level.
            if (ViewState["OperType"] == null)
            {
                return (int)SheetState.Update;
            }
            // The stored value can be the raw query-string text or the Int16 that the button
            // handlers store; both are parsed through their string form.
            return Convert.ToInt16(ViewState["OperType"].ToString());
        }
    }

    /// <summary>
    /// 当前选择的类型ID
    /// </summary>
    public string TypeID
    {
        get
        {
            if (ViewState["TypeID"] == null)
            {
                // An empty id makes setDate load nothing and makes the area-change check skip its
                // lookup.
                return "";
            }
            return ViewState["TypeID"].ToString();
        }
    }

    /// <summary>
    /// 区域会员参数
    /// </summary>
    public string VipManageByArea
    {
        get
        {
            if (ViewState["vip_manage_by_area"] == null)
            {
                // Area management counts as off unless the system value is set; setDate enables
                // the area drop-down only when this is "1".
                return "0";
            }
            return ViewState["vip_manage_by_area"].ToString();
        }
    }

    /// <summary>
    /// 页面初始化时加载问题
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page type so that client script can call the [AjaxMethod] methods below
        // without a full postback.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipTypeInput), this.Page);
        if (!this.IsPostBack)
        {
            if (Request.QueryString["type"] != null)
            {
                ViewState["OperType"] = Request.QueryString["type"];
            }
            if (Request.QueryString["type_id"] != null)
            {
                ViewState["TypeID"] = Request.QueryString["type_id"];
            }


            // The sale-way items must exist before setDate sets SelectedValue from the stored row.
            // Their values 0, 1 and 2 match the index checks in ddlSaleWay_SelectedIndexChanged.
            ddlSaleWay.Items.Add(new ListItem("零售价折扣", "0"));
            ddlSaleWay.Items.Add(new ListItem("会员价", "1"));
            ddlSaleWay.Items.Add(new ListItem("会员价折扣", "2"));

            // Stored before InitVipTypeArea, setDate and ControlState run, because both of the
            // last two read VipManageByArea to enable or disable the area drop-down.
            ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");
            InitVipTypeArea(OperType);

            // Loads the stored level into the controls when a type_id was passed; in insert mode
            // ControlState then overwrites these fields with defaults.
            setDate(TypeID);
            //根据参数，激活相应的控件
            ControlState(OperType);
            // Reads TypeID, so it must run after the ViewState keys are set above.
            InitMultiAccAmt(OperType);
            // When stored discounts are off, the three controls are hidden, but ControlToModel
            // still reads txtStoredDiscount, so an unchanged 100 saves as 1.
            if (PubClass.GetSystemValue("enable_stored_discount") != "1")
            {
                //不启用储值折扣云盘了页面上的储值折扣。
                lblStoredDiscountTitle.Visible = false;
                txtStoredDiscount.Visible = false;
                lblPercentMark.Visible = false;
            }
        }

        //是否品类交易版本
        string tradeVersions = PubClass.GetSystemValue("TradeVersions");
        //C版，才可以对会员等级设置会员专享品类；
        if (tradeVersions == "A")
        {
            // This version check sits outside the IsPostBack block, so it runs on every request,
            // postbacks included.
            cbxItemFlag.Visible = false;
            btnItemList.Visible = false;
            btnItemList.Disabled = false;
        }
        //原来是普通input输入框，现在是控件，会员输入框禁掉后要变灰
        txtOperID.Style.Add("background", "#ece7d8");
        txtOperDate.Style.Add("background", "#ece7d8");
    }

    /// <summary>
    /// 初始化区域
    /// </summary>
    /// <param name="OperType"></param>
    public void InitVipTypeArea(int OperType)
    {
        // Fills the area drop-down from the level-1 branch areas, and puts a shared "ALL" entry
        // first so that a level stored with branch_clsno "ALL" can still be selected.
        DataTable myTable = _rmVipTypeBll.GetBranchAreaLevel1();
        DataRowCollection nRows = myTable.Rows;

        List<ListItem> arealist = new List<ListItem>();

        ListItem item;
        foreach (DataRow row in nRows)
        {
            item = new ListItem();
            string id = row["branch_clsno"].ToString().Trim();
            string name = row["branch_clsname"].ToString().Trim();
            item.Text = name;
            item.Value = id;
            arealist.Add(item);
        }

        // Inserted at index 0 after the loop, so the shared entry is the default selection for a
        // new level.
        arealist.Insert(0, new ListItem("普通区域共享", "ALL"));
        ddlBranchClsNo.Items.AddRange(arealist.ToArray());
    }

    /// <summary>
    /// 初始化多等级额度值
    /// </summary>
    /// <param name="OperType"></param>
    public void InitMultiAccAmt(int OperType)
    {
        DataTable vif;
        string str = "";

        // Only edit mode loads amounts. Any other mode returns and leaves the hidden field as
        // posted.
        switch ((SheetState)OperType)
        {
            case SheetState.Update:
                vif = _rmVipTypeBll.GetVipMultiAccAmt(TypeID);
                foreach (DataRow row in vif.Rows)
                {
                    // Builds "acc$amt" pairs joined by "|". With rows (100,5) and (200,8), the
                    // first pass gives "|", which is reset to "", then "100$5"; the second pass
                    // gives "100$5|200$8".
                    str += "|";
                    if (str == "|") str = "";
                    str += row["acc_val"].ToString() + "$" + row["amt_val"].ToString();
                }
                hidMultiAccAmt.Text = str;
                break;
            default:
                return;
        }
    }

    private void ControlState(int OperType)
    {
        switch ((SheetState)OperType)
        {
            // Resets every input to new-level defaults: 100% discount, a 99999 limit, zero
            // amounts, and the current operator and date.
            case SheetState.Insert:
                txtVipTypeId.Enabled = true;
                txtVipTypeId.Text = "";
                txtTypeName.Text = "";
                txtDiscount.Text = "100";
                txtDiscount.Style.Add("background", "#ffffff");
                txtLimitTimes.Text = "99999";
                txtMomo.Text = "";
                txtAccAmt.Text = "0.00";
                txtSaleAmt.Text = "0.00";//默认0.00
                txtVipTypeId.Style.Add("background", "#ffffff");
                cbxAccFlag.Checked = true;
                cbxSavingFlag.Checked = true;
                chkMultiAccAmt.Checked = false;
                cbxItemFlag.Checked = false;
                txtOperID.Text = GVar.OperName;
                txtOperID.Style.Add("background", "#ece7d8");
                txtOperDate.Style.Add("background", "#ece7d8");
                txtOperDate.Text = PubClass.FormatDate(DateTime.Now.ToShortDateString());
                txtVipTypeId.Focus();
                // Without area management a new level cannot choose an area, so it keeps the first
                // entry, "ALL".
                if (VipManageByArea == "0")
                {
                    ddlBranchClsNo.Enabled = false;
                }
                txtStoredDiscount.Text = "100";
                break;
            case SheetState.Update:
                // Reloads from the text box, not from TypeID. After a save the box holds the id
                // just written, so the controls show the stored values.
                setDate(txtVipTypeId.Text.Trim());
                txtVipTypeId.Enabled = false;
                txtVipTypeId.Style.Add("background", "#ece7d8");
                txtOperID.Style.Add("background", "#ece7d8");
                txtOperDate.Style.Add("background", "#ece7d8");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 控件层model
    /// </summary>
    private t_rm_vip_type model = new t_rm_vip_type();
    /// <summary>
    /// 处理model
    /// </summary>
    private void ControlToModel()
    {
        // Empty amount boxes save as 0. Text that is not a number throws FormatException, which
        // the try in btnSave_Click reports as a failed save.
        model.acc_amt = new decimal?(string.IsNullOrEmpty(this.txtAccAmt.Text.Trim()) ? ((decimal)0) : Convert.ToDecimal(this.txtAccAmt.Text.Trim()));
        model.sale_amt = new decimal?(string.IsNullOrEmpty(this.txtSaleAmt.Text.Trim()) ? ((decimal)0) : Convert.ToDecimal(this.txtSaleAmt.Text.Trim()));
        model.acc_flag = (cbxAccFlag.Checked == true) ? "1" : "0";
        // The box holds a percentage and the model a fraction: "85" saves as 0.85, and an empty
        // box saves as 1 (no discount).
        model.discount = new decimal?(string.IsNullOrEmpty(this.txtDiscount.Text.Trim()) ? ((decimal)1) : Convert.ToDecimal(this.txtDiscount.Text.Trim()) / 100);

        // An empty limit box leaves limit_times at its model default instead of writing 0.
        if (!string.IsNullOrEmpty(this.txtLimitTimes.Text.Trim()))
        {
            this.model.limit_times = Convert.ToInt32(this.txtLimitTimes.Text.Trim());
        }
        this.model.memo = this.txtMomo.Text.Trim();
        this.model.oper_date = Convert.ToDateTime(DateTime.Now);
        this.model.type_id = this.txtVipTypeId.Text.Trim();

        // SelectedItem must be non-null; the drop-downs are filled on first load and kept in
        // ViewState across postbacks.
        model.sale_way = ddlSaleWay.SelectedItem.Value;
        model.branch_clsno = ddlBranchClsNo.SelectedItem.Value;
        model.price_type = Convert.ToInt16(ddlVipType.SelectedItem.Value);
        model.saving_flag = (cbxSavingFlag.Checked == true) ? "1" : "0";
        model.multiaccamt_flag = (chkMultiAccAmt.Checked == true) ? "1" : "0";
        model.item_flag = (cbxItemFlag.Checked == true) ? "1" : "0";
        model.type_id = txtVipTypeId.Text.Trim();
        model.type_name = txtTypeName.Text.Trim();
        model.oper_id = GVar.OperId;
        model.quota_type = ddlQuotaType.Text.Trim();

        // Like discount, the stored discount is kept as a fraction. "90" gives 0.9, while 0,
        // negatives, values above 100 or unparsed text give 1.
        decimal storedDiscount = SIString.TryDec(txtStoredDiscount.Text.Trim());
        if (storedDiscount > 0 && storedDiscount <= 100)
        {
            //储值折扣转换成小数使用
            storedDiscount = storedDiscount / 100;
        }
        else
        {
            storedDiscount = 1;
        }
        this.model.stored_discount = storedDiscount;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="typeId"></param>
    private void setDate(string typeId)
    {
        if (!string.IsNullOrEmpty(typeId))
        {
            DataTable dtLogin = new DataTable();
            // Returns nothing for an unknown id; the controls then keep their previous values.
            dtLogin = _rmVipTypeBll.GetVipTypeById(typeId);

            if (dtLogin != null && dtLogin.Rows.Count > 0)
            {
                txtAccAmt.Text = PubClass.FormatAmount(dtLogin.Rows[0]["acc_amt"].ToString());
                this.txtSaleAmt.Text = PubClass.FormatAmount(dtLogin.Rows[0]["sale_amt"].ToString());
                this.model.sale_amt = new decimal?(Convert.ToDecimal(this.txtSaleAmt.Text.Trim()));
                // The stored fraction is shown as a percentage: 0.85 displays as 85.
                this.txtDiscount.Text = PubClass.FormatNum((Convert.ToDecimal(dtLogin.Rows[0]["discount"].ToString().Trim()) * 100).ToString());
                this.txtLimitTimes.Text = dtLogin.Rows[0]["limit_times"].ToString().Trim();
                this.txtMomo.Text = dtLogin.Rows[0]["memo"].ToString().Trim();
                this.txtOperDate.Text = PubClass.FormatDate(dtLogin.Rows[0]["oper_date"].ToString().Trim());
                this.txtTypeName.Text = dtLogin.Rows[0]["type_name"].ToString().Trim();
                this.txtVipTypeId.Text = dtLogin.Rows[0]["type_id"].ToString().Trim();

                // The previous sale way and price type are copied into hidden fields so that
                // btnSave_Click can log only the fields that actually changed.
                ddlSaleWay.SelectedValue = dtLogin.Rows[0]["sale_way"].ToString().Trim();
                hid_sale_way.Text = dtLogin.Rows[0]["sale_way"].ToString().Trim();
                ddlBranchClsNo.SelectedValue = dtLogin.Rows[0]["branch_clsno"].ToString().Trim();
                ddlQuotaType.SelectedValue = dtLogin.Rows[0]["quota_type"].ToString().Trim();
                if (VipManageByArea != "1")
                {
                    ddlBranchClsNo.Enabled = false;
                }
                else
                {
                    ddlBranchClsNo.Enabled = true;
                }
                ddlVipType.SelectedValue = dtLogin.Rows[0]["price_type"].ToString().Trim();
                hid_price_type.Text = dtLogin.Rows[0]["price_type"].ToString().Trim();
                cbxAccFlag.Checked = (dtLogin.Rows[0]["acc_flag"].ToString().Trim() == "1") ? true : false;
                cbxSavingFlag.Checked = (dtLogin.Rows[0]["saving_flag"].ToString().Trim() == "1") ? true : false;
                chkMultiAccAmt.Checked = (dtLogin.Rows[0]["multiaccamt_flag"].ToString().Trim() == "1") ? true : false;
                cbxItemFlag.Checked = (dtLogin.Rows[0]["item_flag"].ToString().Trim() == "1") ? true : false;
                txtOperID.Text = dtLogin.Rows[0]["oper_name"].ToString();

                // Sale way 1 (member price) uses price lists only, so the rate is forced to 100
                // and the category-discount button is disabled. Ways 0 and 2 keep the rate
                // editable.
                if (ddlSaleWay.SelectedValue == "1" || ddlSaleWay.SelectedValue == "2")
                {
                    ddlVipType.Enabled = true;
                }
                if (ddlSaleWay.SelectedValue == "1")
                {
                    txtDiscount.Enabled = false;
                    txtDiscount.Style.Add("background", "#ece7d8");
                    //跟着改
                    txtDiscount.Text = "100";
                    btnClsDiscount.Disabled = true;
                }
                else
                {
                    txtDiscount.Enabled = true;
                    btnClsDiscount.Disabled = false;
                    txtDiscount.Style.Add("background", "#ffffff");
                }

                //储值折扣
                decimal dec = SIString.TryDec(dtLogin.Rows[0]["stored_discount"], 1);
                // Values outside 0..1 fall back to 1, so 0.85 displays as "85.00" and 1.5 displays
                // as "100.00".
                if (dec < 0 || dec > 1) dec = 1;
                txtStoredDiscount.Text = (dec * 100).ToString("F2");
            }
        }
    }

    [AjaxMethod]
    public int IsExistsVipLVItemList(string cardType)
    {
        int isFound = 0;

        DataTable dt = new DataTable();
        dt = _tendBll.IsExistVipLvItem(cardType);

        if (dt.Rows.Count > 0)
        {
            isFound = 1;
        }

        return isFound;
    }

    [AjaxMethod]
    public bool IsExistsTendUpdate(string cardType, string itemNoStr)
    {
        int isFound = 0;
        int isFoundExtend = 0;


        DataTable dt = new DataTable();
        dt = _tendBll.GetTendItemno(cardType);
        string[] strMsg = null;
        // Splits the comma-separated item numbers; a single number without commas becomes a
        // one-element array.
        if (itemNoStr.IndexOf(',') < 0)
        {
            strMsg = new string[] { itemNoStr };
        }
        else
        {
            strMsg = itemNoStr.Split(',');
        }

        if (dt.Rows.Count > 0)
        {
            // isFound counts a submitted item number that is missing from the stored rows, and
            // isFoundExtend counts a stored item missing from the submission; each loop stops at
            // its first hit.
            for (int i = 0; i < strMsg.Length; i++)
            {
                // The item number goes into the DataTable filter text as-is, so a quote inside it
                // changes the filter expression.
                if (dt.Select(string.Format(" item_no = '{0}'", strMsg[i])).Length <= 0)
                {
                    isFound++;
                    break;
                }
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (!strMsg.Contains(dt.Rows[i]["item_no"].ToString()))
                {
                    isFoundExtend++;
                    break;
                }
            }
        }

        return (isFound > 0 || isFoundExtend > 0) ? true : true;
    }

    [AjaxMethod]
    public bool IsExistsTendItemNo(string cardType)
    {
        return _tendBll.IsExistsTendItemNo(cardType);
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Clears the current id and switches to insert mode; ControlState then resets the inputs
        // to defaults.
        ViewState["TypeID"] = "";
        ViewState["OperType"] = Convert.ToInt16(SheetState.Insert);
        ControlState(OperType);

        // Marks the form as not yet saved for the client script that reads hidSave.
        if (hidSave.Text == "Y") hidSave.Text = "N";
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Each validation failure alerts, re-runs the client initControls script so the
        // client-side control state is rebuilt after the postback, and returns without saving.
        if (this.txtVipTypeId.Text.Trim() == "")
        {
            BasePage.Alert("等级编码不能为空，请输入!", this.Page);
            ScriptManager.RegisterStartupScript(this.Page, typeof(string), "SHOW2", "<script> initControls();</script>", false);
            this.txtVipTypeId.Focus();
            return;
        }
        if (this.txtTypeName.Text.Trim() == "")
        {
            BasePage.Alert("等级名称不能为空，请输入!", this.Page);
            ScriptManager.RegisterStartupScript(this.Page, typeof(string), "SHOW2", "<script> initControls();</script>", false);
            this.txtTypeName.Focus();
            return;
        }
        // Member-price mode needs a price type other than "0".
        if (ddlSaleWay.SelectedValue == "1" && ddlVipType.SelectedValue == "0")
        {
            BasePage.Alert("请选择会员价，请输入!", this.Page);
            ScriptManager.RegisterStartupScript(this.Page, typeof(string), "SHOW2", "<script> initControls();</script>", false);
            this.ddlVipType.Focus();
            return;
        }

        // Mode 0 is handled here as adding a new level (see the comment on the insert branch
        // below).
        if (OperType == 0)
        {
            // A new level with multiple tiers ticked must have tier values already entered on the
            // client, because the database has none for it yet.
            if (chkMultiAccAmt.Checked & hidMultiAccAmt.Text.Trim() == "")
            {
                BasePage.Alert("请先设置相应的多等级额度值!", this.Page);
                ScriptManager.RegisterStartupScript(this.Page, typeof(string), "SHOW2", "<script> initControls();</script>", false);
                return;
            }
            // An empty id makes the name check cover all levels. In edit mode, the level's own id
            // is passed instead.
            if (_rmVipTypeBll.IsExistsSameTypeName(this.txtTypeName.Text.Trim(), ""))
            {
                BasePage.Alert("已存在相同等级名称的会员等级，请重新填写等级名称！", this.Page);
                ScriptManager.RegisterStartupScript(this.Page, typeof(string), "SHOW2", "<script> initControls();</script>", false);
                this.txtTypeName.Focus();
                return;
            }
        }
        else
        {
            // In edit mode, hidIsMultiAccAmt "1" means tiers were edited in this session, so the
            // posted string must be non-empty. "0" means not edited, so the stored tiers must
            // already exist.
            if (chkMultiAccAmt.Checked & hidIsMultiAccAmt.Text.Trim() == "1")
            {
                if (hidMultiAccAmt.Text.Trim() == "")
                {
                    BasePage.Alert("请先设置相应的多等级额度值!", this.Page);
                    ScriptManager.RegisterStartupScript(this.Page, typeof(string), "SHOW2", "<script> initControls();</script>", false);
                    return;
                }
            }
            else if (chkMultiAccAmt.Checked && hidIsMultiAccAmt.Text.Trim() == "0")
            {
                if (!_rmVipTypeBll.ExistMultiAccAmt(txtVipTypeId.Text.Trim()))
                {
                    BasePage.Alert("请先设置相应的多等级额度值!", this.Page);
                    ScriptManager.RegisterStartupScript(this.Page, typeof(string), "SHOW2", "<script> initControls();</script>", false);
                    return;
                }
            }

            if (_rmVipTypeBll.IsExistsSameTypeName(this.txtTypeName.Text.Trim(), this.txtVipTypeId.Text.Trim()))
            {
                BasePage.Alert("已存在相同等级名称的会员等级，请重新填写等级名称！", this.Page);
                ScriptManager.RegisterStartupScript(this.Page, typeof(string), "SHOW2", "<script> initControls();</script>", false);
                this.txtTypeName.Focus();
                return;
            }
        }

        try
        {
            // Runs inside the try so that conversion errors in the input boxes end up in the catch
            // alert.
            ControlToModel();

            if (OperType == 0)  //类型添加				
            {
                // The code is checked only after the name checks, so a duplicate code is caught
                // here.
                if (_rmVipTypeBll.Exists(this.model.type_id))
                {
                    BasePage.Alert(string.Format("等级编码[{0}]已经存在,请重新输入！", this.model.type_id), this.Page);
                    this.txtVipTypeId.Focus();
                    return;
                }

                this._rmVipTypeBll.Insert(this.model);
            }
            else                //类型修改
            {
                this._rmVipTypeBll.UpdateVipType(this.model);

                // Compares the hidden value loaded by setDate with the new model value and writes
                // an operation log only when the sale way or price type changed.
                if (hid_sale_way.Text != model.sale_way)//操作记录部分
                {
                    PubClass.GetOperLog("会员等级设置", "会员等级优惠方式：" + ddlSaleWay.SelectedItem.Text, "U", ddlSaleWay.SelectedItem.Text, "t_rm_vip_type", "后台数据库日志");
                }
                if (SIString.TryInt(hid_price_type.Text, 0) != SIString.TryInt(model.price_type, 0))//操作记录部分
                {
                    PubClass.GetOperLog("会员等级设置", "优惠价格：" + ddlVipType.SelectedItem.Text, "U", ddlVipType.SelectedItem.Text, "t_rm_vip_type", "后台数据库日志");
                }
            }


            // After a save, the page stays on the saved level in edit mode; ControlState then
            // reloads the controls from the database.
            this.ViewState["TypeID"] = this.txtVipTypeId.Text.Trim();
            this.ViewState["OperType"] = Convert.ToInt16(SheetState.Update);

            ControlState(OperType);
            hidSave.Text = "Y";

            //判断是否保存会员等级品类
            if (cbxItemFlag.Checked)
            {
                btnItemList.Disabled = false;
                if (hidItemStr.Text.Trim() != "")
                {
                    string insertItemStr = "";
                    string deleteItemStr = "";
                    GetNeedOperItemList(model.type_id, ref insertItemStr, ref deleteItemStr);

                    // By this point the level itself has been inserted or updated. The failures
                    // below alert and return without undoing that write.
                    if (insertItemStr != "" || deleteItemStr != "")
                    {
                        _tendBll.OperTendItemList(model.type_id, insertItemStr, deleteItemStr);
                    }
                }
            }
            else
            {
                btnItemList.Disabled = true;
                _tendBll.DeleteTendItemList(model.type_id);
                hidItemStr.Text = "";
            }
            #region 保存品类折扣
            //保存品类折扣
            if (this.hidClsDisNeedClear.Text.Trim() != "0")
            {
                this.hidClsDisStr.Text = "";
                this.hidClsDisNeedClear.Text = "0";
            }
            if (this.hidClsDisIsEdited.Text.Trim() != "0")
            {
                string strMsg1 = "";
                var ls = new List<t_rm_vip_cls_discount>();

                if (this.hidClsDisStr.Text.Trim() != "")
                {
                    // Expects a JSON array of objects with cls_no, cls_name and discount. A
                    // discount that is not numeric throws and is reported by the catch.
                    var jArray = JArray.Parse(this.hidClsDisStr.Text.Trim());
                    var dataList = jArray.Select(x => new t_rm_vip_cls_discount
                    {
                        vip_type = model.card_type,
                        cls_no = x["cls_no"].ToString().Trim('"'),
                        cls_name = x["cls_name"].ToString().Trim('"'),
                        discount = Convert.ToDecimal(x["discount"].ToString())
                    }).ToList();

                    ls.AddRange(dataList);
                }

                // Runs only when the client marked the categories as edited; the flag is reset
                // after success so the next save does not rewrite them.
                if (!_vipDisBll.UpdateClsDiscount(model.type_id, ls, ref strMsg1))
                {
                    BasePage.Alert("保存失败!\n" + strMsg1, this.Page);
                    return;
                }

                this.hidClsDisIsEdited.Text = "0";
            }
            #endregion
            // Tier amounts are written only when edited in this session; the "acc$amt|acc$amt"
            // string from InitMultiAccAmt or the client is passed as-is.
            if (hidIsMultiAccAmt.Text.ToString() == "1" && chkMultiAccAmt.Checked) //这里是修改的情况
            {
                string err = "";

                bool saveResult = _rmVipTypeBll.SaveVipMultiAccAmt(hidMultiAccAmt.Text.ToString().Trim(), model.type_id, GVar.OperId, ref err);
                if (!saveResult)
                {
                    BasePage.Alert("保存失败，失败原因：\r\n" + err.ToString(), this.Page);
                    return;
                }

                hidIsMultiAccAmt.Text = "0";
            }


            // Both startup scripts are registered before the success alert, so the client
            // re-initialises its fields after the postback.
            ScriptManager.RegisterStartupScript(this.Page, typeof(string), "SHOW", "<script> initFiledsAdd();</script>", false);

            BasePage.Alert("保存成功！", this.Page);
            ScriptManager.RegisterStartupScript(this.Page, typeof(string), "SHOW2", "<script> initControls();</script>", false);
        }
        catch (Exception ex)
        {
            BasePage.Alert("保存失败!\n" + ex.Message, this.Page);
        }
    }

    /// <summary>
    /// 判断需要保存品类列表
    /// </summary>
    /// <param name="insertItem"></param>
    /// <param name="deleteItem"></param>
    public void GetNeedOperItemList(string card_type, ref string insertItem, ref string deleteItem)
    {
        // Builds two quoted lists for the level's item-list write: insertItem from the posted
        // selection and deleteItem from the stored rows.
        string strOldItemNoStr = "";

        DataTable dt = new DataTable();
        dt = _tendBll.GetTendItemno(card_type);

        string[] strMsg = null;
        if (hidItemStr.Text.Trim().IndexOf(',') < 0)
        {
            strMsg = new string[] { hidItemStr.Text.Trim() };
        }
        else
        {
            strMsg = hidItemStr.Text.Trim().Split(',');
        }

        if (dt.Rows.Count > 0)
        {
            //执行新增品类
            for (int i = 0; i < strMsg.Length; i++)
            {
                strOldItemNoStr += strMsg[i] + ",";
            }

            insertItem = returnItemList(strOldItemNoStr.TrimEnd(','));

            strOldItemNoStr = "";
            //执行删除品类
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strOldItemNoStr += dt.Rows[i]["item_no"].ToString() + ",";
            }

            deleteItem = returnItemList(strOldItemNoStr.TrimEnd(','));
        }
        else
        {
            //新增所有
            insertItem = returnItemList(hidItemStr.Text.Trim());
            deleteItem = "";
        }
    }

    /// <summary>
    /// Turns "a,b" into "'a','b'" and doubles embedded quotes, so "o'k" becomes "'o''k'". An empty
    /// input returns "".
    /// </summary>
    public string returnItemList(string itemNoStr)
    {
        if (itemNoStr == "")
            return "";

        string strItemList = "";
        string[] strMsg = null;
        if (itemNoStr.IndexOf(',') < 0)
        {
            strMsg = new string[] { itemNoStr };
        }
        else
        {
            strMsg = itemNoStr.Split(',');
        }

        if (strMsg.Length > 0)
        {
            for (int i = 0; i < strMsg.Length; i++)
            {
                strItemList += "'" + strMsg[i].Replace("'", "''") + "',";
            }

            //删除最后多余的","符号
            strItemList = strItemList.TrimEnd(',');
        }

        return strItemList;
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Asks the parent window to run its ExecFun callback and then close the dialog.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> parent.ExecFun();parent.close();</script>", false);
    }

    protected void ddlSaleWay_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Index 1 is member price: the rate is fixed at 100 and category discounts are disabled.
        // Index 2 allows both a rate and a price type. Index 0 resets the price type to "0".
        if (ddlSaleWay.SelectedIndex == 1)
        {
            txtDiscount.Enabled = false;
            txtDiscount.Style.Add("background", "#ece7d8");
            //跟着改
            txtDiscount.Text = "100";
            ddlVipType.Enabled = true;
            btnClsDiscount.Disabled = true;
        }
        else if (ddlSaleWay.SelectedIndex == 2)
        {
            txtDiscount.Enabled = true;
            txtDiscount.Style.Add("background", "#ffffff");
            ddlVipType.Enabled = true;
            btnClsDiscount.Disabled = false;
        }
        else
        {
            txtDiscount.Enabled = true;
            txtDiscount.Style.Add("background", "#ffffff");
            ddlVipType.Enabled = false;
            ddlVipType.SelectedValue = "0";
            btnClsDiscount.Disabled = false;
        }

        //清除已设置的折扣率
        this.hidClsDisNeedClear.Text = "1";
        hidClsDisIsEdited.Text = "1";
    }

    protected void ddlBranchClsNo_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Only an existing level can have members to check; a new level can change area freely.
        if (!string.IsNullOrEmpty(this.TypeID))
        {
            string type_id = TypeID;
            DataTable dtLogin = new DataTable();
            //根据区域的修改验证（修改后的区域下不允许存在该等级会员）
            dtLogin = _rmVipTypeBll.GetVipTypeById(type_id);

            if (dtLogin.Rows.Count > 0)
            {
                string oldBranchClsno = dtLogin.Rows[0]["branch_clsno"].ToString().Trim();

                // A level shared across areas ("ALL") is not checked. Otherwise, if members exist
                // under the old area, the selection is put back to it.
                if (oldBranchClsno != "ALL")
                {
                    bool isExistVipInArea = _rmVipTypeBll.IsExistVipInArea(oldBranchClsno, type_id);
                    if (isExistVipInArea)
                    {
                        BasePage.Alert("当前区域下存在该等级会员，不允许进行区域变更！", this.Page);
                        ddlBranchClsNo.SelectedValue = oldBranchClsno;
                    }
                }
            }
        }
    }
}
