using System.Collections.Generic;
using System.Data;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>微订单 (t_order_bill_weixin): a WeChat mall order and its lines (t_order_bill_weixin_detail), as the order detail page shows and prints them.</summary>
    public class t_order_bill_weixin
    {
        private const string Lines = "SELECT d.sheet_no, d.item_no, i.item_name, d.real_qty FROM t_order_bill_weixin_detail d LEFT JOIN t_bd_item_info i ON i.item_no = d.item_no WHERE d.sheet_no = @no";

        /// <summary>The order (oper_date, branch_no, status, orderman, ordertel, pay_type, send_address, modify_oper, memo).</summary>
        public DataTable GetSingleOrder(string sheetNo)
        {
            return DBHelper.GetData("SELECT * FROM t_order_bill_weixin WHERE sheet_no = @no", P("@no", (sheetNo ?? "").Trim()));
        }

        /// <summary>The order's lines (item_no, item_name, real_qty).</summary>
        public DataTable GetOrderDetail(string sheetNo)
        {
            return DBHelper.GetData(Lines + " ORDER BY d.item_no", P("@no", (sheetNo ?? "").Trim()));
        }

        /// <summary>The lines of the order dic["sheet_no"], one page.</summary>
        public PagingBase GetOrderList(PagingBase page, Dictionary<string, string> dic)
        {
            string sheetNo;
            dic.TryGetValue("sheet_no", out sheetNo);
            PagingHelper.Fill(page, Lines, "item_no", P("@no", (sheetNo ?? "").Trim()));
            return page;
        }
    }
}
