namespace FaceRecognition.Model.ReadSense
{
    /// <summary>
    /// (讀森)年龄段数据
    /// </summary>
    public class AgeData : FaceAgeData
    {
    }
}
