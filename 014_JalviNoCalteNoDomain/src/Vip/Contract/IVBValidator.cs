namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    /// <summary>
    /// Contract of the VBValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface IVBValidator
    {
    }
}
