/*
 * Implements IDCSetting with an empty parameterless constructor, adding no members or state of its
 * own.
 */
using JalviNo.CalteNo.Domain.Stm.Contract;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.PublicComponent;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure;
namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    public class DCSetting:IDCSetting
    {
        public DCSetting()
        {    
        }
    }
}
