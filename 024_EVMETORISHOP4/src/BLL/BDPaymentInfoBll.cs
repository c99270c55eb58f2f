using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 账务代码 (t_bd_payment_info), by pay_flag: 0 前台付款方式, 1 非交易收入, 2 后台付款方式, 4 往来费用,
    /// 5 现金账户付款方式, 6 系统隐藏代码.
    /// </summary>
    public class BDPaymentInfoBll
    {
        private const string Columns = "pay_way, pay_flag, pay_name, rate, default_amt, acc_flag, jf_flag, jk_flag, pay_memo, open_drawer_flag, virtual_flag";

        public bool Exists(string payWay, string payFlag)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_payment_info WHERE pay_way = @pay_way AND pay_flag = @pay_flag",
                P("@pay_way", (payWay ?? "").Trim()), P("@pay_flag", payFlag))) > 0;
        }

        public string GetCodeName(string payWay, string payFlag)
        {
            return Str(DBHelper.GetSingle("SELECT pay_name FROM t_bd_payment_info WHERE pay_way = @pay_way AND pay_flag = @pay_flag",
                P("@pay_way", (payWay ?? "").Trim()), P("@pay_flag", payFlag)));
        }

        public int Insert(t_bd_payment_info model)
        {
            return DBHelper.ExecuteSql("INSERT INTO t_bd_payment_info (" + Columns + ") VALUES (@pay_way, @pay_flag, @pay_name, @rate, @default_amt, @acc_flag, @jf_flag, @jk_flag, @pay_memo, @open_drawer_flag, @virtual_flag)",
                Params(model));
        }

        public int Update(t_bd_payment_info model)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_payment_info SET pay_name = @pay_name, rate = @rate, default_amt = @default_amt, acc_flag = @acc_flag, jf_flag = @jf_flag,"
                + " jk_flag = @jk_flag, pay_memo = @pay_memo, open_drawer_flag = @open_drawer_flag, virtual_flag = @virtual_flag WHERE pay_way = @pay_way AND pay_flag = @pay_flag",
                Params(model));
        }

        private static SqlParameter[] Params(t_bd_payment_info m)
        {
            return new[]
            {
                P("@pay_way", (m.pay_way ?? "").Trim()), P("@pay_flag", m.pay_flag), P("@pay_name", m.pay_name), P("@rate", m.rate), P("@default_amt", m.default_amt),
                P("@acc_flag", m.acc_flag), P("@jf_flag", m.jf_flag), P("@jk_flag", m.jk_flag), P("@pay_memo", m.pay_memo),
                P("@open_drawer_flag", m.open_drawer_flag), P("@virtual_flag", m.virtual_flag),
            };
        }

        public int Delete(string payWay, string payFlag)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_bd_payment_info WHERE pay_way = @pay_way AND pay_flag = @pay_flag",
                P("@pay_way", (payWay ?? "").Trim()), P("@pay_flag", payFlag));
        }

        /// <summary>
        /// The codes of a category, one page of them (all categories but the hidden one for ""), with the grid's
        /// display texts jf_flag_name / jk_flag_name (是 / 否).
        /// </summary>
        public PagingBase GetAllCode(string payFlag, PagingBase page)
        {
            PagingHelper.Fill(page, "SELECT " + Columns + ", CASE WHEN jf_flag = '1' THEN '是' ELSE '否' END AS jf_flag_name,"
                + " CASE WHEN jk_flag = '1' THEN '是' ELSE '否' END AS jk_flag_name FROM t_bd_payment_info WHERE (@pay_flag = '' AND pay_flag <> '6') OR pay_flag = @pay_flag",
                "pay_flag, pay_way", P("@pay_flag", payFlag ?? ""));
            return page;
        }

        public DataTable GetLeaguerTypeList(string payFlag)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_payment_info WHERE pay_flag = @pay_flag ORDER BY pay_way", P("@pay_flag", payFlag));
        }

        /// <summary>
        /// The front payment methods a card's money may be paid with (pay_way, pay_name): without the stored-value
        /// card (SAV) and the member card (CRD) themselves, unless every one is asked for.
        /// </summary>
        public DataTable GetPayCode(bool all)
        {
            return DBHelper.GetData("SELECT pay_way, pay_name FROM t_bd_payment_info WHERE pay_flag = '0'" + (all ? "" : " AND pay_way NOT IN ('SAV', 'CRD')")
                + " ORDER BY pay_way");
        }

        /// <summary>The back-office payment methods (category 2).</summary>
        public DataTable GetAccCode()
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_payment_info WHERE pay_flag = '2' ORDER BY pay_way");
        }

        /// <summary>The back-office payment methods whose code or name holds the text.</summary>
        public DataTable GetAccCode(string text)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_payment_info WHERE pay_flag = '2' AND (pay_way LIKE @text OR pay_name LIKE @text) ORDER BY pay_way",
                P("@text", "%" + (text ?? "").Trim() + "%"));
        }

        /// <summary>The non-trade incomes (category 1).</summary>
        public DataTable GetInCode()
        {
            return GetLeaguerTypeList("1");
        }

        /// <summary>The codes of the comma list (pay_way, pay_name ...), as a sheet's cost lines take them.</summary>
        public DataTable GetCodeInfoByCodeNos(string codeNos)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_payment_info WHERE pay_way IN (" + In("c", Split(codeNos), ps) + ") ORDER BY pay_way", ps.ToArray());
        }

        /// <summary>
        /// The code as the edit form reads it: the texts jf_flag_name / jk_flag_name (是 / 否), acc_flag as 启用 / 停用
        /// (stored 0 / 1) and open_drawer_flag / virtual_flag as 是 / 否.
        /// </summary>
        public DataTable Select(string payWay, string payFlag)
        {
            return DBHelper.GetData("SELECT pay_way, pay_flag, pay_name, rate, default_amt, jf_flag, jk_flag, pay_memo,"
                + " CASE WHEN jf_flag = '1' THEN '是' ELSE '否' END AS jf_flag_name, CASE WHEN jk_flag = '1' THEN '是' ELSE '否' END AS jk_flag_name,"
                + " CASE WHEN acc_flag = '0' THEN '启用' ELSE '停用' END AS acc_flag, CASE WHEN open_drawer_flag = '1' THEN '是' ELSE '否' END AS open_drawer_flag,"
                + " CASE WHEN virtual_flag = '1' THEN '是' ELSE '否' END AS virtual_flag FROM t_bd_payment_info WHERE pay_way = @pay_way AND pay_flag = @pay_flag",
                P("@pay_way", (payWay ?? "").Trim()), P("@pay_flag", payFlag));
        }
    }
}
