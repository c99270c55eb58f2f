/*
 * Wraps the process-wide HttpRuntime.Cache with static helpers to read, write, remove and
 * bulk-clear entries, plus a short-lived flag for guarding repeated operations. The Set overloads
 * differ in expiry. The two- and three-argument forms use a 30-minute sliding window, and the
 * minutes form uses a caller-chosen sliding window. The DateTime forms use absolute expiry, and
 * the five-argument form picks either kind. Every caller shares the same cache, so keys collide
 * across callers, and an entry can vanish at any time through expiry or memory pressure.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web.Caching;
using System.Web;
using System.Collections;

namespace JalviNo.CalteNo.Common
{
    public class CacheManager
    {
        /// <summary>
        /// 检查 Cache 中是否压存在指定位置的对象
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool Exist(string key)
        {
            // A null lookup covers both an absent key and an expired entry, because the runtime
            // cache never stores null values.
            return HttpRuntime.Cache[key] != null;
        }


        /// <summary>
        /// A missing key returns default(T). A stored object of an incompatible type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public static T Get<T>(string key)
        {
            if (Exist(key))
            {
                return (T)HttpRuntime.Cache.Get(key);
            }

            return default(T);
        }

        /// <summary>
        ///  获取指定Key的对象
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static object Get(string name)
        {
            return HttpRuntime.Cache.Get(name);
        }

        /// <summary>
        ///  从 Cache 中移除指定的对象
        /// </summary>
        /// <param name="key"></param>
        public static void Remove(string key)
        {
            if (Exist(key))
            {
                HttpRuntime.Cache.Remove(key);
            }
        }

        /// <summary>
        /// 将对象加入到 Cache 中
        /// </summary>
        /// <param name="name">对象的 Key </param>
        /// <param name="value">对象</param>
        public static void Set(string name, object value)
        {
            Set(name, value, null);
        }

        /// <summary>
        /// 将对象加入到 Cache 中
        /// </summary>
        /// <param name="name">对象的 Key </param>
        /// <param name="value">对象</param>
        /// <param name="cacheDependency"></param>
        public static void Set(string name, object value, CacheDependency cacheDependency)
        {
            // Insert replaces any existing entry under the same key. Each read within 30 minutes
            // extends the entry's life again.
            HttpRuntime.Cache.Insert(name,
                                value,
                                cacheDependency,
                                Cache.NoAbsoluteExpiration,
                                TimeSpan.FromMinutes(30));
        }

        /// <summary>
        ///  将对象加入到 Cache 中
        /// </summary>
        /// <param name="name">唯一键值</param>
        /// <param name="value">对象</param>
        public static void Set(string name, object value, int minutes)
        {
            HttpRuntime.Cache.Insert(name, value, null,
                Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(minutes));
        }


        public static bool Set(string key, object cacheValue, DateTime expirationTime)
        {
            return Set(key, cacheValue, expirationTime, null, null);
        }
        /// <summary>
        /// 和 上面的方法 功能相同 只是命名不同
        /// 往缓存内添加指定键的对应值
        /// </summary>
        /// <param name="key">缓存Key</param>
        /// <param name="cacheValue">缓存Value</param>
        /// <param name="expirationTime">绝对过期时间(单位：DateTime.MaxValue单位务器时间)</param>
        /// <returns></returns>
        public static bool Add(string key, object cacheValue, DateTime expirationTime)
        {
            return Set(key, cacheValue, expirationTime);
        }

        /// <summary>
        /// 往缓存中添加键值对至缓存（有绝对过期时间）
        /// </summary>
        /// <param name="key">缓存Key</param>
        /// <param name="cacheValue">缓存Value</param>
        /// <param name="expirationTime">绝对过期时间(单位：DateTime.MaxValue单位务器时间)</param>
        /// <param name="dependency">缓存写入后相关联的缓存项发生变化时以该值将把该数据置为无效</param>
        /// <param name="callBack">当对象被从缓存中移除时，调用的委托</param>
        /// <returns></returns>
        public static bool Set(string key, object cacheValue, DateTime expirationTime, CacheDependency dependency, CacheItemRemovedCallback callBack)
        {
            // An empty key or a null value is skipped and reported as false, so Insert is never
            // reached with arguments it would reject.
            if (!string.IsNullOrEmpty(key) && cacheValue != null)
            {
                HttpRuntime.Cache.Insert(key, cacheValue, dependency, expirationTime, Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, callBack);
                return true;
            }
            return false;
        }
        /// <summary>
        ///  将对象加入到 Cache 中
        /// </summary>
        /// <param name="name">唯一键值</param>
        /// <param name="value">对象</param>
        public static void Set(string name, object value, int minutes, bool isAbsoluteExpiration, CacheItemRemovedCallback onRemoveCallback)
        {


            // With isAbsoluteExpiration, the entry ends a fixed number of minutes after now.
            // Otherwise the minutes form a sliding window that is renewed on each read.
            if (isAbsoluteExpiration)
            {
                HttpRuntime.Cache.Insert(name, value, null, DateTime.Now.AddMinutes(minutes), Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, onRemoveCallback);
            }
            else
            {
                HttpRuntime.Cache.Insert(name, value, null, Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(minutes), System.Web.Caching.CacheItemPriority.Normal, onRemoveCallback);
            }
        }

        /// <summary>
        /// Works as a try-lock. Cache.Add stores the flag only when the key is free, and it returns
        /// the existing item when the key is taken. A non-null result therefore means another
        /// caller holds the flag, and the method returns true for busy. A false result means this
        /// call took the flag, which lasts at most the given seconds unless EndProcess removes it
        /// first. Example: two calls with the same operFlag within 10 seconds get false, then true.
        /// </summary>
        public static bool IsProcessing(string operFlag, int seconds = 10)
        {
            if (HttpRuntime.Cache.Add(operFlag, "Processing", null, System.DateTime.Now.AddSeconds(seconds), Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null) != null)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        public static void EndProcess(string operFlag)
        {
            Remove(operFlag);
        }

        /// <summary>
        /// 清除指定BuildKey前缀的缓存
        /// </summary>
        /// <param name="Prefix"></param>
        public static void ClearCache(string Prefix)
        {
            // Keys are collected first and removed after enumeration ends, so the cache is not
            // modified while it is being enumerated.
            List<string> Keys = new List<string>();
            IDictionaryEnumerator enu = HttpRuntime.Cache.GetEnumerator();
            while (enu.MoveNext())
            {
                string _key = enu.Key.ToString();

                // StartsWith here is case-sensitive and culture-sensitive, and an empty Prefix
                // matches every key.
                if (_key.StartsWith(Prefix))
                {
                    Keys.Add(_key);
                }
            }

            for (int i = 0; i < Keys.Count; i++)
            {
                HttpRuntime.Cache.Remove(Keys[i]);
            }
        }

        /// <summary>
        /// 清除所有缓存
        /// </summary>
        public static void ClearAllCache()
        {
            // Uses the same two-pass pattern as ClearCache, but collects every key regardless of
            // prefix.
            List<string> Keys = new List<string>();
            IDictionaryEnumerator enu = HttpRuntime.Cache.GetEnumerator();
            while (enu.MoveNext())
            {
                Keys.Add(enu.Key.ToString());
            }

            for (int i = 0; i < Keys.Count; i++)
            {
                HttpRuntime.Cache.Remove(Keys[i]);
            }
        }
    }
}
