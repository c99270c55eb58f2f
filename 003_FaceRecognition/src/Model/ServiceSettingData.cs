namespace FaceRecognition.Model
{
    /// <summary>
    /// 外网接口服务设置数据(ServiceSettingData)
    /// </summary>
    public class ServiceSettingData
    {
        /// <summary>
        /// 模型类型(ModelType)
        /// </summary>
        public ModelType ModelType { get; set; }

        /// <summary>
        /// 访问路径
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 访问路径
        /// </summary>
        public string Url2 { get; set; }

        /// <summary>
        /// 账号
        /// </summary>
        public string Acc { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Pwd { get; set; }

        /// <summary>
        /// 设备编号
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// 设备类型(qiangji、dianji)
        /// </summary>
        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// 取该时间段内数据(TimeSpace)
        /// </summary>
        private int timeSpace = 30;

        /// <summary>
        /// 取该时间段内数据(TimeSpace)
        /// </summary>
        public int TimeSpace
        {
            get
            {
                return timeSpace;
            }
            set
            {
                // Keeps values from 1 to 86400 seconds, which is one day. Anything else, including
                // zero or a negative number, resets to 30 without throwing. Setting 0 or 90000
                // leaves TimeSpace at 30.
                if (value >= 1 && value <= 86400)
                {
                    timeSpace = value;
                }
                else
                {
                    timeSpace = 30;
                }
            }
        }

        /// <summary>
        /// 网点号
        /// </summary>
        public string BranchNo { get; set; }

        /// <summary>
        /// 其他数据(主要存储SignInData)
        /// </summary>
        public object OtherData { get; set; }
    }

}
