/*
 * Drives FaceMarager against FakeFaceService. Each test first sets the fake's Answer to the JSON
 * the service would return for a path, then checks what FaceMarager hands back. Settings reach
 * FaceMarager in two ways: a ServiceSettingData passed straight to GetOneFaceData, or host
 * settings loaded through LoadSettingHandler and LoadSetting before calls that take no settings
 * argument. xUnit builds the class once per test, so every test gets its own fake service on its
 * own port, stopped in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FaceRecognition.Model;
using Xunit;

namespace FaceRecognition.Tests
{
    /// <summary>
    /// The face service's answers as the add-on reads them, through FaceMarager as the host calls it.
    /// </summary>
    public class FaceServiceAnswerTests : IDisposable
    {
        /// <summary>
        /// Started in its constructor, so Url can be used as soon as the test class is built.
        /// </summary>
        readonly FakeFaceService service = new FakeFaceService();

        public void Dispose()
        {
            service.Dispose();
        }

        ServiceSettingData ServiceSetting()
        {
            return new ServiceSettingData { ModelType = ModelType.ReadSense, DeviceType = DeviceType.qiangji, Url2 = service.Url, Acc = "a", Pwd = "p", DeviceId = "7" };
        }

        void LoadHostSettings()
        {
            // The handler ignores the requested keys and always returns the same system and branch
            // values. LoadSetting must run after the handler is set, since LoadSetting is where
            // the handler gets called.
            FaceMarager.LoadSettingHandler = keys => new SettingData
            {
                SystemSettingData = new Dictionary<string, string> { { "face_model_type", "readsense" }, { "face_url", service.Url }, { "face_url2", service.Url }, { "face_acc", "a" }, { "face_pwd", "p" } },
                BranchSettingData = new Dictionary<string, string> { { "face_device_id", "7" }, { "face_shop_id", "3" }, { "face_vip_group_id", "9" } },
            };
            FaceMarager.LoadSetting();
        }

        static string Event(string personId, double score, int age)
        {
            // A null person id is written as a JSON null rather than as a string. The score uses
            // the invariant culture, so 0.95 is always written with a dot as the decimal
            // separator, whatever the machine's culture.
            return "{\"person_id\":" + (personId == null ? "null" : "\"" + personId + "\"") + ",\"original_face\":{\"url\":\"http://pic/" + personId + "\"},"
                + "\"first_face\":{\"age\":" + age + ",\"face_score\":" + score.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}}";
        }

        [Fact]
        public void Camera_events_become_faces_one_per_person_without_unsure_or_unknown_ones()
        {
            // Of the five events, the null person and B at score 0.5 are expected to drop out, and
            // so is the second A (0.95, age 31) as a repeat. That leaves A from its first event
            // with age 30, then C.
            service.Answer = path => path == "/v1/company/events"
                ? Tuple.Create(200, "[" + string.Join(",", Event("A", 0.9, 30), Event(null, 0.9, 40), Event("B", 0.5, 50), Event("C", 0.8, 22), Event("A", 0.95, 31)) + "]")
                : Tuple.Create(404, "{}");

            FuncResult<List<FaceData>> result = FaceMarager.GetOneFaceData(ServiceSetting());

            Assert.Equal(FuncResultStatus.Success, result.Status);
            Assert.Equal(new[] { "A", "C" }, result.Data.Select(f => f.FaceID));
            Assert.Equal(new int?[] { 30, 22 }, result.Data.Select(f => f.Age));
            Assert.Equal("http://pic/C", result.Data[1].PicUrl);
        }

        [Fact]
        public void A_device_the_service_does_not_know_asks_to_check_the_device_number()
        {
            // Answer is left at the fake's default, so the events request gets a 404 and the call
            // is expected to fail with the device-number hint.
            FuncResult<List<FaceData>> result = FaceMarager.GetOneFaceData(ServiceSetting());

            Assert.Equal(FuncResultStatus.Fail, result.Status);
            Assert.Equal("获取人脸数据失败\r\n请检查硬件编号是否正确", result.Msg);
        }

        [Fact]
        public void Day_statistics_are_read_summed_and_joined_with_the_hosts_sales()
        {
            service.Answer = path =>
                path == "/company/statistics/hours" ? Tuple.Create(200, "{\"eight\":3,\"ten\":12,\"twenty\":2}")
                : path == "/company/statistics/ages" ? Tuple.Create(200, "[{\"age_range\":\"20-40\",\"count\":31},{\"age_range\":\"40-60\",\"count\":10}]")
                : path == "/company/statistics/genders" ? Tuple.Create(200, "{\"female\":9,\"male\":8,\"no_face\":1}")
                : Tuple.Create(404, "{}");
            LoadHostSettings();
            // The host's sales for the day come from this handler, not from the service; the test
            // only checks that they are passed through into BuyData.
            FaceMarager.GetBuyDataHandler = day => new BuyData { VIPAmt = 120m, NotVipAmt = 80m };
            FuncResult<FaceTotalData> result = null;
            var done = new ManualResetEvent(false);

            // GetTotalData answers through a callback, so the test waits on the event for up to 20
            // seconds before reading result.
            FaceMarager.GetTotalData(r => { result = r; done.Set(); });

            Assert.True(done.WaitOne(20000));
            Assert.Equal(FuncResultStatus.Success, result.Status);
            // 17 is 3+12+2 from the hours and also female 9 plus male 8; the no_face count of 1 is
            // not in it, and no unknown count is set.
            Assert.Equal(17, result.Data.PeopleTotal);
            Assert.Equal(12, result.Data.FaceHoursData.ten);
            Assert.Equal(new[] { "20-40", "40-60" }, result.Data.FaceAgeDataList.Select(a => a.age_range));
            Assert.Equal(9, result.Data.FaceSexData.female);
            Assert.Null(result.Data.FaceSexData.unknown);
            Assert.Equal(120m, result.Data.BuyData.VIPAmt);
        }

        [Fact]
        public void A_registered_member_comes_back_as_a_face_and_a_reply_without_picture_is_a_failure()
        {
            LoadHostSettings();
            var member = new VipData { VipName = "Li", PicUrl = "http://pic/li" };

            service.Answer = path => Tuple.Create(200, "{\"id\":5,\"person_id\":\"P5\",\"avatar\":{\"url\":\"http://pic/p5\"}}");
            FuncResult<FaceData> registered = FaceMarager.RegisterVIP(member);
            // This second reply has a person_id but no avatar, and it is expected to be refused
            // even though its status is 200.
            service.Answer = path => Tuple.Create(200, "{\"id\":6,\"person_id\":\"P6\"}");
            FuncResult<FaceData> refused = FaceMarager.RegisterVIP(member);

            Assert.Equal(FuncResultStatus.Success, registered.Status);
            Assert.Equal("P5", registered.Data.FaceID);
            Assert.Equal("http://pic/p5", registered.Data.PicUrl);
            Assert.Equal(FuncResultStatus.Fail, refused.Status);
            Assert.Equal("注册会员失败", refused.Msg);
        }
   
        [Fact]
        public void Branch_settings_edited_in_the_setting_dialog_are_handed_to_the_host_to_save()
        {
            LoadHostSettings();
            Dictionary<string, string> saved = null;
            FaceMarager.SaveBranchSettingHandler = values => { saved = values; return true; };
            // A Windows Forms timer ticks only while a message loop runs, so it fires while
            // OpenSetting shows its dialog, and it fills the fields and clicks Save from inside
            // that loop.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form open in System.Windows.Forms.Application.OpenForms)
                {
                    // Stopped first so that a later tick does not fill and save the dialog a
                    // second time.
                    timer.Stop();
                    // The spaces around 12 are expected to be trimmed before saving.
                    open.Controls.Find("txtDeviceId", false)[0].Text = " 12 ";
                    open.Controls.Find("txtShopId", false)[0].Text = "S1";
                    ((System.Windows.Forms.Button)open.Controls.Find("btnSave", false)[0]).PerformClick();
                }
            };
            timer.Start();

            FaceMarager.OpenSetting(null);

            Assert.Equal("12", saved["face_device_id"]);
            Assert.Equal("S1", saved["face_shop_id"]);
            // Neither value is edited in the dialog: 9 comes from the loaded branch settings, and
            // 30 is expected even though the host never supplied face_time_space.
            Assert.Equal("9", saved["face_vip_group_id"]);
            Assert.Equal("30", saved["face_time_space"]);
        }
    }
}
