namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    /// <summary>
    /// Contract of the ZSValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface IZSValidator
    {
    }
}
