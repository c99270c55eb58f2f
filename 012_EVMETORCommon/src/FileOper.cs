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

        /// <summary>
        /// 文件sha1散列值: 40 uppercase hex characters, as the installer hashes are kept in the settings.
        /// </summary>
        public static string GetFileSha1(string filePath)
        {
            using (var stream = System.IO.File.OpenRead(filePath))
            using (var sha1 = System.Security.Cryptography.SHA1.Create())
            {
                return System.BitConverter.ToString(sha1.ComputeHash(stream)).Replace("-", "");
            }
        }
    }
}
