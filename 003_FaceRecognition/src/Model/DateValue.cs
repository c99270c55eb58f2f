/*
 * Holds a start and end time; GetTotalData fills it with today's bounds.
 */
using System;

namespace FaceRecognition.Model
{
    /// <summary>
    /// DateValue
    /// </summary>
    public class DateValue
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }
}
