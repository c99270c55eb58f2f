namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 技师等级档案表
    /// </summary>
    public class t_bd_technician_grade : BaseEntity
    {
        /// <summary>
        /// 技师等级编码
        /// </summary>
        public string grade_no { get; set; }

        /// <summary>
        /// 职级名称
        /// </summary>
        public string grade_name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }
}
