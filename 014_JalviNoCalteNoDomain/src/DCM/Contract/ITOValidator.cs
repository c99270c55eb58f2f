namespace JalviNo.CalteNo.Domain.DCM.Contract
{
    /// <summary>
    /// Contract of the TOValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface ITOValidator
    {
    }
}
