/*
 * Provides POST lookup actions on CommonController that feed selection grids and single-item
 * lookups: branches, order statuses, suppliers, supplier-customers and check sheets. Each action
 * reads a JObject body and rejects a null body or a missing required key with Message.ArgNull
 * formatted with that key's name. It then reads optional keys with defaults and, except for the
 * order-status list, delegates to ComAS, passing the caller's branch, operator and area context
 * from the base controller and GlobalContext.Gvar. Grid actions share one paging rule: when
 * loadAll is true, page and rows go out as null and total becomes the returned row count.
 * Exceptions thrown inside each try come back in the body as success = false with the exception
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Application.Common;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Admin.Repositories;
using JalviNo.CalteNo.Domain.Core.Branches;
using JalviNo.CalteNo.Domain.Core.Branches.ValueObjects;
using JalviNo.CalteNo.Entity.Core.BaseInfo;
using JalviNo.CalteNo.Entity.Core.BasePrivilege;
using JalviNo.CalteNo.Entity.Core.EnumerateName;
using JalviNo.CalteNo.Infrastructure;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.PublicComponent;


namespace JalviNo.CalteNo.WebApi.Common
{
    public partial class CommonController : BaseController
    {
        /// <summary>
        /// 查询分店信息
        /// </summary>
        /// <param name="data">
        ///     page （页码）
        ///     loadAll （是否加载所有）
        ///     rows （一页显示的行数）
        ///     query （查询内容）
        ///     tradeType （交易类型）
        ///     filterTradeType (过滤的交易类型)
        ///     clsNo (表示当前是在哪些功能分店中查询,在level进行控制)
        ///     status （在线状态）
        /// </param>
        /// <returns></returns> 
        [HttpPost]
        public GridResponseDTO<BranchDTO> QueryBranchesStockQuery([FromBody]JObject data)
        {
            // Created before the try so that both the early validation returns and the catch block
            // fill in and return this same object.
            GridResponseDTO<BranchDTO> response = new GridResponseDTO<BranchDTO>();
            try
            {
                // Keys are checked in the order data, rows, page, tradeType, filterTradeType,
                // clsNo, and the first absent one ends the call. A key sent with a JSON null value
                // yields a Json.NET JValue rather than C# null, so it passes these checks.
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
                if (data["tradeType"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "tradeType");
                    return response;
                }
                if (data["filterTradeType"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "filterTradeType");
                    return response;
                }
                if (data["clsNo"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "clsNo");
                    return response;
                }

                // ToObject<int?> maps a JSON null to null and lets Json.NET convert a numeric
                // string such as "20". A non-numeric value throws, which ends in the catch with
                // that conversion message.
                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();
                // loadAll is optional and defaults to false. When it is true, both paging values
                // are cleared, so {rows:20, page:3, loadAll:true} reaches ComAS as page = null and
                // rows = null.
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                rows = !loadAll ? rows : null;
                page = !loadAll ? page : null;

                // Optional keys that are absent become empty strings. For the keys already
                // validated, the "" arm cannot be reached, but a JSON null value still produces a
                // C# null.
                string query = data["query"] == null ? "" : data["query"].ToObject<string>();
                string tradeType = data["tradeType"] == null ? "" : data["tradeType"].ToObject<string>();
                string filterTradeType = data["filterTradeType"] == null ? "" : data["filterTradeType"].ToObject<string>();
                string clsNo = data["clsNo"] == null ? "" : data["clsNo"].ToObject<string>();
                string status = data["status"] == null ? "" : data["status"].ToObject<string>();
                var total = 0;
                List<BranchDTO> list = new List<BranchDTO>();

                // Read from GlobalContext.Gvar on every request. isLeague feeds only the status
                // overload below, while branchHeader and tt feed only the no-status overload.
                var isLeague = GlobalContext.Gvar.IsBranchLeague;     //联销统配和配货
                var branchHeader = GlobalContext.Gvar.BranchHeader;
                var tt = GlobalContext.Gvar.TradeType;

                // The ternary above already turned an absent status into "", so this branch runs
                // whenever status is absent or empty. It uses the overload that takes the operator
                // id, the global trade type and the branch header instead of a status filter.
                if (status == null || string.IsNullOrEmpty(status))
                {
                    list = ComAS.QueryBranchesStockQuery(CurrentBranchNo, tt, branchHeader, CurrentOperId, IsAreaLogin, CurrentAreaNo, clsNo, tradeType, filterTradeType, query, page, rows, out total);
                }
                else
                {
                    // A non-empty status selects this overload, which adds the league flag and the
                    // status filter but does not receive the operator id, branch header or global
                    // trade type.
                    list = ComAS.QueryBranchesStockQuery(CurrentBranchNo, isLeague, IsAreaLogin, CurrentAreaNo, clsNo, tradeType, filterTradeType, status, query, page, rows, out total);
                }
                // In loadAll mode the total that ComAS reported through out is discarded and
                // replaced by the number of rows actually returned. The grid then sees total equal
                // to the row count.
                if (loadAll)
                {
                    total = list.Count;
                }
                // An empty result leaves response.rows as it was constructed, and total still
                // carries the service's count.
                if (list != null && list.Count > 0)
                {
                    response.rows.AddRange(list);
                }
                response.total = total;
            }
            catch (Exception ex)
            {
                // The raw exception text goes to the client. Failure is signalled through success
                // in the body, and the action still returns normally.
                response.success = false;
                response.message = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// 查询订单状态
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public GridResponseDTO<OrderStatusDTO> QueryOrderStatus([FromBody]JObject data)
        {
            // Built before the try so the catch can mark it failed and return it.
            GridResponseDTO<OrderStatusDTO> response = new GridResponseDTO<OrderStatusDTO>();
            try
            {
                // Enforces the same six required keys, in the same order, as the branch lookups
                // before any list is built.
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
                if (data["tradeType"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "tradeType");
                    return response;
                }
                if (data["filterTradeType"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "filterTradeType");
                    return response;
                }
                if (data["clsNo"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "clsNo");
                    return response;
                }

                //临时数据
                List<OrderStatusDTO> orderStatusList = new List<OrderStatusDTO>
                {
                    new OrderStatusDTO()
                    {
                        // Five fixed statuses with ids "0" to "4" are built in memory on every
                        // call. No service or database is consulted.
                        id = "0",
                        name = "待处理"
                    },
                    new OrderStatusDTO()
                    {
                        id = "1",
                        name = "全部发货"
                    },
                    new OrderStatusDTO()
                    {
                        id = "2",
                        name = "部分发货"
                    },
                    new OrderStatusDTO()
                    {
                        id = "3",
                        name = "部分收货"
                    },
                    new OrderStatusDTO()
                    {
                        id = "4",
                        name = "全部收货"
                    },
                };


                // Paging is never applied here, so the whole filtered list is returned. loadAll
                // only decides whether total is filled in.
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;

                string query = data["query"] == null ? "" : data["query"].ToObject<string>();
                var total = 0;
                List<OrderStatusDTO> list = new List<OrderStatusDTO>();
                // A missing, empty or whitespace-only query returns all five statuses.
                if (string.IsNullOrWhiteSpace(query))
                {
                    list = orderStatusList;
                }
                else
                {
                    // string.Contains is an ordinal, case-sensitive substring test on either
                    // field. For example, query "发货" keeps ids "1" and "2", and query "3" keeps
                    // only id "3".
                    list = orderStatusList.Where(u => u.id.Contains(query) || u.name.Contains(query)).ToList();
                }
                // When loadAll is false, total stays 0 even though rows are filled. A caller that
                // reads total for paging therefore sees zero.
                if (loadAll)
                {
                    total = list.Count;
                }
                // list is never null on this path, because it is either the fixed list or a ToList
                // result, so rows are added without a check.
                response.rows.AddRange(list);

                response.total = total;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }
            return response;
        }


        /// <summary>
        /// 查询分店信息
        /// </summary>
        /// <param name="data">
        ///     page （页码）
        ///     loadAll （是否加载所有）
        ///     rows （一页显示的行数）
        ///     query （查询内容）
        ///     tradeType （交易类型）
        ///     filterTradeType (过滤的交易类型)
        ///     clsNo (表示当前是在哪些功能分店中查询,在level进行控制)
        /// </param>
        /// <returns></returns> 
        [HttpPost]
        public GridResponseDTO<BranchDTO> QueryBranchesNotlimited([FromBody]JObject data)
        {
            // Same response-first pattern as the other actions, so every exit returns this object.
            GridResponseDTO<BranchDTO> response = new GridResponseDTO<BranchDTO>();
            try
            {
                // Same validation sequence as QueryBranchesStockQuery. No status key is read by
                // this action.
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
                if (data["tradeType"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "tradeType");
                    return response;
                }
                if (data["filterTradeType"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "filterTradeType");
                    return response;
                }
                if (data["clsNo"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "clsNo");
                    return response;
                }

                // Paging follows the shared rule: loadAll true sends null page and rows to the
                // service.
                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                rows = !loadAll ? rows : null;
                page = !loadAll ? page : null;

                string query = data["query"] == null ? "" : data["query"].ToObject<string>();
                string tradeType = data["tradeType"] == null ? "" : data["tradeType"].ToObject<string>();
                string filterTradeType = data["filterTradeType"] == null ? "" : data["filterTradeType"].ToObject<string>();
                string clsNo = data["clsNo"] == null ? "" : data["clsNo"].ToObject<string>();
                var total = 0;

                // One ComAS call with no league flag, global trade type, branch header or operator
                // id. Narrowing comes only from the current branch, the area-login state and area
                // number, and the request's filters.
                var list = ComAS.QueryBranchesNotlimited(CurrentBranchNo, IsAreaLogin, CurrentAreaNo, clsNo, tradeType, filterTradeType, query, page, rows, out total);
                // Same loadAll rule: the row count replaces the service's total.
                if (loadAll)
                {
                    total = list.Count;
                }
                // Rows are copied only when the list is non-empty.
                if (list != null && list.Count > 0)
                {
                    response.rows.AddRange(list);
                }
                response.total = total;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// 根据供应商编码查询供应商
        /// </summary>
        /// <param name="data">
        ///     id	（供应商编码/名称/拼音助记符）
        /// </param>
        /// <returns></returns>
        [HttpPost]
        public QueryOneResponseDTO<SupplyDTO> QuerySupplyById([FromBody]JObject data)
        {
            // Single-item response: data holds the match and count tells how many records matched.
            QueryOneResponseDTO<SupplyDTO> response = new QueryOneResponseDTO<SupplyDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }

                // Only id is required. No paging keys are read for a single lookup.
                if (data["id"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "id");
                    return response;
                }
                // Trim is used only to test for blank input. The untrimmed supplyId is what
                // reaches ComAS, so " S01 " is queried with its spaces.
                string supplyId = data["id"].ToObject<string>();
                // An id that is empty or made only of spaces fails with a fixed prompt message
                // instead of Message.ArgNull.
                if (string.IsNullOrEmpty(supplyId.Trim()))
                {
                    response.success = false;
                    response.message = string.Format("请输入供应商编码！");
                    return response;
                }

                // This instance is replaced by the out parameter of the ComAS call.
                var supplyDto = new SupplyDTO();

                string message = "";

                // Context goes to ComAS as string pairs. Booleans pass through ToString() and
                // become "True" or "False". Each key is added once, since Dictionary.Add throws on
                // a duplicate key, and the key spellings must match what the service looks up.
                var parameters = new Dictionary<string, string>();
                parameters.Add("branch_no", CurrentBranchNo);
                parameters.Add("IsBranchLeague", GlobalContext.Gvar.IsBranchLeague.ToString());
                parameters.Add("IsAreaOper", GlobalContext.Gvar.IsAreaOper.ToString());
                parameters.Add("BranchAearNo", GlobalContext.Gvar.CBranchAearNo);
                parameters.Add("BranchHeader", GlobalContext.Gvar.BranchHeader);
                parameters.Add("TradeType", CurrentBranchTradeType);
                parameters.Add("OperId", CurrentOperId);
                parameters.Add("IsSupVisible", CurrentBranchSupVisible.ToString());

                // Returns the number of suppliers matching the id, name or mnemonic, and supplies
                // the found supplier and a message through out parameters.
                int record = ComAS.QuerySupplyById(supplyId, CurrentBranchNo, out supplyDto, out message,parameters);
                // No match, or an ambiguous one such as 3 suppliers sharing a name fragment,
                // returns that count with the service message and no data. success is not set to
                // false here, so callers must look at count.
                if (record == 0 || record > 1)
                {
                    response.count = record;
                    response.message = message;
                }
                else
                {
                    // Any record value other than 0 or above 1 lands here, including a negative
                    // one, and count is forced to 1.
                    response.data = supplyDto;
                    response.count = 1;
                }
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// 根据供应商编码查询供应商
        /// </summary>
        /// <param name="data">
        ///     id（供应商编码/名称/拼音助记符）
        ///     balanceFlag(结算类型)
        ///     saleWay(销售方式)
        /// </param>
        /// <returns></returns>
        [HttpPost]
        public QueryOneResponseDTO<SupplyDTO> QueryBalanceSupplyById([FromBody]JObject data)
        {
            // Same single-item response shape as QuerySupplyById.
            QueryOneResponseDTO<SupplyDTO> response = new QueryOneResponseDTO<SupplyDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }

                if (data["id"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "id");
                    return response;
                }
                // As in QuerySupplyById, trimming only guards the blank check, and the raw id is
                // what gets sent.
                string supplyId = data["id"].ToObject<string>();
                if (string.IsNullOrEmpty(supplyId.Trim()))
                {
                    response.success = false;
                    response.message = string.Format("请输入供应商编码！");
                    return response;
                }

                // balanceFlag and saleWay are optional filters that default to empty strings when
                // absent.
                var balanceFlag = data["balanceFlag"] == null ? "" : data["balanceFlag"].ToObject<string>();

                var saleWay = data["saleWay"] == null ? "" : data["saleWay"].ToObject<string>();

                var supplyDto = new SupplyDTO();

                string message = "";

                // Argument order is id, saleWay, balanceFlag, branch. No context dictionary is
                // passed, so only CurrentBranchNo supplies caller context.
                int record = ComAS.QueryBalanceSupplyById(supplyId, saleWay, balanceFlag, CurrentBranchNo, out supplyDto, out message);
                // Same count rule: 0 or more than 1 returns the count and message, otherwise the
                // single supplier is returned with count 1.
                if (record == 0 || record > 1)
                {
                    response.count = record;
                    response.message = message;
                }
                else
                {
                    response.data = supplyDto;
                    response.count = 1;
                }
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// 联销去配供编码查询供应商信息
        /// </summary>
        /// <param name="data">
        ///     id	（供应商编码）
        /// </param>
        /// <returns></returns>
        [HttpPost]
        public QueryOneResponseDTO<SupplyCustomerDTO> QuerySupplyCustomerById([FromBody]JObject data)
        {
            // Single-item response carrying a SupplyCustomerDTO.
            QueryOneResponseDTO<SupplyCustomerDTO> response = new QueryOneResponseDTO<SupplyCustomerDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }

                if (data["id"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "id");
                    return response;
                }
                // The id is validated the same way as the supplier lookups, including the same
                // blank-id prompt.
                string gsupplyCustomerId = data["id"].ToObject<string>();
                if (string.IsNullOrEmpty(gsupplyCustomerId.Trim()))
                {
                    response.success = false;
                    response.message = string.Format("请输入供应商编码！");
                    return response;
                }

                var supplyCustomerDto = new SupplyCustomerDTO();

                string message = "";

                // Only the id is sent. No branch, area or operator context takes part in this
                // lookup.
                int record = ComAS.QuerySupplyCustomerById(gsupplyCustomerId, out supplyCustomerDto, out message);
                // Same count rule as the other single lookups: data is filled only when exactly
                // one record, or a negative count, comes back.
                if (record == 0 || record > 1)
                {
                    response.count = record;
                    response.message = message;
                }
                else
                {
                    response.data = supplyCustomerDto;
                    response.count = 1;
                }
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// 查询供应商信息
        /// </summary>
        /// <param name="data">
        ///     page（页码）
        ///     loadAll (如果loadAll 指定为true，则忽略page/rows查询所有的记录返回前台）
        ///     rows（一页显示的行数）
        ///     query（供应商编码/名称）
        ///     clsNo (供应商分类编码)
        ///     status (供应商状态默认查在线、在营)
        /// </param>
        /// <returns></returns>
        [HttpPost]
        public GridResponseDTO<SupplyDTO> QuerySupplies([FromBody]JObject data)
        {
            // Grid response for supplier selection.
            GridResponseDTO<SupplyDTO> response = new GridResponseDTO<SupplyDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }

                // Only rows and page are required here. The filters are all optional.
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

                // Shared paging rule: loadAll true clears page and rows before the service call.
                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                rows = !loadAll ? rows : null;
                page = !loadAll ? page : null;

                string query = data["query"] == null ? "" : data["query"].ToObject<string>();
                // clsNo and status default to empty strings when absent.
                string clsNo = data["clsNo"] == null ? "" : data["clsNo"].ToObject<string>();
                string status = data["status"] == null ? "" : data["status"].ToObject<string>();
                // Builds the same eight context keys as QuerySupplyById, so the grid and the
                // single lookup receive the same branch, league, area, header, trade-type,
                // operator and visibility inputs.
                var parameters = new Dictionary<string, string>();
                parameters.Add("branch_no", CurrentBranchNo);
                parameters.Add("IsBranchLeague", GlobalContext.Gvar.IsBranchLeague.ToString());
                parameters.Add("IsAreaOper", GlobalContext.Gvar.IsAreaOper.ToString());
                parameters.Add("BranchAearNo", GlobalContext.Gvar.CBranchAearNo);
                parameters.Add("BranchHeader", GlobalContext.Gvar.BranchHeader);
                parameters.Add("TradeType", CurrentBranchTradeType);
                parameters.Add("OperId", CurrentOperId);
                parameters.Add("IsSupVisible", CurrentBranchSupVisible.ToString());
                int total = 0;
                // Argument order is clsNo, query, page, rows, status, branch, then out total, then
                // the context dictionary.
                var list = ComAS.QuerySupplies(clsNo, query, page, rows, status, CurrentBranchNo, out total, parameters);
                // In loadAll mode the total equals the returned row count.
                if (loadAll)
                {
                    total = list.Count;
                }
                if (list != null && list.Count > 0)
                {
                    response.rows.AddRange(list);
                }
                response.total = total;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// 查询供应商信息
        /// </summary>
        /// <param name="data">
        ///     page（页码）
        ///     loadAll (如果loadAll 指定为true，则忽略page/rows查询所有的记录返回前台）
        ///     rows（一页显示的行数）
        ///     query（供应商编码/名称）
        ///     clsNo (供应商分类编码)
        ///     balanceFlag (结算类型)
        ///     saleWay (销售类型)
        /// </param>
        /// <returns></returns>
        [HttpPost]
        public GridResponseDTO<SupplyDTO> QueryBalanceSupplies([FromBody]JObject data)
        {
            // Grid response for supplier selection filtered by balance type and sale way.
            GridResponseDTO<SupplyDTO> response = new GridResponseDTO<SupplyDTO>();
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

                // Shared paging rule: loadAll true sends null page and rows.
                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                rows = !loadAll ? rows : null;
                page = !loadAll ? page : null;

                string query = data["query"] == null ? "" : data["query"].ToObject<string>();
                string clsNo = data["clsNo"] == null ? "" : data["clsNo"].ToObject<string>();
                // balanceFlag and saleWay default to empty strings, like the other optional
                // filters.
                string balanceFlag = data["balanceFlag"] == null ? "" : data["balanceFlag"].ToObject<string>();
                string saleWay = data["saleWay"] == null ? "" : data["saleWay"].ToObject<string>();
                int total = 0;
                // Here query sits between saleWay and balanceFlag, unlike the single-item call,
                // where saleWay is followed directly by balanceFlag. No context dictionary is
                // passed, only the current branch.
                var list = ComAS.QueryBalanceSupplies(clsNo, saleWay, query, balanceFlag, CurrentBranchNo, page, rows, out total);
                // In loadAll mode the service total is replaced by the row count.
                if (loadAll)
                {
                    total = list.Count;
                }
                if (list != null && list.Count > 0)
                {
                    response.rows.AddRange(list);
                }
                response.total = total;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// 查询供应商信息供应商去配送往为null时
        /// </summary>
        /// <param name="data">
        ///     page（页码）
        ///     loadAll (如果loadAll 指定为true，则忽略page/rows查询所有的记录返回前台）
        ///     rows（一页显示的行数）
        ///     query（供应商编码/名称）
        /// </param>
        /// <returns></returns>
        public GridResponseDTO<SupplyCustomerDTO> QuerySuppliesCustomers([FromBody]JObject data)
        {
            // Unlike its neighbours, this action carries no [HttpPost] attribute, so the verbs it
            // answers to come from Web API's naming conventions.
            GridResponseDTO<SupplyCustomerDTO> response = new GridResponseDTO<SupplyCustomerDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }

                // Requires rows and page like the other grids.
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

                // Shared paging rule: loadAll true clears paging.
                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                rows = !loadAll ? rows : null;
                page = !loadAll ? page : null;

                string query = data["query"] == null ? "" : data["query"].ToObject<string>();
                // clsNo is read and forwarded as an optional class filter, defaulting to empty.
                string clsNo = data["clsNo"] == null ? "" : data["clsNo"].ToObject<string>();
                int total = 0;
                // Only the class, query and paging are sent. No branch or operator context takes
                // part.
                var list = ComAS.QuerySuppliesCustomers(clsNo, query, page, rows, out total);
                // In loadAll mode total becomes the returned row count.
                if (loadAll)
                {
                    total = list.Count;
                }
                if (list != null && list.Count > 0)
                {
                    response.rows.AddRange(list);
                }
                response.total = total;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// 查询盘点单
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public GridResponseDTO<CheckNoDTO> QueryCheckNos([FromBody]JObject data)
        {
            // Grid response for check-sheet selection.
            GridResponseDTO<CheckNoDTO> response = new GridResponseDTO<CheckNoDTO>();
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

                // Shared paging rule: loadAll true sends null page and rows.
                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                rows = !loadAll ? rows : null;
                page = !loadAll ? page : null;

                string query = data["query"] == null ? "" : data["query"].ToObject<string>();
                // chainStoreType defaults to "-1" rather than an empty string and is used only as
                // an input to GrantBranches.
                string chainStoreType = data["chainStoreType"] == null ? "-1" : data["chainStoreType"].ToObject<string>();

                var total = 0;
                // GrantBranches, given the operator, current branch, area-login state, area number
                // and chain-store type, yields the list of branch numbers that the check-sheet
                // search is limited to.
                List<string> branch_nos = GrantBranches(CurrentOperId, CurrentBranchNo, IsAreaLogin, CurrentAreaNo, chainStoreType);
                List<CheckNoDTO> list = null;

                // Reads the isPDorZCbyHead system value through the controller's _sysSetting, with
                // "0" as the default. Only the exact string "1" turns it on.
                var isPDorZCbyHead = _sysSetting.GetSystemValByVarId("isPDorZCbyHead", "0", true) == "1";
                // Both conditions must hold. For example, setting "1" at branch "0000" uses
                // QueryCheckNosNew, while setting "1" at branch "0001", or setting "0" at "0000",
                // uses QueryCheckNos.
                if (isPDorZCbyHead && CurrentBranchNo == "0000")
                {
                    list = ComAS.QueryCheckNosNew(branch_nos, query, page, rows, out total);
                }
                else
                {
                    list = ComAS.QueryCheckNos(branch_nos, query, page, rows, out total);
                }

                // In loadAll mode the returned row count replaces the service total.
                if (loadAll)
                {
                    total = list.Count;
                }

                // Rows are copied only when a non-empty list came back.
                if (list != null && list.Count > 0)
                {
                    response.rows.AddRange(list);
                }
                response.total = total;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// 查询盘点单
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public QueryListResponseDTO<CheckNoDTO> MQueryCheckNos([FromBody]JObject data)
        {
            // A list response with no total field: the out total from the services is computed but
            // never returned to the client.
            var response = new QueryListResponseDTO<CheckNoDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }
                // rows and page are required even though the response carries no total.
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

                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();
                // loadAll only decides whether page and rows are nulled before the queries run.
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                rows = !loadAll ? rows : null;
                page = !loadAll ? page : null;

                string query = data["query"] == null ? "" : data["query"].ToObject<string>();
                string chainStoreType = data["chainStoreType"] == null ? "-1" : data["chainStoreType"].ToObject<string>();
                var total = 0;
                // Branch scope comes from GrantBranches exactly as in QueryCheckNos, with
                // chainStoreType defaulting to "-1".
                List<string> branch_nos = GrantBranches(CurrentOperId, CurrentBranchNo, IsAreaLogin, CurrentAreaNo, chainStoreType);

                // MQueryCheckNos runs first on every call, before the head-office setting is
                // checked.
                var list = ComAS.MQueryCheckNos(branch_nos, query, page, rows, out total);
                // A new SysSettingService local shadows the _sysSetting that QueryCheckNos uses.
                var _sysSetting = new SysSettingService();
                // With the setting at "1" and the current branch "0000", the MQueryCheckNos result
                // is replaced by QueryCheckNosNew. In that case both queries run, and only the
                // second one's rows are returned.
                if (_sysSetting.GetSystemValByVarId("isPDorZCbyHead", "0", true) == "1" && CurrentBranchNo == "0000")
                {
                    list = ComAS.QueryCheckNosNew(branch_nos, query, page, rows, out total);
                };
                // data is filled only when the final list is non-empty.
                if (list != null && list.Count > 0)
                {
                    response.data.AddRange(list);
                }
            }
            catch (Exception ex)
            {
                // Failures are reported in the body with the exception text, as in the other
                // actions.
                response.success = false;
                response.message = ex.Message;
            }
            return response;
        }
    }
}
