using System;
using System.Data;
using EVMETOR.ISHOP4.DAL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>供应商/客户商品 (t_bd_supcust_item): the items a supplier supplies or a customer buys, with their agreed prices.</summary>
    public class BDSupcustItemBll
    {
        /// <summary>The supplier's sale way (sale_way: A 购销, B 代销, C 联营 ...).</summary>
        public string GetSupSaleWay(string supcustNo)
        {
            return Str(DBHelper.GetSingle("SELECT sale_way FROM t_bd_supcust_info WHERE supcust_no = @no", P("@no", (supcustNo ?? "").Trim())));
        }

        /// <summary>True when the card is a customer's (its number or its member card).</summary>
        public bool GetSuPCustomerInfo(string cardId)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_supcust_info WHERE supcust_flag = 'C' AND (supcust_no = @card OR vip_card_id = @card)",
                P("@card", (cardId ?? "").Trim()))) > 0;
        }

        /// <summary>The customer's items with their agreed prices.</summary>
        public DataTable SelectCustomerPoointPriceList(string supcustNo)
        {
            return DBHelper.GetData("SELECT s.supcust_no, s.item_no, i.item_subno, i.item_name, i.unit_no, i.item_size, i.price, i.sale_price, s.appointed_price, s.top_price,"
                + " s.bottom_price, s.last_price, s.sale_way, s.contract_date, s.memo, s.direct_flag, s.default_flag, i.item_clsno,"
                + " CASE WHEN ISNULL(s.appointed_price, 0) = 0 THEN 0 ELSE (s.appointed_price - i.price) / s.appointed_price END AS profit_per"
                + " FROM t_bd_supcust_item s LEFT JOIN t_bd_item_info i ON i.item_no = s.item_no WHERE s.supcust_no = @no ORDER BY s.item_no",
                P("@no", (supcustNo ?? "").Trim()));
        }

        /// <summary>
        /// The supplier's (S) or customer's (C) record as the input page shows it: its columns, the branch (other1) as
        /// branch_no, the salesman's name, and check_out_flag1 / sale_way1 / sup_man_hidden / sup_tel_hidden for the
        /// settlement flag, sale way, contact and telephone.
        /// </summary>
        public DataTable SelectOrderMessage(string supcustFlag, string supcustNo)
        {
            return DBHelper.GetData("SELECT s.*, s.other1 AS branch_no, s.check_out_flag AS check_out_flag1, s.sale_way AS sale_way1, s.sup_man AS sup_man_hidden,"
                + " s.sup_tel AS sup_tel_hidden, o.oper_name FROM t_bd_supcust_info s LEFT JOIN t_sys_operator o ON o.oper_id = s.oper_id"
                + " WHERE s.supcust_no = @no AND s.supcust_flag = @flag",
                P("@flag", supcustFlag ?? "S"), P("@no", (supcustNo ?? "").Trim()));
        }

        /// <summary>"sale_way#discount" of the supplier (经营方式 and 扣率); "" when it is not on file.</summary>
        public string selSupFlag2(string supcustNo)
        {
            DataRow r = First(DBHelper.GetData("SELECT sale_way, discount FROM t_bd_supcust_info WHERE supcust_no = @no", P("@no", (supcustNo ?? "").Trim())));
            return r == null ? "" : Str(r["sale_way"]) + "#" + Str(r["discount"]);
        }

        /// <summary>The sale way of the supplier/customer.</summary>
        public string selCustomerFlag(string supcustNo)
        {
            return GetSupSaleWay(supcustNo);
        }

        /// <summary>The suppliers of an item with their agreed prices.</summary>
        public DataTable SelectSupList(string itemNo)
        {
            return SupcustList(itemNo, "S");
        }

        /// <summary>The sale way (经营方式) of the supplier.</summary>
        public string selSupFlag(string supcustNo)
        {
            return GetSupSaleWay(supcustNo);
        }

        /// <summary>The customers of an item with their agreed prices.</summary>
        public DataTable SelectCustomerList(string itemNo)
        {
            return SupcustList(itemNo, "C");
        }

        private static DataTable SupcustList(string itemNo, string flag)
        {
            return DBHelper.GetData("SELECT s.item_no, s.supcust_no, c.sup_name, s.supcust_flag, s.sale_way, s.appointed_price, s.top_price, s.bottom_price, s.last_price,"
                + " s.contract_date, s.memo, s.default_flag FROM t_bd_supcust_item s LEFT JOIN t_bd_supcust_info c ON c.supcust_no = s.supcust_no"
                + " WHERE s.item_no = @item_no AND ISNULL(s.supcust_flag, c.supcust_flag) = @flag ORDER BY s.supcust_no", P("@item_no", (itemNo ?? "").Trim()), P("@flag", flag));
        }

        /// <summary>
        /// The charges (收费项目) of the supplier in force on the day: the lines of its approved cycle-cost sheets
        /// (t_fm_supcyclecost_master/detail) whose period holds the day.
        /// </summary>
        public DataTable getSupplyFee(DateTime day, string supcustNo)
        {
            return DBHelper.GetData("SELECT d.sheet_no, d.charge_no, p.pay_name AS charge_name, d.pay_type, d.default_amt, d.calender, d.charge_date, d.charge_type, d.memo,"
                + " m.start_date, m.end_date FROM t_fm_supcyclecost_master m, t_fm_supcyclecost_detail d LEFT JOIN t_bd_payment_info p ON p.pay_way = d.charge_no"
                + " WHERE d.sheet_no = m.sheet_no AND m.supcust_no = @no AND m.approve_flag = '1' AND m.start_date <= @day AND m.end_date >= @day ORDER BY d.charge_no",
                P("@no", (supcustNo ?? "").Trim()), P("@day", day));
        }
    }
}
