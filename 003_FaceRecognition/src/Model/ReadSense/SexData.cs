/*
 * Extends FaceSexData with a nullable no_face count.
 */
namespace FaceRecognition.Model.ReadSense
{
    /// <summary>
    /// SexData
    /// </summary>
    public class SexData : FaceSexData
    {
        public long? no_face { get; set; }
    }
}
