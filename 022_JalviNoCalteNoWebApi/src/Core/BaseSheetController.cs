/*
 * Three generic layers for sheet endpoints. BaseSheetController holds the sheet app service and
 * shared helpers: an oper_date range filter built as expression trees, a default order, hooks for
 * page settings, and a flattening of the request into plain values. BaseBusinessController adds
 * paged detail lines with footer totals, and approval. PurchaseBusinessController adds detail
 * export with a column hook, a price-completion hook and a branch filter for franchise stores.
 * Every endpoint checks its required keys first and reports failures, exceptions included, as
 * success=false with a message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.PublicComponent;

namespace JalviNo.CalteNo.WebApi
{
    /// <summary>
    /// 单据控制器基类: the where/order builders the sheet pages share and the sheet app service.
    /// </summary>
    public class BaseSheetController<TMasterDTO, TDetailDTO, TOrderDTO, TMasterEntity, TDetailEntity> : BaseController
        where TMasterDTO : class, new()
        where TDetailDTO : class, new()
        where TOrderDTO : class, new()
        where TMasterEntity : BaseSheetMaster, new()
        where TDetailEntity : BaseSheetDetail, new()
    {
        /// <summary>
        /// Kept typed so the endpoints can call the sheet service directly.
        /// </summary>
        protected BaseSheetAppService<TMasterDTO, TDetailDTO, TOrderDTO, TMasterEntity, TDetailEntity> _sheetAS;

        public BaseSheetController(BaseSheetAppService<TMasterDTO, TDetailDTO, TOrderDTO, TMasterEntity, TDetailEntity> appService)
            : base(appService)
        {
            _sheetAS = appService;
        }

        /// <summary>
        /// 单据查询条件: the oper_date range (beginDate/endDate, whole days) when dateField is
        /// oper_date or absent; subclasses add the rest.
        /// </summary>
        protected virtual List<Expression<Func<TMasterEntity, bool>>> CreateWhereExpression(JObject data)
        {
            var wheres = new List<Expression<Func<TMasterEntity, bool>>>();
            // dateField defaults to oper_date. Any other value adds no date filter here, which
            // leaves that field to subclasses.
            string dateField = data["dateField"] != null ? data["dateField"].ToObject<string>() : "oper_date";
            if (dateField == "oper_date")
            {
                DateTime? bDate = data["beginDate"] != null ? data["beginDate"].ToObject<DateTime?>() : null;
                DateTime? eDate = data["endDate"] != null ? data["endDate"].ToObject<DateTime?>() : null;
                if (bDate.HasValue)
                {
                    // The start bound drops the time, so the whole first day is included.
                    wheres.Add(PropertyCompare("oper_date", bDate.Value.Date, ExpressionType.GreaterThanOrEqual));
                }
                if (eDate.HasValue)
                {
                    // The end bound is 23:59:59 of the end day. An endDate of 10:00 still covers
                    // that whole day, apart from the final fraction of a second after 23:59:59.
                    wheres.Add(PropertyCompare("oper_date", eDate.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59), ExpressionType.LessThanOrEqual));
                }
            }
            return wheres;
        }

        private static Expression<Func<TMasterEntity, bool>> PropertyCompare(string property, DateTime value, ExpressionType compare)
        {
            // Builds e => e.property op value. The constant takes the property's own type, so a
            // nullable DateTime column compares without a type mismatch. A property name that does
            // not exist makes Expression.Property throw.
            var e = Expression.Parameter(typeof(TMasterEntity), "e");
            var prop = Expression.Property(e, property);
            var body = Expression.MakeBinary(compare, prop, Expression.Constant(value, prop.Type));
            return Expression.Lambda<Func<TMasterEntity, bool>>(body, e);
        }

        /// <summary>
        /// null keeps the service's own order.
        /// </summary>
        protected virtual Expression<Func<TOrderDTO, object>> CreateOrderByExpression(JObject data, out bool asc)
        {
            // asc is true only for "asc", so a missing order gives false. The null return keeps
            // the service's own order.
            string order = data["order"] != null ? data["order"].ToObject<string>() : "";
            asc = order == "asc";
            return null;
        }

        /// <summary>
        /// 单据页面设置
        /// </summary>
        protected virtual void BuildSubOrderSystemSetting(JObject setting)
        {
        }

        /// <summary>
        /// 单据查询页面设置
        /// </summary>
        protected virtual void BuildSubQuerySystemSetting(JObject setting)
        {
        }

        /// <summary>
        /// 查询参数: every property of the request, as plain values.
        /// </summary>
        protected Dictionary<string, object> CreateQueryParamDic(JObject data)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            if (data == null)
            {
                return dic;
            }
            foreach (var item in data.Properties())
            {
                // A plain JSON value becomes its CLR value, such as a string, long, bool or
                // DateTime. Arrays and objects become their JSON text.
                JValue value = item.Value as JValue;
                dic[item.Name] = value != null ? value.Value : item.Value.ToString();
            }
            return dic;
        }
    }

    /// <summary>
    /// 业务单据控制器基类: adds the detail grid and the approval.
    /// </summary>
    public class BaseBusinessController<TMasterDTO, TDetailDTO, TOrderDTO, TItemDTO, TMasterEntity, TDetailEntity>
        : BaseSheetController<TMasterDTO, TDetailDTO, TOrderDTO, TMasterEntity, TDetailEntity>
        where TMasterDTO : class, new()
        where TDetailDTO : class, new()
        where TOrderDTO : class, new()
        where TItemDTO : class, new()
        where TMasterEntity : BaseSheetMaster, new()
        where TDetailEntity : BaseSheetDetail, new()
    {
        public BaseBusinessController(BaseBusinessAppService<TMasterDTO, TDetailDTO, TOrderDTO, TItemDTO, TMasterEntity, TDetailEntity> appService)
            : base(appService)
        {
        }

        /// <summary>
        /// 单据明细: one page of the lines of data["sheetNo"] with the footer totals.
        /// </summary>
        [HttpPost]
        public virtual GridResponseDTO<TDetailDTO> QueryDetails([FromBody]JObject data)
        {
            GridResponseDTO<TDetailDTO> response = new GridResponseDTO<TDetailDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }
                if (data["sheetNo"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "sheetNo");
                    return response;
                }
                // Request keys are case-sensitive: the detail query reads "sheetNo", while
                // approval reads "sheetno".
                string sheetNo = data["sheetNo"].ToObject<string>();
                int? rows = data["rows"] != null ? data["rows"].ToObject<int?>() : null;
                int? page = data["page"] != null ? data["page"].ToObject<int?>() : null;
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                if (loadAll)
                {
                    rows = null;
                    page = null;
                }
                string sort = data["sort"] != null ? data["sort"].ToObject<string>() : null;
                string order = data["order"] != null ? data["order"].ToObject<string>() : null;
                bool asc = !(!string.IsNullOrEmpty(sort) && order == "desc");
                int total;
                // When loadAll is set, page and rows reach the service as null.
                List<TDetailDTO> details = _sheetAS.GetDetails(sheetNo, page, rows, sort, asc, out total);
                response.rows.AddRange(details);
                // With loadAll, the total is the count of lines returned; otherwise it is the
                // service's total over every page.
                response.total = loadAll ? details.Count : total;
                // The service computes the footer from the lines on this page.
                response.footer.AddRange(_sheetAS.GetFooterDTO(details));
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
        /// 审核: approves data["sheetno"] as the logged-in operator.
        /// </summary>
        [HttpPost]
        public virtual ApproveResponseDTO<TMasterDTO> ApproveSheet([FromBody]JObject data)
        {
            ApproveResponseDTO<TMasterDTO> response = new ApproveResponseDTO<TMasterDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }
                if (data["sheetno"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "sheetno");
                    return response;
                }
                // ToString on the token gives the raw text for a string value.
                string sheetNo = data["sheetno"].ToString();
                string message;
                // The service fills focus and errors while it approves, pointing at the line and
                // field that failed.
                var focus = new FocusHelper();
                var errors = new DetailErrors();
                TMasterDTO master = _sheetAS.GetMaster(sheetNo);
                List<TDetailDTO> details = _sheetAS.GetDetails(new List<string> { sheetNo });
                TMasterDTO approved = _sheetAS.ApproveSheet(master, details, CurrentOperId, CurrentOperName, CurrentBranchNo,
                    CurrentBranchName, out message, errors, focus);
                // Line errors are returned whether or not the approval succeeded.
                response.detail_errors = errors.Data;
                if (approved == null)
                {
                    // The focus is sent only when it names both a key and a field.
                    if (focus.key != null && !string.IsNullOrEmpty(focus.field))
                    {
                        response.focus = focus;
                    }
                    response.success = false;
                    response.message = message;
                    return response;
                }
                response.master = approved;
                response.message = message;
                return response;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
                return response;
            }
        }
    }

    /// <summary>
    /// 采购业务单据控制器基类: adds the detail export, the price completion of new lines and the
    /// franchise (加盟) filter.
    /// </summary>
    public class PurchaseBusinessController<TMasterDTO, TDetailDTO, TOrderDTO, TItemDTO, TMasterEntity, TDetailEntity>
        : BaseBusinessController<TMasterDTO, TDetailDTO, TOrderDTO, TItemDTO, TMasterEntity, TDetailEntity>
        where TMasterDTO : class, new()
        where TDetailDTO : class, new()
        where TOrderDTO : class, new()
        where TItemDTO : class, new()
        where TMasterEntity : BaseSheetMaster, new()
        where TDetailEntity : BaseSheetDetail, new()
    {
        public PurchaseBusinessController(BaseBusinessAppService<TMasterDTO, TDetailDTO, TOrderDTO, TItemDTO, TMasterEntity, TDetailEntity> appService)
            : base(appService)
        {
        }

        /// <summary>
        /// 导出明细: the lines of data["sheetNo"] written to a file under the site; filePath is
        /// its path.
        /// </summary>
        [HttpPost]
        public virtual ExportResponseDTO ExportDetail([FromBody]JObject data)
        {
            ExportResponseDTO response = new ExportResponseDTO();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }
                if (data["sheetNo"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "sheetNo");
                    return response;
                }
                string sheetNo = data["sheetNo"].ToObject<string>();
                // The hook may drop columns from the table before it is written, so only the
                // columns left are exported.
                DataTable dt = _sheetAS.GetDetailTable(sheetNo);
                FilterExportCols(data, sheetNo, dt);
                response.filePath = _sheetAS.ExportTable(dt, sheetNo);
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
        /// 导出列过滤: subclasses drop the columns their page does not export.
        /// </summary>
        protected virtual void FilterExportCols(JObject data, string sheetNo, DataTable dt)
        {
        }

        protected virtual List<TDetailDTO> CompleteItemsValidPriceInfo(string branchNo, string curOperId, string curBranchNo,
            Dictionary<string, object> queryParams, List<string> itemNos)
        {
            // The default completes nothing and returns an empty list.
            return new List<TDetailDTO>();
        }

        /// <summary>
        /// 加盟店单据过滤: a store of a franchise (league) sees only its own sheets; others see all.
        /// </summary>
        protected Expression<Func<TMasterEntity, bool>> JiaMengWhereExpression()
        {
            var e = Expression.Parameter(typeof(TMasterEntity), "e");
            // Stores outside a franchise, and operator "1001", get an always-true filter and so
            // see every sheet.
            if (!Gvar.IsBranchLeague || CurrentOperId == "1001")
            {
                return Expression.Lambda<Func<TMasterEntity, bool>>(Expression.Constant(true), e);
            }
            var branch = Expression.Property(e, "branch_no");
            // Keeps the sheets whose branch_no starts with the current branch number, so "01" also
            // matches "0101".
            var body = Expression.Call(branch, typeof(string).GetMethod("StartsWith", new[] { typeof(string) }), Expression.Constant(CurrentBranchNo));
            return Expression.Lambda<Func<TMasterEntity, bool>>(body, e);
        }
    }
}
