using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GarriVio.Dal;
using GarriVio.Mod;
using System.Data;
using System.Data.SqlClient;
using GarriVio.Com;
using GarriVio.AccessBll;

namespace GarriVio.Bll
{
    /// <summary>
    /// Holds no state of its own and has only static members; everything shared between calls comes
    /// from GlobalVar, BillDal and BillAccessBll.
    /// </summary>
    public class BillBll
    {
        #region 商超单据接收
        /// <summary>
        /// 默认盘点批次
        /// </summary>
        /// <returns></returns>
        public static DataTable GetPdBillNo()
        {
            //默认盘点批次为门店最后的盘点批次
            return BillDal.GetPdBillNo();
        }
        /// <summary>
        /// 默认盘点批次
        /// </summary>
        /// <returns></returns>
        public static DataTable GetPdBillNo(string branch_no)
        {
            //默认盘点批次为门店最后的盘点批次
            return BillDal.GetPdBillNo(branch_no);
        }
        /// <summary>
        /// 取得传输数据的单号
        /// </summary>
        /// <param name="sheetNo">单据号</param>
        /// <param name="billType">单据类型</param>
        /// <returns>转换后的单号</returns>
        public static string GetTransSheetNo(string sheetNo, string billType)
        {
            // CR, PD and AP numbers keep the whole bill number behind a two-digit year, so bill
            // "000123" of type PD becomes yy + "000123". Every other type keeps only the last four
            // characters behind yyMMdd, so "A0012345" becomes yyMMdd + "2345", and a bill number
            // shorter than four characters makes Substring throw. Both forms read the clock at
            // call time, so the same bill converted on different days gets different sheet
            // numbers.
            if (billType == "CR" || billType == "PD" || billType == "AP")
            {
                //PD单号只处理前面2位年份后面的都直接传
                sheetNo = System.DateTime.Now.ToString("yy") + sheetNo;
            }
            else
            {
                //取后4 位
                sheetNo = System.DateTime.Now.ToString("yyMMdd") + sheetNo.Substring(sheetNo.Length - 4);
            }
            //另外处理 iShop的门店订货单号不能修改，和总部的要求一样 眼前这个问题是 总部订单上转门店订单后门店的订单调用 门店订单重新入库 和 sheetNo重新计算冲突
            if (GlobalVar.MOType.Equals("1") && (
                GlobalVar.AppVersion.Equals("思迅iShop管理系统3") ||
                GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4")
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5")
            || GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))

            || (GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统")
            || GlobalVar.AppVersion.Equals("思迅eShop服装5")
            || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6")
            || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5"))
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5")
            )
            {
                // MO is renamed DO before it becomes the prefix. Because && binds tighter than ||,
                // MOType "1" is required only for the first group of four version strings; the
                // other five listed strings rename MO whatever MOType holds. The rename only
                // changes the local parameter, never the caller's variable.
                if (billType.Equals("MO")) billType = "DO";
            }

            // The prefix is the bill type followed by the leading digits of GlobalVar.BranchNo:
            // three for the version that uses the t_cm_ tables, four for every other, so BranchNo
            // must be at least that long. Example on the default path: type PM, BranchNo "010203"
            // and bill "A0012345" give "PM" + "0102" + yyMMdd + "2345".
            switch (GlobalVar.AppVersion)
            {
                case "思迅iShop管理系统3":
                    return (billType + GlobalVar.BranchNo.Substring(0, 3) + sheetNo);
                default:
                    return (billType + GlobalVar.BranchNo.Substring(0, 4) + sheetNo);
            }
        }
        /// <summary>
        /// 电子秤单头、电子秤单身上传
        /// </summary>
        /// <param name="cBillNo"></param>
        /// <param name="cBillType"></param>
        /// <param name="sheetNo"></param>
        /// <param name="dt"></param>
        /// <param name="listCom"></param>
        /// <returns></returns>
        private static bool DealBarcodeFs(string cBillNo, string cBillType, String sheetNo, DataTable dt, List<CommandInfo> listCom)
        {
            // A null table queues nothing and still reports success; every path through the method
            // returns true, and cBillNo is not read.
            if (dt == null) return true;
            string barcode = string.Empty;
            string itemNo = string.Empty;
            decimal amount = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // Cleared before each lookup so that the empty check below reflects only this
                // row's barcode and cannot pick up the item number resolved for the previous row.
                itemNo = "";
                barcode = dr["cbarcode"].ToString();
                amount = Gfunc.ParseDecimal(dr["namount"]);
                bool hasChecked = false;
                // GetItemNoByBarcode fills itemNo and hasChecked by reference; hasChecked decides
                // below whether the stored barcode is shortened.
                ItemInfoBll.GetItemNoByBarcode(barcode, ref itemNo, ref hasChecked);
                // Rows whose code resolves to no item are dropped here without a log entry; the
                // detail pass that follows logs the same rows when it drops them too.
                if (string.IsNullOrEmpty(itemNo) || itemNo.Trim().Equals(""))
                {
                    continue;
                }
                if (hasChecked)
                {
                    // The stored barcode loses its last GlobalVar.CutNum characters: a
                    // 15-character scan with CutNum 2 is stored as its first 13 characters, and a
                    // scan shorter than CutNum would make Substring throw.
                    barcode = barcode.Substring(0, barcode.Length - GlobalVar.CutNum);
                }
                CommandInfo comdetail = new CommandInfo();
                // Upsert keyed on sheet number and barcode: a barcode repeated within the bill, or
                // a bill re-sent onto an existing sheet, adds its quantity to the stored qty
                // instead of creating a second row. qty2, qty3 and line_no are set to fixed values
                // only on insert.
                comdetail.CommandText =
                                    @"If exists(select 1 from t_im_sheet_barcode_qty where sheet_no=@sheetNo and Item_barcode = @cbarcode)
                                        Update t_im_sheet_barcode_qty set qty = qty + @namount where sheet_no=@sheetNo and Item_barcode = @cbarcode 
                                    else
                                        Insert into t_im_sheet_barcode_qty(sheet_no,trans_no, item_no,item_barcode, qty,qty2,qty3,line_no)
                                                Values(@sheetNo,@trans_no,@item_no,@cbarcode,@namount,0,0,'0')";       //写入条码表
                comdetail.EffentNextType = EffentNextType.ExcuteEffectRows;
                // @trans_no receives whatever bill-type string the caller passed as cBillType: the
                // IM path passes the target bill type, the PM and SO paths pass the source
                // nsubtype.
                comdetail.Parameters = new SqlParameter[]       //sqlcom初始化
                    {
                         new SqlParameter("@sheetNo",sheetNo),
                         new SqlParameter("@trans_no",cBillType),
                         new SqlParameter("@cbarcode",barcode),
                         new SqlParameter("@item_no",itemNo),
                         new SqlParameter("@namount",amount)
                    };
                // The command is only queued; nothing reaches the database until the caller
                // commits the whole list together with the master and detail commands.
                listCom.Add(comdetail);
            }
            return true;
        }
        /// <summary>
        /// 盘点单传输时电子秤单身上传
        /// </summary>
        /// <param name="cBillNo"></param>
        /// <param name="cBillType"></param>
        /// <param name="sheetNo"></param>
        /// <param name="dt"></param>
        /// <param name="listCom"></param>
        /// <returns></returns>
        private static bool DealBarcodeFsCheck(string cBillNo, string cBillType, String sheetNo, DataTable dt, List<CommandInfo> listCom, t_im_check_init checkModel)
        {
            // Queues the same barcode upsert as DealBarcodeFs, but a row is also dropped when its
            // item has no price record or lies outside the count batch's range, so the barcode
            // table only gets rows that TransPDDetail also keeps as detail lines.
            if (dt == null) return true;
            string barcode = string.Empty;
            string itemNo = string.Empty;
            decimal amount = 0;
            // One ItemInfo instance is reused for every row; only Item_no is set here, and
            // GetPriceInfoByNo fills the rest from it.
            ItemInfo item = new ItemInfo();
            foreach (DataRow dr in dt.Rows)
            {
                barcode = dr["cbarcode"].ToString();
                amount = Gfunc.ParseDecimal(dr["namount"]);
                itemNo = "";
                bool hasChecked = false;
                ItemInfoBll.GetItemNoByBarcode(barcode, ref itemNo, ref hasChecked);
                if (string.IsNullOrEmpty(itemNo) || itemNo.Trim().Equals(""))
                {
                    continue;
                }
                if (hasChecked)
                {
                    barcode = barcode.Substring(0, barcode.Length - GlobalVar.CutNum);
                }
                item.Item_no = itemNo;
                // Items the price lookup does not find are skipped silently here, matching the
                // logged skip in TransPDDetail.
                if (!ItemInfoDal.GetPriceInfoByNo(item.Item_no, item))
                {
                    continue;
                }
                // Range filter taken from the batch: Oper_range "2", "3" and "4" call CheckClsItem
                // with mode 1, 0 and 2 against Check_cls, and a result of zero or less drops the
                // row. Any other Oper_range value lets every item through.
                if (checkModel.Oper_range == "2")
                {
                    if (BillDal.CheckClsItem(checkModel.Check_cls, item.Item_no, 1) <= 0)
                    {
                        continue;
                    }
                }
                else if (checkModel.Oper_range == "3")
                {
                    if (BillDal.CheckClsItem(checkModel.Check_cls, item.Item_no, 0) <= 0)
                    {
                        continue;
                    }
                }
                else if (checkModel.Oper_range == "4")
                {
                    if (BillDal.CheckClsItem(checkModel.Check_cls, item.Item_no, 2) <= 0)
                    {
                        continue;
                    }
                }
                CommandInfo comdetail = new CommandInfo();
                comdetail.CommandText =
                                    @"If exists(select 1 from t_im_sheet_barcode_qty where sheet_no=@sheetNo and Item_barcode = @cbarcode)
                                        Update t_im_sheet_barcode_qty set qty = qty + @namount where sheet_no=@sheetNo and Item_barcode = @cbarcode 
                                    else
                                        Insert into t_im_sheet_barcode_qty(sheet_no,trans_no, item_no,item_barcode, qty,qty2,qty3,line_no)
                                                Values(@sheetNo,@trans_no,@item_no,@cbarcode,@namount,0,0,'0')";       //写入条码表
                comdetail.EffentNextType = EffentNextType.ExcuteEffectRows;
                comdetail.Parameters = new SqlParameter[]       //sqlcom初始化
                    {
                         new SqlParameter("@sheetNo",sheetNo),
                         new SqlParameter("@trans_no",cBillType),
                         new SqlParameter("@cbarcode",barcode),
                         new SqlParameter("@item_no",itemNo),
                         new SqlParameter("@namount",amount)
                    };
                // Added to the caller's list, which already holds nothing of this bill or only
                // earlier barcode rows; the detail commands are appended after these.
                listCom.Add(comdetail);
            }
            return true;
        }
        #endregion

        #region 商超商品采集接收
        /// <summary>
        /// 价格采集处理
        /// </summary>
        /// <returns></returns>
        public static bool GetPriceCollect()
        {
            //商品采集单列表从中间表获取
            DataTable dt = BillAccessBll.GetTPList();
            // Only a null table returns early here; an empty one still reaches SendPriceData,
            // which then writes no lines but still calls UpdateTPBuseFlag.
            if (dt == null || dt.Rows.Count < 0) return true;
            // Rows are copied into an array so SendPriceData receives a plain DataRow[], the same
            // shape the Send* methods for bills take.
            DataRow[] dtPm = new DataRow[dt.Rows.Count];
            dt.Rows.CopyTo(dtPm, 0);
            // The result is true whenever no exception escapes; file and database errors from
            // SendPriceData are not caught here.
            SendPriceData(dtPm);
            return true;
        }
        /// <summary>
        /// 价格采集商品写入txt文件
        /// </summary>
        /// <param name="dt"></param>
        public static void SendPriceData(DataRow[] dt)
        {
            string barcode;//商品barcode
            decimal decamount = 0;//数量
            string cmachineno = string.Empty;//机器号
            foreach (DataRow dr in dt)
            {
                // The trimmed scanned code is used as is both for the lookup and for the file
                // lines.
                barcode = dr["cbarcode"].ToString().Trim();
                // ExistItemNo checks the code directly as an item number; codes that are not
                // themselves item numbers produce no file line and no log entry.
                bool chefRecheck = ItemInfoDal.ExistItemNo(barcode);
                cmachineno = dr["cmachineno"].ToString().Trim();
                // Rows from machines failing checkRegNo are logged and skipped, but unlike the
                // bill transfers no per-row failure flag is written.
                if (!Gfunc.checkRegNo(cmachineno))
                {
                    Gfunc.WriteLog(cmachineno + "不是我司盘点机，数据传输失败!");
                    continue;
                }
                decamount = Gfunc.ParseDecimal(dr["namount"]);
                if (chefRecheck)
                {
                    //如果商品存在写入txt文件
                    using (StreamWriter sw = new StreamWriter(GlobalVar.pathPriceCollect + "\\" + System.DateTime.Now.ToString("yyMMdd") + ".txt", true, Encoding.UTF8))
                    {
                        sw.WriteLine(barcode);
                        sw.Close();
                    }
                    using (StreamWriter sw = new StreamWriter(GlobalVar.pathPriceCollect + "\\" + System.DateTime.Now.ToString("yyMMdd") + "_out.txt", true, Encoding.UTF8))
                    {
                        sw.WriteLine(barcode + "\t" + decamount.ToString());
                        sw.Close();
                    }
                }
            }
            // Called once after the loop, whatever rows were skipped, so it also runs when no line
            // was written at all.
            BillAccessBll.UpdateTPBuseFlag();
        }
        #endregion

        #region IM调拨单
        /// <summary>
        /// 取商品编号		 
        /// </summary>
        /// <returns></returns>
        public static string GetItemNoByExtraNo(string item_no)
        {
            string _return = "";
            // Null or empty input returns an empty string without touching the database.
            if (string.IsNullOrEmpty(item_no))
            {
                return "";
            }
            item_no = item_no.Trim();
            // A value that is already an item number is returned trimmed and unchanged; only
            // otherwise is it looked up as a barcode in t_bd_item_barcode.
            if (ItemInfoDal.ExistItemNo(item_no))
            {
                return item_no;
            }
            else
            {
                string sql = "select item_no from t_bd_item_barcode where item_barcode =@barcode ";
                using (SqlDataReader sr = Gfunc.db.GetReader(sql, new SqlParameter("@barcode", item_no)))
                {
                    // If several rows carry the same barcode, only the first one the reader
                    // returns is used.
                    if (sr.Read())
                    {
                        _return = sr["item_no"].ToString();
                    }
                    sr.Close();
                }
                // No match gives an empty string, never null, so callers can test with
                // string.IsNullOrEmpty or compare to "".
                if (!string.IsNullOrEmpty(_return))
                {
                    return _return.Trim();
                }
                else
                {
                    return "";
                }
            }
        }
        public static bool ValidaItemStock(string item_no)
        {
            return BillDal.ValidaItemStock(item_no);
        }
        /// <summary>
        /// 传输IM调拨单
        /// </summary>
        /// <returns></returns>
        public static bool TransIMMater(string billType)
        {
            // Loads pending bills of the given type from the intermediate store; a null or empty
            // list means nothing to transfer and still counts as success.
            DataTable dt = BillAccessBll.GetBillListByType(billType);
            if (dt == null || dt.Rows.Count <= 0) return true;
            DataRow[] dtPm = new DataRow[dt.Rows.Count];
            dt.Rows.CopyTo(dtPm, 0);
            // The string SendIMData returns is not looked at here; the result is true whenever no
            // exception escapes, whatever happened to individual bills.
            SendIMData(billType, dtPm);
            return true;
        }
        /// <summary>
        /// 传送门店IM 出库单据
        /// </summary>
        /// <param name="dtPm"></param>
        public static string SendIMData(string billType, DataRow[] dtPm)
        {
            // Declared once outside the loop and filled by reference by ExistsBillNo for each
            // bill, so it holds the status of the bill being processed.
            string rtnMsg = string.Empty;
            string cbill = string.Empty;
            string nsubtype = string.Empty;
            int iCount;
            string sheetNo;
            List<CommandInfo> listCom = null;
            List<CommandInfo> listComDetail = null;
            CommandInfo comMaster, comMasterAmount;
            string mastersql = string.Empty;
            foreach (DataRow drMaster in dtPm)
            {
                // cbill and nsubtype identify the source bill for the flag updates; sheetNo is the
                // number the bill gets in the target sheet tables.
                cbill = drMaster["cbill"].ToString();
                nsubtype = drMaster["nsubtype"].ToString();
                string stock_no = GlobalVar.Stock_no;
                string createTime = System.DateTime.Now.ToString();
                string cmachineno = drMaster["cmachineno"].ToString();
                string cremark1 = drMaster["cremark1"].ToString();//备注

                // The prefix of the sheet number comes from the source nsubtype, not from
                // billType; billType only feeds the existence check and the trans_no column.
                sheetNo = GetTransSheetNo(cbill, nsubtype);
                //验证盘点机
                if (!Gfunc.checkRegNo(cmachineno))
                {
                    Gfunc.WriteLog(cmachineno + "不是我司盘点机，数据传输失败!");
                    // A bill from an unregistered machine is flagged as failed and nothing is
                    // written for it.
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                    continue;
                }
                // Same MO-to-DO rule as in GetTransSheetNo, applied here to billType so that the
                // existence check and trans_no use DO. billType is the method parameter and is not
                // reset per row, so once renamed it stays DO for all later rows and is what the
                // method returns.
                if (GlobalVar.MOType.Equals("1") && (
                GlobalVar.AppVersion.Equals("思迅iShop管理系统3") ||
                GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4")
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5")
            || GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))

            || (GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统")
            || GlobalVar.AppVersion.Equals("思迅eShop服装5")
            || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6")
            || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5"))
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))
                {
                    if (billType.Equals("MO")) billType = "DO";
                }

                // ExistsBillNo returns a row count and sets rtnMsg. The branches below read "Y" or
                // "1" as an approved sheet, a positive count with "N" or "0" as an existing
                // unapproved sheet, and an empty message or a zero count as a new sheet.
                iCount = BillDal.ExistsBillNo(sheetNo, billType, ref rtnMsg);
                listCom = new List<CommandInfo>();
                // An approved sheet must not change, so the bill is flagged as failed and skipped
                // without building any commands.
                if (rtnMsg.Equals("Y") || rtnMsg.Equals("1"))
                {
                    Gfunc.WriteLog("输入的单号:" + sheetNo + "已经审核~n!本单号下数据暂不能保存!");
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                    continue;
                }
                else if (iCount > 0 && (rtnMsg.Equals("N") || rtnMsg.Equals("0")))
                {
                    // For an existing unapproved sheet only detail commands are committed, with no
                    // master insert and no amount update; the upserts add quantities onto lines
                    // that already exist. A failed commit sets neither flag, so the bill stays
                    // pending.
                    if (TransIMDetail(sheetNo, billType, cbill, nsubtype, listCom))
                    {
                        if (BillDal.CommitListCom(listCom)) BillAccessBll.UpdateBuseFlag(cbill, nsubtype);
                    }
                    continue;
                }

                // Details are built before the master so the master insert can be queued only when
                // at least one barcode or detail command came out of them.
                if (string.IsNullOrEmpty(rtnMsg) || iCount == 0)
                {
                    listComDetail = new List<CommandInfo>();
                    //先处理单身再保存头
                    if (!TransIMDetail(sheetNo, billType, cbill, nsubtype, listComDetail))
                    {
                        BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                        continue;
                    }
                }
                comMaster = new CommandInfo();
                // The version that uses the t_cm_ tables writes the remark into memo; the other
                // listed versions write to t_im_sheet_master and put the remark into other1
                // through the same @memo parameter.
                if (GlobalVar.AppVersion.Equals("思迅iShop管理系统3"))
                {
                    mastersql = @"insert into t_cm_sheet_master
                                                            (sheet_no,trans_no,db_no,branch_no,approve_flag,oper_date,order_man,oper_id{0}) 
                                                            values(@sheet_no,@trans_no,@db_no,@branch_no,@approve_flag,getdate(),@order_man,@oper_id{1})";
                    // The {0} and {1} slots extend the shared insert template with the branch_flag
                    // column and the remark column and their parameters.
                    comMaster.CommandText = string.Format(mastersql, @",branch_flag,memo", @",@branch_flag,@memo");
                }
                else if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4") ||
                GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4")
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5")
            || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统")
            || GlobalVar.AppVersion.Equals("思迅eShop服装5")
            || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6")
            || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5")
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))
                {
                    mastersql = @"insert into t_im_sheet_master
                                                            (sheet_no,trans_no,db_no,branch_no,approve_flag,oper_date,order_man,oper_id{0}) 
                                                            values(@sheet_no,@trans_no,@db_no,@branch_no,@approve_flag,getdate(),@order_man,@oper_id{1})";
                    comMaster.CommandText = string.Format(mastersql, @",branch_flag,other1", @",@branch_flag,@memo");
                }
                // One parameter list serves both table layouts: @branch_no takes
                // GlobalVar.Stock_no while @branch_flag takes GlobalVar.BranchNo, approve_flag is
                // "0", db_no is "-" and both operator fields hold the fixed id "1001".
                comMaster.Parameters = new SqlParameter[]
                    {
                     new SqlParameter("@sheet_no", sheetNo),
                     new SqlParameter("@trans_no",billType),
                     new SqlParameter("@db_no", "-"),
                     new SqlParameter("@branch_no", stock_no),
                     new SqlParameter("@approve_flag", "0"),                                              //审核标志 
                     new SqlParameter("@order_man","1001"),                           //创建人
                     new SqlParameter("@oper_id", "1001"),
                     new SqlParameter("@memo", cremark1),                            //备注
                     new SqlParameter("@branch_flag", GlobalVar.BranchNo),                   //门店单号
                    }; //门店编号
                comMaster.EffentNextType = EffentNextType.ExcuteEffectRows;

                // The master row is queued only when details exist, and ahead of them, giving the
                // order master, barcode rows, detail lines in the committed list.
                if (listComDetail.Count > 0)
                {
                    listCom.Add(comMaster);
                    listCom.AddRange(listComDetail);
                }
                if (GlobalVar.AppVersion.Equals("思迅iShop管理系统3"))
                {
                    // The amount update has to come after the detail commands so that its SUM over
                    // sub_amt includes the lines just added; for example lines of 2 × 3.5 and 1 ×
                    // 4 give sheet_amt 11. It targets the same table family as the master insert.
                    mastersql = @"Update t_cm_sheet_master set sheet_amt = 
                                                (Select sum(sub_amt) from t_cm_sheet_detail where sheet_no=@sheet_no)
                                             Where sheet_no = @sheet_no";
                    comMasterAmount = new CommandInfo(mastersql, new SqlParameter("@sheet_no", sheetNo));
                }
                else
                {
                    mastersql = @"Update t_im_sheet_master set sheet_amt = 
                                                (Select sum(sub_amt) from t_im_sheet_detail where sheet_no=@sheet_no)
                                             Where sheet_no = @sheet_no";
                    comMasterAmount = new CommandInfo(mastersql, new SqlParameter("@sheet_no", sheetNo));
                }
                comMasterAmount.EffentNextType = EffentNextType.ExcuteEffectRows;
                listCom.Add(comMasterAmount);
                if (listCom.Count > 0)
                {
                    // On a successful commit the source bill is flagged done; a failed commit
                    // leaves it unflagged, so it is offered again on the next run.
                    if (BillDal.CommitListCom(listCom)) BillAccessBll.UpdateBuseFlag(cbill, nsubtype);
                }
                else
                {
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                }
            }
            // Returns billType as it stands after the loop, which is DO once the MO rename has
            // applied to any row.
            return billType;
        }
        /// <summary>
        /// 导入the单身到 eshop中
        /// </summary>
        /// <param name="listCom"></param>
        private static bool TransIMDetail(string sheetNo, string billType, string cBillNo, string cBillType, List<CommandInfo> listCom)
        {
            // The bill's scanned rows, each read below for cbarcode, namount and nprice.
            DataTable dtDetail = BillAccessBll.GetBarcodesBySheetNo(cBillNo, cBillType);
            // For the version that writes barcode rows, t_im_sheet_barcode_qty commands are queued
            // ahead of the detail lines, with the target billType as their trans_no.
            if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
            {
                if (!DealBarcodeFs(cBillNo, billType, sheetNo, dtDetail, listCom))
                {
                    return false;
                }
            }
            // One ItemInfo instance is reused for every row, so each row sets the fields it needs
            // before GetPriceInfoByNo fills the rest.
            ItemInfo item = new ItemInfo();
            string detailsql = string.Empty;
            SqlParameter[] addPms = null;
            SqlParameter[] pms = null;
            SqlParameter[] pmsAll = null;
            string itemNo = string.Empty;
            foreach (DataRow drDetail in dtDetail.Rows)
            {
                itemNo = "";

                // The scanned code is taken as the item number; only the version that writes
                // barcode rows translates it to an item number below.
                item.Item_no = drDetail["cbarcode"].ToString().Trim();
                // Ordered and received quantity both start as the scanned amount.
                item.OrderQty = Gfunc.ParseDecimal(drDetail["namount"]);
                item.RealQty = Gfunc.ParseDecimal(drDetail["namount"]);
                item.Price = Gfunc.ParseDecimal(drDetail["nprice"]);

                if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                {
                    bool hasChecked = false;
                    // Unresolved codes are logged, showing the shortened code when hasChecked is
                    // set, and the row is skipped, just as DealBarcodeFs skipped it.
                    ItemInfoBll.GetItemNoByBarcode(item.Item_no, ref itemNo, ref hasChecked);
                    if (string.IsNullOrEmpty(itemNo) || itemNo.Trim() == "")
                    {
                        if (hasChecked)
                        {
                            item.Item_no = item.Item_no.Substring(0, item.Item_no.Length - GlobalVar.CutNum);
                            Gfunc.WriteLog("截取后" + GlobalVar.CutNum + "位后的子码: " + item.Item_no + "不存在！");
                        }
                        else
                        {
                            Gfunc.WriteLog("子码: " + item.Item_no + "不存在！");
                        }
                        continue;
                    }
                    item.Item_no = itemNo;
                    item.OrderQty = item.RealQty;
                }
                // Fills item from its item number with the price fields read below; items without
                // a record are logged and skipped.
                if (!ItemInfoDal.GetPriceInfoByNo(item.Item_no, item))
                {
                    Gfunc.WriteLog("系统无编号为: " + item.Item_no + "的商品资料");
                    continue;
                }
                // A spec of zero or less is treated as 1 so the division cannot fail: 24 units
                // with spec 12 give large quantity 2, with spec 0 they give 24.
                if (item.Purchase_spec <= 0)
                {
                    item.Purchase_spec = 1;
                }
                item.Purchase = item.RealQty / item.Purchase_spec;
                // A zero scanned price falls back to Orgiprice, and any other scanned price
                // overwrites Orgiprice, so both end equal and Orgiprice is what the parameters
                // carry. Example: nprice 0 with Orgiprice 4.2 gives 4.2; nprice 5 gives 5.
                if (item.Price == 0)
                {
                    item.Price = item.Orgiprice;
                }
                if (item.Price != item.Orgiprice)
                {
                    item.Orgiprice = item.Price;
                }
                if (GlobalVar.AppVersion.Equals("思迅iShop管理系统3"))
                {
                    // Upsert keyed on sheet and item: an item already on the sheet gets its order,
                    // real and large quantities and sub_amt increased by this row, so repeated
                    // scans of one item merge into a single line.
                    detailsql = @"If exists(select 1 from t_cm_sheet_detail where sheet_No = @sheet_no and item_no = @item_no)
                                         update t_cm_sheet_detail  
                                                set order_qty = order_qty + @order_qty ,real_qty = real_qty + @real_qty ,large_qty = large_qty + @large_qty,
	                                                                                    sub_amt =  sub_amt + @real_qty * @valid_price  
                                         where  sheet_no = @sheet_no and item_no = @item_no
                                   else
                                        insert into t_cm_sheet_detail
                                            (sheet_no,item_no,order_qty,real_qty,large_qty,orgi_price,valid_price,tax,sub_amt{0}) 
                                        values(@sheet_no,@item_no,@order_qty,@real_qty,@large_qty,@orgi_price,@valid_price,@tax, @sub_amt{1})";
                }
                else if (GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4")
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5")
            || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统")
            || GlobalVar.AppVersion.Equals("思迅eShop服装5")
            || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6")
            || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5")
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))
                {
                    // These versions also store a sale price on insert, computed in SQL by
                    // dbo.fn_get_sale_price for the item and GlobalVar.Stock_no with NULL taken as
                    // 0; the stock number is placed in the SQL text with single quotes doubled.
                    // The update branch leaves sale_price unchanged.
                    detailsql = @"If exists(select 1 from t_im_sheet_detail where sheet_No = @sheet_no and item_no = @item_no)
                                         update t_im_sheet_detail  
                                                set order_qty = order_qty + @order_qty ,real_qty = real_qty + @real_qty ,large_qty = large_qty + @large_qty,
	                                                                                    sub_amt =  sub_amt + @real_qty * @valid_price  
                                         where  sheet_no = @sheet_no and item_no = @item_no
                                   else
                                        declare @sale_price numeric(16,4)
                                        select @sale_price=isnull(dbo.fn_get_sale_price(@item_no,'" + (GlobalVar.Stock_no ?? "").Replace("'", "''") + @"'),0)            
                                        insert into t_im_sheet_detail
                                            (sheet_no,item_no,order_qty,real_qty,large_qty,orgi_price,valid_price,tax,sub_amt,sale_price{0}) 
                                        values(@sheet_no,@item_no,@order_qty,@real_qty,@large_qty,@orgi_price,@valid_price,@tax, @sub_amt,@sale_price{1})";
                }
                else
                {
                    // Any version not named above gets the t_im_ layout without a sale_price
                    // column.
                    detailsql = @"If exists(select 1 from t_im_sheet_detail where sheet_No = @sheet_no and item_no = @item_no)
                                         update t_im_sheet_detail  
                                                set order_qty = order_qty + @order_qty ,real_qty = real_qty + @real_qty ,large_qty = large_qty + @large_qty,
	                                                                                    sub_amt =  sub_amt + @real_qty * @valid_price  
                                         where  sheet_no = @sheet_no and item_no = @item_no
                                   else
                                        insert into t_im_sheet_detail
                                            (sheet_no,item_no,order_qty,real_qty,large_qty,orgi_price,valid_price,tax,sub_amt{0}) 
                                        values(@sheet_no,@item_no,@order_qty,@real_qty,@large_qty,@orgi_price,@valid_price,@tax, @sub_amt{1})";
                }
                #region sql初始化
                // sub_amt on insert is RealQty × Orgiprice, e.g. 3 × 4.2 = 12.6; the update branch
                // adds @real_qty * @valid_price, and @valid_price carries Orgiprice too, so both
                // branches add the same amount.
                pms = new SqlParameter[]
                {
                     new SqlParameter("@sheet_no", sheetNo),
                     new SqlParameter("@item_no", item.Item_no),
                     new SqlParameter("@order_qty", item.OrderQty),
                     new SqlParameter("@real_qty", item.RealQty),
                     new SqlParameter("@large_qty", item.Purchase),        //单位
                     new SqlParameter("@orgi_price", item.Orgiprice),
                     new SqlParameter("@valid_price", item.Orgiprice),
                     new SqlParameter("@tax", item.Purtax),
                     new SqlParameter("@sub_amt", (item.RealQty * item.Orgiprice))
                };
                CommandInfo comDetail = new CommandInfo();
                addPms = null;
                // Only the version that writes barcode rows fills the {0}/{1} slots, with num1,
                // num2 and num3: num1 is 1, num3 the item's sale price, and num2 is created with a
                // type only and no value. Every other version leaves both slots empty.
                switch (GlobalVar.AppVersion)
                {
                    case "思迅eShop服装管理系统4":
                        comDetail.CommandText = string.Format(detailsql, @",num1,num2,num3", @",@num1,@num2,@num3");
                        addPms = new SqlParameter[]
                        { 
                            new SqlParameter("@num1",1d),
                            new SqlParameter("@num2",SqlDbType.BigInt),
                            new SqlParameter("@num3",item.Sale_price),
                        };
                        break;
                    default:
                        comDetail.CommandText = string.Format(detailsql, "", "");
                        break;
                }
                #endregion


                // The version-specific parameters are appended after the common ones: 9 common
                // plus 3 extra give an array of 12.
                if (addPms == null)
                {
                    pmsAll = pms;
                }
                else
                {
                    pmsAll = new SqlParameter[pms.Length + addPms.Length];
                    Array.Copy(pms, pmsAll, pms.Length);
                    Array.Copy(addPms, 0, pmsAll, pms.Length, addPms.Length);
                }
                comDetail.Parameters = pmsAll;

                comDetail.EffentNextType = EffentNextType.ExcuteEffectRows;
                // Queued after any barcode commands added at the top, so each row's barcode upsert
                // precedes the detail lines.
                listCom.Add(comDetail);
            }
            return true;
        }
        #endregion

        #region PD盘点单处理
        /// <summary>
        /// 传输PD盘点单
        /// </summary>
        /// <returns></returns>
        public static bool TransPDMater(string billType)
        {
            // Same entry shape as TransIMMater: a null or empty list is nothing to do and still
            // returns true.
            DataTable dt = BillAccessBll.GetBillListByType(billType);
            if (dt == null || dt.Rows.Count <= 0) return true;
            DataRow[] dtPm = new DataRow[dt.Rows.Count];
            dt.Rows.CopyTo(dtPm, 0);
            SendPDData(billType, dtPm);
            return true;
        }
        /// <summary>
        /// 传送门店PD单据
        /// </summary>
        /// <param name="dtPm"></param>
        public static void SendPDData(string billType, DataRow[] dtPm)
        {
            string rtnMsg = string.Empty;
            string cbill = string.Empty;
            string nsubtype = string.Empty;
            int iCount;
            string sheetNo;
            List<CommandInfo> listCom = null;
            List<CommandInfo> listComDetail = null;
            CommandInfo comMaster;
            string mastersql = string.Empty;
            foreach (DataRow drMaster in dtPm)
            {
                cbill = drMaster["cbill"].ToString();
                nsubtype = drMaster["nsubtype"].ToString();
                // Read from cremark3, but replaced two lines below before it is first used.
                string plNo = drMaster["cremark3"].ToString();
                string stock_no = GlobalVar.Stock_no;
                string createTime = System.DateTime.Now.ToString();
                string cmachineno = drMaster["cmachineno"].ToString();
                string cremark1 = drMaster["cremark1"].ToString();//备注

                sheetNo = GetTransSheetNo(cbill, nsubtype);
                // The count batch used for the range lookup and check_no is the PD form of cbill,
                // yy + cbill behind "PD" and the branch digits, independent of nsubtype.
                plNo = GetTransSheetNo(cbill, "PD");
                //验证盘点机
                if (!Gfunc.checkRegNo(cmachineno))
                {
                    Gfunc.WriteLog(cmachineno + "不是我司盘点机，数据传输失败!");
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                    continue;
                }
                if (string.IsNullOrEmpty(plNo))
                {
                    // A batch number that comes out empty marks the bill as failed.
                    Gfunc.WriteLog("获取盘点批次" + cbill + "处理失败!");
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                    continue;
                }

                //取批次对应的策略数据
                t_im_check_init checkModel = GetCheckInfoByVoucherNo(plNo);
                // Without a t_im_check_init row for the batch the bill cannot be checked against
                // its range, so it is flagged as failed.
                if (checkModel == null)
                {
                    Gfunc.WriteLog("获取盘点批次" + plNo + "对应数据失败!");
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                    continue;
                }

                // Same three-way status reading as in SendIMData: approved sheets are refused,
                // existing unapproved ones receive details only, new ones get master and details.
                iCount = BillDal.ExistsBillNo(sheetNo, billType, ref rtnMsg);
                listCom = new List<CommandInfo>();
                if (rtnMsg.Equals("Y") || rtnMsg.Equals("1"))
                {
                    Gfunc.WriteLog("输入的单号:" + sheetNo + "已经审核~n!本单号下数据不能保存!");
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                    continue;
                }
                else if (iCount > 0 && (rtnMsg.Equals("N") || rtnMsg.Equals("0")))
                {
                    // For an existing unapproved sheet only the detail commands, filtered by the
                    // batch's range, are committed; quantities add onto existing lines.
                    if (TransPDDetail(sheetNo, plNo, cbill, nsubtype, listCom, checkModel))
                    {
                        if (BillDal.CommitListCom(listCom)) BillAccessBll.UpdateBuseFlag(cbill, nsubtype);
                    }
                    continue;
                }

                if (string.IsNullOrEmpty(rtnMsg) || iCount == 0)
                {
                    // Details are built first so the master insert is queued only when at least
                    // one row passed the item and range checks.
                    listComDetail = new List<CommandInfo>();
                    //先处理单身再保存头
                    if (!TransPDDetail(sheetNo, plNo, cbill, nsubtype, listComDetail, checkModel))
                    {
                        BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                        continue;
                    }
                }

                comMaster = new CommandInfo();
                // Both branches hold the same insert into t_im_check_master, with the date set by
                // getdate().
                if (GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5") || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统") || GlobalVar.AppVersion.Equals("思迅eShop服装5") || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5") || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6") || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5") || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))
                {
                    mastersql = @"insert into t_im_check_master
                                                            (sheet_no,check_no,trans_no,branch_no,oper_range,oper_id,oper_date,approve_flag,memo,check_cls{0}) 
                                                            values(@sheet_no,@check_no,@trans_no,@branch_no,@oper_range,@oper_id,getdate(),@approve_flag,@meno,@check_cls{1})";
                }
                else
                {
                    mastersql = @"insert into t_im_check_master
                                                            (sheet_no,check_no,trans_no,branch_no,oper_range,oper_id,oper_date,approve_flag,memo,check_cls{0}) 
                                                            values(@sheet_no,@check_no,@trans_no,@branch_no,@oper_range,@oper_id,getdate(),@approve_flag,@meno,@check_cls{1})";
                }
                // The listed versions add only branch_flag; the version that writes barcode rows
                // adds branch_flag and other1, the latter filled from checkModel.Other1.
                if (GlobalVar.AppVersion.Equals("思迅iShop管理系统3") ||
                    GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4")
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5")
            || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统")
            || GlobalVar.AppVersion.Equals("思迅eShop服装5")
            || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6")
            || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5")
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))
                {
                    comMaster.CommandText = string.Format(mastersql, @",branch_flag", @",@branch_flag");
                }
                else if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                {
                    comMaster.CommandText = string.Format(mastersql, @",branch_flag,other1", @",@branch_flag,@other1");
                }
                // oper_range and check_cls are copied from the batch, so the count sheet records
                // the range its lines were filtered by; the remark reaches memo through the @meno
                // parameter.
                comMaster.Parameters = new SqlParameter[]
                    {
                     new SqlParameter("@sheet_no", sheetNo),
                     new SqlParameter("@check_no", plNo),
                     new SqlParameter("@trans_no",nsubtype),
                     new SqlParameter("@branch_no", stock_no),
                     new SqlParameter("@oper_range",checkModel.Oper_range),
                     new SqlParameter("@oper_id","1001"),                           //创建人 
                     new SqlParameter("@approve_flag", "0"),
                     new SqlParameter("@meno", cremark1),                            //备注
                     new SqlParameter("@check_cls", checkModel.Check_cls),                   //盘点策略
                     new SqlParameter("@branch_flag", GlobalVar.BranchNo),                   //门店单号
                     new SqlParameter("@other1", checkModel.Other1)                         //子类型
                    }; //门店编号
                comMaster.EffentNextType = EffentNextType.ExcuteEffectRows;

                // The master insert is queued only when details exist, and ahead of them.
                if (listComDetail.Count > 0)
                {
                    listCom.Add(comMaster);
                    listCom.AddRange(listComDetail);
                }

                // Count sheets get no amount update, so a new sheet with no accepted lines leaves
                // listCom empty and the bill is flagged as failed rather than committed.
                if (listCom.Count > 0)
                {
                    if (BillDal.CommitListCom(listCom)) BillAccessBll.UpdateBuseFlag(cbill, nsubtype);
                }
                else
                {
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                }
            }
        }
        /// <summary>
        /// 导入盘点单身到 eshop中
        /// </summary>
        /// <param name="listCom"></param>
        private static bool TransPDDetail(string sheetNo, string voucherNo, string cBillNo, string cBillType, List<CommandInfo> listCom, t_im_check_init checkModel)
        {
            // Same source rows as the other detail passes; barcode rows for the version that
            // writes them are filtered by the batch range in DealBarcodeFsCheck.
            DataTable dtDetail = BillAccessBll.GetBarcodesBySheetNo(cBillNo, cBillType);
            if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
            {
                if (!DealBarcodeFsCheck(cBillNo, cBillType, sheetNo, dtDetail, listCom, checkModel))
                {
                    return false;
                }
            }
            ItemInfo item = new ItemInfo();
            string detailsql = string.Empty;
            SqlParameter[] addPms = null;
            SqlParameter[] pms = null;
            SqlParameter[] pmsAll = null;
            string itemNo = string.Empty;
            foreach (DataRow drDetail in dtDetail.Rows)
            {
                itemNo = "";
                // The scanned code is taken as the item number unless the version that writes
                // barcode rows translates it below.
                item.Item_no = drDetail["cbarcode"].ToString().Trim();
                item.OrderQty = Gfunc.ParseDecimal(drDetail["namount"]);
                item.RealQty = Gfunc.ParseDecimal(drDetail["namount"]);
                item.SendQty = 0.00m;
                item.GetQty = Gfunc.ParseDecimal(drDetail["namount"]);

                if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                {
                    bool hasChecked = false;
                    // Unresolved codes are logged, with the shortened code when hasChecked is set,
                    // and the row is skipped.
                    ItemInfoBll.GetItemNoByBarcode(item.Item_no, ref itemNo, ref hasChecked);
                    if (string.IsNullOrEmpty(itemNo) || itemNo.Trim() == "")
                    {
                        if (hasChecked)
                        {
                            item.Item_no = item.Item_no.Substring(0, item.Item_no.Length - GlobalVar.CutNum);
                            Gfunc.WriteLog("截取后" + GlobalVar.CutNum + "位后的子码: " + item.Item_no + "不存在！");
                        }
                        else
                        {
                            Gfunc.WriteLog("子码: " + item.Item_no + "不存在！");
                        }
                        continue;
                    }
                    item.Item_no = itemNo;
                    item.OrderQty = item.RealQty;
                }
                // Fills the shared item with price data; items without a record are logged and
                // skipped.
                if (!ItemInfoDal.GetPriceInfoByNo(item.Item_no, item))
                {
                    Gfunc.WriteLog("系统无编号为: " + item.Item_no + "的商品资料");
                    continue;
                }
                if (item.Purchase_spec <= 0)
                {
                    item.Purchase_spec = 1;
                }
                // Large-unit quantity, used only by the update branch for recheck_qty: 24 units
                // with spec 12 give 2, and a spec of zero or less counts as 1.
                item.Purchase = item.RealQty / item.Purchase_spec;
                //验证是否属于策略盘点范围
                if (checkModel.Oper_range == "2")
                {
                    // Same range mapping as DealBarcodeFsCheck: Oper_range "2", "3" and "4" check
                    // Check_cls with mode 1, 0 and 2, and items outside it are logged with the
                    // batch number and skipped.
                    if (BillDal.CheckClsItem(checkModel.Check_cls, item.Item_no, 1) <= 0)
                    {
                        Gfunc.WriteLog("商品: " + item.Item_no + "不在批号:" + voucherNo + "盘点范围内!");
                        continue;
                    }
                }
                else if (checkModel.Oper_range == "3")
                {
                    if (BillDal.CheckClsItem(checkModel.Check_cls, item.Item_no, 0) <= 0)
                    {
                        Gfunc.WriteLog("商品: " + item.Item_no + "不在批号:" + voucherNo + "盘点范围内!");
                        continue;
                    }
                }
                else if (checkModel.Oper_range == "4")
                {
                    if (BillDal.CheckClsItem(checkModel.Check_cls, item.Item_no, 2) <= 0)
                    {
                        Gfunc.WriteLog("商品: " + item.Item_no + "不在批号:" + voucherNo + "盘点范围内!");
                        continue;
                    }
                }
                // An existing item line gets real_qty increased by the scan and recheck_qty by the
                // large-unit quantity, e.g. +24 and +2; a new line stores only in_price from
                // Orgiprice, sale_price and real_qty. The scanned price is not read for counts.
                detailsql = @"If exists(select 1 from t_im_check_detail where sheet_No = @sheet_no and item_no = @item_no)
                                         update t_im_check_detail  
                                                set real_qty = real_qty + @real_qty ,recheck_qty = recheck_qty + @purchase_qty
                                         where  sheet_no = @sheet_no and item_no = @item_no
                                   else
                                        insert into t_im_check_detail
                                            (sheet_no,item_no,in_price,sale_price,real_qty{0}) 
                                        values(@sheet_no,@item_no,@in_price,@sale_price,@real_qty{1})";
                #region sql初始化
                pms = new SqlParameter[]
                {
                     new SqlParameter("@sheet_no", sheetNo),
                     new SqlParameter("@item_no", item.Item_no),
                     new SqlParameter("@real_qty", item.RealQty),
                     new SqlParameter("@purchase_qty", item.Purchase),        //单位
                     new SqlParameter("@in_price", item.Orgiprice),
                     new SqlParameter("@sale_price", item.Sale_price)
                };
                CommandInfo comDetail = new CommandInfo();
                addPms = null;
                // Both cases format the template with empty slots, so every version gets the same
                // command and addPms stays null.
                switch (GlobalVar.AppVersion)
                {
                    case "思迅iShop管理系统3":
                        comDetail.CommandText = string.Format(detailsql, @"", "");
                        break;
                    default:
                        comDetail.CommandText = string.Format(detailsql, @"", "");
                        break;
                }
                #endregion

                if (addPms == null)
                {
                    pmsAll = pms;
                }
                else
                {
                    pmsAll = new SqlParameter[pms.Length + addPms.Length];
                    Array.Copy(pms, pmsAll, pms.Length);
                    Array.Copy(addPms, 0, pmsAll, pms.Length, addPms.Length);
                }
                // With addPms null this is the common array unchanged, six parameters for every
                // version.
                comDetail.Parameters = pmsAll;
                comDetail.EffentNextType = EffentNextType.ExcuteEffectRows;
                listCom.Add(comDetail);
            }
            return true;
        }

        /// <summary>
        /// 根据批次获取盘点信息
        /// </summary>
        /// <param name="voucherNo"></param>
        /// <returns></returns>
        public static t_im_check_init GetCheckInfoByVoucherNo(string voucherNo)
        {
            // Stays null, and is returned as null, when the batch number has no row.
            t_im_check_init model = null;
            string strSql = string.Empty;
            SqlParameter pm = new SqlParameter("@sheet_no", voucherNo);
            // The listed versions select other1 as an empty literal and no check_counter; every
            // other version, including the one that writes barcode rows, reads other1 and
            // check_counter from the table.
            switch (GlobalVar.AppVersion)
            {
                case "思迅iShop管理系统3":
                case "思迅eShop商业管理系统4":
                case "思迅eShop美丽管家管理系统5":
                case "思迅eShop5商业管理系统":
                case "思迅eShop服装5":
                case "思迅eShop考拉母婴管理系统6":
                case "思迅eShop小象称重管理系统5":
                case "思迅eShop美丽管家管理系统5.5":
                    strSql = "select oper_range,check_cls,branch_no,other1='' from  t_im_check_init where sheet_no=@sheet_no";
                    break;
                default:
                    strSql = "select oper_range,check_cls,branch_no,other1,check_counter from  t_im_check_init where sheet_no=@sheet_no";
                    break;
            }
            using (SqlDataReader sr = Gfunc.db.GetReader(strSql, pm))
            {
                // Only the first row read is used.
                if (sr.Read())
                {
                    model = new t_im_check_init();
                    model.Oper_range = sr["oper_range"].ToString();
                    model.Check_cls = sr["check_cls"].ToString();
                    model.Branch_no = sr["branch_no"].ToString();
                    model.Other1 = sr["other1"].ToString();
                    //盘点范围 老版本 回写盘点物架经营区域 新增经营区域 所以要取 采集批次表的货架
                    if (model.Oper_range == "4" && GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                    {
                        // This column is in the reader only because that version falls to the
                        // default query, the one that selects check_counter.
                        model.Check_cls = sr["check_counter"].ToString();
                    }
                }
                sr.Close();
            }
            return model;
        }

        /// <summary>
        /// 获取门店启用的盘点批次集合
        /// </summary>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public static DataTable GetCheckNo(string branchNo)
        {
            t_im_check_init model = null;
            string strSql = string.Empty;
            SqlParameter pm = new SqlParameter("@branch_no", branchNo);
            // Both branches run the same query: the sheet numbers of the branch's batches whose
            // approve_flag is '0' or NULL.
            switch (GlobalVar.AppVersion)
            {
                case "思迅iShop管理系统3":
                case "思迅eShop商业管理系统4":
                case "思迅eShop服装管理系统4":
                case "思迅eShop美丽管家管理系统5":
                case "思迅eShop5商业管理系统":
                case "思迅eShop服装5":
                case "思迅eShop考拉母婴管理系统6":
                case "思迅eShop小象称重管理系统5":
                case "思迅eShop美丽管家管理系统5.5":
                    strSql = "select sheet_no from  t_im_check_init where branch_no=@branch_no and isnull(approve_flag,'0')='0' ";
                    break;
                default:
                    strSql = "select sheet_no from  t_im_check_init where branch_no=@branch_no and isnull(approve_flag,'0')='0' ";
                    break;
            }
            // Returns the DataTable from GetData as is, with the single column sheet_no.
            return Gfunc.db.GetData(strSql, pm);
        }

        public static DataTable GetBranchType(string branchNo)
        {
            SqlParameter pm = new SqlParameter("@branch_no", branchNo);
            string strSql = string.Empty;
            // The listed versions read isSupVisible from the table; every other version gets an
            // empty string under the same column name, so callers can read both columns whatever
            // the version.
            switch (GlobalVar.AppVersion)
            {
                case "思迅eShop商业管理系统4":
                case "思迅eShop美丽管家管理系统5":
                case "思迅eShop5商业管理系统":
                case "思迅eShop服装5":
                case "思迅eShop考拉母婴管理系统6":
                case "思迅eShop小象称重管理系统5":
                case "思迅eShop美丽管家管理系统5.5":
                    strSql = "select trade_type,isSupVisible from t_bd_branch_info where branch_no=@branch_no";
                    break;
                default:
                    strSql = "select trade_type,'' as isSupVisible from t_bd_branch_info where branch_no=@branch_no";
                    break;
            }
            return Gfunc.db.GetData(strSql, pm);
        }
        public static string getItemCls(string itemNo)
        {
            // The item number is placed into the SQL text with single quotes doubled. With no
            // matching row, an empty string is returned.
            string strSql = " select item_clsno from t_bd_item_info where item_no='" + (itemNo ?? "").Replace("'", "''") + "'";
            return Convert.ToString(Gfunc.db.GetSingle(strSql));
        }
        public static string getItemsub(string val)
        {
            // The variable id is placed into the SQL text with single quotes doubled, and the
            // fetched value is converted through SIString.TryStr.
            string strSql = " select sys_var_value from t_sys_system where sys_var_id = '" + (val ?? "").Replace("'", "''") + "'";
            return SIString.TryStr(Gfunc.db.GetSingle(strSql)).ToString();
        }
        //取商品品牌
        public static string getItemBrand(string itemNo)
        {
            // Same pattern as getItemCls: the quoted item number goes into the SQL text, and
            // Convert.ToString turns a missing row or NULL into an empty string.
            string strSql = " select item_brand from t_bd_item_info where item_no='" + (itemNo ?? "").Replace("'", "''") + "'";
            return Convert.ToString(Gfunc.db.GetSingle(strSql));
        }
        //取商品专柜
        public static string getItemCounter(string itemNo)
        {
            // Same lookup as getItemBrand, reading item_counter instead.
            string strSql = " select item_counter from t_bd_item_info where item_no='" + (itemNo ?? "").Replace("'", "''") + "'";
            return Convert.ToString(Gfunc.db.GetSingle(strSql));
        }
        #endregion

        #region  PM采购单
        /// <summary>
        /// 传输PM采购单
        /// </summary>
        /// <returns></returns>
        public static bool TransPmMater(string billType)
        {
            // Same entry shape as the other transfers: a null or empty list is nothing to do and
            // still returns true.
            DataTable dt = BillAccessBll.GetBillListByType(billType);
            if (dt == null || dt.Rows.Count <= 0) return true;
            DataRow[] dtPm = new DataRow[dt.Rows.Count];
            dt.Rows.CopyTo(dtPm, 0);
            SendPmData(billType, dtPm);
            return true;
        }
        /// <summary>
        /// 导入PM采购单主表到服务器
        /// </summary>
        /// <param name="dtPm"></param>
        public static void SendPmData(string billType, DataRow[] dtPm)
        {
            string cbill = string.Empty;
            string rtnMsg = string.Empty;
            string nsubtype = string.Empty;
            int iCount;
            string sheetNo;
            List<CommandInfo> listCom = null;
            List<CommandInfo> listComDetail = null;
            CommandInfo comMaster;
            string mastersql = string.Empty;
            foreach (DataRow drMaster in dtPm)
            {
                cbill = drMaster["cbill"].ToString();
                nsubtype = drMaster["nsubtype"].ToString();
                string stock_no = GlobalVar.Stock_no;
                string createTime = System.DateTime.Now.ToString();
                string cmachineno = drMaster["cmachineno"].ToString();
                string cremark1 = drMaster["cremark1"].ToString();//备注
                // The sheet number comes from cbill and nsubtype, so its prefix is the source bill
                // type.
                sheetNo = GetTransSheetNo(cbill, nsubtype);
                //验证盘点机
                if (!Gfunc.checkRegNo(cmachineno))
                {
                    Gfunc.WriteLog(cmachineno + "不是我司盘点机，数据传输失败!");
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                    continue;
                }

                // Same status reading as the other Send* methods: approved sheets refused,
                // existing unapproved sheets receive details only, new sheets get master and
                // details.
                iCount = BillDal.ExistsBillNo(sheetNo, billType, ref rtnMsg);
                listCom = new List<CommandInfo>();
                if (rtnMsg.Equals("Y") || rtnMsg.Equals("1"))
                {
                    Gfunc.WriteLog("输入的单号:" + sheetNo + "已经审核~n!本单号下数据暂不能保存!");
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                    continue;
                }
                else if (iCount > 0 && (rtnMsg.Equals("N") || rtnMsg.Equals("0")))
                {
                    // Details only for an existing unapproved sheet; no master insert and no
                    // amount update are queued on this path.
                    if (TransPmDetail(sheetNo, cbill, nsubtype, listCom))
                    {
                        if (BillDal.CommitListCom(listCom)) BillAccessBll.UpdateBuseFlag(cbill, nsubtype);
                    }
                    continue;
                }

                if (string.IsNullOrEmpty(rtnMsg) || iCount == 0)
                {
                    // Details first, so the master insert can depend on there being at least one
                    // detail command.
                    listComDetail = new List<CommandInfo>();
                    //先处理单身再保存头
                    if (!TransPmDetail(sheetNo, cbill, nsubtype, listComDetail))
                    {
                        BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                        continue;
                    }
                }
                comMaster = new CommandInfo();
                // Purchase masters also get valid_date 30 days after now and order_status "0";
                // db_no is "+" here, where transfers and sales use "-".
                mastersql = @"insert into t_pm_sheet_master
                                                            (sheet_no,trans_no,db_no,branch_no,approve_flag,oper_date,valid_date,order_status,order_man,oper_id{0}) 
                                                            values(@sheet_no,@trans_no,@db_no,@branch_no,@approve_flag,getdate(),@valid_date,@order_status,@order_man,@oper_id{1})";
                if (GlobalVar.AppVersion.Equals("思迅iShop管理系统3") ||
                GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4")
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5")
            || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统")
            || GlobalVar.AppVersion.Equals("思迅eShop服装5")
            || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6")
            || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5")
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))
                {
                    // The listed versions write the remark into memo; the version that writes
                    // barcode rows writes it into other1 through the same @memo parameter.
                    comMaster.CommandText = string.Format(mastersql, @",branch_flag,memo", @",@branch_flag,@memo");
                }
                else if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                {
                    comMaster.CommandText = string.Format(mastersql, @",branch_flag,other1", @",@branch_flag,@memo");
                }
                comMaster.Parameters = new SqlParameter[]
                    {
                     new SqlParameter("@sheet_no", sheetNo),
                     new SqlParameter("@trans_no", nsubtype),
                     new SqlParameter("@db_no", "+"),
                     new SqlParameter("@branch_no", stock_no),
                     new SqlParameter("@approve_flag","0"),//审核标志
                     new SqlParameter("@valid_date",System.DateTime.Now.AddDays(30)),                 //有效期
                     new SqlParameter("@order_status","0"),                         //单据创建时状态，0：未提交,1：已提交且完毕，2：收货完毕，3：付款完毕
                     new SqlParameter("@order_man","1001"),                           //创建人
                     new SqlParameter("@oper_id","1001"),
                     new SqlParameter("@memo", cremark1),                            //备注
                     new SqlParameter("@branch_flag", GlobalVar.BranchNo),                   //门店单号
                    }; //门店编号
                comMaster.EffentNextType = EffentNextType.ExcuteEffectRows;

                // The master insert is queued only when details exist, ahead of them.
                if (listComDetail.Count > 0)
                {
                    listCom.Add(comMaster);
                    listCom.AddRange(listComDetail);
                }
                // Runs after the details so the sum covers the new lines; it also sets a NULL
                // supcust_no to '0'.
                string mastersql1 = @"Update t_pm_sheet_master set  supcust_no =isnull(supcust_no,'0'), sheet_amt = 
                                                (Select sum(sub_amt) from t_pm_sheet_detail where sheet_no=@sheet_no)
                                             Where sheet_no = @sheet_no";
                CommandInfo comMasterAmount = new CommandInfo(mastersql1, new SqlParameter("@sheet_no", sheetNo));
                comMasterAmount.EffentNextType = EffentNextType.ExcuteEffectRows;
                listCom.Add(comMasterAmount);
                if (listCom.Count > 0)
                {
                    // A successful commit flags the bill done; a failed one leaves it pending for
                    // the next run.
                    if (BillDal.CommitListCom(listCom)) BillAccessBll.UpdateBuseFlag(cbill, nsubtype);
                }
                else
                {
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                }
            }
        }
        /// <summary>
        /// 导入PM商品明细表到服务器
        /// </summary>
        /// <param name="listCom"></param>
        private static bool TransPmDetail(string sheetNo, string cBillNo, string cBillType, List<CommandInfo> listCom)
        {
            // Barcode rows here receive the source nsubtype as their trans_no.
            DataTable dtDetail = BillAccessBll.GetBarcodesBySheetNo(cBillNo, cBillType);
            if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
            {
                if (!DealBarcodeFs(cBillNo, cBillType, sheetNo, dtDetail, listCom))
                {
                    return false;
                }
            }
            ItemInfo item = new ItemInfo();
            // 300 by default and 6000 for the version that uses the t_cm_ tables; the value goes
            // into item.Bzq for every row.
            int bzqPms = 300;
            switch (GlobalVar.AppVersion)
            {
                case "思迅iShop管理系统3":
                    bzqPms = 6000;
                    break;
            }
            string detailsql = string.Empty;
            SqlParameter[] addPms = null;
            SqlParameter[] pms = null;
            SqlParameter[] pmsAll = null;
            string itemNo = string.Empty;
            foreach (DataRow drDetail in dtDetail.Rows)
            {
                itemNo = "";

                item.Item_no = drDetail["cbarcode"].ToString().Trim();
                item.OrderQty = Gfunc.ParseDecimal(drDetail["namount"]);
                item.RealQty = Gfunc.ParseDecimal(drDetail["namount"]);
                item.Price = Gfunc.ParseDecimal(drDetail["nprice"]);

                if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                {
                    bool hasChecked = false;
                    // Unresolved codes are logged, with the shortened code when hasChecked is set,
                    // and the row is skipped.
                    ItemInfoBll.GetItemNoByBarcode(item.Item_no, ref itemNo, ref hasChecked);
                    if (string.IsNullOrEmpty(itemNo) || itemNo.Trim() == "")
                    {
                        if (hasChecked)
                        {
                            item.Item_no = item.Item_no.Substring(0, item.Item_no.Length - GlobalVar.CutNum);
                            Gfunc.WriteLog("截取后" + GlobalVar.CutNum + "位后的子码: " + item.Item_no + "不存在！");
                        }
                        else
                        {
                            Gfunc.WriteLog("子码: " + item.Item_no + "不存在！");
                        }
                        continue;
                    }
                    item.Item_no = itemNo;
                    item.OrderQty = item.RealQty;
                }

                // Fills the shared item from its item number; items without a record are logged
                // and skipped.
                if (!ItemInfoDal.GetPriceInfoByNo(item.Item_no, item))
                {
                    Gfunc.WriteLog("系统无编号为: " + item.Item_no + "的商品资料");
                    continue;
                }
                if (item.Purchase_spec <= 0)
                {
                    item.Purchase_spec = 1;
                }
                item.Purchase = item.RealQty / item.Purchase_spec;
                item.Bzq = Gfunc.ParseInt(bzqPms);
                // Same price rule as the IM detail pass: a zero scanned price falls back to
                // Orgiprice, any other one overwrites it, so Orgiprice carries the final price.
                if (item.Price == 0)
                {
                    item.Price = item.Orgiprice;
                }
                if (item.Price != item.Orgiprice)
                {
                    item.Orgiprice = item.Price;
                }
                // An existing item line has order_qty reset to 0.00 while real_qty, large_qty and
                // sub_amt accumulate; a new line is inserted with the values of this row.
                detailsql = @"If exists(select 1 from t_pm_sheet_detail where sheet_No = @sheet_no and item_no = @item_no)
                                         update t_pm_sheet_detail  
                                                set order_qty = 0.00 ,real_qty = real_qty + @real_qty ,large_qty = large_qty + @large_qty,
	                                                                                    sub_amt =  sub_amt + @real_qty * @valid_price  
                                         where  sheet_no = @sheet_no and item_no = @item_no
                                   else
                                        insert into t_pm_sheet_detail
                                            (sheet_no,item_no,order_qty,real_qty,large_qty,orgi_price,valid_price,tax,sub_amt{0}) 
                                        values(@sheet_no,@item_no,@order_qty,@real_qty,@large_qty,@orgi_price,@valid_price,@tax, @sub_amt{1})";
                #region sql初始化
                // @order_qty and @orgi_price are created with a type only and no value;
                // @valid_price is Orgiprice and sub_amt is RealQty × Orgiprice, e.g. 10 × 1.5 =
                // 15.
                pms = new SqlParameter[]
                {
                     new SqlParameter("@sheet_no", sheetNo),
                     new SqlParameter("@item_no", item.Item_no),
                     new SqlParameter("@order_qty", SqlDbType.BigInt),
                     new SqlParameter("@real_qty", item.RealQty),
                     new SqlParameter("@large_qty", item.Purchase),        //单位
                     new SqlParameter("@orgi_price", SqlDbType.BigInt),
                     new SqlParameter("@valid_price", item.Orgiprice),
                     new SqlParameter("@tax", item.Purtax),
                     new SqlParameter("@sub_amt", (item.RealQty * item.Orgiprice))
                };
                CommandInfo comDetail = new CommandInfo();
                addPms = null;
                // The version that writes barcode rows adds valid_date as getdate() plus num1 to
                // num3; the t_cm_ version adds nothing; the other listed versions add sale_price;
                // any unlisted version adds nothing.
                switch (GlobalVar.AppVersion)
                {
                    case "思迅eShop服装管理系统4":
                        comDetail.CommandText = string.Format(detailsql, @",valid_date,num1,num2,num3", @",getdate(),@num1,@num2,@num3");
                        addPms = new SqlParameter[]
                        { 
                            new SqlParameter("@num1",1),
                            new SqlParameter("@num2",SqlDbType.BigInt),
                            new SqlParameter("@num3",item.Sale_price),
                        };
                        break;
                    case "思迅iShop管理系统3":
                        comDetail.CommandText = string.Format(detailsql, @"", @"");
                        break;
                    case "思迅eShop商业管理系统4":
                    case "思迅eShop美丽管家管理系统5":
                    case "思迅eShop5商业管理系统":
                    case "思迅eShop服装5":
                    case "思迅eShop考拉母婴管理系统6":
                    case "思迅eShop小象称重管理系统5":
                    case "思迅eShop美丽管家管理系统5.5":
                        comDetail.CommandText = string.Format(detailsql, @",sale_price", @",@sale_price");
                        addPms = new SqlParameter[]
                        { 
                            new SqlParameter("@sale_price",item.Sale_price),  
                        };
                        break;
                    default:
                        comDetail.CommandText = string.Format(detailsql, "", "");
                        break;
                }
                #endregion
                // The version-specific parameters follow the common nine, giving 9, 10 or 12
                // parameters depending on the case taken.
                if (addPms == null)
                {
                    pmsAll = pms;
                }
                else
                {
                    pmsAll = new SqlParameter[pms.Length + addPms.Length];
                    Array.Copy(pms, pmsAll, pms.Length);
                    Array.Copy(addPms, 0, pmsAll, pms.Length, addPms.Length);
                }
                comDetail.Parameters = pmsAll;
                comDetail.EffentNextType = EffentNextType.ExcuteEffectRows;
                listCom.Add(comDetail);
            }
            return true;
        }
        #endregion

        #region  SO销售订货单
        /// <summary>
        /// 传输SO销售订货单
        /// </summary>
        /// <returns></returns>
        public static bool TransSOMater(string billType)
        {
            // Same entry shape as the other transfers: a null or empty list is nothing to do and
            // still returns true.
            DataTable dt = BillAccessBll.GetBillListByType(billType);
            if (dt == null || dt.Rows.Count <= 0) return true;
            DataRow[] dtPm = new DataRow[dt.Rows.Count];
            dt.Rows.CopyTo(dtPm, 0);
            SendSOData(billType, dtPm);
            return true;
        }
        /// <summary>
        /// 导入SO单据主表到服务器
        /// </summary>
        /// <param name="dtPm"></param>
        public static void SendSOData(string billType, DataRow[] dtPm)
        {
            string cbill = string.Empty;
            string rtnMsg = string.Empty;
            string nsubtype = string.Empty;
            int iCount;
            string sheetNo;
            List<CommandInfo> listCom = null;
            List<CommandInfo> listComDetail = null;
            CommandInfo comMaster, comMasterAmount;
            string mastersql = string.Empty;
            foreach (DataRow drMaster in dtPm)
            {
                cbill = drMaster["cbill"].ToString();
                nsubtype = drMaster["nsubtype"].ToString();
                string stock_no = GlobalVar.Stock_no;
                string createTime = System.DateTime.Now.ToString();
                string cmachineno = drMaster["cmachineno"].ToString();
                string cremark1 = drMaster["cremark1"].ToString();//备注
                // The sheet number comes from cbill and nsubtype, so its prefix is the source bill
                // type.
                sheetNo = GetTransSheetNo(cbill, nsubtype);
                //验证盘点机
                if (!Gfunc.checkRegNo(cmachineno))
                {
                    Gfunc.WriteLog(cmachineno + "不是我司盘点机，数据传输失败!");
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                    continue;
                }

                // Same status reading as the other Send* methods: approved sheets refused,
                // existing unapproved sheets receive details only, new sheets get master and
                // details.
                iCount = BillDal.ExistsBillNo(sheetNo, billType, ref rtnMsg);
                listCom = new List<CommandInfo>();
                if (rtnMsg.Equals("Y") || rtnMsg.Equals("1"))
                {
                    Gfunc.WriteLog("输入的单号:" + sheetNo + "已经审核~n!本单号下数据暂不能保存!");
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                    continue;
                }
                else if (iCount > 0 && (rtnMsg.Equals("N") || rtnMsg.Equals("0")))
                {
                    // Details only for an existing unapproved sheet; no master insert and no
                    // amount update are queued on this path.
                    if (TransSODetail(sheetNo, cbill, nsubtype, listCom))
                    {
                        if (BillDal.CommitListCom(listCom)) BillAccessBll.UpdateBuseFlag(cbill, nsubtype);
                    }
                    continue;
                }

                if (string.IsNullOrEmpty(rtnMsg) || iCount == 0)
                {
                    listComDetail = new List<CommandInfo>();
                    //先处理单身再保存头
                    if (!TransSODetail(sheetNo, cbill, nsubtype, listComDetail))
                    {
                        BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                        continue;
                    }
                }
                comMaster = new CommandInfo();
                // Sales masters set both pay_date and valid_date 30 days after now, with
                // order_status "0" and db_no "-".
                mastersql = @"insert into t_wm_sheet_master
                                                            (sheet_no,trans_no,db_no,branch_no,approve_flag,oper_date,pay_date,valid_date,order_status,order_man,oper_id{0}) 
                                                            values(@sheet_no,@trans_no,@db_no,@branch_no,@approve_flag,getdate(),@pay_date,@valid_date,@order_status,@order_man,@oper_id{1})";
                if (GlobalVar.AppVersion.Equals("思迅iShop管理系统3") ||
                    GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4")
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5")
            || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统")
            || GlobalVar.AppVersion.Equals("思迅eShop服装5")
            || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6")
            || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5")
            || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))
                {
                    comMaster.CommandText = string.Format(mastersql, @",branch_flag,memo", @",@branch_flag,@memo");
                }
                else if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                {
                    // The version that writes barcode rows puts the remark into other1 through
                    // @memo; the listed versions use memo.
                    comMaster.CommandText = string.Format(mastersql, @",branch_flag,other1", @",@branch_flag,@memo");
                }
                comMaster.Parameters = new SqlParameter[]
                    {
                     new SqlParameter("@sheet_no", sheetNo),
                     new SqlParameter("@trans_no", nsubtype),
                     new SqlParameter("@db_no", "-"),
                     new SqlParameter("@branch_no", stock_no),
                     new SqlParameter("@approve_flag","0"),                                              //审核标志
                     new SqlParameter("@pay_date",System.DateTime.Now.AddDays(30)),                   //有效期
                     new SqlParameter("@valid_date",System.DateTime.Now.AddDays(30)),                 //有效期
                     new SqlParameter("@order_status","0"),                         //单据创建时状态，0：未提交,1：已提交且完毕，2：收货完毕，3：付款完毕
                     new SqlParameter("@order_man","1001"),                           //创建人
                     new SqlParameter("@oper_id","1001"),
                     new SqlParameter("@memo",cremark1),                            //备注
                     new SqlParameter("@branch_flag", GlobalVar.BranchNo)                    //门店单号
                    }; //门店编号
                comMaster.EffentNextType = EffentNextType.ExcuteEffectRows;

                // The master insert is queued only when details exist, ahead of them.
                if (listComDetail.Count > 0)
                {
                    listCom.Add(comMaster);
                    listCom.AddRange(listComDetail);
                }
                // Runs after the details so the sum covers the new lines, and sets a NULL
                // supcust_no to '0'.
                string mastersql2 = @"Update t_wm_sheet_master set supcust_no =isnull(supcust_no,'0'), sheet_amt = 
                                                (Select sum(sub_amt) from t_wm_sheet_detail where sheet_no=@sheet_no)
                                             Where sheet_no = @sheet_no";
                comMasterAmount = new CommandInfo(mastersql2, new SqlParameter("@sheet_no", sheetNo));
                comMasterAmount.EffentNextType = EffentNextType.ExcuteEffectRows;
                listCom.Add(comMasterAmount);

                if (listCom.Count > 0)
                {
                    // A successful commit flags the bill done; a failed one leaves it pending for
                    // the next run.
                    if (BillDal.CommitListCom(listCom)) BillAccessBll.UpdateBuseFlag(cbill, nsubtype);
                }
                else
                {
                    BillAccessBll.UpdateBuseFlagExp(cbill, nsubtype);
                }
            }
        }
        /// <summary>
        /// 导入SO商品明细表到服务器
        /// </summary>
        /// <param name="listCom"></param>
        private static bool TransSODetail(string sheetNo, string cBillNo, string cBillType, List<CommandInfo> listCom)
        {
            // Barcode rows here receive the source nsubtype as their trans_no.
            DataTable dtDetail = BillAccessBll.GetBarcodesBySheetNo(cBillNo, cBillType);
            if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
            {
                if (!DealBarcodeFs(cBillNo, cBillType, sheetNo, dtDetail, listCom))
                {
                    return false;
                }
            }
            ItemInfo item = new ItemInfo();
            string detailsql = string.Empty;
            SqlParameter[] addPms = null;
            SqlParameter[] pms = null;
            SqlParameter[] pmsAll = null;
            string itemNo = string.Empty;
            foreach (DataRow drDetail in dtDetail.Rows)
            {
                itemNo = "";

                item.Item_no = drDetail["cbarcode"].ToString().Trim();
                item.OrderQty = Gfunc.ParseDecimal(drDetail["namount"]);
                item.RealQty = Gfunc.ParseDecimal(drDetail["namount"]);
                item.Price = Gfunc.ParseDecimal(drDetail["nprice"]);
                item.SendQty = 0.0m;

                if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                {
                    bool hasChecked = false;
                    // Unresolved codes are logged, with the shortened code when hasChecked is set,
                    // and the row is skipped.
                    ItemInfoBll.GetItemNoByBarcode(item.Item_no, ref itemNo, ref hasChecked);
                    if (string.IsNullOrEmpty(itemNo) || itemNo.Trim() == "")
                    {
                        if (hasChecked)
                        {
                            item.Item_no = item.Item_no.Substring(0, item.Item_no.Length - GlobalVar.CutNum);
                            Gfunc.WriteLog("截取后" + GlobalVar.CutNum + "位后的子码: " + item.Item_no + "不存在！");
                        }
                        else
                        {
                            Gfunc.WriteLog("子码: " + item.Item_no + "不存在！");
                        }
                        continue;
                    }
                    item.Item_no = itemNo;
                    item.OrderQty = item.RealQty;
                }

                // Fills the shared item from its item number; items without a record are logged
                // and skipped.
                if (!ItemInfoDal.GetPriceInfoByNo(item.Item_no, item))
                {
                    Gfunc.WriteLog("系统无编号为: " + item.Item_no + "的商品资料");
                    continue;
                }
                if (item.Purchase_spec <= 0)
                {
                    item.Purchase_spec = 1;
                }
                item.Purchase = item.RealQty / item.Purchase_spec;
                // Unlike purchases, the scanned price is kept even when zero; only a zero
                // Base_price falls back to it. orgi_price then carries Base_price, valid_price the
                // scanned price and cost_price Orgiprice.
                if (item.Base_price == 0)
                {
                    item.Base_price = item.Price;
                }
                // An existing line has order_qty set to 0 while real_qty, large_qty and sub_amt
                // accumulate; the insert writes 0 for order_qty directly, so no @order_qty
                // parameter is needed.
                detailsql = @"If exists(select 1 from t_wm_sheet_detail where sheet_No = @sheet_no and item_no = @item_no)
                                         update t_wm_sheet_detail  
                                                set order_qty = 0 ,real_qty = real_qty + @real_qty ,large_qty = large_qty + @large_qty,
	                                                                                    sub_amt =  sub_amt + @real_qty * @valid_price  
                                         where  sheet_no = @sheet_no and item_no = @item_no
                                   else
                                        insert into t_wm_sheet_detail
                                            (sheet_no,item_no,order_qty,real_qty,large_qty,orgi_price,valid_price,cost_price,tax,sub_amt{0}) 
                                        values(@sheet_no,@item_no,0,@real_qty,@large_qty,@orgi_price,@valid_price,@cost_price,@tax, @sub_amt{1})";
                #region sql初始化
                // sub_amt is RealQty × scanned price, e.g. 3 × 2.5 = 7.5, and a zero scanned price
                // gives 0; tax comes from Saletax, not Purtax.
                pms = new SqlParameter[]
                {
                     new SqlParameter("@sheet_no", sheetNo),
                     new SqlParameter("@item_no", item.Item_no),
                     new SqlParameter("@real_qty", item.RealQty),
                     new SqlParameter("@large_qty", item.Purchase),   
                     new SqlParameter("@orgi_price", item.Base_price),
                     new SqlParameter("@valid_price", item.Price),
                     new SqlParameter("@cost_price",item.Orgiprice),
                     new SqlParameter("@tax", item.Saletax),
                     new SqlParameter("@sub_amt", (item.RealQty * item.Price))
                };
                CommandInfo comDetail = new CommandInfo();
                addPms = null;
                // The listed versions add num1 as 1, sale_price and send_qty as a literal 0; the
                // version that writes barcode rows adds num1 and num3, the sale price; any other
                // version adds nothing.
                switch (GlobalVar.AppVersion)
                {
                    case "思迅iShop管理系统3":
                    case "思迅eShop商业管理系统4":
                    case "思迅eShop美丽管家管理系统5":
                    case "思迅eShop5商业管理系统":
                    case "思迅eShop服装5":
                    case "思迅eShop考拉母婴管理系统6":
                    case "思迅eShop小象称重管理系统5":
                    case "思迅eShop美丽管家管理系统5.5":
                        comDetail.CommandText = string.Format(detailsql, @",num1,sale_price,send_qty", @",@num1,@sale_price,0");
                        addPms = new SqlParameter[]
                        { 
                            new SqlParameter("@num1",1),
                            new SqlParameter("@sale_price",item.Sale_price),
                        };
                        break;
                    case "思迅eShop服装管理系统4":
                        comDetail.CommandText = string.Format(detailsql, @",num1,num3", @",@num1,@num3");
                        addPms = new SqlParameter[]
                        { 
                            new SqlParameter("@num1",1),
                            new SqlParameter("@num3",item.Sale_price),
                        };
                        break;
                    default:
                        comDetail.CommandText = string.Format(detailsql, "", "");
                        break;
                }
                #endregion

                // The version-specific parameters follow the common nine, giving 9 or 11
                // parameters depending on the case taken.
                if (addPms == null)
                {
                    pmsAll = pms;
                }
                else
                {
                    pmsAll = new SqlParameter[pms.Length + addPms.Length];
                    Array.Copy(pms, pmsAll, pms.Length);
                    Array.Copy(addPms, 0, pmsAll, pms.Length, addPms.Length);
                }
                comDetail.Parameters = pmsAll;

                comDetail.EffentNextType = EffentNextType.ExcuteEffectRows;
                listCom.Add(comDetail);
            }
            return true;
        }
        #endregion
    }
}
