using System;
using System.Data;
using System.Data.SqlClient;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// POS 后台服务业务层: the data behind the POS SOAP service (021 PosService) and its REST twin
    /// (022 POSController), read and written through the product database.
    /// </summary>
    public partial class PosServiceBll
    {
        private DataTable Query(string sql, params SqlParameter[] param)
        {
            using (var repository = new EvmetorRepository())
            {
                return repository.Database.SqlQueryForDatatable(sql, CommandType.Text, param);
            }
        }

        /// <summary>
        /// 系统参数: the t_sys_system value of varId, or defaultValue when the key is absent.
        /// </summary>
        public string GetSystemValue(string varId, string defaultValue)
        {
            DataTable dt = Query("select sys_var_value from t_sys_system where sys_var_id = @id", new SqlParameter("@id", varId));
            if (dt.Rows.Count == 0 || dt.Rows[0][0] == System.DBNull.Value)
            {
                return defaultValue;
            }
            return dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// 销售明细 of one receipt (t_rm_saleflow)
        /// </summary>
        public DataTable GetSaleFlowInfo(string branchNo, string flowNo)
        {
            return Query("select * from t_rm_saleflow where branch_no = @branch_no and flow_no = @flow_no order by flow_id", new SqlParameter("@branch_no", branchNo), new SqlParameter("@flow_no", flowNo));
        }

        /// <summary>
        /// 付款明细 of one receipt (t_rm_payflow)
        /// </summary>
        public DataTable GetPayFlowDetails(string branchNo, string flowNo)
        {
            return Query("select * from t_rm_payflow where branch_no = @branch_no and flow_no = @flow_no order by flow_id", new SqlParameter("@branch_no", branchNo), new SqlParameter("@flow_no", flowNo));
        }

        /// <summary>
        /// 批发销售明细 of one receipt (t_rm_saleflow_ws)
        /// </summary>
        public DataTable WsGetSelect(string branchNo, string flowNo)
        {
            return Query("select * from t_rm_saleflow_ws where branch_no = @branch_no and flow_no = @flow_no order by flow_id", new SqlParameter("@branch_no", branchNo), new SqlParameter("@flow_no", flowNo));
        }

        /// <summary>
        /// 销售明细 of a receipt number, any store
        /// </summary>
        public DataTable GetSaleFlowByFlow(string flow_no)
        {
            return Query("select * from t_rm_saleflow where flow_no = @flow_no order by flow_id", new SqlParameter("@flow_no", flow_no));
        }

        /// <summary>
        /// 会员消费记录: the sale lines of a card in a store between two dates (whole days)
        /// </summary>
        public DataTable GetSaleFlowByVips(string branch_no, string card_id, string startDate, string endDate, bool isKZ)
        {
            return Query("select * from t_rm_saleflow where branch_no = @branch_no and card_id = @card_id and oper_date >= @start and oper_date < @end order by oper_date, flow_id", new SqlParameter("@branch_no", branch_no), new SqlParameter("@card_id", card_id), new SqlParameter("@start", DateTime.Parse(startDate).Date), new SqlParameter("@end", DateTime.Parse(endDate).Date.AddDays(1)));
        }

        /// <summary>
        /// 客至会员消费记录: as GetSaleFlowByVips for the cards of a mobile number
        /// </summary>
        public DataTable GetSaleFlowByKZVips(string branch_no, string mobile, string startDate, string endDate)
        {
            return Query("select * from t_rm_saleflow where branch_no = @branch_no and card_id in (select card_id from t_rm_vip_info where mobile = @mobile) and oper_date >= @start and oper_date < @end order by oper_date, flow_id", new SqlParameter("@branch_no", branch_no), new SqlParameter("@mobile", mobile), new SqlParameter("@start", DateTime.Parse(startDate).Date), new SqlParameter("@end", DateTime.Parse(endDate).Date.AddDays(1)));
        }

        /// <summary>
        /// 供应商 (t_bd_supcust_info, supcust_flag S)
        /// </summary>
        public DataTable GetSupplies(string branchNo)
        {
            return Query("select * from t_bd_supcust_info where supcust_flag = 'S' order by supcust_no");
        }

        /// <summary>
        /// 供应商 whose number or name contains supNo
        /// </summary>
        public DataTable GetSuppliesByFilter(string branchNo, string supNo)
        {
            return Query("select * from t_bd_supcust_info where supcust_flag = 'S' and (supcust_no like @filter or sup_name like @filter) order by supcust_no", new SqlParameter("@filter", "%" + supNo + "%"));
        }

        /// <summary>
        /// 客户 (supcust_flag C) whose number or name contains supNo
        /// </summary>
        public DataTable GetCustomersByFilter(string branchNo, string supNo, string operId)
        {
            return Query("select * from t_bd_supcust_info where supcust_flag = 'C' and (supcust_no like @filter or sup_name like @filter) order by supcust_no", new SqlParameter("@filter", "%" + supNo + "%"));
        }

        /// <summary>
        /// 盘点批号: the unapproved check batches of a store (t_im_check_init)
        /// </summary>
        public DataTable GetCheckNoList(string branchNo, string operId)
        {
            return Query("select * from t_im_check_init where branch_no = @branch_no and (approve_flag is null or approve_flag <> '1') order by sheet_no desc", new SqlParameter("@branch_no", branchNo));
        }

        /// <summary>
        /// 券包明细: the certificates of a bag (t_vip_certbags_set_detail)
        /// </summary>
        public DataTable GetCertbagsInfoList(string certb_id)
        {
            return Query("select * from t_vip_certbags_set_detail where certbags_id = @id", new SqlParameter("@id", certb_id));
        }

        /// <summary>
        /// 会员券包: the bags a card bought (t_vip_certbags_flow)
        /// </summary>
        public DataTable GetCertbagsInfoByVip(string card_id, string branch_no)
        {
            return Query("select * from t_vip_certbags_flow where card_id = @card_id order by oper_date", new SqlParameter("@card_id", card_id));
        }
    }
}
