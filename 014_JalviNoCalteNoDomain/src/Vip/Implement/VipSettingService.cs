/*
 * Reads system settings through ISysSettingService and, for some of them, queries the repository
 * to build filters for VIP data. Area and branch-group filters come back as quoted,
 * comma-separated ID lists such as 'A','B'. An empty string means the feature is off or nothing
 * could be resolved. The other methods turn single setting strings into on/off flags, or into a
 * property name.
 */
using System;
using System.Linq;
using JalviNo.CalteNo.Infrastructure;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Common.Properties;
using System.Data;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public class VipSettingService : IVipSettingService
    {

        private EvmetorRepository _rep;

        private ISysSettingService _sysSetSrv;

        public VipSettingService()
        {
            _rep = new EvmetorRepository();
            _sysSetSrv = new SysSettingService();
        }
        /// <summary>
        /// Returns an empty string when area management is off or no area can be resolved.
        /// Otherwise it returns the VIP type ids whose branch_clsno is "ALL" or equals the
        /// two-character area prefix.
        /// </summary>
        public string IsVipManageByAreaActive(string currentOperId, string currentBranchNo, bool isAreaLogin, string currentAreaNo)
        {
            string typeAborPstr = string.Empty;
            if (VipManageByArea())
            {
                string areaNo = string.Empty;
                if (isAreaLogin)
                {
                    // currentAreaNo must have at least two characters. For example, "0203" gives
                    // an areaNo of "02".
                    areaNo = currentAreaNo.Substring(0, 2);
                }
                else if (currentOperId != "1001")
                {//如果是管理员帐套登录，查寒全部
                    // Operator 1001 skips this lookup, so areaNo stays empty and the empty result
                    // means no type filter.
                    var b = _rep.t_bd_branch_info.Where(e => e.branch_no == currentBranchNo).Select(e => new { branch_clsno = e.branch_clsno }).FirstOrDefault();
                    if (b != null)
                    {
                        areaNo = b.branch_clsno.Substring(0, 2);
                    }
                }
                if (!string.IsNullOrEmpty(areaNo))
                {
                    var types = _rep.t_rm_vip_type.Where(e => (e.branch_clsno == "ALL" || e.branch_clsno == areaNo)).Select(e => e.type_id)
                        .ToList();
                    if (types != null && types.Count > 0)
                    {
                        typeAborPstr = "'" + string.Join("','", types) + "'";
                    }
                    else
                    {
                        //查询为空，如果是系统类型的，让它能取到
                        var types2 = _rep.t_rm_vip_type.Where(e => e.branch_clsno == "ALL").Select(e => e.type_id)
                        .ToList();
                        // If types2 is also empty, string.Join returns "", so the result is two
                        // quote characters rather than an empty string.
                        typeAborPstr = "'" + string.Join("','", types2) + "'";
                    }
                }
            }
            return typeAborPstr;
        }

        /// <summary>
        /// 是否启用附加属性
        /// </summary>
        /// <param name="annex_property"></param>
        /// <param name="propName">属性名称，如果没有使用，则为空</param>
        /// <returns></returns>
        public bool UseProp(int annex_property, ref string propName)
        {
            // For example, annex_property 3 reads the setting key "annex_property3".
            string propSetKey = string.Format("annex_property{0}", annex_property.ToString());
            string propSetStr = _sysSetSrv.GetSystemValByVarId(propSetKey, "0", true);
            // The default "0" gives false. The first character "1" turns the property on, and the
            // name starts at index 2, so "1,Size" yields propName "Size". When the property is
            // off, propName is left as it was.
            bool useProp = propSetStr.Substring(0, 1) == "1";
            if (useProp)
            {
                propName = propSetStr.Substring(2);
            }
            return useProp;
        }

        public string VipBranchGroupActive(string currentOperId,string currentBranchNo,ref bool isActive)
        {
            bool vipgroup_flag = _sysSetSrv.GetSystemValByVarId("vipgroup_flag", "0", true) == "1";
            string subStrGp = string.Empty;
            // isActive follows the flag even when the branch belongs to no group, and in that case
            // the returned list is empty.
            isActive = vipgroup_flag;
            if (vipgroup_flag)
            {
                var group = _rep.t_bd_branch_group_info.Where(e => e.branch_no == currentBranchNo.Trim()).FirstOrDefault();
                if(group!=null)
                {
                    // Lists every branch in the current branch's group, the current branch
                    // included, with each number trimmed. For example, B01 grouped with B02 gives
                    // 'B01','B02'.
                    var brs =_rep.t_bd_branch_group_info.Where(e => e.group_id==group.group_id).Select(e => e.branch_no.Trim()).ToList();
                    subStrGp = "'" + string.Join("','", brs) + "'";
                }
            }
            return subStrGp;
        }

        public bool VipManageByArea()
        {
            // Only an exact "1" turns area management on, and the default "0" leaves it off.
            return _sysSetSrv.GetSystemValByVarId(SystemKeyConstants.vip_manage_by_area, "0", true).Equals("1");
        }

        /// <summary>
        /// 判断是否支持发送卡时的升降级
        /// plus_auto_vip_type=1，支持发卡时升级
        /// plus_auto_vip_type=1/1，支持发卡时升级和降级
        /// plus_auto_vip_type=/1，支持发卡降级
        /// </summary>
        /// <returns></returns>
        public bool VipPlusAutoUpgradeCardType()
        {
            // The default "" turns off both upgrade and downgrade. "1/1" turns on both, "1" only
            // upgrade, and "/1" only downgrade.
            return _sysSetSrv.GetSystemValByVarId("plus_auto_vip_type", "", true).StartsWith("1");
        }

        /// <summary>
        /// 判断是否支持发送卡时的降级
        /// 详见"VipPlusAutoUpgradeCardType说明
        /// </summary>
        /// <returns></returns>
        public bool VipPlusAutoDownCardType()
        {
            return _sysSetSrv.GetSystemValByVarId("plus_auto_vip_type", "", true).EndsWith("/1");
        }
    }
}
