using System;

namespace FaceRecognition.Model.ReadSense
{
    /// <summary>
    /// (讀森)首次人脸数据
    /// </summary>
    public class FirstFace {

            /// <summary>
            /// 网关Id(和event id保持一致)
            /// </summary>
            public long id { get; set; }

        /// <summary>
        /// 画质最高人脸事件ID
        /// </summary>
        public long? best_face_event_id { get; set; }

        /// <summary>
        /// 首次獲取的人臉照片id
        /// </summary>
        public long? first_face_event_id { get; set; }

        /// <summary>
        /// 云端返回的人脸Id
        /// </summary>
        public string face_uuid { get; set; }

        /// <summary>
        /// 人脸图片
        /// </summary>
        public OriginalFace capture_face { get; set; }

        /// <summary>
        /// 预测年龄
        /// </summary>
        public int? age { get; set; }

        /// <summary>
        /// 性别表示（0女；1男；-1未知）
        /// </summary>
        public long? gender { get; set; }

        /// <summary>
        /// 人脸评分（取决于人脸大小及清晰度）
        /// </summary>
        public double face_score { get; set; }

        /// <summary>
        /// 采集时间
        /// </summary>
        public DateTime? capture_at { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? created_at { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? updated_at { get; set; }
    }
}
