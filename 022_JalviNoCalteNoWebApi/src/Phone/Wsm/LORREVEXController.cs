/*
 * Serves a phone-facing query and approval API for sheets whose trans_no is "SS", building on the
 * generic business controller base. MQueryOrders turns the posted JSON into a list of filter
 * expressions (base filters, sheet type, approval state, text search and branch visibility rules)
 * plus a sort expression, and passes both to _sheetAS.GetOrders. ApproveSheet loads a sheet's
 * master and details by number and hands them, with the current operator and branch, to
 * _sheetAS.ApproveSheet. Both endpoints report failures, including thrown exceptions, inside the
 * response object rather than as HTTP errors.
 */
namespace JalviNo.CalteNo.WebApi.Phone.Wsm
{
    using JalviNo.CalteNo.Application.Wsm;
    using JalviNo.CalteNo.Common;
    using JalviNo.CalteNo.Domain;
    using JalviNo.CalteNo.Domain.Core;
    using JalviNo.CalteNo.Entity;
    using JalviNo.CalteNo.Infrastructure.Repositories;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Web.Http;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Linq.Expressions;
    using JalviNo.CalteNo.Domain.Admin;
    using JalviNo.CalteNo.Domain.Admin.Contract;
    using JalviNo.CalteNo.Domain.Admin.Implement;

    /// <summary>
    /// 门店报损API接口
    /// </summary>
    public class LORREVEXController : BaseBusinessController<SSMasterDTO, SSDetailDTO, SSOrderDTO, SSItemDTO, t_wm_sheet_master, t_wm_sheet_detail>
    {
        #region 构造函数

        /// <summary>
        /// Hands a new SSAppService to the base class; the SSAS property below casts BaseAS back to
        /// that type.
        /// </summary>
        public LORREVEXController()
            : base(new SSAppService())
        {
        }

        #endregion

        #region 属性

        /// <summary>
        /// 门店报损单应用服务层
        /// </summary>
        private SSAppService SSAS
        {
            get
            {
                // The cast relies on BaseAS holding the SSAppService the constructor passed in;
                // another type there would throw InvalidCastException.
                return (SSAppService)BaseAS;
            }
        }

        #endregion

        #region 基类 虚方法重写

        /// <summary>
        /// 构造排序表达式
        /// </summary>
        protected override Expression<Func<SSOrderDTO, object>> CreateOrderByExpression(JObject data, out bool asc)
        {
            // Stays null when sort is missing, empty or not one of the listed columns, and the
            // caller passes that null on to GetOrders.
            Expression<Func<SSOrderDTO, object>> orderBy = null;
            string sort = data["sort"] == null ? "" : ((JValue)data["sort"]).Value<string>();
            string order = data["order"] == null ? "" : ((JValue)data["order"]).Value<string>();
            // Only the exact lowercase "asc" sets asc; "ASC", any other value or a missing order
            // leaves it false.
            asc = order == "asc";

            if (!string.IsNullOrEmpty(sort))
            {
                switch (sort)
                {
                    case "sheet_no":    // 单号
                        orderBy = e => e.sheet_no;
                        break;

                    case "approved":    // 审核
                        // Value-type columns are wrapped in an anonymous object, so the lambda
                        // body returns a reference type with no boxing conversion to object;
                        // string columns are returned directly.
                        orderBy = e => new { e.approved };
                        break;

                    case "branch_name":  // 门店
                        orderBy = e => e.branch_name;
                        break;

                    case "sup_name":    // 供应商
                        orderBy = e => e.sup_name;
                        break;

                    case "oper_date":   // 日期
                        orderBy = e => new { e.oper_date };
                        break;

                    case "sheet_amt":   // 销售金额
                        orderBy = e => new { e.sheet_amt };
                        break;

                    case "order_status":   // 单据状态
                        orderBy = e => new { e.order_status };
                        break;
                }
            }

            return orderBy;
        }

        /// <summary>
        /// 构造sql where表达式
        /// </summary>
        protected override List<Expression<Func<t_wm_sheet_master, bool>>> CreateWhereExpression(JObject data)
        {
            // Appends to the list the base class builds, so base filters stay in force.
            var lst = base.CreateWhereExpression(data);

            var repository = new EvmetorRepository();

            #region 条件组合

            // 门店报损类型
            lst.Add(m => m.trans_no == "SS");

            // 审核
            string strApproved;
            if (data["approved"] != null)
            {
                // The value is upper-cased, so "all", "true" and "True" match the cases below.
                strApproved = ((JValue)data["approved"]).Value<string>().ToUpper();
                if (strApproved != "ALL")
                {
                    if (strApproved == "TRUE")
                    {
                        lst.Add(m => m.approve_flag == "1");
                    }
                    else
                    {
                        // Any value other than ALL or TRUE, such as "false" or "0", selects sheets
                        // whose approve_flag is not "1".
                        lst.Add(m => m.approve_flag != "1");
                    }
                }
            }

            // 单号和供应商模糊查询
            if (data["searchVal"] != null)
            {
                string searchVal = ((JValue)data["searchVal"]).Value<string>();
                if (!string.IsNullOrEmpty(searchVal))
                {
                    // Looks up numbers of supcust_flag "C" records whose name contains the text,
                    // so a sheet matches by sheet number, by supcust_no substring, or by that
                    // name.
                    List<string> lstSupNo = repository.t_bd_supcust_info.Where(a => a.sup_name.Contains(searchVal) && a.supcust_flag == "C").Select(a => a.supcust_no).ToList();
                    lst.Add(m => m.sheet_no.Contains(searchVal) || m.supcust_no.Contains(searchVal) || lstSupNo.Contains(m.supcust_no));
                }
            }

            // Operator "1001" skips every branch visibility rule below and sees all sheets the
            // other filters allow.
            if (CurrentOperId != "1001")
            {
                // 所有下级要货门店
                var queryChild = from a in repository.t_bd_branch_info
                                 join b in repository.t_bd_branch_info on a.branch_no equals b.branch_no.Substring(0, 4)
                                 where a.trade_type == "1"
                                 select b.branch_no;

                // For a trade type "1" branch, only numbers starting with the current branch
                // number are kept.
                if (this.CurrentBranchTradeType == "1")
                {
                    queryChild = queryChild.Where(a => a.StartsWith(this.CurrentBranchNo));
                }

                List<string> lstParent = new List<string>();

                // When the query finds nothing, lstParent stays an empty list, so the Contains
                // checks below simply never match.
                if (queryChild.Any())
                {
                    // 下级要货门店
                    lstParent = queryChild.ToList();
                }

                // 所有上级的门店
                List<string> lstChild = new List<string>();
                // Takes branches that are not trade type "5" and whose branch_header is in
                // lstParent; queryParent2 then expands them to every branch whose first four
                // characters equal one of those numbers.
                var queryParent = repository.t_bd_branch_info.Where(a => a.trade_type != "5" && lstParent.Contains(a.branch_header)).Select(a => a.branch_no);
                var queryParent2 = repository.t_bd_branch_info.Join(queryParent,
                    a => a.branch_no.Substring(0, 4),
                    b => b,
                    (a, b) => a.branch_no
                    );

                if (queryParent2.Any())
                {
                    // 上级门店
                    lstChild = queryParent2.ToList();
                }

                // 授权提交到本级门店
                if (this.IsAreaLogin)
                {
                    // For area logins, sheets are limited to branches whose four-character prefix
                    // is granted to the operator, and sheets of branches in either list are
                    // excluded.
                    IOperGrantService os = new OperGrantService();
                    GrantBranch grantGra = os.GetGrantBranchForSheet(this.CurrentOperId, this.CurrentBranchNo, this.IsAreaLogin, this.CurrentAreaNo);

                    List<string> grantBraList = grantGra.GrantBranchNoList();
                    lst.Add(m => grantBraList.Contains(m.branch_no.Substring(0, 4)));
                    lst.Add(e => lstChild.Contains(e.branch_no) == false && lstParent.Contains(e.branch_no) == false);
                }
                else if (this.CurrentBranchNo == "0000")
                {
                    // Branch "0000" sees all sheets except those of branches in either list.
                    lst.Add(e => lstChild.Contains(e.branch_no) == false && lstParent.Contains(e.branch_no) == false);
                }
                else if (this.CurrentBranchTradeType == "1")
                {
                    // A trade type "1" branch sees only sheets of branches in either list.
                    lst.Add(e => lstChild.Contains(e.branch_no) || lstParent.Contains(e.branch_no));
                }
                else
                {
                    // Otherwise a sheet shows when its branch_flag starts with the current branch,
                    // or when it is approved, its branch_no starts with the current branch and
                    // characters 2–5 of sheet_no differ from it. Example: current branch "0102",
                    // sheet_no "SS0101…", branch_no "0102…", approved, so it is visible.
                    lst.Add(m =>
                        (this.CurrentBranchNo == m.branch_flag.Substring(0, 4)
                            || (this.CurrentBranchNo != m.sheet_no.Substring(2, 4) && this.CurrentBranchNo == m.branch_no.Substring(0, 4)
                                && m.approve_flag == "1")
                    ));
                }
            }

            #endregion

            return lst;
        }

        /// <summary>
        /// 手机版订单查询
        /// </summary>
        [HttpPost]
        public QueryListResponseDTO<SSOrderDTO> MQueryOrders([FromBody]JObject data)
        {
            QueryListResponseDTO<SSOrderDTO> pkg = new QueryListResponseDTO<SSOrderDTO>();

            try
            {
                // A missing body returns a failure message without querying.
                if (data == null)
                {
                    pkg.success = false;
                    pkg.message = string.Format(Message.ArgNull, "data");
                    return pkg;
                }

                // 过滤条件
                int total;
                var lst = this.CreateWhereExpression(data);

                bool asc;
                var orderby = this.CreateOrderByExpression(data, out asc);

                // The total row count comes back through total but is not put in the response.
                var lstOrders = _sheetAS.GetOrders(lst, null, null, orderby, asc, out total);
                pkg.data.AddRange(lstOrders);
                return pkg;
            }
            catch (Exception ex)
            {
                pkg.success = false;
                // Any exception, including one from building the filters, is returned as a failed
                // response carrying its message.
                pkg.message = ex.Message;
                return pkg;
            }
        }

        /// <summary>
        /// 审核单据
        /// </summary>
        [HttpPost]
        public override ApproveResponseDTO<SSMasterDTO> ApproveSheet([FromBody]JObject data)
        {
            ApproveResponseDTO<SSMasterDTO> pkg = new ApproveResponseDTO<SSMasterDTO>();

            try
            {
                #region 参数校验

                if (data == null)
                {
                    pkg.success = false;
                    pkg.message = string.Format(Message.ArgNull, "data");
                    return pkg;
                }

                // The sheet number is required; without it the service is never called.
                if (data["sheetno"] == null)
                {
                    pkg.success = false;
                    pkg.message = string.Format(Message.ArgNull, "sheetno");
                    return pkg;
                }

                #endregion

                string message = "";
                string sheetNo = data["sheetno"].ToString();

                // Passed into ApproveSheet so the service can report which key and field to focus
                // when approval fails.
                var freshDto = new FocusHelper();
                SSMasterDTO master = _sheetAS.GetMaster(sheetNo);

                List<string> lstSheetNo = new List<string>();
                lstSheetNo.Add(sheetNo);
                // GetDetails takes a list, so the single sheet number is wrapped in one.
                List<SSDetailDTO> details = _sheetAS.GetDetails(lstSheetNo);

                DetailErrors myErrors = new DetailErrors();

                var masterNew = _sheetAS.ApproveSheet(master, details, CurrentOperId, CurrentOperName, CurrentBranchNo, CurrentBranchName
                                        , out message, myErrors, freshDto);
                // Detail errors are copied before the result is checked, so they are returned on
                // failure as well as on success.
                pkg.detail_errors = myErrors.Data;

                if (masterNew == null)
                {
                    // Focus is attached only when both key and field were filled in.
                    if (freshDto.key != null && !string.IsNullOrEmpty(freshDto.field))
                    {
                        pkg.focus = freshDto;
                    }

                    pkg.success = false;
                    pkg.message = message;
                    return pkg;
                }


                pkg.master = masterNew;
                // On success the service's message is still returned, so callers may get a
                // non-empty message with success unchanged.
                pkg.message = message;
                return pkg;
            }
            catch (Exception ex)
            {
                pkg.success = false;
                pkg.message = ex.Message;
                return pkg;
            }
        }

        #endregion

    }
}
