using System.Collections.Generic;

namespace iShopFSMini.Infrastructure
{
    /// <summary>
    /// The program's texts by number.
    /// </summary>
    public class Language
    {
        private static readonly Dictionary<string, string> _strings = new Dictionary<string, string>
        {
            { "#00000", "系统提示" },
            { "#00001", "数据库版本({0})高于程序版本({1})，请更新程序，否则软件无法正常使用。是否现在更新？" },
        };

        /// <summary>
        /// An unknown number comes back as given.
        /// </summary>
        public static string GetString(string id)
        {
            string text;
            return _strings.TryGetValue(id, out text) ? text : id;
        }
    }
}
