/*
 * Exposes HTTP endpoints for repurchase plans, each reading a JSON body, checking required keys
 * and handing the values to the application service reached through fxAS. List filters become
 * lists of LINQ predicates, built from optional keys in the body: one list for DTO queries and
 * grid export, one for entity lookups by plan number. The three detail grids and the coupon-type
 * grid share one paging contract: "rows" and "page" must be present, and "loadAll" set to true
 * replaces both with null before the service call. Failures are reported in the response object
 * with success set to false and a message, never as thrown exceptions; service errors come back
 * through ref error strings. Listing, insert and approval carry the same ValueAddedActionFilter
 * key, while stopping, detail loading and export do not.
 */
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Application.Common;
using JalviNo.CalteNo.Application.Vip;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.WebApi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http;

namespace JalviNo.CalteNo.WebApi.Vip
{
    /// <summary>
    /// Generic arguments give the list DTO, the detail DTO and the plan master entity type that the
    /// base controller works with.
    /// </summary>
    public class VipRepurchaseMarketingController : BaseInfoController<VipRepurchaseMarketingDTO,
        VipRepurchaseMarketingDetailDTO, t_vip_repurchase_plan_master>
    {
        /// <summary>
        /// The cast works because the constructor hands the base a
        /// VipRepurchaseMarketingAppService, so _dataAS always holds that type for this controller.
        /// </summary>
        protected VipRepurchaseMarketingAppService fxAS
        {
            get { return (VipRepurchaseMarketingAppService)_dataAS; }
        }

        public VipRepurchaseMarketingController()
            : base(new VipRepurchaseMarketingAppService())
        {
        }

        /// <summary>
        /// 获取分页后的数据
        /// </summary>
        /// <param name="data">rows - 每页行数；page - 当前页</param>
        [ValueAddedActionFilter(ValueAdded = "vafunc_19")]
        public override GridResponseDTO<VipRepurchaseMarketingDTO> LoadData(JObject data)
        {
            // The override only delegates to the base; what differs from the inherited action is
            // the filter attribute attached above it.
            return base.LoadData(data);
        }

        protected override List<Expression<Func<VipRepurchaseMarketingDTO, bool>>>
            CreateQueryDTOWhereExpression(JObject data)
        {
            // Each recognised key adds at most one predicate, so a null body or a body without
            // filter keys yields an empty list.
            List<Expression<Func<VipRepurchaseMarketingDTO, bool>>> where =
                new List<Expression<Func<VipRepurchaseMarketingDTO, bool>>>();

            // The date filter applies only when both ends are supplied; a lone beginDate or
            // endDate is ignored rather than treated as an open range.
            if (data != null && data["beginDate"] != null && data["endDate"] != null)
            {
                DateTime beginDate = data["beginDate"].ToObject<DateTime>();
                // Going through ToShortDateString and back drops the time part, so a begin value
                // at 15:30 becomes 00:00:00 of that day and the end value becomes 23:59:59, making
                // the range cover whole days. Both conversions use the current culture's date
                // format.
                beginDate = DateTime.Parse(beginDate.ToShortDateString() + " 00:00:00");
                DateTime endDate = data["endDate"].ToObject<DateTime>();
                endDate = DateTime.Parse(endDate.ToShortDateString() + " 23:59:59");
                where.Add(t => t.oper_date >= beginDate && t.oper_date <= endDate);
            }
            if (data != null && data["plan_no"] != null)
            {
                // Whitespace is trimmed first, so a value of only spaces is treated as absent and
                // adds no predicate.
                string plan_no = data["plan_no"].ToObject<string>().Trim();
                if (!string.IsNullOrEmpty(plan_no))
                {
                    where.Add(t => t.plan_no.Contains(plan_no));
                }
            }
            // Like plan_no, the name filter is a substring match, not an exact one.
            if (data != null && data["plan_name"] != null)
            {
                string plan_name = data["plan_name"].ToObject<string>().Trim();
                if (!string.IsNullOrEmpty(plan_name))
                {
                    where.Add(t => t.plan_name.Contains(plan_name));
                }
            }

            if (data != null && data["oper_id"] != null)
            {
                // Operator id is also matched as a substring, so a short id matches every operator
                // id that contains it.
                string oper_id = data["oper_id"].ToObject<string>().Trim();
                if (!string.IsNullOrEmpty(oper_id))
                {
                    where.Add(t => t.oper_id.Contains(oper_id));
                }
            }

            if (data != null && data["plan_status"] != null)
            {
                string plan_status = data["plan_status"].ToObject<string>().Trim();
                // Matching is case-insensitive through ToUpper. "ALL" and any value not listed
                // below add no predicate, so both return plans of every status.
                switch (plan_status.ToUpper())
                {
                    case "ALL":

                        break;

                    // In effect means approve_flag "1" with stop_flag anything but "1"; an
                    // approved plan that has been stopped is excluded here.
                    case "TRUE"://已审核且未终止，生效中
                        where.Add(t => (t.approve_flag == "1" && t.stop_flag != "1"));
                        break;

                    // Only approve_flag is tested here, so an unapproved plan is returned whatever
                    // its stop_flag holds.
                    case "FALSE":
                        where.Add(t => (t.approve_flag == "0"));
                        break;

                    // Stopped plans are returned whether or not they were approved.
                    case "STOP":
                        where.Add(t => (t.stop_flag == "1"));
                        break;
                }
            }
            return where;
        }

        protected override
             List<Expression<Func<t_vip_repurchase_plan_master, bool>>> CreateQueryEntityWhereExpression(JObject data)
        {
            // Starts from the base class's list and appends to it, so any base conditions are
            // kept.
            List<Expression<Func<t_vip_repurchase_plan_master, bool>>> where = base.CreateQueryEntityWhereExpression(data);

            // Unlike the DTO query, the entity lookup matches plan_no exactly, so it narrows to
            // one plan number rather than a pattern.
            if (data != null && data["plan_no"] != null)
            {
                string planNo = data["plan_no"].ToObject<string>().Trim();
                if (!string.IsNullOrEmpty(planNo))
                {
                    where.Add(t => t.plan_no == planNo);
                }
            }
            return where;
        }
        /// <summary>
        ///获取购买明细
        /// </summary>

        /// <param name="data">rows - 每页行数；page - 当前页 </param>

        [HttpPost]
        public virtual GridResponseDTO<VipRepurchaseMarketingBuySetDTO> LoadBuyDetail([FromBody] JObject data)
        {
            // Checks run in a fixed order and stop at the first missing key, so only that key is
            // named in the message.
            GridResponseDTO<VipRepurchaseMarketingBuySetDTO> gridData = new GridResponseDTO<VipRepurchaseMarketingBuySetDTO>();

            try
            {
                if (data == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "data");
                    return gridData;
                }
                if (data["rows"] == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "rows");
                    return gridData;
                }
                if (data["page"] == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "page");
                    return gridData;
                }
                if (data["plan_no"] == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "plan_no");
                    return gridData;
                }
                // The nullable types let the null paging arguments below pass straight to the
                // service.
                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();

                // With loadAll true, rows and page become null even though they were required
                // above, so the caller still has to send both keys.
                bool loadAll = data["loadAll"] == null ? false : data["loadAll"].ToObject<bool>();
                rows = loadAll ? null : rows;
                page = loadAll ? null : page;

                string plan_no = data["plan_no"].ToObject<string>();
                // is_out is passed to the service as is; it is not among the required keys checked
                // above.
                string is_out = data["is_out"].ToObject<string>();

                int resTotal = 0;
                // resTotal is filled by the service through ref and becomes the grid's total,
                // independent of how many rows come back.
                var result = fxAS.LoadBuyDetail(plan_no, is_out, page, rows, ref resTotal);

                gridData.total = resTotal;
                // Rows are appended only when the result is non-null and non-empty; otherwise the
                // grid keeps its initial rows list with the service's total.
                if (result != null && result.Any())
                {
                    gridData.rows.AddRange(result);
                }

                return gridData;
            }
            catch (Exception ex)
            {
                // Any exception, including a failed JSON conversion of rows, page or loadAll, ends
                // up as the message text.
                gridData.success = false;
                gridData.message = ex.Message;
                return gridData;
            }
        }

        /// <summary>
        ///折扣券
        /// </summary>
        /// <param name="data">rows - 每页行数；page - 当前页 </param>

        [HttpPost]
        public virtual GridResponseDTO<VipRepurchaseMarketingCertDTO> LoadCertDetail([FromBody] JObject data)
        {
            // Same validation and paging as LoadBuyDetail, except there is no is_out value; this
            // endpoint returns the discount-coupon rows of a plan.
            GridResponseDTO<VipRepurchaseMarketingCertDTO> gridData = new GridResponseDTO<VipRepurchaseMarketingCertDTO>();

            try
            {
                if (data == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "data");
                    return gridData;
                }
                if (data["rows"] == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "rows");
                    return gridData;
                }
                if (data["page"] == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "page");
                    return gridData;
                }
                if (data["plan_no"] == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "plan_no");
                    return gridData;
                }
                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();

                bool loadAll = data["loadAll"] == null ? false : data["loadAll"].ToObject<bool>();
                rows = loadAll ? null : rows;
                page = loadAll ? null : page;

                string plan_no = data["plan_no"].ToObject<string>();


                int resTotal = 0;
                // Coupon rows come from the service's LoadCodeDetail, with the total again
                // supplied through ref.
                var result = fxAS.LoadCodeDetail(plan_no, page, rows, ref resTotal);

                gridData.total = resTotal;
                if (result != null && result.Any())
                {
                    gridData.rows.AddRange(result);
                }

                return gridData;
            }
            catch (Exception ex)
            {
                gridData.success = false;
                gridData.message = ex.Message;
                return gridData;
            }
        }
        /// <summary>
        ///储值金
        /// </summary>

        /// <param name="data">rows - 每页行数；page - 当前页 </param>

        [HttpPost]
        public virtual GridResponseDTO<VipRepurchaseMarketingJCDTO> LoadJCDetail([FromBody] JObject data)
        {
            // Same flow as the other detail grids, returning the stored-value rows of a plan.
            GridResponseDTO<VipRepurchaseMarketingJCDTO> gridData = new GridResponseDTO<VipRepurchaseMarketingJCDTO>();

            try
            {
                if (data == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "data");
                    return gridData;
                }
                if (data["rows"] == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "rows");
                    return gridData;
                }
                if (data["page"] == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "page");
                    return gridData;
                }
                if (data["plan_no"] == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "plan_no");
                    return gridData;
                }
                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();

                bool loadAll = data["loadAll"] == null ? false : data["loadAll"].ToObject<bool>();
                rows = loadAll ? null : rows;
                page = loadAll ? null : page;

                string plan_no = data["plan_no"].ToObject<string>();



                int resTotal = 0;
                // Stored-value rows come from LoadStoredDetail, which fills resTotal in the same
                // way.
                var result = fxAS.LoadStoredDetail(plan_no, page, rows, ref resTotal);

                gridData.total = resTotal;
                if (result != null && result.Any())
                {
                    gridData.rows.AddRange(result);
                }

                return gridData;
            }
            catch (Exception ex)
            {
                gridData.success = false;
                gridData.message = ex.Message;
                return gridData;
            }
        }

        [ValueAddedActionFilter(ValueAdded = "vafunc_19")]
        public override InsertResponseDTO<VipRepurchaseMarketingDetailDTO> Insert(JObject data)
        {
            // Delegates to the base insert; only the filter attribute is added.
            return base.Insert(data);
        }
        /// <summary>
        /// 审核单据
        /// </summary>
        /// <param name="data">entity</param>
        [HttpPost]
        [ValueAddedActionFilter(ValueAdded = "vafunc_19")]
        public virtual BaseResponseDTO ApproveSheet([FromBody] JObject data)
        {
            // success is set only on the failure paths, so a successful approval returns whatever
            // BaseResponseDTO holds after construction.
            BaseResponseDTO baseResponse = new BaseResponseDTO();

            try
            {
                if (data == null)
                {
                    baseResponse.success = false;
                    baseResponse.message = string.Format(Message.ArgNull, "data");
                    return baseResponse;
                }
                if (data["entity"] == null)
                {
                    baseResponse.success = false;
                    baseResponse.message = string.Format(Message.ArgNull, "entity");
                    return baseResponse;
                }

                // The whole plan is read from the "entity" key, not just a plan number.
                VipRepurchaseMarketingDTO dto = data["entity"].ToObject<VipRepurchaseMarketingDTO>();
                string errMsg = "";
                // The current operator and branch identity from the base controller go with the
                // plan, and errMsg carries the service's reason when it returns false.
                bool result = fxAS.ApproveSheet(dto, CurrentOperId, CurrentOperName, CurrentBranchNo, CurrentBranchName, ref errMsg);

                if (result == false)
                {
                    baseResponse.success = false;
                    baseResponse.message = errMsg;
                    return baseResponse;
                }

                return baseResponse;
            }
            catch (Exception ex)
            {
                baseResponse.success = false;
                baseResponse.message = ex.Message;
                return baseResponse;
            }
        }


        /// <summary>
        /// 作废单据
        /// </summary>
        /// <param name="data">entity</param>
        [HttpPost]
        public virtual BaseResponseDTO StopSheet([FromBody] JObject data)
        {
            // Follows the same steps as ApproveSheet, but this action carries no
            // ValueAddedActionFilter.
            BaseResponseDTO baseResponse = new BaseResponseDTO();

            try
            {
                if (data == null)
                {
                    baseResponse.success = false;
                    baseResponse.message = string.Format(Message.ArgNull, "data");
                    return baseResponse;
                }
                if (data["entity"] == null)
                {
                    baseResponse.success = false;
                    baseResponse.message = string.Format(Message.ArgNull, "entity");
                    return baseResponse;
                }

                VipRepurchaseMarketingDTO dto = data["entity"].ToObject<VipRepurchaseMarketingDTO>();
                string errMsg = "";
                // A false result returns the service's errMsg unchanged as the response message.
                bool result = fxAS.StopSheet(dto, CurrentOperId, CurrentOperName, CurrentBranchNo, CurrentBranchName, ref errMsg);

                if (result == false)
                {
                    baseResponse.success = false;
                    baseResponse.message = errMsg;
                    return baseResponse;
                }

                return baseResponse;
            }
            catch (Exception ex)
            {
                baseResponse.success = false;
                baseResponse.message = ex.Message;
                return baseResponse;
            }
        }


        /// <summary>
        /// 获取优惠券类型
        /// </summary>
        /// <param name="data">rows - 每页行数；page - 当前页；query - 搜索条件</param>
        [HttpPost]
        public GridResponseDTO<CouponTypeDTO> QueryCouponTypes([FromBody] JObject data)
        {
            // Uses the same rows, page and loadAll paging as the detail grids, but needs no
            // plan_no; a missing "query" becomes an empty string.
            GridResponseDTO<CouponTypeDTO> gridData = new GridResponseDTO<CouponTypeDTO>();

            try
            {
                if (data == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "data");
                    return gridData;
                }
                if (data["rows"] == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "rows");
                    return gridData;
                }
                if (data["page"] == null)
                {
                    gridData.success = false;
                    gridData.message = string.Format(Message.ArgNull, "page");
                    return gridData;
                }

                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();

                bool loadAll = data["loadAll"] == null ? false : data["loadAll"].ToObject<bool>();
                rows = loadAll ? null : rows;
                page = loadAll ? null : page;

                string query = data["query"] == null ? "" : data["query"].ToObject<string>();

                int resTotal = 0;
                // Area number, branch number and the area-login flag go with the search to the
                // service.
                var result = fxAS.QueryCouponTypes(query, page, rows, ref resTotal, CurrentAreaNo, CurrentBranchNo, IsAreaLogin);

                // When everything is loaded the total is taken from the number of returned rows,
                // replacing the service's ref value.
                if (loadAll)
                {
                    resTotal = result.Count;
                }

                if (result != null && result.Count > 0)
                {
                    gridData.rows.AddRange(result);
                }

                gridData.total = resTotal;

                return gridData;
            }
            catch (Exception ex)
            {
                gridData.success = false;
                gridData.message = ex.Message;
                return gridData;
            }
        }


        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="data">gridFlag - 表格标识；columns - 导出列；query - 查询条件；sort - 排序对象；reportName - 报表名称</param>
        [HttpPost]
        public virtual ExportResponseDTO Export([FromBody] JObject data)
        {
            // Builds the same filter and order as the grid query, so an export covers the rows the
            // list would show under the same conditions.
            ExportResponseDTO baseResponse =
                new ExportResponseDTO();
            try
            {
                if (data == null)
                {
                    baseResponse.success = false;
                    baseResponse.message = string.Format(Message.ArgNull, "data");
                    return baseResponse;
                }
                if (data["gridFlag"] == null)
                {
                    baseResponse.success = false;
                    baseResponse.message = string.Format(Message.ArgNull, "gridFlag");
                    return baseResponse;
                }
                if (data["columns"] == null)
                {
                    baseResponse.success = false;
                    baseResponse.message = string.Format(Message.ArgNull, "columns");
                    return baseResponse;
                }

                string filePath = string.Empty;
                string errorMsg = string.Empty;

                // Column definitions come from the caller and decide which fields are written.
                List<ExcelColumn> columns =
                    data["columns"].ToObject<List<ExcelColumn>>();

                string query = string.Empty;
                if (data["query"] != null) query = data["query"].ToObject<string>();

                // reportName is the only extra parameter collected; when absent the dictionary
                // stays empty.
                Dictionary<string, JToken> varParam = new Dictionary<string, JToken>();

                if (data["reportName"] != null)
                {
                    varParam.Add("reportName", data["reportName"].ToObject<string>());
                }

                bool? orderFilter;
                // The order expression and its direction flag both come from the inherited
                // CreateOrderByExpression, which reads the sort information from the same body.
                Expression<Func<VipRepurchaseMarketingDTO, object>> orderExp =
                    CreateOrderByExpression(data, out orderFilter);
                // This calls the DTO filter override above directly, so date range, plan number,
                // name, operator and status all apply to the export.
                List<Expression<Func<VipRepurchaseMarketingDTO, bool>>> where =
                    CreateQueryDTOWhereExpression(data);

                 // filePath and errorMsg are filled through ref; a false result sends back
                 // errorMsg with an empty file path.
                 bool impResult = fxAS.Export(where,
                          columns, varParam, orderExp, orderFilter, ref filePath, ref errorMsg);
             
                if (impResult == false)
                {
                    baseResponse.success = false;
                    baseResponse.filePath = string.Empty;
                    baseResponse.message = errorMsg;
                    return baseResponse;
                }

                // On success only the path produced by the service is returned, not the file
                // content.
                baseResponse.filePath = filePath;

                return baseResponse;
            }
            catch (Exception ex)
            {
                baseResponse.success = false;
                baseResponse.message = ex.Message;
                return baseResponse;
            }
        }
    }
}
