/*
 * Pins down the ICache semantics. Add leaves an existing key untouched while Insert overwrites it.
 * Remove hands back the value it removed, after which Get returns null. ClearCache drops only keys
 * that start with the given prefix.
 */
using JalviNo.CalteNo.Infrastructure.Cache;
using Xunit;

namespace JalviNo.CalteNo.Infrastructure.Tests
{
    public class CacheTests
    {
        [Fact]
        public void AddKeepsTheFirstValueInsertReplacesIt()
        {
            ICache cache = new Cache.Cache();
            cache.Add("cache-add", "first");
            cache.Add("cache-add", "second");
            Assert.Equal("first", cache.Get("cache-add"));

            cache.Insert("cache-add", "third");
            Assert.Equal("third", cache.Get("cache-add"));

            Assert.Equal("third", cache.Remove("cache-add"));
            Assert.Null(cache.Get("cache-add"));
        }

        [Fact]
        public void ClearCacheRemovesOnlyKeysWithThePrefix()
        {
            ICache cache = new Cache.Cache();
            cache.Insert("SystemSetting_a", 1);
            cache.Insert("SystemSetting_b", 2);
            // This key does not start with SystemSetting_, so it must survive the clear.
            cache.Insert("1001itemBrand", "'B1'");

            cache.ClearCache("SystemSetting_");

            Assert.Null(cache.Get("SystemSetting_a"));
            Assert.Null(cache.Get("SystemSetting_b"));
            Assert.Equal("'B1'", cache.Get("1001itemBrand"));
        }
    }
}
