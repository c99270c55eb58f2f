namespace JalviNo.CalteNo.Domain.Wsm.Contract
{
    /// <summary>
    /// Contract of the SSValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface ISSValidator
    {
    }
}
