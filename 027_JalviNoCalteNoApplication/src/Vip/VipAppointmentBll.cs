/*
 * Keeps member bookings in t_rm_vip_appointment with plain SQL and parameters. Every read goes
 * through the Select join, and ToDto turns each row into a VipAppointmentDto; writes go through
 * Execute, each on its own short-lived repository. Adding or editing first passes Check. Status
 * changes go through Move, a single conditional update that only touches a booking still in an
 * allowed status, so one that moved on meanwhile is refused rather than overwritten. New bookings
 * get status 1, confirming sets 2, cancelling 3, arriving 4.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using JalviNo.CalteNo.Application.Bas;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员预约 (POS, t_rm_vip_appointment): a booking goes 待确认 → 已确认 → 已到店, or is cancelled while not yet
    /// arrived; the till also looks up the technicians and the count-card services (计次服务, t_rm_vip_storedinfo).
    /// </summary>
    public class VipAppointmentBll : BaseAppService
    {
        /// <summary>
        /// Left joins keep a booking whose card, service or technician row is gone, with those
        /// names null. The trailing where 1 = 1 lets every caller append conditions that start with
        /// and.
        /// </summary>
        private const string Select = "select a.*, v.vip_name, v.mobile, s.server_name, t.technician_name from t_rm_vip_appointment a left join t_rm_vip_info v on v.card_id = a.card_id "
            + "left join t_rm_vip_storedinfo s on s.server_no = a.server_no left join t_bd_technician_info t on t.technician_no = a.technician_no where 1 = 1";

        /// <summary>
        /// Gives null for a database null. Trimming removes trailing padding, such as that of
        /// fixed-width char columns.
        /// </summary>
        private static string Str(DataRow r, string c)
        {
            return r[c] == DBNull.Value ? null : r[c].ToString().Trim();
        }

        private static DateTime? Date(DataRow r, string c)
        {
            return r[c] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r[c]);
        }

        /// <summary>
        /// A missing appointment_date or oper_date becomes DateTime.MinValue because those DTO
        /// fields aren't nullable. Check, cancel and arrive dates stay null until that step has
        /// happened.
        /// </summary>
        private static VipAppointmentDto ToDto(DataRow r)
        {
            return new VipAppointmentDto
            {
                VGuid = Str(r, "v_guid"), BranchNo = Str(r, "branch_no"), CardId = Str(r, "card_id"), VipName = Str(r, "vip_name"), VipTel = Str(r, "mobile"),
                AppointmentDate = Date(r, "appointment_date") ?? DateTime.MinValue, BeginDate = Str(r, "begin_date"), EndDate = Str(r, "end_date"),
                OperDate = Date(r, "oper_date") ?? DateTime.MinValue, OperId = Str(r, "oper_id"), CheckDate = Date(r, "check_date"), CheckOperId = Str(r, "check_oper_id"),
                CancelDate = Date(r, "cancel_date"), CancelOperId = Str(r, "cancel_oper_id"), ArriveDate = Date(r, "arrive_date"), ArriveOperId = Str(r, "arrive_oper_id"),
                Memo = Str(r, "memo"), ApponintmentStatus = (ApponintmentStatusEnum)Convert.ToInt32(r["appointment_status"]),
                ServerNo = Str(r, "server_no"), ServerName = Str(r, "server_name"), TechnicianNo = Str(r, "technician_no"), TechnicianName = Str(r, "technician_name")
            };
        }

        /// <summary>
        /// Returns the affected-row count, which Move and DeleteAppointments use to tell success
        /// from refusal; the repository is disposed after each statement.
        /// </summary>
        private int Execute(string sql, params SqlParameter[] ps)
        {
            using (var repository = CreateRepository())
            {
                return repository.Database.ExecuteSqlCommand(sql, ps.Cast<object>().ToArray());
            }
        }

        /// <summary>
        /// null becomes DBNull.Value because ADO.NET treats a parameter with a null Value as not
        /// supplied.
        /// </summary>
        private static SqlParameter P(string name, object value)
        {
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        /// <summary>预约列表: on the day (when given), of the card, service and technician (when given), in the status (All: any).</summary>
        public List<VipAppointmentDto> GetAppointmentList(DateTime? appointmentDate, string cardId, string projectId, ApponintmentStatusEnum status, string technicianNo)
        {
            var ps = new List<SqlParameter>();
            string where = "";
            // The day filter is half-open, from midnight to the next midnight, so a booking stored
            // with any time of that day matches.
            if (appointmentDate.HasValue)
            {
                where += " and a.appointment_date >= @day and a.appointment_date < @next";
                ps.Add(P("@day", appointmentDate.Value.Date));
                ps.Add(P("@next", appointmentDate.Value.Date.AddDays(1)));
            }
            // Only non-empty values add a condition. Each name comes from the count before its
            // add, so names never clash: with a day given, ps already holds @day and @next, so
            // cardId becomes @p2 and projectId @p3.
            foreach (var f in new[] { new { c = "a.card_id", v = cardId }, new { c = "a.server_no", v = projectId }, new { c = "a.technician_no", v = technicianNo } }.Where(f => !string.IsNullOrEmpty(f.v)))
            {
                where += " and " + f.c + " = @p" + ps.Count;
                ps.Add(P("@p" + ps.Count, f.v));
            }
            if (status != ApponintmentStatusEnum.All)
            {
                where += " and a.appointment_status = @status";
                ps.Add(P("@status", (int)status));
            }
            return SqlTable(Select + where + " order by a.appointment_date, a.begin_date", ps).Rows.Cast<DataRow>().Select(ToDto).ToList();
        }

        public VipAppointmentDto GetAppointment(string vGuid)
        {
            // A null guid is sent as an empty string; the result is null when no row matches.
            return SqlTable(Select + " and a.v_guid = @v_guid", new[] { P("@v_guid", vGuid ?? "") }).Rows.Cast<DataRow>().Select(ToDto).FirstOrDefault();
        }

        /// <summary>the reason the booking can't be made or moved (unknown card, past day, technician taken), or null</summary>
        private string Check(VipAppointmentDto dto)
        {
            // A null dto and a card missing from t_rm_vip_info give the same refusal, so the later
            // checks can use dto freely.
            if (dto == null || SqlTable("select card_id from t_rm_vip_info where card_id = @card_id", new[] { P("@card_id", dto.CardId ?? "") }).Rows.Count == 0)
            {
                return "会员卡不存在";
            }
            // Only the date part counts, so a booking for today is allowed even if its begin time
            // has passed.
            if (dto.AppointmentDate.Date < DateTime.Today)
            {
                return "预约日期不能早于今天";
            }
            // A technician counts as taken only when another booking of theirs on that day has
            // exactly the same begin_date and status 1 or 2. Cancelled or arrived bookings don't
            // block. v_guid <> @v_guid keeps an edit from clashing with itself; on add the guid is
            // still unset and goes as an empty string.
            if (!string.IsNullOrEmpty(dto.TechnicianNo) && SqlTable("select v_guid from t_rm_vip_appointment where technician_no = @t and appointment_date >= @day and appointment_date < @next and begin_date = @begin and appointment_status in (1, 2) and v_guid <> @v_guid",
                new[] { P("@t", dto.TechnicianNo), P("@day", dto.AppointmentDate.Date), P("@next", dto.AppointmentDate.Date.AddDays(1)), P("@begin", dto.BeginDate ?? ""), P("@v_guid", dto.VGuid ?? "") }).Rows.Count > 0)
            {
                return "该美容师此时段已有预约";
            }
            return null;
        }

        /// <summary>添加预约: a new booking, 待确认; null (and the reason) when refused.</summary>
        public VipAppointmentDto AddAppointment(VipAppointmentDto dto, out string message)
        {
            message = Check(dto);
            if (message != null)
            {
                return null;
            }
            dto.VGuid = Guid.NewGuid().ToString("N");
            // Every new booking starts in status 1. ServerNo fills both service_id and server_no,
            // the date is stored without its time, and oper_date is the server's current time.
            Execute("insert into t_rm_vip_appointment (v_guid, branch_no, card_id, service_id, appointment_date, begin_date, end_date, oper_date, oper_id, memo, appointment_status, server_no, technician_no) "
                + "values (@v_guid, @branch_no, @card_id, @service_id, @appointment_date, @begin_date, @end_date, @oper_date, @oper_id, @memo, 1, @server_no, @technician_no)",
                P("@v_guid", dto.VGuid), P("@branch_no", dto.BranchNo), P("@card_id", dto.CardId), P("@service_id", dto.ServerNo), P("@appointment_date", dto.AppointmentDate.Date), P("@begin_date", dto.BeginDate),
                P("@end_date", dto.EndDate), P("@oper_date", DateTime.Now), P("@oper_id", dto.OperId), P("@memo", dto.Memo), P("@server_no", dto.ServerNo), P("@technician_no", dto.TechnicianNo));
            message = "预约成功";
            // Read back through Select so the result carries the joined member, service and
            // technician names.
            return GetAppointment(dto.VGuid);
        }

        /// <summary>删除预约: none of them may have arrived yet.</summary>
        public bool DeleteAppointments(List<string> guids, out string message)
        {
            // Each guid gets its own parameter @g0, @g1 and so on, so no value enters the SQL
            // text. Null or empty input stops here with false.
            var ps = (guids ?? new List<string>()).Select((g, i) => P("@g" + i, g)).ToArray();
            if (ps.Length == 0)
            {
                message = "没有要删除的预约";
                return false;
            }
            string list = string.Join(", ", ps.Select(p => p.ParameterName));
            // If any listed booking has status 4 or 5, nothing at all is deleted.
            if (SqlTable("select v_guid from t_rm_vip_appointment where appointment_status in (4, 5) and v_guid in (" + list + ")", ps).Rows.Count > 0)
            {
                message = "已到店的预约不能删除";
                return false;
            }
            // New parameter objects are built from the same names and values, since ADO.NET
            // refuses a SqlParameter that already belongs to another command's collection.
            int n = Execute("delete from t_rm_vip_appointment where v_guid in (" + list + ")", ps.Select(p => P(p.ParameterName, p.Value)).ToArray());
            message = "删除 " + n + " 条预约";
            // Three guids of which only one exists give n = 1 and true.
            return n > 0;
        }

        /// <summary>one booking in one of the states moves on (set: the columns changed, with @v_guid and @now given)</summary>
        private bool Move(VipAppointmentDto dto, string fromStates, string set, string refused, out string message, params SqlParameter[] more)
        {
            // A null dto or guid is sent as an empty string, which matches no booking, so the
            // update changes nothing.
            var ps = new List<SqlParameter> { P("@v_guid", dto == null ? "" : dto.VGuid ?? ""), P("@now", DateTime.Now) };
            ps.AddRange(more);
            // The status test is part of the update itself, so checking and changing happen in one
            // statement. fromStates and set are pasted into the SQL, so callers pass fixed text
            // and put every value in more.
            bool ok = Execute("update t_rm_vip_appointment set " + set + " where v_guid = @v_guid and appointment_status in (" + fromStates + ")", ps.ToArray()) > 0;
            // Only when nothing changed is the booking read again, to tell a missing booking from
            // one in the wrong status.
            message = ok ? "操作成功" : (GetAppointment(dto == null ? "" : dto.VGuid) == null ? "预约不存在" : refused);
            return ok;
        }

        /// <summary>修改预约: day, time, service, technician and memo of a booking not yet arrived or cancelled.</summary>
        public bool UpdateAppointment(VipAppointmentDto dto, out string message)
        {
            message = Check(dto);
            if (message != null)
            {
                return false;
            }
            // Only bookings in status 1 or 2 change, and the status itself stays as it was.
            // service_id is kept equal to server_no, as on insert.
            return Move(dto, "1, 2", "appointment_date = @day, begin_date = @begin, end_date = @end, server_no = @server_no, service_id = @server_no, technician_no = @t, memo = @memo", "预约已到店或已取消", out message,
                P("@day", dto.AppointmentDate.Date), P("@begin", dto.BeginDate), P("@end", dto.EndDate), P("@server_no", dto.ServerNo), P("@t", dto.TechnicianNo), P("@memo", dto.Memo));
        }

        public bool ConfirmAppointment(VipAppointmentDto dto, out string message)
        {
            // Only status 1 moves to 2; the operator is CheckOperId, or OperId when that is null.
            return Move(dto, "1", "appointment_status = 2, check_date = @now, check_oper_id = @oper", "预约不是待确认状态", out message, P("@oper", dto == null ? null : dto.CheckOperId ?? dto.OperId));
        }

        public bool CancelAppointment(VipAppointmentDto dto, out string message)
        {
            // Status 1 or 2 becomes 3, so a booking can be cancelled whether or not it was
            // confirmed. The operator is CancelOperId, falling back to OperId.
            return Move(dto, "1, 2", "appointment_status = 3, cancel_date = @now, cancel_oper_id = @oper", "预约已到店或已取消", out message, P("@oper", dto == null ? null : dto.CancelOperId ?? dto.OperId));
        }

        /// <summary>到店: a booking (confirmed or not) is marked arrived.</summary>
        public bool ActiveAppointment(VipAppointmentDto dto, out string message)
        {
            // Status 1 or 2 becomes 4 with the arrival time. The operator is ArriveOperId, falling
            // back to OperId.
            return Move(dto, "1, 2", "appointment_status = 4, arrive_date = @now, arrive_oper_id = @oper", "预约已到店或已取消", out message, P("@oper", dto == null ? null : dto.ArriveOperId ?? dto.OperId));
        }

        /// <summary>美容师 whose number and name contain the texts, of the store (when given).</summary>
        public List<TechnicianInfoDTO> GetTechnicianInfos(string technicianNo, string technicianName, string branchNo)
        {
            // Null or empty texts give %% and match every technician whose number and name aren't
            // null; an empty branch means all stores. The grade column fills both grade_no and
            // grade_name.
            return SqlRows<TechnicianInfoDTO>("select t.technician_no, t.technician_name, t.grade as grade_no, t.grade as grade_name, t.branch_no, b.branch_name, t.deduct_amt, t.memo from t_bd_technician_info t left join t_bd_branch_info b on b.branch_no = t.branch_no "
                + "where t.technician_no like @no and t.technician_name like @name and (@branch_no = '' or t.branch_no = @branch_no) order by t.technician_no",
                new[] { P("@no", "%" + technicianNo + "%"), P("@name", "%" + technicianName + "%"), P("@branch_no", branchNo ?? "") });
        }

        /// <summary>计次服务方案 in use whose number and name contain the texts, usable at the store.</summary>
        public DataTable GetJcPlanList(string serverNo, string serverName, string branchNo)
        {
            // Plans with stop_flag '1' are left out. With a store given, a plan with
            // limit_usebranch '1' shows only if t_rm_vip_storedinfo_branch lists that store.
            // coalesce lets plans without a name match an empty name text.
            DataTable dt = SqlTable("select s.* from t_rm_vip_storedinfo s where s.server_no like @no and coalesce(s.server_name, '') like @name and (s.stop_flag is null or s.stop_flag <> '1') "
                + "and (@branch_no = '' or s.limit_usebranch is null or s.limit_usebranch <> '1' or exists (select 1 from t_rm_vip_storedinfo_branch b where b.server_no = s.server_no and b.branch_no = @branch_no)) order by s.server_no",
                new[] { P("@no", "%" + serverNo + "%"), P("@name", "%" + serverName + "%"), P("@branch_no", branchNo ?? "") });
            // A DataTable needs a name to be serialized, for example as XML.
            dt.TableName = "GetJcPlanList";
            return dt;
        }
    }
}
