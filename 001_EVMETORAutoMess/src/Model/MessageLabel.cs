namespace EVMETOR.AutoMess.Model
{
    /// <summary>
    /// 消息模板中的占位标签（与 #cust、#sex 等标签同一写法）
    /// </summary>
    public class MessageLabel
    {
        private MessageLabel(string field)
        {
            Field = field;
        }

        /// <summary>
        /// 模板中的标签文字
        /// </summary>
        public string Field { get; private set; }

        /// <summary>
        /// 计次方案名称
        /// </summary>
        public static readonly MessageLabel StoredName = new MessageLabel("#stored_name");

        /// <summary>
        /// 计次到期时间
        /// </summary>
        public static readonly MessageLabel StoredExpireTime = new MessageLabel("#stored_expire_time");

        /// <summary>
        /// 计次单号
        /// </summary>
        public static readonly MessageLabel StoredSheetNo = new MessageLabel("#stored_sheet_no");
    }
}
