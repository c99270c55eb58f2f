/*
 * Lets an administrator purge old records in eight categories (cashier flow, cashier log, business
 * flow, system log, business sheets, member accounts, export files and downloaded temp data). Each
 * category has a checkbox, a day-count box (txtDateN), an HTML cutoff-date input (txtDatesN) and
 * four read-only stat boxes. ShowData loads the stored day counts, turns each into a cutoff date
 * and locks every input. Checking a box or editing its day count fetches row and space figures
 * from the shared SYSCleanDataBll. Save stores the day counts of checked categories and reloads
 * through ShowData; Delete purges each checked category, refreshes its figures and writes an
 * operation log entry.
 */
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using System;

public partial class ProCode_Adm_CleanData : BasePage
{
    /// <summary>
    /// Shared by every stats query and delete call on the page; Web Forms builds a new page object
    /// per request, so each request gets its own instance.
    /// </summary>
    private SYSCleanDataBll _objCleanDataBll = new SYSCleanDataBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // ShowData runs only on the first load because it unchecks every box and disables every
        // day input; running it on postbacks would wipe what the user just selected or typed.
        if (!IsPostBack)
        {
            // The browser runs RunCheckDelect before posting back; when it returns false the click
            // is cancelled and the server-side delete handler never fires.
            btnDelete.Attributes.Add("onclick", "if(!RunCheckDelect()) return false;");
            ShowData();
        }
        // Registered outside the IsPostBack check so the layout script runs again after every
        // round trip, not just the first render.
        RegisterJs("SetDivHegith(1, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", Page);
    }

    /// <summary>
    /// 收银流水
    /// </summary>
    protected void txtDate1_TextChanged(object sender, EventArgs e)
    {
        // Turns the day count into a cutoff date: "30" subtracts 30 days from now, and the
        // yyyy-MM-dd format drops the time of day; "1.5" subtracts 36 hours before formatting. The
        // result is kept in txtDates1 because later stats and delete calls read the cutoff from
        // there rather than recomputing it.
        txtDates1.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate1.Text, 0d)).ToString("yyyy-MM-dd");
        // The BLL reports, for records before the cutoff, the rows to remove (DeleteRow), the
        // table total (TotalRow) and the total and reclaimable space as preformatted strings.
        DataSpace ds = _objCleanDataBll.GetPostFlowInfo(txtDates1.Value);
        txtNum1.Text = ds.DeleteRow.ToString();
        txtTotalNum1.Text = ds.TotalRow.ToString();
        txtTotalPlace1.Text = ds.TotalSpace;
        txtClearPlace1.Text = ds.ClearSpace;
        // The row count is figured by the server, so it is kept disabled after each refresh.
        txtNum1.Enabled = false;
    }

    /// <summary>
    /// 收银日志
    /// </summary>
    protected void txtDate2_TextChanged(object sender, EventArgs e)
    {
        // Same pattern as the cashier flow handler, applied to the cashier log through
        // GetPosLogInfo and the row-2 controls.
        txtDates2.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate2.Text, 0d)).ToString("yyyy-MM-dd");
        DataSpace ds = _objCleanDataBll.GetPosLogInfo(txtDates2.Value);
        txtNum2.Text = ds.DeleteRow.ToString();
        txtTotalNum2.Text = ds.TotalRow.ToString();
        txtTotalPlace2.Text = ds.TotalSpace;
        txtClearPlace2.Text = ds.ClearSpace;
        txtNum2.Enabled = false;
    }

    /// <summary>
    /// 导出文件
    /// </summary>
    protected void txtDate8_TextChanged(object sender, EventArgs e)
    {
        // Same pattern for export files; GetExportFilesInfo receives the cutoff string, and its
        // counts fill the row-8 boxes.
        txtDates8.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate8.Text, 0d)).ToString("yyyy-MM-dd");
        DataSpace ds = _objCleanDataBll.GetExportFilesInfo(txtDates8.Value);
        txtNum8.Text = ds.DeleteRow.ToString();
        txtTotalNum8.Text = ds.TotalRow.ToString();
        txtTotalPlace8.Text = ds.TotalSpace;
        txtClearPlace8.Text = ds.ClearSpace;
        txtNum8.Enabled = false;
    }

    /// <summary>
    /// 下载临时数据
    /// </summary>
    protected void txtDate9_TextChanged(object sender, EventArgs e)
    {
        // Same pattern for downloaded temp data through GetCmDataInfo. Its delete call later takes
        // the raw day count, not this cutoff, so the two can differ if the day text is fractional.
        txtDates9.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate9.Text, 0d)).ToString("yyyy-MM-dd");
        DataSpace ds = _objCleanDataBll.GetCmDataInfo(txtDates9.Value);
        txtNum9.Text = ds.DeleteRow.ToString();
        txtTotalNum9.Text = ds.TotalRow.ToString();
        txtTotalPlace9.Text = ds.TotalSpace;
        txtClearPlace9.Text = ds.ClearSpace;
        txtNum9.Enabled = false;
    }

   

    /// <summary>
    /// 业务流水
    /// </summary>
    protected void txtDate3_TextChanged(object sender, EventArgs e)
    {
        // Same pattern for business flow records, filling the row-3 controls from GetImFlowInfo.
        txtDates3.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate3.Text, 0d)).ToString("yyyy-MM-dd");
        DataSpace ds = _objCleanDataBll.GetImFlowInfo(txtDates3.Value);
        txtNum3.Text = ds.DeleteRow.ToString();
        txtTotalNum3.Text = ds.TotalRow.ToString();
        txtTotalPlace3.Text = ds.TotalSpace;
        txtClearPlace3.Text = ds.ClearSpace;
        txtNum3.Enabled = false;
    }
    /// <summary>
    /// 系统日志
    /// </summary>
    protected void txtDate5_TextChanged(object sender, EventArgs e)
    {
        // Same pattern for the system operation log, filling the row-5 controls from
        // GetSysOperLogInfo.
        txtDates5.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate5.Text, 0d)).ToString("yyyy-MM-dd");
        DataSpace ds = _objCleanDataBll.GetSysOperLogInfo(txtDates5.Value);
        txtNum5.Text = ds.DeleteRow.ToString();
        txtTotalNum5.Text = ds.TotalRow.ToString();
        txtTotalPlace5.Text = ds.TotalSpace;
        txtClearPlace5.Text = ds.ClearSpace;
        txtNum5.Enabled = false;
    }

    /// <summary>
    /// 业务单据
    /// </summary>
    protected void txtDate6_TextChanged(object sender, EventArgs e)
    {
        // Same pattern for business sheets, filling the row-6 controls from GetSheetDataInfo.
        txtDates6.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate6.Text, 0d)).ToString("yyyy-MM-dd");
        DataSpace ds = _objCleanDataBll.GetSheetDataInfo(txtDates6.Value);
        txtNum6.Text = ds.DeleteRow.ToString();
        txtTotalNum6.Text = ds.TotalRow.ToString();
        txtTotalPlace6.Text = ds.TotalSpace;
        txtClearPlace6.Text = ds.ClearSpace;
        txtNum6.Enabled = false;
    }
    /// <summary>
    /// 会员账款
    /// </summary>
    protected void txtDate7_TextChanged(object sender, EventArgs e)
    {
        // Same pattern for member account data, filling the row-7 controls from
        // GetAccountDataInfo.
        txtDates7.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate7.Text, 0d)).ToString("yyyy-MM-dd");
        DataSpace ds = _objCleanDataBll.GetAccountDataInfo(txtDates7.Value);
        txtNum7.Text = ds.DeleteRow.ToString();
        txtTotalNum7.Text = ds.TotalRow.ToString();
        txtTotalPlace7.Text = ds.TotalSpace;
        txtClearPlace7.Text = ds.ClearSpace;
        txtNum7.Enabled = false;
    }

    /// <summary>
    /// Saves first and then reloads, so the screen shows the stored day counts. The reload also
    /// unchecks every box, and checkItems() is then queued as client script.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        SaveDays();
        ShowData();
        RegisterJs2("csscs", "checkItems();", Page);
    }

    /// <summary>
    /// 删除指定时间前数据
    /// </summary>
    protected void btnDelect_Click(object sender, EventArgs e)
    {
        // With no category ticked nothing is deleted and the user is warned, so an empty selection
        // never reaches the BLL.
        if (!ckPosFlow.Checked && !ckPosLog.Checked && !ckIcFlow.Checked && !ckSysLog.Checked && !ckSheet.Checked && !ckPay.Checked && !ckExportFile.Checked && !ckCmData.Checked)
        {
            Alert("请选择需要删除的数据", Page);
            return;
        }
        // All deletes share one try block, run in the order cashier flow, cashier log, temp data,
        // export files, business flow, system log, sheets, accounts. If one throws, the later ones
        // are skipped, but the earlier ones have already run.
        try
        {
            if (ckPosFlow.Checked)
            {
                // Deletes using the cutoff stored in txtDates1, which is set when the page loads
                // or the day count changes, and then re-queries so the boxes show what is left.
                _objCleanDataBll.DeletePosFlow(txtDates1.Value.ToString());
                DataSpace ds = _objCleanDataBll.GetPostFlowInfo(txtDates1.Value);
                txtNum1.Text = ds.DeleteRow.ToString();
                txtTotalNum1.Text = ds.TotalRow.ToString();
                txtTotalPlace1.Text = ds.TotalSpace;
                txtClearPlace1.Text = ds.ClearSpace;
                // The log text embeds the day count as typed, such as "删除30天前POS流水数据!", not the
                // cutoff date.
                PubClass.GetOperLog("历史数据删除", "删除" + txtDate1.Text + "天前POS流水数据!", "D", "无", "略", "后台数据库日志");
            }
            if (ckPosLog.Checked)
            {
                _objCleanDataBll.DelectPosLog(txtDates2.Value.ToString());
                DataSpace ds = _objCleanDataBll.GetPosLogInfo(txtDates2.Value);
                txtNum2.Text = ds.DeleteRow.ToString();
                txtTotalNum2.Text = ds.TotalRow.ToString();
                txtTotalPlace2.Text = ds.TotalSpace;
                txtClearPlace2.Text = ds.ClearSpace;
                PubClass.GetOperLog("历史数据删除", "删除" + txtDate2.Text + "天前收银日志数据!", "D", "无", "略", "后台数据库日志");
            }
            if (ckCmData.Checked)
            {
                // This category passes the day count as an integer instead of a date string. Empty
                // or fractional text such as "1.5" makes Convert.ToInt32 throw, which the catch
                // below turns into a failure alert and which skips every later category.
                _objCleanDataBll.DelectCmData(Convert.ToInt32(txtDate9.Text.ToString().Trim()));
                DataSpace ds = _objCleanDataBll.GetCmDataInfo(txtDates9.Value);
                txtNum9.Text = ds.DeleteRow.ToString();
                txtTotalNum9.Text = ds.TotalRow.ToString();
                txtTotalPlace9.Text = ds.TotalSpace;
                txtClearPlace9.Text = ds.ClearSpace;
                PubClass.GetOperLog("历史数据删除", "删除" + txtDate9.Text + "天前下载标记数据!", "D", "无", "略", "后台数据库日志");
            }
            if (ckExportFile.Checked)
            {
                // Export files are purged by cutoff date like most categories; the refreshed
                // figures show what remains.
                _objCleanDataBll.DelectExportFiles(txtDates8.Value.ToString());
                DataSpace ds = _objCleanDataBll.GetExportFilesInfo(txtDates8.Value);
                txtNum8.Text = ds.DeleteRow.ToString();
                txtTotalNum8.Text = ds.TotalRow.ToString();
                txtTotalPlace8.Text = ds.TotalSpace;
                txtClearPlace8.Text = ds.ClearSpace;
                PubClass.GetOperLog("历史数据删除", "删除" + txtDate8.Text + "天前导出文件!", "D", "无", "略", "后台数据库日志");
            }
            if (ckIcFlow.Checked)
            {
                // Business flow purge; the refresh and log entry follow the same steps as the
                // categories above.
                _objCleanDataBll.DelectImFlow(txtDates3.Value.ToString());
                DataSpace ds = _objCleanDataBll.GetImFlowInfo(txtDates3.Value);
                txtNum3.Text = ds.DeleteRow.ToString();
                txtTotalNum3.Text = ds.TotalRow.ToString();
                txtTotalPlace3.Text = ds.TotalSpace;
                txtClearPlace3.Text = ds.ClearSpace;
                PubClass.GetOperLog("历史数据删除", "删除" + txtDate3.Text + "天前业务流水数据!", "D", "无", "略", "后台数据库日志");
            }
            if (ckSysLog.Checked)
            {
                _objCleanDataBll.DelectSysOperLog(txtDates5.Value.ToString());
                DataSpace ds = _objCleanDataBll.GetSysOperLogInfo(txtDates5.Value);
                txtNum5.Text = ds.DeleteRow.ToString();
                txtTotalNum5.Text = ds.TotalRow.ToString();
                txtTotalPlace5.Text = ds.TotalSpace;
                txtClearPlace5.Text = ds.ClearSpace;
                PubClass.GetOperLog("历史数据删除", "删除" + txtDate5.Text + "天前系统日志数据!", "D", "无", "略", "后台数据库日志");
            }
            if (ckSheet.Checked)
            {
                // Sheet data is deleted by the cutoff in txtDates6 and then its figures are
                // re-queried.
                _objCleanDataBll.DeleteSheetData(txtDates6.Value.ToString());
                DataSpace ds = _objCleanDataBll.GetSheetDataInfo(txtDates6.Value);
                txtNum6.Text = ds.DeleteRow.ToString();
                txtTotalNum6.Text = ds.TotalRow.ToString();
                txtTotalPlace6.Text = ds.TotalSpace;
                txtClearPlace6.Text = ds.ClearSpace;
                PubClass.GetOperLog("历史数据删除", "删除" + txtDate6.Text + "天前业务单据数据!", "D", "无", "略", "后台数据库日志");
            }
            if (ckPay.Checked)
            {
                // Account data is the last category handled, so a failure in any earlier checked
                // category keeps it from running.
                _objCleanDataBll.DeleteAccountData(txtDates7.Value.ToString());
                DataSpace ds = _objCleanDataBll.GetAccountDataInfo(txtDates7.Value);
                txtNum7.Text = ds.DeleteRow.ToString();
                txtTotalNum7.Text = ds.TotalRow.ToString();
                txtTotalPlace7.Text = ds.TotalSpace;
                txtClearPlace7.Text = ds.ClearSpace;
                PubClass.GetOperLog("历史数据删除", "删除" + txtDate7.Text + "天前账款数据!", "D", "无", "略", "后台数据库日志");
            }
            // Reached only when every checked delete and re-query completed without an exception.
            Alert("删除成功！", Page);

        }
        catch (Exception ex)
        {
            // The exception message is appended after a line break so the user sees the cause
            // under the failure text.
            Alert("删除失败！\n" + ex.Message, Page);
        }
    }
    /// <summary>
    /// 保存删除天数
    /// </summary>
    private void SaveDays()
    {
        // Only checked categories with non-blank trimmed text are stored; unchecked or blank ones
        // keep their previous stored value. The text is stored as typed, with no numeric check
        // here.
        try
        {
            if (ckPosFlow.Checked)
            {
                string strPosFlow = txtDate1.Text.Trim();
                if (!string.IsNullOrEmpty(strPosFlow))
                {
                    // Each category has its own sys_del_* key, and ShowData reads the same keys
                    // back, so renaming one here must be matched there.
                    PubClass.SetSystemValue("sys_del_posflow", strPosFlow);
                }
            }
            if (ckPosLog.Checked)
            {
                string strPosLog = txtDate2.Text.Trim();
                if (!string.IsNullOrEmpty(strPosLog))
                {
                    PubClass.SetSystemValue("sys_del_poslog", strPosLog);
                }
            }
            if (ckCmData.Checked)
            {
                string strPosLog = txtDate9.Text.Trim();
                if (!string.IsNullOrEmpty(strPosLog))
                {
                    PubClass.SetSystemValue("sys_del_cmdata", strPosLog);
                }
            }
            if (ckExportFile.Checked)
            {
                string strPosLog = txtDate8.Text.Trim();
                if (!string.IsNullOrEmpty(strPosLog))
                {
                    PubClass.SetSystemValue("sys_del_exportfile", strPosLog);
                }
            }
            if (ckIcFlow.Checked)
            {
                string strIcFlow = txtDate3.Text.Trim();
                if (!string.IsNullOrEmpty(strIcFlow))
                {
                    PubClass.SetSystemValue("sys_del_icflow", strIcFlow);
                }
            }
            if (ckSysLog.Checked)
            {
                string strSysLog = txtDate5.Text.Trim();
                if (!string.IsNullOrEmpty(strSysLog))
                {
                    PubClass.SetSystemValue("sys_del_syslog", strSysLog);
                }
            }
            if (ckSheet.Checked)
            {
                string strSheet = txtDate6.Text.Trim();
                if (!string.IsNullOrEmpty(strSheet))
                {
                    PubClass.SetSystemValue("sys_del_sheet", strSheet);
                }
            }
            if (ckPay.Checked)
            {
                string strPay = txtDate7.Text.Trim();
                if (!string.IsNullOrEmpty(strPay))
                {
                    PubClass.SetSystemValue("sys_del_pay", strPay);
                }
            }
            // Reported even when nothing was stored, such as when every checked box has a blank
            // day count.
            Alert("保存成功！", Page);
        }
        catch (Exception ex)
        {
            // A failure stops the remaining categories from being saved; SetSystemValue calls made
            // before it are not undone here.
            Alert("保存失败！\n" + ex.Message, Page);
        }
    }

    /// <summary>
    /// 显示数据
    /// </summary>
    public void ShowData()
    {
        // Each key is read with a default string: "30" for cashier flow, business flow, sheets and
        // accounts, and "14" for cashier log, temp data, system log and export files.
        string del_posflow = PubClass.GetSystemValue("sys_del_posflow", "30");
        // Every checkbox starts unchecked with its day box disabled, so after a load or save the
        // user must tick a category again to edit or delete it.
        ckPosFlow.Checked = false;
        txtDate1.Enabled = false;
        txtDate1.Text = del_posflow;
        string del_poslog = PubClass.GetSystemValue("sys_del_poslog", "14");
        ckPosLog.Checked = false;
        txtDate2.Enabled = false;
        txtDate2.Text = del_poslog;
        string del_cmdata = PubClass.GetSystemValue("sys_del_cmdata", "14");
        ckCmData.Checked = false;
        txtDate9.Enabled = false;
        txtDate9.Text = del_cmdata;
        string del_icflow = PubClass.GetSystemValue("sys_del_icflow", "30");
        ckIcFlow.Checked = false;
        txtDate3.Enabled = false;
        txtDate3.Text = del_icflow;
        string del_syslog = PubClass.GetSystemValue("sys_del_syslog", "14");
        ckSysLog.Checked = false;
        txtDate5.Enabled = false;
        txtDate5.Text = del_syslog;

        // Export files follow the same reset as the other categories: default "14", box unchecked,
        // day input locked.
        string del_exportfile = PubClass.GetSystemValue("sys_del_exportfile", "14");
        ckExportFile.Checked = false;
        txtDate8.Enabled = false;
        txtDate8.Text = del_exportfile;

        string del_sheet = PubClass.GetSystemValue("sys_del_sheet", "30");
        ckSheet.Checked = false;
        txtDate6.Enabled = false;
        txtDate6.Text = del_sheet;
        string del_pay = PubClass.GetSystemValue("sys_del_pay", "30");
        ckPay.Checked = false;
        txtDate7.Enabled = false;
        txtDate7.Text = del_pay;
        //获取日期和默认大小
        txtDates1.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate1.Text, 0d)).ToString("yyyy-MM-dd");
        // Cutoffs are recomputed from the freshly loaded day counts with the same formula as the
        // TextChanged handlers. The stat boxes are only locked here; their figures are fetched
        // when a box is checked or a day count changes.
        txtDates1.Disabled = true;
        txtNum1.Enabled = false;
        txtClearPlace1.Enabled = false;
        txtTotalPlace1.Enabled = false;
        txtTotalNum1.Enabled = false;
        txtDates2.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate2.Text, 0d)).ToString("yyyy-MM-dd");
        txtDates2.Disabled = true;
        txtNum2.Enabled = false;
        txtClearPlace2.Enabled = false;
        txtTotalPlace2.Enabled = false;
        txtTotalNum2.Enabled = false;

        txtDates9.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate9.Text, 0d)).ToString("yyyy-MM-dd");
        txtDates9.Disabled = true;
        txtNum9.Enabled = false;
        txtClearPlace9.Enabled = false;
        txtTotalPlace9.Enabled = false;
        txtTotalNum9.Enabled = false;

        // Export file cutoff: with the default of 14 days the date is two weeks before today.
        txtDates8.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate8.Text, 0d)).ToString("yyyy-MM-dd");
        txtDates8.Disabled = true;
        txtNum8.Enabled = false;
        txtClearPlace8.Enabled = false;
        txtTotalPlace8.Enabled = false;
        txtTotalNum8.Enabled = false;



        // Business flow cutoff: with its default of 30 days the date is 30 days before today.
        txtDates3.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate3.Text, 0d)).ToString("yyyy-MM-dd");
        txtDates3.Disabled = true;
        txtNum3.Enabled = false;
        txtClearPlace3.Enabled = false;
        txtTotalPlace3.Enabled = false;
        txtTotalNum3.Enabled = false;
        txtDates5.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate5.Text, 0d)).ToString("yyyy-MM-dd");
        txtDates5.Disabled = true;
        txtNum5.Enabled = false;
        txtClearPlace5.Enabled = false;
        txtTotalPlace5.Enabled = false;
        txtTotalNum5.Enabled = false;
        txtDates6.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate6.Text, 0d)).ToString("yyyy-MM-dd");
        txtDates6.Disabled = true;
        txtNum6.Enabled = false;
        txtClearPlace6.Enabled = false;
        txtTotalPlace6.Enabled = false;
        txtTotalNum6.Enabled = false;
        // Account cutoff, the last of the eight; its stat boxes are locked like the others.
        txtDates7.Value = DateTime.Now.AddDays(-SIString.TryDou(txtDate7.Text, 0d)).ToString("yyyy-MM-dd");
        txtDates7.Disabled = true;
        txtNum7.Enabled = false;
        txtClearPlace7.Enabled = false;
        txtTotalPlace7.Enabled = false;
        txtTotalNum7.Enabled = false;
    }

  

   

    #region 选中状态时可填写天数

    /// <summary>
    /// One handler serves all eight checkboxes and tells them apart by their client ID.
    /// </summary>
    public void CheckBox_CheckedChanged(object sender, EventArgs e)
    {
        // A sender that is not a CheckBox is ignored, so the switch below only sees checkbox IDs.
        System.Web.UI.WebControls.CheckBox ckb = sender as System.Web.UI.WebControls.CheckBox;
        if (ckb == null)
        {
            return;
        }
        // The cases compare against full rendered IDs that include the "ctl00_MPContent_"
        // container prefix. If the control's container path or ID mode changes, no case matches
        // and checking a box does nothing.
        string s = ckb.ClientID.ToString().Trim();//获取当前对象的ID //判断点击的checkbox  
        bool v = ckb.Checked;
        switch (s) //按照所点击的复选框对应相应的操作  
        {
            case "ctl00_MPContent_ckPosFlow":
                // Checking enables the day box and fetches figures for the cutoff already held in
                // txtDates1, which may predate unsaved edits. Unchecking only disables the box and
                // leaves the old figures shown.
                if (v)
                {
                    txtDate1.Enabled = true;
                    DataSpace objDs = _objCleanDataBll.GetPostFlowInfo(txtDates1.Value);
                    txtNum1.Text = objDs.DeleteRow.ToString();
                    txtTotalNum1.Text = objDs.TotalRow.ToString();
                    txtTotalPlace1.Text = objDs.TotalSpace;
                    txtClearPlace1.Text = objDs.ClearSpace;
                }
                else
                {
                    txtDate1.Enabled = false;
                }
                break;
            case "ctl00_MPContent_ckPosLog":
                if (v)
                {
                    txtDate2.Enabled = true;
                    DataSpace objDs = _objCleanDataBll.GetPosLogInfo(txtDates2.Value);
                    txtNum2.Text = objDs.DeleteRow.ToString();
                    txtTotalNum2.Text = objDs.TotalRow.ToString();
                    txtTotalPlace2.Text = objDs.TotalSpace;
                    txtClearPlace2.Text = objDs.ClearSpace;
                }
                else
                {
                    txtDate2.Enabled = false;
                }
                break;
            // Temp data stats are fetched by cutoff date here, while its delete uses the raw day
            // count.
            case "ctl00_MPContent_ckCmData":
                if (v)
                {
                    txtDate9.Enabled = true;
                    DataSpace objDs = _objCleanDataBll.GetCmDataInfo(txtDates9.Value);
                    txtNum9.Text = objDs.DeleteRow.ToString();
                    txtTotalNum9.Text = objDs.TotalRow.ToString();
                    txtTotalPlace9.Text = objDs.TotalSpace;
                    txtClearPlace9.Text = objDs.ClearSpace;
                }
                else
                {
                    txtDate9.Enabled = false;
                }
                break;
            case "ctl00_MPContent_ckExportFile":
                if (v)
                {
                    txtDate8.Enabled = true;
                    DataSpace objDs = _objCleanDataBll.GetExportFilesInfo(txtDates8.Value);
                    txtNum8.Text = objDs.DeleteRow.ToString();
                    txtTotalNum8.Text = objDs.TotalRow.ToString();
                    txtTotalPlace8.Text = objDs.TotalSpace;
                    txtClearPlace8.Text = objDs.ClearSpace;
                }
                else
                {
                    txtDate8.Enabled = false;
                }
                break;
            case "ctl00_MPContent_ckIcFlow":
                if (v)
                {
                    txtDate3.Enabled = true;
                    DataSpace objDs = _objCleanDataBll.GetImFlowInfo(txtDates3.Value);
                    txtNum3.Text = objDs.DeleteRow.ToString();
                    txtTotalNum3.Text = objDs.TotalRow.ToString();
                    txtTotalPlace3.Text = objDs.TotalSpace;
                    txtClearPlace3.Text = objDs.ClearSpace;
                }
                else
                {
                    txtDate3.Enabled = false;
                }
                break;
            case "ctl00_MPContent_ckSysLog":
                if (v)
                {
                    txtDate5.Enabled = true;
                    DataSpace objDs = _objCleanDataBll.GetSysOperLogInfo(txtDates5.Value);
                    txtNum5.Text = objDs.DeleteRow.ToString();
                    txtTotalNum5.Text = objDs.TotalRow.ToString();
                    txtTotalPlace5.Text = objDs.TotalSpace;
                    txtClearPlace5.Text = objDs.ClearSpace;
                }
                else
                {
                    txtDate5.Enabled = false;
                }
                break;
            case "ctl00_MPContent_ckSheet":
                if (v)
                {
                    txtDate6.Enabled = true;
                    DataSpace objDs = _objCleanDataBll.GetSheetDataInfo(txtDates6.Value);
                    txtNum6.Text = objDs.DeleteRow.ToString();
                    txtTotalNum6.Text = objDs.TotalRow.ToString();
                    txtTotalPlace6.Text = objDs.TotalSpace;
                    txtClearPlace6.Text = objDs.ClearSpace;
                }
                else
                {
                    txtDate6.Enabled = false;
                }
                break;
            // Accounts are the last case; a client ID matching none of the eight cases falls
            // through the switch with no change.
            case "ctl00_MPContent_ckPay":
                if (v)
                {
                    txtDate7.Enabled = true;
                    DataSpace objDs = _objCleanDataBll.GetAccountDataInfo(txtDates7.Value);
                    txtNum7.Text = objDs.DeleteRow.ToString();
                    txtTotalNum7.Text = objDs.TotalRow.ToString();
                    txtTotalPlace7.Text = objDs.TotalSpace;
                    txtClearPlace7.Text = objDs.ClearSpace;
                }
                else
                {
                    txtDate7.Enabled = false;
                }
                break;
        }
    }

    #endregion
}
