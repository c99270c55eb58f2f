namespace FaceRecognition.Model.ReadSense
{
    /// <summary>
    /// 事件中关联的会员(EventData.customer); 代码不读取其字段
    /// </summary>
    public class Customer
    {
    }
}
