/*
 * Sign-in fields; FaceMarager casts ServiceSettingData.OtherData to this type and sends auth_token
 * as a Bearer authorization value.
 */
namespace FaceRecognition.Model.ReadSense
{
    internal class SignInData
    {
        public string id { get; set; }
        public string phone { get; set; }
        public string role { get; set; }
        public string auth_token { get; set; }
        public string stuff_status { get; set; }
        public Profile profile { get; set; }
    }
}
