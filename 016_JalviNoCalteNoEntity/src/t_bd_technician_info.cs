using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 技师档案表
    /// </summary>
    public class t_bd_technician_info : BaseEntity
    {
        /// <summary>
        /// 技师工号（主键）
        /// </summary>
        public string technician_no { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string technician_name { get; set; }

        /// <summary>
        /// 归属店编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string mobile { get; set; }

        /// <summary>
        /// 性别（男，女）
        /// </summary>
        public string sex { get; set; }

        /// <summary>
        /// 职位（助理、技师、高级技师、按摩师、主管、经理）
        /// </summary>
        public string job { get; set; }

        /// <summary>
        /// 职级(初级，中级，高级)
        /// </summary>
        public string grade { get; set; }

        /// <summary>
        /// 计提补贴金额
        /// </summary>
        public decimal deduct_amt { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string technician_pic { get; set; }

        /// <summary>
        /// 豪礼展示平均分
        /// </summary>
        public decimal? evaluate_num_avg { get; set; }
    }
}
