/*
 * Holds only a single url string property.
 */
namespace FaceRecognition.Model.ReadSense
{
    /// <summary>
    /// Avatar
    /// </summary>
    public class Avatar
    {
        public string url { get; set; }
    }
}
