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

        /// <summary>
        /// Appends the text as a line to the given file, creating the file and its folder when missing.
        /// </summary>
        public static void WriteLog(string filePath, string text)
        {
            string folder = System.IO.Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }
            System.IO.File.AppendAllText(filePath, text + System.Environment.NewLine);
        }
    }
}
