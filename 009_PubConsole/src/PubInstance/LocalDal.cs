/*
 * Offline data access against the till's local database, which only holds plans sent down for this
 * branch. It reuses the shared queries of PromoteDal with an empty branch filter. Plan lookups are
 * answered for one item at a time. It also adds helpers for coupon rows, member-type and item
 * names, and a data correction for FI gift rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PubConsole;

namespace PubInstance
{
    /// <summary>
    /// 脱机时的前台本地库访问（本地库只存本门店下传的方案）
    /// </summary>
    public class LocalDal : PromoteDal
    {
        public LocalDal(DBHelper db) : base(db) { }

        protected override string BranchFilter
        {
            // No branch condition is added here: the local store holds only this branch's plans,
            // and @branch_no is still bound by the shared queries.
            get { return string.Empty; }
        }

        /// <summary>
        /// 单个商品相关的方案；select_flag 为 1（第一个商品）时含全场(A)方案，之后不再重复取
        /// </summary>
        public DataTable GetPromoteMaster(string item_no, string item_clsno, string item_brand, string branchNo, string vipType, string pluFlag, int select_flag)
        {
            // Rules whose plu_flag is unset apply whatever pluFlag is passed. A null pluFlag is
            // treated as '0'.
            var dt = GetActivePlans(" and (r.plu_flag is null or r.plu_flag=@plu_flag)", branchNo, vipType,
                new Dictionary<string, object> { { "@plu_flag", pluFlag ?? "0" } });
            // A select_flag of 1 or less includes whole-store (A) plans. For example, a call with
            // select_flag 2 for a later item keeps only item, class and brand plans, so A plans
            // are not fetched twice.
            return KeepPlansFor(dt, new[] { item_no ?? "" }, new[] { item_clsno ?? "" }, new[] { item_brand ?? "" }, select_flag <= 1);
        }

        public DataTable GetPromoteFQ()
        {
            return GetPromoteFQRows(string.Empty);
        }

        /// <summary>
        /// 赠送条带转化数量为 0 的 FI 方案，按一份赠送
        /// </summary>
        public int UpdateMultiFlagForF()
        {
            // Only GQT rows of FI plans whose value is '0' or empty are changed, and each is set
            // to '1'. Returns the ExecuteSql result for the update.
            return Db.ExecuteSql("update t_rm_plan_detail set rule_val='1' where rule_para like 'GQT%' and (rule_val='0' or rule_val='')"
                + " and plan_no in (select plan_no from t_rm_plan_master where rule_no='FI')");
        }

        public bool IsColumnExist(string tablename, string types)
        {
            return Db.ColumnExists(tablename, types);
        }

        public string GetVipTypeName(string vipType)
        {
            return SISString.TryStr(Db.GetSingle("select type_name from t_rm_vip_type where type_id=@type_id", new Dictionary<string, object> { { "@type_id", vipType ?? "" } }));
        }

        public string GetItemName(string itemNo)
        {
            return SISString.TryStr(Db.GetSingle("select item_name from t_bd_item_info where item_no=@item_no", new Dictionary<string, object> { { "@item_no", itemNo ?? "" } }));
        }
    }
}
