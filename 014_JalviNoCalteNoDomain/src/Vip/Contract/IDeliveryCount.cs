namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    /// <summary>
    /// Contract of the DeliveryCount service. Its implementations declare no members through it.
    /// </summary>
    public interface IDeliveryCount
    {
    }
}
