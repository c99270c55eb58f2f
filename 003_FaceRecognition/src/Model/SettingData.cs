using System.Collections.Generic;

namespace FaceRecognition.Model
{
    /// <summary>
    /// SettingData
    /// 参数实体
    /// </summary>
    public class SettingData
    {
        /// <summary>
        /// 门店参数
        /// </summary>
        public Dictionary<string, string> BranchSettingData
        {
            get;set;
        }

        /// <summary>
        /// 系统参数
        /// </summary>
        public Dictionary<string, string> SystemSettingData
        {
            get;set;
        }
    }
}
