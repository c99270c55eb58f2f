using System.Data.Entity;
using System.Linq;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Adm
{
    public partial class AuditBaseSetAppService
    {
        /// <summary>
        /// 是否开启审核权限: whether the audit project of the sheet type (t_au_project_master) is on.
        /// </summary>
        public bool GetAuGrantBySheetId(string sheetId)
        {
            using (var repository = CreateRepository())
            {
                return repository.Set<t_au_project_master>().AsNoTracking().Any(p => p.sheet_id == sheetId && p.is_audited == "1");
            }
        }
    }
}
