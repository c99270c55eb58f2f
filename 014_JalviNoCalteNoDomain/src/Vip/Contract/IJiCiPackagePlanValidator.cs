namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    /// <summary>
    /// Contract of the JiCiPackagePlanValidator business rules. Its implementations declare no members through it.
    /// </summary>
    public interface IJiCiPackagePlanValidator
    {
    }
}
