/*
 * Generic Web API base for master-data pages. LoadData reads paging and loadAll from the posted
 * JSON, asks the virtual builders for entity filters, DTO filters and an order, and passes all of
 * them to the app service. Insert converts data["entity"] and stores it with the current operator
 * and branch. Every failure, exceptions included, comes back as success=false with a message
 * rather than as an HTTP error. Subclasses override the three builders; the defaults filter
 * nothing and keep the service's own order.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.WebApi
{
    /// <summary>
    /// 基础资料控制器基类: a paged list (filters on the DTO and on the entity) and an insert,
    /// both answered by the data app service.
    /// </summary>
    public class BaseInfoController<TDTO, TDetailDTO, TEntity> : BaseController
        where TDTO : class, new()
        where TDetailDTO : class, new()
        where TEntity : class, new()
    {
        /// <summary>
        /// The same service instance is handed to the base class, and this field keeps it typed for
        /// the info calls.
        /// </summary>
        protected BaseInfoAppService<TDTO, TDetailDTO, TEntity> _dataAS;

        public BaseInfoController(BaseInfoAppService<TDTO, TDetailDTO, TEntity> appService)
            : base(appService)
        {
            _dataAS = appService;
        }

        [HttpPost]
        public virtual GridResponseDTO<TDTO> LoadData([FromBody]JObject data)
        {
            GridResponseDTO<TDTO> response = new GridResponseDTO<TDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }
                // A missing rows or page key reaches the service as null. A true loadAll clears
                // both, so the service gets no page limits.
                int? rows = data["rows"] != null ? data["rows"].ToObject<int?>() : null;
                int? page = data["page"] != null ? data["page"].ToObject<int?>() : null;
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                if (loadAll)
                {
                    rows = null;
                    page = null;
                }
                bool? asc;
                // The order builder runs before the query. asc stays null whenever no order
                // expression is returned.
                var orderBy = CreateOrderByExpression(data, out asc);
                int total;
                List<TDTO> list = _dataAS.LoadData(CreateQueryEntityWhereExpression(data), CreateQueryDTOWhereExpression(data),
                    orderBy, asc, page, rows, out total);
                // Rows are added only for a non-empty list, but the total is set in every case.
                if (list != null && list.Count > 0)
                {
                    response.rows.AddRange(list);
                }
                response.total = total;
                return response;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// 新增: data["entity"] holds the record to store.
        /// </summary>
        [HttpPost]
        public virtual InsertResponseDTO<TDetailDTO> Insert([FromBody]JObject data)
        {
            InsertResponseDTO<TDetailDTO> response = new InsertResponseDTO<TDetailDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }
                if (data["entity"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "entity");
                    return response;
                }
                // ToObject maps the JSON fields onto TDetailDTO. An entity that cannot be
                // converted throws and is reported by the catch below.
                TDetailDTO dto = data["entity"].ToObject<TDetailDTO>();
                string message;
                // A null result means the service refused the record, and its message is passed to
                // the caller.
                TDetailDTO saved = _dataAS.Insert(dto, CurrentOperId, CurrentOperName, CurrentBranchNo, CurrentBranchName, out message);
                if (saved == null)
                {
                    response.success = false;
                    response.message = message;
                    return response;
                }
                response.data = saved;
                return response;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
                return response;
            }
        }

        protected virtual List<Expression<Func<TDTO, bool>>> CreateQueryDTOWhereExpression(JObject data)
        {
            // An empty list adds no DTO filter.
            return new List<Expression<Func<TDTO, bool>>>();
        }

        protected virtual List<Expression<Func<TEntity, bool>>> CreateQueryEntityWhereExpression(JObject data)
        {
            // An empty list adds no entity filter.
            return new List<Expression<Func<TEntity, bool>>>();
        }

        /// <summary>
        /// null keeps the service's own order; asc is null then too.
        /// </summary>
        protected virtual Expression<Func<TDTO, object>> CreateOrderByExpression(JObject data, out bool? asc)
        {
            asc = null;
            return null;
        }
    }
}
