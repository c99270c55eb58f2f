/*
 * Records a sale of a coupon bag to a member card: the bag id, the number sold, a nullable price,
 * the sale flow_no, the branch, and the operator and time.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 卡券包销售单
    ///</summary>
    public class t_vip_certbags_flow : BaseEntity
    {
        /// <summary>
        /// flow_id carries no attributes, so its value comes from whoever builds the row; as a
        /// non-nullable decimal it defaults to 0.
        /// </summary>
        public decimal flow_id
        {
            get;set;
        }

        public string card_id
        {
            get;set;
        }

        public string certbags_id
        {
            get;set;
        }

        public int sale_num
        {
            get;set;
        }

        public decimal? certbags_price
        {
            get;set;
        }

        public string flow_no
        {
            get;set;
        }

        public string branch_no
        {
            get;set;
        }

        public DateTime? oper_date
        {
            get;set;
        }

        public string oper_id
        {
            get;set;
        }

    }
}
