/*
 * Builds, for each branch, a new SQLite file of front-end data and packs it into a zip under the
 * install location's webservice\zip folder. Branches that fail are retried later.
 * DoAllBranchDownData walks the branch list and calls DoBranchDownDataZip for each one. That
 * method creates the tables through the DAL object, runs GetPointSql statements for each POS of
 * the branch, and downloads the rows through the shared SQLite helper. It then closes the file and
 * zips it. Failures are counted in DictErr, and DoErrBranchDownDataZipInfo reruns those branches
 * after a wait until each one succeeds or runs out of retries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using EVMETOR.Common.DB;

namespace EVMETOR.Common.ComFun
{
    public class AutoDoBranchDownDataBll
    {
        /// <summary>
        /// Password passed to ZipClass.ZipFile for every zip this class creates. It is static, so
        /// all instances share it.
        /// </summary>
        private static string _zipPassword = "ZIP_PASSWORD_PLACEHOLDER";

        private DictErrorManager _dictErr;
        /// <summary>
        /// Holds the retry counts. DoBranchDownDataZip adds or decrements a branch here when it
        /// fails and removes it when it succeeds. DoErrBranchDownDataZipInfo reads it to decide
        /// which branches to run again.
        /// </summary>
        public DictErrorManager DictErr
        {
            get{return _dictErr;}
            private set{_dictErr = value;}
        }

        /// <summary>
        /// Supplies connection strings, source queries and the create and download steps for each
        /// table.
        /// </summary>
        private AutoDoBranchDownDataDal _dal = new AutoDoBranchDownDataDal();

        /// <summary>
        /// Connection to the SQLite file being built. InitSqliteConnect opens it, and it is
        /// replaced with a new, unopened helper after each branch.
        /// </summary>
        private SqlLiteHelper _sqlite = new SqlLiteHelper();

        public AutoDoBranchDownDataBll()
        {
            DictErr = new DictErrorManager();
        }

        /// <summary>
        /// Closes whatever file the helper had open, then points it at sqliteFile and opens it.
        /// DoBranchDownDataZip deletes any old file at that path first, so no earlier data is
        /// reused.
        /// </summary>
        public void InitSqliteConnect(string sqliteFile)
        {
            _sqlite.CloseLite();
            _sqlite.ConnectionString = _dal.GetSQLiteConnect(sqliteFile);
            _sqlite.OpenLite();
        }

        /// <summary>
        /// branch_no is passed straight to the DAL. DoAllBranchDownData calls this with the default
        /// value to get its branch list.
        /// </summary>
        public DataTable GetAllBranchInfo(string branch_no = "")
        {
            return _dal.GetAllBranchInfo(branch_no);
        }

        /// <summary>
        /// Runs each branch once and then starts the retry phase. DoBranchDownDataZip catches its
        /// own errors, so this catch mainly covers loading the branch list and the retry phase. If
        /// there are no branches, nothing is logged. The call can block for a long time: each retry
        /// round first waits 15 minutes, and up to three rounds can follow.
        /// </summary>
        public void DoAllBranchDownData()
        {
            try
            {
                DataTable dt = GetAllBranchInfo();
                if (dt.Rows.Count > 0)
                {
                    long minFlowId = 0;
                    string branch_no ;
                    foreach (DataRow row in dt.Rows)
                    {
                        // Every branch is rebuilt in full, starting from flow ID 0.
                        minFlowId = 0;
                        branch_no = row["branch_no"].ToString().Trim();
                        FileOper.WriteLog(string.Format("开始处理【{0}】", branch_no));
                        DoBranchDownDataZip(branch_no, minFlowId);
                        FileOper.WriteLog(string.Format("处理【{0}】完成", branch_no));
                    }
                    LogDal.SaveLog("预处理前台全部数据", LogType.Monitor, "预处理前台全部数据", "A", "", "");
                    // Runs only after every branch has had one attempt, so failed branches are
                    // retried together.
                    DoErrBranchDownDataZipInfo();
                }
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("预处理前台全部数据异常: 异常原因" + ex.Message, LogType.Monitor, "预处理前台全部数据", "A", "", "");
            }
        }

        /// <summary>
        /// Retry loop that calls itself. Each round sleeps sleepMin minutes, reruns every branch
        /// still in DictErr, then recurses, and it stops once the dictionary is empty. A branch
        /// enters with a count of 3 on its first failure, loses one per failed retry, and is
        /// dropped at zero or on success. So each branch gets at most three retries.
        /// </summary>
        private void DoErrBranchDownDataZipInfo()
        {
            if (DictErr.ErrBranchCount > 0)
            {
                int sleepMin = 15;
                string branchNo = string.Join(",", DictErr.ErrBranchs.ToArray());
                FileOper.WriteLog(string.Format("以下机构预处理错误，等待【{0}】分钟后重新处理【{1}】", sleepMin, branchNo));
                DictErr.Sleep(sleepMin);
                int i;
                // ErrBranchs returns a new list, so DoBranchDownDataZip can remove or update
                // entries in DictErr while this loop runs without breaking the enumeration.
                foreach (string bNo in DictErr.ErrBranchs)
                {
                    i = DictErr.DictError[bNo];
                    // -1*(i-3)+1 equals 4 - i, which turns the remaining count into the retry
                    // number: i = 3 gives 1, i = 2 gives 2, i = 1 gives 3.
                    FileOper.WriteLog(string.Format("第【{0}】次预处理【{1}】前台数据", -1*(i-3)+1, bNo));
                    LogDal.SaveLog(string.Format("第【{0}】次预处理【{1}】前台数据", -1*(i-3)+1, bNo), LogType.Monitor, string.Format("预处理前台【{0}】全部数据", bNo), "A", "", "");
                    FileOper.WriteLog(string.Format("开始处理【{0}】", bNo));
                    DoBranchDownDataZip(bNo, 0);
                    FileOper.WriteLog(string.Format("处理【{0}】完成", bNo));
                }

                DoErrBranchDownDataZipInfo();
            }
        }

        /// <summary>
        /// Builds one branch's zip from scratch, passing minFlowId to GetMaxFlowID for each table
        /// group. Any exception is logged and counted in DictErr, not rethrown. On success the
        /// branch is removed from DictErr.
        /// </summary>
        public void DoBranchDownDataZip(string branch_no, long minFlowId)
        {
            DataTable dt_pos;

            string installDir = Gfunc.GetConfigValue("InstallLocation", "");
            // A missing InstallLocation returns before the try block, so the branch is not added
            // to DictErr and will not be retried.
            if (string.IsNullOrEmpty(installDir))
            {
                LogDal.SaveLog("预处理前台全部数据异常: 安装路径配置信息缺失", LogType.Monitor, "预处理前台全部数据", "A", "", "");
                return;
            }
            string dir = Path.Combine(installDir, @"webservice\zip");
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            string zipDbFile = branch_no + "_item.zip";
            // Paths are joined with a literal backslash.
            string zipFile = dir + @"\" + zipDbFile;
            string dbFile = dir + @"\" + branch_no + "_item.db";
            
            string tbname = "";
            long maxFlowId = 0;
            
            try
            {
                // This call sits inside the try, so a failing POS query also counts as a branch
                // failure. Its rows drive every GetPointSql loop below, one statement per pos_id.
                // With no rows, the loops run nothing, but the tables are still created and
                // downloaded.
                dt_pos = _dal.GetPosStatusInfo(branch_no);
                // Old outputs are deleted so the SQLite file starts empty and no zip from an
                // earlier run remains.
                if (File.Exists(zipFile))
                    File.Delete(zipFile);
                if (File.Exists(dbFile))
                    File.Delete(dbFile);
                FileOper.WriteLog(string.Format("开始预处理前台数据【{0},{1}】", dbFile, zipFile));
                InitSqliteConnect(dbFile);
                #region 基础库
                // 创建和导入 t_sys_pos_status
                _dal.Creat_t_sys_pos_status(_sqlite);
                // These two tables are created before the first GetPointSql statement runs against
                // the file.
                _dal.CreateSqlForBreakpoint(_sqlite);
                _dal.CreateSqlForDataLog(_sqlite);
                tbname = "t_sys_pos_status";
                // Each group below follows the same pattern: create the tables, read the maximum
                // flow ID for one table of the group, run GetPointSql for each POS with that ID,
                // then download the rows. The ID is always read before the download.
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, null));
                }
                _dal.Down_t_sys_pos_status(_sqlite, branch_no);

                _dal.Create_t_sys_operator(_sqlite);
                _dal.Create_t_rm_saleman(_sqlite);
                _dal.Create_t_sys_oper_data_grant(_sqlite);
                tbname = "t_sys_operator";
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, null));
                }
                _dal.Down_t_sys_operator(_sqlite, branch_no);
                _dal.Down_t_rm_saleman(_sqlite, branch_no);
                _dal.Down_t_sys_oper_data_grant(_sqlite, branch_no);

                // 创建和导入 t_sys_system, t_sys_branch_option
                _dal.Create_t_sys_system(_sqlite);
                _dal.Create_t_sys_branch_option(_sqlite);
                tbname = "t_sys_system";
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, null));
                }
                _dal.Down_t_sys_system(_sqlite, branch_no);
                _dal.Down_t_sys_branch_option(_sqlite, branch_no);

                // 创建和导入 t_bd_branch_info
                _dal.Create_t_bd_branch_info(_sqlite);
                tbname = "t_bd_branch_info";
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, null));
                }
                _dal.Down_t_bd_branch_info(_sqlite, branch_no);

                // 创建和导入 t_bd_item_cls 和 t_bd_item_brand

                _dal.Create_t_bd_item_cls(_sqlite);
                _dal.Create_t_bd_item_brand(_sqlite);
                tbname = "t_bd_item_cls";
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, null));
                }
                _dal.Down_t_bd_item_cls(_sqlite, branch_no);
                _dal.Down_t_bd_item_brand(_sqlite, branch_no);

                // t_bd_item_update_flow is created after the t_bd_item_info statements run and is
                // downloaded right after t_bd_item_info.
                _dal.Create_t_bd_item_info(_sqlite);
                tbname = "t_bd_item_info";
                FileOper.WriteLog(string.Format("开始预处理前台数据【{0}】", tbname));
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, null));
                }
                //增加t_bd_item_update_flow添加
                _dal.Create_t_bd_item_update_flow(_sqlite);
                _dal.Down_t_bd_item_info(_sqlite, branch_no);
                _dal.Down_t_bd_item_update_flow(_sqlite, branch_no);
                FileOper.WriteLog(string.Format("预处理前台数据【{0}】完成", tbname));
                // 创建和导入 t_pc_branch_price
                _dal.Create_t_pc_branch_price(_sqlite);
                tbname = "t_pc_branch_price";
                FileOper.WriteLog(string.Format("开始预处理前台数据【{0}】", tbname));
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                // Only this group passes a last-modify time to GetPointSql; every other group
                // passes null.
                string lastModifyTime = _dal.GetLastModifyTime(branch_no);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, lastModifyTime));
                }
                _dal.Down_t_pc_branch_price(_sqlite, branch_no);
                FileOper.WriteLog(string.Format("预处理前台数据【{0}】完成", tbname));
                // 创建和导入 t_item_barcode
                _dal.Create_t_bd_item_barcode(_sqlite);
                tbname = "t_bd_item_barcode";
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, null));
                }
                // This download, and several later ones, take no branch_no.
                _dal.Down_t_bd_item_barcode(_sqlite);

                // 创建和导入 t_item_combsplit
                _dal.Create_t_bd_item_combsplit(_sqlite);
                tbname = "t_bd_item_combsplit";
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, null));
                }
                _dal.Down_t_bd_item_combsplit(_sqlite);
                #endregion
                #region 营销促销
                // 创建和导入 t_rm_plan_rule, t_rm_plan_master, t_rm_plan_detail
                _dal.Create_t_rm_plan_rule(_sqlite);
                _dal.Create_t_rm_plan_master(_sqlite);
                _dal.Create_t_rm_plan_detail(_sqlite);
                tbname = "t_rm_plan_master";
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, null));
                }
                _dal.Down_t_rm_plan_master(_sqlite, branch_no);
                _dal.Down_t_rm_plan_detail(_sqlite, branch_no);
                _dal.Down_t_rm_plan_rule(_sqlite);
                #endregion
                #region 系统设置
                // 创建和导入 t_bd_payment_info
                _dal.Create_t_bd_payment_info(_sqlite);
                tbname = "t_bd_payment_info";
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, null));
                }
                _dal.Down_t_bd_payment_info(_sqlite);

                // 创建和导入 t_bd_base_code
                _dal.Create_t_bd_base_code(_sqlite);
                tbname = "t_bd_base_code";
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, null));
                }
                _dal.Down_t_bd_base_code(_sqlite);
                #endregion
                #region 会员管理
                // 创建和导入 t_rm_vip_type, t_rm_vip_info, t_rm_vip_discount
                _dal.Create_t_rm_vip_type(_sqlite);
                _dal.Create_t_rm_vip_discount(_sqlite);
                _dal.Create_t_rm_vip_info(_sqlite);
                tbname = "t_rm_vip_type";
                maxFlowId = _dal.GetMaxFlowID(tbname, minFlowId);
                foreach (DataRow drpos in dt_pos.Rows)
                {
                    _sqlite.ExecuteSql(_dal.GetPointSql(branch_no, drpos["pos_id"].ToString().Trim(), tbname, maxFlowId, null));
                }
                _dal.Down_t_rm_vip_type(_sqlite);
                _dal.Down_t_rm_vip_discount(_sqlite);
                _dal.Down_t_rm_vip_info(_sqlite, branch_no);
                #endregion
                #region 初始化表
                // These tables are created but no rows are downloaded into them.
                _dal.Create_t_sys_plukey_item(_sqlite);
                _dal.Create_t_rm_balance(_sqlite);
                _dal.Create_t_rm_function(_sqlite);
                _dal.Create_t_sys_error_info(_sqlite);
                _dal.Create_t_sys_mailmsg_info(_sqlite);
                _dal.Create_t_sys_plukey(_sqlite);
                _dal.Create_t_sys_pos_display(_sqlite);
                _dal.Create_t_sys_pos_printer(_sqlite);
                #endregion
                // 压缩数据库文件

                _sqlite.CloseLite();
                _sqlite = new SqlLiteHelper();
                // A false result is turned into an exception so the catch counts the branch as
                // failed. In that case the .db file stays on disk until the next run for this
                // branch deletes it.
                if (!ZipClass.ZipFile(dbFile, zipFile, _zipPassword)) {
                    throw new Exception("创建压缩文件失败!");
                }
                File.Delete(dbFile);

                FileOper.WriteLog(string.Format("预处理前台数据完成【{0},{1}】", dbFile, zipFile));
                // Success clears any retry count, which ends retries for this branch.
                DictErr.Remove(branch_no);
            }
            catch (Exception ex)
            {
                // The return value is ignored; only the count change drives the retry phase.
                DictErr.OnValidate(branch_no);
                FileOper.WriteLog(string.Format("预处理前台数据错误【\r{0}\r\n{1}\r】", ex.Message, ex.StackTrace));
                LogDal.SaveLog(string.Format("预处理【{0}】前台数据异常: 异常原因【{1}，{2}】", branch_no, ex.Message, ex.StackTrace), LogType.Monitor, string.Format("预处理前台全部数据【{0}】", branch_no), "A", "", "");
            }
            finally
            {
                // Runs on every path, so a failure midway still closes the file and leaves a new
                // helper for the next branch.
                _sqlite.CloseLite();
                _sqlite = new SqlLiteHelper();
            }
        }

    }
}
