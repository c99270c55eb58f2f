/*
 * Exposes phone-facing HTTP POST endpoints over sales orders (trans_no "SO"): listing orders,
 * reading one sheet's detail lines, listing branches and approving a sheet. Most reads and the
 * approval go through _sheetAS, which the base controller provides. Branch-specific details and
 * branch lists go through the SOAppService instance passed to the base constructor.
 * CreateWhereExpression and CreateOrderByExpression turn the posted JSON into filter and sort
 * expressions, and MQueryOrders feeds both into GetOrders. Each endpoint turns missing input or
 * exceptions into success = false with a message instead of letting the error escape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Application.Wsm;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;


namespace JalviNo.CalteNo.WebApi.Phone.Wsm
{
    //销售订单
    public class MSOController : BaseBusinessController<SOMasterDTO, SODetailDTO, SOOrderDTO, SOItemDTO, t_wm_sheet_master, t_wm_sheet_detail>
    {
        /// <summary>
        /// Hands a new SOAppService to the base class, which keeps it as BaseAS; the SOSRV property
        /// depends on that.
        /// </summary>
        public MSOController()
            : base(new SOAppService())
        {
        }

        /// <summary>
        /// Casts BaseAS back to SOAppService so calls the shared service type doesn't expose can be
        /// made; the cast holds because the constructor always supplies an SOAppService.
        /// </summary>
        private SOAppService SOSRV
        {
            get { return (SOAppService)base.BaseAS; }
        }

        /// <summary>
        /// Read by CreateWhereExpression for the "hq_wholesale" setting, which decides how
        /// headquarters and trade-type "1" logins see other branches' orders.
        /// </summary>
        private ISysSettingService sysSetSrv = new SysSettingService();

        /// <summary>
        /// 创建排序条件
        /// </summary>
        /// <param name="data"></param>
        /// <param name="asc">升降序</param>
        /// <returns></returns>
        protected override System.Linq.Expressions.Expression<Func<SOOrderDTO, object>> CreateOrderByExpression(JObject data, out bool asc)
        {
            // Stays null when "sort" is missing, empty or not one of the six listed columns, so
            // the caller gets no ordering expression.
            System.Linq.Expressions.Expression<Func<SOOrderDTO, object>> orderExpression = null;
            string sort = data["sort"] != null ? data["sort"].ToObject<string>() : "";
            string order = data["order"] != null ? data["order"].ToObject<string>() : "";
            // Ascending only when "order" is exactly "asc"; any other value, "ASC" included, or a
            // missing value means descending.
            asc = order == "asc";
            if (!String.IsNullOrEmpty(sort))
            {
                switch (sort)
                {
                    case "sheet_no": orderExpression = e => e.sheet_no; break;
                    // approved, oper_date and sheet_amt are wrapped in a one-member anonymous
                    // object, while the string columns are returned directly.
                    case "approved": orderExpression = e => new { e.approved }; break;
                    case "branch_name": orderExpression = e => e.branch_name; break;
                    case "sup_name": orderExpression = e => e.sup_name; break;
                    case "oper_date": orderExpression = e => new { e.oper_date }; break;
                    case "sheet_amt": orderExpression = e => new { e.sheet_amt }; break;
                }
            }
            return orderExpression;
        }

        /// <summary>
        /// 创建查询条件
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected override List<System.Linq.Expressions.Expression<Func<t_wm_sheet_master, bool>>> CreateWhereExpression(JObject data)
        {
            // Read on every call; only the value "1" is tested below.
            string hqWholesale = sysSetSrv.GetSystemValByVarId("hq_wholesale", "0", true);
            // One repository instance serves the supplier lookup and all branch queries in this
            // method.
            EvmetorRepository rep = new EvmetorRepository();
            //首先查询基本条件
            var whereList = base.CreateWhereExpression(data);
            //订单业务类型SO
            whereList.Add(m => m.trans_no == "SO");
            //是否审核
            if (data["approved"] != null)
            {
                // Upper-cased, so "all", "true" and "True" work; any value other than ALL or TRUE
                // selects unapproved sheets.
                string approved = data["approved"].ToObject<string>().ToUpper();
                if (approved != "ALL")
                {
                    if (approved == "TRUE")//查询已审核
                    {
                        whereList.Add(m => m.approve_flag == "1");
                    }
                    else //查询未审核
                    {
                        // Unapproved means any approve_flag other than "1", including empty or
                        // other codes.
                        whereList.Add(m => m.approve_flag != "1");
                    }
                }
            }
            //供应商模糊查询
            if (data["searchVal"] != null)
            {
                // The search text is held in an anonymous object, and the filter expression reads
                // it through cvt.sheet_no.
                var cvt = new
                {
                    sheet_no = data["searchVal"].ToObject<string>()
                };
                if (!String.IsNullOrEmpty(cvt.sheet_no))
                {
                    // Customer records (supcust_flag "C") whose name contains the text are loaded
                    // into memory now, so the sheet filter can match their numbers in a Contains
                    // list.
                    var supCust = new
                    {
                        lstSupNo = rep.t_bd_supcust_info
                        .Where(a => a.sup_name.Contains(cvt.sheet_no) && a.supcust_flag == "C")
                        .Select(a => a.supcust_no).ToList()
                    };
                    // One text box matches three ways: part of the sheet number, part of the
                    // customer number, or a customer whose name contains the text.
                    whereList.Add(m => m.sheet_no.Contains(cvt.sheet_no)
                        || m.supcust_no.Contains(cvt.sheet_no)
                        || supCust.lstSupNo.Contains(m.supcust_no));
                }
            }
            //调出门店归属判断，判断是否购进方自己的
            if (CurrentOperId != "1001")
            {
                //加盟父类
                var parentQuery = rep.t_bd_branch_info
                                    .Join(rep.t_bd_branch_info, a => a.branch_no, b => b.branch_no.Substring(0, 4), (a, b) => new { a, b })
                                    .Where(a => a.a.trade_type == "1")
                                    .Select(a => a.b.branch_no);
                // Trade-type "1" logins keep only the branches whose number starts with their own
                // branch number.
                if (CurrentBranchTradeType == "1")
                {
                    parentQuery = parentQuery.Where(a => a.StartsWith(CurrentBranchNo));
                }
                // The self-join above returns each branch whose first four characters equal the
                // number of a trade-type "1" branch; for example, a trade-type "1" branch "0101"
                // brings in "0101" and any "0101…" sub-number.
                List<string> lstParent = new List<string>();
                if (parentQuery.Any())
                {
                    lstParent = parentQuery.ToList();
                }
                //下属子类
                List<string> lstChild = new List<string>();
                // Branches whose branch_header is in lstParent, excluding trade_type "5"; the next
                // join widens each one to every branch sharing its four-character prefix.
                var tempBranch = rep.t_bd_branch_info
                    .Where(a => a.trade_type != "5" && lstParent.Contains(a.branch_header)).Select(a => a.branch_no);
                tempBranch = tempBranch.Join(rep.t_bd_branch_info, a => a, b => b.branch_no.Substring(0, 4), (a, b) => b.branch_no);
                if (tempBranch.Any())
                {
                    lstChild = tempBranch.ToList();
                }
                //区域账号显示该区域下所有门店的单据
                if (base.IsAreaLogin)
                {
                    // Area logins are limited to the branches granted to this operator for the
                    // area; orders are matched on the first four characters of branch_no.
                    var grantBranch = new OperGrantService().GetGrantBranchForSheet(CurrentOperId, CurrentBranchNo, IsAreaLogin, CurrentAreaNo);
                    var areaLogin = new
                    {
                        grantBraList = grantBranch.GrantBranchNoList()
                    };
                    whereList.Add(m => areaLogin.grantBraList.Contains(m.branch_no.Substring(0, 4)));
                    // Orders already reachable through the parent/child lists are excluded from
                    // the area view.
                    whereList.Add(e => !lstChild.Contains(e.branch_no) && !lstParent.Contains(e.branch_no));
                }
                else if (CurrentBranchNo == "0000" && hqWholesale == "1")
                {
                    //加上或hq_wholesale = 1 全国批发总部能查看其他子门店订单
                    whereList.Add(e => !lstChild.Contains(e.branch_no) && !lstParent.Contains(e.branch_no));
                }
                else if (CurrentBranchTradeType == "1" && hqWholesale == "1")
                {
                    // A trade-type "1" login with hq_wholesale on sees only orders from its own
                    // parent and child branches.
                    whereList.Add(e => lstChild.Contains(e.branch_no) || lstParent.Contains(e.branch_no));
                }
                else
                {
                    // Default rule: the order's branch_flag starts with the login branch, or the
                    // order is approved, its branch_no starts with the login branch, and the four
                    // characters after the first two of sheet_no differ from it; e.g. sheet
                    // "SO0102…" yields "0102".
                    whereList.Add(m => m.branch_flag.Substring(0, 4) == CurrentBranchNo
                                       || (m.sheet_no.Substring(2, 4) != CurrentBranchNo
                                           && m.branch_no.Substring(0, 4) == CurrentBranchNo
                                           && m.approve_flag == "1"));
                }
            }
            // When CurrentOperId is "1001", only the base, "SO" type, approval and search filters
            // apply, with no branch restriction.
            return whereList;
        }

        /// <summary>
        /// 获取订单信息
        /// </summary>
        /// <param name="data">查询条件</param>
        /// <returns></returns>
        [HttpPost]
        public QueryListResponseDTO<SOOrderDTO> MQueryOrders([FromBody]JObject data)
        {
            // success is only ever set to false here; the DTO's default stands for the success
            // case.
            QueryListResponseDTO<SOOrderDTO> dto = new QueryListResponseDTO<SOOrderDTO>();
            try
            {
                if (data == null)
                {
                    dto.success = false;
                    dto.message = String.Format(Message.ArgNull, "data");
                    return dto;
                }
                var total = 0;
                var whereList = this.CreateWhereExpression(data);
                bool asc;
                var orderList = this.CreateOrderByExpression(data, out asc);
                // Passes null for the two arguments between the filter list and the ordering
                // expression; the total count is read into a local only.
                var lstOrders = _sheetAS.GetOrders(whereList, null, null, orderList, asc, out total);
                dto.data.AddRange(lstOrders);
                return dto;
            }
            catch (Exception ex)
            {
                dto.success = false;
                dto.message = ex.Message;
                return dto;
            }
        }

        /// <summary>
        /// 获取单据信息
        /// </summary>
        /// <param name="data">sheetNo</param>
        /// <returns></returns>
        [HttpPost]
        public override GridResponseDTO<SODetailDTO> QueryDetails([FromBody]JObject data)
        {
            var response = new GridResponseDTO<SODetailDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = String.Format(Message.ArgNull, "data");
                    return response;
                }
                // sheetNo, rows and page must be present even when loadAll is requested; loadAll
                // then discards rows and page.
                if (data["sheetNo"] == null)
                {
                    response.success = false;
                    response.message = String.Format(Message.ArgNull, "sheetNo");
                    return response;
                }
                if (data["rows"] == null)
                {
                    response.success = false;
                    response.message = String.Format(Message.ArgNull, "rows");
                    return response;
                }
                if (data["page"] == null)
                {
                    response.success = false;
                    response.message = String.Format(Message.ArgNull, "page");
                    return response;
                }
                string branchNo = String.Empty;
                if (data["branchNo"] != null)
                {
                    branchNo = data["branchNo"].ToObject<string>();
                }

                var sheetNo = data["sheetNo"].ToObject<string>();
                var rows = data["rows"].ToObject<int?>();
                var page = data["page"].ToObject<int?>();
                // A missing loadAll means paged loading.
                var loadAll = data["loadAll"] != null ? data["loadAll"].ToObject<bool>() : false;
                if (loadAll)
                {
                    rows = null;
                    page = null;
                }
                string sort = data["sort"] != null ? data["sort"].ToObject<string>() : null;
                string order = data["order"] != null ? data["order"].ToObject<string>() : null;
                // Passed to both GetDetails calls; it is false only when a sort column is given
                // and order is exactly "desc".
                var desc = true;
                if (!String.IsNullOrEmpty(sort) && order == "desc")
                {
                    desc = false;
                }
                var total = 0;
                var lstDetails = new List<SODetailDTO>();
                // With no branchNo the base service reads the sheet's details; with one,
                // SOAppService reads details for that sheet and branch.
                if (String.IsNullOrEmpty(branchNo))
                {
                    lstDetails = _sheetAS.GetDetails(sheetNo, page, rows, sort, desc, out total);
                }
                else
                {
                    lstDetails = SOSRV.GetDetails(sheetNo, branchNo, page, rows, sort, desc, out total);
                }

                if (loadAll)
                {
                    // When everything is loaded the row count replaces the service's total, so
                    // total always matches rows.
                    total = lstDetails.Count;
                }

                if (lstDetails.Count > 0) response.rows.AddRange(lstDetails);
                response.total = total;
                //生成底部统计
                var lstFooter = _sheetAS.GetFooterDTO(lstDetails);
                response.footer.AddRange(lstFooter);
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
        /// 获取门店列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [HttpPost]
        public QueryListResponseDTO<BranchDTO> MoQueryBranches([FromBody]JObject data)
        {
            var responseDto = new QueryListResponseDTO<BranchDTO>();
            try
            {
                if (data == null)
                {
                    responseDto.success = false;
                    responseDto.message = String.Format(Message.ArgNull, "data");
                    return responseDto;
                }
                // Both tradeType and filterTradeType must be present or the call is rejected
                // before any query runs.
                if (data["tradeType"] == null)
                {
                    responseDto.success = false;
                    responseDto.message = String.Format(Message.ArgNull, "tradeType");
                    return responseDto;
                }
                if (data["filterTradeType"] == null)
                {
                    responseDto.success = false;
                    responseDto.message = String.Format(Message.ArgNull, "filterTradeType");
                    return responseDto;
                }
                var total = 0;
                var paramDic = CreateQueryParamDic(data);
                // The login branch, its trade type and Gvar.BranchHeader are added to the posted
                // parameters for SOAppService to filter on.
                paramDic.Add("loginBranchNo", CurrentBranchNo);
                paramDic.Add("loginTradeType", CurrentBranchTradeType);
                paramDic.Add("branchHeader", Gvar.BranchHeader);
                var clsNo = data["clsNo"] != null ? data["clsNo"].ToObject<string>() : null;
                var tradeType = data["tradeType"] != null ? data["tradeType"].ToObject<string>() : null;
                var filterTradeType = data["filterTradeType"] != null ? data["filterTradeType"].ToObject<string>() : null;
                var query = data["query"] != null ? data["query"].ToObject<string>() : null;
                var chainStoreType = data["chainStoreType"] != null ? data["chainStoreType"].ToObject<string>() : null;
                var lstBranchs = new List<BranchDTO>();
                // Area-login flags and area number travel separately from the dictionary; the two
                // null arguments are passed as given.
                lstBranchs = SOSRV.MoQueryBranches(IsAreaLogin, CurrentAreaNo, paramDic, null, null, out total);
                if (lstBranchs != null && lstBranchs.Count > 0)
                {
                    // Results are sorted by id in memory before they are returned.
                    lstBranchs = lstBranchs.OrderBy(t => t.id).ToList();
                    responseDto.data.AddRange(lstBranchs);
                }
                return responseDto;
            }
            catch (Exception ex)
            {
                responseDto.success = false;
                responseDto.message = ex.Message;
                return responseDto;
            }
        }

        /// <summary>
        /// 审核单据
        /// </summary>
        /// <param name="data">sheetno</param>
        /// <returns></returns>
        [HttpPost]
        public override ApproveResponseDTO<SOMasterDTO> ApproveSheet([FromBody]JObject data)
        {
            var response = new ApproveResponseDTO<SOMasterDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = String.Format(Message.ArgNull, "data");
                    return response;
                }
                if (data["sheetno"] == null)
                {
                    response.success = false;
                    response.message = String.Format(Message.ArgNull, "sheetno");
                    return response;
                }
                var message = "";
                // Read with ToString() rather than ToObject<string>(), unlike the keys in the
                // other endpoints.
                var sheetno = data["sheetno"].ToString();
                // The approval fills focusHelper and detailErrors when it fails, marking which
                // field and detail lines caused it.
                var focusHelper = new FocusHelper();
                var master = _sheetAS.GetMaster(sheetno);
                List<string> sheetnolist = new List<string>();
                sheetnolist.Add(sheetno);
                // Details are fetched by a one-item list of sheet numbers, so master and details
                // are loaded for the same sheet.
                var details = _sheetAS.GetDetails(sheetnolist);
                DetailErrors detailErrors = new DetailErrors();
                // A null result means approval failed; message is filled on both failure and
                // success.
                var dto = _sheetAS.ApproveSheet(master, details, CurrentOperId, CurrentOperName, CurrentBranchNo, CurrentBranchName, out message, detailErrors, focusHelper);
                // Detail-line errors are attached whether approval succeeded or not.
                response.detail_errors = detailErrors.Data;
                if (dto == null)
                {
                    // Focus info is returned only when both key and field are set, so the client
                    // is never told to focus an incomplete target.
                    if (focusHelper.key != null && !String.IsNullOrEmpty(focusHelper.field))
                    {
                        response.focus = focusHelper;
                    }
                    response.success = false;
                    response.message = message;
                    return response;
                }
                // On success the approved master is returned along with the service's message.
                response.master = dto;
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
}
