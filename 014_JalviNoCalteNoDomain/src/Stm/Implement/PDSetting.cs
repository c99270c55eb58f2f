/*
 * Declares an empty class that implements IPDSetting and has no members.
 */
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    public class PDSetting : IPDSetting
    {
    }
}
