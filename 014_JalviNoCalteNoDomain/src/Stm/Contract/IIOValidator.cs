namespace JalviNo.CalteNo.Domain.Stm.Contract
{
    /// <summary>
    /// Contract of the IOValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface IIOValidator
    {
    }
}
