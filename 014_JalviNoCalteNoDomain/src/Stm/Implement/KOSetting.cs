/*
 * Provides a concrete IKOSetting implementation that declares no members of its own.
 */
using JalviNo.CalteNo.Domain.Stm.Contract;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// This compiles only while IKOSetting has no members left to implement.
    /// </summary>
    public class KOSetting: IKOSetting
    {
    }
}
