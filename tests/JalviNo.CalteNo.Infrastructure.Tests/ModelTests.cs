/*
 * Builds the repository's EF6 model offline and asserts its shape. Every DbSet must map to its own
 * table with a key, and mapping views must generate without errors. Chosen tables must get the
 * keys, identity flags and precision the code relies on. RepositoryModel builds the model once,
 * lazily, and every test reads that same instance through Model and StoreSet.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Xunit;

namespace JalviNo.CalteNo.Infrastructure.Tests
{
    /// <summary>
    /// The EF6 model of EvmetorRepository, built once the way DbContext builds it (every DbSet property registered,
    /// then the repository's OnModelCreating) for SQL Server 2008, so no server is needed.
    /// </summary>
    public static class RepositoryModel
    {
        /// <summary>
        /// Each public DbSet&lt;T&gt; property of the repository contributes its T, matching how
        /// DbContext discovers entity types.
        /// </summary>
        public static readonly List<Type> SetTypes = typeof(EvmetorRepository).GetProperties()
            .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>))
            .Select(p => p.PropertyType.GetGenericArguments()[0]).ToList();

        private static readonly Lazy<DbModel> _model = new Lazy<DbModel>(() =>
        {
            var builder = new DbModelBuilder();
            foreach (var type in SetTypes)
            {
                builder.RegisterEntityType(type);
            }
            // GetUninitializedObject creates the repository without running its constructor, so no
            // connection is set up. OnModelCreating is protected, so it is invoked by reflection
            // on that bare instance.
            var repository = FormatterServices.GetUninitializedObject(typeof(EvmetorRepository));
            typeof(EvmetorRepository).GetMethod("OnModelCreating", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(repository, new object[] { builder });
            // Passing the provider info supplies the store manifest directly, which is what lets
            // Build run without a database.
            return builder.Build(new DbProviderInfo("System.Data.SqlClient", "2008"));
        });

        public static DbModel Model => _model.Value;

        /// <summary>
        /// Returns null when no store set has that table name. SingleOrDefault throws if two sets
        /// share one.
        /// </summary>
        public static EntitySet StoreSet(string table) =>
            Model.StoreModel.Container.EntitySets.SingleOrDefault(s => s.Table == table);
    }

    public class ModelTests
    {
        [Fact]
        public void EveryDbSetMapsToItsOwnTableWithAKey()
        {
            // The count is pinned, so adding or removing a DbSet property means changing this
            // number.
            Assert.Equal(353, RepositoryModel.SetTypes.Count);
            var model = RepositoryModel.Model;
            model.Compile();
            var missing = RepositoryModel.SetTypes.Where(t => RepositoryModel.StoreSet(t.Name) == null).Select(t => t.Name).ToList();
            Assert.Empty(missing);
            Assert.All(model.ConceptualModel.EntityTypes, e => Assert.NotEmpty(e.KeyProperties));
        }

        [Fact]
        public void MappingViewsGenerateForTheWholeModelAsTheSiteDoesAtStart()
        {
            // The empty SqlConnection only gives the ObjectContext a provider; view generation
            // works from the metadata alone.
            using (var context = RepositoryModel.Model.Compile().CreateObjectContext<ObjectContext>(new SqlConnection()))
            {
                var mapping = (StorageMappingItemCollection)context.MetadataWorkspace.GetItemCollection(DataSpace.CSSpace);
                var errors = new List<EdmSchemaError>();
                mapping.GenerateViews(errors);
                Assert.Empty(errors);
            }
        }

        /// <summary>
        /// Key columns are joined in key order, so a composite entry such as com_no,flow_no,flow_id
        /// also checks that order.
        /// </summary>
        [Theory]
        [InlineData("t_sys_system", "sys_var_id")]
        [InlineData("t_bd_item_info", "item_no")]
        [InlineData("t_pc_branch_price", "branch_no,item_no")]
        [InlineData("t_wx_alipay_set", "sys_var_id,branch_no")]
        [InlineData("t_rm_saleflow", "com_no,flow_no,flow_id")]
        [InlineData("t_sys_oper_data_grant", "oper_id,data_type,data_no")]
        [InlineData("t_sys_print_column_setting", "page_id,temp_no,field")]
        [InlineData("t_sys_operator_log", "flow_id")]
        [InlineData("t_bd_class_time", "flow_no")]
        public void KeylessEntitiesGetTheKeyTheCodeQueriesThemBy(string table, string key)
        {
            var set = RepositoryModel.StoreSet(table);
            Assert.Equal(key, string.Join(",", set.ElementType.KeyMembers.Select(m => m.Name)));
        }

        [Fact]
        public void LeadingFlowIdIsAnIdentityButNotWhenPartOfALongerKey()
        {
            bool Identity(string table, string column) =>
                RepositoryModel.StoreSet(table).ElementType.Properties[column].IsStoreGeneratedIdentity;

            // flow_id is an identity when it is the whole key, as on t_sys_operator_log, but not
            // as one column of t_rm_saleflow's three-part key. The string key sys_var_id is not
            // one either.
            Assert.True(Identity("t_sys_operator_log", "flow_id"));
            Assert.False(Identity("t_rm_saleflow", "flow_id"));
            Assert.False(Identity("t_sys_system", "sys_var_id"));
        }

        [Fact]
        public void AttributeKeysAndPrecisionAreKept()
        {
            // This table's single key and identity on flow_id, with precision 16, must survive the
            // conventions that OnModelCreating applies.
            var detail = RepositoryModel.StoreSet("t_rm_tend_vip_conver_detail").ElementType;
            Assert.Equal("flow_id", detail.KeyMembers.Single().Name);
            Assert.True(detail.Properties["flow_id"].IsStoreGeneratedIdentity);
            Assert.Equal((byte)16, detail.Properties["flow_id"].Precision);
        }
    }
}
