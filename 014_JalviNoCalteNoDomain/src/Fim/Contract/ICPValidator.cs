namespace JalviNo.CalteNo.Domain.Fim.Contract
{
    /// <summary>
    /// Contract of the CPValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface ICPValidator
    {
    }
}
