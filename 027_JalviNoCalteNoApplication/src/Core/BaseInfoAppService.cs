using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace JalviNo.CalteNo.Application.Core
{
    /// <summary>
    /// 基础资料应用服务基类: lists one entity table as DTOs and inserts new records.
    /// </summary>
    public class BaseInfoAppService<TDTO, TDetailDTO, TEntity> : BaseAppService
        where TDTO : class, new()
        where TDetailDTO : class, new()
        where TEntity : class, new()
    {
        /// <summary>
        /// The entity filters run in the database, the DTO filters on the mapped rows; then the
        /// rows are ordered and one page is returned. total counts every match.
        /// </summary>
        public virtual List<TDTO> LoadData(List<Expression<Func<TEntity, bool>>> entityWheres, List<Expression<Func<TDTO, bool>>> dtoWheres,
            Expression<Func<TDTO, object>> orderBy, bool? asc, int? page, int? rows, out int total)
        {
            using (var repository = CreateRepository())
            {
                IQueryable<TEntity> query = repository.Set<TEntity>().AsNoTracking();
                foreach (var where in entityWheres)
                {
                    query = query.Where(where);
                }
                IEnumerable<TDTO> dtos = query.ToList().Select(ToDTO);
                foreach (var where in dtoWheres)
                {
                    dtos = dtos.Where(where.Compile());
                }
                List<TDTO> list = dtos.ToList();
                if (orderBy != null)
                {
                    list = OrderList(list, orderBy.Compile(), asc ?? true);
                }
                total = list.Count;
                return Page(list, page, rows);
            }
        }

        /// <summary>
        /// One list row from its entity: the columns of the same name.
        /// </summary>
        protected virtual TDTO ToDTO(TEntity entity)
        {
            return Map<TDTO>(entity);
        }

        /// <summary>
        /// Stores the record as a new TEntity row; returns it, or null with the reason in message.
        /// </summary>
        public virtual TDetailDTO Insert(TDetailDTO dto, string operId, string operName, string branchNo, string branchName, out string message)
        {
            message = string.Empty;
            TEntity entity = Map<TEntity>(dto);
            using (var repository = CreateRepository())
            {
                repository.Set<TEntity>().Add(entity);
                repository.SaveChanges();
            }
            return Map<TDetailDTO>(entity);
        }
    }
}
