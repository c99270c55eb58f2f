using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Core
{
    /// <summary>
    /// 单据应用服务基类: reads a sheet's master and lines by sheet_no, lists masters as order rows
    /// and approves a sheet.
    /// </summary>
    public class BaseSheetAppService<TMasterDTO, TDetailDTO, TOrderDTO, TMasterEntity, TDetailEntity> : BaseAppService
        where TMasterDTO : class, new()
        where TDetailDTO : class, new()
        where TOrderDTO : class, new()
        where TMasterEntity : BaseSheetMaster, new()
        where TDetailEntity : BaseSheetDetail, new()
    {
        /// <summary>审核后打印 (系统设置)</summary>
        public virtual bool PrintAfterApprove
        {
            get { return new SysSettingService().PrintableAfterApprove(); }
        }
        /// <summary>保存后提示审核 (系统设置)</summary>
        public virtual bool PromptApproveAfterSave
        {
            get { return new SysSettingService().PromptApproveAfterSave(); }
        }
        /// <summary>数量/价格过大时不允许保存 (系统设置)</summary>
        public virtual bool InvalidSaveWhenLargeNum
        {
            get { return new SysSettingService().CannotSaveOnLargeQtyPrice(); }
        }
        /// <summary>打印门店: no setting names it, so off</summary>
        public virtual bool PrintBranch { get; set; }
        /// <summary>自动保存: no setting names it, so off</summary>
        public virtual bool AutoSave { get; set; }

        /// <summary>
        /// The domain rules checked before approval (014's validator of the sheet type); none when null.
        /// </summary>
        protected virtual ISheetValidator<TMasterEntity, TDetailEntity> Validator
        {
            get { return null; }
        }

        protected static Expression<Func<T, bool>> SheetNoIs<T>(string sheetNo)
        {
            var e = Expression.Parameter(typeof(T), "e");
            var body = Expression.Equal(Expression.Property(e, "sheet_no"), Expression.Constant(sheetNo, typeof(string)));
            return Expression.Lambda<Func<T, bool>>(body, e);
        }

        protected static Expression<Func<T, bool>> SheetNoIn<T>(List<string> sheetNos)
        {
            var e = Expression.Parameter(typeof(T), "e");
            var contains = typeof(List<string>).GetMethod("Contains");
            var body = Expression.Call(Expression.Constant(sheetNos), contains, Expression.Property(e, "sheet_no"));
            return Expression.Lambda<Func<T, bool>>(body, e);
        }

        public virtual TMasterDTO GetMaster(string sheetNo)
        {
            using (var repository = CreateRepository())
            {
                return Map<TMasterDTO>(repository.Set<TMasterEntity>().AsNoTracking().FirstOrDefault(SheetNoIs<TMasterEntity>(sheetNo)));
            }
        }

        public virtual List<TDetailDTO> GetDetails(List<string> sheetNos)
        {
            using (var repository = CreateRepository())
            {
                return repository.Set<TDetailEntity>().AsNoTracking().Where(SheetNoIn<TDetailEntity>(sheetNos)).ToList()
                    .Select(d => Map<TDetailDTO>(d)).ToList();
            }
        }

        /// <summary>
        /// One page of the lines of a sheet ordered by sort (row order when none); total counts
        /// all its lines.
        /// </summary>
        public virtual List<TDetailDTO> GetDetails(string sheetNo, int? page, int? rows, string sort, bool asc, out int total)
        {
            List<TDetailDTO> list = GetDetails(new List<string> { sheetNo });
            string key = string.IsNullOrEmpty(sort) || typeof(TDetailDTO).GetProperty(sort) == null ? "row_id" : sort;
            if (typeof(TDetailDTO).GetProperty(key) != null)
            {
                list = OrderList(list, d => GetValue(d, key), asc);
            }
            total = list.Count;
            return Page(list, page, rows);
        }

        /// <summary>
        /// 单据列表: masters under the filters, as order rows with the store and partner names;
        /// ordered by orderBy (newest oper_date first when none). total counts every match.
        /// </summary>
        public virtual List<TOrderDTO> GetOrders(List<Expression<Func<TMasterEntity, bool>>> wheres, int? page, int? rows,
            Expression<Func<TOrderDTO, object>> orderBy, bool asc, out int total)
        {
            using (var repository = CreateRepository())
            {
                IQueryable<TMasterEntity> query = repository.Set<TMasterEntity>().AsNoTracking();
                foreach (var where in wheres)
                {
                    query = query.Where(where);
                }
                List<TMasterEntity> masters = query.ToList();
                Dictionary<string, string> branchNames = repository.t_bd_branch_info.AsNoTracking()
                    .Select(b => new { b.branch_no, b.branch_name }).ToList()
                    .GroupBy(b => b.branch_no).ToDictionary(g => g.Key, g => g.First().branch_name);
                Dictionary<string, string> supNames = repository.t_bd_supcust_info.AsNoTracking()
                    .Select(s => new { s.supcust_no, s.sup_name }).ToList()
                    .GroupBy(s => s.supcust_no).ToDictionary(g => g.Key, g => g.First().sup_name);
                List<TOrderDTO> list = new List<TOrderDTO>();
                foreach (TMasterEntity master in masters)
                {
                    TOrderDTO dto = Map<TOrderDTO>(master);
                    SetValue(dto, "approved", Convert.ToString(GetValue(master, "approve_flag")) == "1");
                    string branchNo = GetValue(master, "branch_no") as string;
                    if (branchNo != null && branchNames.ContainsKey(branchNo))
                    {
                        SetValue(dto, "branch_name", branchNames[branchNo]);
                    }
                    string supNo = GetValue(master, "supcust_no") as string;
                    if (supNo != null && supNames.ContainsKey(supNo))
                    {
                        SetValue(dto, "sup_name", supNames[supNo]);
                    }
                    list.Add(dto);
                }
                list = orderBy != null ? OrderList(list, orderBy.Compile(), asc) : OrderList(list, d => GetValue(d, "oper_date"), false);
                total = list.Count;
                return Page(list, page, rows);
            }
        }

        /// <summary>
        /// 合计行: one line holding the sum of every decimal column of the lines.
        /// </summary>
        public virtual List<TDetailDTO> GetFooterDTO(List<TDetailDTO> details)
        {
            TDetailDTO footer = new TDetailDTO();
            foreach (PropertyInfo p in typeof(TDetailDTO).GetProperties())
            {
                if (p.CanWrite && (p.PropertyType == typeof(decimal) || p.PropertyType == typeof(decimal?))
                    && p.Name != "flow_id" && p.Name != "row_id")
                {
                    p.SetValue(footer, details.Sum(d => (decimal?)p.GetValue(d, null) ?? 0m), null);
                }
            }
            return new List<TDetailDTO> { footer };
        }

        /// <summary>
        /// 审核: checks the stored sheet against the validator of its type, then marks it approved
        /// by operId now and moves the stock of its lines (SheetStockService). Returns the master as stored, or null with the reason in message (and
        /// the failing lines in errors, the field to focus in focus).
        /// </summary>
        public virtual TMasterDTO ApproveSheet(TMasterDTO master, List<TDetailDTO> details, string operId, string operName,
            string branchNo, string branchName, out string message, DetailErrors errors, FocusHelper focus)
        {
            message = string.Empty;
            if (master == null)
            {
                message = "单据不存在！";
                return null;
            }
            string sheetNo = (string)GetValue(master, "sheet_no");
            using (var repository = CreateRepository())
            {
                TMasterEntity entity = repository.Set<TMasterEntity>().FirstOrDefault(SheetNoIs<TMasterEntity>(sheetNo));
                if (entity == null)
                {
                    message = string.Format("单据[{0}]不存在！", sheetNo);
                    return null;
                }
                if (Convert.ToString(GetValue(entity, "approve_flag")) == "1")
                {
                    message = string.Format("单据[{0}]已审核！", sheetNo);
                    return null;
                }
                List<TDetailEntity> detailEntities = repository.Set<TDetailEntity>().Where(SheetNoIs<TDetailEntity>(sheetNo)).ToList();
                if (detailEntities.Count == 0)
                {
                    message = string.Format("单据[{0}]没有明细！", sheetNo);
                    return null;
                }
                string err = string.Empty;
                if (Validator != null && !Validator.ValidateBeforeApprove(entity, detailEntities, ref err, focus, errors))
                {
                    message = err;
                    return null;
                }
                SetValue(entity, "approve_flag", "1");
                SetValue(entity, "confirm_man", operId);
                SetValue(entity, "work_date", DateTime.Now);
                repository.SaveChanges();
                foreach (var statement in SheetStockService.Statements(Convert.ToString(GetValue(entity, "trans_no")), sheetNo))
                {
                    repository.Database.ExecuteSqlCommand(statement.Key, statement.Value);
                }
                return Map<TMasterDTO>(entity);
            }
        }

        /// <summary>
        /// The lines of a sheet as a table, one column per detail DTO property.
        /// </summary>
        public virtual DataTable GetDetailTable(string sheetNo)
        {
            return ToDataTable(GetDetails(new List<string> { sheetNo }));
        }
    }

    /// <summary>
    /// 业务单据应用服务基类 (单据 + 商品选择)
    /// </summary>
    public partial class BaseBusinessAppService<TMasterDTO, TDetailDTO, TOrderDTO, TItemDTO, TMasterEntity, TDetailEntity>
        : BaseSheetAppService<TMasterDTO, TDetailDTO, TOrderDTO, TMasterEntity, TDetailEntity>
        where TMasterDTO : class, new()
        where TDetailDTO : class, new()
        where TOrderDTO : class, new()
        where TItemDTO : class, new()
        where TMasterEntity : BaseSheetMaster, new()
        where TDetailEntity : BaseSheetDetail, new()
    {
    }
}
