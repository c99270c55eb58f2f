using System;
using System.Data;
using System.Reflection;
using BLL.ProductBLL;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// The eWeight5 jobs that failed with data in the store database: each runs as ProductEweight5 holds it (SMS
    /// send) and the SMS and the rows it records are read back.
    /// </summary>
    [Collection("store")]
    public class Eweight5JobTests
    {
        private readonly StoreDb db;

        public Eweight5JobTests(StoreDb db)
        {
            this.db = db;
        }

        [Fact]
        public void MonitorNight_UploadsYesterdaysApiCallsAndClearsWeekOldOnes()
        {
            db.Exec("insert into t_sys_trace_apilog (pos_flag, method_name, invoke_spend, create_date) values ('1', 'W5Sale', 5, convert(varchar(10), dateadd(day, -1, getdate()), 120))");
            db.Exec("insert into t_sys_trace_apilog (pos_flag, method_name, invoke_spend, create_date) values ('1', 'W5Old', 5, convert(varchar(10), dateadd(day, -10, getdate()), 120))");
            Model.GlobalVar.MonitorUrl = db.Sms.Root;
            ProductEweight5 shop = db.StartForRecentRows(p => new ProductEweight5(p), "eWeight5", "0");
            // The jobs UploadMonitorMessage starts at 01:00 and 03:00.
            foreach (string job in new[] { "UploadTheMessage", "DeleteTheOldMessage" })
                typeof(ProductEweight5).GetMethod(job, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(shop, null);

            Assert.Contains("\"method_name\":\"W5Sale\"", db.Sms.Posted.FindLast(x => x.Key == "/api/report").Value);
            Assert.Equal(0, db.Query("select method_name from t_sys_trace_apilog where method_name='W5Old'").Rows.Count);
        }
    }
}
