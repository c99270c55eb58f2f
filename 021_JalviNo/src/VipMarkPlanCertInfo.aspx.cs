/*
 * Backs a pop-up page that edits the list of gift-certificate types, each with a send count,
 * attached to a VIP marketing plan. On first load it reads the plan named in the query string,
 * locks every control when the plan's approve_flag is "1" or "2" (unless operType is "2"), and
 * seeds the certificate list from the plan or from session data. The list lives in ViewState
 * through CertsModel; the add, delete and cell-edit handlers each change it and then rebind
 * gvList. Each new or edited entry must pass OnValidateGift, which checks it against the
 * certificate type's base settings and issue limits.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.MODEL.Vip;
using EVMETOR.ISHOP4.MODEL.p_product;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using Newtonsoft.Json;
using JalviNo.CalteNo.Application.Vip;
using JalviNo.CalteNo.Common.Utils;
using JalviNo.CalteNo.Infrastructure.DbContexts;
using JalviNo.CalteNo.Entity.Report;
using JalviNo.CalteNo.Entity.Report.Filter;
using EVMETOR.ISHOP4.BLL.Vip;
using JalviNo.CalteNo.Application.BaseInfo;
using JalviNo.CalteNo.Entity.BaseInfo;

public partial class ProCode_Vip_VipMarkPlanCertInfo : BasePage
{
    #region 变量定义

    /// <summary>
    /// Business-layer helpers created per page instance: one reads certificate type settings, the
    /// other loads plan masters.
    /// </summary>
    RMGiftCertificateBll _certificateBll = new RMGiftCertificateBll();
    RmVipMkPlanBll _planMasterBll = new RmVipMkPlanBll();

    #endregion

    #region 属性

    /// <summary>
    /// ViewState-backed plan master; the getter can return null, while the setter stores an empty
    /// master in place of null.
    /// </summary>
    public EVMETOR.ISHOP4.MODEL.Vip.t_vip_mk_plan_master MasterModel
    {
        get
        {
            var obj = ViewState["MasterModel"] as t_vip_mk_plan_master;

            return obj;
        }
        set
        {
            if (value == null)
                ViewState["MasterModel"] = new t_vip_mk_plan_master();
            else
                ViewState["MasterModel"] = value;
        }
    }

    /// <summary>
    /// When ViewState holds no list, the getter returns a new list with one blank placeholder and
    /// does not store it, so changes to that list are kept only after it is assigned back through
    /// the setter.
    /// </summary>
    public List<t_vip_mk_plan_cert> CertsModel
    {
        get
        {
            var obj = ViewState["CertsModel"] as List<t_vip_mk_plan_cert>;

            if (obj == null)
            {
                obj = new List<t_vip_mk_plan_cert>();
                obj.Add(new t_vip_mk_plan_cert());
            }

            return obj;
        }
        set { ViewState["CertsModel"] = value; }
    }

    #endregion

    #region 事件

    protected void Page_Load(object sender, EventArgs e)
    {
        // Everything below runs on first load only; postbacks rely on ViewState for the list.
        if (!IsPostBack)
        {

            gvList.CellEdit += new EVMETOR.WebControl.GridViewEx.GridCellEndEditEventHandler(gvList_CellEdit);
            string hidId = SIString.TryStr(Request.QueryString["hidId"]);
            hidParentHidId.Value = hidId;
            string operType = SIString.TryStr(Request.QueryString["operType"]);
            string parentPlanNo = SIString.TryStr(Request.QueryString["hidPlanNo"]);
            hidParentHidPlanNo.Value = parentPlanNo;
            ScriptManager.RegisterStartupScript(UpdatePanel1, UpdatePanel1.GetType(), "GetParentCerts", "window.GetParentCerts();", true);
            ScriptManager.RegisterStartupScript(UpdatePanel1, UpdatePanel1.GetType(), "GetParentMkInfo", "window.GetParentMkInfo();", true);
            UpdatePanel1.Update();

            string userCode = string.Empty;
            string MkPlanInfo = hidMkPlanInfo.Value;

            EVMETOR.ISHOP4.MODEL.Vip.t_vip_mk_plan_master modelMaster = _planMasterBll.GetMaster(parentPlanNo);
            if (modelMaster!=null)
            {
                  // Approved-state plans become read-only unless operType is "2": server controls
                  // are disabled and a client script also disables btnOk.
                  if (modelMaster.approve_flag == "1" || modelMaster.approve_flag == "2")
                  {
                      if (operType != "2")
                      {
                          DisableControls(this.Page);
                          ScriptManager.RegisterStartupScript(UpdatePanel1, UpdatePanel1.GetType(), "script_ApproveFlag", "$('#btnOk').attr('disabled','disabled');", true);
                      }
                  }

                CertsModel = modelMaster.certs;
                // When the session flag is true, certificates kept in session replace the ones
                // loaded from the plan.
                if (Session["MasterModel_Cert_Flag"] != null && Convert.ToBoolean(Session["MasterModel_Cert_Flag"]))
                {
                    var sessionData = Session["MasterModel_VipMarkPlanCertInfo"] as t_vip_mk_plan_master;
                    CertsModel = sessionData.certs;

                }
            }
            else 
            { 
                // With no stored plan for this plan number, the master and its certificates come
                // from session instead.
                MasterModel = Session["MasterModel_VipMarkPlanCertInfo"] as t_vip_mk_plan_master;

                CertsModel = MasterModel.certs ?? new List<t_vip_mk_plan_cert>();
 
            }

            UpdatePanel1.Update();
            gvList.DataTableBing();
        }
    }


    /// <summary>
    /// Uses reflection so that any control with a public Enabled property, at any depth below the
    /// given control, is set to disabled.
    /// </summary>
    void DisableControls(Control control)
    {
        foreach (Control c in control.Controls)
        {
            Type t = c.GetType();
            System.Reflection.PropertyInfo prop = t.GetProperty("Enabled");
            if (prop != null)
            {
                prop.SetValue(c, false, null);
            }
            if (c.Controls.Count > 0)
            {
                this.DisableControls(c);
            }
        }
    }

    /// <summary>
    /// Fills the amount box for the selected certificate type: the amount is reset to 0.00 first,
    /// so an unknown code leaves 0.00 behind along with the alert.
    /// </summary>
    protected void hidGetCertCode_Click(object sender, EventArgs e)
    {
        string cert_code = string.Empty;
        cert_code = this.ddlCertCode.objNo.Text;
        txtCertAmt.Text = "0.00";

        if (!_certificateBll.CertInfoExists(cert_code))
        {
            Alert(string.Format("礼券类型({0})不存在！", cert_code), this.Page);
            return;
        }

        EVMETOR.ISHOP4.MODEL.t_rm_giftcert_baseinfo model = new EVMETOR.ISHOP4.MODEL.t_rm_giftcert_baseinfo();
        model = _certificateBll.GetGiftCertModel(cert_code);
        // A null cert_amt is shown as 0.00; amounts always show two decimals.
        txtCertAmt.Text = SIString.TryDec(model.cert_amt ?? 0).ToString("0.00");
        // The send-count text is rewritten through SIString.TryInt, with 1 passed as the second
        // argument.
        txtSendNum.Text = SIString.TryStr(SIString.TryInt(txtSendNum.Text, 1));
    }

    /// <summary>
    /// When CertsModel is empty, `list` is the same object, so the blank placeholder row is added
    /// to CertsModel as well. That makes DtSource also contain the placeholder.
    /// </summary>
    protected void gvList_Bind()
    {
        List<t_vip_mk_plan_cert> list = new List<t_vip_mk_plan_cert>();
        if (CertsModel != null)
        {
            list = CertsModel;
        }
        if (list.Count == 0)
        {
            list.Add(new t_vip_mk_plan_cert());
        }
        gvList.DataSource = list;
        gvList.DtSource = CertsModel.ToDataTable();
        gvList.DataBind();

        // The bound list is also written as JSON into a hidden field for client-side script.
        hidGiftCertList.Value = JsonConvert.SerializeObject(list);
    }

    /// <summary>
    /// Checks run in this order: the type exists, it is not a manual-number type (gen_type "0"), it
    /// is not already listed, and it passes OnValidateGift. Any failure is thrown and then shown as
    /// an alert.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        try
        {
            t_vip_mk_plan_cert item = new t_vip_mk_plan_cert();
            item.cert_code = ddlCertCode.objNo.Text.Trim();

            if (!_certificateBll.CertInfoExists(item.cert_code))
            {
                throw new Exception(string.Format("券类型{0}不存在，请输入正确的券类型。", item.cert_code));
            }

            var tGiftCertGenSet = _certificateBll.GetGiftCertGenSetModel(item.cert_code);
            if (tGiftCertGenSet.gen_type == "0")
            {
                throw new Exception(string.Format("券类型【{0}】设置为手工填写券号信息，不能用于会员精准营销", tGiftCertGenSet.cert_code));
            }

            // For a duplicate, the checkbox of the grid row whose code column (cell 1) matches is
            // ticked to point it out before the error is raised.
            if (CertsModel != null && CertsModel.Exists(x => x.cert_code == item.cert_code))
            {
                for (var i = 0; i < gvList.Rows.Count; i++)
                {
                    string cert_code = Convert.ToString(gvList.Rows[i].Cells[1].Text.Trim());
                    if (cert_code == item.cert_code)
                    {
                        CheckBox checkbox = (CheckBox)gvList.Rows[i].FindControl("ckBox");
                        checkbox.Checked = true;
                    }
                }

                throw new Exception(string.Format("列表中已存在券类型【{0}】！", item.cert_code));
            }

            item.send_num = (decimal)SIString.TryInt(txtSendNum.Text.Trim());

            string error = string.Empty;
            if (!OnValidateGift(item,ref error))
            {
                throw new Exception(error);
            }

            List<t_vip_mk_plan_cert> lstCert = new List<t_vip_mk_plan_cert>();
            if (CertsModel != null)
            {
                lstCert = CertsModel;
                //删除CertsModel无效数据
                lstCert.RemoveAll(t => string.IsNullOrWhiteSpace(t.cert_code));
            }
            else
            {
                lstCert = new List<t_vip_mk_plan_cert>();
            }
            lstCert.Add(item);
            // Assigning back persists the list in ViewState, including the case where the getter
            // returned an unstored list.
            CertsModel = lstCert;


            gvList.DataTableBing();
        }
        catch (Exception ex)
        {
            Alert(ex.Message, this.Page);
        }
    }

    /// <summary>
    /// 赠券设置校验
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private bool OnValidateGift(t_vip_mk_plan_cert item, ref string error)
    {
        // Fills the item's type label and amount from the type's base info, then applies the
        // checks in order. The first check that fails sets error and returns false.
        DateTime dtCurrTime = DateTime.Now;
        var vipMarketingInfoAppService = new VipMarketingInfoAppService();
        var tGiftCertBaseInfo = new EVMETOR.ISHOP4.MODEL.t_rm_giftcert_baseinfo();
        tGiftCertBaseInfo = _certificateBll.GetGiftCertModel(item.cert_code);

        // Type code "0", "1" and "2" each map to a fixed label; any other code gets the
        // unknown-type label.
        item.cert_type = tGiftCertBaseInfo.cert_type.Trim() == "0" ? "代金券" : tGiftCertBaseInfo.cert_type.Trim() == "1" ? "领用券" : tGiftCertBaseInfo.cert_type.Trim() == "2" ? "折扣券" : "未知券类型";
        item.cert_amt = tGiftCertBaseInfo.cert_amt;

        if (tGiftCertBaseInfo.send_status != "0")
        {
            error = string.Format("赠券类型【{0}】已经停止发放，不能用于赠券！", tGiftCertBaseInfo.cert_code);
            return false;
        }
        if (tGiftCertBaseInfo.end_date != null)
            tGiftCertBaseInfo.end_date = tGiftCertBaseInfo.end_date.Value.AddHours(23).AddMinutes(59).AddSeconds(59);

        // Validity type "2" passes with no date check. Type "1" passes only while end_date is on
        // or after now, and a null end_date makes that comparison false. Every other type fails.
        if ((tGiftCertBaseInfo.validity_type == "1" && tGiftCertBaseInfo.end_date >= dtCurrTime) || tGiftCertBaseInfo.validity_type == "2")
        {
        }
        else
        {
            error = string.Format("赠券类型【{0}】已经超出有效期，不能用于赠券！", tGiftCertBaseInfo.cert_code);
            return false;
        }

        // A null send_num passes this check and the limit checks below.
        if (item.send_num <= 0 && item.send_num != null)
        {
            error = string.Format("赠券数量不能小于或等于零！");
            return false;
        }

        //已发券数
        var dwSendNums = vipMarketingInfoAppService.QueryGiftCntBySend(item.cert_code);

        // The issue cap applies only when pre_nums is above zero: with pre_nums 100 and 95 already
        // sent, a send_num of 10 gives 105 > 100 and is rejected.
        if (tGiftCertBaseInfo.pre_nums > 0)
        {
            if ((item.send_num + dwSendNums) > tGiftCertBaseInfo.pre_nums && item.send_num != null)
            {
                error = string.Format("会员赠券数量不能大于券类型预发数量,券类型{0}预发数量{1},当前已发{2}！", item.cert_code, tGiftCertBaseInfo.pre_nums, dwSendNums);
                return false;
            }
        }

        // The per-member total and daily caps are each skipped when 0 or less, and are compared
        // with the single entry's send_num.
        if (tGiftCertBaseInfo.limitget_all > 0)
        {
            if (item.send_num > tGiftCertBaseInfo.limitget_all && item.send_num != null)
            {
                error = String.Format("会员赠券数量不能大于会员总共限领数量,券类型{0}会员总共限领数量为{1}！", item.cert_code, tGiftCertBaseInfo.limitget_all);
                return false;
            }
        }

        if (tGiftCertBaseInfo.limitget_day > 0)
        {
            if (item.send_num > tGiftCertBaseInfo.limitget_day && item.send_num != null)
            {
                error = String.Format("会员赠券数量不能大于会员当日限领数量,券类型{0}会员当日限领数量为{1}！", item.cert_code, tGiftCertBaseInfo.limitget_day);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Each ticked row is matched to the list by its code text in cell 1. For each match, the first
    /// list item with that code is removed.
    /// </summary>
    protected void btnDel_Click(object sender, EventArgs e)
    {
        string sVal = string.Empty;
        var list = CertsModel;
        for (int i = 0; i < gvList.Rows.Count; i++)
        {
            // Empty grid cells render as the &nbsp; entity, which is stripped so blank rows match
            // nothing.
            sVal = SIString.TryStr(gvList.Rows[i].Cells[1].Text.Trim()).Replace("&nbsp;", "");
            CheckBox checkbox = (CheckBox)gvList.Rows[i].FindControl("ckBox");
            if (checkbox.Checked && list != null)
            {
                var m = list.Find(v => SIString.TryStr(v.cert_code) == sVal);
                if (m != null)
                {
                    list.Remove(m);

                    // Writes the shrunk list back so the removal persists even when CertsModel had
                    // no stored list.
                    CertsModel = list;
                }
            }
        }

        gvList.DataTableBing();
    }

    protected void linkCerts_Click(object sender, EventArgs e)
    {
        t_vip_mk_plan_master newModel = MasterModel ?? new t_vip_mk_plan_master();
        // Copies the current grid list onto the master model; a blank model is used when
        // MasterModel was never set.
        newModel.certs = CertsModel;
        MasterModel = newModel;
    }
    /// <summary>
    /// Handles edits to the send_num column only. A row with a blank code is ignored, a failed
    /// validation cancels the edit and shows the reason, and a passing value updates the matching
    /// list entry in place.
    /// </summary>
    protected void gvList_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {

        if (e.ColumnName == "send_num")
        {
            {
                t_vip_mk_plan_cert t = new t_vip_mk_plan_cert();
                t.cert_code = SIString.TryStr(e.CurrentRow["cert_code"]);
                // The edited text goes through SIString.TryInt and is stored as a decimal, the
                // same way btnAdd reads the send count.
                t.send_num = (decimal)SIString.TryInt(e.CurrentRow[e.ColumnName]);
                if (t.cert_code == string.Empty) { return; }
                string error = string.Empty;
                if (!OnValidateGift(t, ref error))
                {
                    e.Cancel = true;
                    Alert(error, this.Page);
                    return;
                }
                if (CertsModel.Exists(v => v.cert_code == t.cert_code))
                {
                    // Updates the object held in the list; this persists only when the getter
                    // returned the list kept in ViewState.
                    CertsModel.Find(v => v.cert_code == t.cert_code).send_num = t.send_num;
                }

            }

            gvList.DataTableBing();
        }
    }
    #endregion
}
