/*
 * Issues document numbers made of the type code, branch code, yyMMdd and a four-digit sequence,
 * keeping the last issued sequence per sheet_id and branch_no in t_sys_sheetno_flow. GetSheetNo
 * runs under a static lock: it reads or creates the counter row, advances it, and checks the
 * document's own table for an existing row with that number. On a clash it continues from the
 * highest number already stored for the current prefix. GetTables maps a type code to
 * 'master$detail' text, and GetMasterTableName and GetDetailTableName split that text for
 * GetSheetNo and other callers.
 */
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Linq;
using System.Data.SqlClient;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Common.Implement
{
    public class SheetNoService : ISheetNoService
    {
        /// <summary>
        /// Each service instance owns its own repository, and the counter row is loaded, changed
        /// and saved through this context.
        /// </summary>
        EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// Static, so every SheetNoService instance in the process shares it and GetSheetNo calls
        /// within one process run one at a time; it does not coordinate with other processes using
        /// the same database.
        /// </summary>
        private static object LOCKSHEETNO = new object();

        /// <summary>
        /// 获取单据编号
        /// </summary>
        /// <param name="sheetType">单据类型</param>
        /// <param name="branchNo">门店编号</param>
        /// <returns></returns>
        public string GetSheetNo(string sheetType, string branchNo)
        {
            // Holding the lock across the read, increment and SaveChanges keeps two threads from
            // reading the same sheet_value and issuing the same number.
            lock (LOCKSHEETNO)
            {
                string result = string.Empty;
                int sheetNo = 1;
                // A null or empty sheetType skips all database work and returns string.Empty.
                if (!string.IsNullOrEmpty(sheetType))
                {
                    var sysNoFlow = _rep.t_sys_sheetno_flow.Where(i => i.sheet_id == sheetType)
                        .Where(i => i.branch_no == branchNo).FirstOrDefault();
                    // No counter exists yet for this type and branch, so the row is created with
                    // sheet_value 1, which is the number issued here; the next call issues 0002.
                    // This path does not check the document table for a clash.
                    if (sysNoFlow == null)
                    {
                        var newNoFLow = new t_sys_sheetno_flow();
                        newNoFLow.sheet_id = sheetType;
                        newNoFLow.branch_no = branchNo;
                        newNoFLow.sheet_value = 1;
                        newNoFLow.temp_value = 0;
                        newNoFLow.last_time = DateTime.Now;
                        _rep.t_sys_sheetno_flow.Add(newNoFLow);
                        _rep.SaveChanges();
                        result = sheetType + branchNo + DateTime.Now.ToString("yyMMdd") + "0001";
                    }
                    else
                    {
                        string oldSheet = sysNoFlow.sheet_value.ToString();
                        // If sheet_value's text does not parse as an int the sequence restarts
                        // from 1. A stored 0 is also treated as 1, so the number issued after a 0
                        // is 0002.
                        if (!int.TryParse(oldSheet, out sheetNo)) sheetNo = 1;
                        if (sheetNo == 0) sheetNo = 1;
                        // sheet_value holds the last issued sequence. For example, a stored 5
                        // gives sheetNo 5, stores 6 and issues suffix 0006; a stored 9999 wraps,
                        // stores 1 and issues 0001.
                        if (sheetNo < 9999)
                        {
                            sysNoFlow.last_time = DateTime.Now;
                            sysNoFlow.sheet_value = sheetNo + 1;

                            oldSheet = (sheetNo + 1).ToString();
                        }
                        else
                        {
                            sysNoFlow.last_time = DateTime.Now;
                            sysNoFlow.sheet_value = 1;
                            oldSheet = "1";
                        }

                        // Only the yyMMdd part comes from the clock, and last_time is written but
                        // not read in this method. The sequence therefore carries over from one
                        // day to the next and resets only at the 9999 wrap.
                        result = sheetType + branchNo + DateTime.Now.ToString("yyMMdd") + oldSheet.PadLeft(4, '0');

                        // By default the column is sheet_no in the master table from GetTables. PS
                        // keeps that table but uses plan_no, while PT, FM, LJ, JF and ZS have no
                        // GetTables entry, so both their table and column are set here.
                        string field = "sheet_no";
                        string tableName = GetMasterTableName(sheetType);
                        //调整表名和字段
                        if (sheetType == "PS")
                        {
                            field = "plan_no";
                        }
                        else if (sheetType == "PT")
                        {
                            tableName = "t_rm_payflow";
                            field = "flow_no";
                        }
                        else if (sheetType == "FM")
                        {
                            tableName = "t_fm_internal_flow";
                            field = "voucher_no";
                        }
                        else if (sheetType == "LJ")
                        {
                            tableName = "t_rm_vipcumalativefullgift_master";
                            field = "sheet_no";
                        }
                        else if (sheetType == "JF")
                        {
                            tableName = "t_rm_vipscorerule_master";
                            field = "sheet_no";
                        }
                        else if (sheetType == "ZS")
                        {
                            tableName = "t_rm_vipscoregift_master";
                            field = "sheet_no";
                        }

                        //查询是否存在
                        if (!string.IsNullOrEmpty(tableName))
                        {
                            // Table and column names are concatenated into the SQL text because
                            // they cannot be bound as parameters; they come only from the fixed
                            // strings above, while the candidate number is bound as @sheet_no.
                            var count = _rep.Database.SqlQuery<int>("select count(1) from " + tableName + " where " + field + "=@sheet_no",
                                new SqlParameter("@sheet_no", result)).FirstOrDefault();
                            if (count > 0)
                            {
                                // On a clash, finds the largest stored number starting with the
                                // current prefix. Because the comparison is on text, this is the
                                // highest sequence as long as all suffixes for that prefix have
                                // the same width.
                                string maxSheetNo = _rep.Database.SqlQuery<string>("select max(" + field + ") from " + tableName + " where " + field
                                          + " like @sheet_prefix", new SqlParameter("@sheet_prefix", sheetType + branchNo + DateTime.Now.ToString("yyMMdd") + "%")).FirstOrDefault();
                                // Takes the characters after the prefix as the sequence and adds
                                // one; e.g. a largest suffix of 0012 gives s = 13 and a number
                                // ending 0013. s is also stored as sheet_value, so later calls
                                // continue from it, and PadLeft never shortens, so an s above 9999
                                // gives five digits.
                                int s = int.Parse(maxSheetNo.ToString().Substring((sheetType + branchNo + DateTime.Now.ToString("yyMMdd")).Length)) + 1;
                                result = sheetType + branchNo + DateTime.Now.ToString("yyMMdd") + s.ToString().PadLeft(4, '0');
                                sysNoFlow.last_time = DateTime.Now;
                                sysNoFlow.sheet_value = s;
                            }

                        }


                        // Marks the whole counter row Modified, so SaveChanges writes sheet_value
                        // and last_time, including any value set by the clash branch.
                        _rep.t_sys_sheetno_flow.Attach(sysNoFlow);
                        _rep.Entry<t_sys_sheetno_flow>(sysNoFlow).State = System.Data.Entity.EntityState.Modified;
                        _rep.SaveChanges();
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// 获取单据表名(主表)
        /// </summary>
        /// <param name="transNo"></param>
        /// <returns></returns>
        public static string GetMasterTableName(string transNo)
        {
            // An unknown code gives an empty string; otherwise the text before '$' is the master
            // table, e.g. PO gives t_pm_sheet_master.
            string tableStr = GetTables(transNo);
            if (!string.IsNullOrEmpty(tableStr))
            {
                string[] tables = tableStr.Split('$');
                if (tables.Length > 0)
                {
                    return tables[0].Trim();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取单据表名(从表)
        /// </summary>
        /// <param name="transNo"></param>
        /// <returns></returns>
        public static string GetDetailTableName(string transNo)
        {
            string tableStr = GetTables(transNo);
            if (!string.IsNullOrEmpty(tableStr))
            {
                string[] tables = tableStr.Split('$');
                if (tables.Length > 0)
                {
                    // Every entry in GetTables contains exactly one '$', so index 1 exists for
                    // each known code. Split always returns at least one element, so the Length
                    // check passes for any non-empty text.
                    return tables[1].Trim();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取单据对应主从表
        /// </summary>
        /// <param name="transNo"></param>
        /// <returns></returns>
        public static string GetTables(string transNo)
        {
            string tableName = "";
            // Matching ignores case and surrounding spaces, so " po " selects the PO entry. A null
            // code passes this check and throws NullReferenceException at ToUpper, and an unknown
            // code returns an empty string.
            if (transNo != "")
            {
                switch (transNo.ToUpper().Trim())
                {
                    ///价格
                    case "PX":
                        tableName = "t_pc_price_flow_master$t_pc_price_flow_detail";
                        break;
                    case "PS":	///方案主表
                        tableName = "t_rm_plan_master$t_rm_plan_detail";
                        break;
                    case "PO":	//采购订单
                    case "PI":	//缺货订单
                    case "RT":	//采购退货
                    case "RO":	//	退货订单
                        // Several type codes share one master/detail pair; numbers from GetSheetNo
                        // still differ because each begins with its own type code.
                        tableName = "t_pm_sheet_master$t_pm_sheet_detail";
                        break;
                    case "SO":	//	销售订单
                    case "SS":	//	销售单
                    case "RI":	//	销售退货
                        tableName = "t_wm_sheet_master$t_wm_sheet_detail";
                        break;
                    case "AP":	///盈亏单
                    case "DI":	//	调拨入库单
                    case "DO":	//	调拨出库单
                    case "MI":	//	商品成品生产单（包括组合品种分拆）
                    case "MO":	//	商品成品生产单（包括组合品种分拆）
                    case "MD":	//	商品成品生产单（包括组合品种分拆）
                        tableName = "t_im_sheet_master$t_im_sheet_detail";
                        break;
                    case "DY":	//	入库预约单
                    case "YH":	//	入库预约单
                        tableName = "t_pm_sheet_master$t_pm_sheet_detail";
                        break;
                    case "CS":	//	组合商品分拆
                        tableName = "t_im_comb_split_master$t_im_comb_split_detail";
                        break;
                    case "IO":	//	期初库存
                    case "OO":	//	期初库存
                        tableName = "t_im_sheet_master$t_im_sheet_detail";
                        break;
                    case "PC":	//	调价
                        tableName = "t_pc_price_flow_master$t_pc_price_flow_detail";
                        break;
                    case "CR":	//	盘点单
                        tableName = "t_im_check_master$t_im_check_detail";
                        break;
                    case "PD":	//	平单
                        tableName = "t_im_check_init$t_im_check_sum";
                        break;
                    case "YP":	//	已盘门店盘点数据单
                        tableName = "t_im_checkrecord_master$t_im_checkrecord_detail";
                        break;
                    case "ZP":	//	付款单
                        tableName = "t_fm_recpay_master$t_fm_recpay_detail";
                        break;
                    case "CP":	//	发卡收款单
                    case "DP":	//	加钱收款单
                        tableName = "t_fm_recpay_gx_master$t_fm_recpay_detail";
                        break;
                    case "FS":	//	房卡收款单
                    case "FB":	//	退卡退款单
                        tableName = "t_fm_recpay_ft_master$t_fm_recpay_ft_detail";
                        break;
                    case "RP":	//	批发提货
                        tableName = "t_fm_recpay_master$t_fm_recpay_detail";
                        break;
                    case "FL":	//	房间转换记录单
                        tableName = "t_fm_recpay_fl_master$t_fm_recpay_fl_detail";
                        break;
                    case "DX":	//	订席加钱收款单
                    case "LY":	//	洗衣收款单
                        tableName = "t_fm_recpay_ly_master$t_fm_recpay_ly_detail";
                        break;
                    case "CD":	//	垫付货款
                        tableName = "t_fm_recpay_master$t_fm_recpay_detail";
                        break;
                    case "NG":	//	乳债结算记录
                    case "FC":	//	房费结算记录
                    case "FG":	//	费用结算记录
                    case "PB":	//	物业费结算记录
                    case "RC":	//	月租结算记录
                    case "HB":	//	汇兑结算记录
                        tableName = "t_fm_charge_master$t_fm_charge_detail";
                        break;
                    case "JK":	//	夹卡签单记录
                        tableName = "t_rm_payin_master$t_rm_payin_detail";
                        break;
                    case "AO":	//	内部往来账
                        tableName = "t_fm_cash_master$t_fm_cash_detail";
                        break;
                    case "CF":	//	日常消费
                        tableName = "t_rm_tend_vip_conver_master$t_rm_tend_vip_conver_detail";
                        break;
                    case "CV":	//	礼品赠送
                        tableName = "t_rm_tend_vip_conver_master$t_rm_tend_vip_conver_detail";
                        break;
                }
            }
            return tableName;
        }
    }
}
