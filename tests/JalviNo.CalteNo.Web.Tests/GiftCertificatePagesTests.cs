using System.Collections.Generic;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The 礼券 pages through the page methods their buttons call: 客户礼券生成's SaveData, the two batch pages'
    /// CreateData and 礼券状态's ModifyData, on the stand-in's CalteNo database as store 0000's operator 1001.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class GiftCertificatePagesTests
    {
        private readonly CalteNoSite _site;

        public GiftCertificatePagesTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>The rest of the login cookie as the login page writes it.</summary>
        private static void Login()
        {
            var login = System.Web.HttpContext.Current.Request.Cookies["SessionVar"];
            login.Values["RightDiscountRate"] = "1";
            login.Values["IsVipOnly"] = "0";
        }

        private static string Scalar(string sql)
        {
            return System.Convert.ToString(DBHelper.GetSingle(sql)).Trim();
        }

        /// <summary>
        /// 客户礼券生成: a certificate for a customer is saved, listed (the list's 有效礼券 box unticked lists them all),
        /// a second one of the same number is refused, one without a customer too, and the saved one is edited.
        /// </summary>
        [Fact]
        public void CustomerCertificateIsSavedRefusedTwiceAndEdited()
        {
            _site.Run(() =>
            {
                Login();
                DBHelper.ExecuteSql("insert into t_bd_supcust_info (supcust_no, supcust_flag, sup_name, display_flag) values ('C42', 'C', '客户42', '1')");
                var page = new ProCode_Prc_CustGiftCertificateCreate();
                System.Func<string, string, string, bool, string> save = (no, card, amt, isNew) =>
                    page.SaveData("0001", amt, "", no, "0", "", card, "", "2026-12-01", "2027-01-01", isNew);
                Assert.Equal("保存成功！", save("K4201", "C42", "10", true));
                Assert.Equal("已存在相同编号的礼券号，请重新输入！", save("K4201", "C42", "10", true));
                Assert.Equal("客户信息不能为空，请选择客户！", save("", "", "", true));
                Assert.Equal("修改成功！", save("K4201", "C42", "15", false));
                Assert.Equal("15", Scalar("select cast(gift_money as int) from t_rm_gift_certificate where giftcert_no = 'K4201'"));

                var paging = new PagingBase { PageSize = 50, DicSum = new Dictionary<string, decimal>() };
                new RMGiftCertificateBll().GetCustCertNoList(paging, new Dictionary<string, string> { { "status", "0" }, { "searchVal", "K4201" } });
                Assert.Equal(1, paging.ResultDt.Rows.Count);
            });
        }

        /// <summary>
        /// 客户礼券批量生成 and 礼券批量生成: without a start number or a member the answer code says so; three for the
        /// ticked member are made, and the same numbers again are refused (8).
        /// </summary>
        [Fact]
        public void BatchPagesMakeThreeForTheMemberAndAnswerTheirCodes()
        {
            _site.Run(() =>
            {
                Login();
                var cust = new ProCode_Prc_CustGiftCertificateBatch();
                System.Func<string, string, string> custMake = (begin, cards) =>
                    cust.CreateData("0001", "10", "", "M42", begin, cards, "1", "3", "0", "2026-12-01", "2027-01-01", "1", "0", "3");
                Assert.Equal("10", custMake("001", ""));
                Assert.Equal("1", custMake("", "V0001"));
                Assert.Equal("生成成功！", custMake("001", "V0001"));
                Assert.Equal("3", Scalar("select count(*) from t_rm_gift_certificate where giftcert_no in ('M42001', 'M42002', 'M42003') and card_id = 'V0001'"));

                var batch = new ProCode_Prc_GiftCertificateBatch();
                System.Func<string, string> make = begin =>
                    batch.CreateData("0001", "10", "", "N42", begin, "V0001", "1", "3", "0", "2026-12-01", "2027-01-01", "1", "0", "3", "", "");
                Assert.Equal("1", make(""));
                Assert.Equal("生成成功！", make("1"));
                Assert.Equal("8", make("1"));
                Assert.Equal("3", Scalar("select count(*) from t_rm_gift_certificate where giftcert_no like 'N42%'"));
            });
        }

        /// <summary>
        /// 客户礼券批量生成, 礼券批量生成 and 赠品方案's 批量生成 with a random suffix of ten digits (within the 20 characters a
        /// number may have): each makes its two certificates, numbered by prefix, one-digit number and ten random digits.
        /// </summary>
        [Fact]
        public void BatchesWithATenDigitRandomSuffixAreMade()
        {
            _site.Run(() =>
            {
                Login();
                string today = System.DateTime.Today.ToString("yyyy-MM-dd"), end = System.DateTime.Today.AddMonths(1).ToString("yyyy-MM-dd");
                Assert.Equal("生成成功！", new ProCode_Prc_CustGiftCertificateBatch().CreateData("0001", "10", "", "RC", "1", "V0001", "1", "2", "10", today, end, "1", "0", "2"));
                Assert.Equal("生成成功！", new ProCode_Prc_GiftCertificateBatch().CreateData("0001", "10", "", "RB", "1", "V0001", "1", "2", "10", today, end, "1", "0", "2", "", ""));
                Assert.Equal("生成成功！", new ProCode_Prc_GiftProject().CreateData("1", "10", today, end, "1", "1", "2", "10", "RP", "0", "", "", ""));
                foreach (string prefix in new[] { "RC", "RB", "RP" })
                {
                    Assert.Equal("2", Scalar("select count(*) from t_rm_gift_certificate where giftcert_no like '" + prefix + "___________'"));
                }
            });
        }

        /// <summary>礼券状态: the certificates chosen in the session take the new status, each with its record, and the choice is cleared.</summary>
        [Fact]
        public void StatusChangesTheChosenCertificates()
        {
            _site.Run(() =>
            {
                Login();
                DBHelper.ExecuteSql("insert into t_rm_gift_certificate (giftcert_no, cert_code, gift_money, card_id, status) values ('S4201', '0001', 10, 'V0001', '1'), ('S4202', '0001', 10, 'V0001', '1')");
                System.Web.HttpContext.Current.Session["GiftCertModify"] = "S4201|S4202";
                Assert.Equal("修改成功！", new ProCode_Prc_GiftCertificateStatus().ModifyData("", "", "2026-12-01", "2027-01-31", "2", "停用"));
                Assert.Equal("2", Scalar("select count(*) from t_rm_gift_certificate where giftcert_no in ('S4201', 'S4202') and status = '2'"));
                Assert.Equal("2", Scalar("select count(*) from t_rm_giftcert_status where memo = '停用'"));
                Assert.Equal("", System.Web.HttpContext.Current.Session["GiftCertModify"]);
            });
        }
    }
}
