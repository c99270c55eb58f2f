/*
 * A serializable data holder for one message record: a flow number, member and group codes, a
 * mobile number, an operator, operation and send dates, the message text, a region, an optional
 * message id, a memo, a member name and a card number. Each property reads and writes its own
 * backing field with no checks or conversion, so values pass through unchanged.
 */
using System;


namespace EVMETOR.AutoMess
{
    /// <summary>
    /// Every field is a string, a decimal or a nullable value type, so all of them can take part in
    /// the runtime's serialization.
    /// </summary>
    [Serializable]
    public class Messageflow
    {
        public Messageflow()
        {  }
        #region Model
        /// <summary>
        /// flow_id is a non-nullable decimal, so a record whose flow number was never set reports 0
        /// rather than null.
        /// </summary>
        private decimal _flow_id;
        private string _cust_no;
        private string _group_no;
        private string _mobile;
        private string _oper_id;
        /// <summary>
        /// Both dates are nullable, so a record can exist without an operation or send time, and
        /// readers must check HasValue before using them.
        /// </summary>
        private DateTime? _oper_date;
        private DateTime? _send_date;
        private string _mess;
        private string _region;
        /// <summary>
        /// Unlike flow_id, mess_id is nullable, so an unset message id reads as null instead of 0.
        /// </summary>
        private decimal? _mess_id;
        private string _memo;
        private string _cust_name;
        /// <summary>
        /// card_id alone starts as an empty string, while every other string field starts as null,
        /// so code that trims or compares those fields has to handle null.
        /// </summary>
        private string _card_id = "";
        /// <summary>
        /// 会员 卡号
        /// </summary>
        public string card_id
        {
            set { _card_id = value; }
            get { return _card_id; }
        }

        /// <summary>
        /// 流水号
        /// </summary>
        public decimal flow_id
        {
            set { _flow_id = value; }
            get { return _flow_id; }
        }
        /// <summary>
        /// 会员编码
        /// </summary>
        public string cust_no
        {
            set { _cust_no = value; }
            get { return _cust_no; }
        }
        /// <summary>
        /// 账户编码
        /// </summary>
        public string group_no
        {
            set { _group_no = value; }
            get { return _group_no; }
        }
        /// <summary>
        /// 手机号
        /// </summary>
        public string mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }
        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id
        {
            set { _oper_id = value; }
            get { return _oper_id; }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? oper_date
        {
            set { _oper_date = value; }
            get { return _oper_date; }
        }
        /// <summary>
        /// 发送日期
        /// </summary>
        public DateTime? send_date
        {
            set { _send_date = value; }
            get { return _send_date; }
        }
        /// <summary>
        /// 消息
        /// </summary>
        public string mess
        {
            set { _mess = value; }
            get { return _mess; }
        }
        /// <summary>
        /// 区域
        /// </summary>
        public string region
        {
            set { _region = value; }
            get { return _region; }
        }
        public decimal? mess_id
        {
            set { _mess_id = value; }
            get { return _mess_id; }
        }
        public string memo
        {
            set { _memo = value; }
            get { return _memo; }
        }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string cust_name
        {
            set { _cust_name = value; }
            get { return _cust_name; }
        }
        #endregion Model
    }
}
