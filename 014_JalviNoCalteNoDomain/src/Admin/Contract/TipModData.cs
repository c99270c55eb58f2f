namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 提示信息模型
    /// </summary>
    public class TipModData
    {
        /// <summary>
        /// 展示类型
        /// </summary>
        public string ShowType { get; set; }
        /// <summary>
        /// 菜单ID
        /// </summary>
        public string MenuID { get; set; }
        /// <summary>
        /// 菜单名称
        /// </summary>
        public string MenuName { get; set; }
        /// <summary>
        /// 菜单URL
        /// </summary>
        public string MenuUrl { get; set; }
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShow { get; set; }

        /// <summary>
        /// 是否显示数量
        /// </summary>
        public bool IsShowNum { get; set; }
        /// <summary>
        /// 信息数量
        /// </summary>
        public string MsgNum { get; set; }
        /// <summary>
        /// 参数字符串
        /// </summary>
        public string Param { get; set; }

    }
}
