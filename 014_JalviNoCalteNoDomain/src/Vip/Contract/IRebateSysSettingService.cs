/*
 * Declares read and write access to t_vip_rebate_system_set entries keyed by varId.
 */
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    /// <summary>
    /// 返利系统参数服务
    /// </summary>
    public interface IRebateSysSettingService
    {
        /// <summary> <para>描述: 根据参数名查询设置表中是否有该参数</para>
        /// </summary>
        /// <param name="varId"></param>
        /// <returns></returns>
        t_vip_rebate_system_set GetSysteItemByVarId(string varId);

        /// <summary>
        /// Unlike ISysSettingService.GetSystemValByVarId, this has no isCache parameter; defaultVal
        /// is null when omitted.
        /// </summary>
        string GetSystemValByVarId(string varId, string defaultVal = null);

        void UpdateOrAddSystemValByVarId(t_vip_rebate_system_set s);



    }
}
