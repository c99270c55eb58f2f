/*
 * Exercises sign-in through LoginBll against a fresh eShopfs5 database per test. The constructor
 * connects DbHelper.Instance, and the tests check the static AppInfo fields that Login fills:
 * operator, branch, menu rights and price rights. Tests add operators, roles and role grants with
 * Exec, and store passwords through Gfunc.Encrypt so they compare equal to what Login checks.
 * AppInfo is static and its edition decides which menu rights are read, so tests that change
 * ProductType or the version restore them in finally, and parallel runs are turned off.
 */
using System;
using System.Data.SqlClient;
using Enterprise.Tests.Shared;
using GarriVio.Dal;
using iShopFSMini.Infrastructure;
using iShopFSMini.Main.BLL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace iShopFSMini.Main.Tests
{
    /// <summary>
    /// Sign-in (LoginBll, as FrmLogin calls it) on the eShopfs5 database of db/ through DbHelper.Instance.
    /// </summary>
    public class LoginTests : IDisposable
    {
        private readonly SqlServerStandIn _db = SqlServerStandIn.Start();

        public LoginTests()
        {
            Assert.True(DbHelper.Instance.dbConnect("127.0.0.1", _db.Port.ToString(), "eShopfs5", "sa", "x", AppInfo.ProductID));
        }

        public void Dispose()
        {
            DbHelper.Instance.Close();
            _db.Dispose();
        }

        private void Exec(string sql, params object[] values)
        {
            using (SqlConnection conn = new SqlConnection(_db.ConnectionString("eShopfs5")))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void FirstOperatorSignsInWithAllRights()
        {
            // errMsg starts non-empty, so the next assertion proves that Login clears it on
            // success. A result of 1 is the plain success case.
            string errMsg = "x";
            Assert.Equal(1, new LoginBll().Login("1001", "1001", ref errMsg));
            Assert.Equal(string.Empty, errMsg);
            Assert.Equal("1001", AppInfo.OperId);
            // The seeded operator 1001 comes back with branch 0000 and all seven menu rights set.
            Assert.Equal("0000", AppInfo.BranchNo);
            Assert.Equal("1111111", AppInfo.GrantStr);
            // price_data_grant is not "1", so the operator's own price rights are replaced.
            Assert.Equal("111111", AppInfo.Price_grant);
            Assert.False(AppInfo.AutoPrint);
        }

        [Fact]
        public void WrongPasswordUnknownAndStoppedOperatorsAreRefused()
        {
            // The password is stored with Gfunc.Encrypt, as in real rows, so only the stopped
            // status makes this operator fail.
            Exec("INSERT INTO t_sys_operator (oper_id, oper_name, oper_pw, oper_status, branch_no) VALUES (@p0, @p1, @p2, @p3, @p4)",
                "2002", "停用员", Gfunc.Encrypt("2002"), "停用", "0001");
            string errMsg = string.Empty;
            LoginBll bll = new LoginBll();
            // Every refusal returns 0. The same errMsg is reused, so each assertion checks the
            // message that the call just before it wrote.
            Assert.Equal(0, bll.Login("1001", "1002", ref errMsg));
            Assert.Equal("密码错误！", errMsg);
            Assert.Equal(0, bll.Login("9999", "1001", ref errMsg));
            Assert.Equal("用户不存在！", errMsg);
            Assert.Equal(0, bll.Login("2002", "2002", ref errMsg));
            Assert.Equal("用户已停用！", errMsg);
        }

        [Fact]
        public void RoleGrantsOfTheEditionGiveMenuRightsAndAStoreChoice()
        {
            Exec("INSERT INTO t_sys_operator (oper_id, oper_name, oper_pw, oper_status, area_no, branch_no, price_grant) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                "2001", "店长", Gfunc.Encrypt("2001"), "正常", "01", "0001", "101010");
            Exec("INSERT INTO t_sys_role (role_id, role_name, branch) VALUES (@p0, @p1, @p2)", "02", "区域经理", "2");
            Exec("INSERT INTO t_sys_oper_roles (oper_id, role_id) VALUES (@p0, @p1)", "2001", "02");
            // L104 is granted 0 and L102 is not granted at all, so under the L menus only
            // positions 1 and 3 end up set.
            foreach (string[] g in new[] { new[] { "L101", "1" }, new[] { "L103", "1" }, new[] { "L104", "0" }, new[] { "K102", "1" } })
                Exec("INSERT INTO t_sys_role_grant (role_id, menu_id, grant0) VALUES (@p0, @p1, @p2)", "02", g[0], g[1]);
            Exec("INSERT INTO t_bd_branch_info (branch_no, branch_name, branch_clsno) VALUES (@p0, @p1, @p2)", "0001", "一店", "01");
            // With price_data_grant at 1, the operator keeps the operator's own price rights,
            // unlike in the first test.
            Exec("UPDATE t_sys_system SET sys_var_value = @p0 WHERE sys_var_id = @p1", "1", "price_data_grant");

            int oldType = AppInfo.ProductType;
            AppInfo.ProductType = 6;    // 思迅eShop服装管理系统5: the L10x menus
            try
            {
                string errMsg = string.Empty;
                LoginBll bll = new LoginBll();
                // The result is 2, not 1, for this operator, whose role carries branch value 2.
                // GetBranchSel then lists the single branch the test added.
                Assert.Equal(2, bll.Login("2001", "2001", ref errMsg));
                // L101 and L103 map to the first and third of seven positions, which gives
                // "1010000".
                Assert.Equal("1010000", AppInfo.GrantStr);
                Assert.Equal("101010", AppInfo.Price_grant);
                var branches = bll.GetBranchSel("2001");
                Assert.Single(branches.Rows);
                Assert.Equal("0001", branches.Rows[0]["branch_no"].ToString());

                AppInfo.ProductType = 0;    // other editions read the K10x menus
                Assert.Equal(2, bll.Login("2001", "2001", ref errMsg));
                // Only K102 is read here, which sets the second position: "0100000".
                Assert.Equal("0100000", AppInfo.GrantStr);
            }
            finally
            {
                // Restores the static edition so that later tests read the menus they expect.
                AppInfo.ProductType = oldType;
            }
        }

        [Fact]
        public void SignInAfterASavedSetupReadsTheLRights()
        {
            Exec("INSERT INTO t_sys_operator (oper_id, oper_name, oper_pw, oper_status, branch_no) VALUES (@p0, @p1, @p2, @p3, @p4)",
                "2003", "收银", Gfunc.Encrypt("2003"), "正常", "0001");
            Exec("INSERT INTO t_sys_role (role_id, role_name, branch) VALUES (@p0, @p1, @p2)", "03", "收银员", "1");
            Exec("INSERT INTO t_sys_oper_roles (oper_id, role_id) VALUES (@p0, @p1)", "2003", "03");
            Exec("INSERT INTO t_sys_role_grant (role_id, menu_id, grant0) VALUES (@p0, @p1, @p2)", "03", "L103", "1");

            // What Program.Main does at start with the setting Version that the setup form saved.
            FrmVersionSetup.ApplyVersion("思迅eShop5商业管理系统");
            try
            {
                Assert.Equal("eShop5Mini", AppInfo.ProductID);
                string errMsg = string.Empty;
                Assert.Equal(1, new LoginBll().Login("2003", "2003", ref errMsg));
                Assert.Equal("0010000", AppInfo.GrantStr);
            }
            finally
            {
                // Resetting both the version and ProductType leaves later tests on the K menus of
                // edition 0.
                FrmVersionSetup.ApplyVersion(string.Empty);
                AppInfo.ProductType = 0;
            }
        }
    }
}
