namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 导出Excel列
    /// </summary>
    public class ExcelColumn
    {
        /// <summary>
        /// 列标题
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 字段名
        /// </summary>
        public string field { get; set; }

        /// <summary>
        /// 格式化器名称
        /// </summary>
        public string formatter { get; set; }

        /// <summary>
        /// 对齐方式 center/left/right
        /// </summary>
        public string align { get; set; }

        /// <summary>
        /// 列宽
        /// </summary>
        public int? width { get; set; }

        /// <summary>
        /// 分组ID, -1为不分组
        /// </summary>
        public int groupId { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int orderIndex { get; set; }

        /// <summary>
        /// 合并列数
        /// </summary>
        public int colspan { get; set; }
    }
}
