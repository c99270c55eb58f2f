namespace JalviNo.CalteNo.Domain.DCM.Contract
{
    /// <summary>
    /// Contract of the DOValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface IDOValidator
    {
    }
}
