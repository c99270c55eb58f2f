using System.Collections.Generic;

namespace FaceRecognition.Model
{
    /// <summary>
    /// SettingDataKey
    /// 参数查询Key
    /// </summary>
    public class SettingDataKey
    {
        /// <summary>
        /// 门店参数Key
        /// </summary>
        public List<string> BranchSettingDataKey
        {
            get;set;
        }

        /// <summary>
        /// 系统参数Key
        /// </summary>
        public List<string> SystemSettingDataKey
        {
            get; set;
        }
    }
}
