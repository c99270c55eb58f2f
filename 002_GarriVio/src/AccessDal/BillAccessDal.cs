/*
 * Reads and changes scan records in the Access tables `bill` and `scaninfo` through the shared
 * `Gfunc.accessDb` helper. `ImportBillList` replaces the whole contents of `bill` with the bill
 * numbers it is given. The `scaninfo` methods move rows between `buseflag` values:
 * `UpdateBuseFlag(cBillNo, cBillType)` sets 'N' rows to 'Y', `UpdateBuseFlagExp` sets 'N' rows to
 * 'E', and `UpdateBuseFlag(ID)` sets one 'Y' or 'E' row back to 'N'. The list queries read 'N'
 * rows except `GetAllSheetList`, which reads 'Y' rows, and `GetSheetDetail`, which ignores the
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using GarriVio.Com;

namespace GarriVio.AccessDal
{
    /// <summary>
    /// Callers outside the assembly reach these methods through `BillAccessBll`, which forwards
    /// each call with its arguments unchanged.
    /// </summary>
    internal class BillAccessDal
    {
        /// <summary>
        /// 导入单号表
        /// </summary>
        /// <param name="dtBill"></param>
        /// <param name="showProcessMethod"></param>
        /// <returns></returns>
        public static bool ImportBillList(DataTable dtBill, SetProgressValueDelegate showProcessMethod)
        {
            bool bResult = false;
            List<CommandInfo> cmdList = new List<CommandInfo>();

            // Deleting every row first means that after the import, `bill` holds only the rows of
            // `dtBill`, not a merge with earlier imports.
            CommandInfo cmd_clean = new CommandInfo();
            cmd_clean.CommandText = "delete from bill";
            cmdList.Add(cmd_clean);

            CommandInfo cmd_alter = new CommandInfo();
            // Resetting the counter after the delete makes the new rows get ids counted from 1
            // again instead of continuing after the deleted ones.
            cmd_alter.CommandText = "ALTER TABLE bill  ALTER COLUMN  id  COUNTER (1, 1)";
            cmdList.Add(cmd_alter);

            string strSql = "insert into bill(BillNo) values (@sheet_no)";
            int i = 0;
            CommandInfo cmd;
            // Only column 0 of each row is read. A DBNull cell becomes an empty `BillNo` through
            // `ToString`.
            foreach (DataRow dr in dtBill.Rows)
            {
                OleDbParameter[] parameters ={
                                                        new OleDbParameter("@sheet_no", dr[0].ToString())
                                                     };
                cmd = new CommandInfo(strSql, parameters);
                cmdList.Add(cmd);
                // Progress counts commands queued, not rows written. For 3 rows, the callback gets
                // 1, 2 and 3 before any SQL runs.
                i++;
                if (showProcessMethod != null)
                    showProcessMethod(i);
            }
            // The clear, the counter reset and every insert go to ExecuteOleDbTran together, so
            // they are handed over as one batch. A failed batch is rolled back and throws, so
            // reaching the next line means the import was committed.
            Gfunc.accessDb.ExecuteOleDbTran(cmdList);
            bResult = true;
            return bResult;
        }
        /// <summary>
        /// 根据类型获取单据列表
        /// </summary>
        /// <param name="billType"></param>
        /// <returns></returns>
        public static DataTable GetBillListByType(string billType)
        {
            // DISTINCT over these columns leaves one row per distinct combination. A bill whose
            // pending rows all share these values shows up once.
            string sql = @"SELECT DISTINCT  
                                    scaninfo.nsubtype,scaninfo.cbill,scaninfo.ccomrade, scaninfo.coperator,
                                    scaninfo.nchannel,scaninfo.cremark1,scaninfo.cremark3,scaninfo.cmachineno
                            FROM scaninfo
                            WHERE ( Scaninfo.nsubtype = @billType) and (buseflag = 'N')";
            return Gfunc.accessDb.GetData(sql, new OleDbParameter("@billType", billType));
        }
        /// <summary>
        /// 根据单号获取条码表
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="billType"></param>
        /// <returns></returns>
        public static DataTable GetBarcodesBySheetNo(string sheetNo, string billType)
        {
            // Returns the pending ('N') lines of a single bill of the given type. Lines already
            // set to 'Y' or 'E' are left out.
            string sql = @"SELECT 
                                scaninfo.cbarcode,
                                scaninfo.namount,
                                scaninfo.nprice
                            FROM Scaninfo   
	                        where Scaninfo.nsubtype = @billType and Scaninfo.buseflag ='N' and Scaninfo.cbill = @billNo ";
            return Gfunc.accessDb.GetData(sql, new OleDbParameter("@billType", billType), new OleDbParameter("@billNo", sheetNo));
        }

        public static bool UpdateBuseFlag(int ID)
        {
            // Returns false when no row has this ID or the row is already 'N', because then
            // nothing is updated.
            string strSql = @"update scaninfo set buseflag = 'N' where ID = @ID and (buseflag = 'Y' or buseflag = 'E')";
            int nResult = Gfunc.accessDb.ExecuteOleDb(strSql, new OleDbParameter("@ID", ID));
            return nResult > 0;
        }

        /// <summary>
        /// 更新保存过期日期扫描信息
        /// </summary>
        /// <param name="cBillNo">单号</param>
        /// <param name="cBillType">类型</param>
        /// <returns></returns>
        public static bool UpdateBuseFlagExp(string cBillNo, string cBillType)
        {
            // Only 'N' rows change, so a second call on the same bill returns false. A result of
            // true means at least one row changed.
            string strSql = @"update scaninfo set buseflag = 'E' where CBill = @cBillNo and Nsubtype = @cBillType and buseflag = 'N'";
            int nResult = Gfunc.accessDb.ExecuteOleDb(strSql, new OleDbParameter("@cBillNo", cBillNo),
                                                              new OleDbParameter("@cBillType", cBillType));
            return nResult > 0;
        }

        /// <summary>
        /// 更新保存扫描信息
        /// </summary>
        /// <param name="cBillNo">单号</param>
        /// <param name="cBillType">类型</param>
        /// <returns></returns>
        public static bool UpdateBuseFlag(string cBillNo, string cBillType)
        {
            // Like `UpdateBuseFlagExp`, this changes only rows still at 'N'. It returns false if
            // the bill has no pending rows of this type.
            string strSql = @"update scaninfo set buseflag = 'Y' where CBill = @cBillNo and Nsubtype = @cBillType and buseflag = 'N'";
            int nResult = Gfunc.accessDb.ExecuteOleDb(strSql, new OleDbParameter("@cBillNo", cBillNo),
                                                              new OleDbParameter("@cBillType", cBillType));
            return nResult > 0;
        }


        /// <summary>
        /// 获取线下信息
        /// </summary>
        /// <returns></returns>
        public static DataTable GetTPList()
        {
            // Rows with an empty `cbarcode` are dropped. The rest come back in `Coptime` order.
            string sql = @"SELECT distinct cbarcode,cmachineno,cbill,Coptime,namount 
                           FROM scaninfo 
	                       where buseflag = 'N' and nsubtype = 'TP' and len(cbarcode) > 0 order by Coptime";
            return Gfunc.accessDb.GetData(sql);
        }

        public static bool UpdateTPBuseFlag()
        {
            // Marks every pending TP row in the table, not just the rows an earlier `GetTPList`
            // call returned.
            string strSql = @"update scaninfo set buseflag = 'Y' where buseflag = 'N' and nsubtype = 'TP'";
            int nResult = Gfunc.accessDb.ExecuteOleDb(strSql);
            return nResult > 0;
        }

        /// <summary>
        /// 获取所有单据列表（当前几天）
        /// </summary>
        /// <param name="CurrentTime"></param>
        /// <returns></returns>
        public static DataTable GetAllSheetList(DateTime CurrentTime, DateTime endDateTime)
        {
            // Only the date part of each bound is used, and the end is moved one day forward. For
            // a start day D1 and an end day D3, the filter is >= D1 and < D4, so all of D3 is
            // included. The values are built into the SQL text rather than passed as parameters.
            string sql = @"SELECT distinct cBill,nSubType
                           FROM scaninfo
                           where cdate(Coptime)>=#" + CurrentTime.ToString("yyyy-MM-dd") + "# and cdate(Coptime)<#" + endDateTime.AddDays(1).ToString("yyyy-MM-dd") + @"# and buseflag = 'Y' and cBill<>'' ";
            return Gfunc.accessDb.GetData(sql);
        }

        /// <summary>
        /// 获取单据详情【重扫】
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <returns></returns>
        public static DataTable GetSheetDetail(string sheetNo)
        {
            // Returns rows of every `buseflag` state, each with an extra `IsChecked` column set to
            // false. `sheetNo` must not be null, since `Trim` is called on it.
            string sql = @"SELECT *,false as IsChecked
                           FROM scaninfo
                           where cBill=@cBill order by Coptime";
            return Gfunc.accessDb.GetData(sql, new OleDbParameter("@cBill", sheetNo.Trim()));
        }

        /// <summary>
        /// 获取单据详情【重扫】
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="nSubType"></param>
        /// <returns></returns>
        public static DataTable GetSheetDetail(string sheetNo, string nSubType)
        {
            string sql = @"SELECT *,false as IsChecked
                           FROM scaninfo
                           where cBill=@cBill and nSubType=@nSubType order by Coptime";
            // A null `nSubType` is sent as an empty string, so the parameter still has a value.
            return Gfunc.accessDb.GetData(sql, new OleDbParameter("@cBill", sheetNo.Trim()),
                                               new OleDbParameter("@nSubType", nSubType ?? string.Empty));
        }
        
    }
}
