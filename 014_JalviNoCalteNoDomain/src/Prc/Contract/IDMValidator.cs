namespace JalviNo.CalteNo.Domain.Prc.Contract
{
    /// <summary>
    /// Contract of the DMValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface IDMValidator
    {
    }
}
