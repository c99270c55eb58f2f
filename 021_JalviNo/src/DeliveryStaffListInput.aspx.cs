/*
 * Loads and saves one delivery staff member and the delivery areas linked to them. On the first
 * request the query string's type and id are kept in ViewState. In update mode the stored staff
 * row and its area ids fill the form, with the area ids joined by '|'. Saving in create mode
 * checks the branch and each area, inserts the staff row, then inserts one area link per id.
 * Update mode instead upserts each entered area, updates the staff row and deletes links to areas
 * dropped from the list. Afterwards the form is either cleared for the next entry or the parent
 * window is refreshed and closed.
 */
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// 送奶员信息录入
/// </summary>
public class ProCode_Rtm_DeliveryStaffListInput : BasePage
{
    protected UpdatePanel UpdatePanel1;
    protected Controls_UCBranchNo txtBranchNo;
    protected TextBox txtCodeID;
    protected TextBox txtName;
    protected TextBox txtRate;
    protected DropDownList ddlStatus;
    protected TextBox txtBranchList;
    protected TextBox txtMemo;
    protected CheckBox chkInsert;
    protected Label lbInfo;
    protected Button btnSave;
    protected Button btnClose;

    /// <summary>
    /// rmSalemanBll reads and writes staff rows, _supBll confirms that an area exists as kind "C",
    /// and _bll2 owns the staff-to-area links that are checked, inserted, upserted and deleted on
    /// save.
    /// </summary>
    RMDeliveryStaffListBll rmSalemanBll = new RMDeliveryStaffListBll();
    BDBranchInfoBll _branchBll = new BDBranchInfoBll();
    BDSupcustClsBll _supBll = new BDSupcustClsBll();
    BDDeliveryStaffAreaBll _bll2 = new BDDeliveryStaffAreaBll();

    /// <summary>
    /// 0.新增1.修改
    /// </summary>
    public int OperType
    {
        // When no type was passed the page acts in update mode; a stored value that is not numeric
        // makes Convert.ToInt16 throw.
        get { if (ViewState["OperType"] == null) { return (int)Const.UI_OperatorType.UPDATE; } return Convert.ToInt16(ViewState["OperType"].ToString()); }
    }

    /// <summary>
    /// 销售员编号
    /// </summary>
    public string SaleId
    {
        // Falls back to an empty string when no id was passed, so update mode then looks up
        // SelectById("").
        get { return ViewState["SaleID"] == null ? "" : ViewState["SaleID"].ToString(); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request; postbacks keep the values through ViewState, and
        // adding the status items again would duplicate them.
        if (!Page.IsPostBack)
        {
            if (Request.QueryString["type"] != null)
            {
                ViewState["OperType"] = Request.QueryString["type"];
            }
            if (Request.QueryString["id"] != null)
            {
                ViewState["SaleID"] = Request.QueryString["id"];
            }
            // Status values "1" and "0" map to is_use true and false here and in GetEnityModel.
            ddlStatus.Items.Add(new ListItem("正常", "1"));
            ddlStatus.Items.Add(new ListItem("禁用", "0"));
            if (OperType == (int)Const.UI_OperatorType.UPDATE)//如果是修改
            {
                // In update mode the continue-entry box is forced off, so a successful save closes
                // the window instead of clearing the form.
                chkInsert.Checked = false;
                chkInsert.Enabled = false;
                // If no row matches, the form stays blank and OpenFrom() is not registered.
                DataTable dt = rmSalemanBll.SelectById(SaleId);
                if (dt.Rows.Count > 0)
                {
                    txtBranchNo.objNo.Text = SIString.TryStr(dt.Rows[0]["branch_no"]).Trim();
                    txtBranchNo.SetColName(txtBranchNo.objNo.Text);
                    // The display text is the branch number in brackets followed by its name, e.g.
                    // "[001]" plus the name returned by GetBranchName.
                    txtBranchNo.objTextShow.Text = "[" + dt.Rows[0]["branch_no"].ToString() + "]" + _branchBll.GetBranchName(dt.Rows[0]["branch_no"].ToString());

                    txtCodeID.Text = SIString.TryStr(dt.Rows[0]["id"]).Trim();
                    txtName.Text = SIString.TryStr(dt.Rows[0]["name"]).Trim();
                    txtRate.Text = PubClass.FormatRate(SIString.TryStr(dt.Rows[0]["return_rate"]).Trim());
                    ddlStatus.SelectedValue = Convert.ToBoolean(dt.Rows[0]["is_use"])?"1":"0";
                    txtMemo.Text = SIString.TryStr(dt.Rows[0]["memo"]).Trim();
                    // The branch can only be changed when system value u_saleman_branch is "1";
                    // the same switch chooses NewUpdate or Update on save.
                    if (PubClass.GetSystemValue("u_saleman_branch") != "1")
                    {
                        txtBranchNo.ctlEnabled = false;
                    }
                    DataTable dtArea = _bll2.GetInfo(txtCodeID.Text.Trim());
                    if (dtArea.Rows.Count > 0)
                    {
                        // Builds the '|' list from all area rows: rows A01 and A02 give
                        // "A01|A02|", and dropping the last character leaves "A01|A02", which
                        // btnSave_Click splits back apart.
                        foreach (DataRow row in dtArea.Rows)
                        {
                            var count = dtArea.Rows.Count;
                            string str = "";
                            for (int i = 0; i < count; i++)
                            {
                                str = str + dtArea.Rows[i]["area_id"].ToString() + "|";
                            }
                            str = str.Substring(0, str.Length - 1);
                            txtBranchList.Text = str;
                        }
                    }
                    // The staff id keys both SelectById and the area links, so it is locked once a
                    // record is loaded.
                    txtCodeID.Enabled = false;
                    // Calls the client function OpenFrom() once the record has loaded.
                    ScriptManager.RegisterStartupScript(this, this.Page.GetType(), "show", "OpenFrom();", true);
                }
            }
        }
    }

    /// <summary>
    /// 保存送奶员
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (OperType == (int)Const.UI_OperatorType.CREATE)//如果是新增
        {
            t_rm_delivery_staff model = GetEnityModel();
            model.create_datetime = DateTime.Now;
            model.last_modify_datetime = DateTime.Now;

            // An empty branch is rejected before any database work; the value "ALL" skips the
            // existence and distribution-center checks.
            if (model.branch_no == string.Empty)
            {
                BasePage.Alert("分店还未选择，请选择！", this.Page);
                ScriptManager.RegisterStartupScript(this, this.UpdatePanel1.GetType(), "show", "OpenFrom();", true);
                return;
            }
            var branchInfo = new BDBranchInfoBll();
            if (model.branch_no != "ALL")
            {
                if (!branchInfo.Exists(SIString.TryStr(model.branch_no).Trim()))
                {
                    BasePage.Alert("分店[" + model.branch_no + "]不存在，请选择！", this.Page);
                    return;
                }
                if (branchInfo.ExistsCenter(SIString.TryStr(model.branch_no).Trim()))
                {
                    BasePage.Alert("分店[" + model.branch_no + "]为配送中心，请重新选择！", this.Page);
                    return;
                }
            }

            // First pass: every entered area must exist as kind "C" and must have no existing
            // staff link; any failure stops the save before anything is written.
            if (txtBranchList.Text.Trim() != "")
            {
                foreach (string idValue in txtBranchList.Text.Trim().Split('|'))
                {
                    if (!_supBll.Exists(idValue, "C"))
                    {
                        BasePage.Alert("区域不存在，请输入！", this.Page);
                        txtBranchList.Focus();
                        return;
                    }
                    if (_bll2.Exists(idValue))
                    {
                        BasePage.Alert("区域:" + idValue + "有其他送奶员，不允许保存！", this.Page);
                        return;
                    }
                }
            }

            // A result above zero means the staff row was inserted; zero or less is reported as an
            // existing staff id and the form is reopened.
            int intFlag = rmSalemanBll.InsertPart(model);

            if (intFlag > 0)
            {
                var staffid = txtCodeID.Text.Trim();
                string areaids = txtBranchList.Text.Trim();
                bool result = true;
                if (txtBranchList.Text.Trim() != "")
                {
                    string[] id = txtBranchList.Text.Trim().Split('|');
                    int[] lists = new int[id.Length];
                    int i = 0;
                    foreach (string idValue in id)
                    {
                        BDSupcustClsBll clsbll = new BDSupcustClsBll();
                        if (!clsbll.Exists(idValue, "C"))
                        {
                            BasePage.Alert("区域不存在，请输入！", this.Page);
                            txtBranchList.Focus();                           
                            return;
                        }
                        if (_bll2.Exists(idValue))
                        {
                            lists[i] = 1;
                        }
                        i++;
                    }

                    // All links go to InsertList in one call in the entered order; a false result
                    // shows the failure message and keeps the form open.
                    List<t_bd_delivery_staff_area> list = new List<t_bd_delivery_staff_area>();
                    for (int t = 0; t < lists.Length; t++)
                    {
                        if (lists[t] == 1)
                        {
                            BasePage.Alert("区域:" + id[t] + "有其他送奶员，不允许保存！", this.Page);
                            list = null;
                            return;
                        }
                        else
                        {
                            t_bd_delivery_staff_area model2 = new t_bd_delivery_staff_area();
                            model2.area_id = id[t];
                            model2.delivery_staff_id = txtCodeID.Text.Trim();
                            list.Add(model2);
                        }
                    }
                    result = _bll2.InsertList(list);
                    if (!result)
                    {
                        BasePage.Alert("新增失败!", this.Page);
                        return;
                    }
                }
                BasePage.Alert("保存成功!", this.Page);
                // With the continue box ticked the form is cleared for another entry; otherwise
                // the parent grid is refreshed and the dialog closed.
                if (chkInsert.Checked)
                {
                    ClearForm();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.UpdatePanel1.GetType(), "show", "parent.ExecFunRefresh();parent.close();", true);//关闭当前
                }
            }
            else
            {
                BasePage.Alert("送奶员[" + model.id + "]已存在，请检查！", this.Page);
                ScriptManager.RegisterStartupScript(this, this.UpdatePanel1.GetType(), "show", "OpenFrom();", true);
            }
        }
        else
        {
            //修改
            var branchInfo = new BDBranchInfoBll();
            // In update mode the branch is always checked, and "ALL" gets no exemption here.
            if (!branchInfo.Exists(SIString.TryStr(txtBranchNo.objNo.Text.Trim()).Trim()))
            {
                BasePage.Alert("分店[" + txtBranchNo.objNo.Text.Trim() + "]不存在，请选择！", this.Page);
                return;
            }
            if (branchInfo.ExistsCenter(SIString.TryStr(txtBranchNo.objNo.Text.Trim()).Trim()))
            {
                BasePage.Alert("分店[" + txtBranchNo.objNo.Text.Trim() + "]为配送中心，请重新选择！", this.Page);
                return;
            }
            // Only an existing staff row is updated; if none is found nothing is saved and no
            // success message appears, but the clear/close step still runs.
            DataTable dt = rmSalemanBll.SelectById(SaleId);
            if (dt.Rows.Count > 0)
            {
                t_rm_delivery_staff model = GetEnityModel();
                model.last_modify_datetime = DateTime.Now;

                // Empty segments such as the middle of "A01||A02" are skipped. For each other id,
                // UpdateOrIns writes the link and returns its message through error; the first
                // failure stops the loop and the staff update, and links written before it remain.
                if (txtBranchList.Text.Trim() != "")
                {
                    string[] listValues = txtBranchList.Text.Trim().Split('|');
                    int[] lists = new int[listValues.Length];
                    int i = 0;
                    foreach (string listValue in listValues)
                    {
                        BDSupcustClsBll clsbll = new BDSupcustClsBll();
                        if (!string.IsNullOrEmpty(listValue))
                        {
                            if (!clsbll.Exists(listValue, "C"))
                            {
                                BasePage.Alert("区域不存在，请输入！", this.Page);
                                txtBranchList.Focus();
                                return;
                            }
                            t_bd_delivery_staff_area model2 = new t_bd_delivery_staff_area();
                            model2.area_id = listValue;
                            model2.delivery_staff_id = txtCodeID.Text.Trim();
                            string error = "保存失败";
                            if (!_bll2.UpdateOrIns(model2, ref error))
                            {
                                BasePage.Alert(error, this.Page);
                                lists[i] = 1;
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // An empty area list removes all of the staff member's links before the staff
                    // row is updated.
                    var deleted = _bll2.DeleteByStaffId(txtCodeID.Text.Trim());
                    if (!deleted)
                    {
                        BasePage.Alert("保存失败!", this.Page);
                        return;
                    }
                }

                if (PubClass.GetSystemValue("u_saleman_branch") == "1")
                {
                    rmSalemanBll.NewUpdate(model);
                }
                else
                {
                    rmSalemanBll.Update(model);
                }

                // Deletes links to areas no longer in the list. Example: stored A01, A02 and A03
                // with "A01|A03" entered gives Except = {A02}, so Delete("A02") runs; a result of
                // zero or less stops with an error.
                if (txtBranchList.Text.Trim() != "")
                {
                    DataTable dtls = _bll2.GetInfo(txtCodeID.Text.Trim());
                    List<string> list = new List<string>();
                    if (dtls.Rows.Count > 0)
                    {
                        foreach (DataRow row in dtls.Rows)
                        {
                            list.Add(row["area_id"].ToString());
                        }

                        string[] ids = txtBranchList.Text.Trim().Split('|');
                        List<string> list1 = ids.ToList();
                        list = list.Except(list1).ToList();
                        foreach (var ids1 in list)
                        {
                            var result = _bll2.Delete(ids1);
                            if (result <= 0)
                            {
                                BasePage.Alert("区域更新失败!", this.Page);
                                return;
                            }
                        }
                    }
                }
                BasePage.Alert("保存成功!", this.Page);
            }

            // This runs whether or not the staff row was found.
            if (chkInsert.Checked)
            {
                ClearForm();
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.UpdatePanel1.GetType(), "show", "parent.ExecFunRefresh();parent.close();", true);//关闭当前
            }
        }
    }

    /// <summary>
    /// Copies the form into a staff model; TryDec parses the rate, and the caller sets the
    /// timestamps.
    /// </summary>
    private t_rm_delivery_staff GetEnityModel()
    {
        t_rm_delivery_staff model = new t_rm_delivery_staff();
        model.branch_no = txtBranchNo.objNo.Text.Trim();
        model.id = txtCodeID.Text.Trim();
        model.name = txtName.Text.Trim();
        model.return_rate = SIString.TryDec(txtRate.Text.Trim());
        model.is_use = ddlStatus.SelectedValue == "1";
        model.memo = txtMemo.Text.Trim();
        return model;
    }

    /// <summary>
    /// 清空控件
    /// </summary>
    private void ClearForm()
    {
        // Clears the inputs and resets the rate to "0.00". SaleID is emptied and OperType set to
        // "0", so OperType no longer falls back to UPDATE and the next save takes the branch whose
        // constant equals 0.
        txtBranchNo.objNo.Text = string.Empty;
        txtBranchNo.objName.Text = string.Empty;
        txtBranchNo.objTextShow.Text = string.Empty;

        txtCodeID.Text = string.Empty;
        txtName.Text = string.Empty;
        txtRate.Text = "0.00";
        txtMemo.Text = string.Empty;
        txtBranchList.Text = string.Empty;
        ViewState["SaleID"] = "";
        ViewState["OperType"] = "0";
    }

    /// <summary>
    /// For each entered area id, this reads that area's zone rows and copies them into a table with
    /// the same columns as the first id's result.
    /// </summary>
    public void GetData()
    {
        if (txtBranchList.Text.Trim() != "")
        {
            string[] id = txtBranchList.Text.Trim().Split('|');
            DataTable dt = _supBll.SelectZoneByClsNo(id[0]).Clone();
            foreach (string idValue in id)
            {
                DataTable dt2 = _supBll.SelectZoneByClsNo(idValue);
                if (dt2.Rows.Count > 0&&dt2 != null)
                {
                    var newRow = new object[dt.Columns.Count];
                    for (int i = 0; i < dt2.Rows.Count; i++)
                    {
                        // The one newRow array is reused for every row; Rows.Add(object[]) builds
                        // a new row from the values, so later copies do not change rows already
                        // added.
                        dt2.Rows[i].ItemArray.CopyTo(newRow, 0);
                        dt.Rows.Add(newRow);
                    }
                }
            }
        }
    }

    protected void txtBranchList_TextChanged(object sender, EventArgs e)
    {
    }

}
