namespace JalviNo.CalteNo.Domain.Stm.Contract
{
    /// <summary>
    /// Contract of the TGSetting settings. Its implementations declare no members through it.
    /// </summary>
    public interface ITGSetting
    {
    }
}
