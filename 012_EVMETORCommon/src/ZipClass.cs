using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace EVMETOR.Common
{
    public static class ZipClass
    {
        /// <summary>
        /// Packs one file, under its own name, into a new zip protected with password (classic zip
        /// encryption, which every unzip tool reads). False, and no exception, when it fails.
        /// </summary>
        public static bool ZipFile(string fileToZip, string zipedFile, string password)
        {
            try
            {
                using (FileStream output = File.Create(zipedFile))
                using (ZipOutputStream zip = new ZipOutputStream(output))
                {
                    zip.SetLevel(6);
                    if (!string.IsNullOrEmpty(password))
                        zip.Password = password;
                    ZipEntry entry = new ZipEntry(Path.GetFileName(fileToZip));
                    entry.DateTime = File.GetLastWriteTime(fileToZip);
                    zip.PutNextEntry(entry);
                    using (FileStream input = File.OpenRead(fileToZip))
                    {
                        input.CopyTo(zip);
                    }
                    zip.CloseEntry();
                    zip.Finish();
                }
                return true;
            }
            catch (Exception ex)
            {
                LogDal.WriteLine(ex);
                return false;
            }
        }
    }
}
