using System.Collections.Generic;

namespace DAL
{
    /// <summary>
    /// <para>数据访问层接口，定义数据实体类与表之间的转换规则。</para>
    /// <para>1、客户端操作对象也属于数据实体类范围。</para>
    /// </summary>
    public interface IDALModel
    {
        /// <summary>
        /// 获取或设置当前对象的执行SQL语句类型
        /// </summary>
        SqlPartStatus SqlStatus
        {
            get;
            set;
        }

        /// <summary>
        /// 创建SQL组合
        /// </summary>
        /// <returns>返回系统支持的SQL组合</returns>
        List<SqlPart> CreateSqlPart();

        /// <summary>
        /// 获取表名
        /// </summary>
        string TableName { get; }
    }

    /// <summary>
    /// 字段参数类型
    /// </summary>
    public enum SqlPartColumnType
    {
        /// <summary>
        /// 作为自动增量键值
        /// </summary>
        AutoKeys = 0,
        /// <summary>
        /// 作为联合主键。将获取或设置当前对象的执行SQL语句类型
        /// 如果这些字段为空或0值，则不生向SQL字符串
        /// </summary>
        InKeys,
        /// <summary>
        /// 作为表字段。将获取或设置当前对象的执行SQL语句类型
        /// 如果这些字段为空或0值，则不生向SQL字符串
        /// </summary>
        NotKeys
    }

    /// <summary>
    /// SQL语句类型
    /// </summary>
    public enum SqlPartStatus
    {
        /// <summary>
        /// Being 0, None is what an enum field reads before SqlStatus is ever set.
        /// </summary>
        None = 0,
        Insert = 1,
        Update = 2,
        Delete = 3,
        /// <summary>
        /// The values are fixed explicitly, so reordering the members does not change their
        /// numbers.
        /// </summary>
        Select = 4
    }

    /// <summary>
    /// 字值参数类型
    /// </summary>
    public enum SqlPartValueType
    {
        /// <summary>
        /// 默认表字段值
        /// </summary>
        HasDefaultValue = 0,
        /// <summary>
        /// 无无默认值。
        /// 1、如果其值为空或0，则SQL语句值将使用Null替换。
        /// 2、如果有一个字段值为空或0。其它字段存在有效值。其）它字段存在有效值。
        /// </summary>
        NoDefaultValue
    }
}
