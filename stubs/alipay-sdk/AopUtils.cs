// Stands in for Aop.Api.Util.AopUtils of the Alipay .NET SDK (not served by NuGet).
// Only the member this repo calls: GetMimeType(byte[]), used by FileItem (003_FaceRecognition).
namespace Aop.Api.Util
{
    /// <summary>
    /// 工具类
    /// </summary>
    public static class AopUtils
    {
        /// <summary>
        /// 按文件头字节判断图片的 MIME 类型, 不认识的返回 application/octet-stream
        /// </summary>
        public static string GetMimeType(byte[] fileData)
        {
            if (fileData != null && fileData.Length >= 10)
            {
                if (fileData[0] == 0xFF && fileData[1] == 0xD8)
                {
                    return "image/jpeg";
                }
                if (fileData[0] == 0x89 && fileData[1] == 'P' && fileData[2] == 'N' && fileData[3] == 'G')
                {
                    return "image/png";
                }
                if (fileData[0] == 'G' && fileData[1] == 'I' && fileData[2] == 'F')
                {
                    return "image/gif";
                }
                if (fileData[0] == 'B' && fileData[1] == 'M')
                {
                    return "image/bmp";
                }
            }
            return "application/octet-stream";
        }
    }
}
