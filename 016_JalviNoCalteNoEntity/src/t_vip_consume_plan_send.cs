/*
 * Holds one send rule of a consumption gift plan under a plan_no: an sg_no, an int send count, a
 * nullable consume amount, a stop flag, spare other1 to other3 and num1 to num3 columns, and a
 * memo.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 消费型主动赠送计划
    ///</summary>
    public class t_vip_consume_plan_send : BaseEntity
    {
        /// <summary>
        /// Identity key with Precision(16, 0), filled by the database on insert.
        /// </summary>
        [Column(Order=0),Precision(16, 0) ]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal flow_id
        {
            get;set;
        }

        public string plan_no
        {
            get;set;
        }

        public string sg_no
        {
            get;set;
        }

        public int send_num
        {
            get;set;
        }

        public decimal? consume_amt
        {
            get;set;
        }

        public string stop_flag
        {
            get;set;
        }

        public string other1
        {
            get;set;
        }

        public string other2
        {
            get;set;
        }

        public string other3
        {
            get;set;
        }

        /// <summary>
        /// num1 to num3 are strings, so a value such as 10 is held as text and has to be parsed by
        /// the reader.
        /// </summary>
        public string num1
        {
            get;set;
        }

        public string num2
        {
            get;set;
        }

        public string num3
        {
            get;set;
        }

        public string memo
        {
            get;set;
        }

    }
}
