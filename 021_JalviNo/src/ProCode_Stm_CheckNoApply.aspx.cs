/*
 * Creates a stock-check sheet for a chosen branch and check range, or shows the sheet still
 * awaiting approval for the login branch. On first load BindData fills the branch picker and the
 * range list, offering the whole-store option only when the user's grant passes IsAllGrant or
 * grants are not by class or brand. It then either loads the open sheet and locks the form, or
 * resets the form for entry. Clicking a branch grid row fills the branch boxes on the client, and
 * changing the range enables the code box only for class or brand checks. btnSave_onClick
 * validates the class or brand codes, prunes class lists, inserts a new sheet and locks the form;
 * btnNew_onClick resets the form, and ControlState decides which inputs are editable.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public class ProCode_Stm_CheckNoApply : BasePage
{
    IMCheckInitBll imCheckInitBll = new IMCheckInitBll();
    BDItemClsBll _itemClsBll = new BDItemClsBll();
    BDItemBrandBll _itemBrandBll = new BDItemBrandBll();

    protected HtmlForm form1;
    protected ScriptManager ScriptManager1;
    protected UpdatePanel UpdatePanel1;
    protected HtmlButton btnNew;
    protected HtmlButton btnSave;
    protected HtmlButton btnReturn;
    protected TextBox txtSheetNo;
    protected TextBox txtStatus;
    protected DropDownList ddlOperRange;
    protected TextBox txtBranchMsg;
    protected Button imgBtnBranch;
    protected TextBox txtBranchNo;
    protected TextBox txtBranchName;
    protected TextBox txtClsBrandNo;
    protected Button imgBtnClsBrandNo;
    protected TextBox txtClsBrandName;
    protected TextBox txtRemark;
    protected Panel branchDiv;
    protected TextBox keyWord;
    protected Button btnBranchSearch;
    protected GridViewEx gvBranch;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            BindData();
        }
    }

    private void BindData()
    {
        bindBranch();
        // With DataGrantType "0" the class grant decides, and with "1" the brand grant decides;
        // any other value always offers the whole-store option.
        if (GVar.DataGrantType == "0")
        {
            if (GVar.ItemClsDataGrant.Trim().ToUpper().Equals("ALL") || IsAllGrant("CLS", GVar.ItemClsDataGrant.Trim()))
            {
                ddlOperRange.Items.Add(new ListItem("全场盘点", "0"));
            }
        }
        else if (GVar.DataGrantType == "1")
        {
            if (GVar.ItemBrandDataGrant.Trim().ToUpper().Equals("ALL") || IsAllGrant("BRD", GVar.ItemBrandDataGrant.Trim()))
            {
                ddlOperRange.Items.Add(new ListItem("全场盘点", "0"));
            }
        }
        else
        {
            ddlOperRange.Items.Add(new ListItem("全场盘点", "0"));
        }
        ddlOperRange.Items.Add(new ListItem("单品盘点", "1"));
        ddlOperRange.Items.Add(new ListItem("类别盘点", "2"));
        ddlOperRange.Items.Add(new ListItem("品牌盘点", "3"));
        // The placeholder goes in at index 0 after the other items, so selecting index 0 shows it;
        // its value -1 is treated as no range elsewhere.
        ddlOperRange.Items.Insert(0, new ListItem("--请选择--", "-1"));
        ddlOperRange.SelectedIndex = 0;

        // 判断是否存在未完成的盘点单
        DataTable dt = imCheckInitBll.GetExistsNotApproved(GVar.LoginBranchNo);
        // If several open sheets come back, only the first row is shown.
        if (dt != null && dt.Rows.Count > 0)
        {
            txtSheetNo.Text = dt.Rows[0]["sheet_no"].ToString().Trim();
            txtStatus.Text = "录入";
            // If the stored oper_range is not in the list (for example 0 when the whole-store
            // option was withheld), the placeholder stays selected.
            if (ddlOperRange.Items.FindByValue(dt.Rows[0]["oper_range"].ToString()) != null)
            {
                ddlOperRange.SelectedValue = dt.Rows[0]["oper_range"].ToString();
            }
            txtBranchNo.Text = dt.Rows[0]["branch_no"].ToString();
            txtBranchName.Text = dt.Rows[0]["branch_name"].ToString();
            txtBranchMsg.Text = string.Format("{0}[{1}]", dt.Rows[0]["branch_no"].ToString(), dt.Rows[0]["branch_name"].ToString());
            txtRemark.Text = dt.Rows[0]["memo"].ToString();
            // With the placeholder still selected this is -1, and no case below matches; only
            // class and brand ranges restore the stored check_cls codes.
            int dataItem = Convert.ToInt16(ddlOperRange.SelectedValue);
            // 初始化类别/品牌
            switch ((CheckRange)dataItem)
            {
                case CheckRange.AllCheck:
                case CheckRange.SingleCheck:
                    txtClsBrandNo.Text = "";
                    break;
                case CheckRange.ClassCheck:
                case CheckRange.BrandCheck:
                    txtClsBrandNo.Text = dt.Rows[0]["check_cls"].ToString().Trim();
                    break;
            }
            // An existing open sheet is shown locked, so Save stays disabled until btnNew_onClick
            // resets the form.
            ControlState(SheetState.录入);
        }
        else
        {
            ControlState(SheetState.初始);
        }
    }

    /// <summary>
    /// Rebinds gvBranch with the branches this user may check, optionally filtered by keyword;
    /// BindData calls it with no keyword, and select_OnClick passes the search box text.
    /// </summary>
    private void bindBranch(string keyword = "")
    {
        DataTable dt = null;
        string branchAreaNo = GVar.CBranchAearNo;
        string tradeType = GVar.TradeType;
        // 只能查看本区域内的门店
        if (GVar.IsAreaOper)
        {
            // An area operator logged in at branch 0000 gets the area's branches without a
            // trade-type filter, limited to those whose branch_header is 0000 and sorted by
            // branch_no; other area operators are filtered by trade type.
            if (GVar.LoginBranchNo.Equals("0000"))
            {
                dt = new BDBranchInfoBll().GetBranchForGoodsCheckingByAreaNo(branchAreaNo, "");
                dt = new DataView(dt.Copy(), "branch_header='0000' ", "branch_no", DataViewRowState.CurrentRows).ToTable();
            }
            else
            {
                dt = new BDBranchInfoBll().GetBranchForGoodsCheckingByAreaNo(branchAreaNo, tradeType);
            }
        }
        else
        {
            // Outside area mode, branch 0000 sees every branch only when the isPDorZCbyHead
            // setting is "1"; otherwise the lookup goes by the login branch.
            if (PubClass.GetSystemValue("isPDorZCbyHead", "0") == "1" && GVar.LoginBranchNo.Equals("0000"))
            {
                dt = new BDBranchInfoBll().GetALLBranchForGoodsChecking();
            }
            else
            {
                dt = new BDBranchInfoBll().GetBranchForGoodsChecking(GVar.LoginBranchNo);
            }
        }

        // The search box's hint text counts as no keyword.
        if (keyword == "可输入仓库编码,仓库名称进行查询")
        {
            keyword = string.Empty;
        }
        if (!string.IsNullOrEmpty(keyword))
        {
            // Quotes are doubled for the DataTable.Select string literal, e.g. O'Neil becomes
            // O''Neil; a row matches when either its number or its name contains the keyword.
            keyword = keyword.Replace("'", "''");
            DataRow[] dr = dt.Select("branch_no like '%" + keyword + "%' or branch_name like '%" + keyword + "%'");
            DataTable dtTemp = dt.Clone(); //复制dt的结构，一定要复制结构，不然会报错
            foreach (DataRow row in dr)
            {
                dtTemp.ImportRow(row);
            }
            gvBranch.DataSource = dtTemp;
            gvBranch.DataBind();
        }
        else
        {
            gvBranch.DataSource = dt;
            gvBranch.DataBind();
        }
    }

    protected void btnSave_onClick(object sender, EventArgs args)
    {
        // 类别判断
        if (ddlOperRange.SelectedValue == "2")
        {
            // For a class check the box holds comma-separated class codes. strclsno wraps the list
            // in commas, so each code can be found as ,code, without matching inside a longer
            // code.
            string strtemp = txtClsBrandNo.Text.Trim();
            string strclsno = "," + txtClsBrandNo.Text.Trim() + ",";
            string[] strarr = strtemp.Split(',');
            // A single code is only checked for existence; a list is checked code by code and then
            // pruned.
            if (strarr.Length > 1)
            {
                for (int i = 0; i < strarr.Length; i++)
                {
                    if (strarr[i].Trim() != "")
                    {
                        // Every non-empty code must exist; the first missing one aborts the save.
                        if (!_itemClsBll.Exists(strarr[i].Trim(), "0"))
                        {
                            Alert("不存在对于的类别[" + strarr[i].Trim() + "]，请重新输入或选择！", Page);
                            return;
                        }
                    }
                    // A code is dropped when a shorter code in the list equals its first 2, 4, 6,
                    // 8 or 10 characters. Example: 01,0102,0103 gives ,01,0102,0103,; both 0102
                    // and 0103 find ,01, and are removed, leaving 01. Codes whose length is not 4,
                    // 6, 8, 10 or 12 are kept as typed.
                    if (strarr[i].Trim().Length > 2) //过滤非法数据
                    {
                        switch (strarr[i].Trim().Length)
                        {
                            case 4:
                                if (!strclsno.Contains("," + strarr[i].Trim().Substring(0, 2) + ","))
                                {
                                    // continue keeps this code, because none of its prefixes is in
                                    // the list.
                                    continue;
                                }
                                strclsno = strclsno.Replace("," + strarr[i].Trim() + ",", ",");
                                break;
                            case 6:
                                if (!strclsno.Contains("," + strarr[i].Trim().Substring(0, 2) + ",") && !strclsno.Contains("," + strarr[i].Trim().Substring(0, 4) + ","))
                                {
                                    continue;
                                }
                                strclsno = strclsno.Replace("," + strarr[i].Trim() + ",", ",");
                                break;
                            case 8:
                                if (!strclsno.Contains("," + strarr[i].Trim().Substring(0, 2) + ",") && !strclsno.Contains("," + strarr[i].Trim().Substring(0, 4) + ",") && !strclsno.Contains("," + strarr[i].Trim().Substring(0, 6) + ","))
                                {
                                    continue;
                                }
                                strclsno = strclsno.Replace("," + strarr[i].Trim() + ",", ",");
                                break;
                            case 10:
                                if (!strclsno.Contains("," + strarr[i].Trim().Substring(0, 2) + ",") && !strclsno.Contains("," + strarr[i].Trim().Substring(0, 4) + ",") && !strclsno.Contains("," + strarr[i].Trim().Substring(0, 6) + ",") && !strclsno.Contains("," + strarr[i].Trim().Substring(0, 8) + ","))
                                {
                                    continue;
                                }
                                strclsno = strclsno.Replace("," + strarr[i].Trim() + ",", ",");
                                break;
                            case 12:
                                // This case tests for a present prefix directly instead of using
                                // continue, with the same effect.
                                if (strclsno.Contains("," + strarr[i].Trim().Substring(0, 2) + ",") || strclsno.Contains("," + strarr[i].Trim().Substring(0, 4) + ",") || strclsno.Contains("," + strarr[i].Trim().Substring(0, 6) + ",") || strclsno.Contains("," + strarr[i].Trim().Substring(0, 8) + ",") || strclsno.Contains("," + strarr[i].Trim().Substring(0, 10) + ","))
                                {
                                    strclsno = strclsno.Replace("," + strarr[i].Trim() + ",", ",");
                                }
                                break;
                        }
                    }
                }
            }
            else
            {
                if (!_itemClsBll.Exists(txtClsBrandNo.Text.Trim(), "0"))
                {
                    Alert("不存在对应的类别[" + txtClsBrandNo.Text.Trim() + "]，请重新输入或选择！", Page);
                    return;
                }
            }
            // Strips the wrapping commas, e.g. ,01, becomes 01; the pruned list is written back
            // before the model reads the box.
            txtClsBrandNo.Text = strclsno.Substring(1, strclsno.Length - 2);
        }
        else if (ddlOperRange.SelectedValue == "3")
        {
            // For a brand check each comma-separated entry must exist, including an empty entry
            // such as one left by a trailing comma; brand lists are not pruned.
            string[] arr = txtClsBrandNo.Text.Trim().Split(',');
            foreach (string item in arr)
            {
                if (!_itemBrandBll.Exists(item))
                {
                    Alert("不存在对应的品牌[" + item + "]，请重新输入或选择！", Page);
                    return;
                }
            }
        }
        // A new sheet number with prefix PD is drawn on each save; approve_flag and com_flag start
        // at "0", branch_flag records the login branch, and branch_no is the branch chosen in the
        // picker.
        t_im_check_init model = new t_im_check_init
        {
            sheet_no = PubClass.GetSheetNo("PD"),
            oper_range = ddlOperRange.SelectedValue,
            oper_id = GVar.OperId,
            oper_date = DateTime.Now,
            branch_flag = GVar.LoginBranchNo,
            branch_no = txtBranchNo.Text.Trim(),
            check_cls = txtClsBrandNo.Text.Trim(),
            approve_flag = "0",
            start_time = DateTime.Now,
            com_flag = "0",
            print_num = 0,
            memo = txtRemark.Text.Trim()
        };
        // check_cls longer than 255 characters is refused before the insert.
        if (model.check_cls.Length > 255)
        {
            Alert("保存失败！", Page);
            return;
        }
        // Insert2 also receives the user's grant settings; a result below 1 counts as failure and
        // leaves the form editable.
        if (imCheckInitBll.Insert2(model, GVar.DataGrantType, GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant) < 1)
        {
            Alert("保存失败！", Page);
            return;
        }
        // Locking comes first; ControlState(录入) does not clear text, so the sheet number set next
        // stays in place.
        ControlState(SheetState.录入);
        txtSheetNo.Text = model.sheet_no;
        Alert("保存成功！", Page);
        txtStatus.Text = "录入";
    }

    protected void btnNew_onClick(object sender, EventArgs args)
    {
        // Clears every field and re-enables entry, so another sheet can be created.
        ControlState(SheetState.初始);
    }

    /// <summary>
    /// 改变选择的盘点范围
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlOperRange_OnSelectedIndexChanged(object sender, EventArgs e)
    {
        // The placeholder value -1 is handled by the check below; the switch then sets the code
        // box for real ranges.
        int operRange = Convert.ToInt16(ddlOperRange.SelectedValue);
        if (operRange < 0)
        {
            txtClsBrandNo.Enabled = false;
            txtClsBrandName.Enabled = false;
            imgBtnClsBrandNo.Enabled = false;
            txtClsBrandNo.Text = string.Empty;
            txtClsBrandName.Text = string.Empty;
        }
        switch ((CheckRange)operRange)
        {
            case CheckRange.AllCheck:
            case CheckRange.SingleCheck:
                txtClsBrandNo.Enabled = false;
                txtClsBrandName.Enabled = false;
                imgBtnClsBrandNo.Enabled = false;
                txtClsBrandNo.Text = string.Empty;
                txtClsBrandName.Text = string.Empty;
                break;
            case CheckRange.ClassCheck:
            case CheckRange.BrandCheck:
                txtClsBrandNo.Enabled = true;
                txtClsBrandName.Enabled = true;
                imgBtnClsBrandNo.Enabled = true;
                // The code box is cleared on each change of range, while the name box keeps its
                // text.
                txtClsBrandNo.Text = "";
                break;
        }
    }

    /// <summary>
    /// 初始化、查看状态，控制按钮是否可用
    /// </summary>
    /// <param name="sState"></param>
    private void ControlState(SheetState sState)
    {
        // isDisable is true only in 初始, where it enables Save and the header inputs; in 录入 it is
        // false and they are locked.
        bool isDisable = false;

        switch (sState)
        {
            case SheetState.初始:
                isDisable = true;
                txtStatus.Text = "录入";
                txtSheetNo.Text = string.Empty;
                txtClsBrandNo.Text = string.Empty;
                txtClsBrandName.Text = string.Empty;
                txtRemark.Text = string.Empty;
                // 控制店铺数据
                txtBranchNo.Text = "";
                txtBranchName.Text = "";
                txtBranchMsg.Text = "";
                // -1 clears the selection of the range list.
                ddlOperRange.SelectedIndex = -1;
                txtClsBrandNo.Enabled = false;
                txtClsBrandName.Enabled = false;
                imgBtnClsBrandNo.Enabled = false;
                // The class/brand box stays locked until a class or brand range is picked in
                // ddlOperRange_OnSelectedIndexChanged.
                imgBtnBranch.Enabled = true;
                break;
            case SheetState.录入:
                isDisable = false;
                txtClsBrandNo.Enabled = false;
                txtClsBrandName.Enabled = false;
                imgBtnClsBrandNo.Enabled = false;
                imgBtnBranch.Enabled = false;
                break;
        }
        btnSave.Disabled = !isDisable;
        //控制仓库编码输入框录入状态
        txtBranchNo.Enabled = isDisable;
        txtBranchName.Enabled =isDisable;
        txtBranchMsg.Enabled = isDisable;
        ddlOperRange.Enabled = isDisable;
        txtRemark.Enabled = isDisable;
    }

    /// <summary>
    /// 是否本部或本省所有类别或品牌
    /// </summary>
    /// <param name="type"></param>
    /// <param name="dataGrantStr"></param>
    /// <returns></returns>
    private bool IsAllGrant(string type, string dataGrantStr)
    {
        // Builds a quoted list from the first column of SelectOneItemCls or SelectOneItemBrand and
        // requires the grant string to equal it exactly. Example: rows 01 and 02 give '01','02',
        // so a grant of '01','02' matches but '02','01' or one with spaces does not.
        bool flag = false;
        try
        {
            DataTable dataTable = new DataTable();
            if (type == "CLS")
            {
                dataTable = _itemClsBll.SelectOneItemCls();
            }
            else if (type == "BRD")
            {
                dataTable = _itemBrandBll.SelectOneItemBrand();
            }
            string str = "";
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    if (!string.IsNullOrEmpty(dataTable.Rows[i][0].ToString().Trim()))
                    {
                        str += "'" + dataTable.Rows[i][0].ToString().Trim() + "',";
                    }
                }
                if (!string.IsNullOrEmpty(str))
                {
                    str = str.TrimEnd(',');
                }
            }
            else
            {
                str = "";
            }

            if (dataGrantStr == str)
            {
                flag = true;
            }
            return flag;
        }
        catch (Exception)
        {
            // Any lookup error counts as no full grant, so the whole-store option is withheld.
            return flag;
        }
    }

    protected void select_OnClick(object sender, EventArgs e)
    {
        // The script closes and reopens the branch popup on the client so it shows after this
        // postback, and then the grid is rebound with the typed keyword.
        RegisterJs2("clsModifyopenDiv", "closeDiv('branchDiv');$('#branchDiv').OpenDiv();", Page);
        bindBranch(keyWord.Text.Trim());
    }

    protected void gvBranch_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string mylink = "";
            // Cell text is HTML-decoded and then escaped for the single-quoted script literals
            // built below.
            string branchNo = HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(e.Row.Cells[0].Text.Trim()));
            string branchName = HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(e.Row.Cells[1].Text.Trim()));
            // The click script fills the three branch boxes, with txtBranchMsg in the same
            // no[name] form BindData uses, and then closes the popup.
            mylink += string.Format("$('{0}').val('{1}[{2}]');", "#txtBranchMsg", branchNo, branchName);
            mylink += string.Format("$('{0}').val('{1}');", "#txtBranchNo", branchNo);
            mylink += string.Format("$('{0}').val('{1}');", "#txtBranchName", branchName);
            mylink += "closeDiv('branchDiv');";
            e.Row.Attributes.Add("onclick", mylink);
            e.Row.Cells[0].HorizontalAlign = HorizontalAlign.Center;
        }
    }
}
