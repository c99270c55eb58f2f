/*
 * Exercises the member, card, promotion, gift certificate, deposit and commission business classes
 * against the database CalteNoSite prepares. xUnit creates one CalteNoSite for the class and hands
 * it to the constructor. Every test runs its whole body through that object's Run method. Inside,
 * it seeds rows with DBHelper SQL or a BLL insert, calls the business method under test, and reads
 * the outcome back through the same classes or plain queries. The Card helper gives tests a member
 * card with a chosen point balance. Each test uses card, sheet and plan numbers that no other test
 * here uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Enterprise.Tests.Shared;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using Xunit;

namespace EVMETOR.ISHOP4.Tests
{
    /// <summary>
    /// Members and cards, promotions and gift certificates (the RM* business classes) on the CalteNo stand-in.
    /// </summary>
    public class RmTests : IClassFixture<CalteNoSite>
    {
        /// <summary>
        /// Shared by every test of this class; xUnit builds it once per class and passes it to the
        /// constructor.
        /// </summary>
        private readonly CalteNoSite _db;

        public RmTests(CalteNoSite db)
        {
            _db = db;
        }

        /// <summary>
        /// Inserts a card in status '0' whose card_no equals cardId, with type '01', a fixed
        /// mobile, the given branch, acc as its points and nothing deducted.
        /// </summary>
        private static void Card(string cardId, string branchNo, decimal acc)
        {
            DBHelper.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, mobile, card_status, branch_no, acc_num, dec_num, residual_amt) values (@id, @id, '01', 'tester', '13800000000', '0', @branch, @acc, 0, '0')",
                new System.Data.SqlClient.SqlParameter("@id", cardId), new System.Data.SqlClient.SqlParameter("@branch", branchNo), new System.Data.SqlClient.SqlParameter("@acc", acc));
        }

        [Fact]
        public void MemberLevelIsSavedAndFoundAgainByItsQueries()
        {
            _db.Run(() =>
            {
                var bll = new RMVipTypeBll();
                // Type T1 is saved with its name and a 0.9 discount; the queries below must find
                // it both by id and in the paged list.
                bll.Insert(new t_rm_vip_type { type_id = "T1", type_name = "测试等级", sale_way = "1", discount = 0.9m, acc_flag = "1", saving_flag = "1", oper_id = "1001" });

                DataTable byId = bll.GetVipTypeById("T1");
                Assert.Equal("测试等级", byId.Rows[0]["type_name"].ToString());
                // PagingBase carries the request (page size, DicSum for totals) and the result
                // (ResultDt, RowCount); the assertion below expects the whole list to come back on
                // this one page of 10.
                PagingBase page = bll.GetVipTypeInfo(new PagingBase { PageSize = 10, DicSum = new Dictionary<string, decimal>() });
                Assert.Contains(page.ResultDt.Rows.Cast<DataRow>(), r => r["type_id"].ToString() == "T1");
                Assert.Equal(page.ResultDt.Rows.Count, page.RowCount);
                // The name check leaves out the type whose id is passed: against T9 the name
                // belongs to another type and counts, against T1 it only matches itself and does
                // not.
                Assert.True(bll.IsExistsSameTypeName("测试等级", "T9"));
                Assert.False(bll.IsExistsSameTypeName("测试等级", "T1"));
            });
        }

        [Fact]
        public void CardIsReportedLostFoundByIdAndItsNumberIsRefusedForANewCard()
        {
            _db.Run(() =>
            {
                Card("C100", "0000", 0);
                var bll = new RMVipInfoBll();
                // The card_id key is given the mobile that Card stored, and the lookup still
                // returns card C100 with its type name; isVipOnly and loginBranchNo set the
                // login's scope.
                t_rm_vip_info card = bll.GetVipInfo(new Dictionary<string, string> { { "card_id", "13800000000" }, { "isVipOnly", "1" }, { "loginBranchNo", "0000" } });
                Assert.Equal("C100", card.card_id);
                Assert.Equal("普通会员", card.Type_Name);

                string err = "";
                card.oper_id = "1001";
                // SignLost needs the operator set on the card and a sheet number; on failure err
                // carries the reason, which the assertion shows. Afterwards the stored status
                // reads '2'.
                Assert.True(bll.SignLost(card, "PT0001", ref err), err);
                Assert.Equal("2", bll.GetVipInfoByCardID("C100").card_status);

                // A new card with an existing id is refused by the branch that holds it; another branch's login doesn't see it.
                Assert.Equal("0000", bll.ExistsBranch("C100"));
                // An unknown card id gives an empty string rather than null.
                Assert.Equal("", bll.ExistsBranch("C101"));
                Assert.Null(bll.GetVipInfo(new Dictionary<string, string> { { "card_id", "C100" }, { "isVipOnly", "1" }, { "loginBranchNo", "0001" } }));
            });
        }

        [Fact]
        public void PointsExchangeTakesThePointsAndRefusesMoreThanTheCardHas()
        {
            _db.Run(() =>
            {
                Card("C200", "0000", 100);
                var bll = new RMVipInfoBll();
                t_rm_vip_info card = bll.GetVipInfoByCardID("C200");
                card.oper_id = "1001";
                string msg;
                // Worked numbers: the card holds 100 points, so taking 60 returns 0 and leaves 40;
                // the second request for 60 is more than the 40 left, so it returns 1 and the
                // balance stays at 40.
                Assert.Equal(0, bll.ScoreDec(card, new List<t_rm_vip_good>(), 60, "", out msg, 0, "RMB", "DH0001"));
                Assert.Equal(40m, bll.GetVipInfoByCardID("C200").now_acc_num);
                Assert.Equal(1, bll.ScoreDec(card, new List<t_rm_vip_good>(), 60, "", out msg, 0, "RMB", "DH0002"));
                Assert.Equal(40m, bll.GetVipInfoByCardID("C200").now_acc_num);
                // After an exchange, CanDelete reports false for the card.
                Assert.False(bll.CanDelete("C200"));
            });
        }

        /// <summary>
        /// A week-long FJ plan starting today for item range 'I' over branches 0000 and 0001; the
        /// test saves it twice under the same number.
        /// </summary>
        private static t_rm_plan_master Plan(string planNo)
        {
            return new t_rm_plan_master
            {
                plan_no = planNo, plan_name = "测试促销", rule_no = "FJ", range_flag = "I", begin_date = DateTime.Today, end_date = DateTime.Today.AddDays(7),
                oper_man = "1001", oper_branch = "0000", branch_list = "0000,0001"
            };
        }

        [Fact]
        public void PromotionIsSavedFoundApprovedOnceAndThenLocked()
        {
            _db.Run(() =>
            {
                var master = new RMPlanMasterBll();
                var detail = new RMPlanDetailBll();
                // An empty number gives an empty table with the detail columns; the row is added
                // by position, so its values must follow that column order, with I001 landing in
                // rule_val.
                DataTable rows = detail.GetDetail("");
                rows.Rows.Add("PS0001", 1, "ITEM1", "I001", "0");
                string err = "";
                // SavaData writes the plan, its detail rows and the empty excepted-goods list
                // together; err holds the reason when it returns false.
                Assert.True(master.SavaData(Plan("PS0001"), rows, new List<t_rm_plan_exceptgoods>(), ref err), err);

                // The plan filter ends in %, and the branch filter 0001 still finds the plan
                // because 0001 is in its branch_list.
                PagingBase page = master.GetList(new PagingBase { PageSize = 10, DicSum = new Dictionary<string, decimal>() }, new Dictionary<string, string> { { "plan_no", "PS0001%" }, { "branch_no", "0001" } });
                Assert.Equal(1, page.RowCount);
                Assert.Equal("0", page.ResultDt.Rows[0]["approve_flag"].ToString());
                // IsBranchList gives 2 for this two-branch list.
                Assert.Equal(2, master.IsBranchList("PS0001"));
                Assert.Equal("I001", detail.GetDetail("PS0001").Rows[0]["rule_val"].ToString());

                string info = "";
                // Approval works once and sets approve_flag to '1'. After it, a second approval, a
                // resave (here with null excepted goods) and deletion are all refused. Stopping is
                // allowed and sets the flag to '2'.
                Assert.True(master.ApproveSheet("PS0001", "1001", ref info));
                Assert.Equal("1", master.GetApproveFlag("PS0001"));
                Assert.False(master.ApproveSheet("PS0001", "1001", ref info));
                Assert.False(master.SavaData(Plan("PS0001"), rows, null, ref err));
                Assert.False(master.DeleteSheet("PS0001"));
                Assert.True(master.StopSheet("PS0001", "1001"));
                Assert.Equal("2", master.GetApproveFlag("PS0001"));
            });
        }

        [Fact]
        public void GiftCertificateKindAndCertificatesAreSavedFoundAndLimited()
        {
            _db.Run(() =>
            {
                var bll = new RMGiftCertificateBll();
                // Kind Q1 is a certificate worth 50 with pre_nums 2, and its sending is limited to
                // the branches passed in the third argument, here only 0000.
                var kind = new t_rm_giftcert_baseinfo { cert_code = "Q1", cert_type = "0", cert_amt = 50, send_status = "1", pre_nums = 2, memo = "五十元券", limit_sendbranch = "1", oper_id = "1001" };
                Assert.True(bll.SaveCertBaseInfo(kind, null, new ArrayList { "0000" }, new Dictionary<string, decimal>(), new ArrayList(), new ArrayList(), new Dictionary<string, decimal>(), true));
                // Saving the same cert_code again with the same final true flag is refused, even
                // with every list null.
                Assert.False(bll.SaveCertBaseInfo(kind, null, null, null, null, null, null, true));
                PagingBase kinds = bll.GetGiftCertList(new PagingBase { PageSize = 10, DicSum = new Dictionary<string, decimal>() }, new Dictionary<string, string> { { "cert_code", "Q1" } });
                Assert.Equal(1, kinds.RowCount);
                // With limit_sendbranch '1', only the listed branch 0000 may send Q1.
                Assert.True(bll.GetGiftCertloignBranch("Q1", "0000"));
                Assert.False(bll.GetGiftCertloignBranch("Q1", "0001"));

                var gift = new t_rm_gift_certificate { giftcert_no = "G0001", cert_code = "Q1", gift_money = 50, gift_type = "0", send_branch = "0000", oper_id = "1001", begin_date = DateTime.Today, end_date = DateTime.Today.AddMonths(1) };
                // CheckAndInsert returns 1 for a new certificate number and 0 when that number
                // already exists.
                Assert.Equal(1, bll.CheckAndInsert(gift));
                Assert.Equal(0, bll.CheckAndInsert(gift));
                PagingBase gifts = bll.GetList(new PagingBase { PageSize = 10, DicSum = new Dictionary<string, decimal>() }, new Dictionary<string, string> { { "giftcert_no", "G0001" } });
                // The inserted certificate is listed with status '1' and is found under its send
                // branch.
                Assert.Equal("1", gifts.ResultDt.Rows[0]["status"].ToString());
                Assert.Equal("0000", bll.GetExistsBranchNo("G0001"));

                // pre_nums 2: one issued, one more may be, two more may not.
                Assert.False(bll.IsOutPreNums("Q1", 1));
                Assert.True(bll.IsOutPreNums("Q1", 2));
            });
        }

        [Fact]
        public void DepositFillSheetIsApprovedOnceAndAddsToTheCardsGoods()
        {
            _db.Run(() =>
            {
                Card("C300", "0000", 0);
                var bll = new RMTendVipInfoBll();
                var master = new t_rm_tend_vip_conver_master { card_id = "C300", card_no = "C300", branch_no = "0000", oper_id = "1001", work_date = DateTime.Today, sheet_amt = 30 };
                var rows = new List<t_rm_tend_vip_conver_detail> { new t_rm_tend_vip_conver_detail { item_no = "I001", real_qty = 3, sale_price = 10 } };
                // The JC sheet is saved with its one detail line; InFillTendInfo returns the new
                // sheet number, and an empty one fails the test.
                string sheetNo = bll.InFillTendInfo("JC", master, rows);
                Assert.NotEqual("", sheetNo);
                // Until approval, the sheet is the card's open sheet, matched by card id and card
                // number.
                Assert.Equal(sheetNo, bll.ExistsNoAppTendSheet("C300", "C300"));

                // Worked numbers: approval adds the 3 units of I001 to the card's goods. A second
                // approval is refused and the count stays 3. The approved sheet can't be deleted
                // and no longer shows as open.
                Assert.True(bll.AppTendSheet("JC", sheetNo, "1001"));
                Assert.Equal(3, bll.GetTendVipNum("C300", "I001"));
                Assert.False(bll.AppTendSheet("JC", sheetNo, "1001"));
                Assert.Equal(3, bll.GetTendVipNum("C300", "I001"));
                Assert.False(bll.DelTendSheetNO(sheetNo));
                Assert.Equal("", bll.ExistsNoAppTendSheet("C300", "C300"));
            });
        }

        [Fact]
        public void CumulativeGiftSheetIsSuspendedOnlyOnceApproved()
        {
            _db.Run(() =>
            {
                var bll = new RmVipCumalativeFullGiftBll();
                // Buy 5, get 1, on item range 'I' at branch 0000 for thirty days.
                var sheet = new t_rm_vipcumalativefullgift_master { sheet_no = "LJ0001", begin_date = DateTime.Today, end_date = DateTime.Today.AddDays(30), buy_qty = 5, gift_qty = 1, range_flag = "I", branch_list = "0000", oper_man = "1001", oper_date = DateTime.Now };
                // An empty number gives an empty detail table; the row is added by position as
                // sheet number, item code I001, then two more values.
                DataTable rows = bll.GetDetail("");
                rows.Rows.Add("LJ0001", "I001", 1, "0");
                string msg = "";
                // CheckData reports problems only through msg, so an empty msg means the sheet
                // passed its checks.
                bll.CheckData(sheet, rows, ref msg);
                Assert.Equal("", msg);
                Assert.True(bll.SavaData(sheet, rows, ref msg), msg);
                // GetDetail with range flag 'I' reads the saved line back by its var_code.
                Assert.Equal("I001", bll.GetDetail("LJ0001", "I", false).Rows[0]["var_code"].ToString());

                // GqSheet is refused while the sheet is unapproved. After one approval it works
                // once, and GetPApproveFlag then reads '1'. A second GqSheet is refused, and
                // HfSheet succeeds.
                Assert.False(bll.GqSheet("LJ0001", "1001"));
                Assert.True(bll.ApproveSheet("LJ0001", "1001"));
                Assert.False(bll.ApproveSheet("LJ0001", "1001"));
                Assert.True(bll.GqSheet("LJ0001", "1001"));
                Assert.Equal("1", bll.GetPApproveFlag("LJ0001"));
                Assert.False(bll.GqSheet("LJ0001", "1001"));
                Assert.True(bll.HfSheet("LJ0001", "1001"));
            });
        }

        [Fact]
        public void CommissionRunTakesTheGoodsRateBeforeTheClassRateAndSkipsExcludedGoods()
        {
            _db.Run(() =>
            {
                // Three items in class K1: D1 gets its own rate of 10, D2 only has the class rate
                // of 5, and D3 is put on the excluded list.
                DBHelper.ExecuteSql("insert into t_bd_item_info (item_no, item_name, item_clsno) values ('D1', 'd1', 'K1')");
                DBHelper.ExecuteSql("insert into t_bd_item_info (item_no, item_name, item_clsno) values ('D2', 'd2', 'K1')");
                DBHelper.ExecuteSql("insert into t_bd_item_info (item_no, item_name, item_clsno) values ('D3', 'd3', 'K1')");
                // One sale by S1 per item, all today at branch 0000, for 100, 200 and 300.
                DBHelper.ExecuteSql("insert into t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_money, sell_way, sale_man, oper_date) values (1, 'F1', 1, '0000', 'D1', 100, 'A', 'S1', @d)", new System.Data.SqlClient.SqlParameter("@d", DateTime.Today));
                DBHelper.ExecuteSql("insert into t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_money, sell_way, sale_man, oper_date) values (1, 'F1', 2, '0000', 'D2', 200, 'A', 'S1', @d)", new System.Data.SqlClient.SqlParameter("@d", DateTime.Today));
                DBHelper.ExecuteSql("insert into t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_money, sell_way, sale_man, oper_date) values (1, 'F1', 3, '0000', 'D3', 300, 'A', 'S1', @d)", new System.Data.SqlClient.SqlParameter("@d", DateTime.Today));
                new RMDuductItemBll().AddSet(new t_bd_deduct_item_set { branch_no = "0000", item_no = "D1", item_rate = 10 });
                new RMDuductClsBll().AddSet(new t_bd_duduct_cls_set { branch_no = "0000", item_clsno = "K1", cls_rate = 5 });
                new RMDuductItemBll().AddExceptSet(new t_pc_branch_price_extend { branch_no = "0000", item_no = "D3" });

                // The run covers today at branches matching 0000% and writes its results under
                // DM0001.
                new RMCondrcdBll().RunDuduct(DateTime.Today.ToString("yyyy-MM-dd"), DateTime.Today.ToString("yyyy-MM-dd"), "0000%", "DM0001", "1001", "", "");
                DataTable result = DBHelper.GetData("select item_no, deduct_amt from t_bd_deduct_result where deduct_no = 'DM0001' order by item_no");
                // Worked numbers: D1 takes its item rate, 10% of 100 = 10. D2 falls back to the
                // class rate, 5% of 200 = 10. D3 is skipped, which leaves two rows of 10 each.
                Assert.Equal(2, result.Rows.Count);
                Assert.Equal(10m, Convert.ToDecimal(result.Rows[0]["deduct_amt"]));
                Assert.Equal(10m, Convert.ToDecimal(result.Rows[1]["deduct_amt"]));
            });
        }
    }
}
