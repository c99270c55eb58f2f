using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 会员用药记录表
    ///</summary>
    public class t_vip_item_useday : BaseEntity
    {
        /// <summary>
        /// 卡号
        /// </summary>
        public string card_id
        {
            get;set;
        }

        /// <summary>
        /// 商品代码
        /// </summary>
        public string item_no
        {
            get;set;
        }

        /// <summary>
        /// 用药时间
        /// </summary>
        public int? use_day
        {
            get;set;
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo
        {
            get;set;
        }

        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id
        {
            get;set;
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? oper_date
        {
            get;set;
        }
        /// <summary>
        /// 最后销售时间
        /// </summary>
        public DateTime? lastsale_date
        {
            get;set;
        }

    }
}
