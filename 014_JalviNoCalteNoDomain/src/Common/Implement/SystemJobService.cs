/*
 * Records background jobs in t_sys_job and later records their outcome. AddSystemJob stores the
 * argument as JSON under its runtime type name with status "0", saves at once and returns the row.
 * When the job finishes, NotifySystemJob updates that row by flow_id through a raw UPDATE.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Entity.Sys;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
namespace JalviNo.CalteNo.Domain.Common.Implement
{
    public class SystemJobService : ISystemJobService
    {
        private EvmetorRepository db;
        public SystemJobService()
        {
            this.db = new EvmetorRepository();
        }

        public t_sys_job AddSystemJob<T>(T t, string msg)
        {
            // job_type comes from t.GetType(), so an object of a derived class is recorded under
            // its own class name, and a null t throws.
            t_sys_job job = new t_sys_job()
            {
                job_type = t.GetType().Name,
                create_date = System.DateTime.Now,
                job_status = "0",
                arg = JsonConvert.SerializeObject(t),
                msg = msg,
            };
            db.Add(job);
            db.SaveChanges();
            return job;
        }
        public t_sys_job AddSystemJob<T>(T t)
        {
            return AddSystemJob(t, "");
        }

        /// <summary>
        /// 任务执行完成后，通知任务表记录任务状态
        /// </summary>
        /// <param name="jobId">执行的任务编号</param>
        /// <param name="isSuccess">执行是否成功</param>
        /// <param name="msg">补充信息</param>
        public void NotifySystemJob(decimal jobId,bool isSuccess,string msg)
        {
            System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
            List<SqlParameter> parms = new List<SqlParameter>();

            parms.Add(new SqlParameter("@flow_id", jobId));
            // On failure the status stays "0" and fail_times grows by 1; on success the status
            // becomes "1" and fail_times is unchanged. complete_date uses the database server's
            // clock, and msg is appended with a trailing ';' rather than replaced.
            sbSql.Append("update t_sys_job set job_status=@job_status ,fail_times=fail_times+@fail_times, complete_date=getdate(),msg=isnull(msg,'')+@msg+';' where flow_id=@flow_id");
            parms.Add(new SqlParameter("@job_status", (isSuccess ? "1" : "0")));
            parms.Add(new SqlParameter("@fail_times",(isSuccess ? 0 : 1)));
            parms.Add(new SqlParameter("@msg", msg??""));
            
            db.Database.ExecuteSqlCommand(sbSql.ToString(), parms.ToArray());
        }

    }
}
