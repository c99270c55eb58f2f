/*
 * Code-behind for a promotion plan page that stops plans and bulk-edits the in-memory detail
 * tables behind its grids (gvList, gvBrand, gvBrandOther, gvSetBCls). Stop runs its permission
 * checks in a fixed order, and any failed check alerts the user and returns before
 * _masterBll.StopSheet is called. Each grid handler requires IsRightToUpdate, writes into the
 * grid's DtSource, rebinds it with DataTableBing, then sets IsDetailDataChange and hidCurrentPage
 * to "2". The upload handlers check that hideFileName is set and pass it to UploadAndImportFile
 * with a PromUploadType value; most handlers log begin, end and exceptions under "Promotion".
 */
using Newtonsoft.Json;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    #region 记录日志信息
    /// <summary>
    /// Builds the description as "desc,成功/失败,memo" and uses the plan number as the target object.
    /// For example, desc "终止", bl false and an empty memo give "终止,失败,". Any exception from
    /// PubClass.GetOperLog is caught and sent to Logger.Error, so a logging failure never reaches
    /// the caller.
    /// </summary>
    public void SetLog(string planNo, string modify_type, string desc, bool bl, string memo = "")
    {
        try
        {
            string oper_type = "促销方案";
            string Modify_range = "t_rm_plan_master";
            string Oper_desc = string.Format("{0},{1},{2}", desc, bl ? "成功" : "失败", memo);
            string Target_object = string.Format("{0}", planNo);

            PubClass.GetOperLog(oper_type, Oper_desc, modify_type, Target_object, Modify_range, "后台数据库日志");
        }
        catch (Exception ex)
        {
            JalviNo.CalteNo.Common.Logger.Error(ex);
        }
    }
    #endregion

    public void Stop(string plan_no)
    {
        // The plan number goes into the shared _planNo field, which every _masterBll call below
        // reads.
        _planNo = plan_no;

        // Area operators go first: per the alert, a positive count from GetContainBranchList means
        // the plan reaches stores outside this manager's area.
        if (GVar.IsAreaOper)
        {
            if (_masterBll.GetContainBranchList(GVar.OperId.ToString().Trim(), _planNo, GVar.CBranchAearNo) > 0)
            {
                Alert("操作失败，当前区域经理不能管理该促销单作用的所有门店！", this.Page);
                return;
            }
        }
        // Login branch "0000" skips both ownership checks below and goes straight to StopSheet.
        if (!GVar.LoginBranchNo.Equals("0000"))//总部可以终止停用
        {
            //如果是加盟商，可以终止的方案：所属加盟商自己创建的方案，  加盟商总部创建的方案
            if (GVar.TradeType != "1")
            {
                // When TradeType is not "1", a plan covering more than one branch, as counted by
                // IsBranchList, can only be stopped by headquarters.
                if (_masterBll.IsBranchList(_planNo) > 1)
                {
                    Alert("操作失败，本促销涉及多个门店，只能由总部进行终止！", this.Page);
                    return;
                }
            }
            else if (!_masterBll.IsOperBranch_jiamengzongbu(_planNo, GVar.LoginBranchNo, false))
            {
                    Alert("操作失败，本促销并非本机构或所属机构创建，只能由最高总部进行终止！", this.Page);
                    return;
            }
        }
        // A false result is reported as failure; the alert suggests the plan was already deleted
        // or stopped.
        if (_masterBll.StopSheet(_planNo, GVar.OperId))
        {
            // PlanToZt runs only after a successful stop and only when the system value
            // "use_Pub_ZKProm", trimmed, equals "1".
            if (PubClass.GetSystemValue("use_Pub_ZKProm").Trim() == "1")
            {
                _masterBll.PlanToZt(_planNo, GVar.OperId);
            }
            Alert("终止成功！", this.Page);
            return;
        }
        else
        {
            Alert("终止失败，促销可能已被删除或已终止！", this.Page);
            return;
        }
    }

    /// <summary>
    /// AjaxPro exposes this method to client script. It forwards to Stop only when bl is true; with
    /// false it does nothing.
    /// </summary>
    [AjaxPro.AjaxMethod]
    public void StopOriginalPlan(bool bl, string plan_no)
    {
        if (bl == true)
        {
            Stop(plan_no);
        }
    }

    #region 头部控件操作方法

    #region 选择设置范围类型
    /// <summary>
    /// rdoRate wins over rdoFixed. Checked it returns "0", checked rdoFixed returns "1", and with
    /// neither checked it returns "2".
    /// </summary>
    private string GetShareType()
    {
        string shareType = "2";
        if (this.rdoRate.Checked)
        {
            shareType = "0";
        }
        else if (this.rdoFixed.Checked)
        {
            shareType = "1";
        }
        return shareType;
    }
    #endregion
    #endregion

    #region 获取数据源
    protected void btnGetData_Click(object sender, EventArgs e)
    {
        try
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "btnGetData_Click begin");
            if (!this.IsRightToUpdate)
            {
                Alert("当前状态下不能编辑明细！", this.Page);
                return;
            }
            string strItem = "";
            decimal salePrice = 0;
            decimal specPrice = 0;
            decimal stantSecPrice = 0;

            decimal actPrice = 0;
            decimal memPrice = 0;
            int num = 0;
            int decnum = 0;
            string pcolumn = string.Empty;
            DataRow dr;
            // decnum sets the rounding precision further down; only values 0 through 4 trigger
            // rounding.
            decnum = EVMETOR.Common.SIString.TryInt(proNumLen.Text.ToString().Trim());
            
            // The first checked radio picks the formula code in num, and actPrice is read from
            // that option's own input. If none is checked, num stays 0, so every row with an item
            // number gets spec_price 0.
            if (rboCheckJH.Checked)
            {
                num = 2;
                actPrice = EVMETOR.Common.SIString.TryDec(proJH.Value.ToString());
            }

            else if (rboCheckJXC.Checked)
            {
                num = 3;
                actPrice = EVMETOR.Common.SIString.TryDec(proJXC.Value.ToString());
            }

            else if (rboCheckSale.Checked)
            {
                num = 1;
                actPrice = EVMETOR.Common.SIString.TryDec(proSale.Value.ToString());
            }
            else if (rboCheckZJTJ.Checked)
            {
                num = 4;
                actPrice = EVMETOR.Common.SIString.TryDec(proZJTJ.Value.ToString());
            }
            else if (rboCheckVip.Checked)
            {
                num = 5;
                pcolumn = ddlVip.SelectedValue.Trim();
                actPrice = EVMETOR.Common.SIString.TryDec(proVip.Value.ToString());
            }
            // The member price column defaults to "vip_price" unless the VIP option supplied a
            // non-empty dropdown value.
            if (String.IsNullOrEmpty(pcolumn))
            {
                pcolumn = "vip_price";
            }
            for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
            {
                dr = gvList.DtSource.Rows[i];
                strItem = dr["item_no"].ToString().Trim();
                if (strItem != "")
                {
                    specPrice = 0;
                    // The branch sale price is looked up first, but the row's own sale_price
                    // replaces it whenever the grid has that column.
                    salePrice = PubClass.GetSalePrice(strItem.Trim(), GVar.LoginBranchNo);
                    if (gvList.DtSource.Columns.Contains("sale_price"))
                    {
                        salePrice = EVMETOR.Common.SIString.TryDec(gvList.DtSource.Rows[i]["sale_price"].ToString());
                    }
                    // stantSecPrice comes from the "price" column and memPrice from the chosen
                    // member column, both for the login branch and trade type.
                    stantSecPrice = PubClass.GetPrice(strItem.Trim(), "price", GVar.TradeType, GVar.LoginBranchNo);
                    memPrice = PubClass.GetPrice(strItem.Trim(), pcolumn, GVar.TradeType, GVar.LoginBranchNo);
                    // Worked examples: (1) sale 20 at 80 gives 16; (2) price 10 at 15 gives 11.5;
                    // (3) price 10, sale 20 at 50 gives 15, halfway between; (4) actPrice is the
                    // price as entered; (5) member price 18 at 90 gives 16.2.
                    if (num == 1)
                    {
                        specPrice = salePrice * (actPrice / 100);
                    }
                    else if (num == 2)
                    {
                        specPrice = stantSecPrice * (1 + (actPrice / 100));
                    }
                    else if (num == 3)
                    {
                        specPrice = stantSecPrice + (salePrice - stantSecPrice) * (actPrice / 100);
                    }
                    else if (num == 4)
                    {
                        specPrice = actPrice;
                    }
                    else if (num == 5)
                    {
                        specPrice = memPrice * (actPrice / 100);
                    }

                    // A precision outside 0..4 stores the unrounded value. Otherwise Math.Round
                    // uses its default to-even midpoint rule, so 16.25 at precision 1 becomes
                    // 16.2.
                    if (decnum < 0 || decnum > 4)
                    {
                        dr["spec_price"] = specPrice;
                    }
                    else
                    {
                        specPrice = Math.Round(specPrice, decnum);
                        dr["spec_price"] = specPrice;
                    }
                    gvList.DtSource.Rows[i]["spec_price"] = specPrice;
                }
            }

            // The grid is rebound only after every row is written, so edits reach the display in
            // one pass.
            gvList.DataTableBing();
            this.IsDetailDataChange = true;
            this.hidCurrentPage.Text = "2";
        }
        catch (Exception ex)
        {
            // The exception is logged as JSON and then rethrown, so the caller still sees the
            // failure.
            string s = JsonConvert.SerializeObject(ex);
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", s);
            throw ex;
        }
        finally
        {
            // The finally block writes the end marker and an 80-dash separator on every exit,
            // including the early permission return.
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "btnGetData_Click end");
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    #endregion

    #region 批量设置折扣
    /// <summary>
    /// Copies the txtDis text into the discount column as an unparsed string. chkM chooses between
    /// the master-level grids and the detail grid gvList.
    /// </summary>
    protected void btnPatchDis_Click(object sender, EventArgs e)
    {
        try
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "btnPatchDis_Click begin");
            if (!this.IsRightToUpdate)
            {
                Alert("当前状态下不能编辑明细！", this.Page);
                return;
            }
            string dis = this.txtDis.Value.ToString();
            if (this.chkM.Checked)
            {
                // For rule "MD", every gvBrand row with a brand number is updated. In
                // gvBrandOther, only rows whose row_id equals the selected row id in
                // hidtxtSelectsGvlistRowID are updated.
                if (MasterModel.rule_no == "MD")
                {
                    if (this.gvBrand.DtSource == null) return;
                    if (!this.gvBrand.DtSource.Columns.Contains("discount")) return;

                    string rowID = hidtxtSelectsGvlistRowID.Text;
                    for (int i = 0; i < this.gvBrand.DtSource.Rows.Count; i++)
                    {
                        if (this.gvBrand.DtSource.Rows[i]["brand_no"].ToString().Trim() == "")
                        {
                            continue;
                        }
                        this.gvBrand.DtSource.Rows[i]["discount"] = dis;
                    }
                    gvBrand.DataTableBing();

                    for (int i = 0; i < gvBrandOther.DtSource.Rows.Count; i++)
                    {
                        if (gvBrandOther.DtSource.Rows[i]["brand_no"].ToString().Trim() == "")
                        {
                            continue;
                        }
                        if (gvBrandOther.DtSource.Rows[i]["row_id"].ToString().Trim() != rowID.ToString())
                        {
                            continue;
                        }
                        this.gvBrandOther.DtSource.Rows[i]["discount"] = dis;
                    }
                    gvBrandOther.DataTableBing();
                }
                else
                {
                    if (this.gvSetBCls.DtSource == null) return;
                    if (!this.gvSetBCls.DtSource.Columns.Contains("discount")) return;
                    for (int i = 0; i < this.gvSetBCls.DtSource.Rows.Count; i++)
                    {
                        // For ranges B, C and I, rows with a blank full_qty are skipped unless the
                        // rule is MA, MD, DF or BATCH. For example, rule MQ with a blank full_qty
                        // is skipped, while rule DF is always assigned.
                        if (MasterModel.range_flag == "B" || MasterModel.range_flag == "C" || MasterModel.range_flag == "I")
                        {
                            if (MasterModel.rule_no != "MA" && MasterModel.rule_no != "MD") //当不是买满减的时候
                            {
                                //当不是买赠且买满数量列为空，则不赋值
                                if (MasterModel.rule_no != "DF" && MasterModel.rule_no != "BATCH" && gvSetBCls.DtSource.Rows[i]["full_qty"].ToString().Trim() == "")
                                {
                                    continue;
                                }
                            }
                            gvSetBCls.DtSource.Rows[i]["discount"] = dis;
                        }
                        //适用范围为小票/小票金额
                        else if (MasterModel.range_flag == "W" || MasterModel.range_flag == "O")
                        {
                            //买满类型只有金额和数量，所有范围都有这两列权限
                            if (MasterModel.rule_no == "MA" && gvSetBCls.DtSource.Rows[i]["full_amt"].ToString().Trim() == "")
                            {
                                //满金额列为空，则不赋值
                                continue;
                            }
                            else if (MasterModel.rule_no == "MQ" && gvSetBCls.DtSource.Rows[i]["full_qty"].ToString().Trim() == "")
                            {
                                //满数量列为空，则不赋值
                                continue;
                            }
                            gvSetBCls.DtSource.Rows[i]["discount"] = dis;
                        }
                        else
                        {
                            // Any other range flag assigns the discount to every row without
                            // checks.
                            gvSetBCls.DtSource.Rows[i]["discount"] = dis;
                        }
                    }
                    gvSetBCls.DataTableBing();
                }
            }
            else
            {
                if (this.gvList.DtSource == null) return;
                if (!this.gvList.DtSource.Columns.Contains("discount")) return;

                for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                {
                    // For range A the required column follows the radios: full_amt when rdoDA is
                    // checked, full_qty when rdoDQ is checked, and otherwise the discount column
                    // itself. In that last case, only rows that already have a discount are
                    // overwritten.
                    if (MasterModel.range_flag == "A")
                    {
                        //商品范围是满金额
                        if (rdoDA.Checked)
                        {
                            if (gvList.DtSource.Rows[i]["full_amt"].ToString().Trim() == "")
                            {
                                //满金额列为空，则不赋值
                                continue;
                            }
                        }
                            //商品范围是满数量
                        else if (rdoDQ.Checked)
                        {
                            if (gvList.DtSource.Rows[i]["full_qty"].ToString().Trim() == "")
                            {
                                //满数量列为空，则不赋值
                                continue;
                            }
                        }
                            //商品范围是满折扣
                        else
                        {
                            if (gvList.DtSource.Rows[i]["discount"].ToString().Trim() == "")
                            {
                                //折扣列为空，则不赋值
                                continue;
                            }
                        }
                    }
                    else if (MasterModel.range_flag == "B")
                    {
                        if (gvList.DtSource.Rows[i]["brand_no"].ToString().Trim() == "")
                        {
                            continue;
                        }
                    }
                    else if (MasterModel.range_flag == "C")
                    {
                        if (gvList.DtSource.Rows[i]["cls_no"].ToString().Trim() == "")
                        {
                            continue;
                        }
                    }
                    else if (MasterModel.range_flag == "I")
                    {
                        if (gvList.DtSource.Rows[i]["item_no"].ToString().Trim() == "")
                        {
                            continue;
                        }
                    }

                    gvList.DtSource.Rows[i]["discount"] = dis;
                }
                gvList.DataTableBing();
            }
            this.IsDetailDataChange = true;
            this.hidCurrentPage.Text = "2";
        }
        catch (Exception ex)
        {
            string s = JsonConvert.SerializeObject(ex);
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", s);
            throw ex;
        }
        finally
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "btnPatchDis_Click end");
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    #endregion

    #region 批量设置数量
    /// <summary>
    /// Sets full_qty in bulk from txtNum. Any value that TryDec parses to zero or less is rejected
    /// with an alert.
    /// </summary>
    protected void btnPatchNum_Click(object sender, EventArgs e)
    {
        try
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "btnPatchNum_Click begin");
            if (!this.IsRightToUpdate)
            {
                Alert("当前状态下不能编辑明细！", this.Page);
                return;
            }
            decimal num = 0;
            string tn = this.txtNum.Value;
            num = EVMETOR.Common.SIString.TryDec(tn);
            if (0 >= num)
            {
                Alert("数量应该大于0！", this.Page);
                return;
            }
            string colName = "full_qty";
            if (this.gvList.DtSource == null) return;
            if (!this.gvList.DtSource.Columns.Contains(colName)) return;
            for (int i = 0; i < this.gvList.DtSource.Rows.Count; i++)
            {
                string row_item_no = EVMETOR.Common.SIString.TryStr(this.gvList.DtSource.Rows[i]["item_no"]).Trim();
                // A row is written only when it has an item number, rdoD and rdoDQ are both
                // checked and range_flag is "I". Otherwise the loop changes nothing, yet the grid
                // is still rebound and marked as changed.
                if (!String.IsNullOrEmpty(row_item_no) && this.rdoD.Checked && this.rdoDQ.Checked && this.MasterModel.range_flag == "I")
                {
                    // The raw text tn is stored, not the parsed num, so an input such as "5.0" is
                    // kept as typed.
                    this.gvList.DtSource.Rows[i][colName] = tn;
                    continue;
                }
            }
            gvList.DataTableBing();
            this.IsDetailDataChange = true;
            this.hidCurrentPage.Text = "2";
        }
        catch (Exception ex)
        {
            string s = JsonConvert.SerializeObject(ex);
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", s);
            throw ex;
        }
        finally
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "btnPatchNum_Click end");
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    #endregion

    #region 上传明细货号
    /// <summary>
    /// Imports detail item numbers with PromUploadType.明细不清空 once edit rights and a chosen file
    /// name are confirmed.
    /// </summary>
    protected void btnUploadItemNo_Click(object sender, EventArgs e)
    {
        if (!this.IsRightToUpdate)
        {
            Alert("当前状态下不能编辑明细！", this.Page);
            return;
        }
        string fileName = this.hideFileName.Value.Trim();
        if (String.IsNullOrEmpty(fileName))
        {
            Alert("请先选择要导入的文件，然后再导入!", this.Page);
            return;
        }

        UploadAndImportFile(fileName, PromUploadType.明细不清空);
    }
    #endregion

    #region 上传赠品和全场不清空货号
    protected void btnUploadSendItemNo_Click(object sender, EventArgs e)
    {
        try
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "btnUploadSendItemNo_Click begin");
            if (!this.IsRightToUpdate)
            {
                Alert("当前状态下不能编辑明细！", this.Page);
                return;
            }
            // The gift rules FI, FN and FG need at least one detail row before any upload.
            if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FG")
            {
                if (this.gvList.DtSource == null)
                {
                    Alert("请先添加明细商品信息！", this.Page);
                    return;
                }

                if (this.gvList.DtSource.Rows.Count < 1)
                {
                    Alert("请先添加明细商品信息！", this.Page);
                    return;
                }

                // Outside range A, a selected detail row is required: the hidden row id must parse
                // to non-zero, and GetGvlistRowID must not map it to "0".
                string rowId = this.hidtxtSelectsGvlistRowID.Text;
                int id = EVMETOR.Common.SIString.TryInt(rowId);
                if (MasterModel.range_flag != "A")
                {
                    if (id == 0 || rowId == null || rowId == "")
                    {
                        Alert("请先选择一行明细商品信息！", this.Page);
                        return;
                    }
                }
                rowId = GetGvlistRowID(id);
                if (MasterModel.range_flag != "A" && rowId == "0")
                {
                    Alert("请先添加选中行，明细商品信息！", this.Page);
                    return;
                }
                // For range A, only the first detail row is checked. FI needs a non-zero full_amt
                // or add_amt, FN needs a non-zero full_qty or add_amt, and FG needs a non-zero
                // full_qty. For example, full_amt 0 with add_amt 5 passes FI.
                if (MasterModel.range_flag == "A")
                {
                    if (MasterModel.rule_no == "FI")
                    {
                        int gcol = this.gvList.GetColIndex("full_amt");
                        int gcol2 = this.gvList.GetColIndex("add_amt");
                        decimal col_full_amt = EVMETOR.Common.SIString.TryDec(this.gvList.DtSource.Rows[0]["full_amt"]);
                        decimal col_add_amt = EVMETOR.Common.SIString.TryDec(this.gvList.DtSource.Rows[0]["add_amt"]);
                        if (col_add_amt == 0 && col_full_amt == 0)
                        {
                            Alert("请先设置买满金额和增加金额，明细商品信息！", this.Page);
                            return;
                        }
                    }
                    if (MasterModel.rule_no == "FN")
                    {
                        int gcol = this.gvList.GetColIndex("full_qty");
                        int gcol2 = this.gvList.GetColIndex("add_amt");
                        decimal col_full_qty = EVMETOR.Common.SIString.TryDec(this.gvList.DtSource.Rows[0]["full_qty"]);
                        decimal col_add_amt = EVMETOR.Common.SIString.TryDec(this.gvList.DtSource.Rows[0]["add_amt"]);
                        if (col_add_amt == 0 && col_full_qty == 0)
                        {
                            Alert("请先设置买满数量和增加金额，明细商品信息！", this.Page);
                            return;
                        }
                    }
                    if (MasterModel.rule_no == "FG")
                    {
                        decimal col_full_qty = EVMETOR.Common.SIString.TryDec(this.gvList.DtSource.Rows[0]["full_qty"]);
                        if (col_full_qty == 0)
                        {
                            Alert("请先设置买满数量，明细商品信息！", this.Page);
                            return;
                        }
                    }
                }
            }

            // The file name is checked only after the gift-rule checks, so those alerts appear
            // first.
            string fileName = this.hideFileName.Value.Trim();
            if (String.IsNullOrEmpty(fileName))
            {
                Alert("请先选择要导入的文件，然后再导入!", this.Page);
                return;
            }
            UploadAndImportFile(fileName, PromUploadType.赠品和全场清空);
        }
        catch (Exception ex)
        {
            string s = JsonConvert.SerializeObject(ex);
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", s);
            throw ex;
        }
        finally
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "btnUploadSendItemNo_Click end");
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    #endregion

    #region 导入协议价格
    /// <summary>
    /// Unlike the other handlers, this one does not rethrow. A failure is logged as JSON and shown
    /// as "导入失败！", and there is no begin/end logging.
    /// </summary>
    protected void UploadAndImportExecFile_Click(object sender, EventArgs e)
    {
        try
        {
            if (!this.IsRightToUpdate)
            {
                Alert("当前状态下不能编辑明细！", this.Page);
                return;
            }

            string fileName = this.hideFileName.Value.Trim();
            if (String.IsNullOrEmpty(fileName))
            {
                Alert("请先选择要导入的文件，然后再导入!", this.Page);
                return;
            }
            UploadAndImportFile(fileName, PromUploadType.协议价格);
        }
        catch (Exception ex)
        {
            string s = JsonConvert.SerializeObject(ex);
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", s);
            Alert("导入失败！", this.Page);
        }
    }

    #endregion
}
