using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Stm.Entity;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// Empty class; satisfies IKOSetting with only the members it inherits.
    /// </summary>
    public class KOSetting: IKOSetting
    {
    }
}
