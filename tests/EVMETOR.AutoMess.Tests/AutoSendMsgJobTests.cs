/*
 * The tests drive the AutoSendMsg form and the program's helper classes with no database. Field
 * and Call reach private fields and handlers by reflection, and CloseMessages closes every message
 * box and returns its text for the asserts. The constructor redirects the form's config file to a
 * new temp file through a relative GlobalVar.ConfigFile, and Dispose restores the old value.
 * Field, Call and CloseMessages are internal static so that the database tests can use them as
 * well.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EVMETOR.AutoMess.BLL;
using EVMETOR.AutoMess.BusinessService.Brinoria;
using EVMETOR.AutoMess.Comm;
using EVMETOR.AutoMess.Model.VipStored;
using ChineseCalendar = JalviNo.CalteNo.Common.ChineseCalendar;
using Xunit;

namespace EVMETOR.AutoMess.Tests
{
    /// <summary>
    /// The jobs of the AutoSendMsg window that run without a database, driven through the form and the
    /// program's own classes. GlobalVar is process-wide, so these share the database tests' collection.
    /// </summary>
    [Collection("AutoMess database")]
    public class AutoSendMsgJobTests : IDisposable
    {
        // The program reads GlobalVar.ConfigFile beside its exe (StartupPath, here the test host's folder):
        // point it, relative to that folder, at a file of our own in the temp folder.
        readonly string path = Path.Combine(Path.GetTempPath(), "automess-" + Guid.NewGuid().ToString("N") + ".cfg");
        /// <summary>
        /// Kept so that Dispose can restore the process-wide value for the other tests.
        /// </summary>
        readonly string oldConfigFile = GlobalVar.ConfigFile;

        public AutoSendMsgJobTests()
        {
            // StartupPath is split on '/' and "../" is repeated once per segment to climb to the
            // root before the temp path is appended; a StartupPath of /a/b/c gives "../../../"
            // followed by the temp path without its leading '/'.
            int depth = Application.StartupPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Length;
            GlobalVar.ConfigFile = string.Concat(Enumerable.Repeat("../", depth)) + path.TrimStart('/');
        }

        public void Dispose()
        {
            GlobalVar.ConfigFile = oldConfigFile;
            // Deletes the temp config if the test saved one.
            if (File.Exists(path)) File.Delete(path);
        }

        internal static T Field<T>(object obj, string name)
        {
            // GetField with NonPublic does not return private fields declared in a base class, so
            // the name must belong to the object's own type.
            return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        internal static object Call(object obj, string name, params object[] args)
        {
            // Looks the method up by name alone, so an overloaded name throws
            // AmbiguousMatchException; args are passed to Invoke as given.
            return obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(obj, args);
        }

        /// <summary>
        /// Runs the action while closing every message box it opens; returns the closed forms' texts.
        /// </summary>
        internal static List<string> CloseMessages(Form main, Action action)
        {
            var seen = new List<string>();
            // Like the Save helper in the parameter dialog tests, a Windows Forms timer is used so
            // that it ticks inside the modal loop of each message box.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (open != main)
                    {
                        // Mono's message box draws its text itself: read it from the form's string fields.
                        seen.Add(string.Join("|", open.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                            .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(open)).Where(t => !string.IsNullOrEmpty(t))));
                        open.Close();
                    }
                }
            };
            timer.Start();
            // The timer is stopped and disposed even if the action throws, so it cannot close
            // forms belonging to later tests.
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        string Setting(string key)
        {
            // Reads one key of the MMSSETTINGS section from this test's temp file.
            return SIXmlEditor.GetXmlNode(path, "MMSSETTINGS", key, "_miss");
        }

        [Fact]
        public void SettingsScreen_ProductChoiceAndSave_WriteTheConfigFile()
        {
            using (var frm = new AutoSendMsg())
            {
                // Fills the product list; selecting an entry sets GlobalVar.AppCode straight away,
                // before anything is saved.
                Call(frm, "InitSelectList");
                var products = Field<ComboBox>(frm, "cbbAppName");
                products.SelectedIndex = 4; // 思迅eShop小象称重管理系统5
                Assert.Equal("eweight5", GlobalVar.AppCode);

                Field<TextBox>(frm, "txtIpAdderss").Text = "127.0.0.1,14330";
                Field<TextBox>(frm, "txtDbName").Text = "eweight5";
                Field<RadioButton>(frm, "rdoMessWX").Checked = true;
                // Writes the config to this test's temp file, which the asserts below read back.
                frm.SaveConfig();
            }

            // The product is stored with different capitals from the lowercase AppCode.
            Assert.Equal("eWeight5", Setting("Product"));
            Assert.Equal("127.0.0.1,14330", Setting("ServerName"));
            Assert.Equal("eweight5", Setting("DBName"));
            Assert.Equal("2", Setting("send_type"));
            Assert.Equal("0", Setting("onlySendWx"));
            Assert.Equal("{3E61FE1F-4DD5-426A-A50F-E81AE25D825A}", Setting("GuId"));
        }

        [Fact]
        public void VipRuleSettings_RequireDaysAndTextOfATickedRule()
        {
            using (var frm = new AutoSendMsg())
            {
                // The temp config is still empty, so showing the form raises the first-run
                // message, and CloseMessages closes it.
                CloseMessages(frm, frm.Show); // no settings yet: the first-run message
                Field<CheckBox>(frm, "cbxVipUseDay").Checked = true;
                // A ticked rule with empty days must fail validation and show the "days must not
                // be empty" message.
                Field<TextBox>(frm, "txtVipUseDay").Text = "";
                Field<TextBox>(frm, "txtEditVipUseDay").Text = "#cust，您的商品快用完了";
                bool ok = true;
                var shown = CloseMessages(frm, () => ok = frm.OnValidatePart());
                Assert.False(ok);
                Assert.Contains(shown, s => s.Contains("天数不能为空"));

                Field<TextBox>(frm, "txtVipUseDay").Text = "3";
                // With 3 days entered, the same rule passes.
                Assert.True(frm.OnValidatePart());

                Field<CheckBox>(frm, "ckbVipStoredExpireWarn").Checked = true;
                // Non-numeric days for the stored-expiry warning must make OnVipCare fail and ask
                // for the days.
                Field<TextBox>(frm, "txtVipStoredExpireWarn").Text = "abc";
                shown = CloseMessages(frm, () => ok = frm.OnVipCare());
                Assert.False(ok);
                Assert.Contains(shown, s => s.Contains("请填写相应的天数"));
            }
        }

        [Fact]
        public void AmountField_AcceptsUpToTwelveDigitsAndOneDot()
        {
            using (var frm = new AutoSendMsg())
            {
                var txt1 = Field<TextBox>(frm, "txt1");
                // Sets the text, puts the caret at the end and runs the key handler; the key
                // counts as accepted when the handler leaves Handled false.
                Func<string, char, bool> accepts = (text, key) =>
                {
                    txt1.Text = text;
                    txt1.SelectionStart = text.Length;
                    var e = new KeyPressEventArgs(key);
                    Call(frm, "txt1_KeyPress", txt1, e);
                    return !e.Handled;
                };
                // The handler allows a single dot and up to four decimal places, but refuses a
                // second dot, a thirteenth digit before the dot, and letters.
                Assert.True(accepts("12", '.'));
                Assert.False(accepts("12.5", '.'));
                Assert.True(accepts("12.345", '6'));
                Assert.False(accepts("12.3456", '7'));
                Assert.False(accepts("123456789012", '3'));
                Assert.False(accepts("12", 'a'));
            }
        }

        [Fact]
        public void IntervalField_RefusesALetterTypedBeforeItsDigits()
        {
            using (var frm = new AutoSendMsg())
            {
                Field<TextBox>(frm, "txtMoblie").Text = "5";
                var interval = Field<TextBox>(frm, "txtInterval");
                interval.Text = "12";
                // The caret is put before the digits, so the letter would be typed in front of
                // them.
                interval.SelectionStart = 0;
                var e = new KeyPressEventArgs('a');
                Call(frm, "txtInterval_KeyPress", interval, e);
                Assert.True(e.Handled);
            }
        }

        [Fact]
        public void TryInt_BadOrLargeDecimalText()
        {
            // "1.2.3" is not a number, so TryInt returns the fallback 7; TryLong reads
            // "12345678901.0" as 12345678901, a value beyond the int range.
            Assert.Equal(7, SIGfunc.TryInt("1.2.3", 7));
            Assert.Equal(12345678901L, SIGfunc.TryLong("12345678901.0"));
        }

        [Fact]
        public void TestSms_WrongPhoneNumber_IsRefusedBeforeSending()
        {
            using (var frm = new AutoSendMsg())
            {
                CloseMessages(frm, frm.Show); // no settings yet: the first-run message
                Field<TextBox>(frm, "txtNoteTitle").Text = "测试";
                // A number starting 128 is refused before anything is sent, while one starting 139
                // is accepted by IsValidMobileNo.
                Field<TextBox>(frm, "txtNotePhone").Text = "12800000000";
                Field<TextBox>(frm, "txtNoteContent").Text = "测试短信";
                var shown = CloseMessages(frm, () => Call(frm, "btnSend_Click", frm, EventArgs.Empty));
                Assert.Single(shown);
                Assert.Contains("请输入正确的手机号码！", shown[0]);
            }
            Assert.True(AutoSendMsg.IsValidMobileNo("13912345678"));
        }

        [Fact]
        public void SupplierSettings_ChoosingTheSupplierFillsItsGatewayAddress()
        {
            using (var frm = new AutoSendMsg())
            {
                var supplier = Field<ComboBox>(frm, "cbbSupplier");
                var user = Field<TextBox>(frm, "txtUser");
                user.Text = "old";
                supplier.Text = "吉信通";
                // The handler is called by hand after Text is set; choosing the supplier fills the
                // gateway address and clears the old user.
                Call(frm, "cbbSupplier_SelectedIndexChanged", supplier, EventArgs.Empty);
                Assert.EndsWith("/sys_port/gateway/?", Field<TextBox>(frm, "txtAddr").Text);
                Assert.Equal("", user.Text);

                supplier.Text = "NONE";
                // An unknown supplier leaves the address empty.
                Call(frm, "cbbSupplier_SelectedIndexChanged", supplier, EventArgs.Empty);
                Assert.Equal("", Field<TextBox>(frm, "txtAddr").Text);
            }
        }

        [Fact]
        public void Tray_HiddenWindowComesBackOnIconDoubleClick()
        {
            using (var frm = new AutoSendMsg())
            {
                CloseMessages(frm, frm.Show); // no settings yet: the first-run message
                var icon = Field<NotifyIcon>(frm, "notifyIcon1");
                // After a good start the window hides itself and only the tray icon stays.
                frm.Hide();
                icon.Visible = true;

                // The double-click handler shows the form again and puts it back in the taskbar.
                Call(frm, "notifyIcon1_doubleClick", icon, EventArgs.Empty);
                Assert.True(frm.Visible);
                Assert.True(frm.ShowInTaskbar);
                // The tray icon is turned off again before the form is disposed.
                icon.Visible = false;
            }
        }

        [Fact]
        public void StoredPlanExpiryMessage_IsBuiltFromTheTemplate()
        {
            var service = new SendMessageServiceImpl();
            var item = new StoredExpireWarn
            {
                StoredSheetNo = "CZ0001",
                StoredPlanName = "洗车10次",
                ExpireDate = new DateTime(2024, 5, 1),
                VipCardId = "V0001",
                VipMobbile = "13800000000",
                VipOpenId = "oWx1",
            };
            string template = "您的#stored_name（单号#stored_sheet_no）将于#stored_expire_time到期";
            // send_type "2" (WeChat and SMS) builds one message for each channel.
            typeof(SendMessageServiceImpl).GetMethod("AdjustVipStoredExpireWarn", BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(List<StoredExpireWarn>), typeof(string), typeof(string) }, null)
                .Invoke(service, new object[] { new List<StoredExpireWarn> { item }, template, "2" });

            // #stored_name, #stored_sheet_no and #stored_expire_time are filled, the date as
            // yyyy/MM/dd HH:mm:ss; the first transfer goes to the mobile and the second to the
            // openid, waiting to be sent.
            Assert.Equal("您的洗车10次（单号CZ0001）将于2024/05/01 00:00:00到期", item.MessTransfers[0].Message);
            Assert.Equal("13800000000", item.MessTransfers[0].MessNo);
            Assert.Equal("oWx1", item.MessTransfers[1].MessNo);
            Assert.Equal(CommonEnum.MessSendStatus.WaitSend, item.MessTransfers[1].SendStatus);
        }

        [Fact]
        public void LunarBirthday_DateFollowsTheChineseCalendarAcrossALeapMonth()
        {
            var newYear = new ChineseCalendar(new DateTime(2024, 2, 10));
            // The lunar new year's day maps to lunar year, month 1 and day 1.
            Assert.Equal(new[] { 2024, 1, 1 }, new[] { newYear.ChineseYear, newYear.ChineseMonth, newYear.ChineseDay });

            // 2023 has a leap second month; the month after it is the third lunar month.
            var afterLeap = new ChineseCalendar(new DateTime(2023, 4, 20));
            Assert.Equal(new[] { 2023, 3, 1 }, new[] { afterLeap.ChineseYear, afterLeap.ChineseMonth, afterLeap.ChineseDay });
        }
    }
}
