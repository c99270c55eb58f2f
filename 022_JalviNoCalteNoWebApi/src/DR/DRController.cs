using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.WebApi.DR
{
    /// <summary>
    /// 查询条件: id is the AES-encrypted JSON of the query ({"id":..., "id2":..., "date":"yyyy-MM-dd"}).
    /// </summary>
    public class SearchModel
    {
        public string id { get; set; }
    }

    /// <summary>
    /// 技师预约 (美业): a technician's bookable times, asked by the till (021 PosService.GetTeachnicianAppointments).
    /// </summary>
    public class DRController : BaseController
    {
        private static readonly string[] WeekColumns = { "we_sun", "we_mon", "we_tues", "we_wed", "we_thur", "we_fri", "we_sat" };

        /// <summary>
        /// 技师工作时间: the start times ("HH:mm", in order) the technician id can be booked at on date in store id2,
        /// by the shift of that weekday (t_bd_technician_classes): shift 1 takes the store's appointment periods
        /// (t_bd_appointment_time of its t_bd_appointment_set); any other shift is cut from its begin to its end
        /// time (t_bd_class_time) into the store's appointment interval (app_interval minutes, 30 when unset).
        /// No shift that day gives an empty list.
        /// </summary>
        [HttpPost]
        public QueryOneResponseDTO<List<string>> QueryTechnicianWorkTimes([FromBody]SearchModel search)
        {
            var response = new QueryOneResponseDTO<List<string>> { data = new List<string>() };
            var starts = new List<TimeSpan>();
            try
            {
                JObject query = JObject.Parse(AESHelper.Decrypt(search.id));
                string technicianNo = (string)query["id"];
                string branchNo = (string)query["id2"];
                DateTime date = DateTime.Parse((string)query["date"]);
                using (var repository = new EvmetorRepository())
                {
                    DataTable shift = repository.Database.SqlQueryForDatatable("select " + WeekColumns[(int)date.DayOfWeek] + " from t_bd_technician_classes where technician_no = @technician_no",
                        CommandType.Text, new[] { new SqlParameter("@technician_no", technicianNo ?? "") });
                    decimal classId = shift.Rows.Count == 0 || shift.Rows[0][0] == DBNull.Value ? 0 : Convert.ToDecimal(shift.Rows[0][0]);
                    if (classId != 0)
                    {
                        DataTable set = repository.Database.SqlQueryForDatatable("select flow_id, app_interval from t_bd_appointment_set where branch_no = @branch_no",
                            CommandType.Text, new[] { new SqlParameter("@branch_no", branchNo ?? "") });
                        if (classId == 1)
                        {
                            DataTable periods = repository.Database.SqlQueryForDatatable("select begin_time from t_bd_appointment_time where flow_id = @flow_id",
                                CommandType.Text, new[] { new SqlParameter("@flow_id", set.Rows.Count == 0 ? (object)0 : set.Rows[0]["flow_id"]) });
                            starts.AddRange(periods.Rows.Cast<DataRow>().Select(r => TimeSpan.Parse(Convert.ToString(r[0]).Trim())));
                        }
                        else
                        {
                            int minutes = set.Rows.Count == 0 || set.Rows[0]["app_interval"] == DBNull.Value ? 0 : Convert.ToInt32(set.Rows[0]["app_interval"]);
                            TimeSpan step = TimeSpan.FromMinutes(minutes > 0 ? minutes : 30);
                            DataTable times = repository.Database.SqlQueryForDatatable("select begin_time, end_time from t_bd_class_time where flow_id = @flow_id",
                                CommandType.Text, new[] { new SqlParameter("@flow_id", classId) });
                            foreach (DataRow row in times.Rows)
                            {
                                TimeSpan end = TimeSpan.Parse(Convert.ToString(row["end_time"]).Trim());
                                for (TimeSpan t = TimeSpan.Parse(Convert.ToString(row["begin_time"]).Trim()); t + step <= end; t += step)
                                {
                                    starts.Add(t);
                                }
                            }
                        }
                    }
                }
                response.data = starts.Distinct().OrderBy(t => t).Select(t => t.ToString(@"hh\:mm")).ToList();
                response.count = response.data.Count;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }
            return response;
        }
    }
}
