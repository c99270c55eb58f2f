using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 称重机寄存、改价、销量 (POS): a card's deposited goods (t_rm_tend_luggage_info: sell_way A 寄存 with
    /// limit_qty, taken out by sell_way B lines whose other2 names the deposit flow, real_qty counting what the
    /// deposit gave out), the till's price change, the item's daily sales.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>a list of values ("'1','2'" or "1,2") as an IN list of parameters</summary>
        private static DataTable QueryIn(string sql, string list, params SqlParameter[] more)
        {
            var ps = new List<SqlParameter>(more);
            return DAL.DBHelper.GetData(sql.Replace("{0}", RmSql.In("n", BdSql.Split(list), ps)), ps.ToArray());
        }

        /// <summary>
        /// 根据会员获取礼品: what the card (card number, sent as a number) still has deposited at the store, per
        /// deposit flow and item: deposited less taken.
        /// </summary>
        public DataTable GetGoodsByVipForWeight(string branchNo, decimal vipNum, string cashierNo)
        {
            string card = vipNum.ToString("0");
            return RmSql.Query("select a.flow_no, a.item_no, b.item_name, b.unit_no, sum(a.limit_qty - coalesce(a.real_qty, 0)) as qty from t_rm_tend_luggage_info a left join t_bd_item_info b on b.item_no = a.item_no "
                + "where a.sell_way = 'A' and a.branch_no = @p0 and (a.card_no = @p1 or a.card_id = @p1) group by a.flow_no, a.item_no, b.item_name, b.unit_no having sum(a.limit_qty - coalesce(a.real_qty, 0)) > 0 order by a.flow_no, a.item_no", branchNo ?? "", card);
        }

        /// <summary>根据会员获取所有优惠卡: the card's issued certificates still in date.</summary>
        public DataTable GetVipGiftCertInfoForWeight(string cardId)
        {
            return RmSql.Query("select * from t_rm_gift_certificate where card_id = @p0 and status = '1' and (end_date is null or end_date >= @p1) order by end_date", cardId ?? "", DateTime.Today);
        }

        /// <summary>
        /// 保存寄存/取货单: the lines of ds's first table (flow_no, card_no, item_no, real_qty ...) saved as a deposit
        /// (isJC, sell_way A, limit_qty the quantity) or a pick-up from the deposit flow returnflow (sell_way B,
        /// real_qty of the deposit raised by it; more than is left is refused). Returns what the card has left.
        /// </summary>
        public DataTable SavePosLuggageForWeight(DataSet ds, bool isJC, string returnflow)
        {
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                throw new ArgumentException("没有寄存明细");
            }
            DataTable lines = ds.Tables[0];
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            int flowId = 0;
            foreach (DataRow row in lines.Rows)
            {
                decimal qty = RmSql.Dec(Cell(row, lines.Columns.Contains("real_qty") ? "real_qty" : "limit_qty"));
                string itemNo = Cell(row, "item_no"), cardNo = Cell(row, "card_no");
                if (!isJC)
                {
                    decimal left = RmSql.Dec(RmSql.Scalar("select sum(limit_qty - coalesce(real_qty, 0)) from t_rm_tend_luggage_info where flow_no = @p0 and item_no = @p1 and sell_way = 'A'", returnflow ?? "", itemNo));
                    if (qty > left)
                    {
                        throw new InvalidOperationException("商品 " + itemNo + " 寄存余量不足");
                    }
                    statements.Add(RmSql.St("update t_rm_tend_luggage_info set real_qty = coalesce(real_qty, 0) + @p2 where flow_no = @p0 and item_no = @p1 and sell_way = 'A'", returnflow, itemNo, qty));
                }
                statements.Add(RmSql.St("insert into t_rm_tend_luggage_info (flow_no, card_no, card_id, flow_id, branch_no, item_no, limit_qty, real_qty, oper_date, sell_way, oper_id, cust_name, cust_tel, memo, other2, com_flag, sale_man, item_barcode, sale_price) "
                    + "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, '0', @p15, @p16, @p17)",
                    Cell(row, "flow_no"), cardNo, Cell(row, "card_id") == "" ? cardNo : Cell(row, "card_id"), ++flowId, Cell(row, "branch_no"), itemNo, isJC ? qty : 0m, isJC ? 0m : qty, DateTime.Now, isJC ? "A" : "B",
                    Cell(row, "oper_id"), Cell(row, "cust_name"), Cell(row, "cust_tel"), Cell(row, "memo"), isJC ? "" : returnflow, Cell(row, "sale_man"), Cell(row, "item_barcode"), RmSql.Dec(Cell(row, "sale_price"))));
            }
            string err = "";
            if (!RmSql.Tran(statements, ref err))
            {
                throw new InvalidOperationException(err);
            }
            DataRow first = lines.Rows[0];
            decimal card;
            DataTable left2 = decimal.TryParse(Cell(first, "card_no"), out card) ? GetGoodsByVipForWeight(Cell(first, "branch_no"), card, Cell(first, "oper_id")) : new DataTable();
            left2.TableName = "SavePosLuggageForWeight";
            return left2;
        }

        /// <summary>
        /// 更改售价: the store's sale price of the item becomes newSalePrice, if it still is oldSalePrice; the
        /// change is written to the operator log with the till's computer name.
        /// </summary>
        public bool ChangeSalePrice(string itemNo, string branchNo, string operID, decimal oldSalePrice, decimal newSalePrice, string computerName)
        {
            if (RmSql.Scalar("select item_no from t_bd_item_info where item_no = @p0", itemNo ?? "") == null)
            {
                throw new ArgumentException("商品不存在: " + itemNo);
            }
            decimal current = BranchPrice("sale_price", itemNo, branchNo);
            if (current != oldSalePrice)
            {
                throw new InvalidOperationException("售价已变更为 " + current.ToString("0.00") + ", 请刷新后再改");
            }
            bool has = RmSql.Any("select 1 from t_pc_branch_price where branch_no = @p0 and item_no = @p1", branchNo ?? "", itemNo);
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                has ? RmSql.St("update t_pc_branch_price set sale_price = @p2 where branch_no = @p0 and item_no = @p1", branchNo, itemNo, newSalePrice)
                    : RmSql.St("insert into t_pc_branch_price (branch_no, item_no, price, base_price, sale_price, vip_price, scheme_price) select @p0, item_no, price, base_price, @p2, vip_price, scheme_price from t_bd_item_info where item_no = @p1", branchNo, itemNo, newSalePrice),
                RmSql.St("insert into t_sys_operator_log (oper_date, oper_id, computer_name, trans_no, branch_no, description, modify_type, modify_values, table_name) values (@p0, @p1, @p2, 'PX', @p3, @p4, 'U', @p5, 't_pc_branch_price')",
                    DateTime.Now, operID, computerName, branchNo, "POS更改售价 " + itemNo, oldSalePrice.ToString("0.00##") + "->" + newSalePrice.ToString("0.00##"))
            };
            string err = "";
            if (!RmSql.Tran(statements, ref err))
            {
                throw new InvalidOperationException(err);
            }
            return true;
        }

        /// <summary>商品日均销量: the store's net sale quantity (sales less returns) between the days, per day.</summary>
        public decimal AverageSales(string branch_no, string item_no, DateTime beginDate, DateTime endDate)
        {
            int days = (endDate.Date - beginDate.Date).Days + 1;
            if (days <= 0)
            {
                return 0;
            }
            decimal qty = RmSql.Dec(RmSql.Scalar("select sum(case when sell_way = 'B' then -sale_qnty else sale_qnty end) from t_rm_saleflow where branch_no = @p0 and item_no = @p1 and oper_date >= @p2 and oper_date < @p3",
                branch_no ?? "", item_no ?? "", beginDate.Date, endDate.Date.AddDays(1)));
            return Math.Round(qty / days, 4);
        }

        /// <summary>抵扣金有效期 (days, system setting pay_method_validity).</summary>
        public string GetPayMethodValidity()
        {
            return GetSystemValue("pay_method_validity", "");
        }

        /// <summary>跨店三包: the card's sales in every store, newest first, with the item and store names.</summary>
        public DataTable GetVipSaleOfThree(string card_id)
        {
            return RmSql.Query("select s.*, i.item_name, b.branch_name from t_rm_saleflow s left join t_bd_item_info i on i.item_no = s.item_no left join t_bd_branch_info b on b.branch_no = s.branch_no where s.card_id = @p0 order by s.oper_date desc, s.flow_no, s.flow_id", card_id ?? "");
        }
    }
}
