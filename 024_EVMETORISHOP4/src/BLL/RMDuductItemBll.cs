using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 商品提成设置 (t_bd_deduct_item_set: a salesman's commission rate on a goods in a branch) and the goods kept out
    /// of commission (t_pc_branch_price_extend.IsNotCalcCommission "1").
    /// </summary>
    public class RMDuductItemBll
    {
        /// <summary>The branch's rates ("" every branch), by goods code or name.</summary>
        public PagingBase SelectAll(PagingBase pb, string keyWord, string branchNo, string tradeType, string loginBranch)
        {
            return RmSql.Page(pb, "select s.branch_no, b.branch_name, s.item_no, i.item_subno, i.item_name, i.unit_no, i.sale_price, s.dpfm_type, s.item_rate, s.memo from t_bd_deduct_item_set s left join t_bd_item_info i on i.item_no = s.item_no left join t_bd_branch_info b on b.branch_no = s.branch_no where (@p0 = '' or s.branch_no = @p0) and (s.item_no like @p1 or i.item_name like @p1 or i.item_subno like @p1)",
                "branch_no, item_no", branchNo ?? "", "%" + (keyWord ?? "") + "%");
        }

        public t_bd_deduct_item_set GetItemSet(string branchNo, string itemNo)
        {
            return RmSql.Model<t_bd_deduct_item_set>(BdSql.First(RmSql.Query("select * from t_bd_deduct_item_set where branch_no = @p0 and item_no = @p1", branchNo, itemNo)));
        }

        /// <summary>Sets (adds or replaces) the goods' rate.</summary>
        public int AddSet(t_bd_deduct_item_set m)
        {
            string err = "";
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_bd_deduct_item_set where branch_no = @p0 and item_no = @p1", m.branch_no, m.item_no),
                RmSql.InsertOf("t_bd_deduct_item_set", m, "branch_no", "item_no", "dpfm_type", "item_rate", "memo")
            }, ref err) ? 1 : 0;
        }

        /// <summary>Sets the imported rates in one transaction; the count set (0 on failure).</summary>
        public int AddImport(List<t_bd_deduct_item_set> list)
        {
            var st = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (var m in list)
            {
                st.Add(RmSql.St("delete from t_bd_deduct_item_set where branch_no = @p0 and item_no = @p1", m.branch_no, m.item_no));
                st.Add(RmSql.InsertOf("t_bd_deduct_item_set", m, "branch_no", "item_no", "dpfm_type", "item_rate", "memo"));
            }
            string err = "";
            return RmSql.Tran(st, ref err) ? list.Count : 0;
        }

        public int DelSet(string branchNo, string itemNo)
        {
            return RmSql.Exec("delete from t_bd_deduct_item_set where branch_no = @p0 and item_no = @p1", branchNo, itemNo);
        }

        /// <summary>
        /// Gives the model's rate to every goods of the classes from <paramref name="fromCls"/> to <paramref name="toCls"/>
        /// in the branch; the goods set.
        /// </summary>
        /// <summary>The copied branch's (m.branch_no) item settings, of the class and brand given (empty: all), go to branchNo.</summary>
        public int ItemSetCopy(t_bd_deduct_item_set m, string branchNo, string clsNo, string brandNo)
        {
            DataTable items = RmSql.Query("select s.item_no, s.dpfm_type, s.item_rate, s.memo from t_bd_deduct_item_set s join t_bd_item_info i on i.item_no = s.item_no " +
                "where s.branch_no = @p0 and i.item_clsno like @p1 and (@p2 = '' or i.item_brand = @p2)", m.branch_no, (clsNo ?? "") + "%", brandNo ?? "");
            var list = items.Rows.Cast<DataRow>().Select(r => new t_bd_deduct_item_set { branch_no = branchNo, item_no = RmSql.Str(r[0]), dpfm_type = RmSql.Str(r[1]), item_rate = RmSql.Dec(r[2]), memo = RmSql.Str(r[3]) }).ToList();
            return AddImport(list);
        }

        #region 不计提成商品
        public PagingBase SelectExceptAll(PagingBase pb, string keyWord, string branchNo, string tradeType, string loginBranch)
        {
            return RmSql.Page(pb, "select e.branch_no, b.branch_name, e.item_no, i.item_subno, i.item_name, i.unit_no, e.memo from t_pc_branch_price_extend e left join t_bd_item_info i on i.item_no = e.item_no left join t_bd_branch_info b on b.branch_no = e.branch_no where e.IsNotCalcCommission = '1' and (@p0 = '' or e.branch_no = @p0) and (e.item_no like @p1 or i.item_name like @p1)",
                "branch_no, item_no", branchNo ?? "", "%" + (keyWord ?? "") + "%");
        }

        public t_pc_branch_price_extend GetExceptItemSet(string branchNo, string itemNo)
        {
            return RmSql.Model<t_pc_branch_price_extend>(BdSql.First(RmSql.Query("select * from t_pc_branch_price_extend where branch_no = @p0 and item_no = @p1 and IsNotCalcCommission = '1'", branchNo, itemNo)));
        }

        /// <summary>Keeps the goods out of commission in the branch (the row's other limits stay).</summary>
        public int AddExceptSet(t_pc_branch_price_extend m)
        {
            string err = "";
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("insert into t_pc_branch_price_extend (branch_no, item_no) select @p0, @p1 where not exists (select 1 from t_pc_branch_price_extend where branch_no = @p0 and item_no = @p1)", m.branch_no, m.item_no),
                RmSql.St("update t_pc_branch_price_extend set IsNotCalcCommission = '1', memo = @p2 where branch_no = @p0 and item_no = @p1", m.branch_no, m.item_no, m.memo)
            }, ref err) ? 1 : 0;
        }

        /// <summary>Keeps the branch's goods out of commission in another branch too (goods of the class and brand, "" any); the count set.</summary>
        public int ExceptSetCopy(string fromBranch, string toBranch, string clsNo, string brandNo)
        {
            DataTable items = RmSql.Query("select e.item_no, e.memo from t_pc_branch_price_extend e join t_bd_item_info i on i.item_no = e.item_no " +
                "where e.branch_no = @p0 and e.IsNotCalcCommission = '1' and i.item_clsno like @p1 and (@p2 = '' or i.item_brand = @p2)", fromBranch, (clsNo ?? "") + "%", brandNo ?? "");
            return items.Rows.Cast<DataRow>().Sum(r => AddExceptSet(new t_pc_branch_price_extend { branch_no = toBranch, item_no = RmSql.Str(r[0]), memo = RmSql.Str(r[1]) }));
        }

        public int DelExceptSet(string branchNo, string itemNo)
        {
            return RmSql.Exec("update t_pc_branch_price_extend set IsNotCalcCommission = '0' where branch_no = @p0 and item_no = @p1", branchNo, itemNo);
        }
        #endregion
    }
}
