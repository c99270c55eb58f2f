/*
 * Generic type-code service: a subclass picks the entity and DTO types. Every method reaches
 * type_no, type_name and memo by name through SetValue and GetValue, so both types need those
 * members. Add and Update share Save. The reads map entities to DTOs before any filtering or
 * ordering, and each call opens and disposes its own repository.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Application.CL
{
    /// <summary>
    /// 类型资料 (type_no, type_name, memo) kept in one t_cl_* table: the add, update, remove, find and
    /// paged search that the beautician type and service type pages share.
    /// </summary>
    public abstract class ClCodeAppService<TEntity, TDTO> : BaseAppService
        where TEntity : class, new()
        where TDTO : class, new()
    {
        public Result Add(string typeNo, string typeName, string memo)
        {
            return Save(typeNo, typeName, memo, true);
        }

        public Result Update(string typeNo, string typeName, string memo)
        {
            return Save(typeNo, typeName, memo, false);
        }

        private Result Save(string typeNo, string typeName, string memo, bool isAdd)
        {
            if (string.IsNullOrWhiteSpace(typeNo))
                return Result.Fail("类型编号不能为空！");
            if (string.IsNullOrWhiteSpace(typeName))
                return Result.Fail("类型名称不能为空！");
            using (var repository = CreateRepository())
            {
                // DbSet.Find looks rows up by primary key, so type_no must be the whole key of
                // TEntity; the trimmed number is what is looked up.
                TEntity entity = repository.Set<TEntity>().Find(typeNo.Trim());
                // Add stops on an existing number and Update on a missing one before anything
                // changes.
                if (isAdd && entity != null)
                    return Result.Fail("类型编号[" + typeNo.Trim() + "]已存在！");
                if (!isAdd && entity == null)
                    return Result.Fail("类型编号[" + typeNo.Trim() + "]不存在！");
                if (isAdd)
                {
                    // The number is written only on add; Update changes name and memo, never
                    // type_no.
                    entity = new TEntity();
                    SetValue(entity, "type_no", typeNo.Trim());
                    repository.Set<TEntity>().Add(entity);
                }
                SetValue(entity, "type_name", typeName.Trim());
                // The name is trimmed, the memo is not, and a null memo is stored as the empty
                // string.
                SetValue(entity, "memo", memo ?? string.Empty);
                repository.SaveChanges();
            }
            return Result.Success("保存成功！");
        }

        public Result Remove(string typeNo)
        {
            using (var repository = CreateRepository())
            {
                TEntity entity = repository.Set<TEntity>().Find(typeNo.Trim());
                if (entity == null)
                    return Result.Fail("类型编号[" + typeNo.Trim() + "]不存在！");
                repository.Set<TEntity>().Remove(entity);
                repository.SaveChanges();
            }
            return Result.Success("删除成功！");
        }

        public Result<TDTO> Find(string typeNo)
        {
            var result = new Result<TDTO>();
            using (var repository = CreateRepository())
            {
                result.Data = Map<TDTO>(repository.Set<TEntity>().Find((typeNo ?? string.Empty).Trim()));
            }
            // The error quotes the number as given, untrimmed.
            if (result.Data == null)
                result.SetSysError("类型编号[" + typeNo + "]不存在！");
            return result;
        }

        /// <summary>
        /// All types whose number or name contains condition, by number; one page of them unless the
        /// pager ignores paging. ResultCount counts every match.
        /// </summary>
        public Result<ListPage<TDTO>> Search(string condition, GridPager pager)
        {
            List<TDTO> all;
            using (var repository = CreateRepository())
            {
                // Every row is read and mapped first, so the condition is applied in memory to the
                // DTO values.
                all = MapList<TDTO>(repository.Set<TEntity>().AsNoTracking().ToList());
            }
            condition = (condition ?? string.Empty).Trim();
            // An empty condition keeps every row; otherwise the condition must be a case-sensitive
            // substring of the number or the name, with null values read as empty.
            all = all.Where(t => condition.Length == 0
                                 || ((string)GetValue(t, "type_no") ?? "").Contains(condition)
                                 || ((string)GetValue(t, "type_name") ?? "").Contains(condition))
                     .OrderBy(t => (string)GetValue(t, "type_no")).ToList();
            // Page receives the full ordered list, while the count given to ListPage is all
            // matches.
            var rows = pager.IgoredPager ? all : Page(all, pager.Page, pager.Rows);
            return new Result<ListPage<TDTO>> { Data = new ListPage<TDTO>(rows, pager, all.Count) };
        }

        protected List<TDTO> FindAll()
        {
            using (var repository = CreateRepository())
            {
                // Every type ordered by number, unfiltered and unpaged, for subclasses to build
                // their lists from.
                return MapList<TDTO>(repository.Set<TEntity>().AsNoTracking().ToList())
                    .OrderBy(t => (string)GetValue(t, "type_no")).ToList();
            }
        }
    }
}
