namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 提示信息模型
    /// </summary>
    public class TipModDataPrc
    {
        /// <summary>
        /// 菜单ID
        /// </summary>
        public string menu_id { get; set; }
        /// <summary>
        /// 菜单名称
        /// </summary>
        public string menu_name { get; set; }
        /// <summary>
        /// 菜单URL
        /// </summary>
        public string menu_code { get; set; }

        /// <summary>
        /// Show_NUM
        /// </summary>
        public string show_num { get; set; }
        /// <summary>
        /// 信息数量
        /// </summary>
        public int? num { get; set; }
        /// <summary>
        /// 参数字符串
        /// </summary>
        public string param { get; set; }

    }
}
