using System;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.WEBSERVICE.Model;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 客至送货单 (t_rm_salecust_send): the till uploads the lines of an order for delivery, downloads the store's open
    /// ones, marks an order done and sets a line's gift flag.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>上传: one order line, open (send_flag 0).</summary>
        public bool InsertCSFlow(t_rm_salecust_send csorder)
        {
            return DBHelper.ExecuteSql("insert into t_rm_salecust_send (sheet_no, flow_no, branch_no, cust_name, cust_tel, cust_addr, item_no, sale_qty, sale_price, gift_flag, pay_flag, send_flag, oper_id, oper_date)" +
                " values (@sheet_no, @flow_no, @branch_no, @cust_name, @cust_tel, @cust_addr, @item_no, @sale_qty, @sale_price, @gift_flag, @pay_flag, '0', @oper_id, @oper_date)",
                new SqlParameter("@sheet_no", csorder.sheet_no), new SqlParameter("@flow_no", csorder.flow_no), new SqlParameter("@branch_no", csorder.branch_no),
                new SqlParameter("@cust_name", csorder.cust_name), new SqlParameter("@cust_tel", csorder.cust_tel), new SqlParameter("@cust_addr", csorder.cust_addr),
                new SqlParameter("@item_no", csorder.item_no), new SqlParameter("@sale_qty", (object)csorder.sale_qty), new SqlParameter("@sale_price", (object)csorder.sale_price),
                new SqlParameter("@gift_flag", csorder.gift_flag ?? "0"), new SqlParameter("@pay_flag", csorder.pay_flag ?? "0"), new SqlParameter("@oper_id", csorder.oper_id),
                new SqlParameter("@oper_date", csorder.oper_date ?? DateTime.Now)) > 0;
        }

        /// <summary>单据更新: the order's lines are done (send_flag 1); false when the order has no open line.</summary>
        public bool UpdateCSFlow(string sheet_no)
        {
            return DBHelper.ExecuteSql("update t_rm_salecust_send set send_flag = '1' where sheet_no = @sheet_no and (send_flag is null or send_flag <> '1')",
                new SqlParameter("@sheet_no", sheet_no ?? "")) > 0;
        }

        /// <summary>单据下载: the store's open order lines, narrowed by pay flag and receipt when they are given.</summary>
        public DataTable GetCSOrderNewDetail(string branch_no, string pay_flag, string flow_no)
        {
            DataTable dt = DBHelper.GetData("select * from t_rm_salecust_send where branch_no = @branch_no and (send_flag is null or send_flag <> '1')" +
                " and (@pay_flag = '' or pay_flag = @pay_flag) and (@flow_no = '' or flow_no = @flow_no) order by sheet_no, flow_id",
                new SqlParameter("@branch_no", branch_no ?? ""), new SqlParameter("@pay_flag", pay_flag ?? ""), new SqlParameter("@flow_no", flow_no ?? ""));
            dt.TableName = "t_rm_salecust_send";
            return dt;
        }

        /// <summary>赠品标记: the gift flag of the order's line for the item (every line of the order when no item is named).</summary>
        public int CusSend_Update(t_rm_salecust_send csorder)
        {
            return DBHelper.ExecuteSql("update t_rm_salecust_send set gift_flag = @gift_flag where sheet_no = @sheet_no and (@item_no = '' or item_no = @item_no)",
                new SqlParameter("@gift_flag", csorder.gift_flag ?? "1"), new SqlParameter("@sheet_no", csorder.sheet_no ?? ""), new SqlParameter("@item_no", csorder.item_no ?? ""));
        }
    }
}
