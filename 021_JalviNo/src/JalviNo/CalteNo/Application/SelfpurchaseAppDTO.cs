/*
 * Holds one self-purchase request: the auto-approve flag, a header object of the same-named type
 * from the Bas namespace, which is why that property is qualified, and its list of detail rows.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Bas;

namespace JalviNo.CalteNo.Application
{
    /// <summary>
    /// 自购
    /// </summary>
    public class SelfpurchaseAppDTO
    {
        public SelfpurchaseAppDTO() { }

        /// <summary>
        /// 是否自动审核
        /// </summary>
        public bool IsAutoApprove { get; set; }

        /// <summary>
        /// 头文件实体
        /// </summary>
        public Bas.SelfpurchaseAppDTO master { get; set; }

        /// <summary>
        /// 明细实体
        /// </summary>
        public List<SelfpurchaseAppDetailDTO> detail { get; set; }
    }
}
