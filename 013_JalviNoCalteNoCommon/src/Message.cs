namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// Most texts are string.Format patterns. DbEntityValidationError takes entity name then state,
    /// and one DbEntityValidationErrorMessage line follows per failing property.
    /// </summary>
    public static class Message
    {
        /// <summary>
        /// 预期导入文件类型，不是预期的文件类型
        /// </summary>
        public static readonly string InvalidImportedFileType = "无效的文件类型！只支持【{0}】类型的文件，请重新导入！";

        /// <summary>
        /// 验证数据结果
        /// </summary>
        public static readonly string DbEntityValidationError = "实体对象【{0}】 状态 【{1}】 有如下验证错误:";

        /// <summary>
        /// 验证数据结果
        /// </summary>
        public static readonly string DbEntityValidationErrorMessage = "- 属性: 【{0}】, 错误: 【{1}】";


        /// <summary>
        /// 文本框的字符长度超过数据库字符串允许的最大限制
        /// </summary>
        public static readonly string LargerMaxLengthString = "输入的字符长度超过最大限制，请重新输入！";


        /// <summary>
        /// 没有数据需要打印
        /// </summary>
        public static readonly string NotDataPrintAlert = "没有数据需要打印！";

        /// <summary>
        /// 参数变量值为Null或为空值
        /// </summary>
        public static readonly string ArgNull = "参数变量【{0}】不能为空值，请确认！";

        /// <summary>
        /// 超出范围
        /// </summary>
        public static readonly string ArgOutOfRange = "超出范围，正确范围为{0}！";
    }
}
