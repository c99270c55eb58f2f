/*
 * Edits one beautician record in a page opened inside a parent window: it adds when no
 * beauticianNo arrives in the query string and updates otherwise. Page_Load decides the mode on
 * each request and fills the controls once through LoadInfo, which loads the type list before
 * selecting from it. btnSave_Click builds a DTO from the controls. It then either clears the form
 * for the next entry or turns the page into an edit form, remembered in view state. btnClose_Click
 * calls the parent's close and refreshes the parent's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.CL;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;

public partial class ProCode_CL_BeauticianInfoEdit : BasePage
{
    private readonly BeauticianInfoAppService _beauticianInfoAppService;
    private readonly BeauticianTypeAppService _beauticianTypeAppService;

    /// <summary>
    /// Recomputed in every Page_Load from the query string and view state, because page fields do
    /// not survive to a postback; btnSave_Click relies on it to choose Add or Update.
    /// </summary>
    private bool _isAdd;
    /// <summary>
    /// Client id of a parent-page element that btnClose_Click clicks to refresh the parent; null
    /// when the query string omits it.
    /// </summary>
    private string _refreshId;

    public ProCode_CL_BeauticianInfoEdit()
    {
        _beauticianInfoAppService = new BeauticianInfoAppService();
        _beauticianTypeAppService = new BeauticianTypeAppService();
    }

    /// <summary>
    /// Add or edit mode is read from the query string on every request, postbacks included. A
    /// missing beauticianNo means add mode, until a record added on this page has been saved
    /// without continuous entry. Controls are filled only on the first GET so posted
    /// input is not overwritten.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string beauticianNo = Request["beauticianNo"];
        _isAdd         = string.IsNullOrWhiteSpace(beauticianNo) && ViewState["SavedAsEdit"] == null;
        _refreshId     = Request["refreshid"];

        if (!IsPostBack)
            LoadInfo();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The checkbox maps to status "0" when checked and "1" when cleared; every text field is
        // trimmed before it reaches the service.
        var dto = new BeauticianInfoDTO
        {
            beautician_no   = txtBeauticianNo.Text.Trim(),
            beautician_name = txtBeauticianName.Text.Trim(),
            type_no         = ddlType.SelectedValue,
            branch_no       = txtBranchNo.objNo.Text.Trim(),
            status          = chkStatus.Checked ? "0" : "1",
            memo            = txtMemo.Text.Trim()
        };

        Result result;
        if (_isAdd)
            result = _beauticianInfoAppService.Add(dto);
        else
            result = _beauticianInfoAppService.Update(dto);

        // The service message is shown whether the save succeeded or failed; only success goes on
        // to the steps below.
        Alert(result.Message, this.Page);
        if (!result.StateCode.ToBool())
            return;

        // Continuous entry keeps the page in add mode: the controls are cleared and the next save
        // adds another record.
        if (chkContinue.Checked)
        {
            ResetControl();
            txtBeauticianNo.Focus();
            return;
        }

        // 新增时 保存成功切换到修改状态  作为修改窗体使用
        txtBeauticianNo.Enabled = false;
        chkContinue.Enabled     = false;
        _isAdd = false;
        // This flag makes the next Page_Load compute _isAdd as false even though beauticianNo is
        // still absent, so a later save calls Update for the number just added. Example: open with
        // no beauticianNo, save with continuous entry cleared, change the name and save again; the
        // second click updates instead of adding a second record.
        ViewState["SavedAsEdit"] = true;
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Calls parent.close() and clicks the parent element named by refreshid to reload its
        // list; if that throws, for example when no such element exists, the parent reloads with a
        // random filter value appended so the URL changes. The id is JavaScript-encoded so it
        // stays inside its quoted literal.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>parent.close();try{parent.document.getElementById('" + HttpUtility.JavaScriptStringEncode(_refreshId) + "').click();}catch(e){parent.location.href = parent.location.href + '?filter='+Math.random();}</script>", false);
    }

    private void LoadInfo()
    {
        // Types are loaded first because setting ddlType.SelectedValue below needs a matching
        // item; a value absent from a filled list makes the setter throw.
        LoadTypeSelect();
 
        if (_isAdd)
        {
            chkStatus.Checked   = true;
            txtBranchNo.objNo.Text = GVar.LoginBranchNo;

            // 打开新增页面之前  如果选中了上级节点 自动选中给上级节点
            string typeNo       = Request["typeNo"];
            if (!string.IsNullOrWhiteSpace(typeNo))
                ddlType.SelectedValue = typeNo;
        }
        else
        {
            string beauticianNo = Request["beauticianNo"];
            var result          = _beauticianInfoAppService.Find(beauticianNo);

            txtBeauticianNo.Text      = result.Data.beautician_no;
            txtBeauticianNo.Enabled   = false;

            txtBeauticianName.Text = result.Data.beautician_name;
            txtBranchNo.objNo.Text = result.Data.branch_no;
            // The box is checked only when the loaded status equals this exact text; any other
            // value leaves it cleared.
            chkStatus.Checked      = result.Data.status == "启用";
            txtMemo.Text           = result.Data.memo;
            ddlType.SelectedValue  = result.Data.type_no;

            // 修改时不允许连续维护
            chkContinue.Enabled = chkContinue.Checked = false;
        }
    }

    /// <summary>
    /// 加载美容师类型选择框
    /// </summary>
    private void LoadTypeSelect(string selectedTypeNo = null)
    {
        var result = _beauticianTypeAppService.Find();
        var items  = result.Select(type => new ListItem(type.type_name, type.type_no));
        // Items are appended to any already present, so this must run once per page life; LoadInfo
        // calls it only on the first GET.
        ddlType.Items.AddRange(items.ToArray());

        if (!string.IsNullOrWhiteSpace(selectedTypeNo))
            ddlType.SelectedValue = selectedTypeNo;
    }

    private void ResetControl()
    {
        txtBeauticianNo.Text = string.Empty;
        txtBeauticianName.Text = string.Empty;
        txtBranchNo.objNo.Text = GVar.LoginBranchNo;
 
        txtMemo.Text = string.Empty;

        // After each continuous save the query-string type is selected again. chkStatus and
        // chkContinue keep their current state.
        string typeNo = Request["typeNo"];         // 以树形结构为基础  打开新增界面时  如果选中了上级节点 自动选中给上级节点
        if (string.IsNullOrWhiteSpace(typeNo))
            ddlType.SelectedIndex = 0;
        else
            ddlType.SelectedValue = typeNo;
    }
}
