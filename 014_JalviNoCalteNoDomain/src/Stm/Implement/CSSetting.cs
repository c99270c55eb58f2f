/*
 * Implements ICSSetting with a class that holds no state and adds no members of its own; its
 * constructor does nothing.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    /// <summary>
    /// 客服设置类。
    /// </summary>
    public class CSSetting : ICSSetting
    {
        public CSSetting()
        {
        }
    }
}
