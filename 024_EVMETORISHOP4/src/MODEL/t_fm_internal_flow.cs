using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 内部往来账款流水: t_fm_internal_flow.
    /// </summary>
    [Serializable]
    public class t_fm_internal_flow : JalviNo.CalteNo.Entity.t_fm_internal_flow
    {
        /// <summary>
        /// Set by the page on a payable it made and has not saved yet.
        /// </summary>
        public bool IsNew { get; set; }
    }
}
