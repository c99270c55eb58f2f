/*
 * Holds one recognition event record: captured face, matched person or customer, device, shop,
 * age, gender and timestamps.
 */
using System;

namespace FaceRecognition.Model.ReadSense
{
    public class EventData
    {
        /// <summary>
        /// id is not nullable, so it reads 0 when unset.
        /// </summary>
        public long id { get; set; }

        public string face_id { get; set; }

        public string person_id { get; set; }

        /// <summary>
        /// Nullable numeric and date fields stay null when absent instead of defaulting to zero.
        /// </summary>
        public long? device_id { get; set; }

        public long? customer_id { get; set; }

        public string event_type { get; set; }

        public OriginalFace original_face { get; set; }

        public string status { get; set; }

        public int? age { get; set; }

        public long? gender { get; set; }

        public DateTime? capture_at { get; set; }

        public DateTime? created_at { get; set; }

        public string device_name { get; set; }

        public long? shop_id { get; set; }

        public string shop_name { get; set; }

        public string shop_uuid { get; set; }

        public Customer customer { get; set; }
    }
}
