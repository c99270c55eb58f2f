/*
 * Reads and writes salesmen in t_rm_saleman, one RmSql statement per method, with the arguments
 * bound in order to @p0, @p1 and on. InsertPart calls Exists first, so an existing sale_id returns
 * 0 without an insert.
 */
using System.Data;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 营业员 (t_rm_saleman).
    /// </summary>
    public class RMSalemanBll
    {
        public DataTable SelectById(string saleId)
        {
            // The left join keeps a salesman whose branch_no has no branch row; branch_name is
            // then null.
            return RmSql.Query("select s.*, b.branch_name from t_rm_saleman s left join t_bd_branch_info b on b.branch_no = s.branch_no where s.sale_id = @p0", saleId);
        }

        public bool Exists(string saleId)
        {
            return RmSql.Any("select 1 from t_rm_saleman where sale_id = @p0", saleId);
        }

        /// <summary>The salesman belongs to the branch.</summary>
        public bool Exists(string branchNo, string saleId)
        {
            // The values are passed sale id first, so saleId fills @p0 and branchNo @p1, the
            // reverse of the method's parameter order.
            return RmSql.Any("select 1 from t_rm_saleman where sale_id = @p0 and branch_no = @p1", saleId, branchNo);
        }

        /// <summary>Adds the salesman; an existing number is refused (0).</summary>
        public int InsertPart(t_rm_saleman m)
        {
            return Exists(m.sale_id) ? 0
                : RmSql.Exec("insert into t_rm_saleman (sale_id, sale_name, branch_no, sale_status, return_rate, memo) values (@p0, @p1, @p2, @p3, @p4, @p5)", m.sale_id, m.sale_name, m.branch_no, m.sale_status, m.return_rate, m.memo);
        }

        public int Update(t_rm_saleman m)
        {
            // sale_id is only matched, not changed; every other column is overwritten from m.
            return RmSql.Exec("update t_rm_saleman set sale_name = @p1, branch_no = @p2, sale_status = @p3, return_rate = @p4, memo = @p5 where sale_id = @p0", m.sale_id, m.sale_name, m.branch_no, m.sale_status, m.return_rate, m.memo);
        }

        /// <summary>Update of a salesman edited on the newer page: the same columns.</summary>
        public int NewUpdate(t_rm_saleman m)
        {
            // Delegates to Update, so both write the same five columns keyed by sale_id.
            return Update(m);
        }
    }
}
