/*
 * Token data for the second platform, cached in FaceSettingData.RnSignData; all four values are
 * plain strings.
 */
namespace FaceRecognition.Model.Reconova
{
    /// <summary>
    /// Token模型类
    /// </summary>
    internal class RnTokenData
    {
        internal string redirectUri { get; set; }

        internal string clientId { get; set; }

        internal string token { get; set; }

        internal string refreshToken { get; set; }
    }
}
