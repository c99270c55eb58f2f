/*
 * Handles button postbacks and one AjaxPro call for a promotion plan page. Reset rebuilds the
 * detail rows for the current rule and range, then re-enables the checked rule checkboxes. The
 * barcode handler binds grid rows parsed from hidden JSON. Branch loading keeps only area/brand
 * branches that data permissions also allow. Save may register client script that deletes the
 * original plan, and ValidateCombined runs a combined-item cost check when a system setting is on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Newtonsoft.Json;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.COMMON;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.DAL.Interface;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using Aspose.Cells;
using EVMETOR.WebControlNew;
using AjaxPro; // 方法的属性类的命名空间

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    protected void hidbtnResetDetail_Click(object sender, EventArgs e)
    {
        string rule = GetCurRule();
        string rangeFlag = GetCurRange();
        // The model gets the current rule and range before the detail reset, so both use the same
        // values.
        this.MasterModel.rule_no = rule;
        this.MasterModel.range_flag = rangeFlag;

        ResetPromoteDetail(string.Empty, rule, rangeFlag);

        IsDetailDataChange = false;
        this.hidtxtSelectsRowID.Text = "";
        this.hidCurrentPage.Text = "2";

        #region 重置促销单以后 规则信息状态和活动促销信息的促销范围状态保持一致

        // Each else-if chain re-enables only the first checked box in its group, in the order
        // written: PS before PQ, and DD before DQ, DM, MD, MQ, DF, DE. VipPS is checked on its
        // own.
        if (this.chkPS.Checked)
        {
            this.chkPS.Enabled = true;
        }
        else if (this.chkPQ.Checked)
        {
            this.chkPQ.Enabled = true;
        }

        if (this.chkVipPS.Checked)
        {
            this.chkVipPS.Enabled = true;
        }


        if (this.chkDD.Checked)
        {
            this.chkDD.Enabled = true;
        }
        else if (this.chkDQ.Checked)
        {
            this.chkDQ.Enabled = true;
        }
        else if (this.chkDM.Checked)
        {
            this.chkDM.Enabled = true;
        }
        else if (this.chkMD.Checked)
        {
            this.chkMD.Enabled = true;
        }
        else if (this.chkMQ.Checked)
        {
            this.chkMQ.Enabled = true;
        }
        else if (this.chkDF.Checked)
        {
            this.chkDF.Enabled = true;
        }
        else if (this.chkDE.Checked)
        {
            this.chkDE.Enabled = true;
        }

        #endregion
    }

    protected void hidbtnBarcode_Click(object sender, EventArgs e)
    {

        List<barcodemodel> results = JsonConvert.DeserializeObject<List<barcodemodel>>(this.hidrowdata.Text);
        DataTable tabls = GetBarcodeDataSource(results);
        Gridbatch.DataSource = tabls;
        Gridbatch.DataTableBing();
    }

    /// <summary>
    /// 根据选择的地区品牌及数据权限获取门店列表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnLoadbrand_Click(object sender, EventArgs e)
    {
        string strBranch = string.Empty;

        //1.根据地区级品牌加载适用门店
        string[] areaArr = hidArea.Text.Split('|');
        DataTable branchDt = _masterBll.SelectBarandAndArea(areaArr);

        //2.获取数据权限门店内容
        Dictionary<string, string> dicCondition = new Dictionary<string, string>();
        GetDataGrantConditions(ref dicCondition);
        DataTable dtBranch = _detailBll.GetAllBranchInfo(dicCondition);

        // Permitted branches are joined with pipes after trimming, e.g. rows "A01" and "B02" give
        // "A01|B02".
        string branch_nos = "";
        foreach (DataRow dr in dtBranch.Rows)
        {
            branch_nos += (branch_nos == "" ? "" : "|") + dr["branch_no"].ToString().Trim();
        }

        object branch_no;
        foreach (DataRow dr in branchDt.Rows)
        {
            branch_no = dr["branch_no"];
            //加上数据权限门店
            if (branch_no != null)
            {
                //根据数据权限取门店
                if (branch_nos.Split('|').Contains(branch_no.ToString().Trim()))
                    strBranch += dr["branch_no"] + "|";

            }
        }

        // Drops the final separator, e.g. "A01|B02|" becomes "A01|B02". The list is empty when no
        // branch matched.
        strBranch = strBranch.TrimEnd('|');
        txtBranchList.Text = strBranch;
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        Save();
        // ViewState must hold operType, or ToString throws. The approve check runs only after
        // Save() and only when the value is "2".
        if (this.ViewState["operType"].ToString() == "2")
        {
            _planNo = this.ViewState["planNo"].ToString();
            string approve_flag = _masterBll.GetApproveFlag(this._planNo);
            if (approve_flag == "1")
            {
                /* 审核中需要删除原来的单据  */
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "DeleteOrgPlan", "DeleteOriginalPlan('" + this._planNo + "');", true);
            }
        }

    }

    //方法的属性方式注册

    [AjaxPro.AjaxMethod]
    public string ValidateCombined(bool ck, string[] comb_itemnos)
    {
        string strResult = string.Empty;
        // The three checks short-circuit in order, so the setting is read only when ck is true. An
        // empty array skips validation, and the method then returns an empty string.
        if (ck && PubClass.GetSystemValue("cost_pc_combined") == "1" && comb_itemnos.Length > 0) //组合拼链，进行关联商品的成本验证
        {
            strResult = string.Empty;
            // The BLL writes any validation message into strResult through the ref parameter.
            _masterBll.ValidateCombined(comb_itemnos.ToList(), ref strResult);
        }
        return strResult;
    }
}
