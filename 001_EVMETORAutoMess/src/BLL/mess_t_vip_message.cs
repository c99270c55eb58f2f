/*
 * Business wrapper over DAL.mess_t_vip_message: Add passes a model straight to the DAL, and
 * CountByStoredSended builds a WHERE fragment and asks the DAL to count matching rows.
 */
using EVMETOR.AutoMess.DAL;
using EVMETOR.AutoMess.Model;
using System;
namespace EVMETOR.AutoMess.BLL
{
	/// <summary>
	/// 业务逻辑类mess_t_vip_message 的摘要说明。
	/// </summary>
	public class mess_t_vip_message
	{
        private readonly DAL.mess_t_vip_message dal = new DAL.mess_t_vip_message();
		public mess_t_vip_message()
		{}

        public decimal Add(Model.mess_t_vip_message model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 统计某个发送对象的发送状态
        /// </summary>
        /// <param name="flow_no">发送对象的流水号</param>
        public int CountByStoredSended(string flow_no, Comm.CommonEnum.MessReceiveType sendFlag)
        {
            string strWhere = string.Empty;
            // Single quotes are doubled before the number goes inside the quoted SQL literal, e.g.
            // A'1 becomes A''1; null becomes empty.
            string safeFlowNo = (flow_no ?? string.Empty).Replace("'", "''");
            
            // Sms counts rows with both send flags '1'; other receive types need send_flag '2' and
            // send_flag_wx '0' or '1'.
            if(sendFlag == Comm.CommonEnum.MessReceiveType.Sms)
            {
                strWhere = string.Format(" AND oper_type='O' AND flow_no='{0}' AND send_flag='1' AND send_flag_wx='1' ", safeFlowNo);
            }
            else
            {
                strWhere = string.Format(" AND oper_type='O' AND flow_no='{0}' AND send_flag='2' and (send_flag_wx='0' or send_flag_wx='1') ", safeFlowNo);
             
            }

            return dal.CountBy(strWhere);
        }
    }
}
