namespace JalviNo.CalteNo.Domain.Fim.Contract
{
    /// <summary>
    /// Contract of the DXValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface IDXValidator
    {
    }
}
