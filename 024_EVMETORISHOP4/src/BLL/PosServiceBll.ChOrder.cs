using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 退换货申请 (线上维权, t_rm_chorder_new / _detail): order_state 0 待处理, 1 同意, 2 驳回, 3 完成. The platform's
    /// applications reach the store through UpdatePosCHOrder; the till finds, deals with and closes them.
    /// </summary>
    public partial class PosServiceBll
    {
        private static readonly string[] ChOrderColumns = { "branch_no", "order_no", "flow_no", "business_type", "order_type", "order_state", "cur_flow_id", "card_id", "cust_name", "cust_tel", "amount", "apply_reason", "back_reason", "urge_flag", "memo" };

        private static DataTable ChOrders(string currentBranchNo, string branchNo, string strwhere, string state)
        {
            return RmSql.Query("select * from t_rm_chorder_new where branch_no = @p0 and (sheet_no = @p1 or order_no = @p1 or flow_no = @p1)" + (state == null ? "" : " and order_state = @p2") + " order by oper_date desc",
                string.IsNullOrEmpty(branchNo) ? currentBranchNo ?? "" : branchNo, (strwhere ?? "").Trim(), state);
        }

        /// <summary>根据订单号、门店号查询申请 (门店 branchNo, else the till's store).</summary>
        public DataTable GetCHOrderNewByWhere(string currentBranchNo, string branchNo, string strwhere)
        {
            DataTable dt = ChOrders(currentBranchNo, branchNo, strwhere, null);
            dt.TableName = "GetCHOrderNewByWhere";
            return dt;
        }

        /// <summary>待退换: the agreed applications of the order, for the till to take the goods back.</summary>
        public DataTable GetToRetCHOrderByWhere(string currentBranchNo, string branchNo, string strwhere)
        {
            DataTable dt = ChOrders(currentBranchNo, branchNo, strwhere, "1");
            dt.TableName = "GetToRetCHOrderByWhere";
            return dt;
        }

        /// <summary>处理申请: the state the store gives an application still open, with the reason of a refusal.</summary>
        public bool DealCHOrder(string sheet_no, string orderState, string backReason)
        {
            return RmSql.Exec("update t_rm_chorder_new set order_state = @p1, back_reason = @p2, modify_date = @p3 where sheet_no = @p0 and order_state = '0'", sheet_no ?? "", orderState, backReason, DateTime.Now) > 0;
        }

        /// <summary>修改状态和转单人: the application's step (curFlowID) and the operator it now stands with; strType names the change.</summary>
        public bool UpdateCHOrderNewState(string strType, string sheet_no, string curFlowID, string modify_oper)
        {
            return RmSql.Exec("update t_rm_chorder_new set cur_flow_id = @p1, modify_oper = @p2, modify_type = @p3, modify_date = @p4 where sheet_no = @p0", sheet_no ?? "", curFlowID, modify_oper, strType, DateTime.Now) > 0;
        }

        /// <summary>退换货明细</summary>
        public DataTable GetCHOrderNewDetail(string sheet_no)
        {
            DataTable dt = RmSql.Query("select * from t_rm_chorder_new_detail where sheet_no = @p0 order by row_id", sheet_no ?? "");
            dt.TableName = "GetCHOrderNewDetail";
            return dt;
        }

        /// <summary>检查新维权单: the store's open applications (their numbers, comma separated; empty when none).</summary>
        public string CheckNewChOrderNew(string branchNo)
        {
            return string.Join(",", RmSql.Query("select sheet_no from t_rm_chorder_new where branch_no = @p0 and order_state = '0' order by oper_date", branchNo ?? "").Rows.Cast<DataRow>().Select(r => RmSql.Str(r[0])));
        }

        /// <summary>
        /// 平台数据: each row (sheet_no and the application's columns) updates the application of that number, or
        /// adds it when new;催款标识 (urge_flag) comes this way.
        /// </summary>
        public bool UpdatePosCHOrder(DataTable dtCHOrder)
        {
            if (dtCHOrder == null || !dtCHOrder.Columns.Contains("sheet_no"))
            {
                return false;
            }
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (DataRow row in dtCHOrder.Rows)
            {
                string sheetNo = Cell(row, "sheet_no");
                string[] cols = ChOrderColumns.Where(c => dtCHOrder.Columns.Contains(c)).ToArray();
                var values = new List<object> { sheetNo };
                values.AddRange(cols.Select(c => row[c] == DBNull.Value ? null : (object)Cell(row, c)));
                values.Add(DateTime.Now);
                string at = "@p" + (cols.Length + 1);
                if (RmSql.Any("select 1 from t_rm_chorder_new where sheet_no = @p0", sheetNo))
                {
                    statements.Add(RmSql.St("update t_rm_chorder_new set " + string.Join(", ", cols.Select((c, i) => c + " = @p" + (i + 1)).Concat(new[] { "modify_date = " + at })) + " where sheet_no = @p0", values.ToArray()));
                }
                else
                {
                    statements.Add(RmSql.St("insert into t_rm_chorder_new (sheet_no, " + string.Join(", ", cols) + (cols.Contains("order_state") ? "" : ", order_state") + ", oper_date) values (@p0, "
                        + string.Join(", ", cols.Select((c, i) => "@p" + (i + 1))) + (cols.Contains("order_state") ? "" : ", '0'") + ", " + at + ")", values.ToArray()));
                }
            }
            string err = "";
            if (!RmSql.Tran(statements, ref err))
            {
                throw new InvalidOperationException(err);
            }
            return true;
        }

        /// <summary>外卖平台门店号: the store's shop number on the platform (businessType EL, MT ...), empty when unset.</summary>
        public string GetLineBranchNo(string businessType, string offline_branchNo)
        {
            return RmSql.Str(RmSql.Scalar("select online_branch_no from t_bd_branch_online where branch_no = @p0 and business_type = @p1", offline_branchNo ?? "", (businessType ?? "").Trim().ToUpper()));
        }

        /// <summary>更新退货申请状态: the take-out return application of the order at the store.</summary>
        public bool UpdateRetApplyState(string orderno, string branchNo, string businessType, string orderState)
        {
            return RmSql.Exec("update t_rm_chorder_new set order_state = @p3, modify_date = @p4 where order_no = @p0 and branch_no = @p1 and (business_type = @p2 or @p2 = '')", orderno ?? "", branchNo ?? "", businessType ?? "", orderState, DateTime.Now) > 0;
        }
    }
}
