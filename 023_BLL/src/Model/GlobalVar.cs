namespace Model
{
    /// <summary>
    /// The service's settings. The connection, product and send settings are 001's GlobalVar, so the 001 classes
    /// this part uses (DBHelper, SqlHelper, SIGfunc, ...) read the same values; MonitorUrl is this service's own.
    /// </summary>
    public static class GlobalVar
    {
        public static string AppCode { get { return EVMETOR.AutoMess.GlobalVar.AppCode; } set { EVMETOR.AutoMess.GlobalVar.AppCode = value; } }
        public static string AppName { get { return EVMETOR.AutoMess.GlobalVar.AppName; } set { EVMETOR.AutoMess.GlobalVar.AppName = value; } }
        public static string ServerName { get { return EVMETOR.AutoMess.GlobalVar.ServerName; } set { EVMETOR.AutoMess.GlobalVar.ServerName = value; } }
        public static string DataBase { get { return EVMETOR.AutoMess.GlobalVar.DataBase; } set { EVMETOR.AutoMess.GlobalVar.DataBase = value; } }
        public static string DbLogin { get { return EVMETOR.AutoMess.GlobalVar.DbLogin; } set { EVMETOR.AutoMess.GlobalVar.DbLogin = value; } }
        public static string DbPassword { get { return EVMETOR.AutoMess.GlobalVar.DbPassword; } set { EVMETOR.AutoMess.GlobalVar.DbPassword = value; } }
        public static string SendType { get { return EVMETOR.AutoMess.GlobalVar.SendType; } set { EVMETOR.AutoMess.GlobalVar.SendType = value; } }
        public static bool OnlySendWx { get { return EVMETOR.AutoMess.GlobalVar.OnlySendWx; } set { EVMETOR.AutoMess.GlobalVar.OnlySendWx = value; } }
        public static string Send_flag_wx { get { return EVMETOR.AutoMess.GlobalVar.Send_flag_wx; } set { EVMETOR.AutoMess.GlobalVar.Send_flag_wx = value; } }

        /// <summary>
        /// Address of the monitor service the dongle/trace reports are posted to (setting "MonitorUrl").
        /// </summary>
        public static string MonitorUrl = string.Empty;
    }
}
