/*
 * Has the same shape as Avatar: a single url string property.
 */
namespace FaceRecognition.Model.ReadSense
{
    /// <summary>
    /// OriginalFace
    /// </summary>
    public class OriginalFace
    {
        public string url { get; set; }
    }
}
