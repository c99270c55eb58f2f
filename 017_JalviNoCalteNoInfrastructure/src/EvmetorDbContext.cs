/*
 * Entity Framework context whose two constructors choose the connection, and which differ in
 * whether changes are detected automatically.
 */
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Configuration;
using JalviNo.CalteNo.Infrastructure.Attributes;

namespace JalviNo.CalteNo.Infrastructure
{
    public class EvmetorDbContext : DbContext
    {
        /// <summary>
        /// 创建1个 EvmetorDbContext 的新实例，该实例将使用默认的连接串
        /// </summary>
        public EvmetorDbContext()
            : base()
        {

        }

        /// <summary>
        /// 创建1个 EvmetorDbContext 的新实例，该实例将使用指定的连接串，连接字符串可以直接给出，也可以是配置文件中的连接字符串名。
        /// </summary>
        /// <param name="nameOrConnectionString">
        /// 连接字符串，可以直接给出，也可以是配置文件中的连接字符串名。如果直接给出连接字符串则必须遵循 SqlClient 连接字符串规则。
        /// </param>
        public EvmetorDbContext(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
            // Only this constructor turns off automatic change detection. Edits to tracked
            // entities are then not noticed on their own and must be picked up with DetectChanges
            // or by setting entity state. The parameterless constructor keeps the default.
            this.Configuration.AutoDetectChangesEnabled = false;
        }
    }


}
