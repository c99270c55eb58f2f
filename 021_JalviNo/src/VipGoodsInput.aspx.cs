/*
 * Edits one VIP gift record in a modal dialog opened from the gift list. The type query value
 * selects new entry (Normal) or edit (Edit, also the default), and flow_id identifies the record.
 * Query values are copied into view state on first load; setDate fills the form from the record,
 * and ControlState resets or locks the inputs for the current mode. btnSave_Click validates the
 * form, builds a model with ControlToModel, and either inserts one row per chosen branch or
 * updates by flow ID, then switches the page into edit mode. Closing clicks the opener's refresh
 * control named by refreshid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System.Data;

public partial class ProCode_Vip_VipGoodsInput : BasePage
{
    private RMVipGoodBll _rmVipGoodBll = new RMVipGoodBll();
    private BDItemInfoBll _bdItemInfoBll = new BDItemInfoBll();
    private BDBranchInfoBll _dbBranchInfoBll = new BDBranchInfoBll();
    /// <summary>
    /// Sheet state from the type query value, kept in view state. Edit mode is assumed when nothing
    /// was stored.
    /// </summary>
    public int OperType
    {
        get
        {
            if (this.ViewState["OperType"] == null)
                return (int)SheetState.Edit;
            return Convert.ToInt16(this.ViewState["OperType"].ToString());
        }
    }
    public string BranchNo
    {
        get
        {
            if (this.ViewState["BranchNo"] == null)
                return "";
            return this.ViewState["BranchNo"].ToString();
        }
    }
    public string ItemNo
    {
        get
        {
            if (this.ViewState["ItemNo"] == null)
                return "";
            return this.ViewState["ItemNo"].ToString();
        }
    }
    public string QueryStr
    {
        get
        {
            if (this.ViewState["txtItemNo"] == null)
                return "";
            return this.ViewState["txtItemNo"].ToString();
        }
    }
    /// <summary>
    /// Client ID of the opener's refresh button. It defaults to the literal refreshid when the
    /// query string gave none, which is the case for grid row links.
    /// </summary>
    private string refreshid
    {
        get
        {
            if (this.ViewState["refreshid"] == null)
                return "refreshid";
            return this.ViewState["refreshid"].ToString();
        }
        set { this.ViewState["refreshid"] = value; }
    }
    /// <summary>
    /// Record key kept in view state. Empty means no existing record; setDate parses it as a
    /// decimal.
    /// </summary>
    private string flow_id
    {
        get
        {
            if (this.ViewState["flow_id"] == null)
                return "";
            return this.ViewState["flow_id"].ToString();
        }
        set { this.ViewState["flow_id"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Query values are read only on the first request; later postbacks rely on view state.
        if (!IsPostBack)
        {
            //设置OperType、BranchNo属性
            if (Request.QueryString["type"] != null)
            {
                this.ViewState["OperType"] = Request.QueryString["type"];
            }
            if (Request.QueryString["item_no"] != null)
            {
                this.ViewState["ItemNo"] = Request.QueryString["item_no"];
            }
            if (Request.QueryString["branch_no"] != null)
            {
                this.ViewState["BranchNo"] = Request.QueryString["branch_no"];
            }
            if (Request.QueryString["query_str"] != null)
            {
                this.ViewState["QueryStr"] = Request.QueryString["txtItemNo"];
            }
            if (Request.QueryString["refreshid"] != null)
            {
                refreshid = Request.QueryString["refreshid"];
            }
            if (Request.QueryString["flow_id"] != null)
            {
                flow_id = Request.QueryString["flow_id"];
            }
            else
            {
                flow_id = "";
            }
            // Edit mode loads the record before ControlState, which in edit mode only locks
            // controls and keeps their values.
            if (OperType == (int)SheetState.Edit)
            {
                setDate(ItemNo, BranchNo, QueryStr);
            }

            ControlState(this.OperType);
            // Copy is new-entry mode with a flow ID. The record is loaded after ControlState
            // because the Normal branch clears the form, and loading first would be wiped out.
            if (!string.IsNullOrEmpty(flow_id) && OperType == (int)SheetState.Normal)
            {
                setDate(ItemNo, BranchNo, QueryStr);
            }
        }
    }
    private void setDate(string item_no, string branch_no, string query_str)
    {

        DataTable dtVipGoods = new DataTable();
        // Loads by flow_id alone. The form stays unchanged when no row comes back.
        dtVipGoods = _rmVipGoodBll.GetGoodsList(Convert.ToDecimal(flow_id));
        if (dtVipGoods != null && dtVipGoods.Rows.Count > 0)
        {
            // vg_type 0 fills the gift item control and checks rdoItem. Any other value fills the
            // certificate control, using cert_type as the name plus the amount, and checks
            // rdoCert. ControlToModel writes the same codes back.
            if (dtVipGoods.Rows[0]["vg_type"].ToString() == "0")
            {
                txtVg.objNo.Text = dtVipGoods.Rows[0]["item_no"].ToString().Trim();
                txtVg.objName.Text = dtVipGoods.Rows[0]["item_name"].ToString();
                rdoItem.Checked = true;
                rdoCert.Checked = false;
            }
            else
            {
                txtGiftCert.objNo.Text = dtVipGoods.Rows[0]["item_no"].ToString().Trim();
                txtGiftCert.objName.Text = dtVipGoods.Rows[0]["cert_type"].ToString().Trim();
                txtCertAmt.Value = PubClass.FormatAmount(dtVipGoods.Rows[0]["cert_amt"].ToString());
                rdoCert.Checked = true;
                rdoItem.Checked = false;
            }
            txtAcc.Text = PubClass.FormatAmount(dtVipGoods.Rows[0]["vg_vip_num"].ToString());
            txtMoney.Text = PubClass.FormatAmount(dtVipGoods.Rows[0]["vg_vip_cash"].ToString());
            txtCount.Text = dtVipGoods.Rows[0]["vg_num"].ToString();
            txtVipLimitTakeQty.Text = dtVipGoods.Rows[0]["vip_limit_qty"].ToString();
            // branch_no holds the record's single branch or ALL.
            txtBranchList.Text = dtVipGoods.Rows[0]["branch_no"].ToString();
            txtDate.Text = PubClass.FormatDate(dtVipGoods.Rows[0]["vg_bdate"].ToString());
            txtDate.Text2 = PubClass.FormatDate(dtVipGoods.Rows[0]["vg_edate"].ToString());
        }
    }
    /// <summary>
    /// 用于控件的相关属性设置
    /// </summary>
    /// <param name="OperType"></param>
    private void ControlState(int OperType)
    {
        // clsChange runs on the client after every mode change, so the item and certificate inputs
        // follow the checked radio button.
        ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);

        switch (OperType)
        {
            case (int)SheetState.Normal:  //新增
                //礼品控件          
                txtVg.objNo.Text = "";
                txtVg.objName.Text = "";
                txtVg.objTextShow.Text = "";
                //礼券控件
                txtGiftCert.objNo.Text = "";
                txtGiftCert.objName.Text = "";
                txtGiftCert.objTextShow.Text = "";
                txtCertAmt.Value = "";

                // New entries start with zero points, zero cash and a count of 1.
                txtAcc.Text = PubClass.FormatAmount("0");
                txtMoney.Text = PubClass.FormatAmount("0");
                txtCount.Text = "1";
                // An area operator logged in at branch 0000 starts with an empty branch list and
                // must choose. Every other operator defaults to the login branch.
                if (GVar.IsAreaOper) //区域帐户
                {
                    if (GVar.LoginBranchNo.Equals("0000")) //区域总部
                    {
                        txtBranchList.Text = "";
                    }
                    else
                    {
                        txtBranchList.Text = GVar.LoginBranchNo;
                    }
                }
                else
                {
                    txtBranchList.Text = GVar.LoginBranchNo;
                }
                // Start and end both default to today.
                txtDate.Text = PubClass.FormatDate(DateTime.Now);
                txtDate.Text2 = PubClass.FormatDate(DateTime.Now);
                
                //礼品控件
                txtVg.objNo.Enabled = true;
                txtVg.objImage.Disabled = false;
                txtVg.objName.Enabled = true;
                txtVg.ctlEnabled = true;
                // Removing first clears any handler left over from edit mode before the branch
                // picker is attached.
                txtBranchImg.Attributes.Remove("onclick");
                txtBranchImg.Attributes.Add("onclick", "SelectBranchWindows2()");

                //兑换券控件
                txtGiftCert.objTextShow.Enabled = false;
                rdoItem.Enabled = true;
                rdoCert.Enabled = true;
                txtGiftCert.ctlEnabled = true;
                rdoItem.Attributes.Add("onclick", "clsChange()");
                rdoCert.Attributes.Add("onclick", "clsChange()");
                break;

            // Edit mode locks the gift item, the certificate, both radio buttons and the branch
            // picker. Fields not touched here keep their current state.
            case (int)SheetState.Edit:  //修改
                txtBranchImg.Attributes.Remove("onclick");

                txtVg.objNo.Enabled = false;
                txtVg.objImage.Disabled = true;
                txtVg.objName.Enabled = false;
                txtVg.ctlEnabled = false;
                txtBranchImg.Disabled = true;

                rdoItem.Enabled = false;
                rdoCert.Enabled = false;
                txtGiftCert.ctlEnabled = false;
                break;
            default:
                break;
        }
    }

    #region 按钮

    protected void btnSave_Click(object sender, EventArgs e)
    {

        // Checks run in order and stop at the first failure. Each failure re-registers clsChange
        // so the client toggle runs again after the alert.
        if (txtVg.objNo.Text.Trim() == "" && txtGiftCert.objNo.Text.Trim() == "")
        {
            Alert("请选择礼品或礼券！", Page);
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
            return;
        }

        if (txtBranchList.Text.Trim() == "")
        {
            Alert("请选择分店！", Page);
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
            return;
        }
        // Only empty and the literal 0 are rejected here. ControlToModel later parses the count as
        // an Int16 inside the try, so a bad number ends as a save failure.
        if (txtCount.Text.Trim() == "" || txtCount.Text.Trim() == "0")
        {
            Alert("请输入数量！", Page);
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
            return;
        }
        if (txtDate.Text.Trim() == "" || txtDate.Text2.Trim() == "")
        {
            Alert("请输入正确的有效日期！", Page);
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
            return;
        }
        // A start after the end is rejected, and so is a start before today's date with the time
        // dropped, in edit mode as well.
        if (Convert.ToDateTime(txtDate.Text.Trim()) > Convert.ToDateTime(txtDate.Text2.Trim()))
        {
            Alert("结束日期不能小于开始日期！", Page);
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
            return;
        }

        if (Convert.ToDateTime(txtDate.Text.Trim()) < Convert.ToDateTime(DateTime.Now.ToShortDateString()))
        {
            Alert("开始日期不能小于今天日期！", Page);
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
            return;
        }

        // Zero points are refused unless the system value jf_change_zero is something other than
        // 0; an unset value defaults to 0.
        if (CommonBLL.GetSystemValue("jf_change_zero", "0") == "0" && Convert.ToDecimal(txtAcc.Text) == 0)
        {
            Alert("没有设置允许0积分兑换礼品,请输入积分值！", Page);
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
            return;
        }

        // An unknown gift code is rejected only when a code was typed. Otherwise the item status
        // is read for the same code text.
        if (!_bdItemInfoBll.Exists(txtVg.objNo.Text.Trim()) && !string.IsNullOrEmpty(txtVg.objNo.Text.Trim()))
        {
            Alert("你输入的商品不存在，请重新输入！", Page);
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
            return;
        }
        else
        {
            DataTable dt = new DataTable();
            dt = _bdItemInfoBll.GetItemStatus(txtVg.objNo.Text.Trim());
            if (dt != null)
            {
                // Status checks apply only when exactly one row comes back. sale_flag 2, and
                // combine_sta 1 or A, each stop the save with its own alert.
                if (dt.Rows.Count == 1)
                {
                    string sale_flag = dt.Rows[0]["sale_flag"].ToString().Trim();
                    if (sale_flag == "2")
                    {
                        Alert("你输入的商品已淘汰，请重新输入！", Page);
                        ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
                        return;
                    }
                    string combine_sta = dt.Rows[0]["combine_sta"].ToString().Trim();
                    if (combine_sta == "1")
                    {
                        Alert("你输入的商品是捆绑商品，只能在POS收银系统销售，\\r\\n不允许在后台发生业务！", Page);
                        ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
                        return;
                    }
                    if (combine_sta == "A")
                    {
                        Alert("你输入的商品是混售商品，只能在POS收银系统销售，\\r\\n不允许在后台发生业务！", Page);
                        ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
                        return;
                    }
                }
            }

        }

        string vgType = string.Empty;

        string branchNoStrs = string.Empty;
        branchNoStrs = txtBranchList.Text.Trim();
        List<string> branchNoList = new List<string>();
        // ALL skips branch validation. Otherwise the list is split on | and each branch is checked
        // against the login branch, trade type, area flag and operator. Unknown branches are
        // joined with commas, so 0001|0009 with 0009 unknown reports 0009.
        if (branchNoStrs != "ALL")
        {
            if (!string.IsNullOrEmpty(branchNoStrs))
            {
                branchNoList = branchNoStrs.Split('|').ToList<string>();
            }
            bool b = false;
            string strBranchNo = "";
            for (int j = 0; j < branchNoList.Count; j++)
            {
                if (!_dbBranchInfoBll.Exists(branchNoList[j].Trim(), GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
                {
                    b = true;
                    strBranchNo += string.IsNullOrEmpty(strBranchNo) ? branchNoList[j].Trim() : "," + branchNoList[j].Trim();
                }
            }
            if (b)
            {
                Alert(string.Format("你输入的分店{0}不存在，请重新输入！", strBranchNo), Page);
                ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
                return;
            }
        }



        try
        {
            int row = 0;
            // Keeps the first ten characters of the end date so that ControlToModel can append
            // 23:59:59, which makes the range include the whole end day.
            txtDate.Text2 = txtDate.Text2.Trim().Substring(0, 10);
            t_rm_vip_good model = ControlToModel();
            vgType = model.vg_type;
            // Certificates (type 1) must pass a stock check for vg_num certificates of this code.
            // Any error text set through the ref argument aborts the save.
            if (vgType == "1")
            {
                string errorMsg = string.Empty;
                Dictionary<string, string> validateParmas = new Dictionary<string, string>();
                //验证券库存
                validateParmas.Add("card_id", string.Empty);
                validateParmas.Add("sendCertCode", model.item_no);
                validateParmas.Add("sendCertQty", model.vg_num.ToString());
                validateParmas.Add("sendCertCnt", "1");
                validateParmas.Add("operDesc", "礼品管理");

                new RMVipInfoBll().ResidualGiftValidate(validateParmas, ref errorMsg);
                if (!string.IsNullOrEmpty(errorMsg))
                {
                    Alert(errorMsg, Page);
                    ScriptManager.RegisterStartupScript(Page, this.GetType(), "SHOW", "<script>clsChange();</script>", false);
                    return;
                }
            }

            if (OperType == (int)SheetState.Normal)
            {
                // New entries insert one row for ALL, or one row per listed branch, reusing the
                // same model with only branch_no changed.
                if (branchNoStrs == "ALL")
                {
                    model.branch_no = branchNoStrs;
                    row += _rmVipGoodBll.InsertVipGoods(model);
                }
                else
                {
                    for (int i = 0; i < branchNoList.Count; i++)
                    {
                        model.branch_no = branchNoList[i].Trim();
                        row += _rmVipGoodBll.InsertVipGoods(model);
                    }
                }
            }
            else
            {
                // Edits update the single record named by flow_id. branch_no stays the trimmed
                // list text.
                model.flow_id = Convert.ToDecimal(flow_id);

                row += _rmVipGoodBll.UpdateVipGoods(model);
            }
            /*将保存的商品编号、分店、操作类型赋值*/
            this.ViewState["ItemNo"] = model.item_no;
            this.ViewState["BranchNo"] = model.branch_no;
            this.ViewState["OperType"] = Convert.ToInt16(SheetState.Edit);
            ControlState(this.OperType);

            // Success needs one counted row per listed branch, or one row for ALL; three branches
            // need row 3. Editing a single-branch record compares 1 with a list of one.
            if (row == branchNoList.Count || (branchNoStrs == "ALL" && row == 1))
            {
                Alert("保存成功!", Page);
                // callClose runs only on success, so the dialog stays open after a failure.
                ScriptManager.RegisterStartupScript(this.Page, GetType(), "", "<script>callClose();</script>", false);
            }
            else
            {
                Alert("保存失败!", Page);
            }
        }
        catch (Exception ex)
        {
            Alert("保存失败!\n" + ex.Message, Page);
        }
    }

    /// <summary>
    /// 视图转模型
    /// </summary>
    /// <returns></returns>
    private t_rm_vip_good ControlToModel()
    {
        t_rm_vip_good model = new t_rm_vip_good();
        //礼品物计类别：0=礼品　1=礼券
        model.item_no = rdoItem.Checked ? txtVg.objNo.Text.Trim() : txtGiftCert.objNo.Text.Trim();
        model.vg_num = Convert.ToInt16(txtCount.Text.Trim());
        // A blank take limit is stored as null; otherwise the trimmed text goes through TryInt.
        if (string.IsNullOrWhiteSpace(txtVipLimitTakeQty.Text))
        {
            model.vip_limit_qty = null;
        }
        else
        {
            model.vip_limit_qty = txtVipLimitTakeQty.Text.Trim().TryInt();
        }
        model.vg_vip_num = Convert.ToDecimal(txtAcc.Text.Trim());
        model.vg_bdate = Convert.ToDateTime(txtDate.Text.Trim());
        // The end becomes the last second of the chosen day. This relies on btnSave_Click having
        // cut the end text to its date part.
        model.vg_edate = Convert.ToDateTime(txtDate.Text2.Trim() + " 23:59:59");
        model.branch_no = txtBranchList.Text.Trim();
        // branch_flag records the login branch of the operator who saves, kept apart from the
        // target branch_no.
        model.branch_flag = GVar.LoginBranchNo;
        model.vg_vip_cash = Convert.ToDecimal(txtMoney.Text.Trim());
        model.vg_type = rdoItem.Checked ? "0" : "1";
        return model;
    }

    #endregion

    /// <summary>
    /// 点击新增按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        //设置OperType、BranchNo属性
        this.ViewState["ItemNo"] = "";
        // Returns the dialog to new-entry mode with the login branch. ControlState then clears and
        // enables the inputs.
        this.ViewState["BranchNo"] = GVar.LoginBranchNo;
        this.ViewState["OperType"] = Convert.ToInt16(SheetState.Normal);
        ControlState(this.OperType);
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Closes the dialog and clicks the opener control named by refreshid, which rebinds the
        // list; if that fails, the opener reloads with a random filter value. The ID is
        // script-escaped because it sits inside a quoted literal.
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script>parent.close();try{parent.document.getElementById('" + HttpUtility.JavaScriptStringEncode(refreshid) + "').click();}catch(e){parent.location.href = parent.location.href  + '?filter='+Math.random();}</script>", false);
    }
}
