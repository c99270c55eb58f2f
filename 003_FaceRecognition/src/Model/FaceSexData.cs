/*
 * Three nullable counts; unlike FaceHoursData, an unset value stays null, which is distinct from
 * zero.
 */
namespace FaceRecognition.Model
{
    /// <summary>
    /// FaceSexData
    /// </summary>
    public class FaceSexData
    {
        public long? female { get; set; }
        public long? male { get; set; }
        public long? unknown { get; set; }
    }
}
