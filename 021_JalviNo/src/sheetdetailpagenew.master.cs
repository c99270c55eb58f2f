/*
 * Validates and saves the sheet held in SheetModel for this master page. It returns false with a
 * reason in retMsg when any check stops the save. SaveSheet first runs checks chosen by
 * SheetModel.TransNO: branch and open-sheet lookups, stocktake range, settlement amounts, cashier
 * payment limits, and outbound item status and stock. It then runs the content page's
 * ISheetPage.CheckBeforeUpdate, writes changed grid rows through gvSheet_PageDataUpdate and calls
 * _commSheetBll.CheckBeforeUpdate; only after those does it test for approval, assign a sheet
 * number and call _commSheetBll.Update. It shares SheetModel, CurSheetState, IsChage and the
 * GridViewEx from GetGridViewEx with the rest of the class, and on success leaves the page in
 * MODIFY state with the grid rebound.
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
using SIC.Client;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.Print;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using EVMETOR.WebControlNew;
using EVMETOR.WebControlNew.ColumnsSettingModel;
using EVMETOR.WebControlNew.ColumnsSettingModel.Model;
using System.Text;
using System.IO;
using JalviNo.eShop.FrameWorkLib.TechnologyModule.Authorize;
using JalviNo.CalteNo.Common;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_SheetDetailPageNew : System.Web.UI.MasterPage
{

    #region 保存单据

    // 保存单据
    public bool SaveSheet(ref string retMsg)
    {
        try
        {
            // retMsg is cleared first, so each failure path below can set its own message and the
            // success path can append to it.
            retMsg = String.Empty;
            // tempGridView is the detail grid; its DtSource DataTable holds the detail rows that
            // most checks below read and that the save writes.
            GridViewEx tempGridView = GetGridViewEx();
            // Called before DtSource is read, so every check below sees the rows as they stand
            // after this preparation step for the current TransNO.
            PrepareDetailDataBeforeSave(SheetModel.TransNO);
            var vDt = tempGridView.DtSource;
            #region 调用子页面的自定义过程进行数据校验
            // The content page must implement ISheetPage; otherwise the as-cast yields null and
            // the CheckBeforeUpdate calls below throw.
            ISheetPage tempSheetPage = CHPSheetDetail.Page as ISheetPage;
            // A PD sheet returns here with the page's own check result, so none of the later
            // steps, including _commSheetBll.Update, run for it.
            if (SheetModel.TransNO.Equals("PD"))//如果为每日盘点单执行修改
            {
                return tempSheetPage.CheckBeforeUpdate(CurSheetState, out retMsg);
            }
            else
            {
                //如果是保存采购单、销售单、店向配货单需要校验分店是否为加盟店
                if (SheetModel.TransNO.Equals("NG"))
                {
                    // NG: SheetModel is cast to t_fm_charge_master, and its supcust_no must pass
                    // IsJoinBranch or the save stops with that number in the message.
                    FMChargeMasterBll tempCBll = new FMChargeMasterBll();
                    if (!tempCBll.IsJoinBranch(((t_fm_charge_master)SheetModel).supcust_no))
                    {
                        retMsg = "分店[" + ((t_fm_charge_master)SheetModel).supcust_no + "]不存在或非加盟店!";
                        return false;
                    }
                }
                else if (SheetModel.TransNO.Equals("ZP"))
                {
                    // ZP: the branch number must be non-empty and pass IsJoinBranch before the
                    // open-sheet lookup runs.
                    FMChargeMasterBll tempCBll = new FMChargeMasterBll();
                    //分店
                    if (String.IsNullOrEmpty(((t_fm_recpay_master)SheetModel).supcust_no))
                    {
                        retMsg = "分店不能为空!";
                        return false;
                    }
                    if (!tempCBll.IsJoinBranch(((t_fm_recpay_master)SheetModel).supcust_no))
                    {
                        retMsg = "分店[" + ((t_fm_recpay_master)SheetModel).supcust_no + "]不存在或非加盟店!";
                        return false;
                    }
                    //卡
                    FMRecpayMasterBll checkbll = new FMRecpayMasterBll();
                    string sheetno = "";
                    // The current SheetNo is passed in, and sheetno is filled through ref; when
                    // the call returns true, that number is shown in the message and the save
                    // stops.
                    if (checkbll.ExistsNotApproveSheet(((t_fm_recpay_master)SheetModel).supcust_no, SheetModel.TransNO.Trim(), ((t_fm_recpay_master)SheetModel).SheetNo, ref sheetno))
                    {
                        retMsg = "加盟店[" + ((t_fm_recpay_master)SheetModel).supcust_no + "]存在单号为[" + sheetno + "]的未审核单据，请先审核此单据！";
                        return false;
                    }
                }
                else if (SheetModel.TransNO.Equals("FL"))
                {
                    // FL applies the same non-empty and IsJoinBranch tests to customer_no of
                    // t_fm_recpay_fl_master.
                    FMRecpayFlMasterBll bllfl = new FMRecpayFlMasterBll();
                    if (string.IsNullOrEmpty(((t_fm_recpay_fl_master)SheetModel).customer_no))
                    {
                        retMsg = "分店不能为空!";
                        return false;
                    }
                    if (!bllfl.IsJoinBranch(((t_fm_recpay_fl_master)SheetModel).customer_no))
                    {
                        retMsg = "分店[" + ((t_fm_recpay_fl_master)SheetModel).customer_no + "]不存在或非加盟店!";
                        return false;
                    }
                    string sheetno = "";
                    // The begin and end dates are passed as strings from ToString(); a true result
                    // means the period clashes with an existing record and blocks the save.
                    if (bllfl.ExistsNotFlSheet(((t_fm_recpay_fl_master)SheetModel).customer_no, SheetModel.TransNO.Trim(), ((t_fm_recpay_fl_master)SheetModel).SheetNo, ((t_fm_recpay_fl_master)SheetModel).begin_date.ToString(), ((t_fm_recpay_fl_master)SheetModel).end_date.ToString(), ref sheetno))
                    {
                        retMsg = "时间段和原有记录时间有交叉";
                        return false;
                    }
                }
                else if (SheetModel.TransNO.Equals("RP"))
                {
                    //卡
                    FMRecpayMasterBll checkbll = new FMRecpayMasterBll();
                    string sheetno = "";
                    // RP runs only the open-sheet test on supcust_no; unlike ZP, it does no branch
                    // check.
                    if (checkbll.ExistsNotApproveSheet(((t_fm_recpay_master)SheetModel).supcust_no, SheetModel.TransNO.Trim(), ((t_fm_recpay_master)SheetModel).SheetNo, ref sheetno))
                    {
                        retMsg = "客户[" + ((t_fm_recpay_master)SheetModel).supcust_no + "]存在单号为[" + sheetno + "]的未审核单据，请先审核此单据！";
                        return false;
                    }
                }
                else if (SheetModel.TransNO.Equals("CP"))
                {
                    FMRecpayMasterBll CPBll = new FMRecpayMasterBll();
                    string sheetno = "";
                    // CP reads sup_no from t_fm_recpay_gx_master but still uses FMRecpayMasterBll
                    // for the lookup.
                    if (CPBll.ExistsNotApproveSheet(((t_fm_recpay_gx_master)SheetModel).sup_no, SheetModel.TransNO.Trim(), ((t_fm_recpay_gx_master)SheetModel).SheetNo, ref sheetno))
                    {
                        retMsg = "供应商[" + ((t_fm_recpay_gx_master)SheetModel).sup_no + "]存在单号为[" + sheetno + "]的未审核单据，请先审核此单据！";
                        return false;
                    }
                }
                else if (SheetModel.TransNO.Equals("CR"))
                {
                    // CR reads the check range, class names and check number from controls in
                    // CPHSheetMaster; txtNO is looked up inside the txtCheckNO user control.
                    HiddenField tempCheckRange = CPHSheetMaster.FindControl("txtCheckRange") as HiddenField;
                    HtmlInputText tempClsName = CPHSheetMaster.FindControl("txtClsName") as HtmlInputText;
                    var tempCheckUC = CPHSheetMaster.FindControl("txtCheckNO") as UserControl;
                    TextBox tempCheckNo = null;
                    if (tempCheckUC != null)
                        tempCheckNo = tempCheckUC.FindControl("txtNO") as TextBox;
                    string tempRange = "";
                    string tempNo = "";
                    StringBuilder tempClsNames = new StringBuilder();
                    // If any of the three controls is missing, tempRange stays empty and the test
                    // further down rejects the save.
                    if (tempCheckRange != null && tempClsName != null && tempCheckNo != null)
                    {
                        tempNo = tempCheckNo.Text.Trim();
                        tempRange = tempCheckRange.Value.Trim();
                        var tempClsNameArr = tempClsName.Value.Trim().Split(',');
                        foreach (var tempC in tempClsNameArr)
                        {
                            // Each class name is wrapped in single quotes with embedded quotes
                            // doubled. For a value "a,b" this builds "'a','b',", and TrimEnd(',')
                            // later gives "'a','b'".
                            tempClsNames.AppendFormat("'{0}',", tempC.Replace("'", "''"));
                        }
                    }
                    // Only ranges "2" and "3" check items against the class list; any other value
                    // skips this loop.
                    if (tempRange == "2" || tempRange == "3")//指定分类
                    {
                        IMCheckMasterBll tempCheckBll = new IMCheckMasterBll();
                        for (int i = 0; i < tempGridView.DtSource.Rows.Count; i++)
                        {
                            var tempItemNo = tempGridView.DtSource.Rows[i]["item_no"].ToString().Trim();
                            // Rows with an empty item_no are skipped, and the first item outside
                            // the range ends the save.
                            if (!string.IsNullOrEmpty(tempItemNo) && !tempCheckBll.CheckItemRange(tempNo, tempItemNo, tempRange, tempClsNames.ToString().TrimEnd(',')))//检查商品是否属于盘点范围
                            {
                                // This failure is reported through BasePage.Alert on the page, not
                                // through retMsg, which stays empty.
                                BasePage.Alert("商品[" + tempItemNo + "]不属于本次盘点范围，请检查！", Page);
                                return false;
                            }
                        }
                    }
                    //检查是否有没法取到的盘点信息
                    var tempStockTakeNo = CPHSheetMaster.FindControl("txtStockNo") as HtmlInputText;
                    // An empty range, including the case of missing controls, or an empty
                    // txtStockNo value stops the save and writes a log entry.
                    if (tempRange == "" || string.IsNullOrEmpty(tempStockTakeNo.Value))
                    {
                        //不保存盘点单错误日志
                        BasePage.Alert("数据异常无法保存，请检查！", Page);
                        // The log goes to one file per day under ~/Log, named by the current date;
                        // an existing file is appended to, otherwise it is created.
                        string newFile = Server.MapPath("~/Log/" + (DateTime.Now.ToString("yyyy-MM-dd")) + ".log");
                        FileStream FStream;
                        if (File.Exists(newFile))
                        {
                            FStream = new FileStream(newFile, FileMode.Append, FileAccess.Write);
                        }
                        else
                        {
                            FStream = new FileStream(newFile, FileMode.Create, FileAccess.Write);
                        }

                        StreamWriter strw = new StreamWriter(FStream);
                        strw.WriteLine(" ================================================================================---- ");
                        strw.WriteLine(" 时间---- " + (DateTime.Now.ToString()));
                        strw.WriteLine("仓库编号或者盘点编号为空！");
                        strw.WriteLine(" ================================================================================---- ");
                        strw.Flush();
                        strw.Close();
                        FStream.Close();
                        return false;
                    }
                }
            }

            // In ADD state, the settlement sheets RP, CP and ZP keep only the rows the user
            // ticked, and the unticked ones are passed to DelTempSheet.
            if (CurSheetState == SheetState.ADD)
            {
                //加盟商、供应商、配送运费结算需要对实际结算金额判断是否有数据要保存
                if (SheetModel.TransNO.Equals("RP") || SheetModel.TransNO.Equals("CP")
                    || SheetModel.TransNO.Equals("ZP"))
                {
                    string strVoucherNo = "";//保存选择结算的账单号
                    // Cell 0 of each grid row must hold a selectSheet CheckBox; without it tempCbx
                    // is null and reading Checked throws.
                    for (int i = 0; i < tempGridView.Rows.Count; i++)
                    {
                        CheckBox tempCbx = tempGridView.Rows[i].Cells[0].FindControl("selectSheet") as CheckBox;
                        if (tempCbx.Checked)
                        {
                            if (strVoucherNo == "")
                            {
                                // Ticked voucher_no values are collected as a quoted,
                                // comma-separated list. Ticking A1 then B2 gives 'A1','B2', which
                                // fits the IN filters below.
                                strVoucherNo = "'" + tempGridView.Rows[i].Cells[tempGridView.GetColIndex("voucher_no")].Text.Trim() + "'";
                            }
                            else
                            {
                                strVoucherNo = strVoucherNo + ",'" + tempGridView.Rows[i].Cells[tempGridView.GetColIndex("voucher_no")].Text.Trim() + "'";
                            }
                        }
                    }
                    // With nothing ticked, the save stops.
                    if (strVoucherNo == "")
                    {
                        retMsg = "没有需要结算的信息，请检查!";
                        return false;
                    }

                    //用选择结算的账单取出对应该的数据集，然后用差集删除临时表里的账单
                    DataRow[] drdChoose = tempGridView.DtSource.Select(" voucher_no in (" + strVoucherNo + ")");
                    DataTable dtChoose = tempGridView.DtSource.Clone();
                    foreach (DataRow tempDr in drdChoose)
                    {
                        dtChoose.ImportRow(tempDr);
                    }

                    DataRow[] drdNotChoose = tempGridView.DtSource.Select(" voucher_no not in (" + strVoucherNo + ")");
                    DataTable dtNotChoose = tempGridView.DtSource.Clone();
                    foreach (DataRow tempDr in drdNotChoose)
                    {
                        dtNotChoose.ImportRow(tempDr);
                    }
                    // Unticked rows go to DelTempSheet with TempSheetNo; the grid's own DtSource
                    // is not changed at this point.
                    if (dtNotChoose.Rows.Count > 0)
                    {
                        FMRecpayMasterBll tempMasterBll = new FMRecpayMasterBll();
                        tempMasterBll.DelTempSheet(SheetModel.TempSheetNo, dtNotChoose);
                    }

                    decimal sheetAmt = new decimal(0);
                    decimal otherAmt = new decimal(0);
                    bool isTempHaveData = false;//指示临时表中是否有数据
                    bool IsHandAmt = false;
                    decimal sumchooseProAmt = new decimal(0);//已选择的其他金额合计
                    decimal sumchooseSheetAmt = new decimal(0);//已选择的销售额金额合计
                    string Voucher = string.Empty;//账单号
                    // Over the ticked rows, non-zero sheet_amt is summed, and so is non-zero
                    // other_amt for RP and CP only; any non-zero amount sets isTempHaveData.
                    // Values that fail to parse count as 0.
                    for (int i = 0; i < dtChoose.Rows.Count; i++)
                    {
                        decimal.TryParse(dtChoose.Rows[i]["sheet_amt"].ToString(), out sheetAmt);//判断是否为空

                        Voucher = dtChoose.Rows[i]["voucher_no"].ToString();
                        // A voucher_no starting with HB, PB or RC sets IsHandAmt for the whole
                        // selection.
                        if(Voucher.Substring(0, 2).Equals("HB") || Voucher.Substring(0, 2).Equals("PB") || Voucher.Substring(0, 2).Equals("RC"))
                        {
                            IsHandAmt = true;
                        }
                        if (sheetAmt != new decimal(0))
                        {
                            isTempHaveData = true;
                            sumchooseSheetAmt += sheetAmt;
                        }
                        if (SheetModel.TransNO.Equals("RP") || SheetModel.TransNO.Equals("CP"))
                        {
                            decimal.TryParse(dtChoose.Rows[i]["other_amt"].ToString(), out otherAmt);//判断是否为空
                            if (otherAmt != new decimal(0))
                            {
                                isTempHaveData = true;
                                sumchooseProAmt += otherAmt;
                            }
                        }
                    }

                    // With amounts present and an HB/PB/RC voucher, the total must not be
                    // negative: sheet_amt 100 plus other_amt -150 gives -50 and is rejected;
                    // otherwise the grid is narrowed to the ticked rows. Without such a voucher,
                    // the grid keeps all its rows.
                    if (isTempHaveData)
                    {
                        if (IsHandAmt)
                        {
                            if (sumchooseProAmt + sumchooseSheetAmt < new decimal(0))
                            {
                                retMsg = "当前预付款的金额大于应付金额，请检查并修改相关金额后再保存,否则可能会造成相关账款不平衡!";
                                return false;
                            }
                            tempGridView.DtSource = dtChoose;
                        }
                    }
                    else if (!IsHandAmt)
                    {
                        // Reached only when every ticked amount is zero and no HB/PB/RC voucher is
                        // ticked; an all-zero selection that includes such a voucher passes.
                        retMsg = "结算金额不能为零，请检查!";
                        return false;
                    }
                }
            }
            else if (SheetModel.TransNO.Equals("RP") || SheetModel.TransNO.Equals("CP")
                    || SheetModel.TransNO.Equals("ZP"))
            {
                // Outside ADD state, the same sums run over every grid row, since there is no
                // ticking step.
                decimal sheetAmt = new decimal(0);
                decimal otherAmt = new decimal(0);
                bool isTempHaveData = false;//指示临时表中是否有数据
                bool IsHandAmt = false;
                decimal sumchooseProAmt = new decimal(0);//已选择的其他金额合计
                decimal sumchooseSheetAmt = new decimal(0);//已选择的销售额金额合计
                string Voucher = string.Empty;//账单号
                foreach (DataRow tempDr in tempGridView.DtSource.Rows)
                {
                    decimal.TryParse(tempDr["sheet_amt"].ToString(), out sheetAmt);//判断是否为空
                    Voucher = tempDr["voucher_no"].ToString();
                    if (Voucher.Substring(0, 2).Equals("HB") || Voucher.Substring(0, 2).Equals("PB") || Voucher.Substring(0, 2).Equals("RC"))
                    {
                        IsHandAmt = true;
                    }
                    if (sheetAmt != new decimal(0))
                    {
                        isTempHaveData = true;
                        sumchooseSheetAmt += sheetAmt;
                    }
                    if (SheetModel.TransNO.Equals("RP") || SheetModel.TransNO.Equals("CP"))
                    {
                        decimal.TryParse(tempDr["other_amt"].ToString(), out otherAmt);//判断是否为空
                        if (otherAmt != new decimal(0))
                        {
                            isTempHaveData = true;
                            sumchooseProAmt += otherAmt;
                        }
                    }
                }

                // Here all-zero amounts are rejected whether or not an HB/PB/RC voucher is
                // present.
                if (!isTempHaveData)
                {
                    retMsg = "结算金额不能为零，请检查!";
                    return false;
                }
                else
                {
                    // A negative total is rejected only when an HB/PB/RC voucher is present;
                    // without one, a negative total passes.
                    if (sumchooseProAmt + sumchooseSheetAmt < new decimal(0))
                    {
                        if (IsHandAmt)
                        {
                            // The message uses 付 for CP and 收 for RP and ZP.
                            retMsg = "当前预" + (SheetModel.TransNO.Equals("CP") ? "付" : "收") + "款的金额大于应" + (SheetModel.TransNO.Equals("CP") ? "付" : "收") + "金额，请检查并修改相关金额后再保存,否则可能会造成相关账款不平衡!";
                            return false;
                        }
                    }
                }
            }

            // JK: each cashier row's paid amount (par_value) is compared with the amount from
            // GetCasherAmt, using lower and upper limits read from system settings.
            if (SheetModel.TransNO.Equals("JK"))//收银机缴款单
            {
                RMPayinMasterBll tempBll = new RMPayinMasterBll();
                string tempCasherId = string.Empty;
                string tempPayWay = string.Empty;
                decimal tempCasherAmt = 0;
                decimal tempCasherAmt2 = 0;
                t_rm_payin_master tempModel = SheetModel as t_rm_payin_master;

                // An alert applies only when its setting equals "2"; the limit amounts are
                // converted with SIString.TryDec.
                string low1_alert = PubClass.GetSystemValue("jk_down_alert");
                decimal low1_amt = SIString.TryDec(PubClass.GetSystemValue("jk_down_amt"));
                string high1_alert = PubClass.GetSystemValue("jk_up_alert");
                decimal high1_amt = SIString.TryDec(PubClass.GetSystemValue("jk_up_amt"));

                bool low1_high1 = false;

                // tempdt keeps only the rows that have both casher_id and pay_way filled.
                DataTable tempdt = tempGridView.DtSource.Clone();
                for (int i = 0; i < tempGridView.DtSource.Rows.Count; i++)
                {
                    tempCasherId = tempGridView.DtSource.Rows[i]["casher_id"].ToString();
                    tempPayWay = tempGridView.DtSource.Rows[i]["pay_way"].ToString();
                    if ((tempCasherId).Length > 0 && (tempPayWay).Length > 0)
                    {
                        tempdt.ImportRow(tempGridView.DtSource.Rows[i]);
                    }
                }
                for (int i = 0; i < tempdt.Rows.Count; i++)
                {
                    tempCasherId = tempdt.Rows[i]["casher_id"].ToString();
                    tempCasherAmt2 = SIString.TryDec(tempdt.Rows[i]["par_value"]);
                    tempPayWay = tempdt.Rows[i]["pay_way"].ToString();
                    if ((tempCasherId).Length > 0 && (tempPayWay).Length > 0)
                    {
                        // The expected amount is looked up by branch_no, cashier, selldate
                        // formatted yyyy-MM-dd and pay_way; selldate must have a value, or .Value
                        // throws.
                        tempCasherAmt = tempBll.GetCasherAmt(tempModel.branch_no, tempCasherId, tempModel.selldate.Value.ToString("yyyy-MM-dd"), tempPayWay);
                        // Formatting with N2 and parsing back rounds the expected amount to two
                        // decimals before the comparison.
                        tempCasherAmt = System.Convert.ToDecimal(tempCasherAmt.ToString("N2"));
                        // Example: expected 500.00, paid 480 and a lower limit of 10 give 500 -
                        // 480 = 20 > 10, so a line is added. A difference equal to the limit
                        // passes.
                        if (low1_alert == "2" && (tempCasherAmt - tempCasherAmt2 > low1_amt))
                        {
                            // Lines are separated by the literal text \r\n with backslash
                            // characters, not by real line breaks.
                            retMsg += "收银员：" + tempCasherId + " 缴款金额：" + tempCasherAmt2 + " 低于应缴金额：" + tempCasherAmt + " 差额：" + PubClass.FormatAmount(tempCasherAmt - tempCasherAmt2) + "\\r\\n";
                            low1_high1 = true;
                        }
                        // The upper test mirrors the lower one: paid minus expected must exceed
                        // the upper limit. Both tests run for every row, so messages for all
                        // cashiers accumulate before the decision.
                        if (high1_alert == "2" && (tempCasherAmt2 - tempCasherAmt > high1_amt))
                        {
                            retMsg += "收银员：" + tempCasherId + " 缴款金额：" + tempCasherAmt2 + " 高于应缴金额：" + tempCasherAmt + " 差额：" + PubClass.FormatAmount(tempCasherAmt2 - tempCasherAmt) + "\\r\\n";
                            low1_high1 = true;
                        }
                    }
                }
                // Any breach blocks the save. In ADD state, the grid is narrowed to the filtered
                // rows before rebinding, so only the checked cashier rows remain.
                if (low1_high1)
                {
                    retMsg += "不允许保存！";
                    if (CurSheetState == SheetState.ADD)
                    {
                        tempGridView.DtSource = tempdt;
                    }
                    tempGridView.DataTableBing();
                    return false;
                }
            }

            // The content page's check runs for every non-PD sheet, and its out parameter replaces
            // retMsg.
            if (!tempSheetPage.CheckBeforeUpdate(CurSheetState, out retMsg))
            {
                return false;
            }

            // Edited detail rows are written only when the grid reports changes or IsChage is set.
            // A failed write stops the save, leaving retMsg as the page check set it.
            if (tempGridView.IsChange || IsChage)
            {
                if (gvSheet_PageDataUpdate(tempGridView.DtSource))
                {
                    tempGridView.DataTableBing();
                    tempGridView.IsChange = false;
                    // After a successful write, the grid's own change flag is reset while IsChage
                    // is set to true.
                    IsChage = true;
                }
                else
                {
                    return false;
                }
            }


            // The common sheet check runs after the rows are written, so it sees the updated
            // detail; its reason comes back through AlterMessage.
            if (!_commSheetBll.CheckBeforeUpdate(SheetModel, CurSheetState))
            {
                retMsg = _commSheetBll.AlterMessage;
                IsChage = true;//不管如何保存后做出修改需重新聚焦界面
                return false;
            }
            #endregion
            // DO: each detail item, or each component from SelectOrderMessage for a combined item,
            // is tested with GetItemStatus for branch_no and d_branch_no; a true result collects
            // the item.
            if (SheetModel.TransNO == "DO")//配送单判断出库
            {
                GridViewEx tempGridView1 = GetGridViewEx();
                DataTable nweTb = tempGridView1.DtSource;

                string branchNo = "";
                string d_branchNo = "";//对方机构
                if (SheetModel.TransNO == "DO")
                {
                    branchNo = ((t_im_sheet_master)SheetModel).branch_no;
                    d_branchNo = ((t_im_sheet_master)SheetModel).d_branch_no;
                }

                BDItemInfoBll bllItem = new BDItemInfoBll();
                string itemno1 = "";//无法出库的数组值
                string itemno2 = "";//无法出库的数组值，用于捆绑商品成分商品显示

                // The check runs only when the grid has a table and the master has a non-empty
                // branch_no.
                if (nweTb != null && branchNo != "")
                {
                    for (int i = 0; i < nweTb.Rows.Count; i++)
                    {
                        if (nweTb.Rows[i]["ITEM_NO"].ToString() != "")
                        {
                            string item_no = nweTb.Rows[i]["ITEM_NO"].ToString();
                            // hang_no is the 1-based position of the row in DtSource, so the
                            // message points at the grid row.
                            string hang_no = (i + 1).ToString();

                            if (_splitBll.IsCombineItem(item_no))
                            {
                                DataTable dt = _splitBll.SelectOrderMessage(item_no);
                                bool isCheck = false;
                                string err_item = "";
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // All components of a combined item are tested and listed
                                    // together, as in 行号(2) X(C1 C2), rather than stopping at the
                                    // first one.
                                    if (bllItem.GetItemStatus(dr["item_no"].ToString(), branchNo, d_branchNo))
                                    {
                                        isCheck = true;
                                        if (err_item == "")
                                        {
                                            err_item = dr["item_no"].ToString();
                                        }
                                        else
                                        {
                                            err_item += " " + dr["item_no"].ToString();
                                        }
                                    }
                                }
                                if (isCheck)
                                {
                                    itemno2 += ",行号(" + hang_no + ") " + item_no.Trim() + "(" + err_item + ")";
                                }
                            }
                            else
                            {
                                if (bllItem.GetItemStatus(item_no, branchNo, d_branchNo))
                                {
                                    itemno1 += ",行号(" + hang_no + ") " + item_no.Trim();
                                }
                            }
                        }
                    }
                }
                // Each list starts with a comma, which Substring(1) removes: ",行号(1) A,行号(3) B"
                // becomes "行号(1) A,行号(3) B". Any listed item blocks the save.
                if (itemno2 != "" && itemno1 != "")
                {
                    itemno2 = itemno2.Substring(1);
                    itemno1 = itemno1.Substring(1);
                    retMsg = "下列商品:\\r\\n[" + itemno2 + "],\\r\\n在调入或收货机构淘汰,不允许出库，您可以调整商品状态再做处理！";
                    retMsg += "\\r\\n下列商品:\\r\\n[" + itemno1 + "],\\r\\n成分商品在调入或收货机构淘汰,不允许出库，您可以调整商品状态再做处理！";
                    return false;
                }
                else if (itemno2 != "")
                {
                    itemno2 = itemno2.Substring(1);
                    retMsg = "下列商品:\\r\\n[" + itemno2 + "],\\r\\n成分商品在调入或收货机构淘汰,不允许出库，您可以调整商品状态再做处理！";
                    return false;
                }
                else if (itemno1 != "")
                {
                    itemno1 = itemno1.Substring(1);
                    retMsg = "下列商品:\\r\\n[" + itemno1 + "],\\r\\n在调入或收货机构中被淘汰,不允许出库，您可以调整商品状态再做处理！";
                    return false;
                }
            }

            // When prompt_zero is "1" or "2", the outbound sheets SO, RO, DO, OO, IO and CS are
            // checked against branch stock. "1" only adds a warning to retMsg; "2" can block the
            // save.
            if ((PubClass.GetSystemValue("prompt_zero").Trim() == "1" || PubClass.GetSystemValue("prompt_zero").Trim() == "2")
                && (SheetModel.TransNO == "SO" || SheetModel.TransNO == "RO" || SheetModel.TransNO == "DO"
                  || SheetModel.TransNO == "OO" || SheetModel.TransNO == "IO" || SheetModel.TransNO == "CS"))//添加检测订货出库超出机构库存量
            {
                CommReport models = new CommReport();
                GridViewEx gvSheet = GetGridViewEx();
                PagingBase paging = ColumnsSettingNew.GetPagingModel(gvSheet);
                paging.GeAllData = true;
                string strSheetNo = SheetModel.SheetNo;
                // SheetNo is preferred, and TempSheetNo is used when SheetNo is null or empty.
                if (strSheetNo == null || strSheetNo == "")
                    strSheetNo = SheetModel.TempSheetNo;
                DataTable dtItem;

                // With neither number set, the grid rows are used directly.
                if (strSheetNo == null || strSheetNo == "")
                {
                    dtItem = gvSheet.DtSource;
                }
                else
                {
                    SheetBll.GetItemList(SheetModel.TransNO, strSheetNo, paging);
                    ICommPrint TheBll = CHPSheetDetail.Page as ICommPrint;
                    TheBll.PrintSheet(models);
                    dtItem = paging.ResultDt;
                    if (dtItem.Rows.Count == 0)
                        dtItem = gvSheet.DtSource;
                    dtItem = gvSheet.DtSource;
                }

                string tastr = "0";//表示:输入报价分摊
                decimal ta = new decimal(0);
                decimal tb = new decimal(0);
                string teastr = "0";//表示:输入报价分摊
                decimal tea = new decimal(0);
                decimal teb = new decimal(0);
                string Branchno = "";//机构编号

                // Branchno is read from the master type that matches TransNO.
                if (SheetModel.TransNO == "SO")
                {
                    Branchno = ((t_wm_sheet_master)SheetModel).branch_no;
                }
                else if (SheetModel.TransNO == "RO")
                {
                    Branchno = ((t_pm_sheet_master)SheetModel).branch_no;
                }
                else if (SheetModel.TransNO == "DO" || SheetModel.TransNO == "IO")
                {
                    Branchno = ((t_im_sheet_master)SheetModel).branch_no;
                }
                else if (SheetModel.TransNO == "OO")//如果为OO领用，并且对方机构为总部则只判断机构的库存
                {
                    // For OO, Branchno is set only when db_no is "-"; otherwise it stays empty and
                    // the row loop below is skipped.
                    if (((t_im_sheet_master)SheetModel).db_no == "-")
                    {
                        Branchno = ((t_im_sheet_master)SheetModel).branch_no;
                    }
                }
                else if (SheetModel.TransNO == "CS")//增加组合拆分判断是否超机构库存量
                {
                    Branchno = ((t_im_comb_split_master)SheetModel).branch_no;
                }

                PMSheetMasterBll _pmSheetMasterBll = new PMSheetMasterBll();
                string resultMes = "";
                string itemno1 = "";//无法出库的数组值
                string itemno2 = "";//无法出库的数组值，用于捆绑商品成分商品显示

                string CSFLAG = "";
                if (SheetModel.TransNO == "CS")
                {
                    CSFLAG = ((t_im_comb_split_master)SheetModel).db_no;
                }

                // && binds tighter than ||, so CS with db_no "+" and all other types check the
                // detail rows, while CS with "-" checks the master item below. A CS sheet with any
                // other db_no checks nothing.
                if (SheetModel.TransNO == "CS" && CSFLAG == "+" || SheetModel.TransNO != "CS")
                {
                    if (dtItem != null && Branchno != "")
                    {
                        for (int i = 0; i < dtItem.Rows.Count; i++)
                        {
                            if (dtItem.Rows[i]["ITEM_NO"].ToString() != "")
                            {
                                string item_no = dtItem.Rows[i]["ITEM_NO"].ToString();
                                string hang_no = (i + 1).ToString();
                                // A combined item is checked through its components, each needing
                                // item_qty times the row quantity: item_qty 2 and a quantity of 5
                                // need 10, so a stock of 8 flags the item.
                                if (_splitBll.IsCombineItem(item_no))
                                {
                                    DataTable dt = _splitBll.SelectOrderMessage(item_no);
                                    bool isCheck = false;
                                    string err_item = "";
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        //查询库存
                                        teastr = _pmSheetMasterBll.GetStockQtyByRO(dr["item_no"].ToString(), Branchno);
                                        tea = SIString.TryDec(teastr);
                                        decimal real_qty = new decimal(0);

                                        // CS rows read QTY; the other types read REAL_QTY.
                                        if (SheetModel.TransNO == "CS")
                                        {
                                            real_qty = SIString.TryDec(dr["item_qty"]) * SIString.TryDec(dtItem.Rows[i]["QTY"]);
                                        }
                                        else
                                        {
                                            real_qty = SIString.TryDec(dr["item_qty"]) * SIString.TryDec(dtItem.Rows[i]["REAL_QTY"]);
                                        }

                                        teb = SIString.TryDec(real_qty, 0);//出库所需的库存                                
                                        if (tea < teb)
                                        {
                                            isCheck = true;
                                            if (err_item == "")
                                            {
                                                err_item = dr["item_no"].ToString();
                                            }
                                            else
                                            {
                                                err_item += " " + dr["item_no"].ToString();
                                            }
                                        }
                                    }
                                    if (isCheck)
                                    {
                                        itemno2 += ",行号(" + hang_no + ") " + item_no.Trim() + "(" + err_item + ")";
                                    }
                                }
                                else
                                {
                                    //查询库存
                                    resultMes = _pmSheetMasterBll.GetStockQtyByRO(item_no, Branchno);
                                    ta = SIString.TryDec(resultMes);
                                    if (SheetModel.TransNO == "CS")
                                    {
                                        tb = SIString.TryDec(dtItem.Rows[i]["QTY"].ToString(), 0);//出库所需的库存
                                    }
                                    else
                                    {
                                        tb = SIString.TryDec(dtItem.Rows[i]["REAL_QTY"].ToString(), 0);//出库所需的库存
                                    }

                                    // Plain items compare the stock from GetStockQtyByRO with the
                                    // row quantity; stock equal to the quantity is enough.
                                    if (ta < tb)
                                    {
                                        itemno1 += ",行号(" + hang_no + ") " + item_no.Trim();
                                    }
                                }
                            }
                        }
                    }
                }
                // CS with db_no "-" compares the master item's stock with the master qty and adds
                // the item to the plain list.
                if (SheetModel.TransNO == "CS" && CSFLAG == "-")//组合拆分
                {
                    string itemno = ((t_im_comb_split_master)SheetModel).item_no;
                    //查询库存
                    resultMes = _pmSheetMasterBll.GetStockQtyByRO(itemno, Branchno);
                    ta = SIString.TryDec(resultMes);
                    tb = SIString.TryDec(((t_im_comb_split_master)SheetModel).qty, 0);//出库所需的库存
                    if (ta < tb)
                    {
                        itemno1 += "," + itemno.Trim();
                    }
                }
                // The two lists are reported together or separately under the same rule:
                // prompt_zero "1" sets a warning and continues, and "2" returns false.
                if (itemno2 != "" && itemno1 != "")
                {
                    itemno2 = itemno2.Substring(1);
                    itemno1 = itemno1.Substring(1);
                    if (PubClass.GetSystemValue("prompt_zero").Trim() == "1")
                    {
                        retMsg = "下列商品:\\r\\n[" + itemno2 + "],\\r\\n成分商品库存量不足,请注意！";
                        retMsg += "\\r\\n下列商品:\\r\\n[" + itemno1 + "],\\r\\n商品库存量不足,请注意！";
                    }
                    else if (PubClass.GetSystemValue("prompt_zero").Trim() == "2")
                    {
                        // With prompt_zero_OnlyHQ "1", blocking applies only when Branchno starts
                        // with "0000"; for other or shorter branch numbers, the empty block leaves
                        // retMsg unchanged and the save goes on.
                        if (PubClass.GetSystemValue("prompt_zero_OnlyHQ").Trim() == "1")//如果为2否则只需执行总部的相关设置
                        {
                            if (string.IsNullOrEmpty(Branchno)
                                || Branchno.Length < 4 || Branchno.Substring(0, 4) != "0000")
                            {

                            }
                            else
                            {
                                retMsg = "下列商品:\\r\\n[" + itemno2 + "],\\r\\n成分商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                retMsg += "\\r\\n下列商品:\\r\\n[" + itemno1 + "],\\r\\n商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                return false;
                            }
                        }
                        else
                        {
                            retMsg = "下列商品:\\r\\n[" + itemno2 + "],\\r\\n成分商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                            retMsg += "\\r\\n下列商品:\\r\\n[" + itemno1 + "],\\r\\n商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                            return false;
                        }
                    }
                }
                else if (itemno2 != "")
                {
                    itemno2 = itemno2.Substring(1);
                    if (PubClass.GetSystemValue("prompt_zero").Trim() == "1")
                    {
                        retMsg = "下列商品:\\r\\n[" + itemno2 + "],\\r\\n成分商品库存量不足,请注意！";
                    }
                    else if (PubClass.GetSystemValue("prompt_zero").Trim() == "2")
                    {
                        if (PubClass.GetSystemValue("prompt_zero_OnlyHQ").Trim() == "1")//如果为2否则只需执行总部的相关设置
                        {
                            if (string.IsNullOrEmpty(Branchno)
                                || Branchno.Length < 4 || Branchno.Substring(0, 4) != "0000")
                            {
                            }
                            else
                            {
                                retMsg = "下列商品:\\r\\n[" + itemno2 + "],\\r\\n成分商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                return false;
                            }
                        }
                        else
                        {
                            retMsg = "下列商品:\\r\\n[" + itemno2 + "],\\r\\n成分商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                            return false;
                        }
                    }
                }
                else if (itemno1 != "")
                {
                    itemno1 = itemno1.Substring(1);
                    if (PubClass.GetSystemValue("prompt_zero").Trim() == "1")
                    {
                        retMsg = "下列商品:\\r\\n[" + itemno1 + "],\\r\\n商品库存量不足,请注意！";
                    }
                    else if (PubClass.GetSystemValue("prompt_zero").Trim() == "2")
                    {
                        if (PubClass.GetSystemValue("prompt_zero_OnlyHQ").Trim() == "1")//如果为2否则只需执行总部的相关设置
                        {
                            if (string.IsNullOrEmpty(Branchno)
                                    || Branchno.Length < 4 || Branchno.Substring(0, 4) != "0000")
                            {
                            }
                            else
                            {
                                retMsg = "下列商品:\\r\\n[" + itemno1 + "],\\r\\n商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                return false;
                            }
                        }
                        else
                        {
                            retMsg = "下列商品:\\r\\n[" + itemno1 + "],\\r\\n商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                            return false;
                        }
                    }
                }
            }

            // CS: each grid row whose ITEM_NO is a component of the master item must have a Qty
            // equal to the master qty times that component's item_qty.
            if (SheetModel.TransNO == "CS") //商品拆分验证改动后的商品在成分商品里是否存在，qyt是否正确
            {
                string item_no = ((t_im_comb_split_master)SheetModel).item_no;
                DataTable dt = _splitBll.SelectOrderMessage(item_no);
                // qty.Value requires the master qty to be set.
                decimal split_qty = ((t_im_comb_split_master)SheetModel).qty.Value;

                string haveNotCompont = "";

                GridViewEx gvSheet = GetGridViewEx();
                DataTable dt_gv = gvSheet.DtSource;

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Grid rows that match no component are not listed.
                    for (int i = 0; i < dt_gv.Rows.Count; i++)
                    {
                        decimal gv_qty = SIString.TryDec(dt_gv.Rows[i]["Qty"]);
                        string gv_itemNo = SIString.TryStr(dt_gv.Rows[i]["ITEM_NO"]).Trim();

                        foreach (DataRow dr in dt.Rows)
                        {
                            if (gv_itemNo == dr["item_no"].ToString().Trim())
                            {
                                // Example: a master qty of 3 and an item_qty of 2 expect 6, so a
                                // grid Qty of 5 adds the item to the list.
                                decimal compont_qty = split_qty * SIString.TryDec(dr["item_qty"]);
                                if (compont_qty != gv_qty)
                                {
                                    haveNotCompont += "," + gv_itemNo;
                                }
                                // The loop stops at the first matching component row.
                                break;
                            }

                        }
                    }

                    if (haveNotCompont != "")
                    {
                        haveNotCompont = haveNotCompont.Substring(1);
                        // This mismatch only warns: it is appended to any stock warning already in
                        // retMsg, and the save continues.
                        retMsg = (retMsg.Length > 0 ? retMsg + "\\r\\n" : "") + "下列成分商品:\\r\\n[" + haveNotCompont + "],\\r\\n数量异常,与实际成分商品数量不一致，请注意！";
                    }
                }
            }

            // The approval check is the last before writing. An approved sheet has its temporary
            // data deleted, and the page state and controls are switched to BROWSE.
            if (_commSheetBll.IsApprove(SheetModel))
            {
                retMsg = "单据已被审核，请重新打开单据！";
                DeleteTempSheet();//删除临时表中的数据
                CurSheetState = SheetState.BROWSE;//刷新当前状态
                ControlState(CurSheetState);
                return false;
            }

            // A number from PubClass.GetSheetNo is assigned only when the sheet has none, right
            // before Update, so no number is requested when a check above fails.
            if (String.IsNullOrEmpty(SheetModel.SheetNo))
            {
                SheetModel.SheetNo = PubClass.GetSheetNo(SheetModel.TransNO);
            }

            // Update's failure message is appended after any warning lines already in retMsg.
            if (!_commSheetBll.Update(SheetModel, CurSheetState))
            {
                retMsg += ((retMsg == "") ? "" : "\\r\\n") + _commSheetBll.AlterMessage;
                return false;
            }

            // After a successful save, the sheet stays open in MODIFY state, IsChage is cleared
            // and AlterMessage is appended to retMsg.
            CurSheetState = SheetState.MODIFY;
            ControlState(CurSheetState);
            IsChage = false;
            retMsg += ((retMsg == "") ? "" : "\\r\\n") + _commSheetBll.AlterMessage;
            //解决由捆绑商品换成成分商品需重新绑定商品GridView层数据
            bool isRefresh = false;
            //采购入库
            if (SheetModel.TransNO.Trim() == "PI" || SheetModel.TransNO.Trim() == "RO" || SheetModel.TransNO.Trim() == "DY" || SheetModel.TransNO.Trim() == "PO" || SheetModel.TransNO.Trim() == "CR" || SheetModel.TransNO.Trim() == "YP")
            {
                // When AlterMessage reports a combined item converted to components, the grid is
                // rebound to show them. The three TransNO groups are disjoint, so the grid is
                // rebound at most once here, and otherwise once at the end.
                if (_commSheetBll.AlterMessage != "" && _commSheetBll.AlterMessage.Contains("是捆绑商品，将被转化成成分商品入库"))
                {
                    tempGridView.DataTableBing();
                    isRefresh = true;
                }
            }
            //配送出库and配送入库
            if (SheetModel.TransNO.Trim() == "DI" || SheetModel.TransNO.Trim() == "DO")
            {
                if (_commSheetBll.AlterMessage != "" && _commSheetBll.AlterMessage.Contains("是捆绑商品，将被转化成成分商品配送"))
                {
                    tempGridView.DataTableBing();
                    isRefresh = true;
                }
            }
            //销售和退货
            if (PubClass.GetSystemValue("so_wm_combitem").Equals("1"))
            {
                // Sales and return sheets take this path only when so_wm_combitem is "1".
                if (SheetModel.TransNO.Trim() == "SS" || SheetModel.TransNO.Trim() == "SO" || SheetModel.TransNO.Trim() == "RI")
                {
                    if (_commSheetBll.AlterMessage != "" && _commSheetBll.AlterMessage.Contains("是捆绑商品，将被转化成成分商品入库"))
                    {
                        tempGridView.DataTableBing();
                        isRefresh = true;
                    }
                }
            }
            if (!isRefresh)
            {
                tempGridView.DataTableBing();
            }

            return true;
        }
        catch (Exception exx)
        {
            // The exception message is kept in Application state, which all sessions share, before
            // the exception is rethrown to the caller.
            Application["exError"] = exx.Message;
            throw exx;
        }

    }
    #endregion
}
