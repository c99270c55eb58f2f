using System.Data;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 礼券类别 (t_rm_cert_cls, a tree by cert_parent; has_child 1 when a class has classes under it).
    /// </summary>
    public class RMGiftCertClsBll
    {
        private const string ClsSql = "select c.cert_clsno, c.cert_clsname, c.cert_parent, case when exists (select 1 from t_rm_cert_cls s where s.cert_parent = c.cert_clsno) then '1' else '0' end as has_child from t_rm_cert_cls c";

        public DataTable Select()
        {
            return RmSql.Query(ClsSql + " order by c.cert_clsno");
        }

        /// <summary>The classes under <paramref name="parentNo"/> ("" for the top level).</summary>
        public DataTable SelectByParentNo(string parentNo)
        {
            return RmSql.Query(ClsSql + " where isnull(c.cert_parent, '') = @p0 order by c.cert_clsno", parentNo ?? "");
        }
    }
}
