/*
 * Implements IJOSetting as an empty class whose parameterless constructor sets no state.
 */
using JalviNo.CalteNo.Domain.Core.SQLSugar;
using JalviNo.CalteNo.Domain.Stm.Contract;

namespace JalviNo.CalteNo.Domain.Stm.Implement
{
    public class JOSetting:IJOSetting
    {
        public JOSetting()
        {
            
        }
    }
}
