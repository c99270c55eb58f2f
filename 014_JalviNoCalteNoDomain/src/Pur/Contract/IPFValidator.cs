namespace JalviNo.CalteNo.Domain.Pur.Contract
{
    /// <summary>
    /// Contract of the PFValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface IPFValidator
    {
    }
}
