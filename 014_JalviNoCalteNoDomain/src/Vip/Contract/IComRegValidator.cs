namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    /// <summary>
    /// Contract of the ComRegValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface IComRegValidator
    {
    }
}
