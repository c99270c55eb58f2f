/*
 * Lists, checks and maintains the visit types in t_rm_vip_visit_cls, keyed by visit_typeno. Insert
 * refuses an existing number. Delete removes a type without looking at subjects, so
 * ExistsVisitType is there to show the subjects that still use it.
 */
using System.Data;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 回访类型 (t_rm_vip_visit_cls).
    /// </summary>
    public class RMVipVisitClsBll
    {
        public PagingBase SelectVisitType(string text, PagingBase pb)
        {
            // A null text becomes "%%", listing every type; the same value is matched against
            // number and name.
            return RmSql.Page(pb, "select visit_typeno, visit_type from t_rm_vip_visit_cls where visit_typeno like @p0 or visit_type like @p0", "visit_typeno", "%" + (text ?? "") + "%");
        }

        public bool Exists(string typeNo)
        {
            return RmSql.Any("select 1 from t_rm_vip_visit_cls where visit_typeno = @p0", typeNo);
        }

        /// <summary>The visit subjects of this type (a type in use can't be deleted).</summary>
        public DataTable ExistsVisitType(string typeNo)
        {
            return RmSql.Query("select visit_subjectno, visit_subject from t_rm_vip_visit_master where visit_typeno = @p0", typeNo);
        }

        public string GetObjectTypeNameByTypeNo(string typeNo)
        {
            return RmSql.Str(RmSql.Scalar("select visit_type from t_rm_vip_visit_cls where visit_typeno = @p0", typeNo));
        }

        public int Insert(t_rm_vip_visit_cls m)
        {
            // Returns 0 without writing when the number already exists.
            return Exists(m.visit_typeno) ? 0 : RmSql.Exec("insert into t_rm_vip_visit_cls (visit_typeno, visit_type) values (@p0, @p1)", m.visit_typeno, m.visit_type);
        }

        public int Update(t_rm_vip_visit_cls m)
        {
            return RmSql.Exec("update t_rm_vip_visit_cls set visit_type = @p1 where visit_typeno = @p0", m.visit_typeno, m.visit_type);
        }

        public int Delete(string typeNo)
        {
            return RmSql.Exec("delete from t_rm_vip_visit_cls where visit_typeno = @p0", typeNo);
        }
    }
}
