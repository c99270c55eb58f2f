using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Entity.Stm.Net;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// Empty body: all settings behaviour comes from IIOSetting and its base types.
    /// </summary>
    public class IOSetting:IIOSetting
    {
    }
}
