/*
 * Converts arbitrary objects to int, long or string through their trimmed ToString text. When the
 * object is null or the text does not parse, it returns the caller's default instead of throwing.
 */
namespace FaceRecognition.Common
{
    /// <summary>
    /// 字符串操作扩展方法
    /// </summary>
    internal class SISString
    {
        /// <summary>
        /// 尝试将字符串转换为int类型
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static int TryInt(object obj, int defValue = 0)
        {
            int val = defValue;
            // A failed TryParse overwrites val with 0, so the default has to be returned
            // explicitly: " 42 " gives 42, while "4.2" or null gives defValue.
            if (obj != null && int.TryParse(obj.ToString().Trim(), out val))
                return val;
            else
                return defValue;
        }
        /// <summary>
        /// 尝试将字符串转换为Long类型
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static long TryLong(object obj, long defValue = 0)
        {
            long val = defValue;
            if (obj != null && long.TryParse(obj.ToString().Trim(), out val))
                return val;
            else
                return defValue;
        }

        /// <summary>
        /// 尝试将获取到的对象转换为String类型
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static string TryString(object obj, string defValue = "")
        {
            string val = defValue;
            try
            {
                if (obj != null)
                {
                    // Only the text is trimmed; a null obj or a ToString that throws leaves
                    // defValue.
                    val = obj.ToString().Trim();
                }
            }
            catch
            {
                val = defValue;
            }
            return val;
        }
    }
}
