/*
 * Answers three order-gating questions about a customer by querying the repository held in _rep:
 * whether the credit limit would be exceeded, whether ordering is frozen, and whether the customer
 * record exists. Each check first filters the customer info table to rows flagged "C" with the
 * given number. The credit check also sums amounts from the receivable/payable flow table.
 */
using System;
using System.Linq;
using System.Runtime.Remoting;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.PublicComponent;


namespace JalviNo.CalteNo.Domain.Wsm.Implement
{
    /// <summary>
    /// 描述：CustomerValidator的主要业务实现
    /// </summary>
    public class CustomerValidator : ICustomerValidator
    {
		/// <summary>
		/// A single repository instance is created per validator and used by all three checks.
		/// </summary>
		private EvmetorRepository _rep =new EvmetorRepository();

        

        /// <summary>
        /// 检查客户额度是否已经超额
        /// true:超额，不能下单
        /// false:还有额度，可以下单
        /// </summary>
        /// <param name="custId"></param>
        /// <returns></returns>
        public bool ValidOverCredit(string custId, decimal amt = 0)
        {
            // A null limit counts as 0, and FirstOrDefault also yields 0 when no customer matches.
            var credit =from s in _rep.t_bd_supcust_info
                        where s.supcust_flag=="C" && s.supcust_no==custId
                        select s.credit_amt ?? 0;
            var credit_amt = credit.FirstOrDefault();
            // A limit of zero or less means no credit check applies, so the customer is reported
            // as not over credit.
            if (credit_amt> 0)
            {
                

                // Outstanding balance of SO and FC rows is the should amount minus both already
                // amounts. Grouping by customer number leaves at most one sum.
                var rec_apy = from c in _rep.t_fm_recpay_flow
                    where (c.trans_no == "SO" || c.trans_no == "FC")
                    where c.supcust_no == custId
                    group c by c.supcust_no
                    into grp select
                        grp.Sum(c => (c.should_amt ?? 0) - (c.already_amt?? 0)-(c.already_amt2??0));

                
                decimal freezno = 0;

                // RI rows add all three amounts to the balance.
                var con = from c in _rep.t_fm_recpay_flow
                    where c.trans_no == "RI"
                    where c.supcust_no == custId
                    select new
                        {
                            acc = (c.should_amt ?? 0) + (c.already_amt ?? 0)+(c.already_amt2??0)
                };

                freezno = con.Count()>0? con.Sum(c => c.acc):0;

                // With no SO/FC rows, the balance is only the RI total.
                decimal rece_amt = rec_apy.Count() > 0 ? (rec_apy.FirstOrDefault() + freezno) : freezno;

                if (credit_amt == 0)
                {
                    return false;
                }
                else
                {
                    // Example: limit 1000, order 200, balance 900 gives 800 - 900 = -100, so the
                    // result is true (over credit).
                    credit_amt = credit_amt - amt;
                    var result = credit_amt - rece_amt;
                    return result < 0;
                }
            }
            else
            {
                return false;
            }
                         
        }


        /// <summary>
        /// 检查客户是否是被冻结的
        /// true:被冻结(不能下单）
        /// false:正常(能下单)
        /// </summary>
        /// <param name="custId"></param>
        /// <returns></returns>
        public bool ValidFrozenOrder(string custId)
        {
            var query = from t in _rep.t_bd_supcust_info
                        where t.supcust_flag == "C" && t.supcust_no == custId
                        select new { order_flag = t.order_flag };
            var del = query.FirstOrDefault();
            
            // A missing customer counts as frozen. Otherwise the customer is frozen only when
            // order_flag is "1".
            return del==null?true:del.order_flag == "1";
            
        }
        /// <summary>
        /// 检查是否是被激活的客户
        /// </summary>
        /// <param name="custId">客户编号</param>
        /// <returns>true:可以下单,false:没有被激活客户，不能下单</returns>
        public bool ValidActiveCustom(string custId)
        {
            var query = from t in _rep.t_bd_supcust_info
                        where t.supcust_flag == "C" && t.supcust_no == custId
                        select new { order_flag = t.order_flag };
            var del = query.FirstOrDefault();
            // Active only means a matching "C" row exists; order_flag is not inspected.
            return del != null;
        }


    }



    /// <summary>
    /// Holds a customer number with a nullable amount.
    /// </summary>
    class ttt
    {
        public string supcust_no { get; set; }
        public decimal? oweAmt { get; set; }

    }

}
