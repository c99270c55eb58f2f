/*
 * Runs a web form for creating, copying, editing and viewing a VIP marketing plan. Page_Load calls
 * InitPlan, which loads the plan master through the plan business layer or builds a default one,
 * fills the controls, and rebuilds the member filters from the JSON stored in find_cond. Many
 * checkbox and dropdown handlers call each other so that dependent inputs stay enabled, cleared
 * and defaulted together; each marketing-type handler first resets every filter through
 * MarketCtrlInitAll and then turns on its own filters. On save, GetSheetEntity gathers the
 * conditions, members, gift items, certificates and stored-count entries, validates them, and
 * btnSave_Click inserts or updates the plan. State is kept in ViewState (the plan model, the
 * new/edit flag, import results and members added one at a time) and in Session entries for
 * certificate and stored-count data, while other handlers import card ids from files, page the
 * member and item grids, and export the member list.
 */
using AjaxPro;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.Vip;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.Vip;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Application.Vip;
using JalviNo.CalteNo.Application.Vip.Impl;
using JalviNo.CalteNo.Common;
using SIString = EVMETOR.Common.SIString;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.Domain.Vip.Implement;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ProCode_Vip_VipMarkPlanInfo : BasePage
{

    /// <summary>
    /// Both fields are rebuilt on every request, so a value set here is lost on the next postback
    /// unless it is also written to ViewState. UploadAndImportFile writes them to ViewState, and
    /// GetConditions reads them back from there before it uses them.
    /// </summary>
    private bool isImport = false;//标识是否为导入
    /// <summary>
    /// Holds the imported card ids as one comma-separated list of single-quoted values, with any
    /// single quote inside an id doubled. While isImport is true, GetConditions sends this list as
    /// cardID in place of the card id picker.
    /// </summary>
    private string importCardId = "";//导入的卡号
    /// <summary>
    /// A system setting read once, on the first load in Page_Load. If ViewState has no value the
    /// property returns "0". GetConditions passes it on as vipManageByArea with every member query.
    /// </summary>
    public string VipManageByArea
    {
        get
        {
            if (this.ViewState["vip_manage_by_area"] == null)
            {
                return "0";
            }
            else
            {
                return this.ViewState["vip_manage_by_area"].ToString();
            }
        }
    }
    /// <summary>
    /// Business-layer objects created for each page instance. _planMasterBll loads and saves plans
    /// and runs the member and gift item queries. It also supplies the baby section lookups, the
    /// timer type conversion and the marketing group list.
    /// </summary>
    RmVipMkPlanBll _planMasterBll = new RmVipMkPlanBll();
    /// <summary>
    /// Used by btnInsert_Click to look up a single member by the id typed into txtInsert.
    /// </summary>
    RMVipInfoBll _vipBll = new RMVipInfoBll();
    /// <summary>
    /// 会员类型
    /// </summary>
    RMVipTypeBll _vipTypeBll = new RMVipTypeBll();
    RMGiftCertificateBll _certificateBll = new RMGiftCertificateBll();

    /// <summary>
    /// Holds the members added one at a time through btnInsert_Click. They are appended to every
    /// member grid page and to a "select all" save.
    /// </summary>
    public List<t_rm_vip_info> InsertVipSingles
    {
        // When nothing is stored, the getter returns a new empty list that is not kept. Code that
        // adds to the list must assign it back through the setter, as btnInsert_Click does.
        // btnVipQuery_Click clears it by assigning null.
        get
        {
            if (this.ViewState["InsertVipSingle"] == null)
            {
                return new List<t_rm_vip_info>();
            }
            else
            {
                return this.ViewState["InsertVipSingle"] as List<t_rm_vip_info>;
            }
        }
        set
        {
            this.ViewState["InsertVipSingle"] = value;
        }
    }
    /// <summary>
    /// Becomes true after a member query, an import or a single add. In GetSheetEntity, "select
    /// all" re-runs the condition query only when this is true; otherwise it keeps just the members
    /// added one at a time.
    /// </summary>
    public bool ISQUERYVIP
    {
        get
        {
            if (this.ViewState["ISQUERYVIP"] == null)
            {
                return false;
            }
            else
            {
                return Convert.ToBoolean(this.ViewState["ISQUERYVIP"]);
            }
        }
        set
        {
            this.ViewState["ISQUERYVIP"] = value;
        }
    }
    /// <summary>
    /// Exposed to client script through AjaxPro and also called in Page_Load to fill
    /// pageTradeVersion. It returns the TradeVersions system value with whitespace trimmed.
    /// </summary>
    [AjaxMethod]
    public string GetTradeVersion()
    {
        string strTradeVersion = PubClass.GetSystemValue("TradeVersions").Trim();
        return strTradeVersion;
    }
    /// <summary>
    /// 营销方案信息
    /// </summary>
    public t_vip_mk_plan_master MasterModel
    {
        // Returns null until InitPlan assigns a model, and InitPlan always does so on the first
        // load. The model is kept in ViewState, so changes made to the returned object are carried
        // into later postbacks. InitGiftCheck relies on this when it rewrites send_type.
        get
        {
            t_vip_mk_plan_master sheet = this.ViewState["MasterModel"] as t_vip_mk_plan_master;
            return sheet;
        }
        set { this.ViewState["MasterModel"] = value; }
    }
    /// <summary>
    /// 是否是新增
    /// </summary>
    public bool IsNew
    {
        // ViewState "IsNew" holds "1" when an existing plan is being edited and "0" for a new or
        // copied plan. Any value other than "1", including no value at all, counts as new, and
        // btnSave_Click then allocates a plan number and calls Insert.
        get
        {
            if (SIString.TryStr(this.ViewState["IsNew"], "0") == "1")
            {
                return false;
            }
            return true;
        }
    }

    #region Page Event
    #region Page_Load
    /// <summary>
    /// On the first load, this reads the settings, loads or creates the plan through InitPlan,
    /// stores it in Session and locks approved plans against editing. On every request, it copies
    /// each picker's hidden code into the picker's visible text.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page's AjaxMethod members, GetTradeVersion and GetAllGroups, for client
        // calls. This runs on every request, including postbacks.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipMarkPlanInfo), this.Page);
        if (!IsPostBack)
        {
            // This has to be read before InitPlan and before any grid binding, because
            // GetConditions passes the value on with every member query.
            this.ViewState["vip_manage_by_area"] = PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0");
            // Both grids start empty. InitPlan binds them only when the loaded plan already has
            // members or items.
            gvVipInfo.ResetEmptyData();
            gvItemCls.ResetEmptyData();
            pageTradeVersion.Value = GetTradeVersion();
            ScriptManager.RegisterStartupScript(up_nav, up_nav.GetType(), "func_NavigationStatus", "func_CheckedByVip();func_NavigationStatus(-1);", true);
            // plan_no is empty for a new plan. operType "2" makes InitPlan copy the plan instead
            // of editing it. GetUrl reopens a saved plan with operType=3.
            string planNo = Request.QueryString["plan_no"];
            string operType = Request.QueryString["operType"];
            pageOperType.Value = operType;

            InitPlan(planNo, operType);

            // InitPlan has already stored the same model under these two keys. Here both flags are
            // set to false, so GetSheetEntity uses MasterModel's own certificate and stored-count
            // lists until a flag reads true. Nothing in this class sets either flag to true.
            Session["MasterModel_VipMarkPlanCertInfo"] = MasterModel;
            Session["MasterModel_Cert_Flag"] = false;
            Session["MasterModel_VipMarkPlanStoredInfo"] = MasterModel;
            Session["MasterModel_Stored_Flag"] = false;

            // Plans with approve_flag "1" or "2" can only be viewed. DisableControls switches off
            // every control that has an Enabled property, and then the close, navigation,
            // certificate and stored-count buttons are switched back on. The upload input uses a
            // Disabled property instead, which the reflection pass does not touch, so it is
            // switched off separately.
            if (MasterModel.approve_flag == "1" || MasterModel.approve_flag == "2")//单据审核后，单据只能浏览
            {
                DisableControls(this.Page);
                btnClose.Enabled = true;
                btnBack.Enabled = true;
                btnForward.Enabled = true;
                btnGiftCert.Enabled = true;
                btnGiftStored.Enabled = true;
                fileUploadItemNo.Disabled = true;
            }

            // The branch and card type pickers show only codes, and users cannot type into these
            // boxes directly.
            txtBranchNo.objTextShow.ReadOnly = true;
            txtCardType.objTextShow.ReadOnly = true;

        }

        // This runs on every request, so after any postback the visible text of both pickers
        // matches their hidden code box.
        txtBranchNo.objTextShow.Text = txtBranchNo.objNo.Text;
        txtCardType.objTextShow.Text = txtCardType.objNo.Text;
    }

    /// <summary>
    /// Walks the whole control tree depth-first. Any control that has a public Enabled property,
    /// found by reflection so custom controls are covered too, gets it set to false. Controls
    /// without such a property, such as literals and HTML elements, are left unchanged, but their
    /// child controls are still visited.
    /// </summary>
    private void DisableControls(Control control)
    {
        foreach (Control c in control.Controls)
        {
            // Get the Enabled property by reflection.
            Type type = c.GetType();
            // GetProperty returns null when the type has no public Enabled property. The null
            // check below skips those controls instead of failing.
            PropertyInfo prop = type.GetProperty("Enabled");

            // Set it to False to disable the control.
            if (prop != null)
                prop.SetValue(c, false, null);

            // Recurse into child controls.
            if (c.Controls.Count > 0)
                this.DisableControls(c);
        }
    }

    #endregion
    #endregion

    /// <summary>
    /// 初始化方案信息
    /// </summary>
    /// <param name="planNo"></param>
    /// <param name="operType"></param>
    private void InitPlan(string planNo, string operType)
    {
        // 初始化方案信息
        if (!string.IsNullOrEmpty(planNo))
        {
            // InitPlan sets up the page for a plan. A non-empty number loads the plan through
            // GetMaster, and an empty number means a new plan. If the model is still null after
            // that, default values build a fresh plan. The model's fields are then copied into the
            // controls, hidden fields and grids, and every UpdatePanel is refreshed.
            MasterModel = _planMasterBll.GetMaster(planNo);

            // Copying (operType "2") keeps the plan's content but clears its number, approval and
            // confirmation, makes the current operator and login branch the owner, and puts the
            // source number in front of the memo. Example: copying MK001 with memo "spring" gives
            // "复制(MK001)|spring". Because IsNew is then "0", btnSave_Click allocates a new number
            // when the copy is saved.
            if (MasterModel != null && operType == "2")//复制单据
            {
                MasterModel.plan_no = string.Empty;
                MasterModel.approve_flag = "0";
                MasterModel.oper_date = DateTime.Now;
                MasterModel.oper_man = GVar.OperId;
                MasterModel.oper_name = GVar.OperName;
                MasterModel.branch_flag = GVar.LoginBranchNo;

                MasterModel.confirm_man = "";
                MasterModel.confirm_date = null;//默认值为 system.DateTime.MinValue会报错
                MasterModel.confirm_name = "";

                MasterModel.plan_memo = string.Format("复制({0})|{1}", planNo, MasterModel.plan_memo);

                // pagePlanNo keeps the source plan's number. With pagePlanFlag "1", the grids
                // therefore load the source plan's members and items into the copy.
                pagePlanNo.Value = planNo;
                this.ViewState["IsNew"] = "0";//new

                pageSaveFlag.Value = true.ToString();
            }
            else
            {
                pagePlanNo.Value = planNo;
                this.ViewState["IsNew"] = "1";//edit
            }


        }
        else
        {
            this.ViewState["IsNew"] = "0";//new
        }

        // default value

        if (MasterModel == null)
        {
            // Defaults for a new plan: type "1", send_type "10000" (gift items only), no count,
            // amount or conditions, and a gift validity window from today to 30 days later. The
            // dates are formatted as "yyyy-MM-dd" and parsed back, which sets their time of day to
            // midnight.
            MasterModel = new t_vip_mk_plan_master();
            MasterModel.plan_no = string.Empty;
            MasterModel.approve_flag = "0";
            MasterModel.oper_date = DateTime.Now;
            MasterModel.oper_man = GVar.OperId;
            MasterModel.oper_name = GVar.OperName;
            MasterModel.branch_flag = GVar.LoginBranchNo;
            MasterModel.Plan_type = "1";
            MasterModel.send_type = "10000";
            MasterModel.Send_begin_date = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
            MasterModel.Send_end_date = DateTime.Parse(DateTime.Now.AddDays(30).ToString("yyyy-MM-dd"));
            MasterModel.Cert_code = "";
            MasterModel.send_num = 0;
            MasterModel.send_amt = 0;
            MasterModel.find_cond = "";
        }
        else
        {
            if (MasterModel.approve_flag == "1")
            {
                // Tells client script that the plan is approved. This is only reached when a model
                // was loaded rather than created from defaults.
                pageApproveFlag.Value = "1";

            }
        }

        // These fields are copied only after the model is settled. A copy therefore shows an empty
        // number, the current operator and blank confirmation details.
        this.plan_no.Text = SIFunctions.FormatSheetNo(MasterModel.plan_no);
        this.plan_name.Text = MasterModel.plan_name;
        this.plan_memo.Text = MasterModel.plan_memo;

        this.oper_name.Text = MasterModel.oper_name;

        this.approve_oper.Text = MasterModel.confirm_name;
        // If oper_date is null, today is shown. Null confirmation and stop dates show as blank
        // text instead of a placeholder date.
        this.oper_date.Text = (MasterModel.oper_date ?? DateTime.Now).ToString("yyyy-MM-dd");
        this.approve_date.Text = MasterModel.confirm_date == null ? "" : (MasterModel.confirm_date.Value).ToString("yyyy-MM-dd");

        this.stop_man.Text = MasterModel.stop_manname;
        stop_date.Text = MasterModel.stop_date == null ? "" : (MasterModel.stop_date.Value).ToString("yyyy-MM-dd");

        //营销类型
        switch (MasterModel.Plan_type)
        {
            // Setting Checked and then calling the handler directly has the same effect as a user
            // click. Each handler resets every member filter and then turns on the filters its
            // type needs. Any type code that is not listed falls back to the new-member type "1".
            case "2":
                market_life.Checked = true;
                market_life_ServerChange(market_life, null);
                break;
            case "3":
                market_birthday.Checked = true;
                market_birthday_ServerChange(market_birthday, null);
                break;
            case "4":
                market_dormant.Checked = true;
                market_dormant_ServerChange(market_dormant, null);
                break;
            case "5":
                market_group.Checked = true;
                market_group_ServerChange(market_group, null);
                break;
            case "9":
                market_custom.Checked = true;
                market_custom_ServerChange(market_custom, null);
                break;
            case "1":
            default:
                market_new.Checked = true;
                market_new_ServerChange(market_new, null);
                break;
        }
        //礼赠内容
        if (MasterModel.send_type.Substring(0, 1) == "1")
        {
            // send_type is a five-character flag string read one position at a time: gift item,
            // certificate, amount, text content, stored-count. Example: "10101" checks gift items,
            // amount and stored-count. For item gifts, send_num is shown in txtNumGiftValidDay,
            // and GetSheetEntity reads it back from the same box.
            this.rdo_gift_item.Checked = true;
            this.txtNumGiftValidDay.Text = (MasterModel.send_num ?? 0).ToString();
        }
        if (MasterModel.send_type.Substring(1, 1) == "1")
        {
            this.rdo_gift_cert.Checked = true;
        }
        if (MasterModel.send_type.Substring(2, 1) == "1")
        {
            this.rdo_gift_amt.Checked = true;
            this.txtGiftAmt.Text = (MasterModel.send_amt ?? 0).ToString();
        }
        if (MasterModel.send_type.Substring(3, 1) == "1")
        {
            this.rdo_gift_content.Checked = true;
        }
        if (MasterModel.send_type.Substring(4, 1) == "1")
        {
            this.rdo_gift_stored.Checked = true;
        }
        // By this point the radio buttons match the stored string. InitGiftCheck enables the
        // inputs that match them and rebuilds MasterModel.send_type from them.
        this.InitGiftCheck();

        if (rdo_gift_cert.Checked)
        {
            hidMkPlanInfo.Value = JsonConvert.SerializeObject(MasterModel);
        }
        // Stored again after InitGiftCheck, so both Session copies carry the recomputed send_type.
        // These are the objects GetSheetEntity reads when the certificate or stored-count flag is
        // true.
        Session["MasterModel_VipMarkPlanCertInfo"] = MasterModel;
        Session["MasterModel_VipMarkPlanStoredInfo"] = MasterModel;

        // A missing validity date is shown as 1900-01-01. This is the same fallback GetSheetEntity
        // uses when the boxes do not parse as dates.
        this.txtGiftValidDayBegin.Text = (MasterModel.Send_begin_date ?? DateTime.Parse("1900-01-01")).ToString("yyyy-MM-dd");
        this.txtGiftValidDayEnd.Text = (MasterModel.Send_end_date ?? DateTime.Parse("1900-01-01")).ToString("yyyy-MM-dd");

        // The baby section list fills dropSectionBe. Selecting the first entry and running its
        // handler loads that section's bounds, timer type and pregnancy type into the related
        // boxes. GetFindCondToControls may then select the saved section instead.
        DataTable dt = _planMasterBll.GetBabySectionList();

        dropSectionBe.DataSource = dt.DefaultView;
        dropSectionBe.DataTextField = "section_name";
        dropSectionBe.DataValueField = "section_id";
        dropSectionBe.DataBind();
        dropSectionBe.SelectedIndex = 0;
        dropSectionBe_SelectedIndexChanged(dropSectionBe, null);

        string find_cond = MasterModel.find_cond;
        // Group plans (type "5") keep a list of group ids in find_cond, which is handed to client
        // script through hidMkGroups. Every other type stores the JSON object written by
        // GetSheetEntity, and that object is put back into the controls here. This has to run
        // after the marketing-type handler above, otherwise that handler's reset would wipe the
        // restored values.
        if ("5".Equals(MasterModel.Plan_type))
        {
            hidMkGroups.Value = find_cond;
        }
        else
        {
            this.GetFindCondToControls(find_cond);//new
        }


        //赠送会员
        if (MasterModel.vips != null && MasterModel.vips.Count > 0)
        {
            string vips = string.Empty;
            // The plan's card ids are joined with commas into pageSelectVip. Example: cards A1 and
            // B2 give "A1,B2". pagePlanFlag "1" makes gvVipInfo_Bind query by plan number instead
            // of by the filter conditions.
            vips = string.Join(",", MasterModel.vips.Select(row => row.card_id).ToArray());

            pageSelectVip.Value = vips;
            pagePlanFlag.Value = "1";
            this.gvVipInfo.DataTableBing();
        }
        //赠送商品
        if (MasterModel.items != null && MasterModel.items.Count > 0)
        {
            string vips = string.Empty;
            // Gift items are stored as item_no|send_num pairs separated by commas. GetSheetEntity
            // parses this same format back. Example: item 1001 sent twice and item 1002 sent once
            // give "1001|2,1002|1".
            vips = string.Join(",", MasterModel.items.Select(row => row.item_no + "|" + row.send_num).ToArray());

            pageSelectItem.Value = vips;
            pagePlanFlag.Value = "1";
            this.gvItemCls.DataTableBing();
        }


        string stemp = string.Empty;
        //单据信息
        stemp = JsonConvert.SerializeObject(MasterModel);
        // The plan, its certificate list and its stored-count list are placed in hidden fields as
        // JSON for client-side use. A null list serializes as "null".
        hidMkPlanInfo.Value = stemp;

        //礼券信息
        List<t_vip_mk_plan_cert> lstCert = MasterModel.certs;
        stemp = JsonConvert.SerializeObject(lstCert);
        hidGiftCertList.Value = stemp;

        //单据信息
        stemp = string.Empty;
        stemp = JsonConvert.SerializeObject(MasterModel);
        hidMkPlanInfo.Value = stemp;

        //计次信息
        List<t_vip_mk_plan_stored> lstStored = MasterModel.storeds;
        stemp = JsonConvert.SerializeObject(lstStored);
        hidGiftStoredList.Value = stemp;

        // Restores the marketing text. InitGiftCheck has already decided whether this box is
        // editable.
        this.txtSendContent.Text = MasterModel.send_content;

        // Refreshes each UpdatePanel so every section shows the values loaded above.
        upBaseInfo.Update();
        upMarkType.Update();
        upSearch.Update();
        upVipInfo.Update();

        upQuery.Update();
        upGift.Update();
        up_nav.Update();
    }

    /// <summary>
    /// Parses the saved find_cond JSON into a map from name to string and puts each value back into
    /// its control. Where a picker shows both a code and a name, the name is looked up through
    /// PubClass.GetBaseName. A missing key falls back to an empty string or to the default given at
    /// that line. Any exception, such as bad JSON or a value a dropdown does not contain, is shown
    /// through Alert and stops the rest of the restoration.
    /// </summary>
    private void GetFindCondToControls(string sFind)
    {
        try
        {
            // Null or empty conditions leave every control as the marketing-type handler set it.
            if (sFind == null || sFind == string.Empty)
            {
                return;
            }
            JObject jro = new JObject();
            jro = JObject.Parse(sFind);
            Dictionary<string, string> parms = new Dictionary<string, string>();
            if (jro != null && jro.Count > 0)
            {
                // Each JSON property becomes a string entry. The keys match those written by
                // GetConditions and GetConditionsItem, so renaming a key there requires the same
                // change here.
                foreach (var jp in jro.Properties())
                {
                    parms.Add(jp.Name, SIString.TryStr(jp.Value, ""));
                }
            }
            #region 会员查询条件中的值
            {
                string cardType = parms.ContainsKey("cardType") ? parms["cardType"] : "";
                this.txtCardType.objNo.Text = cardType;
                this.txtCardType.objName.Text = PubClass.GetBaseName(cardType, EVMETOR.Common.BaseType.VipCardType);

                string cardID = parms.ContainsKey("cardID") ? parms["cardID"] : "";
                // A single card id is shown in the card picker. A comma-separated list, such as
                // the quoted list produced by a file import, is not shown here.
                if (!string.IsNullOrEmpty(cardID))
                {
                    string[] arr = cardID.Split(',');
                    if (arr.Length == 1)
                    {
                        this.txtCardId.objNo.Text = cardID;
                        this.txtCardId.objName.Text = PubClass.GetBaseName(cardID, EVMETOR.Common.BaseType.Vip);
                    }
                }

                string drpCardStatus = parms.ContainsKey("card_status") ? parms["card_status"] : "";
                this.txtCardStatus.SelectedValue = drpCardStatus;

                string cardTag = parms.ContainsKey("card_tag") ? parms["card_tag"] : "";
                this.txtCardTag.objNo.Text = cardTag;

                string branchNo = parms.ContainsKey("branch_no") ? parms["branch_no"] : "";
                this.txtBranchNo.objNo.Text = branchNo;
                this.txtBranchNo.objTextShow.Text = branchNo;

                string saleMan = parms.ContainsKey("sale_man") ? parms["sale_man"] : "";
                this.txtSaleMan.objNo.Text = saleMan;
                this.txtSaleMan.objName.Text = PubClass.GetBaseName(saleMan, EVMETOR.Common.BaseType.Sale);

                string vipTel = parms.ContainsKey("vip_tel") ? parms["vip_tel"] : "";
                this.txtVipTel.Text = vipTel;
            }
            #endregion
            #region 会员消费
            {
                string ckSaleDay = parms.ContainsKey("ckSaleDay") ? parms["ckSaleDay"] : "";
                this.ckSaleDay.Checked = ckSaleDay == "1";

                string dropSaleDayType = parms.ContainsKey("dropSaleDayType") ? parms["dropSaleDayType"] : "";
                this.dropSaleDayType.SelectedValue = dropSaleDayType;

                string txtNumSaleDay = parms.ContainsKey("txtNumSaleDay") ? parms["txtNumSaleDay"] : "";
                this.txtNumSaleDay.Text = txtNumSaleDay;

                string strText = parms.ContainsKey("txtBeginAndEnd") ? parms["txtBeginAndEnd"] : "";
                // Date ranges are stored as "begin|end" by GetConditions. The two halves go to the
                // range control's Text and Text2.
                txtBeginAndEnd.Text = strText.Split(('|'))[0];
                txtBeginAndEnd.Text2 = strText.Split(('|'))[1];

                string txtNumSaleCnt = parms.ContainsKey("txtNumSaleCnt") ? parms["txtNumSaleCnt"] : "";
                this.txtNumSaleCnt.Text = txtNumSaleCnt;

                string ckSaleAmtLessOrEqualTo = parms.ContainsKey("ckSaleAmtLessOrEqualTo") ? parms["ckSaleAmtLessOrEqualTo"] : "";
                this.ckSaleAmtLessOrEqualTo.Checked = ckSaleAmtLessOrEqualTo == "1";

                string txtSaleAmtLess = parms.ContainsKey("txtSaleAmtLess") ? parms["txtSaleAmtLess"] : "";
                this.txtSaleAmtLess.Text = txtSaleAmtLess;

                string ckSaleAmtGreatOrEqualTo = parms.ContainsKey("ckSaleAmtGreatOrEqualTo") ? parms["ckSaleAmtGreatOrEqualTo"] : "";
                this.ckSaleAmtGreatOrEqualTo.Checked = ckSaleAmtGreatOrEqualTo == "1";

                string txtSaleAmtGreat = parms.ContainsKey("txtSaleAmtGreat") ? parms["txtSaleAmtGreat"] : "";
                this.txtSaleAmtGreat.Text = txtSaleAmtGreat;

                string ckSaleItem = parms.ContainsKey("ckSaleItem") ? parms["ckSaleItem"] : "";
                this.ckSaleItem.Checked = ckSaleItem == "1";

                string dropItemClass = parms.ContainsKey("dropItemClass") ? parms["dropItemClass"] : "";
                this.dropItemClass.SelectedValue = dropItemClass;

                string ucItemInfo = parms.ContainsKey("ucItemInfo") ? parms["ucItemInfo"] : "";
                #region 品牌 or 类别 or 商品
                // The class value decides which picker holds the code. "品牌" shows the brand
                // picker, "类别" shows the category picker, and any other value uses the item
                // picker. The brand and category pickers are made visible but not editable here.
                switch (dropItemClass)
                {
                    case "品牌":
                        this.ucBrand.Visible = true;
                        this.ucBrand.ctlEnabled = false;
                        this.dv_ucBrand.Visible = true;
                        this.dv_ucItemInfo.Visible = false;
                        this.ucBrand.objNo.Text = ucItemInfo;
                        this.ucBrand.objName.Text = PubClass.GetBaseName(ucItemInfo, EVMETOR.Common.BaseType.Brand);
                        break;
                    case "类别":
                        this.ucItemCls.Visible = true;
                        this.ucItemCls.ctlEnabled = false;
                        this.dv_ucItemCls.Visible = true;
                        this.dv_ucItemInfo.Visible = false;
                        this.ucItemCls.objNo.Text = ucItemInfo;
                        this.ucItemCls.objName.Text = PubClass.GetBaseName(ucItemInfo, EVMETOR.Common.BaseType.ItemType);
                        break;
                    default:
                        this.ucItemInfo.objNo.Text = ucItemInfo;
                        this.ucItemInfo.objName.Text = PubClass.GetBaseName(ucItemInfo, EVMETOR.Common.BaseType.Item);
                        break;
                }
                #endregion

                string dropNotOrSaleItem = parms.ContainsKey("dropNotOrSaleItem") ? parms["dropNotOrSaleItem"] : "";
                this.dropNotOrSaleItem.SelectedValue = dropNotOrSaleItem;

                string dropItemClass_a = parms.ContainsKey("dropItemClass_a") ? parms["dropItemClass_a"] : "";
                // Setting Text on a DropDownList selects the item whose value matches, so this
                // works the same way as the SelectedValue assignments used for the first row.
                this.dropItemClass_a.Text = dropItemClass_a;

                string ucItemInfo_a = parms.ContainsKey("ucItemInfo_a") ? parms["ucItemInfo_a"] : "";
                #region 品牌 or 类别 or 商品
                // The _a, _b, _c and _d rows repeat the first row's pattern: a class value, a code
                // restored into the picker that matches that class, and for rows _a to _c a buy or
                // not-buy choice.
                switch (dropItemClass_a)
                {
                    case "品牌":
                        this.ucBrand_a.Visible = true;
                        this.ucBrand_a.ctlEnabled = false;
                        this.dv_ucBrand_a.Visible = true;
                        this.dv_ucItemInfo_a.Visible = false;
                        this.ucBrand_a.objNo.Text = ucItemInfo_a;
                        this.ucBrand_a.objName.Text = PubClass.GetBaseName(ucItemInfo_a, EVMETOR.Common.BaseType.Brand);
                        break;
                    case "类别":
                        this.ucItemCls_a.Visible = true;
                        this.ucItemCls_a.ctlEnabled = false;
                        this.dv_ucItemCls_a.Visible = true;
                        this.dv_ucItemInfo_a.Visible = false;
                        this.ucItemCls_a.objNo.Text = ucItemInfo_a;
                        this.ucItemCls_a.objName.Text = PubClass.GetBaseName(ucItemInfo_a, EVMETOR.Common.BaseType.ItemType);
                        break;
                    default:
                        this.ucItemInfo_a.objNo.Text = ucItemInfo_a;
                        this.ucItemInfo_a.objName.Text = PubClass.GetBaseName(ucItemInfo_a, EVMETOR.Common.BaseType.Item);
                        break;
                }
                #endregion

                string dropNotOrSaleItem_a = parms.ContainsKey("dropNotOrSaleItem_a") ? parms["dropNotOrSaleItem_a"] : "";
                this.dropNotOrSaleItem_a.SelectedValue = dropNotOrSaleItem_a;

                string dropItemClass_b = parms.ContainsKey("dropItemClass_b") ? parms["dropItemClass_b"] : "";
                this.dropItemClass_b.Text = dropItemClass_b;

                string ucItemInfo_b = parms.ContainsKey("ucItemInfo_b") ? parms["ucItemInfo_b"] : "";
                #region 品牌 or 类别 or 商品
                switch (dropItemClass_b)
                {
                    case "品牌":
                        this.ucBrand_b.Visible = true;
                        this.ucBrand_b.ctlEnabled = false;
                        this.dv_ucBrand_b.Visible = true;
                        this.dv_ucItemInfo_b.Visible = false;
                        this.ucBrand_b.objNo.Text = ucItemInfo_b;
                        this.ucBrand_b.objName.Text = PubClass.GetBaseName(ucItemInfo_b, EVMETOR.Common.BaseType.Brand);
                        break;
                    case "类别":
                        this.ucItemCls_b.Visible = true;
                        this.ucItemCls_b.ctlEnabled = false;
                        this.dv_ucItemCls_b.Visible = true;
                        this.dv_ucItemInfo_b.Visible = false;
                        this.ucItemCls_b.objNo.Text = ucItemInfo_b;
                        this.ucItemCls_b.objName.Text = PubClass.GetBaseName(ucItemInfo_b, EVMETOR.Common.BaseType.ItemType);
                        break;
                    default:
                        this.ucItemInfo_b.objNo.Text = ucItemInfo_b;
                        this.ucItemInfo_b.objName.Text = PubClass.GetBaseName(ucItemInfo_b, EVMETOR.Common.BaseType.Item);
                        break;
                }
                #endregion

                string dropNotOrSaleItem_b = parms.ContainsKey("dropNotOrSaleItem_b") ? parms["dropNotOrSaleItem_b"] : "";
                this.dropNotOrSaleItem_b.SelectedValue = dropNotOrSaleItem_b;

                string dropItemClass_c = parms.ContainsKey("dropItemClass_c") ? parms["dropItemClass_c"] : "";
                this.dropItemClass_c.Text = dropItemClass_c;

                string ucItemInfo_c = parms.ContainsKey("ucItemInfo_c") ? parms["ucItemInfo_c"] : "";
                #region 品牌 or 类别 or 商品
                switch (dropItemClass_c)
                {
                    case "品牌":
                        this.ucBrand_c.Visible = true;
                        this.ucBrand_c.ctlEnabled = false;
                        this.dv_ucBrand_c.Visible = true;
                        this.dv_ucItemInfo_c.Visible = false;
                        this.ucBrand_c.objNo.Text = ucItemInfo_c;
                        this.ucBrand_c.objName.Text = PubClass.GetBaseName(ucItemInfo_c, EVMETOR.Common.BaseType.Brand);
                        break;
                    case "类别":
                        this.ucItemCls_c.Visible = true;
                        this.ucItemCls_c.ctlEnabled = false;
                        this.dv_ucItemCls_c.Visible = true;
                        this.dv_ucItemInfo_c.Visible = false;
                        this.ucItemCls_c.objNo.Text = ucItemInfo_c;
                        this.ucItemCls_c.objName.Text = PubClass.GetBaseName(ucItemInfo_c, EVMETOR.Common.BaseType.ItemType);
                        break;
                    default:
                        this.ucItemInfo_c.objNo.Text = ucItemInfo_c;
                        this.ucItemInfo_c.objName.Text = PubClass.GetBaseName(ucItemInfo_c, EVMETOR.Common.BaseType.Item);
                        break;
                }
                #endregion

                string dropNotOrSaleItem_c = parms.ContainsKey("dropNotOrSaleItem_c") ? parms["dropNotOrSaleItem_c"] : "";
                this.dropNotOrSaleItem_c.SelectedValue = dropNotOrSaleItem_c;

                string dropItemClass_d = parms.ContainsKey("dropItemClass_d") ? parms["dropItemClass_d"] : "";
                this.dropItemClass_d.Text = dropItemClass_d;

                string ucItemInfo_d = parms.ContainsKey("ucItemInfo_d") ? parms["ucItemInfo_d"] : "";
                #region 品牌 or 类别 or 商品
                switch (dropItemClass_d)
                {
                    case "品牌":
                        this.ucBrand_d.Visible = true;
                        this.ucBrand_d.ctlEnabled = false;
                        this.dv_ucBrand_d.Visible = true;
                        this.dv_ucItemInfo_d.Visible = false;
                        this.ucBrand_d.objNo.Text = ucItemInfo_d;
                        this.ucBrand_d.objName.Text = PubClass.GetBaseName(ucItemInfo_d, EVMETOR.Common.BaseType.Brand);
                        break;
                    case "类别":
                        this.ucItemCls_d.Visible = true;
                        this.ucItemCls_d.ctlEnabled = false;
                        this.dv_ucItemCls_d.Visible = true;
                        this.dv_ucItemInfo_d.Visible = false;
                        this.ucItemCls_d.objNo.Text = ucItemInfo_d;
                        this.ucItemCls_d.objName.Text = PubClass.GetBaseName(ucItemInfo_d, EVMETOR.Common.BaseType.ItemType);
                        break;
                    default:
                        this.ucItemInfo_d.objNo.Text = ucItemInfo_d;
                        this.ucItemInfo_d.objName.Text = PubClass.GetBaseName(ucItemInfo_d, EVMETOR.Common.BaseType.Item);
                        break;
                }
                #endregion

                string ckNotSaleDay = parms.ContainsKey("ckNotSaleDay") ? parms["ckNotSaleDay"] : "";
                this.ckNotSaleDay.Checked = ckNotSaleDay == "1";

                string dropNotSaleDayType = parms.ContainsKey("dropNotSaleDayType") ? parms["dropNotSaleDayType"] : "";
                this.dropNotSaleDayType.SelectedValue = dropNotSaleDayType;

                string txtNumNotSaleDay = parms.ContainsKey("txtNumNotSaleDay") ? parms["txtNumNotSaleDay"] : "";
                this.txtNumNotSaleDay.Text = txtNumNotSaleDay;

                string ucBeginAndEnd_NotSaleDay = parms.ContainsKey("ucBeginAndEnd_NotSaleDay") ? parms["ucBeginAndEnd_NotSaleDay"] : "";
                this.ucBeginAndEnd_NotSaleDay.Text = ucBeginAndEnd_NotSaleDay.Split(('|'))[0];
                this.ucBeginAndEnd_NotSaleDay.Text2 = ucBeginAndEnd_NotSaleDay.Split(('|'))[1];

                string ckFirstSaleDay = parms.ContainsKey("ckFirstSaleDay") ? parms["ckFirstSaleDay"] : "";
                this.ckFirstSaleDay.Checked = ckFirstSaleDay == "1";

                string dropFirstSaleDayType = parms.ContainsKey("dropFirstSaleDayType") ? parms["dropFirstSaleDayType"] : "";
                this.dropFirstSaleDayType.SelectedValue = dropFirstSaleDayType;

                string txtNumFirstSaleDay = parms.ContainsKey("txtNumFirstSaleDay") ? parms["txtNumFirstSaleDay"] : "";
                this.txtNumFirstSaleDay.Text = txtNumFirstSaleDay;

                string ucBeginAndEnd_FirstSaleDay = parms.ContainsKey("ucBeginAndEnd_FirstSaleDay") ? parms["ucBeginAndEnd_FirstSaleDay"] : "";
                this.ucBeginAndEnd_FirstSaleDay.Text = ucBeginAndEnd_FirstSaleDay.Split(('|'))[0];
                this.ucBeginAndEnd_FirstSaleDay.Text2 = ucBeginAndEnd_FirstSaleDay.Split(('|'))[1];

                string ucbranchNo_FirstSaleDay = parms.ContainsKey("ucbranchNo_FirstSaleDay") ? parms["ucbranchNo_FirstSaleDay"] : "";
                this.ucbranchNo_FirstSaleDay.objNo.Text = ucbranchNo_FirstSaleDay;
                this.ucbranchNo_FirstSaleDay.objName.Text = PubClass.GetBaseName(ucbranchNo_FirstSaleDay, EVMETOR.Common.BaseType.Branch);

                string ckLastSaleDay = parms.ContainsKey("ckLastSaleDay") ? parms["ckLastSaleDay"] : "";
                this.ckLastSaleDay.Checked = ckLastSaleDay == "1";

                string dropLastSaleDayType = parms.ContainsKey("dropLastSaleDayType") ? parms["dropLastSaleDayType"] : "";
                this.dropLastSaleDayType.SelectedValue = dropLastSaleDayType;

                string txtNumLastSaleDay = parms.ContainsKey("txtNumLastSaleDay") ? parms["txtNumLastSaleDay"] : "";
                this.txtNumLastSaleDay.Text = txtNumLastSaleDay;

                string ucBeginAndEnd_LastSaleDay = parms.ContainsKey("ucBeginAndEnd_LastSaleDay") ? parms["ucBeginAndEnd_LastSaleDay"] : "";
                this.ucBeginAndEnd_LastSaleDay.Text = ucBeginAndEnd_LastSaleDay.Split(('|'))[0];
                this.ucBeginAndEnd_LastSaleDay.Text2 = ucBeginAndEnd_LastSaleDay.Split(('|'))[1];

                string ucbranchNo_LastSaleDay = parms.ContainsKey("ucbranchNo_LastSaleDay") ? parms["ucbranchNo_LastSaleDay"] : "";
                this.ucbranchNo_LastSaleDay.objNo.Text = ucbranchNo_LastSaleDay;
                this.ucbranchNo_LastSaleDay.objName.Text = PubClass.GetBaseName(ucbranchNo_LastSaleDay, EVMETOR.Common.BaseType.Branch);

                string ckRegisterDay = parms.ContainsKey("ckRegisterDay") ? parms["ckRegisterDay"] : "";
                this.ckRegisterDay.Checked = ckRegisterDay == "1";

                string dropRegisterDayType = parms.ContainsKey("dropRegisterDayType") ? parms["dropRegisterDayType"] : "";
                this.dropRegisterDayType.SelectedValue = dropRegisterDayType;

                string txtNumRegisterDay = parms.ContainsKey("txtNumRegisterDay") ? parms["txtNumRegisterDay"] : "";
                this.txtNumRegisterDay.Text = txtNumRegisterDay;

                string ucBeginAndEnd_RegisterDay = parms.ContainsKey("ucBeginAndEnd_RegisterDay") ? parms["ucBeginAndEnd_RegisterDay"] : "";
                this.ucBeginAndEnd_RegisterDay.Text = ucBeginAndEnd_RegisterDay.Split(('|'))[0];
                this.ucBeginAndEnd_RegisterDay.Text2 = ucBeginAndEnd_RegisterDay.Split(('|'))[1];

                string ckBirthDay = parms.ContainsKey("ckBirthDay") ? parms["ckBirthDay"] : "";
                this.ckBirthDay.Checked = ckBirthDay == "1";

                string dropBirthDayType = parms.ContainsKey("dropBirthDayType") ? parms["dropBirthDayType"] : "";
                this.dropBirthDayType.SelectedValue = dropBirthDayType;

                string txtNumBirthDay = parms.ContainsKey("txtNumBirthDay") ? parms["txtNumBirthDay"] : "";
                this.txtNumBirthDay.Text = txtNumBirthDay;

                string CalendarBirthDay = parms.ContainsKey("ucBeginAndEnd_BirthDay") ? parms["ucBeginAndEnd_BirthDay"] : "";
                this.ucBeginAndEnd_BirthDay.Text = CalendarBirthDay.Split(('|'))[0];
                this.ucBeginAndEnd_BirthDay.Text2 = CalendarBirthDay.Split(('|'))[1];

                string ckBabyBirthDay = parms.ContainsKey("ckBabyBirthDay") ? parms["ckBabyBirthDay"] : "";
                this.ckBabyBirthDay.Checked = ckBabyBirthDay == "1";
                // Running the handler enables the baby birthday controls before their values are
                // set. Because the handler resets the type to "指定月日", the saved type has to be
                // assigned after this call.
                ckBabyBirthDay_CheckedChanged(this.ckBabyBirthDay, null);
                string dropBabyBirthDayType = parms.ContainsKey("dropBabyBirthDayType") ? parms["dropBabyBirthDayType"] : "";
                this.dropBabyBirthDayType.SelectedValue = dropBabyBirthDayType;

                string txtNumBabyBirthDay = parms.ContainsKey("txtNumBabyBirthDay") ? parms["txtNumBabyBirthDay"] : "";
                this.txtNumBabyBirthDay.Text = txtNumBabyBirthDay;

                string CalendarBabyBirthDay = parms.ContainsKey("ucBeginAndEnd_BabyBirthDay") ? parms["ucBeginAndEnd_BabyBirthDay"] : "";
                this.ucBeginAndEnd_BabyBirthDay.Text = CalendarBabyBirthDay.Split(('|'))[0];
                this.ucBeginAndEnd_BabyBirthDay.Text2 = CalendarBabyBirthDay.Split(('|'))[1];

                string dropBabySexType = parms.ContainsKey("dropBabySexType") ? parms["dropBabySexType"] : "";
                this.dropBabySexType.SelectedValue = dropBabySexType;

                // If no value was saved, the default is "指定日期". The handler called next shows the
                // matching panel.
                string strSectionOrDay = parms.ContainsKey("dropSectionOrDay") ? parms["dropSectionOrDay"] : "指定日期";
                this.dropSectionOrDay.SelectedValue = strSectionOrDay;
                dropSectionOrDay_SelectedIndexChanged(dropSectionOrDay, null);
                // SelectedValue throws if the saved section is no longer in the list. The empty
                // catch then keeps the section chosen earlier in InitPlan and lets the restoration
                // continue.
                try
                {
                    string strSecId = parms.ContainsKey("dropSectionBe") ? parms["dropSectionBe"] : "";
                    dropSectionBe.SelectedValue = strSecId;
                    dropSectionBe_SelectedIndexChanged(dropSectionBe, null);
                }
                catch (Exception)
                {

                }

                string dropPregType = parms.ContainsKey("dropPregType") ? parms["dropPregType"] : "0";
                this.dropPregType.SelectedValue = dropPregType;
                // When the pregnancy type is "1", its handler disables the sex dropdown and forces
                // "全部". In that case the saved sex value assigned above is replaced.
                dropPregType_SelectedIndexChanged(this.dropPregType, null);

                string txtTimerType = SIString.TryStr(parms.ContainsKey("txtTimerType") ? parms["txtTimerType"] : "");
                // The timer type is stored in one form and shown in another. GetBabyTimerType
                // converts it with true for display, and GetConditions converts it back with false
                // before saving.
                this.txtTimerType.Text = _planMasterBll.GetBabyTimerType(txtTimerType, true);

                string txtSection_start = SIString.TryStr(parms.ContainsKey("txtSection_start") ? parms["txtSection_start"] : "");
                string txtSection_end = SIString.TryStr(parms.ContainsKey("txtSection_end") ? parms["txtSection_end"] : "");
                this.txtSection_start.Text = txtSection_start;
                this.txtSection_end.Text = txtSection_end;

                string sckBabyThan = parms.ContainsKey("ckBabyGreaterThan") ? parms["ckBabyGreaterThan"] : "";
                this.ckBabyGreaterThan.Checked = sckBabyThan == "1";
                ckBabyGreaterThan_CheckedChanged(ckBabyGreaterThan, null);
                string sBabyThan = parms.ContainsKey("txtBabyGreaterThan") ? parms["txtBabyGreaterThan"] : "1";
                this.txtBabyGreaterThan.Text = sBabyThan;
                // The box defaults to "1" and then passes through its TextChanged handler. That
                // handler turns any non-numeric or non-positive value into 1.
                txtBabyGreaterThan_TextChanged(txtBabyGreaterThan, null);

                string ckIntegralLess = parms.ContainsKey("ckIntegralLess") ? parms["ckIntegralLess"] : "";
                this.ckIntegralLess.Checked = ckIntegralLess == "1";
                string txtIntegralLess = parms.ContainsKey("txtIntegralLess") ? parms["txtIntegralLess"] : "";
                this.txtIntegralLess.Text = txtIntegralLess;

                string ckIntegralGreat = parms.ContainsKey("ckIntegralGreat") ? parms["ckIntegralGreat"] : "";
                this.ckIntegralGreat.Checked = ckIntegralGreat == "1";
                string txtIntegralGreat = parms.ContainsKey("txtIntegralGreat") ? parms["txtIntegralGreat"] : "";
                this.txtIntegralGreat.Text = txtIntegralGreat;

                this.txtVipSumAmtBegin.Text = SIString.TryStr(parms.ContainsKey("txtVipSumAmtBegin") ? parms["txtVipSumAmtBegin"] : "");
                this.txtVipSumAmtEnd.Text = SIString.TryStr(parms.ContainsKey("txtVipSumAmtEnd") ? parms["txtVipSumAmtEnd"] : "");
                this.txtVipSumCntBegin.Text = SIString.TryStr(parms.ContainsKey("txtVipSumCntBegin") ? parms["txtVipSumCntBegin"] : "");
                this.txtVipSumCntEnd.Text = SIString.TryStr(parms.ContainsKey("txtVipSumCntEnd") ? parms["txtVipSumCntEnd"] : "");

                string strRefVipGroup = parms.ContainsKey("ckRefVipGroup") ? parms["ckRefVipGroup"] : "";
                ckRefVipGroup1.Checked = strRefVipGroup == "1";
                string vipGroupNo = parms.ContainsKey("vipGroupNo") ? parms["vipGroupNo"] : "";
                this.vipGoup.objNo.Text = vipGroupNo;
                this.vipGoup.objName.Text = PubClass.GetBaseName(vipGroupNo, EVMETOR.Common.BaseType.VipMarketingGroup);
                // If the saved plan was limited to a member group, every other member filter is
                // disabled and cleared again, the same way the checkbox handler does it.
                if (ckRefVipGroup1.Checked)
                {
                    this.DisableOtherVipQueryConditions();
                }

            }
            #endregion
            #region 赠送商品
            {
                // Restores the gift item search conditions that GetConditionsItem saved together
                // with the member filters.
                string strItemNo = parms.ContainsKey("strItemNo") ? parms["strItemNo"] : "";
                this.ucGiftItemNo.objNo.Text = strItemNo;
                this.ucGiftItemNo.objName.Text = PubClass.GetBaseName(strItemNo, EVMETOR.Common.BaseType.Item);

                string txtItemSubNo = parms.ContainsKey("txtItemSubNo") ? parms["txtItemSubNo"] : "";
                this.txtItemSubNo.Text = txtItemSubNo;

                string strItemClass = parms.ContainsKey("ucGiftItemCls") ? parms["ucGiftItemCls"] : "";
                this.ucGiftItemCls.objNo.Text = strItemClass;
                this.ucGiftItemCls.objName.Text = PubClass.GetBaseName(strItemClass, EVMETOR.Common.BaseType.ItemType);

                string strBrand = parms.ContainsKey("ucGiftBrand") ? parms["ucGiftBrand"] : "";
                this.ucGiftBrand.objNo.Text = strBrand;
                this.ucGiftBrand.objName.Text = PubClass.GetBaseName(strBrand, EVMETOR.Common.BaseType.Brand);
            }
            #endregion
        }
        catch (Exception ex)
        {
            // Only the message is shown. Controls that were already restored keep their values,
            // and the rest keep what the marketing-type handler gave them.
            Alert(ex.Message, Page);
        }
    }

    /// <summary>
    /// Returns every member filter checkbox to unchecked and runs each handler, so the dependent
    /// inputs are cleared, disabled and given their default ranges. The amount and item checkboxes
    /// end up disabled because ckSaleDay's handler only enables them while it is checked. Every
    /// marketing-type handler calls this first, so the sequence is always reset, then enable.
    /// Finally the client is asked to run marketingTypeClickHandler.
    /// </summary>
    protected void MarketCtrlInitAll(object sender, EventArgs e)
    {
        this.ckSaleDay.Enabled = true;
        this.ckSaleDay.Checked = false;
        this.ckSaleDay_CheckedChanged(sender, e);

        this.ckSaleAmtLessOrEqualTo.Enabled = false;
        this.ckSaleAmtLessOrEqualTo.Checked = false;
        this.ckSaleAmtLessOrEqualTo_CheckedChanged(sender, e);

        this.ckSaleAmtGreatOrEqualTo.Enabled = false;
        this.ckSaleAmtGreatOrEqualTo.Checked = false;
        this.ckSaleAmtGreatOrEqualTo_CheckedChanged(sender, e);

        this.ckSaleItem.Enabled = false;
        this.ckSaleItem.Checked = false;
        this.ckSaleItem_CheckedChanged(sender, e);

        this.ckNotSaleDay.Enabled = true;
        this.ckNotSaleDay.Checked = false;
        this.ckNotSaleDay_CheckedChanged(sender, e);

        this.ckFirstSaleDay.Enabled = true;
        this.ckFirstSaleDay.Checked = false;
        this.ckFirstSaleDay_CheckedChanged(sender, e);

        this.ckLastSaleDay.Enabled = true;
        this.ckLastSaleDay.Checked = false;
        this.ckLastSaleDay_CheckedChanged(sender, e);

        this.ckRegisterDay.Enabled = true;
        this.ckRegisterDay.Checked = false;
        this.ckRegisterDay_CheckedChanged(sender, e);

        this.ckBirthDay.Enabled = true;
        this.ckBirthDay.Checked = false;
        this.ckBirthDay_CheckedChanged(sender, e);

        this.ckBabyBirthDay.Enabled = true;
        this.ckBabyBirthDay.Checked = false;
        this.ckBabyBirthDay_CheckedChanged(sender, e);

        this.ckIntegralLess.Enabled = true;
        this.ckIntegralLess.Checked = false;
        this.ckIntegralLess_CheckedChanged(sender, e);

        this.ckIntegralGreat.Enabled = true;
        this.ckIntegralGreat.Checked = false;
        this.ckIntegralGreat_CheckedChanged(sender, e);

        string script = string.Format("marketingTypeClickHandler();");
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "marketingTypeClickHandler", script, true);
    }

    #region 营销方式单选按钮事件

    /// <summary>
    /// New-member type: checks the registration date filter and disables the purchase-based filters
    /// (sale day, amounts, items and no-purchase). If the radio is not checked, only the reset
    /// runs.
    /// </summary>
    protected void market_new_ServerChange(object sender, EventArgs e)
    {
        MarketCtrlInitAll(sender, e);
        if (market_new.Checked)
        {
            this.ckRegisterDay.Enabled = true;
            this.ckRegisterDay.Checked = true;
            this.ckRegisterDay_CheckedChanged(sender, e);

            this.ckSaleDay.Enabled = false;
            this.ckSaleDay.Checked = false;
            this.ckSaleDay_CheckedChanged(sender, e);

            this.ckSaleAmtLessOrEqualTo.Enabled = false;
            this.ckSaleAmtLessOrEqualTo.Checked = false;
            this.ckSaleAmtLessOrEqualTo_CheckedChanged(sender, e);

            this.ckSaleAmtGreatOrEqualTo.Enabled = false;
            this.ckSaleAmtGreatOrEqualTo.Checked = false;
            this.ckSaleAmtGreatOrEqualTo_CheckedChanged(sender, e);

            this.ckSaleItem.Enabled = false;
            this.ckSaleItem.Checked = false;
            this.ckSaleItem_CheckedChanged(sender, e);

            this.ckNotSaleDay.Enabled = false;
            this.ckNotSaleDay.Checked = false;
            this.ckNotSaleDay_CheckedChanged(sender, e);
        }
        upQuery.Update();
    }

    /// <summary>
    /// Lifecycle type: checks the sale day and first-sale day filters. ckSaleDay's handler then
    /// enables the amount and item options but leaves them unchecked.
    /// </summary>
    protected void market_life_ServerChange(object sender, EventArgs e)
    {
        MarketCtrlInitAll(sender, e);
        if (market_life.Checked)
        {
            this.ckSaleDay.Enabled = true;
            this.ckSaleDay.Checked = true;
            this.ckSaleDay_CheckedChanged(sender, e);

            this.ckFirstSaleDay.Enabled = true;
            this.ckFirstSaleDay.Checked = true;
            this.ckFirstSaleDay_CheckedChanged(sender, e);
        }
        upQuery.Update();
    }

    /// <summary>
    /// Birthday type: checks the member birthday filter and disables the purchase-based filters, in
    /// the same way the new-member type does.
    /// </summary>
    protected void market_birthday_ServerChange(object sender, EventArgs e)
    {
        MarketCtrlInitAll(sender, e);
        if (market_birthday.Checked)
        {
            this.ckBirthDay.Enabled = true;
            this.ckBirthDay.Checked = true;
            this.ckBirthDay_CheckedChanged(sender, e);

            this.ckSaleDay.Enabled = false;
            this.ckSaleDay.Checked = false;
            this.ckSaleDay_CheckedChanged(sender, e);

            this.ckSaleAmtLessOrEqualTo.Enabled = false;
            this.ckSaleAmtLessOrEqualTo.Checked = false;
            this.ckSaleAmtLessOrEqualTo_CheckedChanged(sender, e);

            this.ckSaleAmtGreatOrEqualTo.Enabled = false;
            this.ckSaleAmtGreatOrEqualTo.Checked = false;
            this.ckSaleAmtGreatOrEqualTo_CheckedChanged(sender, e);

            this.ckSaleItem.Enabled = false;
            this.ckSaleItem.Checked = false;
            this.ckSaleItem_CheckedChanged(sender, e);

            this.ckNotSaleDay.Enabled = false;
            this.ckNotSaleDay.Checked = false;
            this.ckNotSaleDay_CheckedChanged(sender, e);
        }
        upQuery.Update();
    }

    /// <summary>
    /// Dormant type: checks the no-purchase filter. Its handler unchecks ckSaleDay, which keeps the
    /// purchase and no-purchase filters from being used together.
    /// </summary>
    protected void market_dormant_ServerChange(object sender, EventArgs e)
    {
        MarketCtrlInitAll(sender, e);
        if (market_dormant.Checked)
        {
            this.ckNotSaleDay.Enabled = true;
            this.ckNotSaleDay.Checked = true;
            this.ckNotSaleDay_CheckedChanged(sender, e);
        }
        upQuery.Update();
    }

    /// <summary>
    /// Custom type: only resets the filters, so every filter is left for the user to choose.
    /// </summary>
    protected void market_custom_ServerChange(object sender, EventArgs e)
    {
        MarketCtrlInitAll(sender, e);
        upQuery.Update();
    }

    /// <summary>
    /// Group type: only resets the filters. GetSheetEntity saves hidMkGroups instead of these
    /// controls for this type.
    /// </summary>
    protected void market_group_ServerChange(object sender, EventArgs e)
    {
        MarketCtrlInitAll(sender, e);
        upQuery.Update();
    }
    #endregion

    #region 会员消费
    //  会员消费组件操作
    protected void ckSaleDay_CheckedChanged(object sender, EventArgs e)
    {
        // Checking sale day clears the no-purchase filter, enables the amount and item sub-filters
        // unchecked, and starts in fixed-date mode. Unchecking disables and clears all of these.
        // The call into ckNotSaleDay does not loop: ckNotSaleDay has just been unchecked, so its
        // handler takes the unchecked branch and does not call back here.
        if (this.ckSaleDay.Checked)
        {
            //未消费
            this.ckNotSaleDay.Enabled = true;
            this.ckNotSaleDay.Checked = false;
            this.ckNotSaleDay_CheckedChanged(sender, e);
            //消费日期
            this.ckSaleAmtLessOrEqualTo.Enabled = true;
            this.ckSaleAmtGreatOrEqualTo.Enabled = true;
            this.ckSaleItem.Enabled = true;
            this.ckSaleAmtLessOrEqualTo.Checked = false;
            this.ckSaleAmtGreatOrEqualTo.Checked = false;
            this.ckSaleItem.Checked = false;
            this.ckSaleAmtLessOrEqualTo_CheckedChanged(sender, e);
            this.ckSaleAmtGreatOrEqualTo_CheckedChanged(sender, e);
            this.ckSaleItem_CheckedChanged(sender, e);

            this.dropSaleDayType.Enabled = true;
            this.dropSaleDayType.SelectedValue = "指定日期";
            this.txtNumSaleDay.Enabled = false;
            this.txtNumSaleDay.Text = "";
            this.txtBeginAndEnd.ctlEnabled = true;
            this.txtNumSaleCnt.Enabled = true;
        }
        else
        {
            this.ckSaleAmtLessOrEqualTo.Enabled = false;
            this.ckSaleAmtGreatOrEqualTo.Enabled = false;
            this.ckSaleItem.Enabled = false;
            this.ckSaleAmtLessOrEqualTo.Checked = false;
            this.ckSaleAmtGreatOrEqualTo.Checked = false;
            this.ckSaleItem.Checked = false;
            this.ckSaleAmtLessOrEqualTo_CheckedChanged(sender, e);
            this.ckSaleAmtGreatOrEqualTo_CheckedChanged(sender, e);
            this.ckSaleItem_CheckedChanged(sender, e);

            this.dropSaleDayType.Enabled = false;
            this.dropSaleDayType.SelectedValue = "指定日期";
            this.txtNumSaleDay.Text = "";
            this.txtNumSaleDay.Enabled = false;
            this.txtBeginAndEnd.ctlEnabled = false;
            this.txtNumSaleCnt.Enabled = false;
            this.txtNumSaleCnt.Text = "";

        }
        // This runs in both branches, so even a disabled range holds the default (today minus 30
        // days to today) for GetConditions to store.
        DateTime dt = DateTime.Now;
        this.txtBeginAndEnd.Text = dt.AddDays(-30).ToString("yyyy-MM-dd");
        this.txtBeginAndEnd.Text2 = dt.ToString("yyyy-MM-dd");
    }
    //消费日期下拉列表
    protected void dropSaleDayType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // There are two modes. "指定日期" uses the begin/end range with a 30-day default. Any other
        // value uses a day count that defaults to 30 and clears the range. GetConditions checks
        // that begin is not after end only in the first mode.
        if ("指定日期" == this.dropSaleDayType.SelectedValue)
        {
            this.txtNumSaleDay.Text = "";
            this.txtNumSaleDay.Enabled = false;
            txtBeginAndEnd.ctlEnabled = true;
            DateTime dt = DateTime.Now;
            txtBeginAndEnd.Text = dt.AddDays(-30).ToString("yyyy-MM-dd");
            txtBeginAndEnd.Text2 = dt.ToString("yyyy-MM-dd");
        }
        else
        {
            this.txtNumSaleDay.Text = "30";
            this.txtNumSaleDay.Enabled = true;
            txtBeginAndEnd.ctlEnabled = false;
            txtBeginAndEnd.Text = "";
            txtBeginAndEnd.Text2 = "";
        }
    }
    //消费金额小于或等于
    protected void ckSaleAmtLessOrEqualTo_CheckedChanged(object sender, EventArgs e)
    {
        // Checking the box puts 0 in the threshold. Unchecking clears it, so GetConditions stores
        // an empty string.
        if (this.ckSaleAmtLessOrEqualTo.Checked)
        {
            this.txtSaleAmtLess.Text = "0";
            this.txtSaleAmtLess.Enabled = true;
        }
        else
        {
            this.txtSaleAmtLess.Text = "";
            this.txtSaleAmtLess.Enabled = false;
        }
    }
    //消费金额大于或等于

    protected void ckSaleAmtGreatOrEqualTo_CheckedChanged(object sender, EventArgs e)
    {
        // Works the same way as the at-most amount filter, but for the at-least threshold.
        if (this.ckSaleAmtGreatOrEqualTo.Checked)
        {
            this.txtSaleAmtGreat.Text = "0";
            this.txtSaleAmtGreat.Enabled = true;
        }
        else
        {
            this.txtSaleAmtGreat.Text = "";
            this.txtSaleAmtGreat.Enabled = false;
        }
    }
    //消费时间存在满足条件的消费记录
    protected void ckSaleItem_CheckedChanged(object sender, EventArgs e)
    {
        // When checked, this enables the class, picker and buy choice of each of the five item
        // rows, plus the picker that matches each row's class. When unchecked, it disables them
        // and hides the brand and category pickers. The closing block then reads each class,
        // normalizes it to "类别", "品牌" or "商品", and sets one visible picker per row. That closing
        // block overrides the hiding done in the unchecked branch.
        if (this.ckSaleItem.Checked)
        { //商品、类别、品牌单选
            this.dropItemClass.Enabled = true;
            this.dropNotOrSaleItem.Enabled = true;
            switch (this.dropItemClass.SelectedValue)
            { //单一商品选择
                case "商品":
                    this.ucItemInfo.ctlEnabled = true;
                    break;
                case "类别":
                    this.ucItemCls.ctlEnabled = true;
                    break;
                case "品牌":
                    this.ucBrand.ctlEnabled = true;
                    break;
                default:
                    this.ucItemInfo.ctlEnabled = true;
                    break;
            }

            this.dropItemClass_a.Enabled = true;
            this.ucItemInfo_a.ctlEnabled = true;
            this.dropNotOrSaleItem_a.Enabled = true;
            switch (this.dropItemClass_a.SelectedValue)
            { //单一商品选择 
                case "商品":
                    this.ucItemInfo_a.ctlEnabled = true;
                    break;
                case "类别":
                    this.ucItemCls_a.ctlEnabled = true;
                    break;
                case "品牌":
                    this.ucBrand_a.ctlEnabled = true;
                    break;
                default:
                    this.ucItemInfo_a.ctlEnabled = true;
                    break;
            }

            this.dropItemClass_b.Enabled = true;
            this.ucItemInfo_b.ctlEnabled = true;
            this.dropNotOrSaleItem_b.Enabled = true;
            switch (this.dropItemClass_b.SelectedValue)
            { //单一商品选择  
                case "商品":
                    this.ucItemInfo_b.ctlEnabled = true;
                    break;
                case "类别":
                    this.ucItemCls_b.ctlEnabled = true;
                    break;
                case "品牌":
                    this.ucBrand_b.ctlEnabled = true;
                    break;
                default:
                    this.ucItemInfo_b.ctlEnabled = true;
                    break;
            }

            this.dropItemClass_c.Enabled = true;
            this.ucItemInfo_c.ctlEnabled = true;
            this.dropNotOrSaleItem_c.Enabled = true;
            switch (this.dropItemClass_c.SelectedValue)
            { //单一商品选择  
                case "商品":
                    this.ucItemInfo_c.ctlEnabled = true;
                    break;
                case "类别":
                    this.ucItemCls_c.ctlEnabled = true;
                    break;
                case "品牌":
                    this.ucBrand_c.ctlEnabled = true;
                    break;
                default:
                    this.ucItemInfo_c.ctlEnabled = true;
                    break;
            }

            this.dropItemClass_d.Enabled = true;
            this.ucItemInfo_d.ctlEnabled = true;
            switch (this.dropItemClass_d.SelectedValue)
            { //单一商品选择   
                case "商品":
                    this.ucItemInfo_d.ctlEnabled = true;
                    break;
                case "类别":
                    this.ucItemCls_d.ctlEnabled = true;
                    break;
                case "品牌":
                    this.ucBrand_d.ctlEnabled = true;
                    break;
                default:
                    this.ucItemInfo_d.ctlEnabled = true;
                    break;
            }
        }
        else
        {
            this.dropItemClass.Enabled = false;
            this.ucItemInfo.ctlEnabled = false;
            this.dropNotOrSaleItem.Enabled = false;
            this.dv_ucBrand.Visible = false;
            this.dv_ucItemCls.Visible = false;

            this.dropItemClass_a.Enabled = false;
            this.ucItemInfo_a.ctlEnabled = false;
            this.dv_ucBrand_a.Visible = false;
            this.dv_ucItemCls_a.Visible = false;
            this.dropNotOrSaleItem_a.Enabled = false;

            this.dropItemClass_b.Enabled = false;
            this.ucItemInfo_b.ctlEnabled = false;
            this.dv_ucBrand_b.Visible = false;
            this.dv_ucItemCls_b.Visible = false;
            this.dropNotOrSaleItem_b.Enabled = false;

            this.dropItemClass_c.Enabled = false;
            this.ucItemInfo_c.ctlEnabled = false;
            this.dv_ucBrand_c.Visible = false;
            this.dv_ucItemCls_c.Visible = false;
            this.dropNotOrSaleItem_c.Enabled = false;

            this.dropItemClass_d.Enabled = false;
            this.ucItemInfo_d.ctlEnabled = false;
            this.dv_ucBrand_d.Visible = false;
            this.dv_ucItemCls_d.Visible = false;
        }

        // The visibility is based on the class read before normalizing. Any unrecognized class is
        // treated like "商品", which shows the item picker.
        string Class = this.dropItemClass.SelectedValue;
        this.dropItemClass.SelectedValue = (Class.Equals("类别") || Class.Equals("品牌")) ? Class : "商品";
        this.dv_ucItemInfo.Visible = !(Class.Equals("类别") || Class.Equals("品牌"));
        this.dv_ucBrand.Visible = Class.Equals("品牌");
        this.dv_ucItemCls.Visible = Class.Equals("类别");

        Class = this.dropItemClass_a.SelectedValue;
        this.dropItemClass_a.SelectedValue = (Class.Equals("类别") || Class.Equals("品牌")) ? Class : "商品";
        this.dv_ucItemInfo_a.Visible = !(Class.Equals("类别") || Class.Equals("品牌"));
        this.dv_ucBrand_a.Visible = Class.Equals("品牌");
        this.dv_ucItemCls_a.Visible = Class.Equals("类别");

        Class = this.dropItemClass_b.SelectedValue;
        this.dropItemClass_b.SelectedValue = (Class.Equals("类别") || Class.Equals("品牌")) ? Class : "商品";
        this.dv_ucItemInfo_b.Visible = !(Class.Equals("类别") || Class.Equals("品牌"));
        this.dv_ucBrand_b.Visible = Class.Equals("品牌");
        this.dv_ucItemCls_b.Visible = Class.Equals("类别");

        Class = this.dropItemClass_c.SelectedValue;
        this.dropItemClass_c.SelectedValue = (Class.Equals("类别") || Class.Equals("品牌")) ? Class : "商品";
        this.dv_ucItemInfo_c.Visible = !(Class.Equals("类别") || Class.Equals("品牌"));
        this.dv_ucBrand_c.Visible = Class.Equals("品牌");
        this.dv_ucItemCls_c.Visible = Class.Equals("类别");

        Class = this.dropItemClass_d.SelectedValue;
        this.dropItemClass_d.SelectedValue = (Class.Equals("类别") || Class.Equals("品牌")) ? Class : "商品";
        this.dv_ucItemInfo_d.Visible = !(Class.Equals("类别") || Class.Equals("品牌"));
        this.dv_ucBrand_d.Visible = Class.Equals("品牌");
        this.dv_ucItemCls_d.Visible = Class.Equals("类别");
    }
    protected void dropNotOrSaleItem_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (dropNotOrSaleItem.SelectedValue)
        {
            case "并未购买":
                break;
            case "并且购买":
                break;
        }
    }
    protected void dropNotOrSaleItem_a_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (dropNotOrSaleItem_a.SelectedValue)
        {
            case "并未购买":
                break;
            case "并且购买":
                break;
        }
    }
    protected void dropNotOrSaleItem_b_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (dropNotOrSaleItem_b.SelectedValue)
        {
            case "并未购买":
                break;
            case "并且购买":
                break;
        }
    }
    protected void dropNotOrSaleItem_c_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (dropNotOrSaleItem_c.SelectedValue)
        {
            case "并未购买":
                break;
            case "并且购买":
                break;
        }
    }

    /// <summary>
    /// Shows the picker for the chosen class and clears all three pickers, so a code chosen under
    /// one class is never carried over to another. Only this first row also resets its buy choice
    /// to "并且购买".
    /// </summary>
    protected void dropItemClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (dropItemClass.SelectedValue)
        {
            case "类别":
                dv_ucItemInfo.Visible = false;
                dv_ucItemCls.Visible = true;
                dv_ucBrand.Visible = false;
                break;
            case "品牌":
                dv_ucItemInfo.Visible = false;
                dv_ucItemCls.Visible = false;
                dv_ucBrand.Visible = true;
                break;
            case "商品":
            default:
                dv_ucItemInfo.Visible = true;
                dv_ucItemCls.Visible = false;
                dv_ucBrand.Visible = false;
                break;
        }
        ucItemInfo.objNo.Text = "";
        ucItemInfo.objName.Text = "";
        ucItemInfo.objTextShow.Text = "";

        ucItemCls.objNo.Text = "";
        ucItemCls.objName.Text = "";
        ucItemCls.objTextShow.Text = "";

        ucBrand.objNo.Text = "";
        ucBrand.objName.Text = "";
        ucBrand.objTextShow.Text = "";

        this.dropNotOrSaleItem.SelectedValue = "并且购买";
    }

    /// <summary>
    /// Row _a uses the same switch and clearing as dropItemClass_SelectedIndexChanged, but leaves
    /// the row's buy choice as it was.
    /// </summary>
    protected void dropItemClass_a_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (dropItemClass_a.SelectedValue)
        {
            case "类别":
                dv_ucItemInfo_a.Visible = false;
                dv_ucItemCls_a.Visible = true;
                dv_ucBrand_a.Visible = false;
                break;
            case "品牌":
                dv_ucItemInfo_a.Visible = false;
                dv_ucItemCls_a.Visible = false;
                dv_ucBrand_a.Visible = true;
                break;
            case "商品":
            default:
                dv_ucItemInfo_a.Visible = true;
                dv_ucItemCls_a.Visible = false;
                dv_ucBrand_a.Visible = false;
                break;
        }
        ucItemInfo_a.objNo.Text = "";
        ucItemInfo_a.objName.Text = "";
        ucItemInfo_a.objTextShow.Text = "";

        ucItemCls_a.objNo.Text = "";
        ucItemCls_a.objName.Text = "";
        ucItemCls_a.objTextShow.Text = "";

        ucBrand_a.objNo.Text = "";
        ucBrand_a.objName.Text = "";
        ucBrand_a.objTextShow.Text = "";
    }
    /// <summary>
    /// Row _b: shows the picker for its class and clears the codes in all three pickers.
    /// </summary>
    protected void dropItemClass_b_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (dropItemClass_b.SelectedValue)
        {
            case "类别":
                dv_ucItemInfo_b.Visible = false;
                dv_ucItemCls_b.Visible = true;
                dv_ucBrand_b.Visible = false;
                break;
            case "品牌":
                dv_ucItemInfo_b.Visible = false;
                dv_ucItemCls_b.Visible = false;
                dv_ucBrand_b.Visible = true;
                break;
            case "商品":
            default:
                dv_ucItemInfo_b.Visible = true;
                dv_ucItemCls_b.Visible = false;
                dv_ucBrand_b.Visible = false;
                break;
        }
        ucItemInfo_b.objNo.Text = "";
        ucItemInfo_b.objName.Text = "";
        ucItemInfo_b.objTextShow.Text = "";

        ucItemCls_b.objNo.Text = "";
        ucItemCls_b.objName.Text = "";
        ucItemCls_b.objTextShow.Text = "";

        ucBrand_b.objNo.Text = "";
        ucBrand_b.objName.Text = "";
        ucBrand_b.objTextShow.Text = "";
    }
    /// <summary>
    /// Row _c: shows the picker for its class and clears the codes in all three pickers.
    /// </summary>
    protected void dropItemClass_c_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (dropItemClass_c.SelectedValue)
        {
            case "类别":
                dv_ucItemInfo_c.Visible = false;
                dv_ucItemCls_c.Visible = true;
                dv_ucBrand_c.Visible = false;
                break;
            case "品牌":
                dv_ucItemInfo_c.Visible = false;
                dv_ucItemCls_c.Visible = false;
                dv_ucBrand_c.Visible = true;
                break;
            case "商品":
            default:
                dv_ucItemInfo_c.Visible = true;
                dv_ucItemCls_c.Visible = false;
                dv_ucBrand_c.Visible = false;
                break;
        }
        ucItemInfo_c.objNo.Text = "";
        ucItemInfo_c.objName.Text = "";
        ucItemInfo_c.objTextShow.Text = "";

        ucItemCls_c.objNo.Text = "";
        ucItemCls_c.objName.Text = "";
        ucItemCls_c.objTextShow.Text = "";

        ucBrand_c.objNo.Text = "";
        ucBrand_c.objName.Text = "";
        ucBrand_c.objTextShow.Text = "";
    }
    /// <summary>
    /// Row _d: shows the picker for its class and clears the codes in all three pickers.
    /// </summary>
    protected void dropItemClass_d_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (dropItemClass_d.SelectedValue)
        {
            case "类别":
                dv_ucItemInfo_d.Visible = false;
                dv_ucItemCls_d.Visible = true;
                dv_ucBrand_d.Visible = false;
                break;
            case "品牌":
                dv_ucItemInfo_d.Visible = false;
                dv_ucItemCls_d.Visible = false;
                dv_ucBrand_d.Visible = true;
                break;
            case "商品":
            default:
                dv_ucItemInfo_d.Visible = true;
                dv_ucItemCls_d.Visible = false;
                dv_ucBrand_d.Visible = false;
                break;
        }
        ucItemInfo_d.objNo.Text = "";
        ucItemInfo_d.objName.Text = "";
        ucItemInfo_d.objTextShow.Text = "";

        ucItemCls_d.objNo.Text = "";
        ucItemCls_d.objName.Text = "";
        ucItemCls_d.objTextShow.Text = "";

        ucBrand_d.objNo.Text = "";
        ucBrand_d.objName.Text = "";
        ucBrand_d.objTextShow.Text = "";
    }
    #endregion

    #region 会员消费
    // 会员消费组件操作
    protected void ckNotSaleDay_CheckedChanged(object sender, EventArgs e)
    {
        // Mirror of ckSaleDay. Checking unchecks ckSaleDay, which disables that filter's
        // sub-options, and enables a fixed date range. In both branches the range is reset to the
        // last 30 days.
        if (this.ckNotSaleDay.Checked)
        {
            this.ckSaleDay.Enabled = true;
            this.ckSaleDay.Checked = false;
            this.ckSaleDay_CheckedChanged(sender, e);
            this.dropNotSaleDayType.Enabled = true;
            this.dropNotSaleDayType.SelectedValue = "指定日期";
            this.txtNumNotSaleDay.Enabled = false;
            this.txtNumNotSaleDay.Text = "";
            this.ucBeginAndEnd_NotSaleDay.ctlEnabled = true;
        }
        else
        {
            this.dropNotSaleDayType.Enabled = false;
            this.dropNotSaleDayType.SelectedValue = "指定日期";
            this.txtNumNotSaleDay.Text = "";
            this.txtNumNotSaleDay.Enabled = false;
            this.ucBeginAndEnd_NotSaleDay.ctlEnabled = false;
        }
        DateTime dt = DateTime.Now;
        ucBeginAndEnd_NotSaleDay.Text = dt.AddDays(-30).ToString("yyyy-MM-dd");
        ucBeginAndEnd_NotSaleDay.Text2 = dt.ToString("yyyy-MM-dd");
    }
    //未消费日期下拉选择
    protected void dropNotSaleDayType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The same two modes as the sale day dropdown: a fixed range with a 30-day default, or a
        // day count that defaults to 30.
        if ("指定日期" == this.dropNotSaleDayType.SelectedValue)
        {
            this.txtNumNotSaleDay.Text = "";
            this.txtNumNotSaleDay.Enabled = false;
            this.ucBeginAndEnd_NotSaleDay.ctlEnabled = true;
            DateTime dt = DateTime.Now;
            ucBeginAndEnd_NotSaleDay.Text = dt.AddDays(-30).ToString("yyyy-MM-dd");
            ucBeginAndEnd_NotSaleDay.Text2 = dt.ToString("yyyy-MM-dd");
        }
        else
        {
            this.txtNumNotSaleDay.Text = "30";
            this.txtNumNotSaleDay.Enabled = true;
            this.ucBeginAndEnd_NotSaleDay.ctlEnabled = false;
            ucBeginAndEnd_NotSaleDay.Text = "";
            ucBeginAndEnd_NotSaleDay.Text2 = "";
        }
    }
    /// <summary>
    /// 首次消费
    /// </summary>
    protected void ckFirstSaleDay_CheckedChanged(object sender, EventArgs e)
    {
        // First-sale filter: also switches the branch picker on and off. GetConditions stores this
        // branch as ucbranchNo_FirstSaleDay whether or not the box is checked.
        if (this.ckFirstSaleDay.Checked)
        {
            this.dropFirstSaleDayType.Enabled = true;
            this.dropFirstSaleDayType.SelectedValue = "指定日期";
            this.txtNumFirstSaleDay.Enabled = false;
            this.txtNumFirstSaleDay.Text = "";
            this.ucBeginAndEnd_FirstSaleDay.ctlEnabled = true;
            this.ucbranchNo_FirstSaleDay.ctlEnabled = true;
        }
        else
        {
            this.dropFirstSaleDayType.Enabled = false;
            this.dropFirstSaleDayType.SelectedValue = "指定日期";
            this.txtNumFirstSaleDay.Text = "";
            this.txtNumFirstSaleDay.Enabled = false;
            this.ucBeginAndEnd_FirstSaleDay.ctlEnabled = false;
            this.ucbranchNo_FirstSaleDay.ctlEnabled = false;
        }
        DateTime dt = DateTime.Now;
        ucBeginAndEnd_FirstSaleDay.Text = dt.AddDays(-30).ToString("yyyy-MM-dd");
        ucBeginAndEnd_FirstSaleDay.Text2 = dt.ToString("yyyy-MM-dd");
    }
    //首次消费下拉选择
    protected void dropFirstSaleDayType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Fixed range or day count, handled the same way as the sale day dropdown.
        if ("指定日期" == dropFirstSaleDayType.SelectedValue)
        {
            this.txtNumFirstSaleDay.Text = "";
            this.txtNumFirstSaleDay.Enabled = false;
            this.ucBeginAndEnd_FirstSaleDay.ctlEnabled = true;
            DateTime dt = DateTime.Now;
            ucBeginAndEnd_FirstSaleDay.Text = dt.AddDays(-30).ToString("yyyy-MM-dd");
            ucBeginAndEnd_FirstSaleDay.Text2 = dt.ToString("yyyy-MM-dd");
        }
        else
        {
            this.txtNumFirstSaleDay.Text = "30";
            this.txtNumFirstSaleDay.Enabled = true;
            this.ucBeginAndEnd_FirstSaleDay.ctlEnabled = false;
            ucBeginAndEnd_FirstSaleDay.Text = "";
            ucBeginAndEnd_FirstSaleDay.Text2 = "";
        }
    }
    /// <summary>
    /// 末次消费
    /// </summary>
    protected void ckLastSaleDay_CheckedChanged(object sender, EventArgs e)
    {
        // Last-sale filter: works like the first-sale filter, with its own branch picker.
        if (this.ckLastSaleDay.Checked)
        {
            this.dropLastSaleDayType.Enabled = true;
            this.dropLastSaleDayType.SelectedValue = "指定日期";
            this.txtNumLastSaleDay.Enabled = false;
            this.txtNumLastSaleDay.Text = "";
            this.ucBeginAndEnd_LastSaleDay.ctlEnabled = true;
            this.ucbranchNo_LastSaleDay.ctlEnabled = true;
        }
        else
        {
            this.dropLastSaleDayType.Enabled = false;
            this.dropLastSaleDayType.SelectedValue = "指定日期";
            this.txtNumLastSaleDay.Text = "";
            this.txtNumLastSaleDay.Enabled = false;
            this.ucBeginAndEnd_LastSaleDay.ctlEnabled = false;
            this.ucbranchNo_LastSaleDay.ctlEnabled = false;
        }
        DateTime dt = DateTime.Now;
        ucBeginAndEnd_LastSaleDay.Text = dt.AddDays(-30).ToString("yyyy-MM-dd");
        ucBeginAndEnd_LastSaleDay.Text2 = dt.ToString("yyyy-MM-dd");
    }
    //末次消费下拉选择
    protected void dropLastSaleDayType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Fixed range or day count, with 30 as the default in either mode.
        if ("指定日期" == this.dropLastSaleDayType.SelectedValue)
        {
            this.txtNumLastSaleDay.Text = "";
            this.txtNumLastSaleDay.Enabled = false;
            this.ucBeginAndEnd_LastSaleDay.ctlEnabled = true;
            DateTime dt = DateTime.Now;
            ucBeginAndEnd_LastSaleDay.Text = dt.AddDays(-30).ToString("yyyy-MM-dd");
            ucBeginAndEnd_LastSaleDay.Text2 = dt.ToString("yyyy-MM-dd");
        }
        else
        {
            this.txtNumLastSaleDay.Text = "30";
            this.txtNumLastSaleDay.Enabled = true;
            this.ucBeginAndEnd_LastSaleDay.ctlEnabled = false;
            ucBeginAndEnd_LastSaleDay.Text = "";
            ucBeginAndEnd_LastSaleDay.Text2 = "";
        }
    }

    //会员注册时间触发事件
    protected void ckRegisterDay_CheckedChanged(object sender, EventArgs e)
    {
        // Registration date filter. The new-member marketing type checks it automatically.
        if (this.ckRegisterDay.Checked)
        {
            this.dropRegisterDayType.Enabled = true;
            this.dropRegisterDayType.SelectedValue = "指定日期";
            this.txtNumRegisterDay.Enabled = false;
            this.txtNumRegisterDay.Text = "";
            this.ucBeginAndEnd_RegisterDay.ctlEnabled = true;
        }
        else
        {
            this.dropRegisterDayType.Enabled = false;
            this.dropRegisterDayType.SelectedValue = "指定日期";
            this.txtNumRegisterDay.Text = "";
            this.txtNumRegisterDay.Enabled = false;
            this.ucBeginAndEnd_RegisterDay.ctlEnabled = false;
        }
        DateTime dt = DateTime.Now;
        ucBeginAndEnd_RegisterDay.Text = dt.AddDays(-30).ToString("yyyy-MM-dd");
        ucBeginAndEnd_RegisterDay.Text2 = dt.ToString("yyyy-MM-dd");
    }
    //是否最近天数内
    protected void dropRegisterDayType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Fixed range or day count, handled the same way as the other date filters.
        if ("指定日期" == this.dropRegisterDayType.SelectedValue)
        {
            this.txtNumRegisterDay.Text = "";
            this.txtNumRegisterDay.Enabled = false;
            this.ucBeginAndEnd_RegisterDay.ctlEnabled = true;
            DateTime dt = DateTime.Now;
            ucBeginAndEnd_RegisterDay.Text = dt.AddDays(-30).ToString("yyyy-MM-dd");
            ucBeginAndEnd_RegisterDay.Text2 = dt.ToString("yyyy-MM-dd");
        }
        else
        {
            this.txtNumRegisterDay.Text = "30";
            this.txtNumRegisterDay.Enabled = true;
            this.ucBeginAndEnd_RegisterDay.ctlEnabled = false;
            ucBeginAndEnd_RegisterDay.Text = "";
            ucBeginAndEnd_RegisterDay.Text2 = "";
        }
    }
    //会员生日日期
    protected void ckBirthDay_CheckedChanged(object sender, EventArgs e)
    {
        // Birthday ranges start in month-day form, today to today plus 30 days, written as
        // "MM-dd". Near the end of the year the end month-day can be earlier than the start. The
        // client date format function receives "%M-%D" when the box is checked and an empty string
        // when it is not.
        string func = "";
        if (this.ckBirthDay.Checked)
        {
            this.dropBirthDayType.Enabled = true;
            this.dropBirthDayType.SelectedValue = "指定月日";
            this.txtNumBirthDay.Enabled = false;
            this.txtNumBirthDay.Text = "";
            this.ucBeginAndEnd_BirthDay.ctlEnabled = true;
            func = "%M-%D";
        }
        else
        {
            this.dropBirthDayType.Enabled = false;
            this.dropBirthDayType.SelectedValue = "指定月日";
            this.txtNumBirthDay.Text = "";
            this.txtNumBirthDay.Enabled = false;
            this.ucBeginAndEnd_BirthDay.ctlEnabled = false;
            func = "%M-%D";
        }
        DateTime dt = DateTime.Now;
        ucBeginAndEnd_BirthDay.Text = dt.ToString("MM-dd");
        ucBeginAndEnd_BirthDay.Text2 = dt.AddDays(30).ToString("MM-dd");
        func = ckBirthDay.Checked ? func : "";
        string script = string.Format("func_ckBirthDayFormat('{0}');", func);
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "func_ckBirthDayFormat", script, true);
    }
    //会员生日日期类型下拉选择
    protected void dropBirthDayType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // There are three modes. "指定天数" uses a day count of 30. "指定月日" uses a month-day range. Any
        // other value uses a full-date range. The day-count mode and the full-date mode both send
        // "%Y-%M-%D" to the client.
        string func = "";
        func = this.dropBirthDayType.SelectedValue;
        if ("指定天数" == this.dropBirthDayType.SelectedValue)
        {
            this.txtNumBirthDay.Text = "30";
            this.txtNumBirthDay.Enabled = true;
            this.ucBeginAndEnd_BirthDay.ctlEnabled = false;
            ucBeginAndEnd_BirthDay.Text = "";
            ucBeginAndEnd_BirthDay.Text2 = "";
            func = "%Y-%M-%D";
        }
        else
        {
            this.txtNumBirthDay.Text = "";
            this.txtNumBirthDay.Enabled = false;
            this.ucBeginAndEnd_BirthDay.ctlEnabled = true;
            DateTime dt = DateTime.Now;
            if ("指定月日" == func)
            {
                ucBeginAndEnd_BirthDay.Text = dt.ToString("MM-dd");
                ucBeginAndEnd_BirthDay.Text2 = dt.AddDays(30).ToString("MM-dd");
                func = "%M-%D";
            }
            else
            {
                ucBeginAndEnd_BirthDay.Text = dt.ToString("yyyy-MM-dd");
                ucBeginAndEnd_BirthDay.Text2 = dt.AddDays(30).ToString("yyyy-MM-dd");
                func = "%Y-%M-%D";
            }
        }
        string script = string.Format("func_ckBirthDayFormat('{0}');", func);
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "func_ckBirthDayFormat", script, true);
    }



    //会员宝宝生日日期
    protected void ckBabyBirthDay_CheckedChanged(object sender, EventArgs e)
    {
        // Also switches the sex, section-or-date, section list and section bound controls on and
        // off, since together these make up the baby filter. The date range always resets to
        // month-day form.
        string func = "";
        if (this.ckBabyBirthDay.Checked)
        {
            this.dropBabyBirthDayType.Enabled = true;
            this.dropBabyBirthDayType.SelectedValue = "指定月日";
            this.txtNumBabyBirthDay.Enabled = false;
            this.txtNumBabyBirthDay.Text = "";
            this.ucBeginAndEnd_BabyBirthDay.ctlEnabled = true;
            this.dropBabySexType.Enabled = true;
            func = "%M-%D";
            dropSectionOrDay.Enabled = true;
            dropSectionBe.Enabled = true;
            txtSection_start.Enabled = true;
            txtSection_end.Enabled = true;
        }
        else
        {
            this.dropBabyBirthDayType.Enabled = false;
            this.dropBabyBirthDayType.SelectedValue = "指定月日";
            this.txtNumBabyBirthDay.Text = "";
            this.txtNumBabyBirthDay.Enabled = false;
            this.ucBeginAndEnd_BabyBirthDay.ctlEnabled = false;
            this.dropBabySexType.Enabled = false;
            func = "%M-%D";

            this.dropSectionOrDay.Enabled = false;
            this.dropSectionBe.Enabled = false;
            this.txtSection_start.Enabled = false;
            this.txtSection_end.Enabled = false;
        }
        DateTime dt = DateTime.Now;
        ucBeginAndEnd_BabyBirthDay.Text = dt.ToString("MM-dd");
        ucBeginAndEnd_BabyBirthDay.Text2 = dt.AddDays(30).ToString("MM-dd");
        func = ckBabyBirthDay.Checked ? func : "";
        string script = string.Format("func_ckBabyBirthDayFormat('{0}');", func);
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "func_ckBabyBirthDayFormat", script, true);
    }

    //排除N岁以上宝宝
    protected void ckBabyGreaterThan_CheckedChanged(object sender, EventArgs e)
    {
        // Only switches the age box on or off. The box keeps its value, which its TextChanged
        // handler has already made at least 1.
        if (this.ckBabyGreaterThan.Checked)
        {
            this.txtBabyGreaterThan.Enabled = true;
        }
        else
        {
            this.txtBabyGreaterThan.Enabled = false;
        }
    }
    /// <summary>
    /// Forces a whole number of at least 1. Text that is not a number becomes 1 without a message;
    /// zero or a negative number becomes 1 with a message. Example: "abc" gives 1, "-2" gives 1
    /// with an alert, and "3" stays 3. The sender must be the text box itself, as it is when
    /// GetFindCondToControls calls this.
    /// </summary>
    protected void txtBabyGreaterThan_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = sender as TextBox;
        int iVal = 0;
        string strVal = txt.Text.Trim();
        if (!int.TryParse(strVal, out iVal))
        {
            iVal = 1;
        }
        if (iVal <= 0)
        {
            iVal = 1;
            Alert("排除N岁以上宝宝，仅能输入大于等于1的正整数！", this.Page);
        }
        this.txtBabyGreaterThan.Text = iVal.ToString();
    }
    //会员宝宝生日日期类型下拉选择
    protected void dropBabyBirthDayType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Same three modes as the member birthday dropdown, but this one drives the baby range and
        // its client format.
        string func = "";
        func = this.dropBabyBirthDayType.SelectedValue;
        if ("指定天数" == this.dropBabyBirthDayType.SelectedValue)
        {
            this.txtNumBabyBirthDay.Text = "30";
            this.txtNumBabyBirthDay.Enabled = true;
            this.ucBeginAndEnd_BabyBirthDay.ctlEnabled = false;
            ucBeginAndEnd_BabyBirthDay.Text = "";
            ucBeginAndEnd_BabyBirthDay.Text2 = "";
            func = "%Y-%M-%D";
        }
        else
        {
            this.txtNumBabyBirthDay.Text = "";
            this.txtNumBabyBirthDay.Enabled = false;
            this.ucBeginAndEnd_BabyBirthDay.ctlEnabled = true;
            DateTime dt = DateTime.Now;
            if ("指定月日" == func)
            {
                ucBeginAndEnd_BabyBirthDay.Text = dt.ToString("MM-dd");
                ucBeginAndEnd_BabyBirthDay.Text2 = dt.AddDays(30).ToString("MM-dd");
                func = "%M-%D";
            }
            else
            {
                ucBeginAndEnd_BabyBirthDay.Text = dt.ToString("yyyy-MM-dd");
                ucBeginAndEnd_BabyBirthDay.Text2 = dt.AddDays(30).ToString("yyyy-MM-dd");
                func = "%Y-%M-%D";
            }
        }
        string script = string.Format("func_ckBabyBirthDayFormat('{0}');", func);
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "func_ckBabyBirthDayFormat", script, true);
    }

    /// <summary>
    /// 累计消费次数
    /// </summary>
    protected void txtVipSumCntBegin_TextChanged(object sender, EventArgs e)
    {
        // Normalizes the box to a non-negative decimal with two places. Text that does not parse,
        // including an empty box, becomes 0.00 with a message and the box gets focus. A negative
        // number becomes 0.00. Example: "5" gives "5.00". GetConditions treats 0 as no bound.
        TextBox txt = sender as TextBox;
        decimal dVal = 0;
        string strVal = txt.Text.Trim();
        if (!decimal.TryParse(strVal, out dVal))
        {
            dVal = 0;
            Alert("累计消费次数起始条件，请输入正确的数值！", upQuery.Page);
            txtVipSumCntBegin.Focus();
        }
        if (dVal < 0)
        {
            dVal = 0;
            Alert("累计消费次数起始条件，仅能输入大于等于1的数值！", this.Page);
        }
        this.txtVipSumCntBegin.Text = dVal.ToString("f2");
        upQuery.Update();
    }
    /// <summary>
    /// End bound for the purchase count. It is normalized in the same way as the start bound: two
    /// decimal places, never below 0.
    /// </summary>
    protected void txtVipSumCntEnd_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = sender as TextBox;
        decimal iVal = 0;
        string strVal = txt.Text.Trim();
        if (!decimal.TryParse(strVal, out iVal))
        {
            iVal = 0;
            Alert("累计消费次数结束条件，请输入正确的数值！", this.Page);
            txtVipSumCntEnd.Focus();
        }
        if (iVal < 0)
        {
            iVal = 0;
            Alert("累计消费次数结束条件，仅能输入大于等于1的数值！", this.Page);
        }
        this.txtVipSumCntEnd.Text = iVal.ToString("f2");
        upQuery.Update();
    }
    /// <summary>
    /// Start bound for the total purchase amount. Text that does not parse or a negative number
    /// becomes 0.00; any other value keeps two decimal places.
    /// </summary>
    protected void txtVipSumAmtBegin_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = sender as TextBox;
        decimal dVal = 0;
        string strVal = txt.Text.Trim();
        if (!decimal.TryParse(strVal, out dVal))
        {
            dVal = 0;
            Alert("累计消费金额起始条件，请输入正确的数值！", this.Page);
            txtVipSumAmtBegin.Focus();
        }
        if (dVal < 0)
        {
            dVal = 0;
            Alert("累计消费金额起始条件，仅能输入大于等于1的数值！", this.Page);
        }
        this.txtVipSumAmtBegin.Text = dVal.ToString("f2");
        upQuery.Update();
    }
    /// <summary>
    /// End bound for the total purchase amount, normalized in the same way as the start bound.
    /// </summary>
    protected void txtVipSumAmtEnd_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = sender as TextBox;
        decimal iVal = 0.00M;
        string strVal = txt.Text.Trim();
        if (!decimal.TryParse(strVal, out iVal))
        {
            iVal = 0;
            Alert("累计消费金额起始条件，请输入正确的数值！", this.Page);
            txtVipSumAmtEnd.Focus();
        }
        if (iVal < 0)
        {
            iVal = 0.00M;
            Alert("累计消费金额起始条件，仅能输入大于等于1的数值！", this.Page);
        }
        this.txtVipSumAmtEnd.Text = iVal.ToString("f2");
        upQuery.Update();
    }

    /// <summary>
    /// 会员积分<=１积分
    /// </summary>
    protected void ckIntegralLess_CheckedChanged(object sender, EventArgs e)
    {
        // Checking the box sets the points threshold to 0. Unchecking clears it.
        if (this.ckIntegralLess.Checked)
        {
            this.txtIntegralLess.Text = "0";
            this.txtIntegralLess.Enabled = true;
        }
        else
        {
            this.txtIntegralLess.Text = "";
            this.txtIntegralLess.Enabled = false;
        }
    }
    /// <summary>
    /// 会员积分>=１积分
    /// </summary>

    protected void ckIntegralGreat_CheckedChanged(object sender, EventArgs e)
    {
        // Works the same way as the at-most points filter, but for the at-least threshold.
        if (this.ckIntegralGreat.Checked)
        {
            this.txtIntegralGreat.Text = "0";
            this.txtIntegralGreat.Enabled = true;
        }
        else
        {
            this.txtIntegralGreat.Text = "";
            this.txtIntegralGreat.Enabled = false;
        }
    }

    #endregion

    #region 指定会员分群

    /// <summary>
    /// The group reference cannot be combined with other filters. Checking it clears and disables
    /// every other member filter. Unchecking it re-enables them and replays the current marketing
    /// type's handler to restore that type's defaults.
    /// </summary>
    protected void ckRefVipGroup1_CheckedChanged(object sender, EventArgs e)
    {
        if (ckRefVipGroup1.Checked)
        {
            this.DisableOtherVipQueryConditions();
        }
        else
        {
            this.EnableOtherVipQueryConditions();
        }
    }
    /// <summary>
    /// Leaves only the group picker editable. Each checkbox is unchecked and disabled before its
    /// handler runs. The handlers are passed null for sender and arguments, and none of them reads
    /// those. Card id, salesman and phone are cleared. Card type, tag, status and branch are
    /// disabled but keep their values.
    /// </summary>
    private void DisableOtherVipQueryConditions()
    {
        this.vipGoup.ctlEnabled = true;
        this.txtCardType.ctlEnabled = false;
        this.txtCardTag.ctlEnabled = false;
        this.txtCardStatus.Enabled = false;
        this.txtBranchNo.ctlEnabled = false;
        this.txtCardId.objNo.Text = "";
        this.txtCardId.ctlEnabled = false;
        this.txtSaleMan.objNo.Text = "";
        this.txtSaleMan.ctlEnabled = false;
        this.txtVipTel.Text = "";
        this.txtVipTel.Enabled = false;
        upSearch.Update();

        this.ckSaleDay.Checked = false;
        this.ckSaleDay.Enabled = false;
        this.ckSaleDay_CheckedChanged(null, null);
        this.ckSaleAmtLessOrEqualTo.Checked = false;
        this.ckSaleAmtLessOrEqualTo.Enabled = false;
        this.ckSaleAmtLessOrEqualTo_CheckedChanged(null, null);
        this.ckSaleAmtGreatOrEqualTo.Checked = false;
        this.ckSaleAmtGreatOrEqualTo.Enabled = false;
        this.ckSaleAmtGreatOrEqualTo_CheckedChanged(null, null);
        this.ckSaleItem.Checked = false;
        this.ckSaleItem.Enabled = false;
        this.ckSaleItem_CheckedChanged(null, null);
        this.ckNotSaleDay.Checked = false;
        this.ckNotSaleDay.Enabled = false;
        this.ckNotSaleDay_CheckedChanged(null, null);
        this.ckFirstSaleDay.Checked = false;
        this.ckFirstSaleDay.Enabled = false;
        this.ckFirstSaleDay_CheckedChanged(null, null);
        this.ckLastSaleDay.Checked = false;
        this.ckLastSaleDay.Enabled = false;
        this.ckLastSaleDay_CheckedChanged(null, null);
        this.ckRegisterDay.Checked = false;
        this.ckRegisterDay.Enabled = false;
        this.ckRegisterDay_CheckedChanged(null, null);
        this.ckBirthDay.Checked = false;
        this.ckBirthDay.Enabled = false;
        this.ckBirthDay_CheckedChanged(null, null);
        this.ckIntegralLess.Checked = false;
        this.ckIntegralLess.Enabled = false;
        this.ckIntegralLess_CheckedChanged(null, null);
        this.ckIntegralGreat.Checked = false;
        this.ckIntegralGreat.Enabled = false;
        this.ckIntegralGreat_CheckedChanged(null, null);
        this.ckBabyBirthDay.Checked = false;
        this.ckBabyBirthDay.Enabled = false;
        this.ckBabyBirthDay_CheckedChanged(null, null);
        this.ckBabyGreaterThan.Checked = false;
        this.ckBabyGreaterThan.Enabled = false;
        this.ckBabyGreaterThan_CheckedChanged(null, null);

        txtVipSumAmtBegin.Text = "";
        txtVipSumAmtBegin.Enabled = false;
        txtVipSumAmtEnd.Text = "";
        txtVipSumAmtEnd.Enabled = false;
        this.txtVipSumAmtEnd.Text = "";
        this.txtVipSumAmtEnd.Enabled = false;
        this.txtVipSumCntBegin.Text = "";
        this.txtVipSumCntBegin.Enabled = false;
        this.txtVipSumCntEnd.Text = "";
        this.txtVipSumCntEnd.Enabled = false;
    }
    /// <summary>
    /// Reverses the group restriction. It clears and disables the group picker, re-enables the
    /// basic filters and the total boxes, and then replays whichever of the new, lifecycle,
    /// birthday, dormant or custom handlers is checked. That handler re-enables the filter
    /// checkboxes through MarketCtrlInitAll.
    /// </summary>
    private void EnableOtherVipQueryConditions()
    {
        this.txtCardType.ctlEnabled = true;
        this.txtCardTag.ctlEnabled = true;
        this.txtCardStatus.Enabled = true;
        this.txtBranchNo.ctlEnabled = true;
        this.txtCardId.objNo.Text = "";
        this.txtCardId.ctlEnabled = true;
        this.txtSaleMan.objNo.Text = "";
        this.txtSaleMan.ctlEnabled = true;
        this.txtVipTel.Text = "";
        this.txtVipTel.Enabled = true;
        upSearch.Update();

        this.vipGoup.objNo.Text = "";
        this.vipGoup.ctlEnabled = false;
        upQuery.Update();


        this.txtVipSumAmtBegin.Text = "";
        this.txtVipSumAmtBegin.Enabled = true;
        this.txtVipSumAmtEnd.Text = "";
        this.txtVipSumAmtEnd.Enabled = true;
        this.txtVipSumAmtEnd.Text = "";
        this.txtVipSumAmtEnd.Enabled = true;
        this.txtVipSumCntBegin.Text = "";
        this.txtVipSumCntBegin.Enabled = true;
        this.txtVipSumCntEnd.Text = "";
        this.txtVipSumCntEnd.Enabled = true;

        if (market_new.Checked)
        {
            market_new_ServerChange(null, null);
        }
        if (market_life.Checked)
        {
            market_life_ServerChange(null, null);
        }
        if (market_birthday.Checked)
        {
            market_birthday_ServerChange(null, null);
        }
        if (market_dormant.Checked)
        {
            market_dormant_ServerChange(null, null);
        }
        if (market_custom.Checked)
        {
            market_custom_ServerChange(null, null);
        }
    }

    #endregion


    #region sheet method
    /// <summary>
    /// 获取查询条件(会员消费条件)
    /// </summary>
    /// <returns></returns>
    protected Dictionary<string, string> GetConditions(bool isvase)
    {
        // Collects every member filter into one flat map of strings. The map includes the login
        // context, the basic filters, each checkbox as "1" or "0", date ranges as "begin|end", and
        // the code of each item row. GetSheetEntity stores the same keys in find_cond and
        // GetFindCondToControls reads them back, so a key renamed here must be renamed there too.
        // A reversed range throws an Exception whose message the callers show through Alert.
        Dictionary<string, string> parms = new Dictionary<string, string>();//查询条件 
        string cardType = txtCardType.objNo.Text.Trim();
        string cardID = txtCardId.objNo.Text.Trim();

        string loginBranchNo = GVar.LoginBranchNo;
        bool isAreaLogin = GVar.IsAreaOper;
        string vipManageByArea = this.VipManageByArea;
        string IsVipOnly = GVar.IsVipOnly;
        string strCurrentBranchTradeType = GVar.TradeType;
        parms.Add("loginBranchNo", loginBranchNo);
        parms.Add("isAreaLogin", isAreaLogin.ToString());
        parms.Add("vipManageByArea", vipManageByArea);
        parms.Add("isVipOnly", IsVipOnly);
        parms.Add("currentBranchTradeType", strCurrentBranchTradeType);

        #region 会员查询条件中的值
        // An import leaves its quoted card list in ViewState. While isImport is true, that list is
        // sent as cardID in place of the card id box. btnVipQuery_Click sets isImport back to
        // false.
        if (ViewState["isImport"] != null && ViewState["importCardId"] != null)
        {
            isImport = (bool)ViewState["isImport"];
            importCardId = ViewState["importCardId"].ToString();
        }

        parms.Add("cardType", cardType);
        if (isImport)
        {
            parms.Add("cardID", importCardId);
        }
        else
        {
            parms.Add("cardID", cardID);
        }

        string strCardStatus = this.txtCardStatus.Text.Trim();

        //会员标识
        string strCardTag = this.txtCardTag.objNo.Text.Trim();

        string strBranchNo = this.txtBranchNo.objNo.Text.Trim();

        string strSaleMan = this.txtSaleMan.objNo.Text.Trim();

        string strVipTel = this.txtVipTel.Text.Trim();

        parms.Add("card_status", strCardStatus);
        parms.Add("card_tag", strCardTag);
        parms.Add("branch_no", strBranchNo);
        parms.Add("sale_man", strSaleMan);
        parms.Add("vip_tel", strVipTel);
        #endregion


        //会员消费条件
        parms.Add("ckSaleDay", ckSaleDay.Checked ? "1" : "0");
        parms.Add("dropSaleDayType", dropSaleDayType.SelectedValue);
        parms.Add("txtNumSaleDay", txtNumSaleDay.Text);
        parms.Add("txtBeginAndEnd", $"{txtBeginAndEnd.Text}|{txtBeginAndEnd.Text2}");

        // Only the fixed-date mode is checked here. Text that is not a date makes DateTime.Parse
        // throw, and that exception also reaches the caller's Alert.
        if (ckSaleDay.Checked && dropSaleDayType.SelectedValue == "指定日期")
        {
            DateTime sbeginDate = DateTime.Parse(txtBeginAndEnd.Text);
            DateTime sendDate = DateTime.Parse(txtBeginAndEnd.Text2);
            if (sbeginDate > sendDate)
            {
                throw new Exception("消费日期开始时间不能大于结束时间！");
            }
        }

        parms.Add("txtNumSaleCnt", txtNumSaleCnt.Text);
        parms.Add("ckSaleAmtLessOrEqualTo", ckSaleAmtLessOrEqualTo.Checked ? "1" : "0");
        parms.Add("txtSaleAmtLess", txtSaleAmtLess.Text);
        parms.Add("ckSaleAmtGreatOrEqualTo", ckSaleAmtGreatOrEqualTo.Checked ? "1" : "0");
        parms.Add("txtSaleAmtGreat", txtSaleAmtGreat.Text);
        parms.Add("ckSaleItem", ckSaleItem.Checked ? "1" : "0");
        parms.Add("dropItemClass", dropItemClass.SelectedValue);
        // Each row reports the code from the picker that matches its class. An unknown class reads
        // the item picker, the same as "商品".
        Func<string> fnGetItemNo = () =>
        {
            string _ucItemInfo = string.Empty;
            switch (dropItemClass.SelectedValue)
            {
                case "商品":
                    _ucItemInfo = ucItemInfo.objNo.Text.Trim();
                    break;
                case "类别":
                    _ucItemInfo = ucItemCls.objNo.Text.Trim();
                    break;
                case "品牌":
                    _ucItemInfo = ucBrand.objNo.Text.Trim();
                    break;
                default:
                    _ucItemInfo = ucItemInfo.objNo.Text.Trim();
                    break;
            }
            return _ucItemInfo;
        };
        // item
        parms.Add("ucItemInfo", fnGetItemNo());
        parms.Add("dropNotOrSaleItem", dropNotOrSaleItem.SelectedValue);

        parms.Add("dropItemClass_a", dropItemClass_a.SelectedValue);
        Func<string> fnGetItemNo_a = () =>
        {
            string _ucItemInfo_a = string.Empty;
            switch (dropItemClass_a.SelectedValue)
            {
                case "商品":
                    _ucItemInfo_a = ucItemInfo_a.objNo.Text.Trim();
                    break;
                case "类别":
                    _ucItemInfo_a = ucItemCls_a.objNo.Text.Trim();
                    break;
                case "品牌":
                    _ucItemInfo_a = ucBrand_a.objNo.Text.Trim();
                    break;
                default:
                    _ucItemInfo_a = ucItemInfo_a.objNo.Text.Trim();
                    break;
            }
            return _ucItemInfo_a;
        };
        parms.Add("ucItemInfo_a", fnGetItemNo_a());
        parms.Add("dropNotOrSaleItem_a", dropNotOrSaleItem_a.SelectedValue);

        parms.Add("dropItemClass_b", dropItemClass_b.SelectedValue);
        Func<string> fnGetItemNo_b = () =>
        {
            string _ucItemInfo_b = string.Empty;
            switch (dropItemClass_b.SelectedValue)
            {
                case "商品":
                    _ucItemInfo_b = ucItemInfo_b.objNo.Text.Trim();
                    break;
                case "类别":
                    _ucItemInfo_b = ucItemCls_b.objNo.Text.Trim();
                    break;
                case "品牌":
                    _ucItemInfo_b = ucBrand_b.objNo.Text.Trim();
                    break;
                default:
                    _ucItemInfo_b = ucItemInfo_b.objNo.Text.Trim();
                    break;
            }
            return _ucItemInfo_b;
        };
        parms.Add("ucItemInfo_b", fnGetItemNo_b());
        parms.Add("dropNotOrSaleItem_b", dropNotOrSaleItem_b.SelectedValue);

        parms.Add("dropItemClass_c", dropItemClass_c.SelectedValue);
        Func<string> fnGetItemNo_c = () =>
        {
            string _ucItemInfo_c = string.Empty;
            switch (dropItemClass_c.SelectedValue)
            {
                case "商品":
                    _ucItemInfo_c = ucItemInfo_c.objNo.Text.Trim();
                    break;
                case "类别":
                    _ucItemInfo_c = ucItemCls_c.objNo.Text.Trim();
                    break;
                case "品牌":
                    _ucItemInfo_c = ucBrand_c.objNo.Text.Trim();
                    break;
                default:
                    _ucItemInfo_c = ucItemInfo_c.objNo.Text.Trim();
                    break;
            }
            return _ucItemInfo_c;
        };
        parms.Add("ucItemInfo_c", fnGetItemNo_c());
        parms.Add("dropNotOrSaleItem_c", dropNotOrSaleItem_c.SelectedValue);

        parms.Add("dropItemClass_d", dropItemClass_d.SelectedValue);
        Func<string> fnGetItemNo_d = () =>
        {
            string _ucItemInfo_d = string.Empty;
            switch (dropItemClass_d.SelectedValue)
            {
                case "商品":
                    _ucItemInfo_d = ucItemInfo_d.objNo.Text.Trim();
                    break;
                case "类别":
                    _ucItemInfo_d = ucItemCls_d.objNo.Text.Trim();
                    break;
                case "品牌":
                    _ucItemInfo_d = ucBrand_d.objNo.Text.Trim();
                    break;
                default:
                    _ucItemInfo_d = ucItemInfo_d.objNo.Text.Trim();
                    break;
            }
            return _ucItemInfo_d;
        };
        parms.Add("ucItemInfo_d", fnGetItemNo_d());

        parms.Add("ckNotSaleDay", ckNotSaleDay.Checked ? "1" : "0");
        parms.Add("dropNotSaleDayType", dropNotSaleDayType.SelectedValue);
        parms.Add("txtNumNotSaleDay", txtNumNotSaleDay.Text);
        parms.Add("ucBeginAndEnd_NotSaleDay", $"{ucBeginAndEnd_NotSaleDay.Text}|{ucBeginAndEnd_NotSaleDay.Text2}");

        // The no-purchase range gets the same begin-not-after-end check, and only in fixed-date
        // mode.
        if (ckNotSaleDay.Checked && dropNotSaleDayType.SelectedValue == "指定日期")
        {
            DateTime beginDate = DateTime.Parse(ucBeginAndEnd_NotSaleDay.Text);
            DateTime endDate = DateTime.Parse(ucBeginAndEnd_NotSaleDay.Text2);
            if (beginDate > endDate)
            {
                throw new Exception("未消费日期开始时间不能大于结束时间！");
            }
        }
        //首次消费
        parms.Add("ckFirstSaleDay", ckFirstSaleDay.Checked ? "1" : "0");
        parms.Add("dropFirstSaleDayType", dropFirstSaleDayType.SelectedValue);
        parms.Add("txtNumFirstSaleDay", txtNumFirstSaleDay.Text);
        parms.Add("ucBeginAndEnd_FirstSaleDay", $"{ucBeginAndEnd_FirstSaleDay.Text}|{ucBeginAndEnd_FirstSaleDay.Text2}");
        parms.Add("ucbranchNo_FirstSaleDay", ucbranchNo_FirstSaleDay.objNo.Text.Trim());

        // The first-sale range is checked in fixed-date mode; its branch code is stored above
        // whether or not the filter is used.
        if (ckFirstSaleDay.Checked && dropFirstSaleDayType.SelectedValue == "指定日期")
        {
            DateTime sbeginDate = DateTime.Parse(ucBeginAndEnd_FirstSaleDay.Text);
            DateTime sendDate = DateTime.Parse(ucBeginAndEnd_FirstSaleDay.Text2);
            if (sbeginDate > sendDate)
            {
                throw new Exception("首次消费日期开始时间不能大于结束时间！");
            }
        }

        //最后消费
        parms.Add("ckLastSaleDay", ckLastSaleDay.Checked ? "1" : "0");
        parms.Add("dropLastSaleDayType", dropLastSaleDayType.SelectedValue);
        parms.Add("txtNumLastSaleDay", txtNumLastSaleDay.Text);
        parms.Add("ucBeginAndEnd_LastSaleDay", $"{ucBeginAndEnd_LastSaleDay.Text}|{ucBeginAndEnd_LastSaleDay.Text2}");
        parms.Add("ucbranchNo_LastSaleDay", ucbranchNo_LastSaleDay.objNo.Text.Trim());

        // The last-sale range is checked in fixed-date mode only, the same way as the first-sale
        // range.
        if (ckLastSaleDay.Checked && dropLastSaleDayType.SelectedValue == "指定日期")
        {
            DateTime sbeginDate = DateTime.Parse(ucBeginAndEnd_LastSaleDay.Text);
            DateTime sendDate = DateTime.Parse(ucBeginAndEnd_LastSaleDay.Text2);
            if (sbeginDate > sendDate)
            {
                throw new Exception("最后消费日期开始时间不能大于结束时间！");
            }
        }

        //会员注册时间
        parms.Add("ckRegisterDay", ckRegisterDay.Checked ? "1" : "0");
        parms.Add("dropRegisterDayType", dropRegisterDayType.SelectedValue);
        parms.Add("txtNumRegisterDay", txtNumRegisterDay.Text);
        parms.Add("ucBeginAndEnd_RegisterDay", $"{ucBeginAndEnd_RegisterDay.Text}|{ucBeginAndEnd_RegisterDay.Text2}");

        // The registration range is checked only when the filter is checked and in fixed-date
        // mode.
        if (ckRegisterDay.Checked && dropRegisterDayType.SelectedValue == "指定日期")
        {
            DateTime rbeginDate = DateTime.Parse(ucBeginAndEnd_RegisterDay.Text);
            DateTime rendDate = DateTime.Parse(ucBeginAndEnd_RegisterDay.Text2);
            if (rbeginDate > rendDate)
            {
                throw new Exception("注册时间日期开始时间不能大于结束时间！");
            }
        }

        //会员生日
        parms.Add("ckBirthDay", ckBirthDay.Checked ? "1" : "0");
        parms.Add("dropBirthDayType", dropBirthDayType.SelectedValue);
        parms.Add("txtNumBirthDay", txtNumBirthDay.Text);
        parms.Add("ucBeginAndEnd_BirthDay", $"{ucBeginAndEnd_BirthDay.Text}|{ucBeginAndEnd_BirthDay.Text2}");
        // Only the full-date mode "指定年月日" is checked for order. Month-day ranges can run past the
        // end of the year, so they pass without a check.
        if (ckBirthDay.Checked)
        {
            if (this.dropBirthDayType.SelectedValue == "指定年月日")
            {
                DateTime bbeginDate = DateTime.Parse(ucBeginAndEnd_BirthDay.Text);
                DateTime bendDate = DateTime.Parse(ucBeginAndEnd_BirthDay.Text2);
                if (bbeginDate > bendDate)
                {
                    throw new Exception("会员生日日期开始时间不能大于结束时间！");
                }
            }

        }

        //宝宝生日
        parms.Add("ckBabyBirthDay", ckBabyBirthDay.Checked ? "1" : "0");
        parms.Add("dropSectionOrDay", dropSectionOrDay.SelectedValue);
        parms.Add("dropBabyBirthDayType", dropBabyBirthDayType.SelectedValue);
        parms.Add("txtNumBabyBirthDay", txtNumBabyBirthDay.Text);
        parms.Add("ucBeginAndEnd_BabyBirthDay", $"{ucBeginAndEnd_BabyBirthDay.Text}|{ucBeginAndEnd_BabyBirthDay.Text2}");

        parms.Add("dropBabySexType", dropBabySexType.SelectedValue);

        // Baby birthdays are checked only in date mode with full dates. In section mode the
        // section bounds are used instead of the date range.
        if (ckBabyBirthDay.Checked && dropSectionOrDay.SelectedValue == "指定日期")
        {
            if (this.dropBabyBirthDayType.SelectedValue == "指定年月日")
            {
                DateTime bbeginDate = DateTime.Parse(ucBeginAndEnd_BabyBirthDay.Text);
                DateTime bendDate = DateTime.Parse(ucBeginAndEnd_BabyBirthDay.Text2);
                if (bbeginDate > bendDate)
                {
                    throw new Exception("宝宝生日日期开始时间不能大于结束时间！");
                }
            }
        }

        //宝宝胎龄
        parms.Add("dropSectionBe", dropSectionBe.SelectedValue);
        parms.Add("dropPregType", dropPregType.SelectedValue);
        // Converts the displayed timer type back to its stored form, the reverse of the conversion
        // done for display.
        string sType = txtTimerType.Text;
        sType = _planMasterBll.GetBabyTimerType(sType, false);
        parms.Add("txtTimerType", sType);
        parms.Add("txtSection_start", txtSection_start.Text);
        parms.Add("txtSection_end", txtSection_end.Text);
        parms.Add("ckBabyGreaterThan", ckBabyGreaterThan.Checked ? "1" : "0");
        parms.Add("txtBabyGreaterThan", txtBabyGreaterThan.Text.Trim());
        //会员积分 
        parms.Add("ckIntegralLess", ckIntegralLess.Checked ? "1" : "0");
        parms.Add("txtIntegralLess", txtIntegralLess.Text);
        parms.Add("ckIntegralGreat", ckIntegralGreat.Checked ? "1" : "0");
        parms.Add("txtIntegralGreat", txtIntegralGreat.Text);
        //会员分群
        parms.Add("ckRefVipGroup", ckRefVipGroup1.Checked ? "1" : "0");
        parms.Add("vipGroupNo", vipGoup.objNo.Text);
        // Totals are compared only when both bounds are above 0, so a bound of 0 leaves that side
        // open. Example: begin 500 and end 200 throws; begin 500 and end 0.00 passes.
        if (SIString.TryDec(txtVipSumAmtBegin.Text) > 0 && SIString.TryDec(txtVipSumAmtEnd.Text) > 0 && SIString.TryDec(txtVipSumAmtEnd.Text) < SIString.TryDec(txtVipSumAmtBegin.Text))
        {
            txtVipSumAmtEnd.Focus();
            throw new Exception("累计消费金额，起始条件不应该大于结束条件！");
        }
        if (SIString.TryDec(txtVipSumCntBegin.Text) > 0 && SIString.TryDec(txtVipSumCntEnd.Text) > 0 && SIString.TryDec(txtVipSumCntEnd.Text) < SIString.TryDec(txtVipSumCntBegin.Text))
        {
            txtVipSumCntEnd.Focus();
            throw new Exception("累计消费次数，起始条件不应该大于结束条件！");
        }

        parms.Add("txtVipSumAmtBegin", txtVipSumAmtBegin.Text);
        parms.Add("txtVipSumAmtEnd", txtVipSumAmtEnd.Text);
        parms.Add("txtVipSumCntBegin", txtVipSumCntBegin.Text);
        parms.Add("txtVipSumCntEnd", txtVipSumCntEnd.Text);
        return parms;
    }

    /// <summary>
    /// Switches between the section panel (dv_baby_sect_b, for "指定区间") and the date panel using the
    /// CSS display property. Both panels stay in the page, so both still post their values.
    /// </summary>
    protected void dropSectionOrDay_SelectedIndexChanged(object sender, EventArgs e)
    {
        DropDownList ddl = sender as DropDownList;
        if (ddl.SelectedValue == "指定区间")
        {
            dv_baby_sect_b.Style["display"] = "block";
            dv_baby_sect_a.Style["display"] = "none";
        }
        else
        {
            dv_baby_sect_a.Style["display"] = "block";
            dv_baby_sect_b.Style["display"] = "none";
        }
    }

    /// <summary>
    /// Value "1" locks the sex choice to "全部". Any other value unlocks it without changing the
    /// selection.
    /// </summary>
    protected void dropPregType_SelectedIndexChanged(object sender, EventArgs e)
    {
        DropDownList ddl = sender as DropDownList;
        if (ddl.SelectedValue == "1")
        {
            this.dropBabySexType.Enabled = false;
            this.dropBabySexType.SelectedValue = "全部";
        }
        else
        {
            this.dropBabySexType.Enabled = true;
        }

    }

    /// <summary>
    /// Loads the selected section's start, end, timer type and pregnancy type. An id with no
    /// matching row leaves the boxes unchanged. The pregnancy type handler runs last, so the sex
    /// dropdown follows the section's type.
    /// </summary>
    protected void dropSectionBe_SelectedIndexChanged(object sender, EventArgs e)
    {
        DropDownList ddl = sender as DropDownList;
        string strSecId = ddl.SelectedValue;
        DataTable dtSec = _planMasterBll.GetBabySectionById(strSecId);
        if (dtSec != null && dtSec.Rows.Count > 0)
        {
            DataRow drSec = dtSec.Rows[0];
            string s_start = string.Empty;
            string s_end = string.Empty;
            string stime_type = string.Empty;
            string spreg_type = string.Empty;
            s_start = SIString.TryStr(drSec["section_start"]);
            s_end = SIString.TryStr(drSec["section_end"]);
            stime_type = SIString.TryStr(drSec["time_type"]);
            spreg_type = SIString.TryStr(drSec["preg_type"], "0");

            this.txtSection_start.Text = s_start;
            this.txtSection_end.Text = s_end;
            this.txtTimerType.Text = _planMasterBll.GetBabyTimerType(stime_type, true);
            this.dropPregType.SelectedValue = spreg_type;
            dropPregType_SelectedIndexChanged(dropPregType, null);
        }
    }
    #endregion

    #region Page Event
    #region 建议实现方式不需要修改

    /// <summary>
    /// 后退按钮
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Moves the client-side tab index back one step; the expression "1 - 2" adds -1. Example:
        // index 2 becomes 1, and index 0 becomes -1, which is raised to 0. Text that does not
        // parse is treated as 0.
        string strIndex = tabsIndex.Value;//当前tab的下标
        int selectIndex = 0;
        if (!int.TryParse(strIndex, out selectIndex))
        {
            selectIndex = 0;
        }
        selectIndex += 1 - 2; //往前一页
        if (selectIndex < 0)
        {
            selectIndex = 0;
        }
        string script = string.Format("func_TabsSelect({0});", selectIndex);
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "func_TabsSelect", script, true);
    }

    /// <summary>
    /// Moves the client-side tab index forward one step, up to 3 at most. Example: index 3 stays 3,
    /// and text that does not parse moves to 1.
    /// </summary>
    protected void btnForward_Click(object sender, EventArgs e)
    {
        string strIndex = tabsIndex.Value;//当前tab的下标
        int selectIndex = 0;
        if (!int.TryParse(strIndex, out selectIndex))
        {
            selectIndex = 0;
        }
        selectIndex++;//往后一页
        if (selectIndex > 3)
        {
            selectIndex = 3;
        }
        string script = string.Format("func_TabsSelect({0});", selectIndex);
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "func_TabsSelect", script, true);
    }



    /// <summary>
    /// 保存按扭
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Saving requires the marketing module licence check, which also passes in demo mode.
        // GetSheetEntity builds and validates the plan. A new plan is given an "MK" sheet number,
        // which is copied onto every member, item, certificate and stored-count row before Insert;
        // an existing plan goes through Update. Any exception becomes an alert, and a successful
        // save reloads the page with operType=3 and the plan number.
        if (!isAccessible())
        {
            showUnAccessibleMsg();
            return;
        }
        try
        {
            t_vip_mk_plan_master master = new t_vip_mk_plan_master();
            #region valid
            master = GetSheetEntity();
            #endregion

            if (IsNew) //insert
            {
                // The child rows were built while master.plan_no was still empty, so the new
                // number has to be copied onto them before Insert.
                master.plan_no = PubClass.GetSheetNo("MK");

                if (master.vips != null)
                {
                    master.vips.ForEach(v => { v.plan_no = master.plan_no; });
                }
                if (master.items != null)
                {
                    master.items.ForEach(v => { v.plan_no = master.plan_no; });
                }
                if (master.certs != null)
                {
                    master.certs.ForEach(v => { v.plan_no = master.plan_no; });
                }
                if (master.storeds != null)
                {
                    master.storeds.ForEach(v => { v.plan_no = master.plan_no; });
                }

                _planMasterBll.Insert(master);

            }
            else//update
            {
                _planMasterBll.Update(master);
            }

            //save success
            Alert("保存成功！", GetUrl(master.plan_no), this.Page);
        }
        catch (Exception ex)
        {
            Alert(ex.Message, this.Page);
        }
    }

    /// <summary>
    /// 获取单据实体
    /// </summary>
    /// <returns></returns>
    protected t_vip_mk_plan_master GetSheetEntity()
    {
        // Builds the plan to save from the page and throws an Exception carrying a user message at
        // the first rule that fails. The condition maps are built first, so an invalid range stops
        // the save before anything else. After that come the name, type, members, gift settings,
        // items, certificates, stored-count entries and find_cond. Editing starts from a clone of
        // MasterModel, so fields the page does not show are kept. A new plan starts blank except
        // for the login branch.
        t_vip_mk_plan_master master = new t_vip_mk_plan_master();
        try
        {
            #region  1.基本信息

            Dictionary<string, string> parms = new Dictionary<string, string>();
            Dictionary<string, string> planFind = new Dictionary<string, string>();
            try
            {
                parms = GetConditions(true);//条件
                planFind = GetConditionsItem();//商品条件

            }
            catch (Exception ex)
            {
                throw ex;
            }
            if (!IsNew) //不是新增
            {
                // Working on a clone means MasterModel in ViewState stays unchanged if a later
                // check throws.
                master = (this.MasterModel.Clone()) as t_vip_mk_plan_master;
            }
            else
            {
                master.branch_flag = GVar.LoginBranchNo;
            }

            #region master
            master.plan_name = this.plan_name.Text.Trim();
            // The name is required. Whitespace alone counts as empty because the name is trimmed
            // first.
            if (master.plan_name == string.Empty)
            {
                throw new Exception("方案名称不能为空！");
            }
            master.plan_memo = plan_memo.Text.Trim();
            master.oper_date = DateTime.Now;
            master.oper_man = GVar.OperId;

            //营销类型
            Func<string> fnMarketingType = () =>
            {
                // Radio buttons map to type codes in the same way InitPlan reads them: lifecycle
                // "2", birthday "3", dormant "4", group "5", custom "9", and anything else "1".
                if (this.market_life.Checked)
                {
                    return "2";
                }
                else if (this.market_birthday.Checked)
                {
                    return "3";
                }
                else if (this.market_dormant.Checked)
                {
                    return "4";
                }
                else if (this.market_group.Checked)
                {
                    return "5";
                }
                else if (this.market_custom.Checked)
                {
                    return "9";
                }
                else
                {
                    return "1";
                }
            };
            master.Plan_type = fnMarketingType();
            #endregion

            #region send vips
            master.vips = new List<t_vip_mk_plan_vip>();//会员


            List<t_vip_mk_plan_vip> lstVipPlans = new List<t_vip_mk_plan_vip>();
            //会员列表 
            string strVips = string.Empty;
            lstVipPlans = new List<t_vip_mk_plan_vip>();
            //全选查找
            if (pageCheckAllVip.Value.ToLower() == true.ToString().ToLower())
            {
                // With "select all", the member list is queried again from the current conditions,
                // but only after a query has been run. Members added one at a time are then
                // appended unless their card id is already present. Without "select all", the
                // comma-separated list in pageSelectVip, which client script maintains, is used as
                // it is.
                if (ISQUERYVIP)
                {
                    Dictionary<string, string> valueVip = new Dictionary<string, string>();
                    valueVip = GetConditions(false);
                    valueVip.Add("sale_flag", GVar.Sale_flag.ToString());
                    valueVip.Add("sale_id", GVar.Sale_id);
                    valueVip.Add("oper_id", GVar.OperId);
                    lstVipPlans = _planMasterBll.GetGiftVipInfo(valueVip);
                    if (lstVipPlans != null)
                    {
                        lstVipPlans.ForEach(v => { v.plan_no = master.plan_no; });
                    }
                    GetConditions(true);
                }
                foreach (var item in InsertVipSingles)
                {
                    // Duplicates are detected by card_id alone.
                    if (!lstVipPlans.Any(x => x.card_id == item.card_id))
                    {
                        lstVipPlans.Add(new t_vip_mk_plan_vip()
                        {
                            plan_no = master.plan_no,
                            card_id = item.card_id
                        });
                    }
                }
            }
            else
            {
                strVips = pageSelectVip.Value.Trim();
                if (strVips != string.Empty)
                {
                    List<string> lst = new List<string>();
                    lst.AddRange(strVips.Split(','));
                    if (lst.Count() > 0)
                    {
                        lst.ForEach(delegate (string id)
                        {
                            lstVipPlans.Add(new t_vip_mk_plan_vip()
                            {
                                plan_no = master.plan_no,
                                card_id = id
                            });
                        });
                    }
                }
            }

            master.vips = lstVipPlans;
            // A group plan may be saved without members until it is approved ("1"). Every other
            // type needs at least one member.
            if ("5".Equals(master.Plan_type))
            {
                if (!string.IsNullOrEmpty(master.approve_flag) && "1".Equals(master.approve_flag) && (master.vips == null || master.vips.Count <= 0))
                {
                    throw new Exception("单据选择的会员不能为空！");
                }
            }
            else
            {
                if (master.vips == null || master.vips.Count <= 0)
                {
                    throw new Exception("单据选择的会员不能为空！");
                }
            }
            #endregion

            #region base info
            //礼赠内容
            Func<string> fnSendType = () =>
            {
                return getSendTpye();
            };
            // Takes the flag string from the current radio buttons, so the checks below see what
            // the user has chosen.
            master.send_type = fnSendType();
            //商品和礼券的有效日期
            DateTime Send_begin_date, Send_end_date;
            // Validity dates that do not parse become 1900-01-01, the same placeholder InitPlan
            // shows for missing dates.
            if (!DateTime.TryParse(this.txtGiftValidDayBegin.Text, out Send_begin_date))
            {
                Send_begin_date = new DateTime(1900, 01, 01);
            }
            if (!DateTime.TryParse(this.txtGiftValidDayEnd.Text, out Send_end_date))
            {
                Send_end_date = new DateTime(1900, 01, 01);
            }
            master.Send_begin_date = Send_begin_date;
            master.Send_end_date = Send_end_date;

            master.certs = new List<t_vip_mk_plan_cert>();
            master.Cert_code = "";

            //先把方案信息中所有的礼券信息赋值给单据，防止在刷新方案的时候把礼券的信息都丢了
            //在客户选择礼券并保存后，此时要判断session是否有值，有值则以session为准
            master.certs = MasterModel.certs;
            //存储session,c#中的Session如果没有关闭浏览器之前不会消失
            if (Session["MasterModel_Cert_Flag"] != null && Convert.ToBoolean(Session["MasterModel_Cert_Flag"]))
            {
                //把信息都赋值给媒介
                t_vip_mk_plan_master certMaster = Session["MasterModel_VipMarkPlanCertInfo"] as t_vip_mk_plan_master;
                //把媒介的礼券信息再给到master当中
                master.certs = certMaster.certs;
            }

            // The amount and the count fall back to 0 when their boxes do not parse. send_num is
            // read from the same box InitPlan fills for item gifts.
            master.send_amt = SIString.TryDec(this.txtGiftAmt.Text.Trim(), 0);
            master.send_num = SIString.TryInt(this.txtNumGiftValidDay.Text.Trim(), 0);
            master.send_content = SIString.TryStr(this.txtSendContent.Text);
            #endregion

            #region send goods

            #region item
            //赠送商品
            master.items = new List<t_vip_mk_plan_item>();

            List<t_vip_mk_plan_item> lstPlanItems = new List<t_vip_mk_plan_item>();
            string itemawardnos = string.Empty;
            string invalidItemStr = "";
            itemawardnos = pageSelectItem.Value.Trim();
            lstPlanItems = new List<t_vip_mk_plan_item>();
            // Items are read only when the item gift is checked. Each "item_no|count" entry with a
            // count below 1 is added to an error list, and entries without a count part are
            // skipped. Example: "1001|2,1002|0,1003" keeps 1001 with 2, reports 1002 and drops
            // 1003.
            if (rdo_gift_item.Checked)
            {
                if (itemawardnos != string.Empty)
                {
                    List<string> lst = new List<string>();
                    lst.AddRange(itemawardnos.Split(','));
                    lst.ForEach(delegate (string item)
                    {
                        string[] items = item.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                        if (items.Length > 1)
                        {
                            if (SIString.TryInt(items[1], 1) < 1)
                            {
                                invalidItemStr += items[0] + ",";
                            }
                            else
                            {
                                lstPlanItems.Add(new t_vip_mk_plan_item()
                                {
                                    item_no = items[0],
                                    plan_no = master.plan_no,
                                    send_num = SIString.TryInt(items[1], 1)//数量默认为1
                                });
                            }
                        }
                    });
                }
            }
            if (!string.IsNullOrEmpty(invalidItemStr))
            {
                throw new Exception("赠送商品中：" + invalidItemStr + "数量不能小于或等于0！");
            }
            master.items = lstPlanItems;
            // With the item flag set, at least one item and a validity window whose start is not
            // after its end are required.
            if ("1".Equals(master.send_type.Substring(0, 1)))
            {
                if (master.items == null || master.items.Count <= 0)
                {
                    throw new Exception("赠送商品时，单据选择的赠品不能为空！");
                }
                if (master.Send_begin_date > master.Send_end_date)
                {
                    throw new Exception("赠品有效日期的开始日期不能大于结束日期！");
                }
            }
            #endregion
            #region cert
            // Certificate gifts need at least one certificate, and each must have send_num above
            // 0. The rows get the plan number here only if the plan already has one; a new plan's
            // number is assigned in btnSave_Click.
            if ("1".Equals(master.send_type.Substring(1, 1)))
            {
                if (master.certs == null || master.certs.Count <= 0)
                {
                    throw new Exception("赠送礼券时，必须选择礼券类型！");
                }
                master.certs.ForEach(v =>
                {
                    if (master.plan_no != string.Empty)
                    {
                        v.plan_no = master.plan_no;
                    }
                    if (v.send_num <= 0)
                    {
                        throw new Exception("赠送礼券时，送券数量不能为0！");
                    }
                });
            }
            #endregion
            #region amt
            // Amount gifts reject an amount of zero or less. A null amount passes this check.
            if ("1".Equals(master.send_type.Substring(2, 1)))
            {
                if (master.send_amt <= 0 && master.send_amt != null)
                {
                    throw new Exception("赠送金额不能为0！");
                }
            }
            #endregion
            #region content
            // Text content is required, and its length as measured by SIString.GetByteLength may
            // not exceed 500. txtSendContent_TextChanged shows the user the same measure.
            if ("1".Equals(master.send_type.Substring(3, 1)))
            {
                if (string.IsNullOrWhiteSpace(master.send_content))
                {
                    throw new Exception("营销文本不能为空！");
                }
                if (SIString.GetByteLength(master.send_content) > 500)
                {
                    throw new Exception("营销文本长度不能大于500！");
                }
            }
            #endregion
            #region stored
            #region 计次、礼券不见的另外保存
            // Stored-count entries come from MasterModel, or from the Session model when the
            // Session flag is true. Every entry must name a server_no. When the stored-count flag
            // is off, storeds keeps whatever the clone carried, which is null for a new plan.
            if ("1".Equals(master.send_type.Substring(4, 1)))
            {
                master.storeds = MasterModel.storeds;
                if (Session["MasterModel_Stored_Flag"] != null && Convert.ToBoolean(Session["MasterModel_Stored_Flag"]))
                {
                    t_vip_mk_plan_master storedsMaster = Session["MasterModel_VipMarkPlanStoredInfo"] as t_vip_mk_plan_master;
                    master.storeds = storedsMaster.storeds;
                }
                #endregion
                if (master.storeds == null || master.storeds.Count <= 0)
                {
                    throw new Exception("赠送计次项目时，必须选择计次方案！");
                }
                master.storeds.ForEach(v =>
                {
                    if (string.IsNullOrEmpty(v.server_no))
                    {
                        throw new Exception("赠送计次项目时，必须选择计次方案！");
                    }
                    if (master.plan_no != string.Empty)
                    {
                        v.plan_no = master.plan_no;
                    }
                });
            }
            #endregion
            #endregion

            #region 营销查询条件 查询条件

            #region 会员分群不需要获取查询条件

            // Group plans save the group id list from hidMkGroups with leading and trailing commas
            // removed; for example ",12,15," becomes "12,15". Other types save both condition maps
            // merged into one JSON object. JObject.Add throws on a repeated key, and the two maps
            // use different key names.
            if ("5".Equals(master.Plan_type))
            {
                master.find_cond = hidMkGroups.Value;
                if (!string.IsNullOrEmpty(master.find_cond) && master.find_cond.IndexOf(",") > -1)
                {
                    master.find_cond = master.find_cond.Trim(',');
                }
            }
            else
            {
                JObject jro = new JObject();
                foreach (string ikey in parms.Keys)
                {
                    jro.Add(ikey, parms[ikey]);
                }
                foreach (string ikey in planFind.Keys)
                {
                    jro.Add(ikey, planFind[ikey]);
                }
                master.find_cond = JsonConvert.SerializeObject(jro);
            }

            #endregion
            #endregion

            // Final check: because getSendTpye always returns five characters, "00000" means no
            // gift option is checked.
            if (string.IsNullOrEmpty(master.send_type) || "00000".Equals(master.send_type.Trim()))
            {
                throw new Exception("请勾选赠送信息！");
            }
            #endregion
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return master;
    }


    #endregion

    /// <summary>
    /// Closes the window only if the client function func_ClosePage returns true.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "page_close", "if(func_ClosePage()){parent.close();}", true);
    }
    #endregion
    /// <summary>
    /// Gift item search conditions: item code, sub number, category and brand, all trimmed. They
    /// are used for the gift item grid and are also merged with the member conditions into
    /// find_cond.
    /// </summary>
    protected Dictionary<string, string> GetConditionsItem()
    {
        Dictionary<string, string> planItems = new Dictionary<string, string>();
        planItems =
        new Dictionary<string, string>() {
                 {"strItemNo", ucGiftItemNo.objNo.Text.Trim()},
                 {"txtItemSubNo", txtItemSubNo.Text.Trim()},
                 {"ucGiftItemCls", this.ucGiftItemCls.objNo.Text.Trim()},
                 {"ucGiftBrand", this.ucGiftBrand.objNo.Text.Trim()}
                 };
        return planItems;
    }
    /// <summary>
    /// 会员查询按钮
    /// </summary>
    protected void btnVipQuery_Click(object sender, EventArgs e)
    {
        // Starts a fresh member query based on the conditions. It leaves import mode, forgets the
        // selected and individually added members, marks that a query has run and rebinds the
        // grid. The same hidden field resets are repeated on the client, using the fields'
        // rendered ids, so the browser's copies match the server's.
        try
        {
            isImport = false;
            ViewState["isImport"] = isImport;
            pagePlanFlag.Value = "0";//是否方案的赋值   重新查会员=0

            pageSelectVip.Value = "";
            InsertVipSingles = null;
            ISQUERYVIP = true;
            gvVipInfo.DataTableBing();
            BasePage.RegisterJs("$('#ctl00_MPContent_pagePlanFlag').val('0');$('#ctl00_MPContent_pageSelectVip').val('');$('#ctl00_MPContent_pageCheckAllVip').val(false);ISQUERYVIP = true;", this.Page);
        }
        catch (Exception ex)
        {
            Alert(ex.Message, upSearch.Page);
        }
    }

    protected void btnItemQuery_Click(object sender, EventArgs e)
    {
        try
        {
            // Switches the gift item grid from the plan's saved items to the current search
            // conditions and clears the selected items on both server and client.
            pagePlanFlag.Value = "0";//是否方案的赋值   重新查会员=0
            pageSelectItem.Value = "";
            gvItemCls.DataTableBing();
            BasePage.RegisterJs("$('#ctl00_MPContent_pagePlanFlag').val('0');$('#ctl00_MPContent_pageSelectItem').val('')", this.Page);
        }
        catch (Exception ex)
        {
            Alert(ex.Message, upGift.Page);
        }
    }
    #region GridView方法
    /// <summary>
    /// 会员查询  列表绑定 gvVipInfo绑定
    /// </summary>
    protected void gvVipInfo_Bind()
    {
        // Binds one page of up to 50 members. pagePlanFlag "1", set when an existing plan's
        // members were loaded, queries by plan number. Otherwise the current conditions are used,
        // so a range error appears as an alert. The salesperson and operator context is added in
        // both cases.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvVipInfo);
        PagingBase page = ColumnsSetting.GetPagingModel(gvVipInfo);

        Dictionary<string, string> parms = new Dictionary<string, string>();//查询条件 
        try
        {
            #region Query Condition
            string planFlag = this.pagePlanFlag.Value.Trim();
            if (planFlag == "1")//是方案
            {
                parms = new Dictionary<string, string>();//查询条件 
                parms.Add("plan_no", this.pagePlanNo.Value);
                parms.Add("PlanFlag", "1");
            }
            else
            {
                parms = GetConditions(false);//条件
            }
            parms.Add("sale_flag", GVar.Sale_flag.ToString());
            parms.Add("sale_id", GVar.Sale_id);
            parms.Add("oper_id", GVar.OperId);
            #endregion

            page.PageSize = 50;
            page.PagingMethod = PagnationMethod.BylayerSql;
            page = _planMasterBll.GetGiftVipInfo(page, parms);
            gvVipInfo.PageSize = 50;
            //循环加入导入的会员
            foreach (var item in InsertVipSingles)
            {
                // appendNewVip skips card ids already on the page, so a member found both by the
                // query and by a single add appears once.
                appendNewVip(page, item);
            }
            ColumnsSetting.SetPagingModel(page, gvVipInfo);
            upVipInfo.Update();
            BasePage.RegisterJs("ISQUERYVIP = true;", this.Page);
        }
        catch (Exception ex)
        {
            Alert(ex.Message, this.Page);
        }
    }

    /// <summary>
    /// Binds one page of up to 6 gift items, either by plan number or by the gift item search
    /// conditions. An error while reading the conditions shows an alert and stops before the query
    /// runs.
    /// </summary>
    protected void gvItemCls_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvItemCls);
        PagingBase page = ColumnsSetting.GetPagingModel(gvItemCls);

        Dictionary<string, string> parms = new Dictionary<string, string>();//查询条件 
        #region Query Condition
        try
        {
            string planFlag = this.pagePlanFlag.Value.Trim();
            if (planFlag == "1")//是方案
            {
                parms = new Dictionary<string, string>();//查询条件 
                parms.Add("plan_no", this.pagePlanNo.Value);
                parms.Add("PlanFlag", "1");
            }
            else
            {
                parms = GetConditionsItem();//条件 
            }
        }
        catch (Exception ex)
        {
            Alert(ex.Message, this.Page);
            return;
        }

        #endregion
        page.PageSize = 6;
        page.PagingMethod = PagnationMethod.BylayerSql;
        page = _planMasterBll.GetGiftGoodsInfo(page, parms);
        gvItemCls.PageSize = 6;
        ColumnsSetting.SetPagingModel(page, gvItemCls);
        upGift.Update();
    }
    #endregion

    #region Utitlity

    private static string GetVipCardId(t_vip_mk_plan_vip row)
    {
        return row.card_id;
    }

    private static string GetItemSendText(t_vip_mk_plan_item row)
    {
        return row.item_no + "|" + row.send_num;
    }

    /// <summary>
    /// Rebuilds the current address without its query string and then adds operType=3, the current
    /// tick count, the menuId from this request and the plan number. Example: plan MK01 gives
    /// "&lt;page&gt;?operType=3&amp;filter=&lt;ticks&gt;&amp;menuId=&lt;menu&gt;&amp;plan_no=MK01".
    /// The tick count makes each generated address different.
    /// </summary>
    protected string GetUrl(string planNo)
    {
        string url = Request.Url.ToString();
        url = url.Split('?')[0];
        url = url + "?operType=3" + "&filter=" + DateTime.Now.Ticks + "&menuId=" + Request.QueryString["menuId"].ToString() + "&plan_no=" + planNo;
        return url;
    }
    #endregion


    #region 赠送选项

    /// <summary>
    /// Changing the item option only re-applies enabling and rebuilds send_type; the item list
    /// itself is read when the plan is saved.
    /// </summary>
    protected void rdo_gift_item_CheckedChanged(object sender, EventArgs e)
    {
        InitGiftCheck();
    }

    /// <summary>
    /// Also refreshes the serialized plan and the certificate Session model, so both carry the
    /// send_type that InitGiftCheck has just rebuilt.
    /// </summary>
    protected void rdo_gift_cert_CheckedChanged(object sender, EventArgs e)
    {

        InitGiftCheck();

        hidMkPlanInfo.Value = JsonConvert.SerializeObject(MasterModel);

        Session["MasterModel_VipMarkPlanCertInfo"] = MasterModel;
    }
    /// <summary>
    /// Also refreshes the serialized plan and the stored-count Session model with the rebuilt
    /// send_type.
    /// </summary>
    protected void rdo_gift_stored_CheckedChanged(object sender, EventArgs e)
    {
        InitGiftCheck();

        hidMkPlanInfo.Value = JsonConvert.SerializeObject(MasterModel);

        Session["MasterModel_VipMarkPlanStoredInfo"] = MasterModel;
    }

    /// <summary>
    /// Changing the amount option enables or disables txtGiftAmt through InitGiftCheck.
    /// </summary>
    protected void rdo_gift_amt_CheckedChanged(object sender, EventArgs e)
    {
        InitGiftCheck();
    }

    /// <summary>
    /// Changing the content option enables or disables txtSendContent through InitGiftCheck.
    /// </summary>
    protected void rdo_gift_content_CheckedChanged(object sender, EventArgs e)
    {
        InitGiftCheck();
    }
    /// <summary>
    /// InitGiftCheck
    /// </summary>
    private void InitGiftCheck()
    {
        // Enables each gift input only while its option is checked, then writes the resulting flag
        // string into MasterModel.send_type. MasterModel must already be set, which InitPlan
        // ensures before its first call. The item option has no input switched here.
        if (rdo_gift_cert.Checked)
        {
            this.btnGiftCert.Enabled = true;
        }
        else
        {
            this.btnGiftCert.Enabled = false;
        }

        if (rdo_gift_amt.Checked)
        {
            this.txtGiftAmt.Enabled = true;
        }
        else
        {
            this.txtGiftAmt.Enabled = false;
        }

        if (rdo_gift_content.Checked)
        {
            this.txtSendContent.Enabled = true;
        }
        else
        {
            this.txtSendContent.Enabled = false;
        }

        if (rdo_gift_stored.Checked)
        {
            this.btnGiftStored.Enabled = true;
        }
        else
        {
            this.btnGiftStored.Enabled = false;
        }
        Func<string> fnSetSendType = () => { return getSendTpye(); };
        MasterModel.send_type = fnSetSendType();
    }

    protected void txtSendContent_TextChanged(object sender, EventArgs e)
    {
        // Shows the same byte length that GetSheetEntity compares against its limit of 500.
        this.labContentCount.Text = string.Format("输入字符数量({0})", SIString.GetByteLength(txtSendContent.Text));
    }

    private string getSendTpye()
    {
        // Builds the five-character flag string, one position per option, in the order item,
        // certificate, amount, content, stored-count. The initial "00000" is replaced straight
        // away. Example: certificate and stored-count checked gives "01001".
        string strSendType = "00000";

        //order item  
        if (rdo_gift_item.Checked)
        {
            strSendType = "1";
        }
        else
        {
            strSendType = "0";
        }

        //order cert  
        if (rdo_gift_cert.Checked)
        {
            strSendType += "1";
        }
        else
        {
            strSendType += "0";
        }

        //order amt  
        if (rdo_gift_amt.Checked)
        {
            strSendType += "1";
        }
        else
        {
            strSendType += "0";
        }

        //order content  
        if (rdo_gift_content.Checked)
        {
            strSendType += "1";
        }
        else
        {
            strSendType += "0";
        }
        //order stored
        if (rdo_gift_stored.Checked)
        {
            strSendType += "1";
        }
        else
        {
            strSendType += "0";
        }
        return strSendType;
    }
    #endregion

    #region 导出
    protected void btnExport_Click(object sender, EventArgs e)
    {
        // Export requires the licence check and a non-empty grid. When GVar.IsDemo or
        // GVar.IsNoneDog is true, it also requires the print_demo_use setting to be "1". The
        // member query is run again without paging, using the same plan-or-conditions choice as
        // the grid, and the result is cut down to the grid's bound columns.
        if (!isAccessible())
        {
            showUnAccessibleMsg();
            return;
        }

        if (this.gvVipInfo.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能导出！", this.Page);
            return;
        }
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (!(PubClass.GetSystemValue("print_demo_use") == "1"))
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持导出功能！');</script>", false);
                return;
            }
        }
        Dictionary<string, string> parms = new Dictionary<string, string>();//查询条件 
        #region Query Condition
        string planFlag = this.pagePlanFlag.Value.Trim();
        if (planFlag == "1")//是方案
        {
            parms = new Dictionary<string, string>();//查询条件 
            parms.Add("plan_no", this.pagePlanNo.Value);
            parms.Add("PlanFlag", "1");
        }
        else
        {
            parms = GetConditions(false);//条件
        }
        parms.Add("sale_flag", GVar.Sale_flag.ToString());
        parms.Add("sale_id", GVar.Sale_id);
        parms.Add("oper_id", GVar.OperId);
        #endregion
        //1.需要导出的设置列
        List<string> lstExpColumns = new List<string>();
        List<string> lstKeepColumns = new List<string>();
        // chkItem is always removed from the exported table.
        lstExpColumns.Add("chkItem");
        DataTable dt = _planMasterBll.GetGiftVipInfoData(parms);
        // For each BoundFieldEx grid column whose field exists in the data, the data column is
        // moved to ordinal i - 1 and renamed to the header text. Example: grid column 3 bound to
        // vip_name becomes data column 2, named with that column's header. Bound fields with no
        // data column are added to the removal list.
        for (int i = 0; i < gvVipInfo.Columns.Count; i++)
        {
            if (gvVipInfo.Columns[i] is BoundFieldEx)
            {
                BoundFieldEx field = (BoundFieldEx)gvVipInfo.Columns[i];
                if (dt.Columns.Contains(field.DataField))
                {
                    dt.Columns[field.DataField].SetOrdinal(i - 1);
                    dt.Columns[field.DataField].ColumnName = field.HeaderText;
                    lstKeepColumns.Add(field.HeaderText);
                }
                else
                {
                    lstExpColumns.Add(field.DataField);
                }
            }
        }

        // Any remaining data column that was not kept is also removed, so the file contains only
        // the grid's bound columns under their header names.
        foreach (DataColumn col in dt.Columns)
        {
            if (!lstKeepColumns.Contains(col.ColumnName) && !lstExpColumns.Contains(col.ColumnName))
            {
                lstExpColumns.Add(col.ColumnName);
            }
        }
        foreach (string item in lstExpColumns)
        {
            if (dt.Columns.Contains(item))
            {
                dt.Columns.Remove(item);
            }
        }
        // Rows whose cells are all blank or "&nbsp;" are removed before the file is written.
        ClearNullOrWhiteSpace(dt);
        export(dt, "营销精准方案会员导出");
    }
    #endregion

    #region 导入
    /// <summary>
    /// [导入]按钮
    /// </summary>
    protected void btnImport_Click(object sender, EventArgs e)
    {
        // The file name comes from a hidden field filled on the client. UploadAndImportFile reads
        // the posted file itself from fileUploadItemNo.
        string filepath = hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(filepath))
        {
            BasePage.Alert("请先选择要导入的文件，然后再导入!", this.Page);
        }
        else
        {
            UploadAndImportFile(filepath, "fileUploadItemNo");
        }
        BasePage.RegisterJs("ISQUERYVIP = true;", this.Page);
    }
    /// <summary>
    /// 上传文件
    /// </summary> 
    private void UploadAndImportFile(string fileName, string strUploadType)
    {
        // Saves the posted file under a timestamped name in the upload folder and reads card ids
        // from it: every line of a text file read as GB2312, or the first column of the first
        // sheet of an xls or xlsx file. The ids are stored in ViewState as a quoted list, the
        // member grid is rebound and the saved file is deleted. Any failure shows the full
        // exception text.
        try
        {
            #region 文件夹
            string uploadpath = string.Empty;////临时上传文件夹的映射
            try
            {
                // The folder is the third ';'-separated part of the ChartImageHandler app setting,
                // with its first four characters removed, mapped to a server path. A missing or
                // malformed setting shows a message and stops the import.
                uploadpath = Server.MapPath(ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
            }
            catch
            {
                Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", this.Page);
                return;
            }
            if (!Directory.Exists(uploadpath))
            {
                Directory.CreateDirectory(uploadpath);
            }

            String justName = Path.GetFileNameWithoutExtension(fileName);//取得文件名除后缀名部分
            String extension = Path.GetExtension(fileName);//文件后缀名
            // Example: list.xlsx is saved as list followed by the yyyyMMddhhmmss time stamp and
            // the .xlsx extension. If a file with that name already exists, it is deleted before
            // saving.
            String saveName = string.Format("{0}{1}{2}", justName, DateTime.Now.ToString("yyyyMMddhhmmss"), extension);
            string saveNameSql = Path.Combine(uploadpath, saveName);

            if (File.Exists(saveNameSql))
            {
                File.Delete(saveNameSql);
            }
            #endregion
            // Extensions are compared in upper case, so ".Xlsx" is accepted too. Any other
            // extension stops the import before the file is saved.
            if (!extension.ToUpper().Equals(".TXT") && !extension.ToUpper().Equals(".XLS") && !extension.ToUpper().Equals(".XLSX"))
            {
                BasePage.Alert("导入的格式不正确，只能导入txt文件和excel文件", this.Page);
                return;
            }
            #region upload

            if (strUploadType.Equals("fileUploadItemNo")) fileUploadItemNo.PostedFile.SaveAs(saveNameSql);
            #endregion
            #region txt  导入txt数据
            if (extension.ToUpper().Equals(".TXT"))
            {
                using (StreamReader sr = new StreamReader(saveNameSql, Encoding.GetEncoding("GB2312")))
                {
                    string strLine = sr.ReadLine();
                    while (strLine != null)
                    {
                        importCardId = importCardId + "'" + strLine.Replace("'", "''") + "',";
                        strLine = sr.ReadLine();
                    }
                    importCardId = importCardId.TrimEnd(',');
                }
            }
            #endregion
            #region .xls excel  导入xls数据
            if (extension.ToUpper().Equals(".XLS"))
            {
                using (FileStream file = new FileStream(saveNameSql, FileMode.Open, FileAccess.Read))
                {
                    // Only column 0 of the first sheet is read. Missing rows or cells are skipped,
                    // and a header row is read like any other row.
                    HSSFWorkbook hssfworkbook = new HSSFWorkbook(file);
                    ISheet sheet = hssfworkbook.GetSheetAt(0);
                    for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
                    {
                        IRow row = sheet.GetRow(i);
                        if (row == null || row.GetCell(0) == null)
                        {
                            continue;
                        }
                        string strLine = row.GetCell(0).ToString();
                        importCardId = importCardId + "'" + strLine.Replace("'", "''") + "',";
                    }
                    importCardId = importCardId.TrimEnd(',');
                }
            }
            #endregion
            #region .xlsx excel
            if (extension.ToUpper().Equals(".XLSX"))
            {
                using (FileStream file = new FileStream(saveNameSql, FileMode.Open, FileAccess.Read))
                {
                    // The xlsx branch reads cells the same way as the xls branch, using NPOI's
                    // XSSF workbook.
                    XSSFWorkbook hssfworkbook = new XSSFWorkbook(file);
                    ISheet sheet = hssfworkbook.GetSheetAt(0);
                    for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
                    {
                        IRow row = sheet.GetRow(i);
                        if (row == null || row.GetCell(0) == null)
                        {
                            continue;
                        }
                        string strLine = row.GetCell(0).ToString();
                        importCardId = importCardId + "'" + strLine.Replace("'", "''") + "',";
                    }
                    importCardId = importCardId.TrimEnd(',');
                }
            }
            #endregion
            // ViewState keeps the list for later postbacks. GetConditions then sends it as cardID
            // until btnVipQuery_Click ends import mode.
            isImport = true;
            ViewState["isImport"] = isImport;
            ViewState["importCardId"] = importCardId;
            gvVipInfo.DataTableBing();
            ISQUERYVIP = true;
            //删除临时中转文件
            if (File.Exists(saveNameSql))
            {
                File.Delete(saveNameSql);
            }
            BasePage.Alert("导入完成,无效的会员号会自动舍弃", this.Page);

        }
        catch (Exception ex)
        {
            BasePage.Alert(ex.ToString(), this.Page);
        }
    }
    #endregion

    //获取所有可供查询的分群
    [AjaxMethod]
    public List<VipMarketingGroupDTO> GetAllGroups()
    {
        // AjaxPro method that returns every marketing group with its flow id, name and
        // description. On failure it calls Alert and returns the groups gathered so far.
        List<VipMarketingGroupDTO> result = new List<VipMarketingGroupDTO>();
        try
        {
            DataTable dt = _planMasterBll.GetVipMarketingGroups();
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    VipMarketingGroupDTO v = new VipMarketingGroupDTO();
                    v.flow_id = SIString.TryDec(row["flow_id"]);
                    v.group_name = SIString.TryStr(row["group_name"]);
                    v.brief_desc = SIString.TryStr(row["brief_desc"]);
                    result.Add(v);
                }
            }
        }
        catch (Exception ex)
        {
            Alert(ex.Message, this.Page);
        }
        return result;
    }

    /// <summary>
    /// 会员列表 API调用方法
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Adds one member by id. It looks the member up, replaces the card type code with the type
        // name when exactly one type row matches, and turns status codes into display words. The
        // member is then appended to InsertVipSingles and the grid is rebound. If the grid has no
        // data yet, only that card is queried and bound directly. A missing mobile number triggers
        // a warning.
        string card_ID = txtInsert.Text;
        if (string.IsNullOrEmpty(card_ID))
        {
            Alert("请填写会员ID！", this.Page);
            return;
        }

        try
        {
            t_rm_vip_info card_info = _vipBll.GetVipInfoByCardIDNO(card_ID.Trim());

            if (card_info == null || string.IsNullOrEmpty(card_info.card_id))
            {
                Alert($"导入单个会员失败：会员ID【{card_ID}】无效！", this.Page);
                return;
            }
            DataTable dtType = _vipTypeBll.GetVipType(card_info.card_type);
            if (dtType != null && dtType.Rows.Count == 1)
            {
                card_info.card_type = SIString.TryStr(dtType.Rows[0]["type_name"], card_info.card_type);
            }
            if (!string.IsNullOrEmpty(card_info.card_status))
            {
                // Status codes 0 to 4 become 正常, 无效, 挂失, 作废 and 黑名单. Any other code is left as it
                // is.
                switch (card_info.card_status.Trim())
                {
                    case "0":
                        card_info.card_status = "正常";
                        break;
                    case "1":
                        card_info.card_status = "无效";
                        break;
                    case "2":
                        card_info.card_status = "挂失";
                        break;
                    case "3":
                        card_info.card_status = "作废";
                        break;
                    case "4":
                        card_info.card_status = "黑名单";
                        break;
                    default:
                        break;
                }
            }

            // The getter may return a new, unkept list, so the list is assigned back to store it
            // in ViewState.
            List<t_rm_vip_info> list = InsertVipSingles;
            list.Add(card_info);
            InsertVipSingles = list;
            //重新绑定
            DataTable dt = gvVipInfo.DtSource;
            if (dt == null)
            {
                PagingBase page = ColumnsSetting.GetPagingModel(gvVipInfo);
                page = _planMasterBll.GetGiftVipInfo(page, new Dictionary<string, string>() { { "cardID", card_info.card_id } });
                //循环加入导入的会员
                foreach (var item in InsertVipSingles)
                {
                    appendNewVip(page, item);
                }
                gvVipInfo.DataSource = page.ResultDt;
                gvVipInfo.DataBind();
            }
            else
            {
                gvVipInfo.DataTableBing();
            }

            if (string.IsNullOrEmpty(card_info.mobile))
            {
                Alert($"导入的会员ID【{card_ID}】移动电话为空，请注意！移动电话为空时可能会导致部分功能不能正常使用（如营销文本）。", this.Page);

            }
        }
        catch (Exception ex)
        {
            Alert($"导入单个会员失败：{ex.Message}", this.Page);
        }
        BasePage.RegisterJs("ISQUERYVIP = true;", this.Page);
    }

    /// <summary>
    /// Adds one member row to a copy of the page's result table, unless that card_id is already
    /// present, and then makes the copy the new ResultDt. The new row is numbered after the
    /// existing rows; for example, a page of 50 rows gives the new row rownum 51. A result table
    /// missing any of the columns named here raises an error, which is shown as an alert.
    /// </summary>
    private void appendNewVip(PagingBase pageModel, t_rm_vip_info item)
    {
        try
        {
            if (item == null)
            {
                return;
            }
            DataTable dtResult = pageModel.ResultDt.Copy();
            DataRow[] drfind = dtResult.Select(" card_id='" + item.card_id.Trim() + "'");//判断该行是否存在
            if (drfind != null && drfind.Length > 0)
            {
                return;
            }
            DataRow dr = dtResult.NewRow();
            int number = dtResult.Rows.Count + 1;
            dr["chkItem"] = 0;
            dr["rownum"] = number;
            dr["card_id"] = item.card_id;
            dr["card_no"] = item.card_no;
            dr["vip_name"] = item.vip_name;
            dr["mobile"] = item.mobile;
            dr["cardTypeName"] = item.card_type;

            dr["card_status"] = item.card_status;

            dr["branch_no"] = item.branch_no;
            dr["branch_name"] = item.branch_name;
            dr["sale_name"] = item.sale_name;

            dtResult.Rows.Add(dr);
            pageModel.ResultDt = dtResult;
        }
        catch (Exception ex)
        {
            Alert($"导入单个会员失败：{ex.Message}", this.Page);
        }
    }



    #region GridToTable
    /// <summary>
    /// 将gridview的内容导入到datatable，gridview里面的特殊控件不能导出
    /// </summary>
    /// <param name="gv"></param>
    /// <param name="showHideColumn">是否导出隐藏的列(包括单元格样式里的透明)</param>
    /// <returns></returns>
    private static DataTable GridViewToDataTable(GridView gv, bool showHideColumn)
    {
        // Builds a table of strings from a grid's header row. Each non-empty header that is
        // visible, or every such header when showHideColumn is true, becomes a column; when
        // headers repeat, the first one is used. indexs records which grid cell feeds each table
        // column, so every row is copied in the same order.
        DataTable dt = new DataTable();
        int[] indexs = new int[gv.HeaderRow.Cells.Count];
        int j = 0;
        for (int i = 0; i < gv.HeaderRow.Cells.Count; i++)
        {
            string headerText = GetCellText(gv.HeaderRow.Cells[i]);
            if (!string.IsNullOrEmpty(headerText))
            {
                if (gv.HeaderRow.Cells[i].Visible || showHideColumn)
                {
                    if (!dt.Columns.Contains(headerText))
                    {
                        DataColumn dc = dt.Columns.Add();
                        dc.ColumnName = headerText;
                        dc.DataType = typeof(string);
                        indexs[j] = i;
                        j++;
                    }
                }
            }
        }
        GridViewRow[] gvRows = new GridViewRow[gv.Rows.Count];
        gv.Rows.CopyTo(gvRows, 0);
        foreach (GridViewRow gvr in gvRows)
        {
            DataRow dr = dt.NewRow();
            for (int i = 0; i < j; i++)
            {
                dr[i] = GetCellText(gvr.Cells[indexs[i]]);
            }
            dt.Rows.Add(dr);
        }
        return dt;
    }

    /// <summary>
    /// Binds dtSource to the grid and then reads it back through the other overload.
    /// </summary>
    private static DataTable GridViewToDataTable(GridView gv, DataTable dtSource, bool showHideColumn)
    {
        gv.DataSource = dtSource;
        gv.DataBind();
        gv.AllowPaging = false;

        return GridViewToDataTable(gv, showHideColumn);
    }

    /// <summary>
    /// Plain cell text has all spaces and non-breaking-space entities removed; for example "12
    /// 345&amp;nbsp;" gives "12345". A cell with no text is built from the text of its button and
    /// text controls, skipping literal controls, with line breaks removed.
    /// </summary>
    private static string GetCellText(TableCell cell)
    {
        string text = cell.Text;
        if (!string.IsNullOrEmpty(text))
        {
            return text.Replace(" ", "").Replace("&nbsp;", "").Replace("&amp;nbsp;", "");
        }
        foreach (Control c in cell.Controls)
        {
            if (c != null && c is IButtonControl)
            {
                IButtonControl button = (c as IButtonControl);
                text += button.Text.Replace("\r\n", "").Trim();
            }
            else if (c != null && c is ITextControl)
            {
                LiteralControl literalControl = (c as LiteralControl);
                if (literalControl == null)
                {
                    ITextControl textControl = (c as ITextControl);
                    text += textControl.Text.Replace("\r\n", "").Trim();
                }
            }
        }
        return text.Replace("&nbsp;", "").Replace("&amp;nbsp;", "");
    }
    #region clear nullOrWhitespace rows of dt
    /// <summary>
    /// 清理全为空白内容的行
    /// </summary>
    /// <param name="dt"></param>
    private static void ClearNullOrWhiteSpace(DataTable dt)
    {
        // Removes every row whose cells are all null, blank or "&nbsp;". The loop runs from the
        // last row to the first, so RemoveAt does not shift rows that have not been checked yet.
        // An empty table, or one without columns, is returned unchanged.
        if (dt == null || dt.Columns == null || dt.Columns.Count <= 0 || dt.Rows == null || dt.Rows.Count <= 0)
        {
            return;
        }
        for (int i = dt.Rows.Count - 1; i >= 0; i--)
        {
            bool toRemove = true;
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                if (dt.Rows[i][dt.Columns[j].ColumnName] != null && (!string.IsNullOrWhiteSpace(SIString.TryStr(dt.Rows[i][dt.Columns[j].ColumnName])) && !SIString.TryStr(dt.Rows[i][dt.Columns[j].ColumnName]).Equals("&nbsp;")))
                {
                    toRemove = false;
                }
            }
            if (toRemove)
            {
                dt.Rows.RemoveAt(i);
            }
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// 导出(上限为10万条)
    /// </summary>
    /// <param name="data"></param>
    /// <param name="title"></param>
    private void export(DataTable data, string title)
    {
        // Reads export_setting as "perFile" or "perFile|maxTotal". When the setting is empty, the
        // limits are 100000 rows per file and 300000 in total. Example: "5000|20000" refuses more
        // than 20000 rows, while "5000" alone sets no total limit. ExcelHelper writes the table
        // and returns, through filePath, the path it actually wrote.
        DataTable dt = data;

        int rowCount = dt.Rows.Count;

        int? singleFileRowCount = null;
        int? maxPermitRowCount = null;

        string settingString = CommonBLL.GetSystemValue("export_setting");
        if (!string.IsNullOrEmpty(settingString))
        {
            string[] retValue = settingString.Split('|');
            if (retValue.Length == 1)
            {
                singleFileRowCount = SIString.TryInt(retValue[0]);
            }
            else if (retValue.Length == 2)
            {
                singleFileRowCount = SIString.TryInt(retValue[0]);
                maxPermitRowCount = SIString.TryInt(retValue[1]);
            }
        }
        else
        {
            singleFileRowCount = 100000;
            maxPermitRowCount = 300000;
        }
        if (maxPermitRowCount != null && rowCount > maxPermitRowCount)
        {
            Alert("当前导出数据量过大，请联系管理！", this.Page);
            return;
        }
        string fileName = createFileName(title, true);
        string path = generateExportDir();
        string fullpath = Path.Combine(path, fileName);
        string filePath = fullpath;
        //数据导出 
        ExcelHelper.GenerateExcelXLSXZip(dt, fullpath, singleFileRowCount, ref filePath);

        // Keeps only the file name after the last backslash and puts "ExportFiles/" in front of
        // it, giving the address the client downloads from.
        filePath = filePath.Substring(filePath.LastIndexOf(@"\") + 1);
        filePath = getClientExportFilePath(filePath);
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptexport", "<script>func_Export('" + filePath + "');</script>", false);
    }

    /// <summary>
    /// 创建文件名
    /// </summary>
    /// <param name="reportName"></param>
    /// <returns></returns>
    private string createFileName(string reportName, bool is2007 = false)
    {
        // Builds "<title>_<yyyy-MM-dd>_<HHmmss>.xlsx", or ".xls" when is2007 is false. The
        // timestamp uses the 24-hour clock.
        string fileName = string.Empty;
        string fileNo = "xls";
        if (is2007)
        {
            fileNo = "xlsx";
        }
        fileName += string.Format("{0}_{1}." + fileNo, reportName, DateTime.Now.ToString("yyyy-MM-dd_HHmmss"));

        return fileName;
    }

    /// <summary>
    /// 生成导出目录
    /// </summary>
    /// <returns></returns>

    private string generateExportDir()
    {

        // Creates ~/ExportFiles the first time it is needed and grants the IIS_IUSRS group Modify
        // rights. The rule uses ContainerInherit with InheritOnly, so it applies to subfolders
        // created later rather than to the folder itself.
        string path = HttpContext.Current.Server.MapPath("~/ExportFiles");

        if (!Directory.Exists(path))
        {

            DirectoryInfo directoryInfo = Directory.CreateDirectory(path);

            DirectorySecurity directorySecurity = new DirectorySecurity();

            directorySecurity.AddAccessRule(new FileSystemAccessRule("IIS_IUSRS", FileSystemRights.Modify, InheritanceFlags.ContainerInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));

            directoryInfo.SetAccessControl(directorySecurity);

        }

        return path;
    }
    /// <summary>
    /// 获取客户端导出文件路径
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    private string getClientExportFilePath(string fileName)
    {
        // Relative address matching the folder that generateExportDir creates.
        return "ExportFiles/" + fileName;
    }

    /// <summary>
    /// 显示无权限访问的提示信息
    /// </summary>
    private void showUnAccessibleMsg()
    {
        // Shown by the save and export handlers when isAccessible returns false.
        Alert("会员营销模块未注册，功能受限，如需正常使用，请联系当地经销商进行注册购买。", this.Page);
    }

    /// <summary>
    /// Passes when AccessAuthorization grants access or when GVar.IsDemo is true. Only an
    /// installation that is not a demo and lacks access is refused.
    /// </summary>
    private bool isAccessible()
    {
        bool retValue = false;
        AccessAuthorization accessAuthorization = new AccessAuthorization();
        retValue = accessAuthorization.IsAccessible();
        if (!retValue && !GVar.IsDemo)
        {
            return false;
        }
        return true;
    }
}
