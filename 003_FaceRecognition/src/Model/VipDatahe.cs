/*
 * Bundles a member's name and picture URL with the face settings passed to registration functions.
 */
namespace FaceRecognition.Model
{
    public class VipData
    {
        public string VipName { get; set; }

        public string PicUrl { get; set; }
    }

    internal class VipAndSetData
    {
        internal VipData VipData { get; set; }

        internal FaceSettingData FaceSettingData { get; set; }
    }
}
