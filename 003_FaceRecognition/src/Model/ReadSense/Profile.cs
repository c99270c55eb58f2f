/*
 * User profile shape holding an avatar object and a full name.
 */
namespace FaceRecognition.Model.ReadSense
{
    /// <summary>
    /// 用户信息模型类
    /// </summary>
    internal class Profile
    {
        public Avatar avatar { get; set; }
        public string full_name { get; set; }
    }
}
