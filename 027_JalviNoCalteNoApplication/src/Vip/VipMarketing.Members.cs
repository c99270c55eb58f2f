/*
 * Adds the members shared by the birthday plan service (t_vip_bd_plan_master) and the repurchase
 * plan service (t_vip_repurchase_plan_master). Detail and coupon reads load all matching rows
 * without tracking and map them to DTOs. They then set total to the full count and page the list
 * in memory. Approve and stop go through MarketingPlan, which finds a plan by plan_no with a built
 * expression tree so one generic method serves both entity types. It then checks the plan's flags,
 * sets fields by property name and saves through the repository that owns the set.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using Newtonsoft.Json.Linq;

namespace JalviNo.CalteNo.Application.Vip
{
    public partial class VipBdMarketingDTO
    {
        /// <summary>制单人 (oper_man)</summary>
        public string oper_id { get; set; }
        /// <summary>"1" once the plan is stopped (stop_date set)</summary>
        public string stop_flag { get; set; }
    }

    public partial class VipRepurchaseMarketingDTO
    {
        /// <summary>制单人 (oper_man)</summary>
        public string oper_id { get; set; }
        /// <summary>"1" once the plan is stopped (stop_date set)</summary>
        public string stop_flag { get; set; }
    }

    public partial class VipBdMarketingCertDTO
    {
        public string plan_no { get; set; }
        public string cert_code { get; set; }
        public decimal? send_num { get; set; }
    }

    public partial class VipRepurchaseMarketingCertDTO
    {
        public string plan_no { get; set; }
        public string cert_code { get; set; }
        public decimal? send_num { get; set; }
    }

    public partial class VipRepurchaseMarketingBuySetDTO
    {
        /// <summary>
        /// Rows of t_vip_repurchase_plan_buyset; LoadBuyDetail returns the rows of one is_out value
        /// at a time.
        /// </summary>
        public string plan_no { get; set; }
        public string buy_type { get; set; }
        public string type_no { get; set; }
        public string is_out { get; set; }
    }

    public partial class VipRepurchaseMarketingJCDTO
    {
        public string plan_no { get; set; }
        public string jc_plan_no { get; set; }
        public string branch_no { get; set; }
    }

    /// <summary>
    /// 券类型: one coupon definition (t_rm_giftcert_baseinfo).
    /// </summary>
    public partial class CouponTypeDTO
    {
        /// <summary>
        /// Filled from t_rm_giftcert_baseinfo through BaseAppService.Map in CouponTypes.
        /// </summary>
        public string cert_code { get; set; }
        public string cert_type { get; set; }
        public decimal? cert_amt { get; set; }
        public string send_status { get; set; }
        public DateTime? begin_date { get; set; }
        public DateTime? end_date { get; set; }
        public string memo { get; set; }
    }

    /// <summary>
    /// Approve and stop of a marketing plan: approve sets approve_flag, confirm_man and
    /// confirm_date of an unapproved plan; stop sets stop_man and stop_date of an approved one.
    /// </summary>
    internal static class MarketingPlan
    {
        /// <summary>
        /// 券类型: the coupon definitions whose code or memo contains query, by code.
        /// </summary>
        public static List<CouponTypeDTO> CouponTypes(EvmetorRepository repository, string query, int? page, int? rows, out int total)
        {
            // AsNoTracking because these rows are only read, never saved.
            IQueryable<t_rm_giftcert_baseinfo> q = repository.t_rm_giftcert_baseinfo.AsNoTracking();
            if (!string.IsNullOrEmpty(query))
            {
                // Contains becomes a SQL LIKE; a coupon whose memo is null can still match on its
                // code.
                q = q.Where(c => c.cert_code.Contains(query) || c.memo.Contains(query));
            }
            // ToList runs the query first because BaseAppService.Map can't be translated to SQL,
            // so the mapping happens in memory.
            List<CouponTypeDTO> list = q.OrderBy(c => c.cert_code).ToList().Select(c => BaseAppService.Map<CouponTypeDTO>(c)).ToList();
            // total is taken before paging: a page of 20 from 53 matching coupons still reports
            // 53.
            total = list.Count;
            return BaseAppService.Page(list, page, rows);
        }

        public static bool Approve<T>(DbSet<T> set, EvmetorRepository repository, string planNo, string operId, out string errMsg) where T : class
        {
            // The plan is loaded tracked, so the property changes below are saved. set must come
            // from repository, because the save goes through repository.SaveChanges.
            T plan = set.FirstOrDefault(PlanNoIs<T>(planNo));
            // errMsg is empty, not null, when all is well, so the Length test works.
            // Convert.ToString turns a null approve_flag into an empty string, so an unset flag
            // counts as not approved.
            errMsg = plan == null ? string.Format("方案[{0}]不存在！", planNo)
                : Convert.ToString(BaseAppService.GetValue(plan, "approve_flag")) == "1" ? string.Format("方案[{0}]已审核！", planNo) : string.Empty;
            if (errMsg.Length > 0)
            {
                return false;
            }
            // Fields are set by name, so T needs approve_flag, confirm_man and confirm_date
            // properties.
            BaseAppService.SetValue(plan, "approve_flag", "1");
            BaseAppService.SetValue(plan, "confirm_man", operId);
            BaseAppService.SetValue(plan, "confirm_date", DateTime.Now);
            repository.SaveChanges();
            return true;
        }

        public static bool Stop<T>(DbSet<T> set, EvmetorRepository repository, string planNo, string operId, out string errMsg) where T : class
        {
            T plan = set.FirstOrDefault(PlanNoIs<T>(planNo));
            // Checks run in order: missing plan, not approved, already stopped. approve_flag stays
            // "1" after a stop; only stop_date marks the plan as stopped.
            errMsg = plan == null ? string.Format("方案[{0}]不存在！", planNo)
                : Convert.ToString(BaseAppService.GetValue(plan, "approve_flag")) != "1" ? string.Format("方案[{0}]未审核，不能终止！", planNo)
                : BaseAppService.GetValue(plan, "stop_date") != null ? string.Format("方案[{0}]已终止！", planNo) : string.Empty;
            if (errMsg.Length > 0)
            {
                return false;
            }
            BaseAppService.SetValue(plan, "stop_man", operId);
            BaseAppService.SetValue(plan, "stop_date", DateTime.Now);
            repository.SaveChanges();
            return true;
        }

        private static Expression<Func<T, bool>> PlanNoIs<T>(string planNo)
        {
            // Builds e => e.plan_no == planNo as an expression tree rather than a delegate, so
            // Entity Framework can translate it to SQL for any entity type. Expression.Property
            // throws when T has no plan_no property.
            var e = Expression.Parameter(typeof(T), "e");
            return Expression.Lambda<Func<T, bool>>(Expression.Equal(Expression.Property(e, "plan_no"), Expression.Constant(planNo)), e);
        }
    }

    public partial class VipBdMarketingAppService
    {
        protected override VipBdMarketingDTO ToDTO(t_vip_bd_plan_master entity)
        {
            VipBdMarketingDTO dto = Map<VipBdMarketingDTO>(entity);
            dto.oper_id = entity.oper_man;
            // Any stop_date gives "1", none gives "0", matching the check MarketingPlan.Stop
            // makes.
            dto.stop_flag = entity.stop_date.HasValue ? "1" : "0";
            return dto;
        }

        /// <summary>
        /// 赠券明细 of a plan (t_vip_bd_plan_cert)
        /// </summary>
        public List<VipBdMarketingCertDTO> LoadCodeDetail(string planNo, int? page, int? rows, out int total)
        {
            using (var repository = CreateRepository())
            {
                // Only this plan's coupon rows, counted before paging as in CouponTypes.
                var list = repository.t_vip_bd_plan_cert.AsNoTracking().Where(c => c.plan_no == planNo).ToList().Select(c => Map<VipBdMarketingCertDTO>(c)).ToList();
                total = list.Count;
                return Page(list, page, rows);
            }
        }

        public bool ApproveSheet(VipBdMarketingDTO dto, string operId, string operName, string branchNo, string branchName, out string errorInfo)
        {
            using (var repository = CreateRepository())
            {
                // The plan is found by dto.plan_no alone. The repository, with the set taken from
                // it, lives just for this call.
                return MarketingPlan.Approve(repository.t_vip_bd_plan_master, repository, dto.plan_no, operId, out errorInfo);
            }
        }

        public bool StopSheet(VipBdMarketingDTO dto, string operId, string operName, string branchNo, string branchName, out string errorInfo)
        {
            using (var repository = CreateRepository())
            {
                // Refused unless the plan exists, is approved and has no stop_date yet.
                return MarketingPlan.Stop(repository.t_vip_bd_plan_master, repository, dto.plan_no, operId, out errorInfo);
            }
        }

        public List<CouponTypeDTO> QueryCouponTypes(string query, int? page, int? rows, out int total, string areaNo, string branchNo, bool isArea)
        {
            using (var repository = CreateRepository())
            {
                // The same coupon lookup as the repurchase service.
                return MarketingPlan.CouponTypes(repository, query, page, rows, out total);
            }
        }
    }

    public partial class VipRepurchaseMarketingAppService
    {
        protected override VipRepurchaseMarketingDTO ToDTO(t_vip_repurchase_plan_master entity)
        {
            VipRepurchaseMarketingDTO dto = Map<VipRepurchaseMarketingDTO>(entity);
            dto.oper_id = entity.oper_man;
            dto.stop_flag = entity.stop_date.HasValue ? "1" : "0";
            return dto;
        }

        /// <summary>
        /// 购买设置 of a plan (t_vip_repurchase_plan_buyset) with the given is_out
        /// </summary>
        public List<VipRepurchaseMarketingBuySetDTO> LoadBuyDetail(string planNo, string isOut, int? page, int? rows, ref int total)
        {
            using (var repository = CreateRepository())
            {
                // is_out is compared exactly, so each call returns the rows of one is_out value
                // only.
                var list = repository.t_vip_repurchase_plan_buyset.AsNoTracking().Where(c => c.plan_no == planNo && c.is_out == isOut).ToList()
                    .Select(c => Map<VipRepurchaseMarketingBuySetDTO>(c)).ToList();
                total = list.Count;
                return Page(list, page, rows);
            }
        }

        /// <summary>
        /// 赠券明细 of a plan (t_vip_repurchase_plan_cert)
        /// </summary>
        public List<VipRepurchaseMarketingCertDTO> LoadCodeDetail(string planNo, int? page, int? rows, ref int total)
        {
            using (var repository = CreateRepository())
            {
                var list = repository.t_vip_repurchase_plan_cert.AsNoTracking().Where(c => c.plan_no == planNo).ToList()
                    .Select(c => Map<VipRepurchaseMarketingCertDTO>(c)).ToList();
                total = list.Count;
                return Page(list, page, rows);
            }
        }

        /// <summary>
        /// 计次明细 of a plan (t_vip_repurchase_plan_jc)
        /// </summary>
        public List<VipRepurchaseMarketingJCDTO> LoadStoredDetail(string planNo, int? page, int? rows, ref int total)
        {
            using (var repository = CreateRepository())
            {
                // The count-card plans tied to this repurchase plan, counted and paged as above.
                var list = repository.t_vip_repurchase_plan_jc.AsNoTracking().Where(c => c.plan_no == planNo).ToList()
                    .Select(c => Map<VipRepurchaseMarketingJCDTO>(c)).ToList();
                total = list.Count;
                return Page(list, page, rows);
            }
        }

        public bool ApproveSheet(VipRepurchaseMarketingDTO dto, string operId, string operName, string branchNo, string branchName, ref string errMsg)
        {
            using (var repository = CreateRepository())
            {
                // MarketingPlan always assigns its out message, so any value passed in through
                // errMsg is overwritten.
                return MarketingPlan.Approve(repository.t_vip_repurchase_plan_master, repository, dto.plan_no, operId, out errMsg);
            }
        }

        public bool StopSheet(VipRepurchaseMarketingDTO dto, string operId, string operName, string branchNo, string branchName, ref string errMsg)
        {
            using (var repository = CreateRepository())
            {
                return MarketingPlan.Stop(repository.t_vip_repurchase_plan_master, repository, dto.plan_no, operId, out errMsg);
            }
        }

        public List<CouponTypeDTO> QueryCouponTypes(string query, int? page, int? rows, ref int total, string areaNo, string branchNo, bool isArea)
        {
            using (var repository = CreateRepository())
            {
                return MarketingPlan.CouponTypes(repository, query, page, rows, out total);
            }
        }

        /// <summary>
        /// 导出: the plans under the filters, in the given columns, written to an Excel file.
        /// </summary>
        public bool Export(List<Expression<Func<VipRepurchaseMarketingDTO, bool>>> where, List<ExcelColumn> columns, Dictionary<string, JToken> varParam,
            Expression<Func<VipRepurchaseMarketingDTO, object>> orderBy, bool? asc, ref string filePath, ref string errorMsg)
        {
            int total;
            // No entity filters and null page and rows, so every plan that passes the DTO filters
            // is exported in the given order.
            List<VipRepurchaseMarketingDTO> list = LoadData(new List<Expression<Func<t_vip_repurchase_plan_master, bool>>>(), where, orderBy, asc, null, null, out total);
            System.Data.DataTable dt = ToDataTable(list);
            if (columns != null && columns.Count > 0)
            {
                // Keeps only the requested fields that exist as columns, in the requested order;
                // distinct false keeps duplicate rows.
                dt = new System.Data.DataView(dt).ToTable(false, columns.Select(c => c.field).Where(dt.Columns.Contains).ToArray());
            }
            // The path ExportTable gives back is returned through filePath.
            filePath = ExportTable(dt, "VipRepurchaseMarketing");
            return true;
        }
    }
}
