/*
 * Reads and writes rebate system settings in t_vip_rebate_system_set, keyed by sys_var_id, through
 * one EvmetorRepository created with the service. GetSysteItemByVarId returns the first matching
 * row or null, and GetSystemValByVarId returns just that row's value as a string.
 * UpdateOrAddSystemValByVarId changes the value and oper_date of the first matching row, or adds
 * the given entity when none matches, and saves in either case.
 */
using System;
using System.Data.Entity;
using System.Linq;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Vip.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public class RebateSysSettingService : IRebateSysSettingService
    {
        EvmetorRepository _rep;
        public RebateSysSettingService()
        {
            _rep = new EvmetorRepository();
        }

        public t_vip_rebate_system_set GetSysteItemByVarId(string varId)
        {
            return QueryByVarId(varId);
        }

        public string GetSystemValByVarId(string varId, string defaultVal = null)
        {
            string val = string.Empty;

            var result = _rep.t_vip_rebate_system_set.Where(i => i.sys_var_id == varId).Select(i => i.sys_var_value).FirstOrDefault();

            // A missing row and a null value both end up here. A null or empty default then yields
            // string.Empty, so this method never returns null.
            if (result == null)
            {
                if (!string.IsNullOrEmpty(defaultVal))
                {
                    val = defaultVal;
                }
            }
            else
            {
                val = SIConverter.TryStr(result);
            }

            return val;
        }

        /// <summary>
        /// 根据代码变量编码查找系统表
        /// </summary>
        /// <param name="varId"></param>
        /// <returns></returns>
        private t_vip_rebate_system_set QueryByVarId(string varId)
        {
            return _rep.t_vip_rebate_system_set.Where(e => e.sys_var_id == varId).FirstOrDefault();
        }

        public void UpdateOrAddSystemValByVarId(t_vip_rebate_system_set s)
        {
            //保证最多只有一条数据
            var setList = _rep.t_vip_rebate_system_set.Where(c => c.sys_var_id == s.sys_var_id.Trim()).ToList();
            // The lookup uses the trimmed id, so " R1 " finds a row stored as "R1". Only the first
            // match is updated and any further matches are left as they are.
            if (setList.Count > 0 && setList != null && !string.IsNullOrEmpty(s.sys_var_id))
            {
                setList[0].sys_var_value = s.sys_var_value;
                setList[0].oper_date = s.oper_date;
            }
            else
            {
                _rep.Add(s);
            }
            _rep.SaveChanges();
        }
    }
}
