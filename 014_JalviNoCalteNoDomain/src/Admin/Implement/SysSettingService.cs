/*
 * Reads and writes named system settings stored as t_sys_system rows, each an id with a string
 * value, and exposes many of them as typed getters with built-in defaults. Most getters go through
 * QueryByVarId, which caches whole rows under "Model_" + id. GetSystemValByVarId adds a second
 * layer that caches plain strings under "Model_Item_" + id. Keys in NoCacheKeyList, and calls made
 * with isCache false, skip the entity cache and read the database each time. The write methods
 * save through the repository and then drop or replace the cache entries for that id, plus the
 * hidden date-mask entry when DateMask changes, so later reads see the new value. Branch-specific
 * WeChat/Alipay values come straight from t_wx_alipay_set with no caching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Infrastructure.Cache;
using JalviNo.CalteNo.Entity;
using System.Data.Entity;
namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    /// <summary>
    /// Every typed getter resolves through QueryByVarId or GetSystemValByVarId, so the caching
    /// rules described at those two methods apply to each setting below.
    /// </summary>
    public class SysSettingService : ISysSettingService
    {
        /// <summary>
        /// 缓存key的前缀
        /// </summary>
        private const string CACHE_PREFIX = "Model_";
        /// <summary>
        /// 对象项缓存key的前缀
        /// </summary>
        private const string CACHE_ITEM_PREFIX = "Model_Item_";
        private EvmetorRepository _rep;
        private ICache _cache;

        /// <summary>
        /// 不从缓存获取的key列表，此处的key的设置是因为状态变化，每次获取时需要实时查询
        /// </summary>
        List<string> NoCacheKeyList = new List<string> { "business_type", "TradeName", "TradeVersions", "TradeNameBehind", "TradeVersionsBehind", "SysLoginPageLogo", "SysMainPageLogo" };

        public SysSettingService()
        {
            // Each service instance creates its own repository and cache object, and nothing
            // replaces them afterwards.
            _rep = new EvmetorRepository();
            _cache = new Cache();
        }

        /// <summary>
        /// 设置表头日期格式(失败，使用默认格式)
        /// 1、优先查询隐藏掩码 sys_formatdate 
        /// 2、如果没有隐藏掩码，取sys_formatdate_1 
        /// 3、如果没有值，返回默认值 
        /// </summary>
        /// <returns></returns>
        public string GetDateFormat()
        {
            // The hidden mask is checked first. When QueryByVarId loads DateMask from the
            // database, it also caches a copy under the hidden key. After one such load, this
            // lookup returns the DateMask value from cache even when no hidden row exists.
            t_sys_system system = QueryByVarId(SystemKeyConstants.DateMaskHidden);
            if (system != null)
            {
                return system.sys_var_value;
            }
            // Reached only when the hidden mask has neither a row nor a cached copy; yyyy/MM/dd is
            // used when DateMask is missing as well.
            system = QueryByVarId(SystemKeyConstants.DateMask);
            return system != null ? system.sys_var_value : "yyyy/MM/dd";
        }

        /// <summary>
        /// 设置表头单价格式
        /// </summary>
        /// <returns></returns>
        public string GetPriceFormat()
        {
            t_sys_system system = QueryByVarId(SystemKeyConstants.PriceMask);
            // A missing row gives the built-in pattern, but an existing row's value is returned as
            // stored, even when it is empty.
            return system != null ? system.sys_var_value : "#,###,###,##0.00";
        }

        /// <summary>
        /// 表头金额格式
        /// </summary>
        /// <returns></returns>
        public string GetAmountFormat()
        {
            t_sys_system system = QueryByVarId("MoneyMask");
            return system != null ? system.sys_var_value : "#,###,###,##0.00";
        }
        /// <summary>
        ///  表头数量格式
        /// </summary>
        /// <returns></returns>
        public string GetQtyFormat()
        {
            t_sys_system system = QueryByVarId("NumberMask");
            return system != null ? system.sys_var_value : "#,###,###,##0";
        }
        /// <summary>
        ///  表头折扣格式
        /// </summary>
        /// <returns></returns>
        public string GetRateFormat()
        {
            t_sys_system system = QueryByVarId("RateMask");
            return system != null ? system.sys_var_value : "#,###,###,##0.0000";
        }
        /// <summary>
        /// 是否开启价格数据授权
        /// </summary>
        /// <returns></returns>
        public bool UsePriceDataAuthorization()
        {
            t_sys_system system = QueryByVarId("price_data_grant");
            // Flags of this form are on only when the stored text is exactly "1". A missing row,
            // "0", " 1" or "true" all read as off.
            return system != null && system.sys_var_value == "1";
        }
        /// <summary>
        ///  商品选择-单据默认查询天数
        /// </summary>
        /// <returns></returns>
        public int SheetQueryDayRange()
        {
            t_sys_system system = QueryByVarId("Query_Day");
            // 30 covers a missing row and is also the fallback passed to SIConverter.TryInt for
            // the stored text.
            return system != null ? SIConverter.TryInt(system.sys_var_value, 30) : 30;
        }
        /// <summary>
        ///  原因是否必填
        /// </summary>
        /// <returns></returns>
        public bool ReasonMust()
        {
            t_sys_system system = QueryByVarId("oo_reason_must");
            return system != null && system.sys_var_value == "1";
        }

        /// <summary>
        /// 商品报表-默认查询天数
        /// </summary>
        /// <returns></returns>
        public int ReportQueryDayRange()
        {
            t_sys_system system = QueryByVarId("Report_Query_day");
            // Same rule as the sheet query range: 30 for a missing row and as the TryInt fallback.
            return system != null ? SIConverter.TryInt(system.sys_var_value, 30) : 30;
        }
        /// <summary>
        ///  结算-默认天数
        /// </summary>
        /// <returns></returns>
        public int SettlementQueryDayRange()
        {
            t_sys_system system = QueryByVarId("Settlement_Query_day");
            return system != null ? SIConverter.TryInt(system.sys_var_value, 30) : 30;
        }
        /// <summary>
        ///  是否提示单据保存后审核
        /// </summary>
        /// <returns></returns>
        public bool PromptApproveAfterSave()
        {
            t_sys_system system = QueryByVarId("Prompt_approve");
            return system != null && system.sys_var_value == "1";
        }

        /// <summary>
        ///  审核后可否打印
        /// </summary>
        /// <returns></returns>
        public bool PrintableAfterApprove()
        {
            t_sys_system system = QueryByVarId("PrtAfterApprove");
            return system != null && system.sys_var_value == "1";
        }
        /// <summary>
        ///  大数金额禁止保存
        /// </summary>
        /// <returns></returns>
        public bool CannotSaveOnLargeQtyPrice()
        {
            t_sys_system system = QueryByVarId("sheet_qty_amt");
            // Exact "1" rule: only that text enables the restriction.
            return system != null && system.sys_var_value == "1";
        }
        /// <summary>
        /// 打印字体大小
        /// </summary>
        /// <returns></returns>
        public double PrintDetailFontSize()
        {
            t_sys_system system = QueryByVarId("sheet_font_size");
            // Parsed as a double, with 13 both for a missing row and as the TryDou fallback.
            return system != null ? SIConverter.TryDou(system.sys_var_value, 13) : 13;
        }
        /// <summary>
        /// 是否开启单据查看权限
        /// </summary>
        /// <returns></returns>
        public bool CheckSheetViewRight()
        {
            t_sys_system system = QueryByVarId("sheet_view_right");
            return system != null && system.sys_var_value == "1";
        }
        /// <summary>
        /// 钉销账模式 1钉账 2销账 
        /// </summary>
        /// <returns></returns>
        public string DXMode()
        {
            // Passing isCache false makes QueryByVarId read the database on every call, so changes
            // made outside this service show up immediately.
            t_sys_system system = QueryByVarId("dx_account_mode", false);
            return system != null ? system.sys_var_value : "1";
        }
        /// <summary>
        /// 选择商品编码 1全拼 2编号关键字 3首字母 条码
        /// </summary>
        /// <returns></returns>
        public int ItemNoSetting()
        {
            t_sys_system system = QueryByVarId("itemselect_itemNo");
            // 1 is used for a missing row and as the TryInt fallback. The modes listed in the
            // summary are not checked, so any integer stored there is returned as is.
            return system == null ? 1 : SIConverter.TryInt(system.sys_var_value, 1);
        }
        /// <summary>
        /// 选择商品名称  1全拼 2名称关键字 3首字母
        /// </summary>
        /// <returns></returns>
        public int ItemNameSetting()
        {
            t_sys_system system = QueryByVarId("itemselect_itemName");
            return system == null ? 1 : SIConverter.TryInt(system.sys_var_value, 1);
        }
        /// <summary>
        ///  选择商品分码 1全拼 2货号关键字0 3首字母
        /// </summary>
        /// <returns></returns>
        public int ItemSubnoSetting()
        {
            t_sys_system system = QueryByVarId("itemselect_itemSubNo");
            return system == null ? 1 : SIConverter.TryInt(system.sys_var_value, 1);
        }
        /// <summary>
        /// 选择尺码方案  1全拼
        /// </summary>
        /// <returns></returns>
        public int ItemSizeSetting()
        {
            t_sys_system system = QueryByVarId("itemselect_itemSize");
            return system == null ? 1 : SIConverter.TryInt(system.sys_var_value, 1);
        }
        /// <summary>
        /// 批次控制
        /// </summary>
        /// <returns></returns>
        public bool ItemBatch()
        {
            t_sys_system system = QueryByVarId("item_batch");
            return system != null && system.sys_var_value == "1";
        }
        /// <summary>
        /// 显示非库存商品 1 显示 0不显示
        /// </summary>
        /// <returns></returns>
        public bool ShowNonInventoryItem()
        {
            t_sys_system system = QueryByVarId("show_noninventory");
            // Unlike the other flags, a missing row reads as on. Only an existing row whose value
            // is not exactly "1" turns it off.
            return system == null || system.sys_var_value == "1";
        }
        /// <summary>
        /// 挂销-》存销  存销-》挂销
        /// </summary>
        /// <returns></returns>
        public bool CPAfterDP()
        {
            t_sys_system system = QueryByVarId("gx_dp_cp");
            return system != null && system.sys_var_value == "1";
        }

        /// <summary>
        /// 存调-》货调  货调-》存调
        /// </summary>
        /// <returns></returns>
        public bool RPAfterCD()
        {
            t_sys_system system = QueryByVarId("cc_cd_rp");
            return system != null && system.sys_var_value == "1";
        }
        /// <summary>
        /// 本店系统类型 1普通版 2智能版
        /// </summary>
        /// <returns></returns>
        public string TradeVersions()
        {
            // TradeVersions is in NoCacheKeyList, so this always queries the database.
            t_sys_system system = QueryByVarId("TradeVersions");
            return system != null ? system.sys_var_value : "1";
        }

        /// <summary>
        /// 根据参数名，更新参数值
        /// </summary>
        /// <param name="varId"></param>
        /// <param name="newVal"></param>
        public void UpdateSystemValByVarId(string varId, string newVal)
        {
            // The row may come from the Model_ cache rather than a fresh query. A missing row is
            // handed to UpdateOrAddSystemValByVarId, which inserts it and clears the caches
            // itself; hence the early return.
            t_sys_system system = this.QueryByVarId(varId);
            if (system == null)
            {
                this.UpdateOrAddSystemValByVarId(new t_sys_system { sys_var_id = varId, sys_var_value = newVal });
                return;
            }
            system.sys_var_value = newVal;
            _rep.Update(system);
            _rep.SaveChanges();
            //更新缓存
            _cache.Remove(CACHE_ITEM_PREFIX + varId);
            _cache.Remove(CACHE_PREFIX + varId);
            // The hidden date-mask entry is a copy seeded from DateMask in QueryByVarId. It must
            // be dropped too, or GetDateFormat would keep returning the old pattern.
            if (SystemKeyConstants.DateMask == varId)
            {
                _cache.Remove(CACHE_PREFIX + SystemKeyConstants.DateMaskHidden);
            }
        }

        /// <summary>
        /// 更新数据库和缓存
        /// </summary>
        /// <param name="s"></param>
        public void UpdateOrAddSystemValByVarId(t_sys_system s)
        {
            //更新数据库
            List<t_sys_system> rows = _rep.t_sys_system.Where(c => c.sys_var_id.Trim() == s.sys_var_id.Trim()).ToList();
            // Ids are matched after trimming both sides, so "Query_Day " finds the row
            // "Query_Day". When several rows match, only the first gets the new value. An empty
            // sys_var_id on the argument always takes the insert branch.
            if (rows.Count > 0 && rows != null && !string.IsNullOrEmpty(s.sys_var_id))//不为空进行修改
            {
                rows[0].sys_var_value = s.sys_var_value;

            }
            else
            {
                _rep.Add(s);
            }
            // A single SaveChanges covers either the in-place edit or the insert.
            _rep.SaveChanges();
            //更新缓存
            _cache.Remove(CACHE_ITEM_PREFIX + s.sys_var_id);
            _cache.Remove(CACHE_PREFIX + s.sys_var_id);
            if (SystemKeyConstants.DateMask == s.sys_var_id)
            {
                _cache.Remove(CACHE_PREFIX + SystemKeyConstants.DateMaskHidden);
            }
        }
        /// <summary>
        /// 根据分店号查询微信参数值
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="varId"></param>
        public string GetWxSystemValByVarId(string branchNo, string varId, string defaultVal = null)
        {
            // Reads t_wx_alipay_set directly on every call; neither cache prefix is involved.
            t_wx_alipay_set set = QueryWxSetByVarId(branchNo, varId);
            if (set != null && !string.IsNullOrEmpty(set.sys_var_value))
            {
                return set.sys_var_value;
            }
            else if (string.IsNullOrEmpty(defaultVal))
            {
                // The result is never null. A missing row or empty value with no default gives an
                // empty string, and with a default gives that default.
                return string.Empty;
            }
            return defaultVal;
        }
        /// <summary>
        /// 根据参数名更新参数
        /// </summary>
        /// <param name="varId"></param>
        /// <param name="value"></param>
        /// <param name="isCache"></param>
        public bool SetSystemValByVarId(string varId, string value, bool isCache = true)
        {
            bool isSuccess = false;
            // Matches the id exactly, without the trimming used by UpdateOrAddSystemValByVarId.
            var u = _rep.t_sys_system.FirstOrDefault(p => p.sys_var_id == varId);
            if (u != null && !string.IsNullOrWhiteSpace(u.sys_var_id))
            {
                // Saves only when the stored value is blank or differs from the new one. Writing
                // the same value again returns false and leaves the caches alone. value is
                // dereferenced here, so it must not be null when the stored value is non-blank.
                if (string.IsNullOrWhiteSpace(u.sys_var_value) || (!value.Equals(u.sys_var_value)))
                {
                    u.sys_var_value = value;
                    // Success depends on SaveChanges reporting at least one affected row.
                    if (_rep.SaveChanges() > 0) isSuccess = true;
                }
            }
            else
            {
                // Insert path for an unknown id; only the id and value are set on the new row.
                u = new t_sys_system { sys_var_id = varId, sys_var_value = value };
                _rep.t_sys_system.Add(u);
                if (_rep.SaveChanges() > 0) isSuccess = true;
            }
            if (isSuccess)
            {
                // The item cache ("Model_Item_") gets the new value, and the entity cache
                // ("Model_") entry is removed so the QueryByVarId-based getters reload the row.
                _cache.Add(CACHE_ITEM_PREFIX + varId, value);
                _cache.Remove(CACHE_PREFIX + varId);
                if (SystemKeyConstants.DateMask == varId)
                {
                    _cache.Remove(CACHE_PREFIX + SystemKeyConstants.DateMaskHidden);
                }
            }
            // False means nothing was saved, either because the value was unchanged or because
            // SaveChanges reported no rows.
            return isSuccess;
        }


        /// <summary>
        /// 根据分店号和参数名更新参数
        /// </summary>
        /// <param name="varId"></param>
        /// <param name="value"></param>
        /// <param name="branch_no"></param>
        /// <param name="isCache"></param>
        public bool SetSystemValByVarIdAndBranch(string varId, string value,string branch_no, bool isCache = true)
        {
            bool isSuccess = false;
            var u = _rep.t_sys_system.FirstOrDefault(p => p.sys_var_id == varId);
            if (u != null && !string.IsNullOrWhiteSpace(u.sys_var_id))
            {
                if (string.IsNullOrWhiteSpace(u.sys_var_value) || (!value.Equals(u.sys_var_value)))
                {
                    u.sys_var_value = value;
                    if (_rep.SaveChanges() > 0) isSuccess = true;
                }
            }
            else
            {
                u = new t_sys_system { sys_var_id = varId, sys_var_value = value ,branch_no=branch_no};
                _rep.t_sys_system.Add(u);
                if (_rep.SaveChanges() > 0) isSuccess = true;
            }
            if (isSuccess)
            {
                // As in SetSystemValByVarId, the item cache gets the new value and the entity cache
                // entry is removed. Also, branch_no is written only when a new row is inserted. An
                // existing row is matched by varId alone and its branch is not looked at.
                _cache.Add(CACHE_ITEM_PREFIX + varId, value);
                _cache.Remove(CACHE_PREFIX + varId);
                if (SystemKeyConstants.DateMask == varId)
                {
                    _cache.Remove(CACHE_PREFIX + SystemKeyConstants.DateMaskHidden);
                }
            }
            return isSuccess;
        }
        /// <summary>
        /// 根据参数名获取参数值
        /// </summary>
        /// <param name="varId"></param>
        /// <returns></returns>
        public string GetSystemValByVarId(string varId, string defaultVal = null, bool isCache = true)
        {
            string systemVal = string.Empty;
            //从数据库中查询
            if (!isCache)
            {
                // The database path projects only the value column and touches neither cache, so
                // it neither reads nor refreshes cached data.
                var row = _rep.t_sys_system.Where(i => i.sys_var_id == varId).Select(i => i.sys_var_value).FirstOrDefault();
                if (row == null)
                {
                    // Only a null result, from a missing row or a null column, triggers the
                    // default here. A stored empty string is returned as empty.
                    if (!string.IsNullOrEmpty(defaultVal))
                    {
                        systemVal = defaultVal;
                    }
                }
                else
                {
                    systemVal = SIConverter.TryStr(row);
                }
            }
            else
            {
                // A hit in the item cache returns whatever string was cached, whatever defaultVal
                // this call passes.
                object value = _cache.Get(CACHE_ITEM_PREFIX + varId);
                if (value == null)
                {
                    // On a miss this goes through QueryByVarId, so the Model_ entity cache may
                    // answer before the database. Keys in NoCacheKeyList still read the database
                    // there.
                    t_sys_system system = QueryByVarId(varId);
                    // On this path an empty stored value also falls back to defaultVal, unlike the
                    // isCache false path.
                    if (system != null && !string.IsNullOrEmpty(system.sys_var_value))
                    {
                        systemVal = system.sys_var_value;
                    }
                    else if (!string.IsNullOrEmpty(defaultVal))
                    {
                        systemVal = defaultVal;
                    }

                    // The resolved string is cached even when it is empty or came from defaultVal,
                    // so the first caller's default sticks. For example, reading a missing row
                    // with default "0" caches "0", and a later call with no default gets "0"
                    // rather than "". Keys in NoCacheKeyList are cached here as well.
                    _cache.Add(CACHE_ITEM_PREFIX + varId, systemVal);
                }
                else
                {
                    systemVal = SIConverter.TryStr(value);
                }
            }
            return systemVal;
        }
        /// <summary>
        /// POS机打印演示单是否使用(ePOS单据预览使用打印规则)
        /// </summary>
        /// <returns></returns>
        public bool PrintDemoUse()
        {
            // When this id is missing, QueryByVarId caches a synthetic row with value "0", so
            // repeated calls skip the database. Either way, a missing row reads as off.
            t_sys_system system = QueryByVarId("print_demo_use");
            return system != null && system.sys_var_value == "1";
        }
        /// <summary>
        /// 软件颜色设置
        /// </summary>
        /// <returns></returns>
        public string SysTheme()
        {
            // A missing row gives an empty string; an existing row's value is returned unchanged,
            // which may itself be empty.
            t_sys_system system = QueryByVarId("isSysColor");
            if (system == null)
            {
                return string.Empty;
            }
            return system.sys_var_value;
        }
        /// <summary>
        /// 查询系统设置
        /// </summary>
        /// <param name="varId"></param>
        /// <returns></returns>
        public t_sys_system GetSysteItemByVarId(string varId, bool isCache = true)
        {
            // Exposes QueryByVarId directly, including its NoCacheKeyList bypass, date-mask
            // seeding and print_demo_use handling.
            return this.QueryByVarId(varId, isCache);
        }

        //*******************************************************************************************************************//
        //***************************************************以下是辅助函数***************************************************//
        //*******************************************************************************************************************//

        /// <summary>
        /// 根据参数名查询系统参数
        /// </summary>
        /// <param name="varId"></param>
        /// <returns></returns>
        private t_sys_system QueryByVarId(string varId, bool isCache = true)
        {
            object value = null;
            // Either condition sends the lookup straight to the database and leaves the cache
            // untouched.
            if (!isCache || NoCacheKeyList.Contains(varId))
            {
                value = _rep.t_sys_system.FirstOrDefault(e => e.sys_var_id == varId);
            }
            else
            {
                // Model_ entries hold whole rows, so a hit returns the cached object without any
                // query.
                value = _cache.Get(CACHE_PREFIX + varId);
                if (value == null)
                {
                    value = _rep.t_sys_system.FirstOrDefault(e => e.sys_var_id == varId);
                    // A missing id is not cached, except print_demo_use below, so each later call
                    // for it queries the database again.
                    if (value != null)
                    {
                        _cache.Add(CACHE_PREFIX + varId, value);
                        // Loading DateMask also caches a copy under the hidden-mask key with the
                        // same value, which is what GetDateFormat checks first. The writers clear
                        // that key whenever DateMask changes.
                        if (SystemKeyConstants.DateMask == varId)
                        {
                            t_sys_system dateSetting = value as t_sys_system;
                            _cache.Add(CACHE_PREFIX + SystemKeyConstants.DateMaskHidden, new t_sys_system { sys_var_id = SystemKeyConstants.DateMaskHidden, sys_var_value = dateSetting.sys_var_value });
                        }
                    }
                    else if ("print_demo_use" == varId)
                    {
                        // This synthetic row is cached but not returned. The first call still
                        // yields null, and later cached calls yield a row with "0". PrintDemoUse
                        // reads both as off.
                        _cache.Add(CACHE_PREFIX + varId, new t_sys_system { sys_var_value = "0", sys_var_id = varId });
                    }
                }
            }

            // The as cast yields null if the object found under this key is not a t_sys_system.
            return value != null ? value as t_sys_system : null;
        }

        /// <summary>
        /// 查询微信支付宝系统参数
        /// </summary>
        /// <param name="branchNo"></param>
        /// <param name="varId"></param>
        /// <returns></returns>
        private t_wx_alipay_set QueryWxSetByVarId(string branchNo, string varId)
        {
            // Matches branch and id exactly; when several rows match, FirstOrDefault returns only
            // one of them.
            return _rep.t_wx_alipay_set.FirstOrDefault(e => e.branch_no == branchNo && e.sys_var_id == varId);
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        public void ClearCache(List<string> lstPrefix)
        {
            // Each prefix is cleared in turn through the single-prefix overload.
            foreach (string item in lstPrefix)
            {
                ClearCache(item);
            }
        }
        /// <summary>
        /// 清除缓存
        /// </summary>
        public void ClearCache(string prefix)
        {
            _cache.ClearCache(prefix);
        }
        /// <summary>
        /// 清除缓存
        /// </summary>
        public void ClearAllCache()
        {
            _cache.ClearAllCache();
        }

        #region 说明:此处的代码是从其他项目中合并到这个项目的
        /// <summary>
        /// 根据系统参数id值判断该系统是否显示
        /// </summary>
        /// <param name="sysVarId">系统id值</param>
        /// <returns>是否显示</returns>
        public bool ShowSysVarId(string sysVarId)
        {
            // Generic flag check for any id: on only for an existing row whose value is exactly
            // "1".
            var sys = QueryByVarId(sysVarId);
            return (sys != null) && (sys.sys_var_value == "1");
        }
        /// <summary>
        /// 会员+1折设置
        /// </summary>
        /// <returns></returns>
        public string PlusSetVipType()
        {
            // "1/1" is used when the value is missing or empty. Because GetSystemValByVarId caches
            // the resolved string, later reads of this id return that default until a write
            // replaces the item cache entry.
            return this.GetSystemValByVarId(SystemKeyConstants.PlusSetVipType, "1/1");
        }
        /// <summary>
        /// 是否禁止导出
        /// </summary>
        /// <returns></returns>
        public bool DisabledExport()
        {
            // The "0" default means a missing value is cached as "0" and reads as not disabled.
            return this.GetSystemValByVarId(SystemKeyConstants.DisabledExport, "0").Equals("1");
        }
        /// <summary>
        /// 非批管商品可使用批次费
        /// </summary>
        /// <returns></returns>
        public bool IgnoreItemBatch()
        {
            // No default is passed, so a missing value reads as "" and the flag is off.
            return this.GetSystemValByVarId(SystemKeyConstants.ignore_item_batch) == "1";
        }
        /// <summary>
        /// 非批管必须填写生产日期
        /// </summary>
        /// <returns></returns>
        public bool NoBatchInputDate()
        {
            return this.GetSystemValByVarId(SystemKeyConstants.nobatch_input_date, "0") == "1";
        }
        /// <summary>
        /// 是否开启日期字段
        /// </summary>
        /// <returns></returns>
        public string openDateField()
        {
            // Returns the raw string rather than a bool: "0" when the value is missing or empty,
            // otherwise the stored text.
            return this.GetSystemValByVarId(SystemKeyConstants.openDateField, "0");
        }
        /// <summary>
        /// 是否开启单据保存前排序
        /// </summary>
        /// <returns></returns>
        public bool EnabledSheetSortBeforeSave()
        {
            // GetSystemValByVarId returns "" rather than null when nothing is found, so Equals
            // here is always called on a string.
            return GetSystemValByVarId(SystemKeyConstants.sheet_sort_unsave).Equals("1");
        }
        /// <summary>
        /// 是否显示合计行
        /// </summary>
        /// <returns></returns>
        public bool isShowGroupRow()
        {
            return true;
        }
        /// <summary>
        /// 是否开启:销售单显示库存数量
        /// </summary>
        /// <returns></returns>
        public bool isShowStockQtyForSales()
        {
            return GetSystemValByVarId(SystemKeyConstants.isShowStockQtyForSales, "0").Equals("1");
        }
        /// <summary>
        /// 是否开启:导购抵扣量、导购抵扣款必填（分配有权限）
        /// </summary>
        /// <returns></returns>
        public bool isSaleManDeductSumGrant()
        {
            return this.GetSystemValByVarId(SystemKeyConstants.isSaleManDeductSumGrant, "0").Equals("1");
        }
        /// <summary>
        /// 是否开启:输入货号查询
        /// </summary>
        /// <returns></returns>
        public bool isShowJiCunSearch()
        {
            var isShowJiCunSearch = GetSystemValByVarId(SystemKeyConstants.isShowJiCunSearch);
            var result = isShowJiCunSearch.Equals("1");
            return result;
        }
        /// <summary>
        /// 是否开启:开启抵退单
        /// </summary>
        /// <returns></returns>
        public bool isOpenKZ()
        {
            var isOpenKZ = GetSystemValByVarId(SystemKeyConstants.new_pay_kezhi);
            // This key counts as on only for the exact text "true", not "1" as with most flags
            // here.
            var result = isOpenKZ.Equals("true");
            return result;
        }
        /// <summary>
        /// 是否开启:开启PC+多分店调拨单
        /// </summary>
        /// <returns></returns>
        public bool isPCMoreBranch()
        {

            return GetSystemValByVarId(SystemKeyConstants.isPCMoreBranch).Equals("1");
        }
        /// <summary>
        /// 是否开启:开启配销单
        /// </summary>
        /// <returns></returns>
        public bool isAreaControl()
        {
            return GetSystemValByVarId(SystemKeyConstants.isAreaControl, "0").Equals("1");
        }
        /// <summary>
        /// 允许查看其他分店商品库存
        /// </summary>
        /// <returns></returns>
        public bool AllowCheckOtherStock()
        {
            var system = GetSystemValByVarId(SystemKeyConstants.Look_Other_Stock);
            // On only for exactly "1"; a missing value comes back as "" and reads as off.
            return system != null && system.Equals("1");
        }
        /// <summary>
        /// 允许查看配送中心库存（民政版）
        /// </summary>
        /// <returns></returns>
        public bool Look_JMZB_Stock()
        {
            var system = GetSystemValByVarId(SystemKeyConstants.Look_JMZB_Stock);
            return system != null && system.Equals("1");
        }
        /// <summary>
        /// 是否启用多级货号
        /// </summary>
        /// <returns></returns>
        public bool IsProCodeOpen()
        {
            // Any row whose id starts with item_pro_code turns this on, whatever its value. For
            // example, a single row item_pro_code1 = "0" still returns true.
            var flist = _rep.t_sys_system.Where(t=>t.sys_var_id.StartsWith("item_pro_code")).Count();
            return flist > 0;
        }
        public List<string> GetAllWXShopId()
        {
            var strList = _rep.t_sys_system.Where(t => t.sys_var_id.StartsWith("wx_shopid")).Select(t=>t.sys_var_value).ToList();
            // Values are gathered for every id starting with wx_shopid, and duplicates are removed
            // in memory, so two ids holding the same shop id give one entry.
            return strList.ToList().Distinct().ToList();
        }
        #region 说明:这部分是财务掌上通App相关的系统设置
        /// <summary>
        /// 赠品数量查询不做限制setgiftnolimit
        /// </summary>
        /// <returns></returns>
        public bool GiftQueryNoLimit()
        {
            var system = this.QueryByVarId("gift_query_nolimit");
            return system != null && system.sys_var_value == "1";
        }
        /// <summary>
        /// 500商品卡设置->款号匹配配置
        /// </summary>
        /// <returns></returns>
        public bool IsItemExactMatch()
        {
            var system = this.QueryByVarId("isItemExactMatch");
            // Exact "1" rule; a missing row or any other text reads as off.
            return system != null && system.sys_var_value == "1"; ;
        }
        /// <summary>
        /// 精准查询长度
        /// </summary>
        /// <returns></returns>
        public int ItemPreciseLength()
        {
            var system = this.QueryByVarId("itemno_precise_len");
            // 13 is used for a missing row and as the TryInt fallback.
            return system == null ? 13 : SIConverter.TryInt(system.sys_var_value, 13);
        }
        /// <summary>
        /// 打开商品选择条目数SearchCondPageSize
        /// </summary>
        /// <returns></returns>
        public int PopPageSizeSet()
        {
            var system = this.QueryByVarId("pop_pagesize_set");
            // 200 is used for a missing row and as the TryInt fallback.
            return system == null ? 200 : SIConverter.TryInt(system.sys_var_value, 200);
        }


        /// <summary>
        /// 单据默认带出可用批次的第一条批次
        /// </summary>
        /// <returns></returns>
        public bool SheetFirstValibaleBatch()
        {
            // The "0" default is cached on a miss, so the flag stays off until a write replaces
            // the item cache entry.
            return GetSystemValByVarId(SystemKeyConstants.SheetFirstValibaleBatch, "0").Equals("1");
        }
        #endregion
        #region 说明:自更新获得数据库版本
        /// <summary>
        /// 禁止修改条码 
        /// 1/禁止此处修改，需要到商品模块进行修改
        /// 0/为空或者其它值多条码可以在开单和商品窗体修改（主条码除外）
        /// </summary>
        /// <returns></returns>
        public bool BanChangeBarcode()
        {
            // The flag is on only for "1"; a missing or empty value resolves to "0" and allows
            // changes.
            return GetSystemValByVarId(SystemKeyConstants.BanChangeBarcode, "0").Equals("1");
        }
        /// <summary>
        /// 是否开启年季
        /// </summary>
        /// <returns></returns>
        public bool EnableYearSeason()
        {
            return GetSystemValByVarId(SystemKeyConstants.FeatureYearSeason, "0").Equals("1");
        }
        /// <summary>
        /// 自更新标记-系统版本号 1.的系统版本号为500.x.x,2.的系统版本号为500.550.xxx,
        /// </summary>
        /// <returns></returns>
        public string DataBaseVersion()
        {
            // The empty default means a missing version reads as "", so callers get an empty
            // string rather than a version number.
            return GetSystemValByVarId(SystemKeyConstants.DataBase_Version, "");
        }
        #endregion
        #region 说明:钉销账插件功能
        /// <summary>
        /// 是否使用钉销账插件功能
        /// </summary>
        /// <returns></returns>
        public bool IsDxFunctionOn()
        {
            var system = this.QueryByVarId("dx_flag");
            // Putting the constant first means a null stored value reads as off instead of
            // throwing.
            return system != null && ("1".Equals(system.sys_var_value));
        }
        /// <summary>
        /// 新类型往来户（非会员<分销商>、散户）可以保存往来对帐单数据。
        /// </summary>
        /// <returns></returns>
        public bool SupcustAsyncVip()
        {
            var system = this.QueryByVarId("supcust_async_vip");
            return system != null && ("1".Equals(system.sys_var_value));
        }
        #endregion
        #region 说明:单据设置
        /// <summary>
        /// 单据未打印标记设置
        /// </summary>
        /// <returns></returns>
        public string SheetNotPrintStyle()
        {
            var system = this.QueryByVarId("show_not_print_style");
            // A missing row gives the default text "0/"; an existing row's value is returned as
            // stored, even if empty.
            return system == null ? "0/" : system.sys_var_value;
        }
        /// <summary>
        /// 行选定标记设置
        /// </summary>
        /// <returns></returns>
        public string SheetRowSelectedStyle()
        {
            var system = this.QueryByVarId("sheet_selected_style");
            return system == null ? "0/" : system.sys_var_value;
        }
        /// <summary>
        /// 问题票单提示设置
        /// </summary>
        /// <returns></returns>
        public string SheetPrintTips()
        {
            var system = this.QueryByVarId("sheet_print_tips");
            // A missing row gives the default text "0//"; otherwise the stored value is returned
            // unchanged.
            return system == null ? "0//" : system.sys_var_value;
        }
        /// <summary>
        /// 默认打印的单据头设置
        /// </summary>
        /// <returns></returns>
        public string SheetPrintHeader()
        {
            var system = this.QueryByVarId("sheet_print_header");
            // A missing row gives an empty header; an existing row is returned as stored.
            return system == null ? "" : system.sys_var_value;
        }
        /// <summary>
        /// 默认打印的单据尾设置
        /// </summary>
        /// <returns></returns>
        public string SheetPrintFooter()
        {
            var system = this.QueryByVarId("sheet_print_footer");
            return system == null ? "" : system.sys_var_value;
        }        /// <summary>
        /// 手机打印宽度 暂时用于返回值  
        /// </summary>
        /// <returns></returns>
        public int MobilePrintPixel()
        {
            var system = this.QueryByVarId("mobile_print_width_pixel");
            // Parsed with EVMETOR.Common.SIString.TryInt rather than SIConverter; 424 covers a
            // missing row and is also the fallback passed to it.
            return system == null ? 424 : EVMETOR.Common.SIString.TryInt(system.sys_var_value, 424);
        }
        #endregion
        #region 说明:微信相关设置
        public bool IsWxShopV3(string shopId)
        {
            // A pure string test with no database read: non-empty, at least 7 characters and
            // starting with "5". For example, "5000123" passes, while "500012" (6 characters) and
            // "6000123" fail.
            return !string.IsNullOrEmpty(shopId) && shopId.Length >= 7 && shopId.StartsWith("5");
        }
        #endregion

        #region 说明:是否开启快速录入产地/批号
        /// <summary>
        /// 是否开启快速录入产地/批号
        /// </summary>
        /// <returns></returns>
        public bool QuickProduceBatch()
        {
            var system = this.QueryByVarId("quick_produce_batch");
            return system != null && (system.sys_var_value == "1");
        }
        #endregion

        #region 说明:行李箱报表查询是否增加分店显示列
        /// <summary>
        /// 行李箱报表查询是否增加分店显示列
        /// </summary>
        /// <returns></returns>
        public bool LuggQueryShowBranch()
        {
            // Same exact "1" rule as the other flags; a missing row reads as off.
            var system = this.QueryByVarId("rpt_LuggQueryShowBranch");
            return system != null && (system.sys_var_value == "1");
        }
        #endregion

        #endregion
    }
}
