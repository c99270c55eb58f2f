namespace BLL
{
    /// <summary>
    /// The SMS gateway account from mess_t_sys_system: supplier, user, password, the text added to every message
    /// ([sender name]), the gateway address and its id.
    /// </summary>
    public class MessageAgent
    {
        public string messageSend { get; set; }
        public string userId { get; set; }
        public string userPwd { get; set; }
        public string userEnd { get; set; }
        public string linkRef { get; set; }
        public string linkID { get; set; }
    }
}
