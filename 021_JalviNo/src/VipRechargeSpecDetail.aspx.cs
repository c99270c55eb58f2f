/*
 * Edits one VIP recharge special plan: a plan number, a name, a branch list, and a grid of rows.
 * Each row pairs a rule kind (C, B, I, J or S, labelled by GetCheckFlagDesc) and a code with a pay
 * rate. Page_Load reads the mode from the query string ("0" new, "1" edit) and keeps it in
 * hidtxtType, so the save click can choose insert or update. Every handler shares the grid's
 * source table: rows whose check_item_no is empty are free slots, FillEmptyDt is given a capacity
 * of 500, btnAddSpec_Click fills slots through AddSaveSetSpec and GetEmptySpecRow, and
 * btnDelSpec_Click removes a row and refills. InsertOrUpdate validates the input, strips the free
 * slots from a copy and hands master and rows to RMVipSpecSetBll.
 */
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.WebControl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;

public class ProCode_Vip_VipRechargeSpecDetail : BasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.TextBox hidtxtType;
    protected System.Web.UI.WebControls.TextBox txtPlanNo;
    protected System.Web.UI.WebControls.TextBox txtPlanName;
    protected System.Web.UI.WebControls.TextBox txtBranchList;
    protected System.Web.UI.WebControls.DropDownList ddlSaleItems;
    protected Controls_UCBaseCode txtClass;
    protected Controls_UCBaseCode txtBrand;
    protected Controls_UCBaseCode txtItem;
    protected Controls_UCBaseCode txtJici;
    protected Controls_UCBaseCode txtBranch;
    protected System.Web.UI.WebControls.TextBox txtPayRate;
    protected System.Web.UI.WebControls.Button btnAddSpec;
    protected System.Web.UI.WebControls.Button btnDelSpec;
    protected System.Web.UI.UpdatePanel UpdatePanel2;
    protected EVMETOR.WebControl.GridViewEx gvSpec;
    protected System.Web.UI.WebControls.TextBox hidDelTypeNo;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnSave;

    /// <summary>
    /// One business-layer instance per request; it loads the plan in initUpdated and runs Exists,
    /// Insert and Update on save.
    /// </summary>
    RMVipSpecSetBll bll = new RMVipSpecSetBll();

    /// <summary>
    /// Holds the mode for the current request only: it is set from the query string on first load
    /// and from hidtxtType on save, because instance fields do not survive a postback.
    /// </summary>
    string type = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the page type stays registered for AjaxPro
        // client calls.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipRechargeSpecDetail), this.Page);
        if (!IsPostBack)
        {
            // Only the first request sets up the form; a missing or unknown type leaves the fields
            // and the grid untouched.
            type = Request.QueryString["type"];
            // The hidden box carries the mode to the save postback, where btnSave_Click reads it
            // back.
            hidtxtType.Text = type;
            if (type == "0")
            {
                initInserted();
            }
            else if (type == "1")
            {
                string plan_no = Request.QueryString["plan_no"];
                initUpdated(plan_no);
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Any value other than "0" or "1" makes the save click do nothing.
        type = hidtxtType.Text.Trim();
        if (type.Equals("0"))
        {
            InsertOrUpdate(false);
        }
        else if (type.Equals("1"))
        {
            InsertOrUpdate(true);
        }
    }

    /// <summary>
    /// Checks the header fields in order and stops at the first failure with an alert, so no early
    /// return saves anything. Limits after trimming: plan number 1 to 20 characters, name 1 to 50,
    /// branch list 1 to 6000.
    /// </summary>
    public void InsertOrUpdate(bool isUpdate)
    {
        // 方案编号
        string planNo = this.txtPlanNo.Text.Trim();
        if (planNo.Length <= 0)
        {
            BasePage.Alert("必须输入方案编号！", this.Page);
            return;
        }
        if (planNo.Length > 20)
        {
            BasePage.Alert("方案编号超过最大长度[20]！", this.Page);
            return;
        }

        // 方案名称
        string planName = this.txtPlanName.Text.Trim();
        if (planName.Length <= 0)
        {
            BasePage.Alert("必须输入方案名称！", this.Page);
            return;
        }
        if (planName.Length > 50)
        {
            BasePage.Alert("方案名称超过最大长度[50]！", this.Page);
            return;
        }

        // 支持分店
        string strBranchNo = this.txtBranchList.Text.Trim();
        if (strBranchNo.Length <= 0)
        {
            BasePage.Alert("必须选择分店机构！", this.Page);
            return;
        }
        // The branch list is one string, so the 6000 limit counts characters, not branches.
        if (strBranchNo.Length > 6000)
        {
            BasePage.Alert("选择的分店过多，请分单操作！", this.Page);
            return;
        }

        t_rm_vip_specsav_master curMaster = new t_rm_vip_specsav_master();
        curMaster.plan_no = planNo;
        curMaster.plan_name = planName;
        curMaster.branch_no = strBranchNo;
        // Works on a copy, so removing blank slots below does not shrink the table the grid still
        // shows if the save is refused.
        DataTable dtSpec = this.gvSpec.DtSource == null ? null : this.gvSpec.DtSource.Copy();
        if (dtSpec != null && dtSpec.Rows.Count > 0)
        {
            // 验证指定列数据
            decimal decPayRate = 0;
            foreach (DataRow dr in dtSpec.Rows)
            {
                // Only filled rows are checked, and a rate must satisfy 0 < rate <= 100: 100
                // passes, while 0 and 100.5 are refused.
                if (!string.Empty.Equals(dr["check_item_no"].TryStr()))
                {
                    decPayRate = dr["pay_rate"].TryDec();
                    if (decPayRate<=0||decPayRate>100)
                    {
                        BasePage.Alert("付款比例只能输入0(不包含)-100的数字！", this.Page);
                        return;
                    }
                }
            }
            // 删除无效行
            List<DataRow> drList = dtSpec.AsEnumerable().Where(x => string.IsNullOrEmpty(x.Field<string>("check_item_no"))).ToList();
            if (drList != null && drList.Count > 0)
            {
                // A count of exactly 500 blank rows means a full grid with no entries, which is
                // refused. Otherwise every blank row is removed, so only real rules reach the
                // business layer.
                if (drList.Count == 500)
                {
                    BasePage.Alert("专项设定不能为空！", this.Page);
                    return;
                }
                foreach (DataRow dr in drList)
                {
                    dtSpec.Rows.Remove(dr);
                }
            }
        }
        try
        {
            string checkFlag = string.Empty;
            if (isUpdate)
            {
                foreach (DataRow dr in dtSpec.Rows)
                {
                    checkFlag = dr["check_flag"].ToString();
                    // Store rows (S) are always saved with a pay rate of 100, matching the locked
                    // rate box in ddlSaleItems_SelectedIndexChanged, whatever value the grid
                    // holds.
                    if ("S".Equals(checkFlag))
                    {
                        dr["pay_rate"] = 100;
                    }
                }
                // A positive return counts as success. The script then posts back the parent
                // page's btnGetData so it reloads, and closes the dialog.
                if (bll.Update(curMaster, dtSpec) > 0)
                {
                    BasePage.Alert("保存成功！", this.Page);
                    BasePage.RegisterJs("parent.__doPostBack('btnGetData', '');parent.close();", this.Page);
                }
                else
                {
                    BasePage.Alert("保存失败！", this.Page);
                }
            }
            else
            {
                // A new plan is refused when Exists reports its master already stored; edit mode
                // skips this check.
                bool isExists = bll.Exists(curMaster);
                if (isExists)
                {
                    BasePage.Alert("该方案编号已存在，请重新输入！", this.Page);
                    return;
                }
                foreach (DataRow drs in dtSpec.Rows)
                {
                    checkFlag = drs["check_flag"].ToString();
                    if ("S".Equals(checkFlag))
                    {
                        drs["pay_rate"] = 100;
                    }
                }
                if (bll.Insert(curMaster, dtSpec) > 0)
                {
                    BasePage.Alert("保存成功！", this.Page);
                    BasePage.RegisterJs("parent.__doPostBack('btnGetData', '');parent.close();", this.Page);
                }
                else
                {
                    BasePage.Alert("保存失败！", this.Page);
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception from the loops above or from the business layer is shown to the user
            // as alert text.
            BasePage.Alert(ex.Message, this.Page);
            return;
        }
    }

    #region 初始化页面数据
    /// <summary>
    /// 初始化插入页面数据
    /// </summary>
    public void initInserted()
    {
        this.txtPlanNo.Text = string.Empty;
        this.txtPlanName.Text = string.Empty;
        this.txtBranchList.Text = string.Empty;

        FillEmptySpecGridView();
    }

    /// <summary>
    /// 初始化修改页面数据
    /// </summary>
    public void initUpdated(string planNo)
    {
        // Spec rows and the master row are fetched separately; the header fields come from the
        // first row of the master result.
        DataTable dtSpecSet = bll.GetVipSaveSetSpec(planNo);
        DataRow drMasterInfo = bll.GetVipSaveSetByID(planNo).Rows[0];
        this.txtPlanNo.Text = drMasterInfo["plan_no"].ToString();
        this.txtPlanName.Text = drMasterInfo["plan_name"].ToString();
        this.txtBranchList.Text = drMasterInfo["branch_no"].ToString();
        if (dtSpecSet != null && dtSpecSet.Rows.Count > 0)
        {
            // Loaded rows are passed through FillEmptyDt with capacity 500, so the grid has free
            // slots for new entries.
            FillEmptyDt(dtSpecSet, 500);
            this.gvSpec.DtSource = dtSpecSet;
            this.gvSpec.DataTableBing();
        }
        else
        {
            // A plan without spec rows starts with the same empty grid as a new plan.
            FillEmptySpecGridView();
        }
    }
    #endregion

    #region 专项设定
    private DataTable CreateEmptySpecGridView()
    {
        // This schema is shared by new grids and by AddSaveSetSpec. check_flag holds the rule kind
        // letter, and pay_rate is decimal so TryDec comparisons work on it.
        DataTable dt = new DataTable()
        {
            Columns = { 
                {"check_flag", typeof(string)},
                {"check_flag_desc", typeof(string)},
                {"check_item_no", typeof(string)},
                {"check_item_name", typeof(string)},
                {"pay_rate", typeof(decimal)}
            }
        };
        return dt;
    }

    private void FillEmptySpecGridView()
    {
        DataTable dt = CreateEmptySpecGridView();
        // An empty table padded to 500 slots, so GetEmptySpecRow always finds a row to fill on a
        // fresh form.
        FillEmptyDt(dt, 500);
        this.gvSpec.DtSource = dt;
        this.gvSpec.DataTableBing();
    }

    protected void ddlSaleItems_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Shows only the picker that matches the chosen kind. Store (S) also locks the rate box at
        // 100, because the save step forces that value anyway.
        switch (ddlSaleItems.SelectedValue)
        {
            case "C":
                this.txtClass.Visible = true;
                this.txtBrand.Visible = false;
                this.txtItem.Visible = false;
                this.txtJici.Visible = false;
                this.txtBranch.Visible = false;
                this.txtPayRate.Enabled = true;
                break;
            case "B":
                this.txtClass.Visible = false;
                this.txtBrand.Visible = true;
                this.txtItem.Visible = false;
                this.txtJici.Visible = false;
                this.txtBranch.Visible = false;
                this.txtPayRate.Enabled = true;
                break;
            case "I":
                this.txtClass.Visible = false;
                this.txtBrand.Visible = false;
                this.txtItem.Visible = true;
                this.txtJici.Visible = false;
                this.txtBranch.Visible = false;
                this.txtPayRate.Enabled = true;
                break;
            case "J":
                this.txtClass.Visible = false;
                this.txtBrand.Visible = false;
                this.txtItem.Visible = false;
                this.txtJici.Visible = true;
                this.txtBranch.Visible = false;
                this.txtPayRate.Enabled = true;
                break;
            case "S":
                this.txtClass.Visible = false;
                this.txtBrand.Visible = false;
                this.txtItem.Visible = false;
                this.txtJici.Visible = false;
                this.txtBranch.Visible = true;
                this.txtPayRate.Text = "100";
                this.txtPayRate.Enabled = false;
                break;
            // An unknown value leaves visibility and the rate box as they were.
            default:
                break;
        }
    }

    protected void btnAddSpec_Click(object sender, EventArgs e)
    {
        string strTypeNo = string.Empty;
        string strTypeName = string.Empty;
        // The selected kind decides which picker supplies the comma-separated codes (objNo) and
        // names (objName).
        string strSaleKeyValue = this.ddlSaleItems.SelectedValue;
        switch (strSaleKeyValue)
        {
            case "C":
                strTypeNo = this.txtClass.objNo.Text.Trim();
                strTypeName = this.txtClass.objName.Text.Trim();
                break;
            case "B":
                strTypeNo = this.txtBrand.objNo.Text.Trim();
                strTypeName = this.txtBrand.objName.Text.Trim();
                break;
            case "I":
                strTypeNo = this.txtItem.objNo.Text.Trim();
                strTypeName = this.txtItem.objName.Text.Trim();
                break;
            case "J":
                strTypeNo = this.txtJici.objNo.Text.Trim();
                strTypeName = this.txtJici.objName.Text.Trim();
                break;
            case "S":
                strTypeNo = this.txtBranch.objNo.Text.Trim();
                strTypeName = this.txtBranch.objName.Text.Trim();
                break;
            default:
                break;
        }
        // Nothing picked, or a kind with no matching case, stops here with an alert.
        if (string.IsNullOrEmpty(strTypeNo))
        {
            BasePage.Alert("编码不能为空，请重新选择！", this.Page);
            return;
        }
        // 如果不是品牌只取一层（品牌可设置是否只取一层）
        string[] arrTypeNo = strTypeNo.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        // The brand_one_level_6bit system value decides whether brands are treated as a code
        // hierarchy. When it is not "1", brands are pruned and overlap-checked like categories.
        bool isTopLevel = PubClass.GetSystemValue("brand_one_level_6bit", "0") == "1";
        if (strSaleKeyValue == "C" || (strSaleKeyValue == "B" && !isTopLevel))
        {
            string[] arrTypeName = strTypeName.Split(',');
            // Keeps a code only when no other picked code is a strict prefix of it, so descendants
            // of a picked parent are dropped: codes "01,0101,02" keep indexes 0 and 2, giving
            // "01,02".
            List<int> keptIndexes = Enumerable.Range(0, arrTypeNo.Length).Where(i => !arrTypeNo.Any(y => arrTypeNo[i].StartsWith(y) && !arrTypeNo[i].Equals(y))).ToList();
            strTypeNo = string.Join(",", keptIndexes.Select(i => arrTypeNo[i]));
            // Names are kept by the same indexes, and indexes with no matching name are skipped,
            // so the two lists stay aligned by position.
            strTypeName = string.Join(",", keptIndexes.Where(i => i < arrTypeName.Length).Select(i => arrTypeName[i]));
        }
        // 付款比例
        string payRate = this.txtPayRate.Text.Trim();
        decimal decPayRate = 0;
        // Unparsable text leaves the rate at 0, and only 0 is refused here; the (0, 100] range is
        // enforced for filled rows in InsertOrUpdate.
        decimal.TryParse(payRate, out decPayRate);
        if (decPayRate == 0)
        {
            BasePage.Alert("付款比例只能输入0(不包含)-100的数字，请重新输入！", this.Page);
            return;
        }
        // 控制行数/验证重复/验证上级
        DataTable dt = this.gvSpec.DtSource;
        // The duplicate and limit scan runs only when the grid holds at least 500 rows.
        if (dt != null && dt.Rows.Count >= 500)
        {
            int iNullRows = 0;
            string strTypeNo2 = string.Empty;
            foreach (DataRow dr in dt.Rows)
            {
                // Blank slots are ignored, and only rows of the same kind are compared for
                // duplicates.
                strTypeNo2 = dr["check_item_no"].TryStr();
                if (!string.Empty.Equals(strTypeNo2))
                {
                    if (strSaleKeyValue.Equals(dr["check_flag"]))
                    {
                        // For hierarchical kinds, overlap in either direction counts as a
                        // duplicate, and it is tested against the unpruned arrTypeNo: with "01" in
                        // the grid, adding "0102" alerts that [01] is repeated.
                        if (strSaleKeyValue == "C" || (strSaleKeyValue == "B" && !isTopLevel))
                        {
                            // 如果是类别或者不限制品牌
                            if (arrTypeNo.Any(x => x.StartsWith(strTypeNo2) || strTypeNo2.StartsWith(x)))
                            {
                                BasePage.Alert(string.Format("编码[{0}]重复！", strTypeNo2), this.Page);
                                return;
                            }
                        }
                        else if (strTypeNo.Split(',').Contains(strTypeNo2))
                        {
                            // Non-hierarchical kinds clash only on an exact code match against the
                            // pruned list.
                            BasePage.Alert(string.Format("编码[{0}]重复！", strTypeNo2), this.Page);
                            return;
                        }
                    }
                    // Counts filled rows of every kind, despite the name.
                    iNullRows++;
                }
            }
            // With 500 filled rows there is no free slot, so the add is refused.
            if (iNullRows >= 500)
            {
                BasePage.Alert("最多添加500条记录！", this.Page);
                return;
            }
        }
        // The picker and rate box are cleared only after the add; any alert above leaves the input
        // in place for correction.
        this.AddSaveSetSpec(strTypeNo, strTypeName, decPayRate, strSaleKeyValue);
        this.ClearSaveSetSpec();
    }

    /// <summary>
    /// 清空专项设定数据
    /// </summary>
    private void ClearSaveSetSpec()
    {
        // Clears the code, name and display boxes of the active picker only.
        switch (ddlSaleItems.SelectedValue)
        {
            case "C":
                this.txtClass.objNo.Text = string.Empty;
                this.txtClass.objName.Text = string.Empty;
                this.txtClass.objTextShow.Text = string.Empty;
                break;
            case "B":
                this.txtBrand.objNo.Text = string.Empty;
                this.txtBrand.objName.Text = string.Empty;
                this.txtBrand.objTextShow.Text = string.Empty;
                break;
            case "I":
                this.txtItem.objNo.Text = string.Empty;
                this.txtItem.objName.Text = string.Empty;
                this.txtItem.objTextShow.Text = string.Empty;
                break;
            case "J":
                this.txtJici.objNo.Text = string.Empty;
                this.txtJici.objName.Text = string.Empty;
                this.txtJici.objTextShow.Text = string.Empty;
                break;
            case "S":
                this.txtBranch.objNo.Text = string.Empty;
                this.txtBranch.objName.Text = string.Empty;
                this.txtBranch.objTextShow.Text = string.Empty;
                break;
            default:
                break;
        }
        // The rate box returns to its default of 100.
        this.txtPayRate.Text = "100";
    }

    /// <summary>
    /// 添加专项设定数据
    /// </summary>
    /// <param name="typeNo">编码</param>
    /// <param name="typeName">名称</param>
    /// <param name="decPayRate">付款比例</param>
    /// <param name="saleKey">销售类型</param>
    private void AddSaveSetSpec(string typeNo, string typeName, decimal decPayRate, string saleKey)
    {
        // A null source is replaced by an empty table. GetEmptySpecRow still reads the grid's own
        // source, so a code gets written only where that source has a blank slot.
        DataTable dtSpecGlv = this.gvSpec.DtSource;
        if (dtSpecGlv == null)
        {
            dtSpecGlv = CreateEmptySpecGridView();
        }
        string[] arrTypeNo = typeNo.Split(new char[] { ',' });
        string[] arrTypeName = typeName.Split(',');
        // Pairs codes with names by position and stops at the shorter list, so surplus codes
        // without names are ignored.
        int iForLoop = Math.Min(arrTypeNo.Length, arrTypeName.Length);
        bool fillFlag = false;
        for (int i = 0; i < iForLoop; i++)
        {
            if (!string.IsNullOrEmpty(arrTypeNo[i]))
            {
                // A code already present under the same kind is skipped without an alert;
                // btnAddSpec_Click alerts only in its own scan.
                if (!dtSpecGlv.AsEnumerable().Any(x => saleKey.Equals(x.Field<string>("check_flag")) && arrTypeNo[i] == x.Field<string>("check_item_no")))
                {
                    if (!fillFlag)
                    {
                        fillFlag = true;
                    }
                    // A null result means no blank slot remains, and that code is dropped without
                    // a message.
                    DataRow erSpec = GetEmptySpecRow();
                    if (erSpec != null)
                    {
                        erSpec["check_flag"] = saleKey;
                        erSpec["check_flag_desc"] = GetCheckFlagDesc(saleKey);
                        erSpec["check_item_no"] = arrTypeNo[i];
                        erSpec["check_item_name"] = arrTypeName[i];
                        erSpec["pay_rate"] = decPayRate;
                    }
                }
            }
        }
        // The grid is rebound only when at least one new code was tried, so an add made up only of
        // duplicates leaves the display as it was.
        if (fillFlag)
        {
            this.gvSpec.DtSource = dtSpecGlv;
            this.gvSpec.DataTableBing();
        }
    }

    /// <summary>
    /// 根据销售类型返回字符串描述
    /// </summary>
    /// <param name="saleKey"></param>
    /// <returns></returns>
    private string GetCheckFlagDesc(string saleKey)
    {
        // Supplies the check_flag_desc label for a kind letter; an unknown letter gives an empty
        // label.
        switch (saleKey)
        {
            case "C":
                return "类别";
            case "B":
                return "品牌";
            case "I":
                return "商品";
            case "J":
                return "计次";
            case "S":
                return "门店";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 获取第一条空行，如果没有找到返回null
    /// </summary>
    /// <returns></returns>
    private DataRow GetEmptySpecRow()
    {
        // Scans in row order, so new entries fill the topmost free slot first.
        DataTable dtSaveSetSpec = this.gvSpec.DtSource;
        if (dtSaveSetSpec != null && dtSaveSetSpec.Rows.Count > 0)
        {
            foreach (DataRow dr in dtSaveSetSpec.Rows)
            {
                if (string.Empty.Equals(dr["check_item_no"].TryStr()))
                {
                    return dr;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 删除对应行
    /// </summary>
    protected void btnDelSpec_Click(object sender, EventArgs e)
    {
        string[] arr;
        DataTable dtSaveSetCategory;
        DataRow dr;

        // The hidden box is expected to hold "itemNo|kind", for example "0101|C".
        string strObj = this.hidDelTypeNo.Text.Trim();

        if (string.IsNullOrEmpty(strObj))
        {
            BasePage.Alert("请选择要删除的数据行！", this.Page);
            return;
        }

        arr = strObj.Split('|');

        // Text with fewer than two parts is ignored without an alert.
        if (arr.Length < 2)
        {
            return;
        }

        dtSaveSetCategory = this.gvSpec.DtSource;
        if (dtSaveSetCategory != null && dtSaveSetCategory.Rows.Count > 0)
        {
            // Removes only the first row whose item number matches arr[0] and whose kind matches
            // arr[1].
            dr = dtSaveSetCategory.AsEnumerable().Where(x => arr[1].Equals(x.Field<string>("check_flag")) && arr[0].Equals(x.Field<string>("check_item_no"))).FirstOrDefault();
            if (dr != null)
            {
                dtSaveSetCategory.Rows.Remove(dr);
                // After the removal the table goes back through FillEmptyDt with capacity 500, so
                // the grid keeps its free slots.
                FillEmptyDt(dtSaveSetCategory, 500);
                this.gvSpec.DtSource = dtSaveSetCategory;
                this.gvSpec.DataTableBing();
            }
        }
    }
    #endregion

    protected void gvSpec_CellEdit(object sender, GridViewCellEventArgs e)
    {

    }
}
