/*
 * Reads string values and subkey names from the Windows registry through read-only keys, each
 * addressed by one path string that starts with a root key name. Every public method opens the key
 * through OpenKey and disposes it after use. A missing key or value becomes a default value rather
 * than an exception.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace EVMETOR.AutoMess
{
    /// <summary>
    /// 注册表读取（路径带根键名，如 HKEY_LOCAL_MACHINE\Software\EVMETOR\eShop\5.0）
    /// </summary>
    public static class SIRegEditor
    {
        /// <summary>
        /// 按路径打开注册表项（只读），不存在返回 null
        /// </summary>
        private static RegistryKey OpenKey(string path)
        {
            // Trailing backslashes are dropped and the path is split at the first one:
            // "HKLM\Software\EVMETOR\" gives root "HKLM" and subkey "Software\EVMETOR".
            path = path.Trim().TrimEnd('\\');
            int pos = path.IndexOf('\\');
            string root = pos < 0 ? path : path.Substring(0, pos);
            string sub = pos < 0 ? string.Empty : path.Substring(pos + 1);
            RegistryKey rootKey;
            // Root names are matched case-insensitively; only the full names and the HKLM and HKCU
            // short forms are known, and any other root returns null.
            switch (root.ToUpper())
            {
                case "HKEY_LOCAL_MACHINE":
                case "HKLM":
                    rootKey = Registry.LocalMachine;
                    break;
                case "HKEY_CURRENT_USER":
                case "HKCU":
                    rootKey = Registry.CurrentUser;
                    break;
                case "HKEY_CLASSES_ROOT":
                    rootKey = Registry.ClassesRoot;
                    break;
                case "HKEY_USERS":
                    rootKey = Registry.Users;
                    break;
                default:
                    return null;
            }
            return sub.Length == 0 ? rootKey : rootKey.OpenSubKey(sub, false);
        }

        /// <summary>
        /// 读取键值，项或值不存在时返回默认值
        /// </summary>
        public static string GetRegistryKey(string path, string name, string defaultValue)
        {
            using (RegistryKey key = OpenKey(path))
            {
                if (key == null)
                    return defaultValue;
                object value = key.GetValue(name);
                // Non-string values such as DWORDs are returned through ToString, so 5 comes back
                // as "5".
                return value == null ? defaultValue : value.ToString();
            }
        }

        /// <summary>
        /// 取得子项名称列表，项不存在时返回空列表
        /// </summary>
        public static List<string> GetRegistrySubList(string path)
        {
            List<string> list = new List<string>();
            using (RegistryKey key = OpenKey(path))
            {
                if (key != null)
                    list.AddRange(key.GetSubKeyNames());
            }
            return list;
        }

        /// <summary>
        /// 是否存在该键值
        /// </summary>
        public static bool IsRegKeyExists(string path, string name)
        {
            using (RegistryKey key = OpenKey(path))
            {
                return key != null && key.GetValue(name) != null;
            }
        }
    }
}
