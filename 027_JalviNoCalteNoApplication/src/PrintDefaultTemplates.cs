using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Application
{
    /// <summary>
    /// 打印模板默认列: the columns of a page's default print template (t_sys_print_template with isDefault '1',
    /// else its first one; its columns are the t_sys_print_column_setting rows whose temp_no is the template's
    /// flow_id), copied out so that the caller can build the page's base template (temp_no -1) from them.
    /// </summary>
    public static class PrintDefaultTemplates
    {
        public class ReportColumn
        {
            public string field { get; set; }
            public string title { get; set; }
            public bool hidden { get; set; }
            public int? width { get; set; }
            public int? orderIndex { get; set; }
        }

        public static List<ReportColumn> CloneDefaultReportColumns(string page_id)
        {
            using (var db = new EvmetorRepository())
            {
                var template = db.t_sys_print_template.Where(t => t.page_id == page_id)
                    .OrderByDescending(t => t.isDefault == "1").ThenBy(t => t.flow_id).FirstOrDefault();
                if (template == null)
                {
                    return new List<ReportColumn>();
                }
                return db.t_sys_print_column_setting.Where(c => c.page_id == page_id && c.temp_no == template.flow_id)
                    .OrderBy(c => c.orderIndex).ToList()
                    .Select(c => new ReportColumn
                    {
                        field = c.field,
                        title = c.title,
                        hidden = c.hidden == "1" || c.hidden == "true",
                        width = c.width,
                        orderIndex = c.orderIndex
                    }).ToList();
            }
        }
    }
}
