using JalviNo.CalteNo.Entity;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 基础数据业务接口类
    /// </summary>
    public interface IBaseCodeService
    {
        /// <summary>
        /// 获取基础资料
        /// </summary>
        /// <param name="typeNo"></param>
        /// <param name="codeId"></param>
        /// <returns></returns>
        t_bd_base_code GetBaseCode(string typeNo, string codeId);

        /// <summary>
        /// 获取供应链系统中的配送方式
        /// </summary>
        /// <returns></returns>
        IList<t_bd_base_code> GetSupplyDistModes();
    }
}
