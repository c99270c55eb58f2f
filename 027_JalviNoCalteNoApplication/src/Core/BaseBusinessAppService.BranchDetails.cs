using System;
using System.Collections.Generic;
using System.Linq;

namespace JalviNo.CalteNo.Application.Core
{
    public partial class BaseBusinessAppService<TMasterDTO, TDetailDTO, TOrderDTO, TItemDTO, TMasterEntity, TDetailEntity>
    {
        /// <summary>
        /// One page of the lines of a sheet that belong to branchNo (lines whose branch_no starts
        /// with it; all lines when the detail has no branch column).
        /// </summary>
        public virtual List<TDetailDTO> GetDetails(string sheetNo, string branchNo, int? page, int? rows, string sort, bool asc, out int total)
        {
            List<TDetailDTO> list = GetDetails(sheetNo, null, null, sort, asc, out total);
            if (typeof(TDetailDTO).GetProperty("branch_no") != null)
            {
                list = list.Where(d => Convert.ToString(GetValue(d, "branch_no")).StartsWith(branchNo)).ToList();
            }
            total = list.Count;
            return Page(list, page, rows);
        }
    }
}
