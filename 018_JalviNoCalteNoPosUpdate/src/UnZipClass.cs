using ICSharpCode.SharpZipLib.Zip;

namespace JalviNo.CalteNo.PosUpdate
{
    public static class UnZipClass
    {
        /// <summary>
        /// Extracts every entry of zipFile, with its folders, into targetDirectory, overwriting files
        /// already there. An empty password opens an unencrypted zip.
        /// </summary>
        public static void UnZip(string zipFile, string targetDirectory, string password)
        {
            FastZip fastZip = new FastZip();
            if (!string.IsNullOrEmpty(password))
            {
                fastZip.Password = password;
            }
            fastZip.ExtractZip(zipFile, targetDirectory, FastZip.Overwrite.Always, null, null, null, true);
        }
    }
}
