using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EVMETOR.WebControl
{
    /// <summary>
    /// 数据表格: the site's grid. The page gives it its rows in DtSource (kept in view state across posts) and
    /// shows them with DataTableBing(), which first raises Bind so the page can query them again.
    /// - Paging: CurrentPageIndex and PageSize ask for a page; when the page's query returns one page and the
    ///   total in RowCount, DtSource holds that page; otherwise the grid shows that page of DtSource. The pager
    ///   under the table posts "Page$n"; before the page changes PageDataUpdate hands the current rows to the
    ///   page, which may refuse the change.
    /// - Sorting: a header click keeps the column and direction in Attributes["SortExpression"] and
    ///   Attributes["SortDirection"] (ASC/DESC), which the page's query reads, and binds again from page 1;
    ///   with no Bind handler the grid sorts DtSource itself.
    /// - Totals: columns with IsSum show SumDec in the footer row; the grid sums DtSource itself unless it holds
    ///   one page of a larger result, whose totals the page's query gives (ColumnsSetting.SetDicSum).
    /// - Editing: while IsEidt, the edit columns' cells are inputs; each cell the user changed is written to its
    ///   DtSource row and raised as CellEdit, and IsChange is set.
    /// </summary>
    [ToolboxData("<{0}:GridViewEx runat=server></{0}:GridViewEx>")]
    public class GridViewEx : GridView
    {
        public delegate void BindEventHandler();

        public delegate bool PageDataUpdateEventHandler(DataTable pageData);

        public delegate void GridCellEndEditEventHandler(object sender, GridViewCellEventArgs e);

        /// <summary>Raised by DataTableBing, paging and sorting before the rows are bound: the page queries DtSource.</summary>
        public event BindEventHandler Bind;

        /// <summary>Raised before the page or the sort changes, with DtSource; false keeps the current page.</summary>
        public event PageDataUpdateEventHandler PageDataUpdate;

        /// <summary>Raised for each cell the user changed.</summary>
        public event GridCellEndEditEventHandler CellEdit;

        private bool _inCreateChildControls;
        private bool _editStopped;
        // DtSource set since the grid last bound (a page's query, sort or paging handler that sets it outside DataTableBing)
        private bool _sourcePending;
        // BindSource is binding (it sets RowCount itself)
        private bool _bindingSource;

        public GridViewEx()
        {
            ShowHeaderWhenEmpty = true;
        }

        public DataTable DtSource
        {
            get { return ViewState["DtSource"] as DataTable; }
            set
            {
                ViewState["DtSource"] = value;
                _sourcePending = true;
            }
        }

        public int CurrentPageIndex
        {
            get { return DataFieldState.Get(ViewState, "CurrentPageIndex", 0); }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        /// <summary>All rows of the result. Set by the page when its query returns one page; else the rows of DtSource, or of the page's own DataBind.</summary>
        public int RowCount
        {
            get { return DataFieldState.Get(ViewState, "RowCount", 0); }
            set
            {
                ViewState["RowCount"] = value;
                ViewState["RowCountGiven"] = true;
            }
        }

        /// <summary>Whether the edit columns show inputs.</summary>
        public bool IsEidt
        {
            get { return DataFieldState.Get(ViewState, "IsEidt", true); }
            set { ViewState["IsEidt"] = value; }
        }

        /// <summary>Set when a cell was changed; the page clears it once it has saved the rows.</summary>
        public bool IsChange
        {
            get { return DataFieldState.Get(ViewState, "IsChange", false); }
            set { ViewState["IsChange"] = value; }
        }

        /// <summary>The DtSource column whose emptiness marks a row to drop before saving.</summary>
        public string DeleteFlagColName
        {
            get { return DataFieldState.Get(ViewState, "DeleteFlagColName", string.Empty); }
            set { ViewState["DeleteFlagColName"] = value; }
        }

        /// <summary>The client function a row click calls with the row's id (the pages add it in RowDataBound).</summary>
        public string RowClentClick
        {
            get { return DataFieldState.Get(ViewState, "RowClentClick", string.Empty); }
            set { ViewState["RowClentClick"] = value; }
        }

        /// <summary>The row class the pages' row scripts restore when the mouse leaves a row.</summary>
        public string CssClassMouseOut
        {
            get { return DataFieldState.Get(ViewState, "CssClassMouseOut", string.Empty); }
            set { ViewState["CssClassMouseOut"] = value; }
        }

        /// <summary>Client script run before a pager link posts.</summary>
        public string PageButtenClick
        {
            get { return DataFieldState.Get(ViewState, "PageButtenClick", string.Empty); }
            set { ViewState["PageButtenClick"] = value; }
        }

        /// <summary>Whether the page fixes the grid's header under its title bar (the pages register the script).</summary>
        public bool IsRootHeader
        {
            get { return DataFieldState.Get(ViewState, "IsRootHeader", false); }
            set { ViewState["IsRootHeader"] = value; }
        }

        /// <summary>On by default. The grid pages by itself, so GridView's own paging stays out of the rows it creates.</summary>
        public override bool AllowPaging
        {
            get { return !_inCreateChildControls && DataFieldState.Get(ViewState, "AllowPagingEx", true); }
            set { ViewState["AllowPagingEx"] = value; }
        }

        /// <summary>The number of the first shown row within the whole result, less one.</summary>
        public int BoundOffset
        {
            get { return DataFieldState.Get(ViewState, "BoundOffset", 0); }
        }

        private bool Paged
        {
            get { return AllowPaging && PageSize > 0; }
        }

        private int PageTotal
        {
            get { return Paged ? Math.Max(1, (RowCount + PageSize - 1) / PageSize) : 1; }
        }

        /// <summary>Raises Bind, then shows DtSource.</summary>
        public void DataTableBing()
        {
            BindEventHandler handler = Bind;
            if (handler != null)
                handler();
            BindSource(false);
        }

        /// <summary>Sums the IsSum columns over DtSource and shows it again.</summary>
        public void DataSumRefresh()
        {
            BindSource(true);
        }

        /// <summary>Empties DtSource (keeping its columns, or one text column per grid column) and shows it.</summary>
        public void ResetEmptyData()
        {
            DataTable empty = DtSource != null ? DtSource.Clone() : new DataTable();
            if (DtSource == null)
            {
                foreach (DataControlField field in Columns)
                {
                    string name = DataColumnOf(field);
                    if (!string.IsNullOrEmpty(name) && !empty.Columns.Contains(name))
                        empty.Columns.Add(name, typeof(string));
                }
            }
            DtSource = empty;
            ViewState.Remove("RowCountGiven");
            CurrentPageIndex = 0;
            BindSource(true);
        }

        public int GetColIndex(string colName)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                IDataField field = Columns[i] as IDataField;
                if (field != null && field.ColName == colName)
                    return i;
            }
            return -1;
        }

        public DataControlField GetColumn(string colName)
        {
            int index = GetColIndex(colName);
            return index < 0 ? null : Columns[index];
        }

        public bool CheckExistsColName(string colName)
        {
            return DtSource != null && DtSource.Columns.Contains(colName);
        }

        private void BindSource(bool sumHere)
        {
            DataTable table = DtSource;
            System.Collections.IEnumerable rows = null;
            int offset = 0;
            if (table != null)
            {
                DataView view = table.DefaultView;
                bool serverPaged = ViewState["RowCountGiven"] != null && RowCount > view.Count;
                if (!serverPaged)
                    ViewState["RowCount"] = view.Count;
                int page = Math.Max(0, Math.Min(CurrentPageIndex, PageTotal - 1));
                CurrentPageIndex = page;
                offset = Paged ? page * PageSize : 0;
                rows = view;
                if (!serverPaged && Paged)
                {
                    // This page of DtSource; PagedDataSource keeps the view's columns for the grid.
                    PagedDataSource pageRows = new PagedDataSource();
                    pageRows.DataSource = view;
                    pageRows.AllowPaging = true;
                    pageRows.PageSize = PageSize;
                    pageRows.CurrentPageIndex = page;
                    rows = pageRows;
                }
                ViewState["SourceFirst"] = serverPaged ? 0 : offset;
                if (sumHere || !serverPaged)
                    SumColumns(view);
            }
            else
            {
                ViewState["RowCount"] = 0;
            }
            ViewState["BoundOffset"] = offset;
            foreach (DataControlField field in Columns)
            {
                IDataField dataField = field as IDataField;
                if (dataField != null && dataField.IsSum)
                    ShowFooter = true;
            }
            DataSource = rows;
            _bindingSource = true;
            base.DataBind();
            _bindingSource = false;
            _sourcePending = false;
        }

        private void SumColumns(DataView view)
        {
            foreach (DataControlField field in Columns)
            {
                IDataField dataField = field as IDataField;
                if (dataField == null || !dataField.IsSum || !view.Table.Columns.Contains(dataField.ColName))
                    continue;
                decimal sum = 0m;
                foreach (DataRowView row in view)
                {
                    decimal value;
                    if (decimal.TryParse(Convert.ToString(row[dataField.ColName], CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                        sum += value;
                }
                dataField.SumDec = sum;
            }
        }

        private static string DataColumnOf(DataControlField field)
        {
            EditClickReadonlyCellField readonlyField = field as EditClickReadonlyCellField;
            if (readonlyField != null && !string.IsNullOrEmpty(readonlyField.DataTextField))
                return readonlyField.DataTextField;
            BoundField bound = field as BoundField;
            if (bound != null)
                return bound.DataField;
            HyperLinkField link = field as HyperLinkField;
            if (link != null)
                return link.DataTextField;
            IDataField dataField = field as IDataField;
            return dataField != null ? dataField.ColName : null;
        }

        protected override int CreateChildControls(System.Collections.IEnumerable dataSource, bool dataBinding)
        {
            _inCreateChildControls = true;
            try
            {
                return base.CreateChildControls(dataSource, dataBinding);
            }
            finally
            {
                _inCreateChildControls = false;
            }
        }

        /// <summary>After the page's own DataSource and DataBind, RowCount is the rows it bound.</summary>
        protected override void OnDataBound(EventArgs e)
        {
            if (!_bindingSource)
                ViewState["RowCount"] = Rows.Count;
            base.OnDataBound(e);
        }

        protected override void OnRowDataBound(GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                for (int i = 0; i < Columns.Count && i < e.Row.Cells.Count; i++)
                {
                    IDataField field = Columns[i] as IDataField;
                    if (field != null && field.IsSum)
                        e.Row.Cells[i].Text = HttpUtility.HtmlEncode(DataFieldState.Format(field.SumDec, field.GlobalFormatString));
                }
            }
            base.OnRowDataBound(e);
        }

        /// <summary>The DtSource row shown in the grid's row rowIndex.</summary>
        private DataRow SourceRow(int rowIndex)
        {
            DataTable table = DtSource;
            if (table == null || rowIndex < 0)
                return null;
            int index = DataFieldState.Get(ViewState, "SourceFirst", 0) + rowIndex;
            DataView view = table.DefaultView;
            return index < view.Count ? view[index].Row : null;
        }

        private string DataColumnOfCell(DataControlFieldCell cell)
        {
            string name = DataColumnOf(cell.ContainingField);
            return DtSource != null && !string.IsNullOrEmpty(name) && DtSource.Columns.Contains(name) ? name : null;
        }

        /// <summary>The value a cell's DtSource row holds for the cell's column.</summary>
        internal object CellValue(DataControlFieldCell cell)
        {
            GridViewRow row = cell.NamingContainer as GridViewRow;
            DataRow source = row == null ? null : SourceRow(row.RowIndex);
            string column = DataColumnOfCell(cell);
            return source == null || column == null ? null : source[column];
        }

        /// <summary>
        /// A cell the user changed: writes the value into its DtSource row and raises CellEdit. False when the
        /// value was not taken (it does not fit the column, or the handler cancelled it), so the cell shows the
        /// row's value again.
        /// </summary>
        internal bool OnCellValueChanged(DataControlFieldCell cell, object input)
        {
            if (_editStopped)
                return true;
            GridViewRow gridRow = cell.NamingContainer as GridViewRow;
            DataRow row = gridRow == null ? null : SourceRow(gridRow.RowIndex);
            string column = DataColumnOfCell(cell);
            if (row == null || column == null)
                return true;
            object newValue;
            if (!TryConvert(input, DtSource.Columns[column].DataType, out newValue))
                return false;
            object oldValue = row[column];
            row[column] = newValue;
            GridViewCellEventArgs e = new GridViewCellEventArgs(row, column, Columns.IndexOf(cell.ContainingField), gridRow.RowIndex, oldValue);
            GridCellEndEditEventHandler handler = CellEdit;
            if (handler != null)
                handler(this, e);
            if (e.BreakNow)
                _editStopped = true;
            if (e.Cancel)
            {
                row[column] = oldValue;
                return false;
            }
            IsChange = true;
            // the handler may fill other cells of the row (an item's name for its number): shown at PreRender;
            // without one the posted rows already hold the edit and keep the page's own controls (ticks, moved cells)
            if (handler != null)
                _sourcePending = true;
            return true;
        }

        private static bool TryConvert(object input, Type type, out object value)
        {
            value = DBNull.Value;
            if (input is bool)
            {
                bool check = (bool)input;
                if (type == typeof(bool))
                    value = check;
                else if (type == typeof(string))
                    value = check ? "1" : "0";
                else
                    value = Convert.ChangeType(check ? 1 : 0, type, CultureInfo.InvariantCulture);
                return true;
            }
            string text = Convert.ToString(input, CultureInfo.CurrentCulture);
            if (type == typeof(string))
            {
                value = text;
                return true;
            }
            if (string.IsNullOrEmpty(text.Trim()))
                return true;
            if (type == typeof(decimal) || type == typeof(double) || type == typeof(float) || type == typeof(int)
                || type == typeof(long) || type == typeof(short) || type == typeof(byte))
            {
                decimal number;
                if (!decimal.TryParse(text.Trim().TrimEnd('%'), NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                    return false;
                try
                {
                    value = Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
                    return true;
                }
                catch (OverflowException)
                {
                    return false;
                }
            }
            if (type == typeof(DateTime))
            {
                DateTime date;
                if (!DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                    return false;
                value = date;
                return true;
            }
            try
            {
                value = Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
        }

        /// <summary>Asks the page to keep the current rows before the page or the sort changes.</summary>
        private bool KeepPageData()
        {
            PageDataUpdateEventHandler handler = PageDataUpdate;
            return handler == null || handler(DtSource);
        }

        private void ChangePage(int pageIndex)
        {
            if (!KeepPageData())
                return;
            CurrentPageIndex = pageIndex;
            DataTableBing();
        }

        private void ChangeSort(string sortExpression)
        {
            if (string.IsNullOrEmpty(sortExpression) || !KeepPageData())
                return;
            string direction = Attributes["SortExpression"] == sortExpression && Attributes["SortDirection"] == "ASC" ? "DESC" : "ASC";
            Attributes["SortExpression"] = sortExpression;
            Attributes["SortDirection"] = direction;
            CurrentPageIndex = 0;
            if (Bind == null && DtSource != null && DtSource.Columns.Contains(sortExpression))
            {
                DataView view = DtSource.DefaultView;
                view.Sort = "[" + sortExpression + "] " + direction;
                DtSource = view.ToTable();
            }
            DataTableBing();
        }

        protected override void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument != null && eventArgument.StartsWith("Page$", StringComparison.Ordinal))
            {
                int page;
                if (int.TryParse(eventArgument.Substring(5), NumberStyles.Integer, CultureInfo.InvariantCulture, out page))
                    ChangePage(page - 1);
                return;
            }
            if (eventArgument != null && eventArgument.StartsWith("Sort$", StringComparison.Ordinal))
            {
                ChangeSort(eventArgument.Substring(5));
                return;
            }
            base.RaisePostBackEvent(eventArgument);
        }

        protected override bool OnBubbleEvent(object source, EventArgs e)
        {
            CommandEventArgs command = e as CommandEventArgs;
            if (command != null && command.CommandName == "Sort")
            {
                ChangeSort(Convert.ToString(command.CommandArgument, CultureInfo.InvariantCulture));
                return true;
            }
            return base.OnBubbleEvent(source, e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            if (_sourcePending)
                BindSource(false);
            base.OnPreRender(e);
            if (Page != null && DtSource != null && Paged)
                Page.ClientScript.GetPostBackEventReference(this, string.Empty);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            if (DtSource == null || !Paged)
                return;
            int page = CurrentPageIndex;
            int total = PageTotal;
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "GridViewExPager");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(HttpUtility.HtmlEncode(string.Format(CultureInfo.InvariantCulture, "共{0}条 第{1}/{2}页 ", RowCount, page + 1, total)));
            RenderPagerLink(writer, "首页", 0, page > 0);
            RenderPagerLink(writer, "上一页", page - 1, page > 0);
            RenderPagerLink(writer, "下一页", page + 1, page < total - 1);
            RenderPagerLink(writer, "末页", total - 1, page < total - 1);
            writer.RenderEndTag();
        }

        private void RenderPagerLink(HtmlTextWriter writer, string text, int pageIndex, bool enabled)
        {
            if (enabled && Page != null)
            {
                if (!string.IsNullOrEmpty(PageButtenClick))
                    writer.AddAttribute(HtmlTextWriterAttribute.Onclick, PageButtenClick);
                writer.AddAttribute(HtmlTextWriterAttribute.Href,
                    Page.ClientScript.GetPostBackClientHyperlink(this, "Page$" + (pageIndex + 1).ToString(CultureInfo.InvariantCulture)));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
            }
            else
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
            }
            writer.Write(HttpUtility.HtmlEncode(text));
            writer.RenderEndTag();
            writer.Write(" ");
        }
    }
}
