namespace JalviNo.CalteNo.Domain.Pur.Contract
{
    /// <summary>
    /// Contract of the POValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface IPOValidator
    {
    }
}
