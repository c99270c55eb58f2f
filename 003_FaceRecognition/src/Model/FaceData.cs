/*
 * Carries an ID string, a picture URL, a loaded image and a nullable Age.
 */
namespace FaceRecognition.Model
{
    public class FaceData
    {
        public string FaceID { get; set; }
        public string PicUrl { get; set; }
        public System.Drawing.Image Pic { get; set; }
        public int? Age { get; set; }
    }
}
