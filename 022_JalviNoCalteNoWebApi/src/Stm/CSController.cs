/*
 * Serves the HTTP endpoints for the comb/split sheet ("CS") screen on top of the generic sheet
 * controller, supplying the filters, sort order and client settings that the base class asks for
 * through its overrides. Each public endpoint follows the same pattern: it checks that required
 * keys exist in the posted JSON, turns the payload into arguments and a parameter dictionary,
 * calls one method on the shared CSAppService, and wraps the result in a response DTO. Every
 * endpoint catches any exception and returns it as success = false with the exception message, so
 * a bad payload comes back as an ordinary response rather than a failed HTTP call. The current
 * operator, branch and area used in the calls come from properties of the base controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Application.Stm;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Entity;


namespace JalviNo.CalteNo.WebApi.Stm
{
    /// <summary>
    /// The five type arguments tie the base controller to the CS master, detail and order DTOs and
    /// to the comb/split master and detail entity types that the where-expressions below filter.
    /// </summary>
    public class CSController:BaseSheetController<CSMasterDTO, CSDetailDTO,CSOrderDTO
        , t_im_comb_split_master, t_im_comb_split_detail>
    {
        /// <summary>
        /// The base controller is given a CSAppService instance here, which is what makes the
        /// downcast in CSAS valid.
        /// </summary>
        public CSController()
            : base(new CSAppService())
        { }

        /// <summary>
        /// Typed view of the service held by the base class; every CS-specific call in this
        /// controller goes through it.
        /// </summary>
        protected CSAppService CSAS
        {
            get
            {
                // The cast cannot fail as long as the constructor keeps passing a CSAppService to
                // the base.
                return (CSAppService)BaseAS;
            }
        }

        /// <summary>
        /// Builds one detail row per requested item number and lets the service fill in their price
        /// fields, returning the filled rows to the client.
        /// </summary>
        [HttpPost]
        public QueryListResponseDTO<CSDetailDTO> CompletePriceInfo([FromBody]JObject data)
        {
            var ret = new QueryListResponseDTO<CSDetailDTO>();
            try
            {
                // branchNo and itemNos must both be present; anything else the service needs is
                // expected to travel through the query parameter dictionary.
                if (data == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "data");
                    return ret;
                }
                if (data["branchNo"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "branchNo");
                    return ret;
                }
                if (data["itemNos"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "itemNos");
                    return ret;
                }
                var branchNo = data["branchNo"].ToObject<string>();
                // itemNos is re-parsed from its JSON text into a list of strings, so it must be a
                // JSON array; a single string or object makes deserialization throw and the catch
                // returns the error message.
                var itemNos = JsonConvert.DeserializeObject<List<string>>(data["itemNos"].ToString());
                var queryParams = CreateQueryParamDic(data);
                var detailsDTO = CompleteItemsValidPriceInfo(branchNo, CurrentOperId, CurrentBranchNo, queryParams,
                                                             itemNos);
                // With an empty itemNos array the detail list is empty, ret.data is left as
                // constructed, and success stays at its initial value.
                if (detailsDTO.Count > 0)
                {
                    ret.data = detailsDTO;
                }
                return ret;
            }
            catch (Exception ex)
            {
                ret.success = false;
                ret.message = ex.Message;
                return ret;
            }
        }

        /// <summary>
        /// Seeds the detail list with only item_no set on each entry, in the order given, then
        /// hands the whole list to the service, which completes the rows in place; the same list
        /// instance is returned, so the output order matches the input order, duplicates included.
        /// </summary>
        protected List<CSDetailDTO> CompleteItemsValidPriceInfo(string branchNo,
            string curOperId,
            string curBranchNo,
            Dictionary<string, object> queryParams,
            List<string> itemNos)
        {
            var retDTO = new List<CSDetailDTO>();
            itemNos.ForEach(p => retDTO.Add(new CSDetailDTO() {item_no = p}));
            CSAS.CompletePriceInfo(retDTO, branchNo, queryParams, curOperId, curBranchNo);
            return retDTO;
        }

       

        /// <summary>
        /// Extends the base filter list with CS-specific conditions; every expression added here is
        /// combined with the base ones, so each new condition can only narrow the result.
        /// </summary>
        protected override List<System.Linq.Expressions.Expression<Func<t_im_comb_split_master, bool>>> CreateWhereExpression(Newtonsoft.Json.Linq.JObject data)
        {
            var queryAll = base.CreateWhereExpression(data);

            // When dateField is missing it defaults to oper_date, and in that case no date
            // condition is added here; only the value "work_date" makes beginDate and endDate
            // apply to work_date.
            string dateField = data["dateField"] != null ? data["dateField"].ToObject<string>() : "oper_date";
            if (!string.IsNullOrEmpty(dateField) && dateField == "work_date")
            {
                if (data["beginDate"] != null)
                {
                    var bDate = data["beginDate"].ToObject<DateTime?>();
                    if (bDate.HasValue)
                    {
                        queryAll.Add(m => m.work_date >= bDate);
                    }
                }
                if (data["endDate"] != null)
                {
                    var eDate = data["endDate"].ToObject<DateTime?>();
                    if (eDate.HasValue)
                    {
                        // The end date is stretched to the last second of its day, so a client
                        // sending a bare day (midnight) still matches rows stamped at, say, 18:30
                        // that day: midnight plus 23h 59m 59s gives 23:59:59.
                        eDate = eDate.Value.AddHours(23).AddMinutes(59).AddSeconds(59);

                        // The lambda captures eDate after the adjustment above, so the comparison
                        // uses the end-of-day value.
                        queryAll.Add(m => m.work_date <= eDate);
                    }
                }
            }
            if (data["approved"] != null)
            {
                // The comparison is case-insensitive through ToUpper: "ALL" adds no condition,
                // "TRUE" keeps only approve_flag "1", and any other text, such as "false" or "no",
                // keeps every row whose flag is not "1", null included.
                string queryApproved = data["approved"].ToObject<string>().ToUpper();
                if (queryApproved != "ALL")
                {
                    if (queryApproved == "TRUE")
                    {
                        queryAll.Add(x => x.approve_flag == "1");
                    }
                    else
                    {
                        queryAll.Add(x => x.approve_flag != "1");
                    }
                }
            }
            // For any operator id other than "1001" the sheets are limited to branches granted to
            // the operator; operator "1001" skips this restriction.
            if (CurrentOperId != "1001")
            {
                IOperGrantService operGrantService = new OperGrantService();
                var opergrantinfo = operGrantService.GetGrantBranchForSheet1(CurrentOperId, CurrentBranchNo, CurrentBranchTradeType, IsAreaLogin, CurrentAreaNo, "0");
                List<string> grantBraList = opergrantinfo.GrantBranchNoList();//操作员授权机构集合
                // Only the first four characters of each sheet's branch_no are checked against the
                // granted list, so a granted branch "0101" lets through sheets from any branch
                // whose number starts with "0101".
                queryAll.Add(m => grantBraList.Contains(m.branch_no.Substring(0, 4)));
            }
            // The comb/split table is filtered to transaction type "CS" on every query, whatever
            // the client sends.
            queryAll.Add(m => m.trans_no == "CS");

            if (data["branchNo"] != null)
            {
                string queryBranchNo = data["branchNo"].ToObject<string>();
                if (!string.IsNullOrEmpty(queryBranchNo))
                {
                    // An exact match on branch_no; an empty or missing branchNo adds no branch
                    // condition beyond the grant filter.
                    queryAll.Add(m => m.branch_no==queryBranchNo);
                }
            }
            if (data["sheetAmt"] != null)
            {
                string queryAmt = data["sheetAmt"].ToObject<string>();
                decimal amt = 0;
                // The amount filter applies only when sheetAmt parses as a decimal greater than
                // zero, and it is strict: "100" keeps sheets above 100, while "0", "-5" or "abc"
                // add nothing.
                var isAmtOk = decimal.TryParse(queryAmt, out amt);
                if (isAmtOk && amt > 0)
                {
                    queryAll.Add(e => e.sheet_amt>amt);
                }
            }
            return queryAll;
        }

        /// <summary>
        /// Maps the client's sort field to a key selector over the order DTO; an unknown or empty
        /// field returns null, leaving the choice of order to the caller.
        /// </summary>
        protected override System.Linq.Expressions.Expression<Func<CSOrderDTO, object>> CreateOrderByExpression(Newtonsoft.Json.Linq.JObject data, out bool asc)
        {
            System.Linq.Expressions.Expression<Func<CSOrderDTO, object>> orderBy = null;

            string sortField = data["sort"] != null ? data["sort"].ToObject<string>() : "";

            string order = data["order"] != null ? data["order"].ToObject<string>() : "";

            // Ascending only when order is exactly the lowercase string "asc"; "ASC", "desc",
            // empty or missing all sort descending.
            asc = order == "asc";

            if (!string.IsNullOrEmpty(sortField))
            {
                switch (sortField)
                {
                    case "sheet_no":
                        orderBy = e => e.sheet_no;
                        break;
                    // approved, oper_date and sheet_amt are returned wrapped in a one-member
                    // anonymous object, while sheet_no and branch_name are returned as plain
                    // values.
                    case "approved":
                        orderBy = e => new
                        {
                            approved = e.approved
                        };
                        break;
                    case "branch_name":
                        orderBy = e => e.branch_name;
                        break;
                    case "oper_date":
                        orderBy = e => new
                        {
                            oper_date = e.oper_date
                        };
                        break;
                    case "sheet_amt":
                        orderBy = e => new
                        {
                            sheet_amt = e.sheet_amt
                        };
                        break;
                }
            }

            return orderBy;
        }



        /// <summary>
        /// Appends the CS service's option values to the settings object sent to the order screen
        /// after the base settings are built; JObject.Add throws when a property with the same name
        /// already exists, so none of these keys may also be added by the base.
        /// </summary>
        protected override void BuildSubOrderSystemSetting(JObject setting)
        {
            base.BuildSubOrderSystemSetting(setting);
            setting.Add(new JProperty("printAfterApprove", CSAS.PrintAfterApprove));
            setting.Add(new JProperty("promptApproveAfterSave", CSAS.PromptApproveAfterSave));
            setting.Add(new JProperty("invalidSaveWhenLargeNum", CSAS.InvalidSaveWhenLargeNum));
            setting.Add(new JProperty("printBranch", CSAS.PrintBranch));
            setting.Add(new JProperty("autoSave", CSAS.AutoSave));
            setting.Add(new JProperty("queryDayRange", CSAS.QueryDayRange));
            setting.Add(new JProperty("priceRight", Gvar.PriceRight));
            // dxFlag is sent as the string "1" or "0", not as a JSON boolean like the other flags.
            setting.Add(new JProperty("dxFlag", CSAS.DxFlag ? "1" : "0"));
        }

        /// <summary>
        /// The query screen gets only the current branch number and name plus the price-right
        /// value; the base implementation is not called here.
        /// </summary>
        protected override void BuildSubQuerySystemSetting(JObject setting)
        {
            setting.Add(new JProperty("currentBranchNo", CurrentBranchNo));
            setting.Add(new JProperty("currentBranchName", CurrentBranchName));
            setting.Add(new JProperty("priceRight", Gvar.PriceRight));
        }

        /// <summary>
        /// Returns one page of sheet numbers for a pick list, with the total row count reported by
        /// the service for paging.
        /// </summary>
        [HttpPost]
        public GridResponseDTO<object> QuerySheetNoList([FromBody]JObject data)
        {
            var ret = new GridResponseDTO<object>();
            try
            {
                if (data == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "data");
                    return ret;
                }
                if (data["rows"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "rows");
                    return ret;
                }
                if (data["page"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "page");
                    return ret;
                }
                if (data["mode"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "mode");
                    return ret;
                }
                if (data["branchNo"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "branchNo");
                    return ret;
                }
                // rows and page are read as nullable ints and passed through unchanged, so a JSON
                // null in either reaches the service as null.
                var rows = data["rows"].ToObject<int?>();
                var page = data["page"].ToObject<int?>();
                var query = data["query"] == null ? "" : data["query"].ToObject<string>();
                var mode = data["mode"] == null ? "" : data["mode"].ToObject<string>(); 
                var branchNo = data["branchNo"] == null ? "" : data["branchNo"].ToObject<string>(); 
                int total;
                // mode, the caller's branch trade type, branchNo, the free-text query and the
                // current operator all go to the service, which also sets total through the out
                // parameter.
                var detailsDTO = CSAS.QuerySheetNoList(mode,CurrentBranchTradeType,branchNo, query, CurrentOperId, page, rows, out total);
                if (detailsDTO != null && detailsDTO.Count > 0)
                {
                    ret.rows.AddRange(detailsDTO);
                }
                // total is copied even when no rows come back, so the client always sees the count
                // the service set.
                ret.total = total;
                return ret;
            }
            catch (Exception ex)
            {
                ret.success = false;
                ret.message = ex.Message;
                return ret;
            }
        }

        /// <summary>
        /// Looks up a single item for entry on the sheet; itemCount tells the client whether the
        /// lookup gave one match, none, or several.
        /// </summary>
        [HttpPost]
        public virtual GetItemsResponseDTO<CSItemDTO> GetItems([FromBody]JObject data)
        {
            if (data != null)
            {
                // Any client-supplied branchNo is replaced by the login branch before validation,
                // so the lookup always runs against the current branch.
                data["branchNo"] = CurrentBranchNo;
            }
            var ret = new GetItemsResponseDTO<CSItemDTO>();
            try
            {
                if (data == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "data");
                    return ret;
                }
                if (data["branchNo"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "branchNo");
                    return ret;
                }
                var msg = "";
                var branchNo = data["branchNo"].ToObject<string>();    
                var queryParams = CreateQueryParamDic(data);
                CSItemDTO itemData = null;
                // The service returns the number of matches and fills itemData and msg through ref
                // parameters.
                var itemCount = CSAS.GetItems(branchNo,queryParams, CurrentOperId,  CurrentBranchNo, ref itemData,ref msg);
                // The item is returned only for exactly one match and the message only for zero
                // matches; for two or more, the client gets just itemCount.
                if (itemCount == 1)
                {
                    ret.item = itemData;
                }
                if (itemCount == 0)
                {
                    ret.message = msg;
                }
                ret.itemCount = itemCount;
                return ret;
            }
            catch (Exception ex)
            {
                ret.success = false;
                ret.message = ex.Message;
                return ret;
            }
        }

        /// <summary>
        /// Pages through barcode stock rows, or returns all of them when loadAll is true.
        /// </summary>
        [HttpPost]
        public GridResponseDTO<t_im_barcode_stock> LoadBarcodeStock([FromBody]JObject data)
        {
            var ret = new GridResponseDTO<t_im_barcode_stock>();
            try
            {
                if (data == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "data");
                    return ret;
                }
                if (data["rows"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "rows");
                    return ret;
                }
                if (data["page"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "page");
                    return ret;
                }
                if (data["branchNo"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "branchNo");
                    return ret;
                }
                var rows = data["rows"].ToObject<int?>();
                var page = data["page"].ToObject<int?>();
                var loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                // With loadAll both paging values become null before the service call, so the
                // service receives no paging limits.
                rows = loadAll ? null : rows;
                page = loadAll ? null : page;
                // The value read from branchNo is what is passed as the first argument to
                // LoadBarcodeStock.
                var itemNo = data["branchNo"].ToObject<string>();
                int total = 0;

                var queryParams = CreateQueryParamDic(data);
                var query = CSAS.LoadBarcodeStock(itemNo, queryParams,page, rows, ref total);

                var detailsDTO = query.ToList();
                if (loadAll)
                {
                    // When everything is loaded, total is replaced by the number of rows actually
                    // returned, so it matches the rows in the response.
                    total = detailsDTO.Count;
                }
                // total is copied only when rows exist; an empty result leaves the response total
                // at its initial value.
                if (detailsDTO != null && detailsDTO.Count > 0)
                {
                    ret.rows.AddRange(detailsDTO);
                    ret.total = total;
                }
                return ret;
            }
            catch (Exception ex)
            {
                ret.success = false;
                ret.message = ex.Message;
                return ret;
            }
        }

        /// <summary>
        /// Looks up the barcode of an item, reporting the match count the same way GetItems does:
        /// one match fills item, zero fills message, more than one returns only the count.
        /// </summary>
        [HttpPost]
        public virtual GetItemsResponseDTO<ItemBarcodeDTO> GetBarcodes([FromBody]JObject data)
        {
            var ret = new GetItemsResponseDTO<ItemBarcodeDTO>();
            try
            {
                if (data == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "data");
                    return ret;
                }
                if (data["branchNo"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "branchNo");
                    return ret;
                }
                // itemNo and query must be present even though neither is read into a variable
                // here; the service receives the request data only through the parameter
                // dictionary.
                if (data["itemNo"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "itemNo");
                    return ret;
                }
                if (data["query"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "query");
                    return ret;
                }
                var msg = "";
                var branchNo = data["branchNo"].ToObject<string>();
                var queryParams = CreateQueryParamDic(data);
                ItemBarcodeDTO itemData = null;
                var itemCount = CSAS.GetBarcodes(branchNo, queryParams, CurrentOperId, CurrentBranchNo,ref itemData ,ref msg);
                if (itemCount == 1)
                {
                    ret.item = itemData;
                }
                if (itemCount == 0)
                {
                    ret.message = msg;
                }
                ret.itemCount = itemCount;
                return ret;
            }
            catch (Exception ex)
            {
                ret.success = false;
                ret.message = ex.Message;
                return ret;
            }
        }

        /// <summary>
        /// Loads the detail lines of a voucher order so they can be imported into the sheet.
        /// </summary>
        [HttpPost]
        public QueryListResponseDTO<CSDetailDTO> ImportVoucherOrderDetails([FromBody]JObject data)
        {
            var ret = new QueryListResponseDTO<CSDetailDTO>();
            try
            {
                if (data == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "data");
                    return ret;
                }
                if (data["itemNo"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "itemNo");
                    return ret;
                }
                var itemNo = data["itemNo"].ToObject<string>();
                // branchNo is not validated above; if it is absent, the indexer returns null,
                // ToObject throws, and the catch turns that into an error response.
                var branchNo = data["branchNo"].ToObject<string>();
                int total;
                // Both paging arguments are null, and the total from the out parameter is not used
                // in the response.
                var detailsDTO = CSAS.ImportVoucherOrderDetails(itemNo, branchNo, CurrentOperId, CurrentBranchNo, null, null, out total);
                if (detailsDTO.Count > 0)
                {
                    ret.data.AddRange(detailsDTO);
                }
                return ret;
            }
            catch (Exception ex)
            {
                ret.success = false;
                ret.message = ex.Message;
                return ret;
            }
        }

        /// <summary>
        /// Returns the reference figures shown for one item, such as stock, other stock, sale price
        /// and price.
        /// </summary>
        [HttpPost]
        public QueryOneResponseDTO<ReferenceInfoDTO> LoadReferenceInfo([FromBody]JObject data)
        {
            var ret = new QueryOneResponseDTO<ReferenceInfoDTO>();
            try
            {
                if (data == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "data");
                    return ret;
                }
                if (data["branchNo"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "branchNo");
                    return ret;
                }
                if (data["itemNo"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "itemNo");
                    return ret;
                }
                // supplyNo must be present although it is not read here; like the other keys it
                // reaches the service only through the parameter dictionary.
                if (data["supplyNo"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "supplyNo");
                    return ret;
                }
                var itemNo = data["itemNo"].ToObject<string>();
                var branchNo = data["branchNo"].ToObject<string>();
                // An empty or null item number short-circuits with an all-zero, empty-text record
                // and success true, without calling the service.
                if (string.IsNullOrEmpty(itemNo))
                {
                    ret.data = new ReferenceInfoDTO()
                                   {
                                       item_no = "",
                                       item_name = "",
                                       item_subno = "",
                                       main_supcust = "",
                                       stock_qty = 0,
                                       other_stock = 0,
                                       sale_price = 0,
                                       price = 0
                                   };
                    ret.success = true;
                    return ret;
                }
                var queryParams = CreateQueryParamDic(data);

                var res = CSAS.LoadReferenceInfo(itemNo, branchNo,CurrentStockNo, CurrentOperId,queryParams);
                // The service result passes through PriceRightsFilter before it is returned, so an
                // override can change or blank price fields based on the user's rights.
                PriceRightsFilter(res);
                ret.data = res;
                ret.success = true;
                return ret;
            }
            catch (Exception ex)
            {
                ret.success = false;
                ret.message = ex.Message;
                return ret;
            }
        }

        /// <summary>
        /// Hook applied to every non-empty reference lookup; it does nothing here, and subclasses
        /// can override it to alter the record in place.
        /// </summary>
        protected virtual void PriceRightsFilter(ReferenceInfoDTO obj)
        { }

        /// <summary>
        /// Resolves a typed branch code to a branch, reporting how many branches matched so the
        /// client can tell a unique hit from an ambiguous one.
        /// </summary>
        [HttpPost]
        public QueryOneResponseDTO<BranchDTO> QueryBranchById([FromBody]JObject data)
        {
            var ret = new QueryOneResponseDTO<BranchDTO>();
            try
            {
                if (data == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "data");
                    return ret;
                }
                if (data["id"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "id");
                    return ret;
                }
                if (data["tradeType"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "tradeType");
                    return ret;
                }
                if (data["filterTradeType"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "filterTradeType");
                    return ret;
                }
                if (data["clsNo"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "clsNo");
                    return ret;
                }
                if (data["type"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "type");
                    return ret;
                }
                var id = data["id"].ToObject<string>();
                // Whitespace-only ids are rejected with a prompt message before any query is made.
                if (string.IsNullOrEmpty(id.Trim()))
                {
                    ret.success = false;
                    ret.message = string.Format("请输入查询编码！");
                    return ret;
                }
                var queryParams = CreateQueryParamDic(data);
                // The login branch is added to the parameter dictionary after it is built, so the
                // service can see it along with the client's filters.
                queryParams.Add("loginBranchNo", CurrentBranchNo);
                var detailsDTO = CSAS.QueryBranchById(id,IsAreaLogin,CurrentAreaNo, queryParams);
                if (!IsAreaLogin)
                {
                    // Outside area login, only branches whose id starts with the current branch
                    // number are kept; for example, with current branch "01", ids "0101" and
                    // "0102" stay and "0201" is dropped.
                    detailsDTO = detailsDTO.Where(t => t.id.StartsWith(CurrentBranchNo)).ToList();
                }

                if (detailsDTO != null && detailsDTO.Count > 0)
                {
                    // More than one match returns no data but the match count, so the client can
                    // open a picker instead of choosing one itself.
                    if (detailsDTO.Count > 1)
                    {
                        ret.data = null;
                        ret.count = detailsDTO.Count;
                    }
                    else
                    {
                        ret.data = detailsDTO[0];
                        ret.count = detailsDTO.Count;
                    }
                }
                else
                {
                    // No match, including everything removed by the prefix filter, returns count 0
                    // and a message that contains the requested id.
                    ret.data = null;
                    ret.count = 0;
                    ret.message = string.Format("【{0}】不存在或没有权限！", id);
                }
                return ret;
            }
            catch (Exception ex)
            {
                ret.success = false;
                ret.message = ex.Message;
                return ret;
            }
        }

        /// <summary>
        /// Returns every branch matching the filters for a grid; paging values are passed as null,
        /// so no page is applied.
        /// </summary>
        [HttpPost]
        public GridResponseDTO<BranchDTO> QueryBranches([FromBody]JObject data)
        {
            var ret = new GridResponseDTO<BranchDTO>();
            try
            {
                if (data == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "data");
                    return ret;
                }
                if (data["rows"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "rows");
                    return ret;
                }
                if (data["page"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "page");
                    return ret;
                }
                if (data["tradeType"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "tradeType");
                    return ret;
                }
                if (data["filterTradeType"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "filterTradeType");
                    return ret;
                }
                if (data["clsNo"] == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "clsNo");
                    return ret;
                }
                int total;
                var queryParams = CreateQueryParamDic(data);
                queryParams.Add("loginBranchNo", CurrentBranchNo);
                var detailsDTO = CSAS.QueryBranches(IsAreaLogin,CurrentAreaNo,queryParams, null, null, out total);
                if (detailsDTO != null && detailsDTO.Count > 0)
                {
                    ret.rows.AddRange(detailsDTO);
                }
                // The grid total is the number of rows returned, not the service's total out
                // value.
                ret.total = ret.rows.Count;
                return ret;
            }
            catch (Exception ex)
            {
                ret.success = false;
                ret.message = ex.Message;
                return ret;
            }
        }

        /// <summary>
        /// Returns the child nodes of one branch-area tree node, echoing the requested pid back so
        /// the client can attach them under the right parent.
        /// </summary>
        [HttpPost]
        public TreeResponseDTO<BranchAreaDTO> QueryBranchAreas([FromBody]JObject data)
        {
            var ret = new TreeResponseDTO<BranchAreaDTO>();
            try
            {
                if (data == null)
                {
                    ret.success = false;
                    ret.message = string.Format(Message.ArgNull, "data");
                    return ret;
                }
                // pid is read without a presence check; if it is missing the call throws and the
                // catch returns the message.
                var pid = data["pid"].ToObject<string>();
                var queryParams = CreateQueryParamDic(data);
                int count = 0;
                ret.pid = pid;
                var detailsDTO = CSAS.QueryBranchAreas(IsAreaLogin, CurrentAreaNo, queryParams, null, null,ref count);
                if (detailsDTO != null && detailsDTO.Count > 0)
                {
                    var nodeList =
                        detailsDTO.Select(
                            a => TreeNode<BranchAreaDTO>.NewNode(a.id, a.name, "closed", a)).ToList();
                    ret.nodes.AddRange(nodeList);
                }
                return ret;
            }
            catch (Exception ex)
            {
                ret.success = false;
                ret.message = ex.Message;
                return ret;
            }
        }

        /// <summary>
        /// Returns success false with an empty message for every request; the posted data is not
        /// read.
        /// </summary>
        [HttpPost]
        public ValidateMasterResponseDTO ValidateItemNoIsOrNotFreshNo([FromBody]JObject data)
        {
            var ret = new ValidateMasterResponseDTO();
            try
            {
                var msg = "";
                ret.success = false;
                ret.message = msg;
                return ret;
            }
            catch (Exception ex)
            {
                ret.success = false;
                ret.message = ex.Message;
                return ret;
            }           
        }
    }
}
