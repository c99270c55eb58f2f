/*
 * Adds and edits the questions of a visit subject in t_rm_vip_visit_detail, where a row is
 * identified by subject number and detail number together.
 */
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 回访主题明细 (t_rm_vip_visit_detail: the items of a visit subject).
    /// </summary>
    public class RMVipVisitDetailBll
    {
        public bool Exists(string detailNo, string subjectNo)
        {
            return RmSql.Any("select 1 from t_rm_vip_visit_detail where visit_detailno = @p0 and visit_subjectno = @p1", detailNo, subjectNo);
        }

        public int Insert(t_rm_vip_visit_detail m)
        {
            // Only the pair is checked, so the same detail number may exist under another subject.
            // An existing pair returns 0 with nothing written.
            return Exists(m.visit_detailno, m.visit_subjectno) ? 0
                : RmSql.Exec("insert into t_rm_vip_visit_detail (visit_subjectno, visit_detailno, visit_detail, visit_stdt) values (@p0, @p1, @p2, @p3)", m.visit_subjectno, m.visit_detailno, m.visit_detail, m.visit_stdt);
        }

        public int Update(t_rm_vip_visit_detail m)
        {
            return RmSql.Exec("update t_rm_vip_visit_detail set visit_detail = @p2, visit_stdt = @p3 where visit_subjectno = @p0 and visit_detailno = @p1", m.visit_subjectno, m.visit_detailno, m.visit_detail, m.visit_stdt);
        }
    }
}
