namespace EVMETOR.AutoMess.Model
{
    /// <summary>
    /// 发送方式（Products.Base.SendType 的类型；发送时实际读取的是 GlobalVar.SendType）
    /// </summary>
    public enum ESendMessageType
    {
    }
}
