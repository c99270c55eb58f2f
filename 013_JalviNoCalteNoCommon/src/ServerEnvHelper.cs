/*
 * Reports the package version and checks whether key web files on the server still match the
 * hashes recorded for the package. The version comes from a built-in value when one is set,
 * otherwise from the assembly, and is prefixed with "V6 ". The check compares the MD5 of six known
 * files under the application root with the recorded list, using a file name token for each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 服务器环境相关文件操作
    /// </summary>
    public static class ServerEnvHelper
    {
        /// <summary>
        /// The built-in values hold the recorded version and a comma-separated list of "name#md5"
        /// pairs for the checked files.
        /// </summary>
        private static string PACKAGING_ORIGINAL_DATABASE_VERSION = "20230524";
        private static string PACKAGING_ORIGINAL_FILES_MD5 = "ScriptsGlobalJS#2e8d64960fd428a1dab56e80933c1ce0,ScriptsCommonCommonJS#ed03b2cfe7819d3c26ce992051fbfa1f,ScriptsJqueryGlobalSettingJS#df23a02c3c0866ef6e22f407a9e48fe1,ScriptsMainFrameCommonJS#87277db9b5f5c4e5985389fb49ac5e6a,ScriptsMainFrameLoginJS#6e8ec4e9906a9fe318b5b5042e448727,LoginASP#14464ca6fca948f8d25703bda45cc657";

        /// <summary>
        /// 获取安装包版本
        /// </summary>
        /// <returns></returns>
        public static string GetPackagingVersion()
        {
            //数据库版本/程序集版本
            if (!string.IsNullOrEmpty(PACKAGING_ORIGINAL_DATABASE_VERSION))
            {
                // Rewrites the static field itself, so the prefix is added once. "20230524"
                // becomes "V6 20230524", and later calls return that unchanged.
                if (PACKAGING_ORIGINAL_DATABASE_VERSION.IndexOf("V6") < 0)
                {
                    PACKAGING_ORIGINAL_DATABASE_VERSION = "V6 " + PACKAGING_ORIGINAL_DATABASE_VERSION;
                }
                return PACKAGING_ORIGINAL_DATABASE_VERSION;
            }
            // Reached only when the built-in version is empty.
            var version = AssemblyHelper.GetVersion();
            if (!string.IsNullOrEmpty(version) && version.IndexOf("V6") < 0)
            {
                version = "V6 " + version;
            }
            return version;
        }
        /// <summary>
        /// 校验服务器环境
        /// </summary>
        /// <returns></returns>
        public static bool CheckServerEnv()
        {
            //异常客户端发布的JS文件做验证
            var result = true;
            // With an empty hash list the check is skipped and the method returns true.
            if (!string.IsNullOrWhiteSpace(PACKAGING_ORIGINAL_FILES_MD5))
            {
                try
                {
                    var dir = HttpRuntime.AppDomainAppPath;
                    var packageFileMd5Dic = new Dictionary<string, string>();
                    var serverFileMd5Dic = new Dictionary<string, string>();
                    var tmpFiles = PACKAGING_ORIGINAL_FILES_MD5.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (var tmpFile in tmpFiles)
                    {
                        var fileArray = tmpFile.Split("#".ToCharArray());
                        // Entries that do not split into exactly a name and a hash are ignored.
                        if (fileArray.Length == 2)
                        {
                            packageFileMd5Dic.Add(fileArray[0], fileArray[1]);
                        }
                    }
                    // The dictionary keys here must match the names in the recorded list, or the
                    // lookup below finds nothing and the check fails.
                    serverFileMd5Dic.Add("ScriptsGlobalJS", FileOper.GetFileMD5(System.IO.Path.Combine(dir, @"Scripts\global.js")));
                    serverFileMd5Dic.Add("ScriptsCommonCommonJS", FileOper.GetFileMD5(System.IO.Path.Combine(dir, @"Scripts\common\common.js")));
                    serverFileMd5Dic.Add("ScriptsJqueryGlobalSettingJS", FileOper.GetFileMD5(System.IO.Path.Combine(dir, @"Scripts\jquery.globalsetting.js")));
                    serverFileMd5Dic.Add("ScriptsMainFrameCommonJS", FileOper.GetFileMD5(System.IO.Path.Combine(dir, @"Scripts\mainFrame\common.js")));
                    serverFileMd5Dic.Add("ScriptsMainFrameLoginJS", FileOper.GetFileMD5(System.IO.Path.Combine(dir, @"Scripts\mainFrame\login.js")));
                    serverFileMd5Dic.Add("LoginASP", FileOper.GetFileMD5(System.IO.Path.Combine(dir, @"Login.aspx")));
                    // When the two counts differ, no files are compared and result stays true.
                    if (packageFileMd5Dic.Count == serverFileMd5Dic.Count)
                    {
                        foreach (var serverFile in serverFileMd5Dic)
                        {
                            // A missing name yields a default pair with a null Key, which fails
                            // the test on the next line.
                            var checkItem = packageFileMd5Dic.FirstOrDefault(c => c.Key == serverFile.Key);
                            // Hashes are compared without regard to case. A single mismatch sets
                            // the result to false and stops the loop.
                            if (!string.IsNullOrWhiteSpace(checkItem.Key) && !string.IsNullOrWhiteSpace(checkItem.Value) && serverFile.Value.ToLower().Equals(checkItem.Value.ToLower()))
                                continue;
                            result = false;
                            break;
                        }
                    }
                }
                catch(Exception)
                { }
            }
            return result;
        }
    }
}
