/*
 * Runs a web form for a sheet that recharges item quantities and amounts on a member's tend
 * account. Picking a member loads that member's items into an editable grid; the user edits
 * quantity and amount cells, saves the sheet as unapproved, then approves it. Saving builds a
 * master record and a detail list from the grid's DtSource and passes them to the tend BLL to
 * insert or update, keyed by txtSheetNO. LoadData rereads a sheet only by the number in
 * hidSheetNo, so every path that refreshes after a write sets hidSheetNo first. HIsApporve carries
 * the stored approve flag across postbacks and blocks save, delete and re-approval, while
 * HIsChange marks unsaved edits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public class ProCode_Vip_ValueTendCardRecharge : BasePage
{
    /// <summary>
    /// Transaction code passed to every insert, update and approve call on the sheet. LoadItem also
    /// looks for it inside the pending-sheet text to tell which kind of unapproved sheet is
    /// blocking the member.
    /// </summary>
    const string _transNo = "CF";
    protected UpdatePanel UpdatePanel1;
    protected Button btnAdd;
    protected Button btnSave;
    protected Button btnOpen;
    protected Button btnApprove;
    protected Button btnDelete;
    protected Button btnPrint;
    protected Button btnExit;
    protected Button btnLoad;
    protected HiddenField HIsChange;
    protected Image Image3;
    protected HtmlGenericControl spTitle;
    protected TextBox txtSheetNO;
    protected Label lblVipNO;
    /// <summary>
    /// Member picker: objNo holds the card id, objName the name and objTextShow the "[id]name"
    /// display. Save refuses to run unless objNo and the card number in txtVipNO are both set.
    /// </summary>
    protected Controls_UCBaseCode txtUcVipID;
    protected HiddenField txtVipNO;
    protected Button btnLoadItem;
    protected Label lblFillAmt;
    protected TextBox txtFillAmt;
    protected Controls_UCBaseCode ucSaleman;
    protected DropDownList ddlPayWay;
    protected Button hidPayBack;
    protected Label lblComments;
    protected TextBox txtComments;
    protected Label lblOper;
    protected TextBox txtOper;
    protected Label lblOperTime;
    protected TextBox txtOperTime;
    protected Label lblApporve;
    protected TextBox txtApporve;
    protected HiddenField HIsApporve;
    protected HtmlGenericControl ApproveDiv;
    protected Label lblchkStatus;
    protected Label lblApporveTime;
    protected TextBox txtApporveTime;
    protected Image Image4;
    protected HtmlGenericControl Span1;
    protected GridViewEx gvTendItemList;
    protected HiddenField HItemRow;
    /// <summary>
    /// LoadData reads the sheet number only from here, so it must be set before LoadData is called
    /// to show a given sheet.
    /// </summary>
    protected TextBox hidSheetNo;
    readonly EVMETOR.ISHOP4.BLL.RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    readonly RMTendVipInfoBll tend = new RMTendVipInfoBll();
    readonly BDItemInfoBll _itemBll = new BDItemInfoBll();
    readonly PMSheetMasterBll _masterBll = new PMSheetMasterBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on the first request only; later postbacks keep the pay-way list, button states and
        // grid format from view state.
        if (!IsPostBack)
        {
            LoayPayWay();
            btnApprove.Enabled = false;
            // With no sheet number the form starts as a blank new sheet stamped with the current
            // operator and time; otherwise the sheet is loaded through hidSheetNo.
            if (string.IsNullOrEmpty(txtSheetNO.Text.Trim()))
            {
                txtOper.Text = GVar.OperId;
                txtOperTime.Text = PubClass.FormatDate(DateTime.Now.ToString());
                gvTendItemList.IsEidt = true;
                gvTendItemList.ResetEmptyData();
            }
            else LoadData();
            // The "pos_sav_plus" setting picks the num2 column format: "1" uses the quantity
            // format and any other value uses the number format. btnApprove_Click reads the same
            // setting to decide whether negative quantities block approval.
            string sysvalua = CommonBLL.GetSystemValue("pos_sav_plus").Trim();
            if (sysvalua != "1")
            {
                DataControlField dcf = gvTendItemList.Columns[gvTendItemList.GetColIndex("num2")];
                IDataField idf = dcf as IDataField;
                idf.GlobalFormat = GlobalFormatType.FORMAT_NUM;
            }
            else
            {
                DataControlField dcf = gvTendItemList.Columns[gvTendItemList.GetColIndex("num2")];
                IDataField idf = dcf as IDataField;
                idf.GlobalFormat = GlobalFormatType.FORMAT_QTY;
            }
            gvTendItemList.ResetEmptyData();
        }
        // Set on every request so the member picker always targets the current client id of
        // btnLoadItem, whose handler loads the chosen member's items.
        this.txtUcVipID.HidButtonID = btnLoadItem.ClientID;
        RegisterJs("SetDivHegith(7, '', 'SheetDetailDiv');", Page);
        RegisterJs2("h111", "SetHeader('div_RootHeader','ctl00_MPContent_gvTendItemList', 'SheetDetailDiv')", Page);
    }
    /// <summary>
    /// Resets the form to an unsaved new sheet, clearing member, card, amount, salesman, approver
    /// and approve flag. Approve stays disabled until a saved sheet is reloaded through LoadData.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        txtUcVipID.ctlEnabled = true;
        txtComments.Enabled = true;
        gvTendItemList.Enabled = true;
        this.txtSheetNO.Text = "";
        this.txtUcVipID.objTextShow.Text = "";
        this.txtUcVipID.objNo.Text = "";
        this.txtUcVipID.objName.Text = "";
        this.txtVipNO.Value = "";
        this.txtApporve.Text = "";
        this.txtApporveTime.Text = "";
        this.txtComments.Text = "";
        this.txtFillAmt.Text = "";
        this.ucSaleman.objNo.Text = "";
        this.ucSaleman.objTextShow.Text = "";
        this.HIsApporve.Value = "";
        ddlPayWay.Enabled = true;
        ucSaleman.ctlEnabled = true;
        ApproveDiv.Visible = false;
        ApproveDiv.Disabled = true;
        btnSave.Enabled = true;
        btnApprove.Enabled = false;
        gvTendItemList.IsEidt = true;
        gvTendItemList.ResetEmptyData();
        // DtSource is nulled after the reset, so DataSumRefresh finds no rows and sets every sum
        // column to zero before the grid is rebound.
        gvTendItemList.DtSource = null;
        DataSumRefresh();
        gvTendItemList.DataBind();
    }
    protected void btnApprove_Click(object sender, EventArgs e)
    {
        // HIsApporve holds the approve flag stored with the sheet, so a sheet that is already
        // approved is stopped here before any payment dialog opens.
        if (HIsApporve.Value.Equals("1"))
        {
            BasePage.Alert("已审核单据不能再审核！", Page);
            return;
        }
        // Only when pos_sav_plus is not "1" are negative quantities blocked. Bad item numbers are
        // gathered with a leading comma: rows A1 at -2 and B3 at -1 give ",A1,B3", and
        // Substring(1) drops the first comma for the alert.
        string sysvalua = CommonBLL.GetSystemValue("pos_sav_plus").Trim();
        if (sysvalua != "1")
        {
            //继续检查通过的商品是否有数量小于零
            decimal tmpQty = 0;
            string badItemNo = "";
            string tmpItemNo = string.Empty;
            for (int i = 0; i < gvTendItemList.DtSource.Rows.Count; i++)
            {
                tmpItemNo = gvTendItemList.DtSource.Rows[i]["item_no"].ToString().Trim();
                tmpQty = SIString.TryDec(gvTendItemList.DtSource.Rows[i]["num2"]);
                if (tmpQty < 0) badItemNo += "," + tmpItemNo;
            }
            if (badItemNo.Length > 0)
            {
                BasePage.Alert("下列商品:\\r\\n" + badItemNo.Substring(1) + "\\r\\n充值数量小于零，不能再审核！", Page);
                return;
            }
        }
        // Amount text that does not parse becomes 0.
        decimal payAmt = SIString.TryDec(txtFillAmt.Text.Trim(), 0);
        string payWay = ddlPayWay.SelectedValue.Trim();
        string flowNo = txtSheetNO.Text;
        string vip = this.txtUcVipID.objNo.Text;
        // The "WXF" and "ZFB" pay ways open a payment dialog instead of approving now; every other
        // pay way approves at once through DoApprove.
        switch (payWay)
        {
            case "WXF":
                OpenWZF(payAmt, flowNo, vip);
                break;
            case "ZFB":
                OpenZFB(payAmt, flowNo, vip);
                break;
            default:
                DoApprove();
                break;
        }
    }

    protected void DoApprove()
    {

        // Nothing further happens unless AppTendSheet reports success. On success a new flow
        // number with the "PT" prefix is taken for the login branch, and a pay-flow record is
        // written with the salesman, member id and card, pay way, txtFillAmt amount and sheet
        // number.
        if (tend.AppTendSheet(_transNo, txtSheetNO.Text, GVar.OperId))
        {
            string flowno = CommonBLL.GetSheetNo("PT", GVar.LoginBranchNo);
            tend.InTendVipPayFlow(GVar.LoginBranchNo, ucSaleman.objNo.Text, GVar.OperId, flowno, txtUcVipID.objNo.Text.Trim(), txtVipNO.Value.Trim(), ddlPayWay.SelectedValue.Trim(), SIString.TryDec(txtFillAmt.Text.Trim()), txtSheetNO.Text, GVar.OperGuid);
            // Pointing hidSheetNo at this sheet lets LoadData reread it as approved, which locks
            // editing and disables Save and Approve.
            hidSheetNo.Text = txtSheetNO.Text;
            LoadData();
        }

    }

    protected void OpenZFB(decimal payAmt, string flowNo, string vip)
    {
        // The amount is passed to the dialog only in encrypted form as the zpa query value, unlike
        // menuId, flow and vip, which are URL-escaped. The page must have a menuId query value,
        // otherwise the ToString call throws. The random filter value gives each opening a
        // distinct URL.
        string pa = _objVipInfoBll.Encrypt(payAmt.ToString());
        string CssScript = "var iWidth=400;" +
                          "var iHeight=180;" +
                          "var iTop = (window.screen.availHeight-70-iHeight)/2;" +
                          "var iLeft = (window.screen.availWidth-210-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script> " + CssScript + " window.showModalDialog('../../CommonPage/ZfbPay.aspx?menuId=" +
                      Uri.EscapeDataString(Request.QueryString["menuId"].ToString()) + "&zpa=" + pa + "&flow=" + Uri.EscapeDataString(flowNo ?? "") + "&vip=" + Uri.EscapeDataString(vip ?? "") + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; " +
                      "dialogWidth='+iWidth+'px; title=支付宝付款; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    protected void OpenWZF(decimal payAmt, string flowNo, string vip)
    {
        // Same as OpenZFB but opens WzfPay.aspx and passes the encrypted amount as wpa. Both
        // methods register under the key "SHOW", so only one of these dialogs is registered per
        // request.
        string pa = _objVipInfoBll.Encrypt(payAmt.ToString());
        string CssScript = "var iWidth=400;" +
                          "var iHeight=180;" +
                          "var iTop = (window.screen.availHeight-70-iHeight)/2;" +
                          "var iLeft = (window.screen.availWidth-210-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script> " + CssScript + " window.showModalDialog('../../CommonPage/WzfPay.aspx?menuId=" +
                      Uri.EscapeDataString(Request.QueryString["menuId"].ToString()) + "&wpa=" + pa + "&flow=" + Uri.EscapeDataString(flowNo ?? "") + "&vip=" + Uri.EscapeDataString(vip ?? "") + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; " +
                      "dialogWidth='+iWidth+'px; title=微信支付付款; center=yes; scroll=no; resizable=no; status=no');</script>", false);

    }
    protected void hidPayBack_Click(object sender, System.EventArgs e)
    {
        // Postback target that completes approval by calling DoApprove with the form's current
        // fields.
        DoApprove();
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string vipno = txtUcVipID.objNo.Text.Trim();
        string vip_cardno = txtVipNO.Value.Trim();
        // The card number in txtVipNO is set only by LoadItem or LoadData, so a member id typed
        // without loading items is refused.
        if (string.IsNullOrEmpty(vipno) || string.IsNullOrEmpty(vip_cardno))
        {
            BasePage.Alert("请选择一名会员！", Page);
            return;
        }
        if (HIsApporve.Value.Equals("1"))
        {
            BasePage.Alert("已审核单据不能再保存！", Page);
            return;
        }
        try
        {
            t_rm_tend_vip_conver_master model = new t_rm_tend_vip_conver_master();
            model.card_id = vipno; //会员账号
            model.card_no = vip_cardno;
            model.oper_date = DateTime.Now;
            model.oper_id = GVar.OperId;
            model.branch_no = GVar.LoginBranchNo;
            // Trims the comment by byte count in the default encoding. A character is added only
            // while the bytes already kept are below MaxLength, so the result can pass the limit
            // by one character. For example, MaxLength 4 with two-byte characters "ABC" keeps two
            // characters (0<4, 2<4, then 4 stops), and MaxLength 0 keeps nothing.
            string values = "";
            foreach (char value in this.txtComments.Text)
            {
                if (System.Text.Encoding.Default.GetByteCount(values) < this.txtComments.MaxLength)
                {
                    values += value;
                }
            }
            model.comments = values;
            // A blank salesman is stored as "9999".
            model.sale_man_id = ucSaleman.objNo.Text.Trim() == "" ? "9999" : ucSaleman.objNo.Text.Trim();
            model.pay_way = ddlPayWay.SelectedValue.Trim(); //付款方式
            model.work_date = DateTime.Now;
            model.confirm_man = "";
            model.ori_item_no = "";
            model.ori_qty = 0;
            model.remain_qty = 0;
            model.sale_price = 0;
            model.print_num = 0;
            List<t_rm_tend_vip_conver_detail> detail = new List<t_rm_tend_vip_conver_detail>();
            string errinfo = "";
            // Maps each grid row to a detail record: num2 becomes real_qty, num1 the amount and
            // sale_price the price, with unparsable values treated as 0.
            foreach (DataRow rowdetail in gvTendItemList.DtSource.Rows)
            {
                if (rowdetail != null)
                {
                    t_rm_tend_vip_conver_detail model2 = new t_rm_tend_vip_conver_detail();
                    model2.item_no = SIString.TryStr(rowdetail["item_no"]).Trim();
                    model2.real_qty = SIString.TryDec(rowdetail["num2"], 0);
                    model2.num1 = SIString.TryDec(rowdetail["num1"], 0);
                    model2.sale_price = SIString.TryDec(rowdetail["sale_price"], 0);
                    // The sale-flag check runs only for rows with both a nonzero amount and a
                    // nonzero quantity. A failing row adds a message and is skipped entirely. Item
                    // numbers are JavaScript-string-encoded because the message is placed inside
                    // alert('...').
                    if (model2.num1 != 0 && model2.real_qty != 0)
                    {
                        if (!_itemBll.IsSaleflag(model2.item_no, GVar.LoginBranchNo))
                        {
                            errinfo += $"商品：[{HttpUtility.JavaScriptStringEncode(model2.item_no)}]已停售或者淘汰不允许充值！\\n";
                            continue;
                        }
                    }
                    var comments = SIString.TryStr(rowdetail["comments"]).Trim();
                    var commentitem = "";
                    // Row comments are cut the same byte-counting way, here at 60 bytes.
                    foreach (char data in comments)
                    {
                        if (System.Text.Encoding.Default.GetByteCount(commentitem) < 60)
                        {
                            commentitem += data;
                        }
                    }
                    model2.comments = commentitem;
                    model2.old_qty = SIString.TryDec(rowdetail["old_qty"], 0);
                    model2.old_amt = SIString.TryDec(rowdetail["old_amt"], 0);
                    model2.other_amt = 0;
                    // A row is kept only if it has an item number and a nonzero amount or
                    // quantity: amount 0 with quantity 3 is kept, while both zero is dropped.
                    if (!string.IsNullOrEmpty(model2.item_no) && (model2.num1 != 0 || model2.real_qty != 0)) detail.Add(model2);
                    // A row with an amount but no quantity is still added to the detail list, but
                    // its message makes the errinfo check below abort the whole save.
                    if (model2.num1 != 0 && model2.real_qty == 0)
                    {
                        errinfo += $"商品：{HttpUtility.JavaScriptStringEncode(model2.item_no)},已输入充值金额,但未输入充值数量\\n";
                    }
                }
            }
            // All collected problems are shown in one alert, and nothing is written.
            if (!string.IsNullOrEmpty(errinfo))
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "isapprove", "<script> alert('" + errinfo + "'); </script>", false);
                return;
            }
            if (detail.Count <= 0)
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "isapprove", "<script> alert('没有单据数据，请检查单据数量或金额是否为0！'); </script>", false);
                return;
            }
            model.approve_flag = "0";
            model.sheet_amt = 0;
            try
            {
                // No sheet number means insert. InFillTendInfo returns the new sheet number; an
                // empty return shows no message and sets no number, and LoadData then runs with
                // whatever hidSheetNo already held.
                if (string.IsNullOrEmpty(txtSheetNO.Text.Trim()))
                {
                    string value = tend.InFillTendInfo(_transNo, model, detail);
                    if (!string.IsNullOrEmpty(value))
                    {
                        // With "Prompt_approve" set to "1", the client-side IsApprove() call is
                        // added only if Approve is enabled. That flag still holds its state from
                        // before this save, as set by the last load or reset.
                        if (EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("Prompt_approve", "0").Equals("1"))
                        {
                            if (btnApprove.Enabled == true)
                            {
                                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "isapprove", "<script> alert('保存成功'); IsApprove();</script>", false);
                            }
                            else
                            {
                                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "isapprove", "<script> alert('保存成功');</script>", false);
                            }
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "isapprove", "<script> alert('保存成功'); </script>", false);
                        }
                        // Both fields are set so the LoadData call below reloads the saved sheet
                        // under its new number.
                        txtSheetNO.Text = value;
                        hidSheetNo.Text = value;
                    }
                }
                else
                {
                    //修改
                    model.sheet_no = txtSheetNO.Text;
                    // The update path keys on the existing sheet number and also points hidSheetNo
                    // at it for the reload.
                    hidSheetNo.Text = model.sheet_no;
                    tend.UpFillTendInfo(_transNo, model, detail);
                    if (EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("Prompt_approve", "0").Equals("1"))
                    {
                        if (btnApprove.Enabled == true)
                        {
                            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "isapprove", "<script> alert('保存成功'); IsApprove();</script>", false);
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "isapprove", "<script> alert('保存成功'); </script>", false);
                        }
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "isapprove", "<script> alert('保存成功'); </script>", false);
                    }
                }
                // Reloading from storage shows the saved values and the approve state; HIsChange
                // is then cleared because nothing is unsaved.
                LoadData();
                this.HIsChange.Value = "0";
            }
            catch (Exception ex)
            {
                // Storage failures are caught here; the outer catch covers errors while building
                // the model from the form and grid.
                BasePage.Alert("保存失败:" + ex.Message, Page);
            }
        }
        catch (Exception ex)
        {
            BasePage.Alert("保存失败" + ex.Message, Page);
        }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(txtSheetNO.Text))
        {
            BasePage.Alert("找不到单号！", Page);
            return;
        }
        // Approval is checked twice: HIsApporve shows the state at load time, and IsSheetNOApprove
        // asks storage so an approval made since the page loaded also blocks the delete.
        if (HIsApporve.Value.Equals("1"))
        {
            BasePage.Alert("已审核单据不能删除！", Page);
            return;
        }

        if (tend.IsSheetNOApprove(txtSheetNO.Text.Trim()))
        {
            BasePage.Alert("已审核单据不能删除！", Page);
            return;
        }


        // On a successful delete the form is cleared to a blank unsaved sheet, much like
        // btnAdd_Click.
        if (tend.DelTendSheetNO(txtSheetNO.Text.Trim()))
        {
            BasePage.Alert("删除成功！", Page);
            this.txtUcVipID.ctlEnabled = true;
            txtComments.Enabled = true;
            gvTendItemList.Enabled = true;
            this.txtSheetNO.Text = "";
            this.txtUcVipID.objNo.Text = "";
            this.txtUcVipID.objName.Text = "";
            this.txtUcVipID.objTextShow.Text = "";
            this.txtVipNO.Value = "";
            this.txtApporve.Text = "";
            this.txtApporveTime.Text = "";
            this.txtComments.Text = "";
            this.txtFillAmt.Text = "";
            this.ucSaleman.objNo.Text = "";
            this.ucSaleman.objTextShow.Text = "";
            this.HIsApporve.Value = "";
            this.ApproveDiv.Visible = false;
            btnSave.Enabled = true;
            btnApprove.Enabled = false;
            gvTendItemList.ResetEmptyData();
            gvTendItemList.DtSource = null;
            DataSumRefresh();
            gvTendItemList.DataBind();
        }
    }

    protected void btnLoad_Click(object sender, EventArgs e)
    {
        // Rereads the sheet named in hidSheetNo and clears the unsaved-change flag.
        LoadData();
        this.HIsChange.Value = "0";
    }

    private void LoadData()
    {

        string sheetNo = hidSheetNo.Text.Trim();
        // With an empty hidSheetNo nothing is loaded, and the grid is only rebound with its
        // current DtSource.
        if (!string.IsNullOrEmpty(sheetNo))
        {
            this.txtSheetNO.Text = sheetNo;
            t_rm_tend_vip_conver_master model = this.tend.GetFillTendInfo(sheetNo);
            txtSheetNO.Text = model.sheet_no;
            txtOper.Text = model.oper_id;
            txtOperTime.Text = PubClass.FormatDate(model.oper_date.ToString());
            txtVipNO.Value = model.card_no;
            txtUcVipID.objNo.Text = model.card_id;
            txtUcVipID.objName.Text = PubClass.GetBaseName(model.card_id, BaseType.MemberName);
            // The "[id]name" display is built before objName has "&nbsp;" stripped, so the display
            // keeps any such entity while objName itself is cleaned.
            txtUcVipID.objTextShow.Text = string.Format("[{0}]{1}", txtUcVipID.objNo.Text, txtUcVipID.objName.Text);
            if (!string.IsNullOrEmpty(txtUcVipID.objName.Text))
            {
                txtUcVipID.objName.Text = txtUcVipID.objName.Text.Replace("&nbsp;", "").Trim();
            }
            // sheet_amt is re-parsed through its string form and shown in GVar.AmountFormat.
            txtFillAmt.Text = decimal.Parse(model.sheet_amt.ToString()).ToString(GVar.AmountFormat);
            ucSaleman.objNo.Text = model.sale_man_id;
            ucSaleman.objTextShow.Text = model.sale_man_id;
            // The stored pay way must be one of the items added by LoayPayWay; a value that is not
            // in the list makes this setter throw.
            this.ddlPayWay.SelectedValue = model.pay_way;
            txtComments.Text = model.comments;
            HIsApporve.Value = model.approve_flag;
            DataTable dt_Detail = tend.GetFillTendDetailInfo(model.sheet_no);
            gvTendItemList.DtSource = dt_Detail;
            if (dt_Detail.Rows.Count <= 0)
            {
                gvTendItemList.ResetEmptyData();
            }
            else
            {
                gvTendItemList.DataTableBing();
            }
            // Once a sheet is loaded its member is fixed; only a new sheet allows picking a
            // member.
            txtUcVipID.ctlEnabled = false;
            // An approved sheet ("1") becomes read-only with its approver and time shown. Any
            // other flag leaves it editable, and this is the only place Approve is switched on.
            if (model.approve_flag.Equals("1"))
            {
                txtComments.Enabled = false;
                gvTendItemList.IsEidt = false;
                ApproveDiv.Visible = true;
                txtApporve.Text = model.confirm_man;
                txtApporveTime.Text = PubClass.FormatDate(model.work_date.ToString());
                ddlPayWay.Enabled = false;
                ucSaleman.ctlEnabled = false;
                btnSave.Enabled = false;
                btnApprove.Enabled = false;
            }
            else
            {
                txtComments.Enabled = true;
                ApproveDiv.Visible = false;
                gvTendItemList.IsEidt = true;
                ddlPayWay.Enabled = true;
                ucSaleman.ctlEnabled = true;
                btnSave.Enabled = true;
                btnApprove.Enabled = true;
            }
        }
        gvTendItemList.DataBind();
    }
    private void LoayPayWay()
    {
        // Rebuilds the pay-way list from GetLeaguerTypeList("0"), dropping excluded codes. The
        // exclusion is a substring test against the quoted text, so any code found inside that
        // text is dropped, including an empty code, because IndexOf of an empty string returns 0.
        ddlPayWay.Items.Clear();
        BDPaymentInfoBll payBll = new BDPaymentInfoBll();
        foreach (DataRow row in payBll.GetLeaguerTypeList("0").Rows)
        {
            if ("'CHG','DJF','GZH','SHC','SVP','CFP','WXF'".IndexOf(row["pay_way"].TryStr()) == -1)
            {
                this.ddlPayWay.Items.Add(new ListItem(SIString.TryStr(row["pay_name"]).Trim(), SIString.TryStr(row["pay_way"]).Trim()));
            }
        }
    }
    protected void gvTendItemList_Bind()
    {
        // Applies the general column settings to the grid, then recomputes the sum columns.
        ColumnsSetting.SetGeneralColunms(gvTendItemList);
        DataSumRefresh();
    }
    /// <summary>
    /// 金额,数量,查询页面的合计
    /// </summary>
    public void DataSumRefresh()
    {
        // The foreach casts every column to IDataField, so each grid column must implement it. For
        // each sum column, ColName is totalled over all rows with unparsable values counted as 0.
        // Any exception resets that sum to 0, and a null DtSource leaves all sums at 0.
        foreach (IDataField idf in gvTendItemList.Columns)
        {
            if (idf != null && idf.IsSum)
            {
                try
                {
                    idf.SumDec = 0m;
                    if (gvTendItemList.DtSource != null)
                        foreach (DataRow row in gvTendItemList.DtSource.Rows)
                        {
                            idf.SumDec += SIString.TryDec(row[idf.ColName], 0);
                        }
                }
                catch
                {
                    idf.SumDec = 0m;
                }
            }
        }
    }
    protected void gvTendItemList_CellEdit(object sender, GridViewCellEventArgs e)
    {
        DataRow dr = e.CurrentRow;
        object cellObj = dr[e.ColumnName];
        string strData = string.Empty;

        string cellName = e.ColumnName.ToLower();

        decimal cellQty = 0;
        if (dr == null)
        {
            e.Cancel = true;
            return;
        }
        // Rows with no item number, after "&nbsp;" is removed, reject the edit.
        if (string.IsNullOrEmpty(dr["item_no"].ToString().Replace("&nbsp;", "")))
        {
            e.Cancel = true;
            return;
        }
        switch (cellName)
        {
            case "num2":  //数量
                // A non-numeric quantity cancels the edit. A negative entry is rebuilt by
                // stripping the dashes, formatting the digits and adding one minus sign back. It
                // is accepted only if old_qty plus the entry stays at or above zero: with old_qty
                // 5, -3 gives 2 and is kept, while -7 gives -2 and is cancelled.
                if (!decimal.TryParse(dr["num2"].ToString(), out cellQty)) { e.Cancel = true; return; }
                if (dr["num2"].ToString().Contains("-"))
                {
                    decimal.TryParse("-" + PubClass.FormatNum(dr["num2"].ToString().Replace('-', ' ').Trim()), out cellQty);
                    if (dr["old_qty"].TryDec() + cellQty >= 0)
                    {
                        dr["num2"] = cellQty;
                    }
                    else
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    dr["num2"] = PubClass.FormatNum(cellQty);
                }
                // A quantity edit recalculates the amount as quantity times price: 4 × 12.5 gives
                // 50.
                dr["num1"] = dr["num2"].TryDec() * dr["sale_price"].TryDec();
                break;
            case "num1":     //充值金额
                // An amount edit changes the unit price only when the quantity parses as positive.
                // The price becomes (amount + old_amt) / (quantity + old_qty): with amount 100,
                // old_amt 200, quantity 10 and old_qty 20, that is 300 / 30 = 10.
                if (!decimal.TryParse(dr["num1"].ToString(), out cellQty)) { e.Cancel = true; return; }
                //（充值金额+商品已充金额）/（充值数量+商品已充数量）=充值单价
                if (decimal.TryParse(dr["num2"].ToString(), out cellQty) && cellQty > 0)
                    if (dr["num2"].TryDec() + dr["old_qty"].TryDec() != 0)
                    { dr["sale_price"] = (dr["num1"].TryDec() + dr["old_amt"].TryDec()) / (dr["num2"].TryDec() + dr["old_qty"].TryDec()); }
                break;
        }
        // Reached only by accepted edits, since cancelled ones return earlier, and marks the sheet
        // as changed.
        HIsChange.Value = "1";
    }
    protected void btnLoadItem_Click(object sender, EventArgs e)
    {
        // The name is stripped of "&nbsp;" both before and after loading the member's items, so
        // the text box never keeps the entity.
        string vipNo = txtUcVipID.objNo.Text;
        if (!string.IsNullOrEmpty(txtUcVipID.objName.Text))
        {
            txtUcVipID.objName.Text = txtUcVipID.objName.Text.Replace("&nbsp;", "").Trim();
        }
        LoadItem(vipNo);
        HIsChange.Value = "1";
        txtUcVipID.objName.Text = txtUcVipID.objName.Text.Replace("&nbsp;", "").Trim();
    }
    private void LoadItem(string CardID)
    {
        t_rm_vip_info vipModel = this._objVipInfoBll.GetVipInfoByCardID(CardID);
        // An unknown card id clears the member fields and empties the grid.
        if (vipModel == null)
        {
            txtUcVipID.objNo.Text = "";
            txtUcVipID.objName.Text = "";
            txtVipNO.Value = "";
            gvTendItemList.ResetEmptyData();
            return;
        }

        // A non-empty result names a pending sheet for this member and card. If it contains
        // _transNo, the pending sheet is a recharge sheet; otherwise it is a conversion sheet.
        // Either way the method returns before the card number and items are set.
        string check = tend.ExistsNoAppTendSheet(vipModel.card_id, vipModel.card_no);
        if (!string.IsNullOrEmpty(check))
        {
            if (check.Contains(_transNo))
            {
                BasePage.Alert("该会员还有未审核【项目充值单】", Page);
            }
            else
            {
                BasePage.Alert("该会员还有未审核的【项目转换单】", Page);
            }
            return;
        }

        this.txtVipNO.Value = vipModel.card_no;
        // The member's current item balances become the editable grid rows that btnSave_Click
        // later reads.
        DataTable dtItem = tend.GetFillTendVipInfo(CardID,vipModel.card_no);
        gvTendItemList.DtSource = dtItem;
        if (dtItem.Rows.Count <= 0)
        {
            gvTendItemList.ResetEmptyData();
        }
        else
        {
            gvTendItemList.DataTableBing();
        }
    }
    protected void txtComments_TextChanged(object sender, EventArgs e)
    {
        HIsChange.Value = "1";
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing needs a sheet number. In demo or no-lock mode it is blocked unless the
        // "print_demo_use" setting is "1".
        if (string.IsNullOrEmpty(txtSheetNO.Text))
        {
            BasePage.Alert("请选择单据后再打印,单据必须为审核或保存状态才可打印！", Page);
            return;
        }
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport CommPringModel = new CommReport();
        // Query string keys are case-insensitive, so "MenuId" here and "menuid" below read the
        // same value.
        string MenuID = Request.QueryString["MenuId"].ToString();
        string hjShowFormart = string.Empty;
        string fileName = "CFSheet";
        GridViewEx dgDgData = this.gvTendItemList;
        foreach (IDataField idf in dgDgData.Columns)
        {
            if (idf != null && idf.IsSum)
            {
                hjShowFormart = hjShowFormart + idf.ColName + "$";
            }
        }
        if (hjShowFormart != string.Empty)
            hjShowFormart = hjShowFormart.Substring(0, hjShowFormart.Length - 1);
        ColumnsSetting.GetPagingModel(dgDgData);
        CommPringModel.menuId = MenuID;
        CommPringModel.dtdata = dgDgData.DtSource;
        CommPringModel.listDf = dgDgData.Columns;
        string fillTime = txtOperTime.Text;
        string approveTime = txtApporveTime.Text;
        string oper = txtOper.Text;
        string confirm_man = txtApporve.Text;
        string sheet_status = HIsApporve.Value.Equals("1") ? "已审核" : "未审核";
        string sheetno = this.txtSheetNO.Text;
        // The print count is looked up by the sheet number with its hyphens removed.
        int rptprint = this._masterBll.GetPrintNum(sheetno.Replace("-",""));
        ReportParameter[] reportparm =
            new ReportParameter[]{
                new ReportParameter("inoper_id",GVar.OperName),
                new ReportParameter("sheet_no",sheetno),  //单据号
                new ReportParameter("card_no",txtUcVipID.objNo.Text),
                new ReportParameter("card_name",txtUcVipID.objName.Text),
                new ReportParameter("oper_date",fillTime),
                new ReportParameter("work_date",approveTime),
                new ReportParameter("oper_id",oper),
                new ReportParameter("confirm_man",confirm_man),
                new ReportParameter("memo",txtComments.Text),   //备注
                new ReportParameter("sheet_status",sheet_status),//单据状态
                new ReportParameter("print_title",CommonBLL.GetMenuName(Request.QueryString["menuid"])),//名称
                new ReportParameter("compname",GVar.Cus_Name),//单位名称
                new ReportParameter("compaddress",GVar.Cus_Address),//单位地址
                new ReportParameter("tend_amt",this.txtFillAmt.Text),
                new ReportParameter("print_num",rptprint.ToString()),
            };
        CommPringModel.rptParam = reportparm;
        CommPringModel.ShowChinaSumCloum = "SUB_AMT";
        // The report model is handed through the session key "pintQryData" to ReportShow.aspx,
        // which opens in a new window sized to the screen with ReportName set to CFSheet.
        this.Session["pintQryData"] = CommPringModel;
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?sheetflg=1&tableId=2&ReportName=" + fileName + "&menuId=" + Uri.EscapeDataString(MenuID) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');window.focus();</script>", false);

    }
}
