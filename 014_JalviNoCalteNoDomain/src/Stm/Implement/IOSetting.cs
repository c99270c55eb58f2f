/*
 * Declares an empty class that implements IIOSetting and adds no members of its own.
 */
using JalviNo.CalteNo.Domain.Stm.Contract;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    public class IOSetting:IIOSetting
    {
    }
}
