namespace JalviNo.CalteNo.Domain.DCM.Contract
{
    /// <summary>
    /// Contract of the TIValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface ITIValidator
    {
    }
}
