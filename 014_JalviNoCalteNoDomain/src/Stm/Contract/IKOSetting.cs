/*
 * Declares IKOSetting, an empty class with no members.
 */
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.PublicComponent;

namespace JalviNo.CalteNo.Domain.Stm.Contract
{
    public class IKOSetting
    {
    }
}
