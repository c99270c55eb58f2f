namespace FaceRecognition.Model.ReadSense
{
    /// <summary>
    /// HoursData
    /// </summary>
    public class HoursData : FaceHoursData
    {
    }
}
