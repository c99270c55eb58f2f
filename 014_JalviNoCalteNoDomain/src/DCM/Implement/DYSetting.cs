/*
 * Reads the order system's switches from the system settings service and turns each stored string
 * into a bool or an int for callers. BranchCreditAmt is the exception: it queries the branch table
 * directly through the repository. The constructor builds both collaborators, so each instance
 * gets its own repository and settings service. Most flags are true only when the stored text is
 * exactly "1". The only_show_areabranch value packs several flags into one slash-separated string,
 * and three methods each read a different position of it.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    using Common = JalviNo.CalteNo.Common;
    /// <summary>
    /// 大仓订货单系统设置
    /// </summary>
    public class DYSetting : IDYSetting
    {
        #region fields
        /// <summary>
        /// Used only by BranchCreditAmt for raw SQL; every other read goes through _sysSettingSrv.
        /// </summary>
        EvmetorRepository _rep;
        Admin.Contract.ISysSettingService _sysSettingSrv;
        #endregion

        #region ctor

        /// <summary>
        /// Builds its dependencies directly rather than receiving them, so there is no way to
        /// substitute them from outside.
        /// </summary>
        public DYSetting()
        {
            _rep = new EvmetorRepository();
            _sysSettingSrv = new Admin.Implement.SysSettingService();
        }
        #endregion

        #region IDYSetting 成员
        /// <summary>
        /// 根据变量编号查询变量值
        /// </summary>
        /// <param name="varId">变量编号</param>
        /// <param name="defaultVal">找不到对应编码的变量采用默认值</param>
        /// <returns>变量值</returns>
        private string QueryByVarId(string varId, string defaultVal = null)
        {
            // Every setting read passes through here, so all reads share the same lookup and the
            // same third argument to the service.
            return _sysSettingSrv.GetSystemValByVarId(varId, defaultVal, true);
        }


        /// <summary>
        /// 读取库存设置
        /// 1显示
        /// </summary>
        /// <returns></returns>
        public bool CurStockDisplay()
        {
            string s = QueryByVarId("my_stock_display", "0");

            // True only when s equals "1". Null, "0", "2" and " 1" all give false.
            return !(s == null || s != "1");
        }


        /// <summary>
        /// 直送商品需要订货的门店进行开户确认
        /// </summary>
        /// <returns></returns>
        public bool NeedGoodOpenBranch()
        {
            string s = QueryByVarId("send_open_branch", "0");

            // Uses the same exact-"1" test as CurStockDisplay.
            return !(s == null || s != "1");
        }


        /// <summary>
        /// 读取库存设置
        /// 1显示
        /// </summary>
        /// <returns></returns>
        public bool TargetStockDisplay()
        {
            string s = QueryByVarId("other_stock_display", "0");

            return !(s == null || s != "1");
        }

        /// <summary>
        /// 修改调配单父级单价
        /// </summary>
        /// <returns></returns>
        public bool ChangeSheetPrice()
        {
            string s = QueryByVarId("change_dysheet_price", "0");
            return !(s == null || s != "1");
        }

        /// <summary>
        /// 查询时间范围
        /// 默认时间范围设定
        /// </summary>
        /// <returns></returns>
        public int QueryDayRange()
        {

            string s = QueryByVarId("Query_Day", "30");
            // A null value gives 30. Other text goes to TryInt with 30 as the fallback, so "45" is
            // meant to become 45. Unlike DYValidDay, an empty string still reaches TryInt here.
            if (s == null)
            {
                return 30;
            }
            return Common.SIConverter.TryInt(s, 30);

        }

        /// <summary>
        /// 设置仓库只接受特定门店配送的订货
        /// </summary>
        /// <returns></returns>
        public bool OnlyShowAreaBranch()
        {
            string s = QueryByVarId("only_show_areabranch");
            // The first segment acts as a master switch. StartsWith also accepts "10/1", because
            // only the first character is checked.
            if (string.IsNullOrWhiteSpace(s) || !s.StartsWith("1"))
                return false;
            // RemoveEmptyEntries shifts positions. "1//1" splits into ["1","1"], so arr[1] is "1"
            // even though the second slot was empty.
            var arr = s.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length >= 2)
            {
                // For "1/1/0/0/1/1", arr[1] is "1", so this returns true.
                if (arr[1].Equals("1"))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 异常单引用调配单是否要控制指定仓库配送
        /// </summary>
        /// <returns></returns>
        public bool OnlyShowAreaBranchException()
        {
            string s = QueryByVarId("only_show_areabranch");
            if (string.IsNullOrWhiteSpace(s) || !s.StartsWith("1"))
                return false;
            var arr = s.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // Needs at least five segments. "1/1" returns false, and "1/0/0/0/1" returns true from
            // arr[4].
            if (arr.Length >= 5)
            {
                if (arr[4].Equals("1"))
                    return true;
            }

            return false;
        }
        /// <summary>
        /// 异常单引用调配单是否要控制指定仓库折扣率
        /// </summary>
        /// <returns></returns>
        public bool OnlyShowAreaBranchExceptionZB()
        {
            string s = QueryByVarId("only_show_areabranch");
            if (string.IsNullOrWhiteSpace(s) || !s.StartsWith("1"))
                return false;
            var arr = s.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // Reads the sixth segment. "1/0/0/0/0/1" gives true here but false in
            // OnlyShowAreaBranchException.
            if (arr.Length >= 6)
            {
                if (arr[5].Equals("1"))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// 调配单界面显示待调数量
        /// </summary>
        /// <returns></returns>
        public bool DYqty()
        {
            string s = QueryByVarId("DYqty", "0");
            return !(s == null || s != "1");
        }

        /// <summary>
        /// 重点门店
        /// 门店订货总部停配与分支订货总部停配 2合1
        /// </summary>
        /// <returns>true:支持总部停配（和分部）；false:不支持总部和分部停配</returns>
        public bool AllowBranchDeliveryHeaderSBuying()
        {
            // The logic is inverted compared with the other flags. "0" or null means allowed
            // (true), and any other value, such as "1", gives false.
            string s = QueryByVarId("nallow_stopbuying", "0");
            //0.允许；1.不允许。
            return (s == null || s == "0");
        }


        /// <summary>
        /// 增和修改订货单保存时增加额度过滤
        /// </summary>
        /// <returns></returns>
        public decimal? BranchCreditAmt(string branch_no)
        {
           // isnull turns a NULL other2 into 0, so a matching row yields a non-empty value. The
           // method returns null only when no head-type ('2') branch matches.
           var sql = " SELECT TOP 1 isnull(other2,0) as branch_credit from t_bd_branch_info \r\nwhere 1=1 AND branch_no=@branch_no AND ubranch_type='2'"; 
            // A null branch_no is sent as DBNull instead of a null parameter value.
            var number= _rep.Database.SqlQuery<string>(sql, new SqlParameter("@branch_no", (object)branch_no ?? DBNull.Value)).FirstOrDefault();

            if (!string.IsNullOrWhiteSpace(number))
                return Common.SIConverter.TryDec(number);
            return null;
        }

        /// <summary>
        /// 大仓订货单只定货总部
        /// </summary>
        /// <returns></returns>
        public bool DYOnlyHead()
        {
            string s = QueryByVarId("dy_only_head", "0");
            return !(s == null || s != "1");
        }

        /// <summary>
        /// 调配单绑定订货单控制
        /// </summary>
        /// <returns></returns>
        public int DySheetBoundIn()
        {
            string s = QueryByVarId("dysheet_bound_in","0");
            int i = 0;
            // If TryParse fails, i is left at 0, so null or non-numeric text gives 0.
            Int32.TryParse(s, out i);
            return i;
        }


        /// <summary>
        /// 是不是介入总部批量调配(总部大仓只保留直送订货单-总部批量调配功能移到调货单里)——总部直送供应调配
        /// 4:支持；1：不支持，采用原调配单
        /// 5:连锁加盟
        /// 6:闪婚加盟
        /// </summary>
        /// <returns></returns>
        public int DcmBranchModel()
        {
            // No default is passed here. A null value returns 0, which is outside the documented
            // modes 1, 4, 5 and 6.
            string s = QueryByVarId("dcm_branch_mode");
            if (s != null)
            {
                return Common.SIConverter.TryInt(s);
            }
            return 0;
        }

        /// <summary>
        /// 调配单有效期（天）
        /// </summary>
        /// <returns></returns>
        public int DYValidDay()
        {
            string s = QueryByVarId("dy_sheet_validday");
            // Empty or whitespace text falls back to 30 as well as null. Otherwise the value is
            // converted with TryInt, using 30 as the fallback.
            if (!string.IsNullOrWhiteSpace(s))
            {
                return Common.SIConverter.TryInt(s, 30);
            }
            return 30;
        }


        /// <summary>
        /// 加盟异常单入保证金
        /// </summary>
        /// <returns></returns>
        public bool JoinHeadAllocation()
        {
            string s = QueryByVarId("join_head_alloc", "0");

            return !(s == null || s != "1");
        }
        #endregion

    }
}
