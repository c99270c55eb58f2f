using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 列设置 t_sys_columns: one row per page (frm_id), grid (table_id) and operator; each col_* holds
    /// the grid's columns as a list joined with '&amp;'.
    /// </summary>
    [Serializable]
    public class t_sys_columns : JalviNo.CalteNo.Entity.t_sys_columns
    {
        public string frm_id { get; set; }

        public string frm_name { get; set; }

        public int table_id { get; set; }

        public string oper_id { get; set; }

        public DateTime? oper_date { get; set; }

        public string col_id { get; set; }

        public string col_name { get; set; }

        public string col_defname { get; set; }

        public string col_visible { get; set; }

        public string col_defvisible { get; set; }

        public string prt_visible { get; set; }

        public string col_width { get; set; }

        public string col_defwidth { get; set; }

        public string col_order { get; set; }

        public string col_flag { get; set; }

        public string col_format { get; set; }

        public int page_size { get; set; }

        public int def_page_size { get; set; }
    }
}
