/*
 * Calls the till-facing controller and login service directly inside the site's run scope. The
 * tables they read are seeded with raw SQL through Exec. One test asks for a technician's bookable
 * times on three dates with different shifts. The other checks the till login status check and the
 * stored-value instalments paid out at login. Both tests belong to the site collection, so they
 * share its database.
 */
using System;
using System.Linq;
using Enterprise.Tests.Shared;
using JalviNo.CalteNo.Application.Adm;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.WebApi.DR;
using Xunit;

namespace JalviNo.CalteNo.WebApi.Tests
{
    /// <summary>
    /// What the till's SOAP service (021 PosService) asks of 022 and 027: a technician's bookable times, the login
    /// check and the stored-value instalments paid at login.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class PosLoginAndTechnicianTests
    {
        private readonly CalteNoSite _site;

        public PosLoginAndTechnicianTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>
        /// Each statement gets its own repository, which is disposed once the command has run.
        /// </summary>
        private static void Exec(string sql)
        {
            using (var rep = new EvmetorRepository())
            {
                rep.Database.ExecuteSqlCommand(sql);
            }
        }

        [Fact]
        public void TechnicianTimesFollowTheWeekdayShift()
        {
            _site.Run(() =>
            {
                Exec("insert into t_bd_base_classes (class_name, branch_no, class_del) values ('store periods', '0001', '0')");
                Exec("insert into t_bd_base_classes (class_name, branch_no, class_del) values ('morning', '0001', '0')");
                // The shift period runs from 09:00 to 10:40, and appointments are set 45 minutes
                // apart.
                Exec("insert into t_bd_class_time (flow_id, begin_time, end_time, class_days) values (2, '09:00', '10:40', 1)");
                Exec("insert into t_bd_appointment_set (app_qty, app_interval, branch_no) values (1, 45, '0001')");
                // Monday the morning shift, Tuesday the store's periods, Wednesday nothing
                Exec("insert into t_bd_technician_classes (technician_no, we_mon, we_tues) values ('T01', 2, 1)");
                Exec("insert into t_bd_appointment_time (flow_id, begin_time, end_time) values (1, '14:00', '15:00')");
                Exec("insert into t_bd_appointment_time (flow_id, begin_time, end_time) values (1, '13:00', '14:00')");

                // The request is an AES-encrypted JSON of technician, store and date, passed as
                // the SearchModel id.
                Func<string, QueryOneResponseDTO<System.Collections.Generic.List<string>>> ask = date => new DRController().QueryTechnicianWorkTimes(
                    new SearchModel { id = AESHelper.Encrypt("{\"id\":\"T01\",\"id2\":\"0001\",\"date\":\"" + date + "\"}") });
                // Slots step 45 minutes from 09:00. 09:45 fits, but 10:30 would end at 11:15, past
                // 10:40, so only two slots are expected.
                Assert.Equal(new[] { "09:00", "09:45" }, ask("2026-12-14").data);
                // The two periods were inserted with 14:00 first, so the expected 13:00, 14:00
                // shows they come back ordered by start time.
                Assert.Equal(new[] { "13:00", "14:00" }, ask("2026-12-15").data);
                // A day with no shift must still succeed, with an empty list.
                var none = ask("2026-12-16");
                Assert.True(none.success, none.message);
                Assert.Empty(none.data);
            });
        }

        [Fact]
        public void TillLoginIsRefusedWhileTheOperatorIsAtAnotherTillAndDueInstalmentsArePaidOnce()
        {
            _site.Run(() =>
            {
                Exec("insert into t_sys_pos_status (branch_no, pos_id, pos_mac, last_cashier, last_time) values ('0001', '01', 'AA-01', '1001', getdate())");
                var service = new LogInAppService();
                string err = "", online;
                // Operator 1001, already logged in at till 01 with this MAC, gets false and online
                // Y.
                Assert.False(service.CheckPOSLoginStatus("1001", "AA-01", "0001", ref err, out online, "0"));
                Assert.Equal("Y", online);
                // From another MAC the check returns true, and its message names till 01.
                Assert.True(service.CheckPOSLoginStatus("1001", "BB-02", "0001", ref err, out online, "0"));
                Assert.Contains("01", err);

                // residual_amt is stored encrypted, so 100 is encrypted on insert and decrypted
                // when read back.
                Exec("insert into t_rm_vip_info (card_id, card_no, card_type, card_status, branch_no, residual_amt) values ('RB01', 'RB01', '01', '0', '0001', '" + AmtDeEncrypt.Encrypt("100") + "')");
                // Of two unsent instalments of 25, only the one dated the day before is due.
                Exec("insert into t_rm_vip_rebate (voucher_no, card_id, branch_no, send_cnt, send_amt, send_date, send_flag) values ('CZ9', 'RB01', '0001', 2, 25, dateadd(day, -1, getdate()), '0')");
                Exec("insert into t_rm_vip_rebate (voucher_no, card_id, branch_no, send_cnt, send_amt, send_date, send_flag) values ('CZ9', 'RB01', '0001', 3, 25, dateadd(day, 30, getdate()), '0')");
                // The first call pays one instalment. The second finds nothing left, so nothing is
                // paid twice. The balance goes from 100 to 100 + 25 = 125.
                Assert.Equal(1, service.ValueCardAutoRebate("1001", "0001"));
                Assert.Equal(0, service.ValueCardAutoRebate("1001", "0001"));
                using (var rep = new EvmetorRepository())
                {
                    string stored = rep.Database.SqlQuery<string>("select residual_amt from t_rm_vip_info where card_id = 'RB01'").Single();
                    Assert.Equal(125m, AmtDeEncrypt.Decrypt(stored));
                }
            });
        }
    }
}
