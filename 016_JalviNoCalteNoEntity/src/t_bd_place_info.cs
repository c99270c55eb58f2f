using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 卖场信息表
    /// </summary>
    public class t_bd_place_info : BaseEntity
    {
        /// <summary>
        /// 卖场编码
        /// </summary>
        public string place_no { get; set; }

        /// <summary>
        /// 卖场名称
        /// </summary>
        public string place_name { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 卖场备注
        /// </summary>
        public string place_notes { get; set; }

        /// <summary>
        /// 是否可用 0:可用 1：不可用
        /// </summary>
        public string usable_flag { get; set; }

        /// <summary>
        /// Holds another place's place_no. Nothing here stops it naming this same place or a place
        /// under a different branch_no.
        /// </summary>
        public string super_place_no { get; set; }
    }
}
