/*
 * Builds and configures an Entity Framework context and wraps it in generic data-access helpers
 * for entities derived from BaseEntity. Each new instance reads its connection string from static
 * configuration state. When the cloud mode is active and an AB string has been set through
 * SetAbStr or ABStrConnection, that AB string is used instead. Add, Remove, Update and
 * UpdateProperties only change tracker state, so nothing reaches the database until Save is
 * called. The Query overloads all funnel into one filtering, counting, ordering and paging routine
 * and return deferred queries. QueryReadUncommitted runs raw SQL under a dirty-read transaction.
 */
using JalviNo.CalteNo.Entity;
using EVMETOR.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Infrastructure.Repositories
{
    public partial class EvmetorRepository : EvmetorDbContext
    {
        /// <summary>
        /// Static fields are shared by every instance and thread. The connection-string getter
        /// overwrites _defaultConnectString on each read.
        /// </summary>
        private static string _defaultConnectString = null;
        /// <summary>
        /// Set through SetAbStr or ABStrConnection. Once non-empty, it replaces the default
        /// connection in cloud mode.
        /// </summary>
        private static string _abConnectString = null;

        //连接超时设置
        private static string _defaultConnetTimeout = null;


        private static string _hisConnectString = null;

        /// <summary>
        /// Recomputed on every read, so each constructor call re-reads the configuration and
        /// decodes the stored "issESHOP5" string again.
        /// </summary>
        private static string ConnectString
        {
            get
            {
                string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"eShopEN.ini");//生成完整路径(带文件名)
                // The presence of the file in the application base directory selects the format.
                // With the file, the string is decrypted twice and the result is JSON-deserialized
                // into a plain string. Without it, the string is treated as Base64 text.
                if (System.IO.File.Exists(path))
                {
                    //解密
                    _defaultConnectString = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(JalviNo.CalteNo.Common.RsaHelper.DESDecrypt(JalviNo.CalteNo.Common.RsaHelper.DESDecrypt(System.Configuration.ConfigurationManager.ConnectionStrings["issESHOP5"].ConnectionString, "DES_KEY_1_PLACEHOLDER"), "DES_KEY_2_PLACEHOLDER"));
                }
                else
                {//4.0的老连接字符串用base64编码
                    _defaultConnectString = Encoding.ASCII.GetString(Convert.FromBase64String(System.Configuration.ConfigurationManager.ConnectionStrings["issESHOP5"].ConnectionString));
                }
                // This check runs after decoding, so a failure to decode the default string still
                // throws even in AB mode. The AB string is returned exactly as stored, without the
                // timeout suffix.
                if (WebHelper.GetConType() == EnumConType.Cloud && !string.IsNullOrEmpty(_abConnectString))
                {//AB模式，返回AB数据库连接字符串
                    return _abConnectString;
                }
                // The timeout suffix is added only when the text "Connect Timeout" is absent, so a
                // string that already sets it is left untouched.
                if (!_defaultConnectString.Contains("Connect Timeout"))
                {
                    // A separator is inserted only when the string does not already end in ";".
                    // For example, "Server=x;Database=y" becomes "Server=x;Database=y;" followed
                    // by the suffix.
                    if (_defaultConnectString.Substring(_defaultConnectString.Length - 1) == ";")
                    {
                        _defaultConnectString += _defaultConnetTimeout;
                    }
                    else
                    {
                        _defaultConnectString += ";" + _defaultConnetTimeout;
                    }                  

                }
                return _defaultConnectString;
            }
        }

        public static string HisDbStrConnection { get => _hisConnectString; set => _hisConnectString = value; }

        public static bool Vafunc28 { get; set; }


        public EvmetorRepository()
        {
            this.Database.Connection.ConnectionString = ConnectString;
            // Value is in seconds, so each command issued through this context may run up to ten
            // minutes.
            this.Database.CommandTimeout = 600;
        }

        public static void SetAbStr(string str)
        {
            _abConnectString = str;
        }

        public static string ABStrConnection { get => _abConnectString; set => _abConnectString = value; }

        /// <summary>
        /// Returns the number of state entries written by SaveChanges. Failures are rethrown in a
        /// normalized form.
        /// </summary>
        public virtual int Save()
        {
            try
            {
                return this.SaveChanges();
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                var errorMessage = string.Empty;
                // Flattens every failing entity and each of its property errors into one message
                // string. That string is rethrown as a new validation exception, so callers see
                // all messages without walking the nested collections.
                foreach (var oneValidationError in ex.EntityValidationErrors)
                {
                    errorMessage += string.Format(Message.DbEntityValidationError, oneValidationError.Entry.Entity.GetType().Name, oneValidationError.Entry.State);
                    foreach (System.Data.Entity.Validation.DbValidationError innerOneValidationError in oneValidationError.ValidationErrors)
                    {
                        errorMessage += string.Format(Message.DbEntityValidationErrorMessage, innerOneValidationError.PropertyName, innerOneValidationError.ErrorMessage);
                    }
                }
                throw new System.Data.Entity.Validation.DbEntityValidationException(errorMessage);
            }
            catch (Exception ex)
            {
                // Update failures usually wrap the provider error two levels deep. The deepest of
                // at most two inner exceptions is rethrown.
                if (ex.InnerException != null)
                {
                    if (ex.InnerException.InnerException != null)
                    {
                        // 8152 - 字符串或二进制数据将被截断
                        if (ex.InnerException.InnerException is System.Data.SqlClient.SqlException && ((System.Data.SqlClient.SqlException)ex.InnerException.InnerException).Number == 8152)
                        {
                            // SQL Server error 8152 is replaced by a fixed localized message
                            // rather than the raw provider exception.
                            throw new Exception(Message.LargerMaxLengthString);
                        }

                        throw ex.InnerException.InnerException;
                    }
                    throw ex.InnerException;
                }
                throw ex;
            }
        }

        public virtual void Remove<TEntity>(TEntity entity) where TEntity : BaseEntity
        {
            var dbSet = this.Set<TEntity>();
            var entries = this.ChangeTracker.Entries<TEntity>();
            // Matches by reference, not by key. An instance already tracked is removed through the
            // set. Any other instance is attached and marked Deleted, so the delete is issued by
            // key alone. Unlike Update, no Equals-matching entry is detached first.
            if (entries.Any(e => ReferenceEquals(e.Entity, entity)))
            {
                dbSet.Remove(entity);
            }
            else
            {
                dbSet.Attach(entity);
                this.Entry(entity).State = EntityState.Deleted;
            }
        }

        public virtual void Remove<TEntity>(List<TEntity> entities) where TEntity : BaseEntity
        {
            entities.ForEach(e => this.Remove(e));
        }


        /// <summary>
        /// Marks the entity Added. The insert happens on the next Save.
        /// </summary>
        public virtual void Add<TEntity>(TEntity entity) where TEntity : BaseEntity
        {
            var dbSet = this.Set<TEntity>();
            dbSet.Add(entity);
        }

        public virtual void Add<TEntity>(List<TEntity> entities) where TEntity : BaseEntity
        {
            var dbSet = this.Set<TEntity>();
            // AddRange marks all entities Added in one call.
            dbSet.AddRange(entities);
        }

        public virtual void Update<TEntity>(TEntity entity) where TEntity : BaseEntity
        {
            var dbSet = this.Set<TEntity>();
            var entries = this.ChangeTracker.Entries<TEntity>();

            //ORACLE DETACH ENTITY BUG
            if (!entries.Any(e => ReferenceEquals(e.Entity, entity)))
            {
                // A different tracked instance that compares equal through Equals is detached
                // first, so the incoming instance can be attached in its place.
                var foundEntry = entries.FirstOrDefault(e => e.Entity.Equals(entity));
                if (foundEntry != null)
                {
                    this.Entry(foundEntry.Entity).State = EntityState.Detached;
                }
                dbSet.Attach(entity);
                // Modified state makes Save write every mapped column, not only the changed ones.
                this.Entry(entity).State = EntityState.Modified;
            }
        }

        /// <summary>
        /// 更新指定属性
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="entity"></param>
        /// <param name="updateProps"></param>
        public virtual void UpdateProperties<TEntity>(TEntity entity, List<Expression<Func<TEntity, object>>> updateProps) where TEntity : BaseEntity
        {
            var dbSet = this.Set<TEntity>();
            var entries = this.ChangeTracker.Entries<TEntity>();

            //ORACLE DETACH ENTITY BUG
            if (!entries.Any(e => ReferenceEquals(e.Entity, entity)))
            {
                var foundEntry = entries.FirstOrDefault(e => e.Entity.Equals(entity));
                if (foundEntry != null)
                {
                    this.Entry(foundEntry.Entity).State = EntityState.Detached;
                }
                dbSet.Attach(entity);
            }

            // With a non-empty list, only the listed properties are flagged, so Save updates just
            // those columns. For example, passing x => x.Name writes only Name. A null or empty
            // list falls back to marking the whole entity Modified.
            if (updateProps != null && updateProps.Count > 0)
            {
                foreach (var prop in updateProps)
                {
                    this.Entry(entity).Property(prop).IsModified = true;
                }
            }
            else
            {
                this.Entry(entity).State = EntityState.Modified;
            }
        }

        public virtual void Update<TEntity>(List<TEntity> entities) where TEntity : BaseEntity
        {
            entities.ForEach(e => this.Update(e));
        }

        public virtual void UpdateProperties<TEntity>(List<TEntity> entities, List<Expression<Func<TEntity, object>>> updateProps) where TEntity : BaseEntity
        {
            entities.ForEach(e => this.UpdateProperties(e, updateProps));
        }

        public virtual IQueryable<TEntity> Query<TEntity, TProperty>(List<Expression<Func<TEntity, bool>>> lstExpWhere, Expression<Func<TEntity, TProperty>> expOrderBy, bool asc, int? pageIndex, int? pageSize, out int total) where TEntity : BaseEntity
        {
            IQueryable<TEntity> queryEntity = this.Set<TEntity>().AsQueryable();
            total = 0;

            if (lstExpWhere != null)
            {
                // Null predicates are dropped, which lets the single-expression overloads pass a
                // null filter safely. The remaining predicates are combined as AND by chaining
                // Where.
                lstExpWhere = lstExpWhere.Where(w => w != null).ToList();
                foreach (var expWhere in lstExpWhere)
                {
                    queryEntity = queryEntity.Where(expWhere);
                }
            }

            // The total is counted only when both paging values are given, and it is taken after
            // filtering but before paging. Otherwise total stays 0.
            if (pageIndex.HasValue && pageSize.HasValue)
            {
                total = queryEntity.Count();
            }

            if (expOrderBy != null)
            {
                // Without expOrderBy, the query keeps the store's default order. Entity Framework
                // needs an ordered query before Skip, so callers that page must pass an ordering.
                if (asc)
                {
                    queryEntity = queryEntity.OrderBy(expOrderBy);
                }
                else
                {
                    queryEntity = queryEntity.OrderByDescending(expOrderBy);
                }
            }

            if (pageIndex.HasValue && pageSize.HasValue)
            {
                // pageIndex is 1-based. For example, pageIndex 3 with pageSize 20 skips 40 rows
                // and takes 20.
                queryEntity = queryEntity.Skip(pageSize.Value * (pageIndex.Value - 1)).Take(pageSize.Value);
            }

            // Apart from Count, nothing has run yet. The caller's enumeration executes the query
            // against this context.
            return queryEntity;
        }

        /// <summary>
        /// 可以动态排序的方法
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="lstExpWhere"></param>
        /// <param name="expOrderBy"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public virtual IQueryable<TEntity> Query<TEntity>(List<Expression<Func<TEntity, bool>>> lstExpWhere, SortExpression expOrderBy, int? pageIndex, int? pageSize, out int total) where TEntity : BaseEntity
        {
            IQueryable<TEntity> queryEntity = this.Set<TEntity>().AsQueryable();
            total = 0;

            if (lstExpWhere != null)
            {
                lstExpWhere = lstExpWhere.Where(w => w != null).ToList();
                foreach (var expWhere in lstExpWhere)
                {
                    queryEntity = queryEntity.Where(expWhere);
                }
            }

            if (pageIndex.HasValue && pageSize.HasValue)
            {
                total = queryEntity.Count();
            }

            // Same pipeline as the typed overload, except that direction and key come from the
            // SortExpression's asc and orderBy members.
            if (expOrderBy != null)
            {
                if (expOrderBy.asc)
                {
                    queryEntity = queryEntity.OrderBy(expOrderBy.orderBy);
                }
                else
                {
                    queryEntity = queryEntity.OrderByDescending(expOrderBy.orderBy);
                }
            }

            if (pageIndex.HasValue && pageSize.HasValue)
            {
                queryEntity = queryEntity.Skip(pageSize.Value * (pageIndex.Value - 1)).Take(pageSize.Value);
            }
            return queryEntity;
        }

        public virtual IQueryable<TEntity> Query<TEntity, TProperty>(List<Expression<Func<TEntity, bool>>> lstExpWhere, Expression<Func<TEntity, TProperty>> expOrderBy, bool asc) where TEntity : BaseEntity
        {
            var total = 0;
            // Passing null page values disables both counting and paging, so total is always 0
            // here.
            var queryEntity = Query(lstExpWhere, expOrderBy, asc, null, null, out total);
            return queryEntity;
        }

        public virtual IQueryable<TEntity> Query<TEntity, TProperty>(Expression<Func<TEntity, bool>> expWhere, Expression<Func<TEntity, TProperty>> expOrderBy, bool asc, int? pageIndex, int? pageSize, out int total) where TEntity : BaseEntity
        {
            var lstExpWhere = new List<Expression<Func<TEntity, bool>>>();
            // Wraps the single predicate so the list overload handles it. A null predicate is
            // filtered out there.
            lstExpWhere.Add(expWhere);
            var queryEntity = Query(lstExpWhere, expOrderBy, asc, pageIndex, pageSize, out total);
            return queryEntity;
        }

        public virtual IQueryable<TEntity> Query<TEntity, TProperty>(Expression<Func<TEntity, bool>> expWhere, Expression<Func<TEntity, TProperty>> expOrderBy, bool asc) where TEntity : BaseEntity
        {
            var lstExpWhere = new List<Expression<Func<TEntity, bool>>>();
            lstExpWhere.Add(expWhere);
            var total = 0;
            var queryEntity = Query(lstExpWhere, expOrderBy, asc, null, null, out total);
            return queryEntity;
        }

        /// <summary>
        /// SqlQuery maps result columns to TModel properties by name. The parameters are passed
        /// through unchanged.
        /// </summary>
        public virtual List<TModel> QueryReadUncommitted<TModel>(string sql, params SqlParameter[] parameters)
        {
            // ReadUncommitted lets the read skip waiting on locks held by other transactions, at
            // the cost of possibly seeing uncommitted rows.
            using (var tran = this.Database.BeginTransaction(IsolationLevel.ReadUncommitted))
            {
                try
                {
                    // ToList forces execution while the transaction is still open. Returning a
                    // deferred query here would run it after Commit.
                    var list = this.Database.SqlQuery<TModel>(sql, parameters).ToList();
                    tran.Commit();
                    return list;
                }
                catch (Exception ex)
                {
                    // Rolls back before rethrowing. The using block then disposes the transaction
                    // either way.
                    tran.Rollback();
                    throw ex;
                }
            }
        }

    }


}
