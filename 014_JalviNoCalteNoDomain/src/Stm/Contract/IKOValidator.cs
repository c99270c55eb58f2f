namespace JalviNo.CalteNo.Domain.Stm.Contract
{
    /// <summary>
    /// Contract of the KOValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface IKOValidator
    {
    }
}
