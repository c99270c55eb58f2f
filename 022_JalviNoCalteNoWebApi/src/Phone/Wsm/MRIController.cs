/*
 * Serves the phone endpoints for sheets with trans_no "RI": listing orders, paging detail lines
 * and approving one sheet. Each action reads a JObject body. A null body or a missing required key
 * returns a response with success false and a Message.ArgNull text, and any exception becomes
 * success false with the exception message. Order lists are filtered by CreateWhereExpression and
 * sorted by CreateOrderByExpression. Detail and approval calls go through the inherited _sheetAS,
 * or through the RIAppService base service when a branch number narrows the details.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Http;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Application.Wsm;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.WebApi.Phone.Wsm
{
    /// <summary>
    /// 要货管理（配送）
    /// </summary>
    public class MRIController : BaseBusinessController<RIMasterDTO, RIDetailDTO, RIOrderDTO, RIItemDTO,
        t_wm_sheet_master, t_wm_sheet_detail>
    {
        /// <summary>
        /// Created with each controller instance and used only by CreateWhereExpression to read the
        /// hq_wholesale and adm_customer_type settings.
        /// </summary>
        private ISysSettingService sysSetSrv = new SysSettingService();
        public MRIController()
            : base(new RIAppService())
        {

        }

        /// <summary>
        /// The cast holds because the constructor always hands a new RIAppService to the base; any
        /// other base service type would throw InvalidCastException here.
        /// </summary>
        private RIAppService RISRV
        {
            get
            {
                return (RIAppService)this.BaseAS;
            }
        }

        [HttpPost]
        public QueryListResponseDTO<RIOrderDTO> MQueryOrders([FromBody] JObject data)
        {
            // Passes no page or row values, so every sheet matching the filters comes back in
            // data, ordered by the expression from CreateOrderByExpression.
            QueryListResponseDTO<RIOrderDTO> response = new QueryListResponseDTO<RIOrderDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }
                int count;
                var createWhereLambda = CreateWhereExpression(data);
                bool asc;
                // asc is set by CreateOrderByExpression; when sort is missing or not one of its
                // known fields, orderByFiled is null.
                var orderByFiled = CreateOrderByExpression(data, out asc);
                List<RIOrderDTO> result = _sheetAS.GetOrders(createWhereLambda, null, null, orderByFiled, asc, out count);
                response.data.AddRange(result);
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
        public override GridResponseDTO<RIDetailDTO> QueryDetails([FromBody] JObject data)
        {
            // sheetNo, rows and page are all required, even when loadAll will later discard rows
            // and page.
            GridResponseDTO<RIDetailDTO> response = new GridResponseDTO<RIDetailDTO>();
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
                    response.message = string.Format(Message.ArgNull, "sheetNo"); ;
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
                // An empty or absent branchNo selects _sheetAS.GetDetails; a non-empty one selects
                // the branch-aware RISRV.GetDetails.
                var branchNo = string.Empty;
                if (data["branchNo"] != null)
                {
                    branchNo = data["branchNo"].ToObject<string>();
                }

                var sheetNo = data["sheetNo"].ToObject<string>();
                var rows = data["rows"].ToObject<int?>();
                var page = data["page"].ToObject<int?>();
                // loadAll defaults to false. When it is true, rows and page become null, so the
                // detail services receive no paging values.
                var loadAll = data["loadAll"] == null ? false : data["loadAll"].ToObject<bool>();
                if (!loadAll)
                {
                    rows = rows;
                }
                else
                {
                    rows = null;
                }
                if (!loadAll)
                {
                    page = page;
                }
                else
                {
                    page = null;
                }
                #region 排序

                var filed = data["sort"] != null ? data["sort"].ToObject<string>() : null;
                var way = data["order"] != null ? data["order"].ToObject<string>() : null;

                // Ascending unless sort is non-empty and order is exactly "desc". The comparison
                // is case-sensitive, so sort "sheet_no" with order "DESC" stays ascending.
                bool asc = true;
                if (!String.IsNullOrEmpty(filed))
                {
                    if (way == "desc")
                    {
                        asc = false;
                    }
                }

                #endregion
                List<RIDetailDTO> result = new List<RIDetailDTO>();
                int count = 0;
                if (string.IsNullOrEmpty(branchNo))
                {
                    result = _sheetAS.GetDetails(sheetNo, page, rows, filed, asc, out count);
                }
                else
                {
                    result = RISRV.GetDetails(sheetNo, branchNo, page, rows, filed, asc, out count);
                }
                // With loadAll there is no page, so total becomes the number of returned lines;
                // otherwise total keeps the count reported by the service.
                if (loadAll)
                {
                    count = result.Count();
                }
                if (result.Count > 0)
                {
                    response.rows.AddRange(result);
                }

                response.total = count;

                // Footer rows are built by GetFooterDTO from the same result list that fills rows,
                // so with paging they are based on the current page only.
                List<RIDetailDTO> lstFooter = _sheetAS.GetFooterDTO(result);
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
        /// 审批要货单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [HttpPost]
        public override ApproveResponseDTO<RIMasterDTO> ApproveSheet([FromBody]JObject data)
        {
            ApproveResponseDTO<RIMasterDTO> response = new ApproveResponseDTO<RIMasterDTO>();
            try
            {
                if (data == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "data");
                    return response;
                }
                // This endpoint reads the lowercase key "sheetno", while QueryDetails reads
                // "sheetNo"; JObject key lookup is case-sensitive.
                if (data["sheetno"] == null)
                {
                    response.success = false;
                    response.message = string.Format(Message.ArgNull, "sheetno"); ;
                    return response;
                }
                string message = "";
                var sheetNo = data["sheetno"].ToString();
                FocusHelper focus = new FocusHelper();
                // Loads the master and all detail lines of this one sheet, then hands them to the
                // service with the current operator and branch identities, an error collector and
                // a focus helper.
                RIMasterDTO masterDTO = _sheetAS.GetMaster(sheetNo);
                List<string> lstSheetNo = new List<string>();
                lstSheetNo.Add(sheetNo);
                List<RIDetailDTO> detailDTO = _sheetAS.GetDetails(lstSheetNo);
                var errors = new DetailErrors();
                var result = _sheetAS.ApproveSheet(masterDTO, detailDTO, CurrentOperId, CurrentOperName, CurrentBranchNo
                    , CurrentBranchName, out message, errors, focus);
                // A null result means approval was refused. Focus is copied only when both its key
                // and field are set, so the client is pointed at a field only when one was named.
                if (result == null)
                {
                    if (focus.key != null && !String.IsNullOrEmpty(focus.field))
                    {
                        response.focus = focus;
                    }
                    response.success = false;
                    response.message = message;
                    return response;
                }
                // success keeps its default value; the service message is returned on success as
                // well.
                response.master = result;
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

        protected override List<System.Linq.Expressions.Expression<Func<t_wm_sheet_master, bool>>> CreateWhereExpression(JObject data)
        {

            // Setting hq_wholesale, read with default "0"; only the value "1" changes the
            // branch-scope rules below.
            string isHqWholesale = sysSetSrv.GetSystemValByVarId("hq_wholesale", "0", true);//总部统购

            EvmetorRepository rep = new EvmetorRepository();
            // Extra predicates are appended to the list built by the base class; the trans_no "RI"
            // predicate is always added.
            var result = base.CreateWhereExpression(data);
            result.Add(m => m.trans_no == "RI");

            //已审批
            if (data["approved"] != null)
            {
                // Matching is case-insensitive. "ALL" adds nothing, "TRUE" keeps approve_flag "1",
                // and any other value, such as "false" or "no", keeps sheets whose flag is not
                // "1".
                string state = data["approved"].ToObject<string>().ToUpper();
                if (state != "ALL")
                {
                    if (state == "TRUE")
                    {
                        result.Add(m => m.approve_flag == "1");
                    }
                    else
                    {
                        result.Add(m => m.approve_flag != "1");
                    }
                }
            }
            //搜索
            if (data["searchVal"] != null)
            {
                string sheet_no = data["searchVal"].ToObject<string>();
                //输入搜索框
                if (!String.IsNullOrEmpty(sheet_no))
                {
                    // Customer numbers whose sup_name contains the search text and whose
                    // supcust_flag is "C" are loaded into a list first. A sheet then matches on
                    // its sheet number, its supcust number or membership in that list.
                    List<string> lstSupNo = rep.t_bd_supcust_info.Where(a => a.sup_name.Contains(sheet_no) && a.supcust_flag == "C").Select(a => a.supcust_no).ToList();
                    result.Add(m => m.sheet_no.Contains(sheet_no)
                        || m.supcust_no.Contains(sheet_no)
                        || lstSupNo.Contains(m.supcust_no));
                }
            }

            //非管理员按机构过滤
            if (CurrentOperId != "1001")
            {
                // lstParent holds every branch whose first four characters equal the branch_no of
                // a trade_type "1" branch. For example, branch "0001" yields "0001", "000101" and
                // so on. When the login branch itself has trade_type "1", the list is narrowed to
                // numbers starting with CurrentBranchNo.
                List<string> lstParent = new List<string>();
                List<string> lstChild = new List<string>();
                var lstBra = rep.t_bd_branch_info.Join(rep.t_bd_branch_info, a => a.branch_no,
                    b => b.branch_no.Substring(0, 4), (a, b) => new { a, b })
                    .Where(a => a.a.trade_type == "1").Select(a => a.b.branch_no);//总部节点
                if (CurrentBranchTradeType == "1")
                {
                    lstBra = lstBra.Where(a => a.StartsWith(CurrentBranchNo)); //下属门店
                }
                if (lstBra.Any())
                {
                    lstParent = lstBra.ToList();
                }
                // lstChild holds branches headed by a lstParent branch, excluding trade_type "5".
                // It is then widened to every branch whose first four characters equal one of
                // those numbers. lstParent is filled before this query runs, because Contains
                // reads the captured list when Any executes it.
                var disLst = rep.t_bd_branch_info
                    .Where(a => a.trade_type != "5" //过滤个代门店
                    && lstParent.Contains(a.branch_header))
                    .Select(a => a.branch_no);
                disLst = disLst.Join(rep.t_bd_branch_info, a => a,
                    b => b.branch_no.Substring(0, 4), (a, b) => b.branch_no);
                if (disLst.Any())
                {
                    lstChild = disLst.ToList();
                }
                #region
                // The branch scopes are tried in order: area login, branch "0000" with
                // hq_wholesale "1", trade_type "1" with hq_wholesale "1", then all other logins.
                if (IsAreaLogin)
                {
                    IOperGrantService grantService = new OperGrantService();
                    // For an area login, a sheet's branch prefix must be among the granted
                    // branches, and the sheet's branch must be in neither lstChild nor lstParent.
                    GrantBranch grantBra = grantService.GetGrantBranchForSheet(CurrentOperId, CurrentBranchNo, this.IsAreaLogin, this.CurrentAreaNo);
                    List<string> grantBraList = grantBra.GrantBranchNoList();
                    result.Add(m => grantBraList.Contains(m.branch_no.Substring(0, 4)));
                    result.Add(m =>
                    !lstChild.Contains(m.branch_no)
                    && !lstParent.Contains(m.branch_no)
                    );
                }
                else if (CurrentBranchNo == "0000" && isHqWholesale == "1")//业务员
                {
                    sysSetSrv.GetSystemValByVarId("adm_customer_type", "3", true);//客户方设置
                    // Same exclusion as the area case, but without the grant check.
                    result.Add(m =>
                    !lstChild.Contains(m.branch_no)
                    && !lstParent.Contains(m.branch_no)
                    );
                }
                else if (CurrentBranchTradeType == "1" && isHqWholesale == "1")//总部
                {
                    // The opposite of the two cases above: only sheets whose branch is in lstChild
                    // or lstParent.
                    result.Add(m =>
                    lstChild.Contains(m.branch_no)
                    || lstParent.Contains(m.branch_no)
                    );
                }
                else //门店登录
                {
                    // Since && binds tighter than ||, this keeps sheets whose branch_flag starts
                    // with the login branch, or approved sheets made elsewhere for a branch under
                    // it. For example, with CurrentBranchNo "0002", sheet_no "RI0001…" gives
                    // "0001" at characters 2–5, so an approved sheet for branch "000201" is kept.
                    result.Add(m =>
                        ((m.branch_flag.Substring(0, 4) == CurrentBranchNo)
                        || (m.sheet_no.Substring(2, 4) != CurrentBranchNo //非本机构制单
                        && m.branch_no.Substring(0, 4) == CurrentBranchNo)//单据门店属于本机构
                        && m.approve_flag == "1")//已审批
                        
                        );
                }
                #endregion
            }

            return result;
        }


        /// <summary>
        /// asc is true only when order is exactly "asc", so a missing order sorts descending,
        /// unlike the ascending default in QueryDetails.
        /// </summary>
        protected override Expression<Func<RIOrderDTO, object>> CreateOrderByExpression(JObject data, out bool asc)
        {
            Expression<Func<RIOrderDTO, object>> result = null;
            var filed = data["sort"] != null ? data["sort"].ToObject<string>() : "";
            var way = data["order"] != null ? data["order"].ToObject<string>() : "";

            asc = way.Equals("asc");

            if (!String.IsNullOrEmpty(filed))
            {
                // Any sort name outside these six cases leaves result null. approved, oper_date
                // and sheet_amt are returned wrapped in an anonymous object, while the other three
                // fields are returned directly.
                switch (filed)
                {
                    case "sheet_no": result = e => e.sheet_no; break;
                    case "approved": result = e => new { e.approved }; break;
                    case "branch_name": result = e => e.branch_name; break;
                    case "sup_name": result = e => e.sup_name; break;
                    case "oper_date": result = e => new { e.oper_date }; break;
                    case "sheet_amt": result = e => new { e.sheet_amt }; break;
                }
            }

            return result;
        }

    }
}
