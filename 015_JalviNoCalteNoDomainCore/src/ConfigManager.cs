/*
 * Reads system parameters from the t_sys_system table into one cached dictionary, keyed by
 * trimmed, upper-cased parameter id, and serves typed values from it. ConfigDBContext owns that
 * cache: GetConfig loads the whole table on a cache miss, and ClearDBConfigCache drops the related
 * cache entries and reloads. ConfigManager is the public entry point, passing typed lookups
 * straight through and wrapping string values in t_sys_system objects for callers that expect that
 * shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.Entity;
using System.Data.SqlClient;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Infrastructure;

namespace JalviNo.CalteNo.Domain.Core
{
    /// <summary>
    /// 系统配置管理类
    /// </summary>
    internal class ConfigDBContext
    {
        /// <summary>
        /// 系统数据库配置存储那个库
        /// </summary>
        private const string ConfigStoreKey = "ConfigStore";              

        /// <summary>        
        /// 获取系统参数
        /// </summary>
        /// <typeparam name="T">类型泛型</typeparam>
        /// <param name="key">config参数名称</param>   
        /// <param name="defaultValue">默认值(返回控制 t_sys_system没有记录时使用系统默认值)</param>     
        /// <returns>系统参数</returns>
        public static T GetConfig<T>(string key, T defaultValue = default(T))
            where T : IConvertible
        {
            // The whole table lives under one cache key; when nothing is cached, every call
            // reloads from the database until a load returns rows and caches them.
            var store = CacheManager.Get<Dictionary<string, string>>(ConfigStoreKey);
            if (store == null)
            {
                store = LoadAllConfig();
            }
            // The key is upper-cased to match the stored ids but not trimmed, so a key with
            // surrounding spaces is not found.
            var k = key.ToUpper();
            if (store.ContainsKey(k))
            {
                var value = store[k];
                // A present key returns its stored string converted to T by Converter.Get.
                return Converter.Get(value, default(T));
            }

            // With T as string and a null default, a missing key yields "" rather than null; for
            // example, GetConfig<string>("ABC", null) with no ABC row returns "".
            if (typeof(T).ToString() == "System.String" && (string)Convert.ChangeType(defaultValue, typeof(string)) == null)//用于兼容以前的configmanager获取参数的时候为string默认值为""
            {
                return (T)Convert.ChangeType("", typeof(T));
            }

            return defaultValue;
        }

        /// <summary>
        /// 加载所有系统参数
        /// </summary>
        /// <returns>系统参数</returns>
        private static Dictionary<string, string> LoadAllConfig()
        {
            Dictionary<string, string> store = new Dictionary<string, string>();
            try
            {
                using (EvmetorRepository repository = new EvmetorRepository())
                {
                    var list = repository.QueryReadUncommitted<t_sys_system>("select * from t_sys_system");
                    if (list != null && list.Count > 0)
                    {
                        foreach (var item in list)
                        {
                            // When two rows share an id after trimming and upper-casing, the first
                            // row read wins.
                            if (!store.ContainsKey(item.sys_var_id.Trim().ToUpper()))
                            {
                                store.Add(item.sys_var_id.Trim().ToUpper(), item.sys_var_value);
                            }
                        }
                        // The dictionary is cached only when at least one row came back.
                        CacheManager.Set(ConfigStoreKey, store);
                    }
                    else
                    {
                        // An empty result throws, and the catch below wraps this exception as
                        // well, so callers see the outer message with the cause as InnerException.
                        throw new Exception("加载数据库系统参数异常");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("加载数据库系统参数异常", ex);
            }
            return store;
        }

        /// <summary>
        /// 清除系统参数缓存
        /// </summary>
        public static void ClearDBConfigCache()
        {
            CacheManager.ClearCache("SystemSetting_");
            CacheManager.ClearCache("QuerySystemSetting_");
            CacheManager.Remove(ConfigStoreKey);//去除之前的设置值
            // Removing the key first makes the reload the only source; if the reload throws, the
            // exception reaches the caller and the next GetConfig loads again.
            LoadAllConfig();//重新载入
        }
    }


    /// <summary>
    /// 配置管理（对数据库中系统配置表的读取）
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// 获取
        /// </summary>
        /// <typeparam name="T">泛型</typeparam>
        /// <param name="key">键</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>返回配置结果</returns>
        public static T GetDBConfig<T>(string key, T defaultValue = default(T))
            where T : IConvertible
        {
            return ConfigDBContext.GetConfig(key, defaultValue);
        }

        /// <summary>
        /// 配置管理器获取数据，用于兼容原excu里的configmanager
        /// </summary>
        /// <param name="key">参数名称</param>
        /// <param name="IsReturnModelIfNull">是否找不到值的时候返回model，若为false即找不到时返回null</param>
        /// <returns>返回t_sys_sysstem</returns>
        public static t_sys_system GetConfig(string key,bool IsReturnModelIfNull=false)
        {
            // Passing null as the default makes a missing key come back as "", so a missing
            // parameter and an empty stored value are handled alike below.
            string value = ConfigDBContext.GetConfig<string>(key,null);
            if (string.IsNullOrEmpty(value))
            {
                if (IsReturnModelIfNull)
                {
                    // The caller asked for an object even without a value, so one is built with
                    // the requested key and an empty value.
                    return new t_sys_system() { sys_var_id = key, sys_var_value = "" };
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // Only the key and value are filled in; the object is built here, not read from
                // the table.
                return new t_sys_system() { sys_var_id = key, sys_var_value = value };
            }
        }

        /// <summary>
        /// 清除系统参数缓存
        /// </summary>
        public static void ClearDBConfigCache()
        {
            ConfigDBContext.ClearDBConfigCache();
        }
    }
}
