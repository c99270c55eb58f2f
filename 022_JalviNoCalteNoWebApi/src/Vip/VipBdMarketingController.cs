/*
 * Web API controller for member BD marketing plans, built on the generic BaseInfoController, which
 * supplies list loading and insertion. This class adds the query filters for plan lists, plus
 * endpoints for a plan's coupon detail rows, for approving and stopping a plan, and for picking
 * coupon types. Each added endpoint takes a JObject body and checks its required keys in order. It
 * returns success false with a Message.ArgNull message for the first missing key, or with the
 * exception message if anything throws. The real work is done by the VipBdMarketingAppService
 * given to the base constructor and reached through fxAS, with the current operator, branch and
 * area values from the base class passed along.
 */
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Application.Common;
using JalviNo.CalteNo.Application.Vip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Common;
using System.Linq.Expressions;

namespace JalviNo.CalteNo.WebApi.Vip
{
    /// <summary>
    /// 会员BD营销
    /// </summary>
    public class VipBdMarketingController : BaseInfoController<VipBdMarketingDTO, VipBdMarketingDetailDTO, t_vip_bd_plan_master>
    {
        /// <summary>
        /// Typed view of the base class's _dataAS. The cast holds because the constructor passes a
        /// VipBdMarketingAppService to base, so every call through fxAS reaches that same service
        /// object.
        /// </summary>
        protected VipBdMarketingAppService fxAS
        {
            get { return (VipBdMarketingAppService)_dataAS; }
        }

        private GridCommonAppService _gridAS;
        private Domain.Admin.Implement.SysSettingService _sys;

        /// <summary>
        /// Hands a new VipBdMarketingAppService to the base controller, which stores it as _dataAS,
        /// so each controller instance gets its own service objects.
        /// </summary>
        public VipBdMarketingController()
            : base(new VipBdMarketingAppService())
        {
            _gridAS = new GridCommonAppService();
            _sys = new Domain.Admin.Implement.SysSettingService();
        }

        /// <summary>
        /// Overridden only to attach the ValueAddedActionFilter attribute; the behaviour is the
        /// base LoadData's.
        /// </summary>
        [ValueAddedActionFilter(ValueAdded = "vafunc_19")]
        public override GridResponseDTO<VipBdMarketingDTO> LoadData(JObject data)
        {
            return base.LoadData(data);
        }

        /// <summary>
        /// Builds one DTO predicate per supplied filter key. A key that is absent, or whose trimmed
        /// string is empty, adds nothing, so a null data object yields an empty list.
        /// </summary>
        protected override List<Expression<Func<VipBdMarketingDTO, bool>>> CreateQueryDTOWhereExpression(JObject data)
        {
            List<Expression<Func<VipBdMarketingDTO, bool>>> whereList = new List<Expression<Func<VipBdMarketingDTO, bool>>>();

            //表头-日期查询条件
            if (data != null && data["beginDate"] != null && data["endDate"] != null)
            {
                // Both dates must be present. The time part is dropped and the range is widened to
                // whole days: a begin on day D at 14:20 and an end on day E at 09:00 become D
                // 00:00:00 through E 23:59:59, both inclusive.
                DateTime beginDate = data["beginDate"].ToObject<DateTime>();
                // The string round trip formats and parses with the current culture's short date
                // format.
                beginDate = DateTime.Parse(beginDate.ToShortDateString() + " 00:00:00");
                DateTime endDate = data["endDate"].ToObject<DateTime>();
                endDate = DateTime.Parse(endDate.ToShortDateString() + " 23:59:59");
                whereList.Add(t => t.oper_date >= beginDate && t.oper_date <= endDate);
            }
            //表头-方案编号
            if (data != null && data["plan_no"] != null)
            {
                // Matching is by substring after trimming, so a partial number matches every plan
                // whose number contains it.
                string plan_no = data["plan_no"].ToObject<string>().Trim();
                if (!string.IsNullOrEmpty(plan_no))
                {
                    whereList.Add(t => t.plan_no.Contains(plan_no));
                }
            }
            //表头-方案名称
            if (data != null && data["plan_name"] != null)
            {
                string plan_name = data["plan_name"].ToObject<string>().Trim();
                if (!string.IsNullOrEmpty(plan_name))
                {
                    // Plan name and operator id below follow the same trimmed substring pattern as
                    // the plan number.
                    whereList.Add(t => t.plan_name.Contains(plan_name));
                }
            }
            //表头-制单人编号
            if (data != null && data["oper_id"] != null)
            {
                string oper_id = data["oper_id"].ToObject<string>().Trim();
                if (!string.IsNullOrEmpty(oper_id))
                {
                    whereList.Add(t => t.oper_id.Contains(oper_id));
                }
            }

            //表头-方案状态
            if (data != null && data["plan_status"] != null)
            {
                string plan_status = data["plan_status"].ToObject<string>().Trim();
                // Upper-casing makes the status case-insensitive. ALL adds no filter. TRUE means
                // approved and not stopped. FALSE means not approved, whatever the stop flag is.
                // STOP means stopped, whether approved or not. Any other value matches no case and
                // adds no filter.
                switch (plan_status.ToUpper())
                {
                    case ("ALL"):
                        break;
                    case ("TRUE"):
                        whereList.Add(t => t.approve_flag == "1" && t.stop_flag != "1");
                        break;
                    case ("FALSE"):
                        whereList.Add(t => t.approve_flag == "0");
                        break;
                    case ("STOP"):
                        whereList.Add(t => t.stop_flag == "1");
                        break;
                }
            }

            return whereList;
        }

        protected override List<Expression<Func<t_vip_bd_plan_master, bool>>> CreateQueryEntityWhereExpression(JObject data)
        {
            // Starts from the predicates the base class builds and appends to that list.
            List<Expression<Func<t_vip_bd_plan_master, bool>>> whereList = base.CreateQueryEntityWhereExpression(data);

            //表头-方案编号
            if (data != null && data["plan_no"] != null)
            {
                var planNo = data["plan_no"].ToObject<string>().Trim();
                if (!string.IsNullOrEmpty(planNo))
                {
                    // Unlike the DTO filter above, this is an exact plan_no match.
                    whereList.Add(t => t.plan_no == planNo);
                }
            }
            return whereList;
        }


        /// <summary>
        /// 获取优惠券指定方案的规则
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [HttpPost]
        public virtual GridResponseDTO<VipBdMarketingCertDTO> LoadCertDetail([FromBody]JObject data)
        {
            // Returns the coupon detail rows of one plan. It requires data, rows, page and
            // plan_no, checked in that order.
            GridResponseDTO<VipBdMarketingCertDTO> response = new GridResponseDTO<VipBdMarketingCertDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }
                if (data["rows"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "rows");
                    return response;
                }
                if (data["page"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "page");
                    return response;
                }

                if (data["plan_no"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "plan_no");
                    return response;
                }
                var rows = data["rows"].ToObject<int?>();
                var page = data["page"].ToObject<int?>();
                // loadAll defaults to false when the key is absent. When it is true, both paging
                // values are cleared to null, so the service receives no page or row count.
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                if (loadAll)
                {
                    rows = null;
                    page = null;
                }
                var plan_no = data["plan_no"].ToObject<string>();
                int totalRows;
                // The total comes from the service's out value, even when the returned list is
                // null or empty. Rows are appended only when the list has items.
                List<VipBdMarketingCertDTO> codeList = fxAS.LoadCodeDetail(plan_no, page, rows, out totalRows);
                response.total = totalRows;
                if (codeList != null && codeList.Any())
                {
                    response.rows.AddRange(codeList);
                }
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
        /// Overridden only to attach the ValueAddedActionFilter attribute; otherwise the base
        /// Insert runs unchanged.
        /// </summary>
        [ValueAddedActionFilter(ValueAdded = "vafunc_19")]
        public override InsertResponseDTO<VipBdMarketingDetailDTO> Insert(JObject data)
        {
            return base.Insert(data);
        }

        /// <summary>
        /// 审核券规则单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [HttpPost, ValueAddedActionFilter(ValueAdded = "vafunc_19")]
        public virtual BaseResponseDTO ApproveSheet([FromBody]JObject data)
        {
            // Approves the plan sent under the entity key. The entity is deserialized into a
            // VipBdMarketingDTO and passed to the service together with the current operator and
            // branch.
            BaseResponseDTO response = new BaseResponseDTO();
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
                var dto = data["entity"].ToObject<VipBdMarketingDTO>();

                var errorInfo = "";
                // The service reports failure by returning false and filling errorInfo, which
                // becomes the response message. On true, the response is returned exactly as
                // constructed.
                var bo = fxAS.ApproveSheet(dto, CurrentOperId, CurrentOperName, CurrentBranchNo, CurrentBranchName, out errorInfo);
                if (!bo)
                {
                    response.success = false;
                    response.message = errorInfo;
                    return response;
                }
                return response;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
                return response;
            }

        }

        [HttpPost]
        public virtual BaseResponseDTO StopSheet([FromBody]JObject data)
        {

            // Follows the same validation and error flow as ApproveSheet, but calls the service's
            // StopSheet. A stopped plan then matches the STOP status filter above and drops out of
            // TRUE.
            BaseResponseDTO response = new BaseResponseDTO();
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
                var dto = data["entity"].ToObject<VipBdMarketingDTO>();

                var errorInfo = "";
                var bo = fxAS.StopSheet(dto, CurrentOperId, CurrentOperName, CurrentBranchNo, CurrentBranchName, out errorInfo);
                if (!bo)
                {
                    response.success = false;
                    response.message = errorInfo;
                    return response;
                }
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
        /// 查询优惠券类型选择列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [HttpPost]
        public GridResponseDTO<CouponTypeDTO> QueryCouponTypes([FromBody]JObject data)
        {
            // Lists coupon types for selection. It requires data, rows and page. The search text
            // is optional and defaults to an empty string.
            GridResponseDTO<CouponTypeDTO> response = new GridResponseDTO<CouponTypeDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }
                if (data["rows"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "rows");
                    return response;
                }
                if (data["page"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "page");
                    return response;
                }
                var rows = data["rows"].ToObject<int?>();
                var page = data["page"].ToObject<int?>();
                // As in LoadCertDetail, a true loadAll nulls both paging values before the service
                // call.
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                if (loadAll)
                {
                    rows = null;
                    page = null;
                }
                string query = data["query"] == null ? "" : data["query"].ToObject<string>();
                int totalRows;
                // The current area, branch and IsAreaLogin flag are passed through to the service
                // along with the search text and paging values.
                List<CouponTypeDTO> couponTypes = fxAS.QueryCouponTypes(query, page, rows, out totalRows,
                    CurrentAreaNo, CurrentBranchNo, this.IsAreaLogin);

                // With loadAll, the total is replaced by the number of types actually returned.
                // For example, 37 returned types give a total of 37, whatever the service put in
                // totalRows.
                if (loadAll)
                {
                    totalRows = couponTypes.Count;
                }

                if (couponTypes != null && couponTypes.Count > 0)
                {
                    response.rows.AddRange(couponTypes);
                }
                // The total is set after the rows, so it reflects the loadAll adjustment above.
                response.total = totalRows;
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
}
