namespace JalviNo.CalteNo.Domain.Stm.Contract
{
    /// <summary>
    /// Contract of the JOSetting settings. Its implementations declare no members through it.
    /// </summary>
    public interface IJOSetting
    {
    }
}
