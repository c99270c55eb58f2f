/*
 * Edits print templates for one form. The query string names the module (transNo), the form
 * (frmId), the template (tableId) and the template name, and an empty modelName and tableId mean a
 * new template. Page_Load fills the template dropdown and the header and page-sum checkboxes,
 * copies the ids into hidden text boxes and adds a per-module print script to the page header. The
 * browser script fetches a layout through the AjaxPro method GetPrintDesign and posts the edited
 * layout back in hidPrintDesign. Save, save-as, set-default and delete all go through
 * SheetManageBLL, and switching templates or starting a new one reloads the page through a
 * redirect that carries the ids in the query string.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.Model;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using System.Linq.Expressions;
using System.Web.Script.Serialization;
using System.IO;

public partial class CommonPage_Default12 : System.Web.UI.Page
{
    /// <summary>
    /// A single BLL instance is shared by every handler that runs during one request, because a new
    /// page object is created for each request.
    /// </summary>
    SheetManageBLL _commSheetBll = new SheetManageBLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page class with AjaxPro so that the browser script can call
        // GetPrintDesign, which is marked as an AjaxMethod.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(CommonPage_Default12),Page);
        string url = Settings.Path;
        //获取传入参数
        string transNo = Request.QueryString["transNo"].ToString().Trim();//模块ID
        string frmId = Request.QueryString["frmId"].ToString().Trim();//窗体ID
        string tableId = Request.QueryString["tableId"].ToString().Trim();//模板ID

        if (!IsPostBack)
        {
            // A non-empty modelName means an existing template was opened, so it may be made the
            // default. The dropdown and checkboxes are filled only on the first request and keep
            // their state through view state on postbacks.
            if (!string.IsNullOrEmpty(Request.QueryString["modelName"].ToString().Trim()))//已存在的模板
            {
                txtModelName.Text = Request.QueryString["modelName"].ToString().Trim();
                this.btnSetDefault.Enabled = true;
            }
            else//新建模板
            {
                this.btnSetDefault.Enabled = false;
            }
            ddlDataBind();

            // Reads the stored flags of the open template. A "1" in display_head or
            // display_pagesum ticks the matching box, and any other value, or no row at all,
            // leaves the box cleared.
            DataTable dt = _commSheetBll.GetPrintDesginInfo(frmId, tableId);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["display_head"].ToString().Trim() == "1")
                {
                    chkDisplayHead.Checked = true;
                }
                else
                {
                    chkDisplayHead.Checked = false;
                }
                if (dt.Rows[0]["display_pagesum"].ToString().Trim() == "1")
                {
                    chkDisplayPageSum.Checked = true;
                }
                else
                {
                    chkDisplayPageSum.Checked = false;
                }
            }
            else
            {
                chkDisplayHead.Checked = false;
                chkDisplayPageSum.Checked = false;
            }
            

        }
        // This runs on every request, postbacks included, so a new template keeps both buttons
        // disabled even when view state had them enabled. Button handlers run after Page_Load and
        // may enable them again.
        if (string.IsNullOrEmpty(Request.QueryString["modelName"].ToString().Trim()))//新建模板
        {
            this.btnSetDefault.Enabled = false;
            this.btnDeleteModel.Enabled = false;
        }
        // The ids are kept in hidden text boxes so that the handlers and the redirects in
        // btnNewModel_Click and ddlModelName_SelectedIndexChanged can read them back from the
        // posted form.
        hidFrmId.Text = frmId;
        hidTransNo.Text = transNo;
        hidTableId.Text = tableId;
        // transNo is URL-encoded and then attribute-encoded before it becomes part of the script
        // file name, so the value "a b" yields ".../JS/Lodop/a+bSheetPrint.js".
        string strInsertJs = string.Format("<script type='text/javascript' src='{0}/JS/Lodop/{1}SheetPrint.js' ></script>", url, HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(transNo)));

        Literal ltl = new Literal();
        ltl.ID = "PrintJS";
        ltl.Text = strInsertJs.ToString();
        if (this.Page.Header != null && !this.Page.Header.Controls.Contains(ltl))
            this.Page.Header.Controls.Add(ltl);

    }

    /// <summary>
    /// Saves the layout under the current template id, or under a new id when the page was opened
    /// for a new template.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        int rowNum = 0;
        int tableId;
        string frmId = Request.QueryString["frmId"].ToString().Trim();
        //根据模板ID，已有模板的修改，新建模板的保存为最大的模板ID+1
        if (string.IsNullOrEmpty(Request.QueryString["tableId"].ToString().Trim()))
        {
            DataTable dt = _commSheetBll.getPrintDesignModels(frmId);
            if (dt.Rows.Count > 0)
            {
                // A new id is one above the largest stored table_id, and that column is read as a
                // short. Ids 1, 2 and 5 give 6, and a form with no templates starts at 1.
                tableId = dt.AsEnumerable().Select(t => t.Field<short>("table_id")).Max() + 1;//获取最大的模板ID
            }
            else
            {
                tableId = 1;
            }
        }
        else
        {
            tableId = SIString.TryInt(Request.QueryString["tableId"].ToString().Trim());
        }

        string printModelName = txtModelName.Text.Trim();
        string printDesign = hidPrintDesign.Text.Trim();
        string printNewDesign = "";

        // Replaces the value after the "Offset2Top" marker with the offset typed in txtOffsetTop.
        // The text before the marker is kept, then comes the new value, then everything from the
        // first ')' after the marker. For example, `..."Offset2Top",10);` with offset 25 becomes
        // `..."Offset2Top",25);`. The layout is expected to contain the marker followed by a ')'.
        if (!string.IsNullOrEmpty(printDesign))//Offset2Top
        {
            //["CText", 1, 1, 1, "", 1, "Offset2Top"
            //计算打印模板里面上下线的位置
            string[] strArr = printDesign.Split(new string[] { "Offset2Top\"," }, StringSplitOptions.None);
            printNewDesign = strArr[0] + "Offset2Top\",";
            int fstIntStr = strArr[1].IndexOf(')');
            printNewDesign = printNewDesign + txtOffsetTop.Text.ToString().Trim() + strArr[1].Substring(fstIntStr);
            printDesign = printNewDesign;
        }


        // Stores the id just saved so that btnSetDefault_Click can use it when the query string
        // has no tableId.
        hidTableId.Text = SIString.TryStr(tableId);

        // Checkbox states are stored as "1" or "0", the same values that Page_Load reads back.
        string display_head = chkDisplayHead.Checked == true ? "1" : "0";
        string display_pagesum = chkDisplayPageSum.Checked == true ? "1" : "0";
        rowNum = _commSheetBll.InsertPrintDesign(frmId, tableId, printModelName, printDesign,display_head,display_pagesum);
        // A positive row count means the write succeeded. The dropdown is then cleared, given its
        // blank placeholder again and refilled.
        if (rowNum > 0)
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "successScript", "<script>alert('保存成功!')</script>", false);
            this.btnSetDefault.Enabled = true;
            this.btnDeleteModel.Enabled = true;
            ddlModelName.Items.Clear();
            ddlModelName.Items.Add(new ListItem("----请选择---", ""));
            ddlDataBind();
            //新建模板保存后不可设置为默认模板
            if (string.IsNullOrEmpty(Request.QueryString["tableId"].ToString().Trim()))
            {
                this.btnSetDefault.Enabled = false;
                this.btnDeleteModel.Enabled = false;
                txtModelName.Text = "";
                chkDisplayHead.Checked = false;
                chkDisplayPageSum.Checked = false;
            }
        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "failScript", "<script>alert('保存失败!')</script>", false);
        }
    }

    /// <summary>
    /// Called from the browser through AjaxPro, this returns the stored layout text for the given
    /// form and template as the BLL produces it.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public string GetPrintDesign(string frm_id, string table_id)
    {
        return _commSheetBll.GetPrintDesign(frm_id, table_id);
    }

    protected void btnSetDefault_Click(object sender, EventArgs e)
    {

        string frmId = Request.QueryString["frmId"].ToString().Trim();
        // When the query string has no tableId, the id comes from hidTableId, which btnSave_Click
        // sets after a save.
        int tableId = string.IsNullOrEmpty(Request.QueryString["tableId"].ToString()) ? SIString.TryInt(hidTableId.Text) : SIString.TryInt(Request.QueryString["tableId"].ToString().Trim());
        int rowNum = _commSheetBll.SetDefaultPrint(frmId, tableId);
        // A message is shown only for a positive row count; nothing is shown otherwise.
        if (rowNum > 0)
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "setsuccessScript", "<script>alert('该模版成功设置成为默认打印模版!')</script>", false);
        }
    }
    public void btnNewModel_Click(object sender, EventArgs e) //新建模板
    {
        // Reloads the page with empty modelName and tableId, which Page_Load treats as a new
        // template.
        Response.Redirect("../CommonPage/Default12.aspx?transNo=" + hidTransNo.Text + "&frmId=" + hidFrmId.Text + "&modelName=&tableId=");
    }

    protected void btnDeleteModel_Click(object sender, EventArgs e)
    {
        int result = 0;
        // Values "0" and "99" are the synthetic default entries added by ddlDataBind; the check reads
        // the id DeletePrintModel is given (hidTableId, the open template), not the list's entry.
        int tableId = SIString.TryInt(hidTableId.Text);
        if (tableId == 0 || tableId == 99) //不允许删除缺省模板(不包括缺省模板2)
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "successScript", "<script>alert('缺省模板不能删除!')</script>", false);

        }
        else
        {
            // On success, the startup script clicks the btnHidNewModel button in the browser after
            // the alert.
            result = _commSheetBll.DeletePrintModel(hidFrmId.Text, tableId);
            if (result > 0)
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "successScript", "<script>alert('删除成功!');document.getElementById('btnHidNewModel').click();</script>", false);
            }
            else
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "failScript", "<script>alert('删除失败!')</script>", false);
            }
        }
    }

    protected void ddlModelName_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The placeholder item has an empty value, so choosing it does nothing. Any other choice
        // reloads the page for that template, passing the item's text as modelName and its value
        // as tableId.
        if (ddlModelName.SelectedValue != "")
        {
            Response.Redirect(
            "../CommonPage/Default12.aspx?transNo=" + hidTransNo.Text + "&frmId=" + hidFrmId.Text + "&modelName=" + ddlModelName.SelectedItem.Text + "&tableId=" + ddlModelName.SelectedItem.Value);
        }
    }
    /// <summary>
    /// Appends items without clearing the list, so callers that refill it clear it and add the
    /// placeholder first. Each stored row gives an item with oper_id as its text and table_id as
    /// its value. When any row has default_flag=1, only the stored rows are listed. Otherwise a
    /// built-in default with value "0" comes first.
    /// </summary>
    private void ddlDataBind()
    {
        DropDownList ddlOp = ddlModelName;
        //将已有的模板添加到模板下拉框上，第一个模板作为缺省模板传入表单的tableId为0
        string frmId = Request.QueryString["frmId"].ToString().Trim();
        DataTable dt = _commSheetBll.getPrintDesignModels(frmId);
        DataRow[] dr = dt.Select("default_flag=1");
        if (dr.Length > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ddlOp.Items.Add(new ListItem(dt.Rows[i]["oper_id"].ToString(), dt.Rows[i]["table_id"].ToString()));
            }
        }
        else
        {
            if (dt.Rows.Count > 0)
            {
                ddlOp.Items.Add(new ListItem("缺省模版", "0"));
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ddlOp.Items.Add(new ListItem(dt.Rows[i]["oper_id"].ToString(), dt.Rows[i]["table_id"].ToString()));
                }
            }
            else
            {
                ddlOp.Items.Add(new ListItem("缺省模版", "0"));//如果没有数据显示缺省模板
            }
            // Forms 5201 and 5202 get a second built-in default with value "99", but only when no
            // stored row is marked as default.
            if (frmId == "5201" || frmId == "5202") //门店出库和门店退货多添加个缺省2模板
            {
                ddlOp.Items.Add(new ListItem("缺省模版2", "99"));
            }
        }
    }
    /// <summary>
    /// Save-as always stores the layout under a new id, the largest table_id plus one, with the
    /// name typed in txtTSModelName. It applies the same offset replacement and checkbox flags as
    /// btnSave_Click.
    /// </summary>
    protected void btnToSave_Click(object sender, EventArgs e)
    {
        int rowNum = 0;
        int tableId;
        string frmId = Request.QueryString["frmId"].ToString().Trim();

        DataTable dt = _commSheetBll.getPrintDesignModels(frmId);
        if (dt.Rows.Count > 0)
        {
            tableId = dt.AsEnumerable().Select(t => t.Field<short>("table_id")).Max() + 1;//获取最大的模板ID
        }
        else
        {
            tableId = 1;
        }
        string printModelName = txtTSModelName.Text.Trim();
        string printDesign = hidPrintDesign.Text.Trim();
        string printNewDesign = "";
        if (!string.IsNullOrEmpty(printDesign))//Offset2Top
        {
            //["CText", 1, 1, 1, "", 1, "Offset2Top"
            string[] strArr = printDesign.Split(new string[] { "Offset2Top\"," }, StringSplitOptions.None);
            printNewDesign = strArr[0] + "Offset2Top\",";
            int fstIntStr = strArr[1].IndexOf(')');
            printNewDesign = printNewDesign + txtOffsetTop.Text.ToString().Trim() + strArr[1].Substring(fstIntStr);
            printDesign = printNewDesign;
        }
        string display_head = chkDisplayHead.Checked == true ? "1" : "0";
        string display_pagesum = chkDisplayPageSum.Checked == true ? "1" : "0";
        rowNum = _commSheetBll.InsertPrintDesign(frmId, tableId, printModelName, printDesign,display_head,display_pagesum);

        if (rowNum > 0)
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "successScript", "<script>alert('保存成功!')</script>", false);
            ddlModelName.Items.Clear();
            ddlModelName.Items.Add(new ListItem("----请选择---", ""));
            // Unlike btnSave_Click, this leaves the button states and the open template's fields
            // as they were.
            ddlDataBind();
        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "failScript", "<script>alert('保存失败!')</script>", false);
        }
    }
}
