/*
 * Instance wrapper over ASP.NET's process-wide HttpRuntime.Cache, so every instance reads and
 * writes the same shared store rather than holding its own entries. The Add overloads store a
 * value only when its key is free, while the Insert overloads and the indexer setter overwrite.
 * Each expiring overload sets either an absolute time or a sliding window, never both. The
 * two-argument Add falls back to a 30-minute sliding window set in the constructor. Bulk clearing
 * first collects keys from an enumeration and then removes them one by one through Remove.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;

namespace JalviNo.CalteNo.Infrastructure.Cache
{
    /// <summary>
    /// 缓存类
    /// </summary>
    public class Cache : ICache
    {

        /// <summary>
        /// 缓存结束时间
        /// </summary>
        private DateTime _absoluteExpiration;
        /// <summary>
        /// 滑动过期时间
        /// </summary>
        private TimeSpan _slidingExpiration;

        public Cache()
        {
            _absoluteExpiration = System.DateTime.Now.AddDays(1);
            // Default sliding window, used only by Add(key, value). An item added there and read
            // 20 minutes later stays until 50 minutes after it was added, because it expires 30
            // minutes after its last access.
            _slidingExpiration = new TimeSpan(0, 30, 0);
        }

        /// <summary>
        /// 获取当前应用程序指定CacheKey的Cache值
        /// </summary>
        public object this[string key]
        {
            // The getter returns null for a missing or expired key. The setter stores the value
            // with no expiration and replaces any existing entry.
            get { return HttpRuntime.Cache[key]; }
            set { HttpRuntime.Cache[key] = value; }
        }
        /// <summary>
        /// 当前缓存数量
        /// </summary>
        public int Count
        {
            // Counts every entry in the application cache, including ones not placed through this
            // class.
            get { return HttpRuntime.Cache.Count; }
        }

        /// <summary>
        /// 根据key获取缓存
        /// </summary>
        /// <returns></returns>
        public object Get(string key)
        {
            return HttpRuntime.Cache.Get(key);
        }

        /// <summary>
        /// 执行缓存方法
        /// </summary>
        /// <param name="action"></param>
        public void GetByAction(Action<IDictionaryEnumerator> action)
        {
            IDictionaryEnumerator enu = HttpRuntime.Cache.GetEnumerator();

            while (enu.MoveNext())
            {
                // The action receives the same enumerator each time, already positioned on the
                // current entry, so it should read Key and Value and not move the enumerator
                // itself.
                action(enu);
            }
        }

        /// <summary>
        /// 添加缓存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public object Add(string key, object value)
        {
            // If the key already exists, the stored entry is left as is and returned. On success
            // the call returns null, so a non-null result means nothing was added.
            return HttpRuntime.Cache.Add(key, value, null, System.Web.Caching.Cache.NoAbsoluteExpiration,
                     _slidingExpiration, CacheItemPriority.Normal, null);
        }
        /// <summary>
        /// 添加缓存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="absoluteExpiration"></param>
        /// <returns></returns>
        public object Add(string key, object value, DateTime absoluteExpiration)
        {
            return HttpRuntime.Cache.Add(key, value, null, absoluteExpiration,
                    System.Web.Caching.Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
        }
        /// <summary>
        /// 添加缓存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="slidingExpiration"></param>
        /// <returns></returns>
        public object Add(string key, object value, TimeSpan slidingExpiration)
        {
            return HttpRuntime.Cache.Add(key, value, null, System.Web.Caching.Cache.NoAbsoluteExpiration,
                     slidingExpiration, CacheItemPriority.Normal, null);
        }

        /// <summary>
        /// 插入缓存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Insert(string key, object value)
        {
            // Overwrites any existing entry and sets no expiration, so the item stays until it is
            // removed or evicted.
            HttpRuntime.Cache.Insert(key, value);
        }
        /// <summary>
        /// 插入缓存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="absoluteExpiration"></param>
        public void Insert(string key, object value, DateTime absoluteExpiration)
        {
            HttpRuntime.Cache.Insert(key, value, null, absoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration);
        }
        /// <summary>
        /// 插入缓存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="slidingExpiration"></param>
        public void Insert(string key, object value, TimeSpan slidingExpiration)
        {
            HttpRuntime.Cache.Insert(key, value, null, System.Web.Caching.Cache.NoAbsoluteExpiration, slidingExpiration);
        }


        /// <summary>
        /// 移除指定数据缓存
        /// </summary>
        public object Remove(string key)
        {
            // Returns the removed value, or null if the key was not present.
            return HttpRuntime.Cache.Remove(key);
        }
        /// <summary>
        /// 清空缓存有关键字
        /// </summary>
        /// <param name="prefix"></param>
        public void ClearCache(string prefix)
        {
            List<string> cacheKeys = new List<string>();
            IDictionaryEnumerator enums = HttpRuntime.Cache.GetEnumerator();
            // All matching keys are gathered before any removal, so the cache is not changed while
            // it is being enumerated.
            while (enums.MoveNext())
            {
                var key = enums.Key.ToString();
                // StartsWith uses culture-sensitive comparison and throws on a null prefix once
                // any key is checked. With prefix "user_", the keys "user_1" and "user_2" are
                // removed but "admin_user_1" stays.
                if (key.StartsWith(prefix))
                    cacheKeys.Add(key);
            }
            for (int i = 0; i < cacheKeys.Count; i++)
            {
                Remove(cacheKeys[i]);
            }
        }
        /// <summary>
        /// 清空所有缓存
        /// </summary>
        public void ClearAllCache()
        {
            // Same two-pass approach as ClearCache but without a filter. It empties the whole
            // application cache, including entries placed there by other code.
            List<string> cacheKeys = new List<string>();
            IDictionaryEnumerator enums = HttpRuntime.Cache.GetEnumerator();
            while (enums.MoveNext())
            {
                cacheKeys.Add(enums.Key.ToString());
            }
            for (int i = 0; i < cacheKeys.Count; i++)
            {
                Remove(cacheKeys[i]);
            }
        }
    }
}
