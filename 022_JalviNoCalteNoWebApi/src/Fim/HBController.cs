/*
 * Builds the query filters, sort order and client options for a sheet workflow over
 * t_fm_charge_master and t_fm_charge_detail records, and serves four branch lookup endpoints. The
 * base sheet controller calls the overrides: CreateWhereExpression turns the client's JSON filter
 * into a list of lambda conditions, CreateOrderByExpression maps a sort key to an ordering lambda,
 * and BuildSubOrderSystemSetting adds service flags to the settings sent to the client. The branch
 * endpoints follow one path. Each one checks the required keys, reads paging and filter values
 * from the JSON, calls the HBAppService held by the base as BaseAS, and wraps the result in a
 * response DTO. Errors are reported through success and message, not as HTTP failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Newtonsoft.Json.Linq;

using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Application.Fim;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.PublicComponent;
using JalviNo.CalteNo.Entity;
using System.Linq.Expressions;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.WebApi.Fim
{
    /// <summary>
    /// The generic arguments bind the base controller to the master, detail and order DTOs and to
    /// the two charge entities. The overrides below plug into that base.
    /// </summary>
    public class HBController : BaseSheetController<HBMasterDTO, HBDetailDTO, HBOrderDTO, t_fm_charge_master, t_fm_charge_detail>
    {
        /// <summary>
        /// The cast holds because the class's only constructor passes an HBAppService to the base.
        /// </summary>
        protected HBAppService HBAS
        {
            get { return (HBAppService)BaseAS; }
        }

        /// <summary>
        /// Each controller instance creates its own HBAppService and hands it to the base, which
        /// exposes it as BaseAS and _sheetAS.
        /// </summary>
        public HBController() : base(new HBAppService())
        {

        }

        /// <summary>
        /// Same cast as HBAS. The branch endpoints call through HBSRV, while CreateWhereExpression
        /// reads HBAS.
        /// </summary>
        protected HBAppService HBSRV
        {
            get { return (HBAppService)BaseAS; }
        }
        /// <summary>
        /// 创建单头单据的单头查询的筛选条件
        /// </summary>
        /// <param name="data">筛选条件</param>
        /// <returns>单头的数据实体的lambda表达式列表</returns>
        protected override List<Expression<Func<t_fm_charge_master, bool>>> CreateWhereExpression(JObject data)
        {
            // Starts from the base class's conditions, and every condition below is appended to
            // that same list.
            List<Expression<Func<t_fm_charge_master, bool>>> wheres = base.CreateWhereExpression(data);

            // An absent dateField defaults to oper_date. The work_date range below is added only
            // when the client names work_date; for any other value this method adds no date
            // condition.
            string dateField = data["dateField"] != null ? data["dateField"].ToObject<string>() : "oper_date";
            if (!string.IsNullOrEmpty(dateField) && dateField == "work_date")
            {
                if (data["beginDate"] != null)
                {
                    // ToObject<DateTime?> gives null for a JSON null, so an explicit null
                    // beginDate adds no lower bound.
                    var bDate = data["beginDate"].ToObject<DateTime?>();
                    if (bDate.HasValue)
                    {
                        wheres.Add(t => t.work_date >= bDate);
                    }
                }
                if (data["endDate"] != null)
                {
                    var eDate = data["endDate"].ToObject<DateTime?>();
                    if (eDate.HasValue)
                    {
                        //时间格式的日期转换
                        eDate = eDate.Value.AddHours(23).AddMinutes(59).AddSeconds(59);
                        wheres.Add(t => t.work_date <= eDate);
                    }
                }
            }
            bool approved;
            // The token's text goes through bool.TryParse, which ignores letter case. "true" and
            // "False" both work, but a value such as "1" fails to parse and adds no approval
            // filter.
            if (data["approved"] != null && bool.TryParse(data["approved"].ToString(), out approved))
            {
                if (approved)
                {
                    wheres.Add(x => x.approve_flag == "1");
                }
                else
                {
                    // Unapproved means any approve_flag other than "1".
                    wheres.Add(x => x.approve_flag != "1");
                }
            }
            //门店单据权限控制
            if (CurrentOperId != "1001")
            {
                EvmetorRepository ssQuery = new EvmetorRepository();
                // A self-join pairs each branch a with every branch b whose first four characters
                // equal a's branch_no. It keeps the pairs where a has trade_type "1" and yields
                // b's numbers. For example, if branch 0001 has trade_type "1", the result includes
                // 0001, 000101 and 000102.
                var query = ssQuery.t_bd_branch_info.Join(ssQuery.t_bd_branch_info, a => a.branch_no, b => b.branch_no.Substring(0, 4), (a, b) => new { a, b }).Where(a => a.a.trade_type == "1").Select(a => a.b.branch_no);
                if (CurrentBranchTradeType == "1")
                {
                    // The query is still deferred here. When the logged-in branch has trade_type
                    // "1", it is narrowed to numbers that start with the current branch number.
                    query = query.Where(a => a.StartsWith(this.CurrentBranchNo));
                }

                List<string> lstParent = new List<string>();
                // Any() and ToList() each run the query. When nothing matches, lstParent stays an
                // empty list rather than null, so the Contains calls below still work.
                if (query.Any())
                {
                    lstParent = query.ToList();
                }


                List<string> lstChild = new List<string>();
                // Child branches are those whose branch_header is in lstParent, excluding
                // trade_type "5". Because lstParent is already in memory, Contains is sent to the
                // query as a list of values.
                var que = ssQuery.t_bd_branch_info.Where(a => a.trade_type != "5" && lstParent.Contains(a.branch_header));
                var childBranchNos = que.Select(a => a.branch_no);
                // Each child number is expanded the same way as the parents: every branch whose
                // first four characters equal a child number is returned. lstChild therefore holds
                // the children together with the branches grouped under them.
                childBranchNos = childBranchNos.Join(ssQuery.t_bd_branch_info, a => a, b => b.branch_no.Substring(0, 4), (a, b) => b.branch_no);
                if (childBranchNos.Any())
                {
                    lstChild = childBranchNos.ToList();
                }

                // The global league flag decides how lstChild is used. When the flag is set,
                // sheets whose customer is in lstChild are admitted. When it is not set, those
                // sheets are excluded.
                bool IsBranchLeague = GlobalContext.Gvar.IsBranchLeague;
                if (IsBranchLeague)
                {
                    // With JoinHeadAllocation on, a sheet also passes if its customer is a parent
                    // branch or if it was issued by a parent branch.
                    if (HBAS.JoinHeadAllocation)
                    {
                        wheres.Add(e => lstChild.Contains(e.supcust_no) || lstParent.Contains(e.supcust_no) || lstParent.Contains(e.branch_no));
                    }
                    else
                    {
                        // When the flag is set and lstChild is empty, this condition matches no
                        // sheet.
                        wheres.Add(e => lstChild.Contains(e.supcust_no));
                    }

                }
                else
                {
                    // Here lstChild works as an exclusion, so an empty lstChild removes nothing.
                    wheres.Add(e => !lstChild.Contains(e.supcust_no));
                }

            }
            // An exact match on supcust_no. A missing, null or empty customerNo adds no condition.
            if (data["customerNo"] != null)
            {
                var customerNo = data["customerNo"].ToObject<string>();
                if (!string.IsNullOrEmpty(customerNo))
                {
                    wheres.Add(m => m.supcust_no == customerNo);
                }
            }
            #region ++增加单据金额查询条件+++
            if (data["sheetAmt"] != null)
            {
                var sheetAmt = data["sheetAmt"].ToObject<string>();
                decimal sheetAmtm = 0;
                // Only a positive amount filters. Zero, negative and non-numeric text are ignored.
                // The comparison is strict, so sheetAmt 100 keeps a sheet of 100.01 and drops one
                // of exactly 100.
                if (decimal.TryParse(sheetAmt, out sheetAmtm) && sheetAmtm > 0)
                {
                    // sheet_amt can be null, and null amounts are left out explicitly.
                    wheres.Add(e => e.sheet_amt != null && e.sheet_amt > sheetAmtm);
                }
            }
            #endregion
            // The list goes back to the base with every condition appended, none combined here.
            return wheres;
        }

        /// <summary>
        /// 创建单头查询的排序规则
        /// </summary>
        /// <param name="data">查询的条件</param>
        /// <param name="asc">是否升序排序</param>
        /// <returns>排序规则</returns>
        protected override Expression<Func<HBOrderDTO, object>> CreateOrderByExpression(JObject data, out bool asc)
        {
            // Stays null when sort is empty or not one of the five keys below. The caller then
            // gets no ordering expression, while asc is still set.
            Expression<Func<HBOrderDTO, object>> orderExpression = null;

            string sort = data["sort"] != null ? data["sort"].ToObject<string>() : "";
            string order = data["order"] != null ? data["order"].ToObject<string>() : "";

            // Anything other than exactly "asc" means descending, including "ASC", "desc" or a
            // missing order.
            asc = order == "asc";

            if (!string.IsNullOrEmpty(sort))
            {
                switch (sort)
                {
                    case "sheet_no":
                        orderExpression = e => e.sheet_no;
                        break;
                    case "approved":
                        // Value-type members are wrapped in an anonymous type rather than boxed to
                        // object inside the expression tree. String members such as sheet_no and
                        // branch_name are returned directly.
                        orderExpression = e => new { approved = e.approved };
                        break;
                    case "branch_name":
                        orderExpression = e => e.branch_name;
                        break;
                    case "oper_date":
                        orderExpression = e => new { oper_date = e.oper_date };
                        break;
                    case "sheet_amt":
                        orderExpression = e => new { sheet_amt = e.sheet_amt };
                        break;
                }
            }

            return orderExpression;
        }

        /// <summary>
        /// 创建子表的选项
        /// </summary>
        /// <param name="setting">选项</param>
        protected override void BuildSubOrderSystemSetting(JObject setting)
        {
            // The base settings go in first. JObject.Add throws if a property name already exists,
            // so none of the five keys below may also be added by the base.
            base.BuildSubOrderSystemSetting(setting);

            // These flags come from the sheet service and reach the client alongside the base
            // options.
            setting.Add(new JProperty("printAfterApprove", _sheetAS.PrintAfterApprove));
            setting.Add(new JProperty("promptApproveAfterSave", _sheetAS.PromptApproveAfterSave));
            setting.Add(new JProperty("invalidSaveWhenLargeNum", _sheetAS.InvalidSaveWhenLargeNum));
            setting.Add(new JProperty("printBranch", _sheetAS.PrintBranch));
            setting.Add(new JProperty("autoSave", _sheetAS.AutoSave));
        }

        /// <summary>
        /// 查询分店的列表，分页处理
        /// </summary>
        /// <param name="data">查询的查数，rows：每页显示的行数，page：当前页，query:查询条件,tradeType:业务类型，status:状态</param>
        /// <returns>分店列表，符合条件查询员的记录行</returns>
        [HttpPost]
        public GridResponseDTO<BranchDTO> QueryBranches([FromBody] JObject data)
        {
            // Problems are returned inside the response. A missing key gives success=false with
            // the Message.ArgNull text naming that key, and any exception is caught and its
            // message copied into message.
            GridResponseDTO<BranchDTO> response = new GridResponseDTO<BranchDTO>();

            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }

                // rows and page must be present as keys even when loadAll will discard them. A key
                // present with a JSON null value passes these checks.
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

                // ToObject<int?> turns a JSON null into null. A non-numeric value throws and ends
                // in the catch block.
                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();
                //加载所有数据
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                // loadAll clears both paging values, so the service is asked for every row.
                if (loadAll)
                {
                    rows = null;
                    page = null;
                }

                // Keys already checked above are read again behind a null guard, which here always
                // takes the ToObject branch. query defaults to empty text and chainStoreType to
                // "0".
                string query = data["query"] == null ? "" : data["query"].ToObject<string>();
                string tradeType = data["tradeType"] == null ? "" : data["tradeType"].ToObject<string>();
                string filterTradeType = data["filterTradeType"] == null ? "" : data["filterTradeType"].ToObject<string>();
                string clsNo = data["clsNo"] == null ? "" : data["clsNo"].ToObject<string>();
                string status = data["status"] == null ? null : data["status"].ToObject<string>();
                string chainStoreType = data["chainStoreType"] == null ? "0" : data["chainStoreType"].ToObject<string>();
                string curBraTradeType = CurrentBranchTradeType;

                int totalRow = 0;

                List<BranchDTO> branchInfos = new List<BranchDTO>();

                //调用查询的服务
                branchInfos = HBSRV.QueryBranches(CurrentBranchNo, curBraTradeType, IsAreaLogin, CurrentAreaNo, clsNo, tradeType, filterTradeType, query, page, rows, out totalRow, this.CurrentOperId, chainStoreType);

                // The sort by id happens in memory after the service returns, so it orders only
                // the rows already fetched, for example the current page.
                branchInfos = branchInfos.OrderBy(t => t.id).ToList();

                // With loadAll, the number of returned rows replaces the totalRow from the
                // service.
                if (loadAll)
                {
                    totalRow = branchInfos.Count;
                }
                if (branchInfos != null && branchInfos.Count > 0)
                {
                    response.rows.AddRange(branchInfos);
                }

                // total is set even when no rows came back, so the client can tell an empty page
                // from a failed call by success.
                response.total = totalRow;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }

            return response;
        }
        /// <summary>
        /// 加盟总部查询分店的列表，分页处理
        /// </summary>
        /// <param name="data">查询的查数，rows：每页显示的行数，page：当前页，query:查询条件,tradeType:业务类型，status:状态</param>
        /// <returns>分店列表，符合条件查询员的记录行</returns>
        [HttpPost]
        public GridResponseDTO<BranchDTO> QueryBranchesJMZB([FromBody] JObject data)
        {
            // Same validation, defaults and response handling as QueryBranches. Only the service
            // method called differs.
            GridResponseDTO<BranchDTO> response = new GridResponseDTO<BranchDTO>();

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

                int? rows = data["rows"].ToObject<int?>();
                int? page = data["page"].ToObject<int?>();
                //加载所有数据
                bool loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                if (loadAll)
                {
                    rows = null;
                    page = null;
                }

                string query = data["query"] == null ? "" : data["query"].ToObject<string>();
                string tradeType = data["tradeType"] == null ? "" : data["tradeType"].ToObject<string>();
                string filterTradeType = data["filterTradeType"] == null ? "" : data["filterTradeType"].ToObject<string>();
                string clsNo = data["clsNo"] == null ? "" : data["clsNo"].ToObject<string>();
                string status = data["status"] == null ? null : data["status"].ToObject<string>();
                string chainStoreType = data["chainStoreType"] == null ? "0" : data["chainStoreType"].ToObject<string>();
                string curBraTradeType = CurrentBranchTradeType;

                int totalRow = 0;

                List<BranchDTO> branchInfos = new List<BranchDTO>();

                //调用查询的服务
                branchInfos = HBSRV.QueryBranchesJMZB(CurrentBranchNo, curBraTradeType, IsAreaLogin, CurrentAreaNo, clsNo, tradeType, filterTradeType, query, page, rows, out totalRow, this.CurrentOperId, chainStoreType);

                // As in QueryBranches, this in-memory sort by id only reorders the returned rows.
                branchInfos = branchInfos.OrderBy(t => t.id).ToList();

                if (loadAll)
                {
                    totalRow = branchInfos.Count;
                }
                if (branchInfos != null && branchInfos.Count > 0)
                {
                    response.rows.AddRange(branchInfos);
                }

                response.total = totalRow;
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }

            return response;
        }
        /// <summary>
        /// 根据仓库编码查询仓库的信息
        /// </summary>
        /// <param name="data">查询的条件，id:分店编码，,tradeType:业务类型，status:状态</param>
        /// <returns>分店的数据</returns>
        [HttpPost]
        public QueryOneResponseDTO<BranchDTO> QueryBranchById([FromBody] JObject data)
        {
            // Reduces the service result to a single record. One match fills data. Several matches
            // leave data null and set count to the number found. No match sets count to 0 with a
            // not-found message.
            QueryOneResponseDTO<BranchDTO> response = new QueryOneResponseDTO<BranchDTO>();

            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }

                // Paging keys are not required here, but tradeType, filterTradeType and clsNo are,
                // the same as for the list endpoints.
                if (data["id"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "id");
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

                string id = data["id"].ToObject<string>();

                // A blank or whitespace-only id is rejected after trimming, before any service
                // call.
                if (string.IsNullOrEmpty(id.Trim()))
                {
                    response.success = false;
                    response.message = string.Format("请输入仓库编码！", id);
                    return response;
                }

                string tradeType = data["tradeType"] == null ? "" : data["tradeType"].ToObject<string>();
                string filterTradeType = data["filterTradeType"] == null ? "" : data["filterTradeType"].ToObject<string>();
                string clsNo = data["clsNo"] == null ? "" : data["clsNo"].ToObject<string>();
                string chainStoreType = data["chainStoreType"] == null ? "0" : data["chainStoreType"].ToObject<string>();
                var curBraTradeType = CurrentBranchTradeType;
                string status = data["status"] == null ? null : data["status"].ToObject<string>();

                List<BranchDTO> branchInfos = new List<BranchDTO>();

                // The argument order differs from QueryBranches: id comes first, and the current
                // branch number follows clsNo.
                branchInfos = HBSRV.QueryBranchById(id, curBraTradeType, tradeType, filterTradeType, clsNo, CurrentBranchNo, IsAreaLogin, CurrentAreaNo, this.CurrentOperId, chainStoreType);

                if (branchInfos != null && branchInfos.Count > 0)
                {
                    // With more than one match, no record is returned, only the count.
                    if (branchInfos.Count > 1)
                    {
                        response.data = null;
                        response.count = branchInfos.Count;
                    }
                    else
                    {
                        response.data = branchInfos[0];
                        response.count = branchInfos.Count;
                    }
                }
                else
                {
                    response.data = null;
                    response.count = 0;
                    // Not found is reported through the message and count 0, and success is not
                    // changed here.
                    response.message = string.Format("分店【{0}】不存在！", id);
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
        /// 加盟总部根据仓库编码查询仓库的信息
        /// </summary>
        /// <param name="data">查询的条件，id:分店编码，,tradeType:业务类型，status:状态</param>
        /// <returns>分店的数据</returns>
        [HttpPost]
        public QueryOneResponseDTO<BranchDTO> QueryBranchByIdJMZB([FromBody] JObject data)
        {
            // Same checks and result mapping as QueryBranchById. Only the call to
            // QueryBranchByIdJMZB differs.
            QueryOneResponseDTO<BranchDTO> response = new QueryOneResponseDTO<BranchDTO>();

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

                string id = data["id"].ToObject<string>();

                // The same trimmed-id check as QueryBranchById rejects blank codes before the
                // service is called.
                if (string.IsNullOrEmpty(id.Trim()))
                {
                    response.success = false;
                    response.message = string.Format("请输入仓库编码！", id);
                    return response;
                }

                string tradeType = data["tradeType"] == null ? "" : data["tradeType"].ToObject<string>();
                string filterTradeType = data["filterTradeType"] == null ? "" : data["filterTradeType"].ToObject<string>();
                string clsNo = data["clsNo"] == null ? "" : data["clsNo"].ToObject<string>();
                string chainStoreType = data["chainStoreType"] == null ? "0" : data["chainStoreType"].ToObject<string>();

                string status = data["status"] == null ? null : data["status"].ToObject<string>();
                var curBraTradeType = CurrentBranchTradeType;

                List<BranchDTO> branchInfos = new List<BranchDTO>();

                // The arguments match QueryBranchById in the same order.
                branchInfos = HBSRV.QueryBranchByIdJMZB(id, curBraTradeType, tradeType, filterTradeType, clsNo, CurrentBranchNo, IsAreaLogin, CurrentAreaNo, this.CurrentOperId, chainStoreType);

                if (branchInfos != null && branchInfos.Count > 0)
                {
                    if (branchInfos.Count > 1)
                    {
                        // As in QueryBranchById, several matches return only the count.
                        response.data = null;
                        response.count = branchInfos.Count;
                    }
                    else
                    {
                        response.data = branchInfos[0];
                        response.count = branchInfos.Count;
                    }
                }
                else
                {
                    response.data = null;
                    response.count = 0;
                    // The not-found message includes the requested id, and count is 0.
                    response.message = string.Format("分店【{0}】不存在！", id);
                }
            }
            catch (Exception ex)
            {
                response.success = false;
                response.message = ex.Message;
            }

            return response;
        }
    }
}
