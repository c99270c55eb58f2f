using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 奶粉段位设定 (t_rm_vip_baby_milkstage): a milk formula stage and the baby's age range in months.
    /// </summary>
    public class MilkStageDefineDTO
    {
        public string milkstage_no { get; set; }
        public string milkstage_name { get; set; }
        public int start_month { get; set; }
        public int end_month { get; set; }
        public string oper_id { get; set; }
        public DateTime oper_date { get; set; }
    }

    /// <summary>
    /// 奶粉段位设定 list, as the item editor (商品档案录入) offers the stages.
    /// </summary>
    public class MilkStageDefineAppService : BaseAppService
    {
        /// <summary>The stages matching every filter, ordered (by number when no order is given), one page; total counts every match.</summary>
        public List<MilkStageDefineDTO> LoadData(List<Expression<Func<MilkStageDefineDTO, bool>>> wheres, Expression<Func<MilkStageDefineDTO, object>> orderBy,
            bool? asc, int? page, int? rows, ref int total)
        {
            using (var repository = CreateRepository())
            {
                IEnumerable<MilkStageDefineDTO> list = repository.t_rm_vip_baby_milkstage.AsNoTracking().ToList().Select(Map<MilkStageDefineDTO>);
                foreach (var where in wheres ?? new List<Expression<Func<MilkStageDefineDTO, bool>>>())
                {
                    list = list.Where(where.Compile());
                }
                List<MilkStageDefineDTO> result = orderBy == null ? list.OrderBy(d => d.milkstage_no).ToList() : OrderList(list.ToList(), orderBy.Compile(), asc ?? true);
                total = result.Count;
                return Page(result, page, rows);
            }
        }
    }
}
