/*
 * Reads and writes two kinds of per-operator page settings through DBHelper: grid column layouts
 * in t_sys_columns, keyed by frm_id, table_id and oper_id, and print settings in t_sys_print_set.
 * Column rows are written from a t_sys_columns model, and Params turns its fields into one shared
 * parameter set, so Insert, Update and UpDatePart differ only in which columns their SQL names.
 * Exists lets a caller choose between Insert and an update. CopyColumnsSet and InsertPro build
 * lists of statements and pass them to DBHelper.ExecuteSqlTran in one call, and each list puts a
 * delete of the old rows before the inserts of the new ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 列设置: each operator's layout of a page's grid (t_sys_columns) and the print settings of a page
    /// (t_sys_print_set: report title, amount in words, three footers).
    /// </summary>
    public class SYSColumnsBll
    {
        /// <summary>
        /// The parameter names the print settings stand for, in the order the setting page sends them.
        /// </summary>
        private static readonly string[] PrintTitleIds = { "print_title", "t_summary", "t_footer_1", "t_footer_2", "t_footer_3" };

        /// <summary>
        /// Filters on all three key columns that Exists, Update and UpDatePart also use, so it
        /// returns the row those methods act on; an empty table means no layout is saved for that
        /// operator and grid.
        /// </summary>
        public DataTable GetSingleData(string frmId, int tableId, string operId)
        {
            return DBHelper.GetData("select * from t_sys_columns where frm_id = @frm_id and table_id = @table_id and oper_id = @oper_id",
                new SqlParameter("@frm_id", frmId), new SqlParameter("@table_id", tableId), new SqlParameter("@oper_id", operId));
        }

        /// <summary>
        /// Counts rows with the model's frm_id, table_id and oper_id; any count above zero means a
        /// layout is already saved, which lets a caller pick Update over Insert.
        /// </summary>
        public bool Exists(t_sys_columns model)
        {
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) from t_sys_columns where frm_id = @frm_id and table_id = @table_id and oper_id = @oper_id",
                new SqlParameter("@frm_id", model.frm_id), new SqlParameter("@table_id", model.table_id), new SqlParameter("@oper_id", model.oper_id))) > 0;
        }

        /// <summary>
        /// Writes all eighteen columns from Params and returns true when at least one row was
        /// added.
        /// </summary>
        public bool Insert(t_sys_columns model)
        {
            return DBHelper.ExecuteSql("insert into t_sys_columns (frm_id, frm_name, table_id, oper_id, oper_date, col_id, col_name, col_defname, col_visible, col_defvisible, prt_visible, "
                + "col_width, col_defwidth, col_order, col_flag, col_format, page_size, def_page_size) values (@frm_id, @frm_name, @table_id, @oper_id, @oper_date, @col_id, "
                + "@col_name, @col_defname, @col_visible, @col_defvisible, @prt_visible, @col_width, @col_defwidth, @col_order, @col_flag, @col_format, @page_size, @def_page_size)",
                Params(model)) > 0;
        }

        /// <summary>
        /// Saves the whole layout, the default (def) columns with it.
        /// </summary>
        public bool Update(t_sys_columns model)
        {
            // Overwrites every non-key column, so the model must carry the full layout; the three
            // key columns appear only in the where clause, so a layout cannot be moved to another
            // page or operator here.
            return DBHelper.ExecuteSql("update t_sys_columns set frm_name = @frm_name, oper_date = @oper_date, col_id = @col_id, col_name = @col_name, col_defname = @col_defname, "
                + "col_visible = @col_visible, col_defvisible = @col_defvisible, prt_visible = @prt_visible, col_width = @col_width, col_defwidth = @col_defwidth, "
                + "col_order = @col_order, col_flag = @col_flag, col_format = @col_format, page_size = @page_size, def_page_size = @def_page_size "
                + "where frm_id = @frm_id and table_id = @table_id and oper_id = @oper_id", Params(model)) > 0;
        }

        /// <summary>
        /// Refreshes the declared defaults (the def columns) and keeps the operator's own layout.
        /// </summary>
        public bool UpDatePart(t_sys_columns model)
        {
            // Touches only oper_date, the def columns, col_flag and col_format, so col_name,
            // col_visible, col_width, col_order and page_size keep the values the operator set;
            // the other parameters from Params go unreferenced.
            return DBHelper.ExecuteSql("update t_sys_columns set oper_date = @oper_date, col_defname = @col_defname, col_defvisible = @col_defvisible, "
                + "col_defwidth = @col_defwidth, col_flag = @col_flag, col_format = @col_format, def_page_size = @def_page_size "
                + "where frm_id = @frm_id and table_id = @table_id and oper_id = @oper_id", Params(model)) > 0;
        }

        /// <summary>
        /// Builds the one parameter set shared by Insert, Update and UpDatePart, with two
        /// fallbacks: a null oper_date becomes the current time, and a null prt_visible takes
        /// col_visible, so printing follows the screen unless set apart; e.g. col_visible 1 with
        /// prt_visible null saves prt_visible 1.
        /// </summary>
        private static SqlParameter[] Params(t_sys_columns model)
        {
            return new[]
            {
                new SqlParameter("@frm_id", model.frm_id),
                new SqlParameter("@table_id", model.table_id),
                new SqlParameter("@oper_id", model.oper_id),
                new SqlParameter("@oper_date", (object)model.oper_date ?? DateTime.Now),
                new SqlParameter("@col_id", model.col_id),
                new SqlParameter("@col_name", model.col_name),
                new SqlParameter("@col_visible", model.col_visible),
                new SqlParameter("@col_width", model.col_width),
                new SqlParameter("@col_order", model.col_order),
                new SqlParameter("@col_flag", model.col_flag),
                new SqlParameter("@col_format", model.col_format),
                new SqlParameter("@page_size", model.page_size),
                new SqlParameter("@frm_name", model.frm_name),
                new SqlParameter("@col_defname", model.col_defname),
                new SqlParameter("@col_defvisible", model.col_defvisible),
                new SqlParameter("@prt_visible", model.prt_visible ?? model.col_visible),
                new SqlParameter("@col_defwidth", model.col_defwidth),
                new SqlParameter("@def_page_size", model.def_page_size),
            };
        }

        /// <summary>
        /// Gives each target operator the source operator's layouts of every page, in place of their own.
        /// </summary>
        public bool CopyColumnsSet(string srcOperId, string[] operIds)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (string operId in operIds)
            {
                // Blank ids are skipped, and so is the source itself, because its delete would
                // empty the rows that the following insert copies from.
                if (string.IsNullOrEmpty(operId) || operId == srcOperId)
                {
                    continue;
                }
                // Each target first loses its layouts on every page, so the copied rows do not sit
                // beside its old ones.
                statements.Add(new KeyValuePair<string, SqlParameter[]>("delete from t_sys_columns where oper_id = @oper_id",
                    new[] { new SqlParameter("@oper_id", operId) }));
                // Copies each source row, replacing oper_id with the target and oper_date with the
                // current time; every other column, the def ones included, is taken as it is.
                statements.Add(new KeyValuePair<string, SqlParameter[]>("insert into t_sys_columns (frm_id, frm_name, table_id, oper_id, oper_date, col_id, col_name, col_defname, "
                    + "col_visible, col_defvisible, prt_visible, col_width, col_defwidth, col_order, col_flag, col_format, page_size, def_page_size) "
                    + "select frm_id, frm_name, table_id, @oper_id, @oper_date, col_id, col_name, col_defname, col_visible, col_defvisible, prt_visible, col_width, "
                    + "col_defwidth, col_order, col_flag, col_format, page_size, def_page_size from t_sys_columns where oper_id = @src_oper_id",
                    new[] { new SqlParameter("@oper_id", operId), new SqlParameter("@oper_date", DateTime.Now), new SqlParameter("@src_oper_id", srcOperId) }));
            }
            // All statements go to DBHelper.ExecuteSqlTran in one list, in the order built: for
            // each target, the delete and then the copy.
            DBHelper.ExecuteSqlTran(statements);
            return true;
        }

        /// <summary>
        /// The print settings of a page's grid for the operator, in print order; titleId picks one of them
        /// (print_title, t_summary, t_footer_1 ...), empty gives all.
        /// </summary>
        public DataTable GetPrintSet(string frmId, string operId, string titleId, string tableId)
        {
            // An empty @title_id makes the first test true and returns every setting of the grid;
            // any other value returns only the row with that title_id. Null operId and tableId are
            // sent as empty strings.
            return DBHelper.GetData("select * from t_sys_print_set where frm_id = @frm_id and oper_id = @oper_id and table_id = @table_id "
                + "and (@title_id = '' or title_id = @title_id) order by print_order",
                new SqlParameter("@frm_id", frmId), new SqlParameter("@oper_id", operId ?? string.Empty),
                new SqlParameter("@table_id", tableId ?? string.Empty), new SqlParameter("@title_id", titleId ?? string.Empty));
        }

        /// <summary>
        /// Saves the print settings the setting page sends: items joined with '#', each
        /// "display_flag$name$text$table_id", in the order of PrintTitleIds. The operator's earlier
        /// settings of that grid are replaced.
        /// </summary>
        public bool InsertPro(string values, string frmId, string operId)
        {
            // Empty items from doubled or trailing '#' are dropped before positions are counted.
            string[] items = (values ?? string.Empty).Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            // An item's position picks its title id, and items past the fifth are ignored.
            for (int i = 0; i < items.Length && i < PrintTitleIds.Length; i++)
            {
                string[] parts = items[i].Split('$');
                // An item with fewer than four '$' parts is skipped and saves nothing.
                if (parts.Length < 4)
                {
                    continue;
                }
                // table_id is read from the last part. Example: "1$Title$Sales list$2" at position
                // 0 gives display_flag 1, title_name Title, title_text Sales list, table_id 2,
                // title_id print_title and print_order 0.
                string tableId = parts[parts.Length - 1];
                // The delete is queued once, ahead of the first item's insert, so the operator's
                // settings for that grid are cleared before the new rows go in.
                if (i == 0)
                {
                    statements.Add(new KeyValuePair<string, SqlParameter[]>("delete from t_sys_print_set where frm_id = @frm_id and oper_id = @oper_id and table_id = @table_id",
                        new[] { new SqlParameter("@frm_id", frmId), new SqlParameter("@oper_id", operId), new SqlParameter("@table_id", tableId) }));
                }
                statements.Add(new KeyValuePair<string, SqlParameter[]>("insert into t_sys_print_set (frm_id, oper_id, table_id, title_id, title_name, title_text, display_flag, print_order) "
                    + "values (@frm_id, @oper_id, @table_id, @title_id, @title_name, @title_text, @display_flag, @print_order)",
                    new[]
                    {
                        new SqlParameter("@frm_id", frmId), new SqlParameter("@oper_id", operId), new SqlParameter("@table_id", tableId),
                        new SqlParameter("@title_id", PrintTitleIds[i]), new SqlParameter("@title_name", parts[1]), new SqlParameter("@title_text", parts[2]),
                        new SqlParameter("@display_flag", parts[0]), new SqlParameter("@print_order", i)
                    }));
            }
            return DBHelper.ExecuteSqlTran(statements) > 0;
        }
    }
}
