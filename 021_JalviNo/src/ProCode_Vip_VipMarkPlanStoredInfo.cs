/*
 * Shows and edits the list of stored-count items attached to a VIP marketing plan, keeping that
 * list in ViewState across postbacks. On first load the list comes from the plan record, or from a
 * plan held in Session when the Session flag is set or no record is found. Approved plans are
 * shown read-only. The add and delete handlers change the list and rebind the grid, and each
 * binding also writes the list as JSON into a hidden field for client script. Every change must be
 * assigned back through StoredModel, because its getter can hand out a fresh list that is not
 * stored in ViewState.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.WebControl;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL.Vip;
using EVMETOR.ISHOP4.MODEL.Vip;
using System.Collections.Generic;
using Newtonsoft.Json;

public class ProCode_Vip_VipMarkPlanStoredInfo : BasePage
{
    RmVipMkPlanBll _planMasterBll;
    RmVipStoredBll _storedBll;
    BDBranchInfoBll _branchBll;

    protected UpdatePanel UpdatePanel1;
    protected HtmlInputHidden hidServerNo;
    protected HtmlInputHidden hidBranchNo;
    protected Button btnSelect;
    protected Button btnAdd;
    protected Button btnDelete;
    protected GridViewEx gvList;
    protected HiddenField hidGiftStoredList;

    public ProCode_Vip_VipMarkPlanStoredInfo()
        : base()
    {
        _planMasterBll = new RmVipMkPlanBll();
        _storedBll = new RmVipStoredBll();
        _branchBll = new BDBranchInfoBll();
    }
    /// <summary>主表实体</summary>
    public t_vip_mk_plan_master MasterModel
    {
        get
        {
            t_vip_mk_plan_master model = this.ViewState["MasterModel"] as t_vip_mk_plan_master;
            return model;
        }
        set
        {
            // A null assignment stores an empty master instead, so after any set the getter
            // returns a non-null model.
            if (value == null)
                ViewState["MasterModel"] = new t_vip_mk_plan_master();
            else
                ViewState["MasterModel"] = value;
        }
    }

    /// <summary>计次编码列表</summary>
    public List<t_vip_mk_plan_stored> StoredModel
    {
        get
        {
            List<t_vip_mk_plan_stored> model = this.ViewState["StoredModel"] as List<t_vip_mk_plan_stored>;
            // With nothing in ViewState the getter builds a list holding one blank item and
            // returns it without saving it. Edits to that list are lost unless the list is
            // assigned back to StoredModel.
            if (model == null)
            {
                model = new List<t_vip_mk_plan_stored>();
                model.Add(new t_vip_mk_plan_stored());
            }
            return model;
        }
        set
        {
            ViewState["StoredModel"] = value;
        }
    }
    #region 页面加载

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request loads data; later postbacks work from the ViewState copies.
        if (!IsPostBack)
        {
            string planNo = SIString.TryStr(Request.QueryString["hidPlanNo"]);
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.UpdatePanel1.GetType(), "GetParentStored", "window.GetParentStored();", true);
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.UpdatePanel1.GetType(), "GetParentMkInfo", "window.GetParentMkInfo();", true);

            string operType = SIString.TryStr(Request.QueryString["operType"]);


            UpdatePanel1.Update();
            t_vip_mk_plan_master getModel = _planMasterBll.GetMaster(planNo);

            if (getModel != null)
            {
                #region 可执行的方案按操作->查看
                // An approve flag of "1" or "2" makes the page read-only unless operType is "2".
                // In that case every control with an Enabled property is switched off and the
                // client-side OK button is disabled.
                if (getModel.approve_flag == "1" || getModel.approve_flag == "2")
                {
                    if (operType != "2")
                    {
                        DisableControls(this.Page);
                        ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.UpdatePanel1.GetType(), "script_ApproveFlag",
                        "$('#btnOk').attr('disabled','disabled');", true);
                    }
                }
                #endregion

                StoredModel = getModel.storeds;
                // When the Session flag is true, the stored items of the Session plan replace
                // those just read from the plan record.
                if (Session["MasterModel_Stored_Flag"] != null && Convert.ToBoolean(Session["MasterModel_Stored_Flag"]))
                {
                    t_vip_mk_plan_master model1 = Session["MasterModel_VipMarkPlanStoredInfo"] as t_vip_mk_plan_master;
                    StoredModel = model1.storeds;
                }
            }
            else
            {
                // Without a plan record the master comes from Session. A missing Session entry
                // becomes an empty master through the MasterModel setter, and null storeds become
                // an empty list.
                MasterModel = Session["MasterModel_VipMarkPlanStoredInfo"] as t_vip_mk_plan_master;
                StoredModel = MasterModel.storeds ?? new List<t_vip_mk_plan_stored>();
            }
            UpdatePanel1.Update();
            gvList.DataTableBing();
        }
    }

    /// <summary>
    /// Walks the control tree depth-first and uses reflection to set Enabled to false on any
    /// control type that exposes that property, so no list of control types is needed.
    /// </summary>
    void DisableControls(Control control)
    {
        foreach (Control item in control.Controls)
        {
            Type type = item.GetType();
            System.Reflection.PropertyInfo pro = type.GetProperty("Enabled");
            if (pro != null)
            {
                pro.SetValue(item, false, null);
            }
            if (item.Controls.Count > 0)
            {
                DisableControls(item);
            }
        }
    }
    #endregion

    protected void hidGetCertCode_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Pads an empty list with one blank item so the grid still shows a row. When StoredModel comes
    /// from ViewState, branchList is that same instance, so the blank item also lands in the list
    /// converted for DtSource. Either way DtSource gets at least one row, and the hidden field
    /// receives the padded list as JSON.
    /// </summary>
    protected void gvList_Bind()
    {
        List<t_vip_mk_plan_stored> branchList = new List<t_vip_mk_plan_stored>();
        if (StoredModel != null)
        {
            branchList = StoredModel;
        }
        if (branchList.Count == 0)
        {
            branchList.Add(new t_vip_mk_plan_stored());
        }
        gvList.DataSource = branchList;
        gvList.DtSource = StoredModel.ToDataTable<t_vip_mk_plan_stored>();
        gvList.DataBind();
        this.hidGiftStoredList.Value = JsonConvert.SerializeObject(branchList);
    }

    /// <summary>
    /// Copies the current item list into the master model and writes the master back, so both
    /// ViewState entries agree.
    /// </summary>
    protected void linkCerts_Click(object sender, EventArgs e)
    {
        t_vip_mk_plan_master curModel = MasterModel ?? new t_vip_mk_plan_master();
        curModel.storeds = StoredModel;
        MasterModel = curModel;
    }

    protected void gvList_CellEdit(object sender, GridViewCellEventArgs e)
    {
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        string serverNo = string.Empty;
        serverNo = this.hidServerNo.Value;
        // A missing selection is rejected by throwing rather than by an alert.
        if (string.IsNullOrEmpty(serverNo))
        {
            throw new ArgumentNullException("serverNo", "无效计次方案编号！");
        }

        t_vip_mk_plan_stored model = new t_vip_mk_plan_stored();


        try
        {
            // Looks up the stored-count item by its number and copies its name, amount, count,
            // valid days and flag into a new plan row. A missing record, or one with an empty
            // server_no, throws.
            t_rm_vip_storedinfo storeedModel = _storedBll.GetSingle(serverNo);
            if (storeedModel == null || string.IsNullOrEmpty(storeedModel.server_no))
            {
                throw new ArgumentException(string.Format("计次项目【{0}】不存在，请重新选择！", serverNo));
            }
            model.server_no = storeedModel.server_no;
            model.server_name = storeedModel._server_name;
            model.consume_amt = storeedModel.consum_amt;
            model.consume_count = storeedModel.consum_count;
            model.valid_days = storeedModel.valid_days;
            model.stored_flag = storeedModel.stored_flag;


            if (StoredModel != null)
            {
                // Duplicates are detected by server_no alone, so the same item cannot be added
                // twice.
                if (StoredModel.Exists(x => x.server_no == model.server_no))
                {
                    throw new ArgumentException(string.Format("列表中已存在计次方案【{0}】，请重新选择！", model.server_no));
                }
            }

            List<t_vip_mk_plan_stored> branchList = new List<t_vip_mk_plan_stored>();
            if (StoredModel != null)
            {
                branchList = StoredModel;
                // Drops blank placeholder rows first, such as the padding item from binding or
                // from the getter. For example, a list holding one blank item becomes empty and
                // then holds only the new item.
                branchList.RemoveAll(t => string.IsNullOrWhiteSpace(t.server_no));
            }
            else
            {
                branchList = new List<t_vip_mk_plan_stored>();
            }
            branchList.Add(model);
            // Assigning back stores the list in ViewState, which matters when the getter returned
            // a fresh list.
            StoredModel = branchList;
            gvList.DataTableBing();
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string sVal = string.Empty;
        List<t_vip_mk_plan_stored> model = StoredModel;

        // Cell 1 of each row holds the server_no text. Only rows whose ckBox is checked remove the
        // first list item with the same number.
        for (int i = 0; i < gvList.Rows.Count; i++)
        {
            // The rendered cell text uses "&nbsp;" for empty values, and it is stripped before
            // comparing with server_no.
            sVal = SIString.TryStr(this.gvList.Rows[i].Cells[1].Text.Trim()).Replace("&nbsp;", "");
            CheckBox chk = (CheckBox)this.gvList.Rows[i].FindControl("ckBox");
            if (chk.Checked)
            {
                if (model != null)
                {
                    t_vip_mk_plan_stored item = model.Find(v => SIString.TryStr(v.server_no) == sVal);
                    if (item != null)
                    {
                        model.Remove(item);
                        // Writes the list back after each removal so the change survives the
                        // postback.
                        StoredModel = model;
                    }
                }
            }
        }
        // Rebinds so that both the grid and the hidden JSON reflect the shortened list.
        gvList.DataTableBing();
    }
}
