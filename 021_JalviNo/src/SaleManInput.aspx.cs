/*
 * Backs a form for adding or editing one salesman record. The first request copies the
 * query-string type and id into ViewState, and OperType and SaleId read them back on every
 * postback. In edit mode the form is filled from the stored row. On save, insert mode checks the
 * branch and inserts, while edit mode updates. The page then either clears the form for another
 * insert, with ClearForm switching OperType to 0, or refreshes the parent and closes this window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System.Data;

using EVMETOR.Common;

/// <summary>
/// 销售员设置操作
/// </summary>
public partial class ProCode_Rtm_SaleManInput : BasePage
{
    /// <summary>
    /// 销售员业务对象
    /// </summary>
    private RMSalemanBll rmSalemanBll = new RMSalemanBll();

    /// <summary>
    /// 机构业务对象
    /// </summary>
    private BDBranchInfoBll _branchBll = new BDBranchInfoBll();

    /// <summary>
    /// 操作类型
    /// </summary>
    public int OperType
    {
        // Falls back to 1 when no type was passed, so the page opens in edit mode by default. In
        // btnSave_Click only 0 means insert; any other value edits.
        get
        {
            if (ViewState["OperType"] == null)
            {
                return 1;
            }
            else
            {
                return Convert.ToInt16(ViewState["OperType"].ToString());
            }
        }
    }

    /// <summary>
    /// 销售员编号
    /// </summary>
    public string SaleId
    {
        get
        {
            if (ViewState["SaleID"] == null)
            {
                return "";
            }
            else
            {
                return ViewState["SaleID"].ToString();
            }
        }
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Query values are copied only on the first request, so a postback does not overwrite the
        // ViewState that ClearForm later resets.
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

            // Status 0 is normal (正常) and 1 is disabled (禁用); the stored sale_status is matched
            // against these values.
            ddlStatus.Items.Add(new ListItem("正常", "0"));
            ddlStatus.Items.Add(new ListItem("禁用", "1"));
            this.txtRate.Text = "0.00";

            // In edit mode the keep-adding box is forced off and disabled, so a save here ends by
            // closing the window rather than clearing the form.
            if (OperType == 1)
            {
                this.chkInsert.Checked = false;
                this.chkInsert.Enabled = false;
                DataTable dtSales = rmSalemanBll.SelectById(SaleId);
                if (dtSales.Rows.Count > 0)
                {
                    txtBranchNo.objNo.Text = SIString.TryStr(dtSales.Rows[0]["branch_no"]).Trim();
                    txtBranchNo.SetColName(txtBranchNo.objNo.Text);
                    txtBranchNo.objTextShow.Text = "[" + dtSales.Rows[0]["branch_no"].ToString()
                                                     + "]"
                                                     + _branchBll.GetBranchName(dtSales.Rows[0]["branch_no"].ToString());

                    txtCodeID.Text = SIString.TryStr(dtSales.Rows[0]["sale_id"]).Trim();
                    txtName.Text = SIString.TryStr(dtSales.Rows[0]["sale_name"]).Trim();
                    txtRate.Text = PubClass.FormatRate(SIString.TryStr(dtSales.Rows[0]["return_rate"]).Trim());
                    ddlStatus.SelectedValue = SIString.TryStr(dtSales.Rows[0]["sale_status"]).Trim();
                    txtMemo.Text = SIString.TryStr(dtSales.Rows[0]["memo"]).Trim();
                    // The salesman code is the key being edited, so it is locked.
                    txtCodeID.Enabled = false;
                    ScriptManager.RegisterStartupScript(this, this.Page.GetType(), "show", "OpenFrom();", true);
                }
            }
        }
    }
    
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Rejects a null model, and any record with sale_id 9999 whose status is not 0. It is
        // applied only in the edit branch, so inserts are not checked by it.
        Predicate<t_rm_saleman> isValidSaleInfo = (info) =>
        {
            if (info == null) return false;
            if (SIString.TryStr(info.sale_id).Equals("9999") &&
                SIString.TryInt(info.sale_status) != 0)
            {
                return false; //全部营业员不允许禁用
            }

            return true;
        };

        t_rm_saleman model;
        if (OperType == 0)
        {
            model = GetEnityModel();
            // The branch is required for inserts. After the alert, the startup script reopens the
            // client form so the user can correct it.
            if (model.branch_no == string.Empty)
            {
                Alert("分店还未选择，请选择！", this.Page);
                ScriptManager.RegisterStartupScript(this, UpdatePanel1.GetType(), "show", "OpenFrom();", true);
                return;
            }

            BDBranchInfoBll branchbll = new BDBranchInfoBll();
            // ALL skips the existence check; any other branch number must exist.
            if (model.branch_no != "ALL" && !branchbll.Exists(SIString.TryStr(model.branch_no).Trim()))
            {
                Alert("分店[" + model.branch_no + "]不存在，请选择！", this.Page);
                return;
            }
            //分店必须选择下属分店
            bool isJoinType = PubClass.GetSystemValue("jm_sale_man_manage") == "1";
            // Applies only when system value jm_sale_man_manage is 1 and the login branch's trade
            // type is 1. A branch other than the login branch is then accepted only if its head
            // branch is the login branch.
            if(isJoinType)
            {    
                string tradeType = _branchBll.GetTradeType(GVar.LoginBranchNo);
                if (tradeType == "1" &&
                    txtBranchNo.objNo.Text.Trim() != GVar.LoginBranchNo)
                {
                    string headBranchNo = _branchBll.GetBranchHeader(txtBranchNo.objNo.Text.Trim());
                    if (headBranchNo != GVar.LoginBranchNo)
                    {
                        Alert("加盟总部仅允许添加本机构[" +
                                     GVar.LoginBranchNo +
                                     "]或其下属机构营业员，请重新选择分店！", this.Page);
                        return;
                    }
                }
            }

            // A result of zero or less is reported as a duplicate sale_id, the only insert failure
            // this branch reports.
            int result = rmSalemanBll.InsertPart(model);
            if (result <= 0)
            {
                Alert("营业员[" + model.sale_id + "]已存在，请检查！", this.Page);
                ScriptManager.RegisterStartupScript(this, UpdatePanel1.GetType(), "show", "OpenFrom();", true);
                return;
            }
            Alert("保存成功!", this.Page);
        }
        else
        {
            // If no row matches SaleId, nothing is updated and no message is shown, but control
            // still reaches the clear-or-close step below.
            DataTable dtres = rmSalemanBll.SelectById(SaleId);
            if (dtres.Rows.Count > 0)
            {
                model = GetEnityModel();
                if (!isValidSaleInfo(model))
                {
                    Alert(string.Format("无法对[{0}]进行调整状态", model.sale_id), this.Page);
                    return;
                }

                #region 参数判断
                // System value u_saleman_branch set to 1 selects NewUpdate; any other value uses
                // the plain Update.
                if (PubClass.GetSystemValue("u_saleman_branch") == "1")
                {
                    rmSalemanBll.NewUpdate(model);
                }
                else
                {
                    rmSalemanBll.Update(model);
                }
                #endregion 


                Alert("保存成功!", this.Page);
            }
        }

        // Checked means keep adding: ClearForm resets the fields and switches to insert mode.
        // Otherwise the parent page is refreshed and this window closed.
        if (chkInsert.Checked)
        {
            ClearForm();
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, UpdatePanel1.GetType(), "show",
                    "parent.ExecFunRefresh();parent.close();", true);
        }
    }
    
    /// <summary>
    /// 获取模型
    /// </summary>
    /// <returns></returns>
    private t_rm_saleman GetEnityModel()
    {
        // Builds the record from trimmed form values. return_rate is rounded to four places with
        // decimal.Round's default to-even midpoint rule, so 0.12345 becomes 0.1234 and 0.12355
        // becomes 0.1236.
        t_rm_saleman model = new t_rm_saleman
        {
            branch_no = txtBranchNo.objNo.Text.Trim(),
            sale_id = txtCodeID.Text.Trim(),
            sale_name = txtName.Text.Trim(),
            return_rate = decimal.Round(JalviNo.CalteNo.Common.SIConverter.TryDec(txtRate.Text.Trim()), 4),
            sale_status = ddlStatus.SelectedValue.ToString(),
            memo = txtMemo.Text.Trim()
        };

        return model;
    }

    /// <summary>
    /// 清空表单
    /// </summary>
    private void ClearForm()
    {
        txtBranchNo.objNo.Text = string.Empty;
        txtBranchNo.objName.Text = string.Empty;
        txtBranchNo.objTextShow.Text = string.Empty;
        txtCodeID.Text = string.Empty;
        txtName.Text = string.Empty;
        txtRate.Text = "0.0000";
        txtMemo.Text = string.Empty;
        // An empty SaleId and OperType "0" make the next save insert a new salesman.
        ViewState["SaleID"] = "";
        ViewState["OperType"] = "0";
    }
}
