/*
 * Wraps an upload file that comes either from disk or from an in-memory byte array with a name and
 * an optional MIME type. Disk-backed items store only the FileInfo. Their name, bytes and MIME
 * type are filled lazily by the getters and cached in the fields. So GetMimeType calls GetContent,
 * which reads the whole file on first use.
 */
using System;
using System.IO;

namespace Aop.Api.Util
{
    /// <summary>
    /// 封装上传文件的类
    /// </summary>
    public class FileItem
    {
        private string fileName;

        private string mimeType;

        private byte[] content;

        /// <summary>
        /// Set only by the disk-based constructors; when null, the name and content came from the
        /// byte-array constructors.
        /// </summary>
        private FileInfo fileInfo;

        public FileItem(FileInfo fileInfo)
        {
            // Existence is checked here but the file is read later, so a file removed in between
            // makes GetContent return null.
            if (fileInfo == null || !fileInfo.Exists)
            {
                throw new ArgumentException("fileInfo is null or not exists!");
            }
            this.fileInfo = fileInfo;
        }

        public FileItem(String filePath)
            : this(new FileInfo(filePath))
        {

        }


        public FileItem(String fileName, byte[] content)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }
            if (content == null || content.Length == 0)
            {
                throw new ArgumentNullException("content");
            }

            this.fileName = fileName;
            this.content = content;
        }

        public FileItem(String fileName, byte[] content, String mimeType)
            : this(fileName, content)
        {
            if (String.IsNullOrEmpty(mimeType))
            {
                throw new ArgumentNullException("mimeType");
            }
            this.mimeType = mimeType;
        }

        public String GetFileName()
        {
            // For disk-based items the name is the full path, so a FileInfo built from a relative
            // path yields its absolute form.
            if (this.fileName == null && fileInfo != null && fileInfo.Exists)
            {
                fileName = fileInfo.FullName;
            }
            return fileName;
        }

        public String GetMimeType()
        {
            if (this.mimeType == null)
            {
                // Derived from the bytes, so a disk-based item with no explicit type reads the
                // file at this point; the result is cached and never recomputed.
                this.mimeType = AopUtils.GetMimeType(GetContent());
            }
            return this.mimeType;
        }

        public byte[] GetContent()
        {
            if (this.content == null)
            {
                if (fileInfo != null && fileInfo.Exists)
                {
                    using (Stream stream = fileInfo.OpenRead())
                    {
                        // The buffer is sized from the stream length and filled by one Read call;
                        // later calls return the cached array without touching the file.
                        this.content = new byte[stream.Length];
                        stream.Read(this.content, 0, this.content.Length);
                    }
                }
            }
            return this.content;
        }
    }
}
