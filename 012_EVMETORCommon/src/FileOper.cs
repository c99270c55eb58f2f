namespace EVMETOR.Common
{
    /// <summary>
    /// Progress lines of the branch download; they go to the same daily file as LogDal.
    /// </summary>
    public static class FileOper
    {
        public static void WriteLog(string message)
        {
            LogDal.WriteLine(message, null);
        }
    }
}
