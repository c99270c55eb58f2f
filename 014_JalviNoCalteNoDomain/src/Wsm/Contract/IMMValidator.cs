namespace JalviNo.CalteNo.Domain.Wsm.Contract
{
    /// <summary>
    /// Contract of the MMValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface IMMValidator
    {
    }
}
