/*
 * Web API controller for purchase sheets whose trans_no is "YX". It sits on
 * PurchaseBusinessController and is backed by a YXAppService. It narrows the inherited sheet query
 * by order status, supplier and the JiaMeng expression, maps sort field names to order-by lambdas,
 * and adds YX-specific values to the sub-order settings object. QueryDetails pages detail rows
 * through the shared _sheetAS service, or through YXAS when a branchNo is given. QueryDetails,
 * QuerySupply and ItemConvert return missing input and caught exceptions in success and message
 * fields instead of throwing.
 */
namespace JalviNo.CalteNo.WebApi.Pur
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using JalviNo.CalteNo.Application.Adm;
    using JalviNo.CalteNo.Application.Core;
    using JalviNo.CalteNo.Application.Pur;
    using JalviNo.CalteNo.Common;
    using JalviNo.CalteNo.Domain.Core.NHibernateMapping;
    using JalviNo.CalteNo.Domain.Pur.Contract;
    using JalviNo.CalteNo.Domain.Pur.Implement;
    using JalviNo.CalteNo.Entity;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Web.Http;

    public class YXController : PurchaseBusinessController<YXMasterDTO, YXDetailDTO, YXOrderDTO, YXItemDTO, t_pm_sheet_master, t_pm_sheet_detail>
    {
        /// <summary>
        /// Settings object created in both constructors; it is only read for PurTaxInput when
        /// building the sub-order settings.
        /// </summary>
        private IYXSetting _yxSet;

        public YXController()
            : base(new YXAppService()) {
                _yxSet = new YXSetting();
        }

        public YXController(YXAppService appSrv) : base(appSrv)
        {
            _yxSet = new YXSetting();
        }

        /// <summary>
        /// Both constructors hand a YXAppService to the base, and this cast relies on BaseAS still
        /// holding that instance.
        /// </summary>
        protected YXAppService YXAS
        {
            get { return (YXAppService)BaseAS; }
        }

        protected override List<YXDetailDTO> CompleteItemsValidPriceInfo(string branchNo
            , string curOperId, string curBranchNo, Dictionary<string, object> queryParams, List<string> itemNos)
        {
            // Builds one detail row per item number carrying only item_no, in itemNos order;
            // duplicates give duplicate rows, and an empty list gives an empty result.
            List<YXDetailDTO> retDTO = new List<YXDetailDTO>();
            itemNos.ForEach(p => retDTO.Add(new YXDetailDTO { item_no = p }));
            // The same list is returned afterwards, so any price data on the rows comes from this
            // call changing the items it was given.
            YXAS.CompletePriceInfo(retDTO, branchNo, queryParams, curOperId, curBranchNo);
            return retDTO;
        }
        /// <summary>
        /// 导出明细行
        /// sheetNo:订单号
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [HttpPost]
        public override ExportResponseDTO ExportDetail([FromBody] JObject data) {
            // Defaults gridFlag to "YXGrid" only when the caller omits it, so an explicitly sent
            // grid flag reaches the base export unchanged.
            if (data["gridFlag"] == null)
            {
                data.Add("gridFlag", "YXGrid");
            }
            return base.ExportDetail(data);
        }
        /// <summary>
        /// 构造查询where lambda 表达式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected override List<Expression<Func<t_pm_sheet_master, bool>>> CreateWhereExpression(JObject data)
        {
            List<Expression<Func<t_pm_sheet_master, bool>>> retExps = base.CreateWhereExpression(data);
            // Every query from this controller is limited to YX sheets, on top of whatever the
            // base expressions filter.
            retExps.Add(e => e.trans_no == "YX");
            //审批状态过滤
            if (data["orderStatus"] != null)
            {
                // A comma list such as "1,2" splits into ["1","2"], and the filter keeps sheets
                // whose order_status equals either value.
                string orderStatus = data["orderStatus"].ToObject<string>();
                if (!string.IsNullOrEmpty(orderStatus))
                {
                    //支持多状态组合
                    var lstOS = orderStatus.Split(new char[] { ',' });
                    retExps.Add(e => lstOS.Contains(e.order_status));
                }
                else
                {
                    // A present but empty orderStatus matches no sheets, whereas an absent
                    // orderStatus key adds no status filter at all.
                    retExps.Add((e) => false);//in('')-->=false
                }
            }
            if (data["supplyNo"] != null)
            {
                var supplyNo = data["supplyNo"].ToObject<string>();
                // Unlike orderStatus, an empty supplyNo adds no filter, so all suppliers stay in
                // the result.
                if (!string.IsNullOrEmpty(supplyNo))
                {
                    retExps.Add(m => m.supcust_no == supplyNo);
                }
            }
            retExps.Add(this.JiaMengWhereExpression());
            return retExps;
        }

        /// <summary>
        /// 构造排序表达式
        /// sort为field,order为asc or desc
        /// </summary>
        /// <param name="data"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        protected override Expression<Func<YXOrderDTO, object>> CreateOrderByExpression(JObject data, out bool asc)
        {
            Expression<Func<YXOrderDTO, object>> orderBy = null;
            // A missing sort or order key becomes an empty string.
            string field = data["sort"] != null ? data["sort"].ToObject<string>() : "";//排序字段
            string order = data["order"] != null ? data["order"].ToObject<string>() : "";//排序方式asc/desc
            // Ascending only for an exact "asc". For example, "desc", "ASC" or a missing order all
            // set asc to false.
            asc = (order == "asc");
            // An empty or unrecognised field leaves orderBy null, and null is what gets returned.
            if (!string.IsNullOrEmpty(field))
            {
                switch (field)
                {
                    case "sheet_no":
                        orderBy = e => e.sheet_no;
                        break;
                    case "approved":
                        orderBy = e => new { approved = e.approved };//外键+集合排序会报错，用匿名类来套下
                        break;
                    case "branch_name":
                        orderBy = e => e.branch_name;
                        break;
                    case "sup_name":
                        orderBy = e => e.sup_name;
                        break;
                    case "oper_date":
                        // Wrapped in an anonymous type for the same reason as approved; sheet_amt
                        // below is handled the same way.
                        orderBy = e => new { oper_date = e.oper_date };
                        break;
                    case "sheet_amt":
                        orderBy = e => new { sheet_amt = e.sheet_amt };
                        break;
                }
            }
            return orderBy;
        }

        protected override void BuildSubOrderSystemSetting(JObject setting)
        {
            // Base settings are added first. JObject.Add throws on a duplicate property name, so
            // none of the keys below may already be set by the base.
            base.BuildSubOrderSystemSetting(setting);

            #region 系统响应设置

            setting.Add(new JProperty("poValidDay", this.YXAS.POValidDay));
            setting.Add(new JProperty("useMainSupply", this.YXAS.UseMainSupply));
            setting.Add(new JProperty("promptInPriceLargerCost", this.YXAS.PromptInPriceLargerCost));
            setting.Add(new JProperty("promptInPriceLargerInfoIn", this.YXAS.PromptInPriceLargerInfoIn));
            setting.Add(new JProperty("autoCalcPrice", this.YXAS.AutoCalcPrice));
            setting.Add(new JProperty("purtaxinput", _yxSet.PurTaxInput()));
            // A new audit service is created on each call; isOpenAuditGrant is looked up for the
            // "YX" sheet id.
            AuditBaseSetAppService abs = new AuditBaseSetAppService();
            setting.Add(new JProperty("isOpenAuditGrant",abs.GetAuGrantBySheetId("YX")));
            #endregion
        }

        protected override void FilterExportCols(JObject data, string sheetNo, DataTable dt)
        {
            // DataColumnCollection.Remove throws when the column is absent, hence the Contains
            // check. The column is dropped before the base filter runs, so the export never
            // contains package_ratio.
            if (dt.Columns.Contains("package_ratio"))
            {
                dt.Columns.Remove("package_ratio");
            }
            base.FilterExportCols(data, sheetNo, dt);
        }

        /// <summary>
        ///根据application/json内容获取单据明细
        /// </summary>
        /// <param name="data">
        /// {sheetNo:'...',rows:10,page:1}
        /// </param>
        /// <returns>明细行</returns>
        [HttpPost]
        public override GridResponseDTO<YXDetailDTO> QueryDetails([FromBody]JObject data)
        {
            GridResponseDTO<YXDetailDTO> retDTO = new GridResponseDTO<YXDetailDTO>();
            try
            {
                // Required keys are checked in order (data, sheetNo, rows, page), and the first
                // one missing is named in the returned message.
                if (data == null)
                {
                    retDTO.success = false;
                    retDTO.message = string.Format(Message.ArgNull, "data");
                    return retDTO;
                }
                if (data["sheetNo"] == null)
                {
                    retDTO.success = false;
                    retDTO.message = string.Format(Message.ArgNull, "sheetNo");
                    return retDTO;
                }
                if (data["rows"] == null)
                {
                    retDTO.success = false;
                    retDTO.message = string.Format(Message.ArgNull, "rows");
                    return retDTO;
                }
                if (data["page"] == null)
                {
                    retDTO.success = false;
                    retDTO.message = string.Format(Message.ArgNull, "page");
                    return retDTO;
                }
                // branchNo is optional; leaving it empty routes the query to the shared sheet
                // service instead of YXAS.
                string branchNo = string.Empty;
                if (data["branchNo"] != null)
                {
                    branchNo = data["branchNo"].ToObject<string>();
                }
                string sheetNo = data["sheetNo"].ToObject<string>();
                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                // loadAll nulls both paging values, so the service is asked for every detail row
                // of the sheet.
                if (loadAll) { rows = null; }
                if (loadAll) { page = null; }
                string sort = data["sort"] != null ? data["sort"].ToObject<string>() : null;
                string order = data["order"] != null ? data["order"].ToObject<string>() : null;
                bool asc = true;
                // Descending only when a sort field is given and order is exactly "desc";
                // otherwise ascending. A missing order here means ascending, the opposite of
                // CreateOrderByExpression.
                if (!string.IsNullOrEmpty(sort) && order == "desc")
                {
                    asc = false;
                }
                int total = 0;
                List<YXDetailDTO> details = new List<YXDetailDTO>();
                if (string.IsNullOrEmpty(branchNo))
                {
                    // Without a branch, details come from the shared sheet service, which takes no
                    // branch argument.
                    details = _sheetAS.GetDetails(sheetNo, page, rows, sort, asc, out total);
                }
                else
                {
                    details = YXAS.GetDetails(sheetNo, branchNo, page, rows, sort, asc, out total);
                }
                // With loadAll, the service's total is replaced by the number of rows actually
                // returned.
                if (loadAll) { total = details.Count; }
                if (details.Count > 0)
                {
                    retDTO.rows.AddRange(details);
                }
                retDTO.total = total;
                // The footer is built from this request's details list, so with paging (for
                // example rows 10) it covers only that page's 10 rows.
                var footerDTO = _sheetAS.GetFooterDTO(details);
                retDTO.footer.AddRange(footerDTO);

                return retDTO;
            }
            catch (Exception ex)
            {
                // Any exception is reported by message, with the rows and total added up to that
                // point left in the response.
                retDTO.success = false;
                retDTO.message = ex.Message;
                return retDTO;
            }
        }

        [HttpPost]
        public QueryOneResponseDTO<t_bd_supcust_info> QuerySupply([FromBody]JObject data)
        {
            QueryOneResponseDTO<t_bd_supcust_info> retDTO = new QueryOneResponseDTO<t_bd_supcust_info>();
            try
            {
                if (data == null)
                {
                    retDTO.success = false;
                    retDTO.message = string.Format(Message.ArgNull, "data");
                    return retDTO;
                }
                // Only the key's presence is checked; its value is passed to GetSupply as is.
                if (data["supcust_no"] == null)
                {
                    retDTO.success = false;
                    retDTO.message = string.Format(Message.ArgNull, "supcust_no");
                    return retDTO;
                }
                // A new SupplyService is created per request.
                ISupplyService ss = new SupplyService();
                string supply_code = data["supcust_no"].ToObject<string>();
                retDTO.data = ss.GetSupply(supply_code);
                return retDTO;
            }
            catch (Exception ex)
            {
                retDTO.success = false;
                retDTO.message = ex.Message;
                retDTO.data = null;
                return retDTO;
            }
        }

        [HttpPost]
        public JObject ItemConvert([FromBody]JObject data)
        {
            JObject retObj = new JObject();
            // The argument checks run outside the try; each returns a success-false object naming
            // the missing key.
            if (data == null)
            {
                retObj.Add(new JProperty("success", false));
                retObj.Add(new JProperty("message", string.Format(Message.ArgNull, "data")));
                return retObj;
            }
            if (data["itemNo"] == null)
            {
                retObj.Add(new JProperty("success", false));
                retObj.Add(new JProperty("message", string.Format(Message.ArgNull, "itemNo")));
                return retObj;
            }
            try
            {
                string itemNo = data["itemNo"].ToObject<string>();
                // On success the response carries the converted code under itemNo and success
                // true, with no message property.
                string newCode = YXAS.ItemConvert(itemNo);
                retObj.Add(new JProperty("itemNo", newCode));
                retObj.Add(new JProperty("success", true));
                return retObj;
            }
            catch (Exception ex)
            {
                // A failing conversion reports the exception message with no itemNo property.
                retObj.Add(new JProperty("success", false));
                retObj.Add(new JProperty("message", ex.Message));
                return retObj;
            }
        }
    }
}
