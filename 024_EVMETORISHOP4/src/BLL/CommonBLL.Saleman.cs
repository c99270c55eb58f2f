using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    public partial class CommonBLL
    {
        /// <summary>
        /// 自动分配营销员 (the member marketing settings page, setting auto_alloc_sale "1/begin/end/count/containsDefault"):
        /// a member without a saleman (or, with containsDefault "1", one with the new members' default saleman of
        /// t_rm_vip_setup) gets the saleman who served the most of the member's sales (t_rm_saleflow flows by card_no)
        /// between begin and end, when that saleman served at least count of them. False when the setting is off or
        /// no member was updated.
        /// </summary>
        public static bool AutoAllocationSaleman()
        {
            string[] set = PubClass.GetSystemValue("auto_alloc_sale", "0").Split('/');
            DateTime begin, end;
            int count;
            if (set.Length < 4 || set[0] != "1" || !DateTime.TryParse(set[1], out begin) || !DateTime.TryParse(set[2], out end)
                || !int.TryParse(set[3], out count) || count < 1)
            {
                return false;
            }
            bool containsDefault = set.Length > 4 && set[4] == "1";
            string defaultSale = Convert.ToString(DBHelper.GetSingle("select sale_id from t_rm_vip_setup where card_id = 'default'")).Trim();

            DataTable sales = DBHelper.GetData("select card_no, sale_man, count(distinct flow_no) as num from t_rm_saleflow"
                + " where oper_date >= @begin and oper_date < @end and card_no <> '' and sale_man <> '' group by card_no, sale_man",
                new SqlParameter("@begin", begin.Date), new SqlParameter("@end", end.Date.AddDays(1)));
            var best = new Dictionary<string, KeyValuePair<string, int>>();
            foreach (DataRow row in sales.Rows)
            {
                string card = row["card_no"].ToString().Trim();
                int num = Convert.ToInt32(row["num"]);
                KeyValuePair<string, int> current;
                if (num >= count && (!best.TryGetValue(card, out current) || num > current.Value))
                {
                    best[card] = new KeyValuePair<string, int>(row["sale_man"].ToString().Trim(), num);
                }
            }

            var updates = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (DataRow member in DBHelper.GetData("select card_id, sale_id from t_rm_vip_info").Rows)
            {
                string card = member["card_id"].ToString().Trim();
                string saleId = member["sale_id"] == DBNull.Value ? "" : member["sale_id"].ToString().Trim();
                bool open = saleId == "" || (containsDefault && defaultSale != "" && saleId == defaultSale);
                if (open && best.ContainsKey(card) && best[card].Key != saleId)
                {
                    updates.Add(new KeyValuePair<string, SqlParameter[]>("update t_rm_vip_info set sale_id = @sale_id where card_id = @card_id",
                        new[] { new SqlParameter("@sale_id", best[card].Key), new SqlParameter("@card_id", card) }));
                }
            }
            return updates.Count > 0 && DBHelper.ExecuteSqlTran(updates) > 0;
        }
    }
}
