namespace FaceRecognition.Model
{
    /// <summary>
    /// 年龄段数据
    /// </summary>
    public class FaceAgeData
    {
        /// <summary>
        /// 年龄段
        /// </summary>
        public string age_range { get; set; }

        /// <summary>
        /// 人数
        /// </summary>
        public long? count { get; set; }
    }
}
