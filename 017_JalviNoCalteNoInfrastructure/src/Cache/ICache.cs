namespace JalviNo.CalteNo.Infrastructure.Cache
{
    /// <summary>
    /// 缓存接口（Cache 实现；SysSettingService、OperGrantService、GlobalContext 使用）
    /// </summary>
    public interface ICache
    {
        /// <summary>
        /// 根据key获取缓存
        /// </summary>
        object Get(string key);

        /// <summary>
        /// 添加缓存
        /// </summary>
        object Add(string key, object value);

        /// <summary>
        /// 插入缓存（覆盖同名缓存）
        /// </summary>
        void Insert(string key, object value);

        /// <summary>
        /// 移除缓存
        /// </summary>
        object Remove(string key);

        /// <summary>
        /// 清除指定前缀的缓存
        /// </summary>
        void ClearCache(string prefix);

        /// <summary>
        /// 清除全部缓存
        /// </summary>
        void ClearAllCache();
    }
}
