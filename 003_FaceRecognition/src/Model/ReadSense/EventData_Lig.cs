/*
 * Event record deserialised from the platform's events list, with property names matching the JSON
 * field names as written. The fetcher reads person_id, original_face.url, and first_face for score
 * and age. Nullable value properties accept fields that the response leaves null.
 */
using System;

namespace FaceRecognition.Model.ReadSense
{
    /// <summary>
    /// 事件模型类
    /// </summary>
    public class EventData_Lig
    {
        public long id { get; set; }
        public string person_id { get; set; }
        public long? device_id { get; set; }
        public long? customer_id { get; set; }
        public string event_type { get; set; }
        public OriginalFace original_face { get; set; }
        public string status { get; set; }
        public DateTime? capture_at { get; set; }
        public DateTime? created_at { get; set; }
        public string device_name { get; set; }
        public long? shop_id { get; set; }
        public string shop_name { get; set; }
        public string track_id { get; set; }
        public OriginalFace best_face { get; set; }
        public FirstFace first_face { get; set; }
    }
}
