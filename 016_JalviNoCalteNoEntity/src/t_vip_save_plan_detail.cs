using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 储值送礼计划设置 
    /// </summary>
     public  class t_vip_save_plan_detail : BaseEntity
    {
         /// <summary>
         /// 储值送品编号 
         /// </summary>
         [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
         [Precision(16,0)]
         [Key]
         [Column(Order = 0)]
         public decimal flow_id { get; set; }

         /// <summary>
         /// 计划编号 
         /// </summary>
         public string plan_no { get; set; }

         /// <summary>
         /// 送品单号 
         /// </summary>
         public string sg_no { get; set; }

         /// <summary>
         /// 送品数量 
         /// </summary>
         public int send_num { get; set; }

         /// <summary>
         /// 储值金额 
         /// </summary>
         public decimal? save_amt { get; set; }

         /// <summary>
         /// 停用标志 
         /// </summary>
         public string stop_flag { get; set; }

         /// <summary>
         /// 其他字段1 
         /// </summary>
         public string other1 { get; set; }

         /// <summary>
         /// 其他字段2 
         /// </summary>
         public string other2 { get; set; }

         /// <summary>
         /// 其他字段3 
         /// </summary>
         public string other3 { get; set; }

         /// <summary>
         /// 数值1 
         /// </summary>
         public string num1 { get; set; }

         /// <summary>
         /// 数值2 
         /// </summary>
         public string num2 { get; set; }

         /// <summary>
         /// 数值3 
         /// </summary>
         public string num3 { get; set; }

         /// <summary>
         /// 备注 
         /// </summary>
         public string memo { get; set; }
    }
}
