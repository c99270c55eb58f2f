namespace JalviNo.CalteNo.Domain.DCM.Contract
{
    /// <summary>
    /// Contract of the TCValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface ITCValidator
    {
    }
}
