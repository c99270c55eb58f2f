namespace WxMessageSend.Model
{
    /// <summary>
    /// One member's message, gathered per card before it is sent.
    /// </summary>
    public class MessingModel
    {
        public string cardId { get; set; }
        public string content { get; set; }
        public string mobile { get; set; }
        public string vipname { get; set; }
        public string maxflowid { get; set; }
        public string minflowid { get; set; }
    }
}
