using System;

namespace WxMessageSend.Model
{
    /// <summary>
    /// One notice's settings: switch, template, send type and the time window of the flows it reads.
    /// </summary>
    public class SettingModel
    {
        public bool IsSend { get; set; }
        public string SendContent { get; set; }
        public SendEnum.SendType SendType { get; set; }
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public int Allsalehh { get; set; }
        /// <summary>
        /// The SMS account (user, password, supplier) and the text added to each message.
        /// </summary>
        public string User { get; set; }
        public string Password { get; set; }
        public string MessSupplier { get; set; }
        public string Messname { get; set; }
    }
}
