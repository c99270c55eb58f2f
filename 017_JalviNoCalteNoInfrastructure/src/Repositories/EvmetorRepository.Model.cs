/*
 * Sets up the Entity Framework model when the context builds it. Table names stay unpluralised,
 * and precision and database functions are registered. Every entity without an explicit key gets
 * one derived from its own properties. HasKey decides whether a type already has a key. KeyOf
 * picks the columns from the KeyColumns table, an identity property, a leading flow_id, or the run
 * of leading code-like names matched by KeyColumnName. KeyOf's result also decides whether flow_id
 * becomes an identity column, so both configure steps always agree on the key.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace JalviNo.CalteNo.Infrastructure.Repositories
{
    /// <summary>
    /// 模型配置：表名、精度、数据库函数和主键
    /// </summary>
    public partial class EvmetorRepository
    {
        /// <summary>
        /// 编码列（主键候选）：…_no、…_id、…_code、…_clsno、…_type、…_flag、…_way、…_addr、…_barcode、year、year_month
        /// </summary>
        private static readonly Regex KeyColumnName = new Regex(@"(_no|_id|_code|_clsno|_type|_flag|_way|_addr|_barcode)$|^year(_month)?$", RegexOptions.IgnoreCase);

        /// <summary>
        /// 没有 [Key] 且主键不是前导编码列的表
        /// </summary>
        private static readonly Dictionary<string, string[]> KeyColumns = new Dictionary<string, string[]>
        {
            { "t_pc_branch_price", new[] { "branch_no", "item_no" } },
            { "t_wx_alipay_set", new[] { "sys_var_id", "branch_no" } },
            { "t_sys_print_column_setting", new[] { "page_id", "temp_no", "field" } },
            { "t_da_jxc_week", new[] { "item_no", "oper_date", "branch_no" } },
            { "t_da_jxc_month", new[] { "item_no", "oper_date", "branch_no" } },
            { "t_da_jxc_daysum_barcode", new[] { "item_no", "oper_date", "branch_no", "item_barcode" } },
            { "t_da_class_target", new[] { "year", "branch_no", "item_cls" } },
            { "t_da_brand_target", new[] { "year", "branch_no", "item_brand" } },
            { "t_rm_vip_info_tag", new[] { "card_id", "tag_id" } },
            { "t_vip_saleman_plan_result", new[] { "sale_id", "plan_year", "plan_month" } },
        };

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // 表名与类名相同
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            Precision.ConfigureModelBuilder(modelBuilder);
            RegisterAsFunction(modelBuilder);

            // 没有 [Key] 的表：主键为自增列；没有自增列时，首列 flow_id 为自增主键，否则为前导的编码列
            modelBuilder.Types().Where(t => !HasKey(t)).Configure(c => c.HasKey(KeyOf(c.ClrType)));
            // flow_id is made an identity only when it alone is the derived key; in a composite
            // key such as branch_no plus flow_id it stays a plain column.
            modelBuilder.Properties().Where(p => p.Name == "flow_id" && !HasKey(p.DeclaringType) && KeyOf(p.DeclaringType).SequenceEqual(new[] { "flow_id" }))
                .Configure(c => c.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity));
        }

        /// <summary>
        /// 类（或其基类）是否已由 [Key] 或 EF 的 Id 约定给出主键
        /// </summary>
        private static bool HasKey(Type type)
        {
            // GetProperties includes inherited members, so a key on a base class counts. A
            // property named id, or the type name plus id in any case, matches EF's own key
            // convention.
            return type.GetProperties().Any(p => p.IsDefined(typeof(KeyAttribute), true)
                || string.Equals(p.Name, "id", StringComparison.OrdinalIgnoreCase)
                || string.Equals(p.Name, type.Name + "id", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 没有 [Key] 的表的主键列（按声明顺序）
        /// </summary>
        private static string[] KeyOf(Type type)
        {
            string[] keys;
            // Listed tables skip all inference and use the listed columns in that order.
            if (KeyColumns.TryGetValue(type.Name, out keys))
            {
                return keys;
            }
            // DeclaredOnly leaves out base-class properties. Sorting by MetadataToken gives
            // declaration order, so "leading" below means first declared in this class.
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(p => !p.IsDefined(typeof(NotMappedAttribute), true))
                .OrderBy(p => p.MetadataToken).ToList();
            var identity = properties.FirstOrDefault(p => p.GetCustomAttributes<DatabaseGeneratedAttribute>(true)
                .Any(a => a.DatabaseGeneratedOption == DatabaseGeneratedOption.Identity));
            if (identity != null)
            {
                return new[] { identity.Name };
            }
            var names = properties.Select(p => p.Name).ToList();
            // Each entity needs at least one declared mapped property, since names[0] is read here
            // and below.
            if (names[0] == "flow_id")
            {
                return new[] { "flow_id" };
            }
            // 行号 flow_id 是编码列中的最后一列
            keys = names.TakeWhile(n => KeyColumnName.IsMatch(n)).ToArray();
            var flowId = Array.IndexOf(keys, "flow_id");
            keys = flowId >= 0 ? keys.Take(flowId + 1).ToArray() : keys;
            // If the first column is not code-like, for example item_name, that first declared
            // column alone becomes the key.
            return keys.Length > 0 ? keys : new[] { names[0] };
        }
    }
}
