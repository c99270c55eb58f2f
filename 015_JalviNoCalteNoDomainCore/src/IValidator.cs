/*
 * Declares a single entity check returning bool, with messages passed back through ref err.
 */
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Core
{
    /// <summary>
    /// 验证器接口
    /// </summary>
    public interface IValidator<T> where T : BaseEntity
    {
        bool Validate(T entity, ref string err);
    }
}
