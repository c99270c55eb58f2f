/*
 * Maps per-user grid column layouts between a GridViewEx and one stored settings row in which each
 * per-column attribute is packed into an '&'-terminated string such as "a&b&". TransToView unpacks
 * that row into one row per column. GetSettings applies the unpacked row to the grid.
 * DefaultSettings and CheckSettings rebuild the packed strings from the grid and write them back
 * through SYSColumnsBll. GetPagingModel and SetPagingModel carry page, sort and sum data between
 * grid and PagingBase, and SetGeneralColunms applies session price rights and display formats.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing.Printing;
using EVMETOR.Common;
using EVMETOR.WebControlNew;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System.Collections.Generic;
/// <summary>
/// ColumnsSetting 的摘要说明
/// </summary>
public static class ColumnsSetting
{
    /// <summary>
    /// Applies the stored layout only when it matches the grid. Otherwise the method returns and
    /// the grid keeps its designed columns. Every column is expected to implement IDataField,
    /// because the result of the as-cast is dereferenced without a null check.
    /// </summary>
    public static void GetSettings(string frmId, int tableId, string operId, GridViewEx gvList)
    {
        if (gvList == null)
            return;
        if (gvList.Columns.Count == 0)
            return;
        SYSColumnsBll columns=new SYSColumnsBll();
        // GetSingleData returns the raw packed row or rows. TransToView yields null unless exactly
        // one row comes back and every packed string has the same number of segments.
        DataTable dt = columns.GetSingleData(frmId, tableId, operId);
        DataTable table = TransToView(dt, false, false);
        string strOrder = string.Empty;
        if (table == null)
        {
            return;
        }
        // Together with the FindCol loop below, this requires the stored list and the grid to have
        // the same length and every grid ColName to appear among the stored ids. If either check
        // fails, the method returns silently.
        if (table.Rows.Count != gvList.Columns.Count)
        {
            return;
        }
        foreach (DataControlField dfCol in gvList.Columns)
        {
            IDataField datafield=dfCol as IDataField;
            if (string.IsNullOrEmpty(datafield.ColName))
                throw (new Exception("列标志必须设置!"));
            else
                if (!FindCol(table, datafield.ColName))
                {
                    return;
                }
        }
        // The page size is read from the raw packed row, not the unpacked table, and int.Parse
        // throws on empty or non-numeric text.
        gvList.PageSize = int.Parse(dt.Rows[0]["page_size"].ToString());
        string colid = string.Empty;
        List<DataControlField> list = new List<DataControlField>();
        // Rows follow the segment order of the stored col_id string, since TransToView is called
        // with defAll false and so does not sort by col_order. That segment order becomes the
        // grid's display order.
        foreach (DataRow dr in table.Rows)
        {
            colid = dr["col_id"].ToString().Trim();
            DataControlField dfCol = gvList.GetColumn(colid);
            if (dfCol == null)
                throw (new Exception("列属性[ColName]必须设置！"));
            string colName = dr["col_name"].ToString().Trim();
            dfCol.HeaderText = colName;
            // An empty stored width falls back to 100, which Unit takes as 100 pixels. Otherwise
            // text such as "120" or "15%" is parsed by Unit.Parse.
            if (string.IsNullOrEmpty(dr["col_width"].ToString()))
            {
                dfCol.HeaderStyle.Width = 100;
            }
            else
            {
                dfCol.HeaderStyle.Width = Unit.Parse(dr["col_width"].ToString());
            }
            IDataField dataField = dfCol as IDataField;
            // Only the exact string "1" counts as visible. "0", an empty value or any other value
            // hides the column on screen (ColVisible) or in print (PrtVisible).
            if ((dr["col_visible"]).Equals("1"))
            {
                dataField.ColVisible = true;
            }
            else
            {
                dataField.ColVisible = false;
            }
            if ((dr["prt_visible"]).Equals("1"))
            {
                dataField.PrtVisible = true;
            }
            else
            {
                dataField.PrtVisible = false;
            }
            list.Add(dfCol);
        }
        // The fields are collected before clearing, because GetColumn could find nothing after the
        // clear. Re-adding the same field objects in stored order is what reorders the grid.
        // Example: grid a,b,c with stored "c&a&b&" ends as c,a,b.
        gvList.Columns.Clear();
        foreach (DataControlField d in list)
        {
            gvList.Columns.Add(d);
        }
    }
    /// <summary>
    /// Linear, case-sensitive search of the unpacked col_id values. Both sides are trimmed, so a
    /// stored " a" matches a key of "a".
    /// </summary>
    public static bool FindCol(DataTable dt, string key)
    {
        foreach (DataRow dr in dt.Rows)
        {
            if (dr["col_id"].ToString().Trim() == key.ToString().Trim())
            {
                return true;
            }
        }
        return false;
    }
    #region 保存设置 DefaultSettings
    /// <summary>
    /// Saves the grid's current layout. isCreateColumn becomes true when nothing usable is stored,
    /// when the column count differs, or when a grid ColName is missing from the stored ids. In
    /// that case the whole record is written by Update or Insert. Otherwise the grid values are
    /// rearranged into the stored id order and written through UpDatePart.
    /// </summary>
    public static void DefaultSettings(string frmId, int tableId, string operId, GridViewEx gvList)
    {
        if (gvList == null)
            return;
        if (gvList.Columns.Count == 0)
            return;
        SYSColumnsBll columns = new SYSColumnsBll();
        DataTable dt = columns.GetSingleData(frmId, tableId, operId);
        DataTable table = TransToView(dt, false, false);
        bool isCreateColumn = false;
        string strOrder = string.Empty;
        if (table == null)
        {
            isCreateColumn = true;
        }
        if (!isCreateColumn)
        {
            if (table.Rows.Count != gvList.Columns.Count)
            {
                isCreateColumn = true;
            }
        }
        if (!isCreateColumn)
        {
            foreach (DataControlField dfCol in gvList.Columns)
            {
                IDataField datafield = dfCol as IDataField;
                if (string.IsNullOrEmpty(datafield.ColName))
                {
                    throw (new Exception("列标志必须设置!"));
                }
                else
                {
                    if (!FindCol(table, datafield.ColName))
                    {
                        isCreateColumn = true;
                        break;
                    }
                }
            }
        }

        string strColId = string.Empty;
        string strColVisible = string.Empty;
        string strColName = string.Empty;
        string strColWidth = string.Empty;
        string strColOrder = string.Empty;
        string strColFlag = string.Empty;
        string strColFormat = string.Empty;
        string strColDefVisible = string.Empty;
        string strColDefName = string.Empty;
        string strColDefWidth = string.Empty;
        // Builds one '&'-terminated string per attribute from the grid in its current order.
        // Example: column a (visible, width 80) and column b (hidden, width 120) give "a&b&",
        // "1&0&", "80&120&" and order "0&1&". The Def copies are reassigned on each pass, so after
        // the loop they equal the full current strings.
        foreach (DataControlField dfCol in gvList.Columns)
        {
            IDataField datafield = dfCol as IDataField;
            if (string.IsNullOrEmpty(datafield.ColName))
                throw (new Exception("列属性[ColName]必须设置！"));
            strColId += datafield.ColName.Trim() + "&";
            if (datafield.ColVisible)
                strColVisible += "1&";
            else
                strColVisible += "0&";
            strColDefVisible = strColVisible;
            strColName += dfCol.HeaderText.Trim() + "&";
            strColDefName = strColName;
            // Width.Value is cast to int, so 80.6 becomes 80, and the unit type (pixel or percent)
            // is not kept.
            strColWidth += (int)dfCol.HeaderStyle.Width.Value + "&";
            strColDefWidth = strColWidth;
            strColOrder += gvList.Columns.IndexOf(dfCol) + "&";
            strColFlag += datafield.ColFlag + "&";
            // GlobalFormat is stored as the integer value of its enum.
            strColFormat += Convert.ToInt32(datafield.GlobalFormat) + "&";
        }

        // Here the stored ids and the grid ids match, so each grid value moves to the slot its id
        // holds in the stored col_id string. strColIdOld keeps the grid-order ids. It is needed
        // because the first call overwrites strColId, and each later call still needs the original
        // order to pair ids with values.
        if (!isCreateColumn)
        {
            string strColIdOld = strColId;
            strColId = GetOrderStr(dt.Rows[0]["col_id"].ToString(), dt.Rows[0]["col_name"].ToString(), strColId, strColName, "colid");

            strColVisible = GetOrderStr(dt.Rows[0]["col_id"].ToString(), dt.Rows[0]["col_visible"].ToString(), strColIdOld, strColVisible, "");
            strColDefVisible = GetOrderStr(dt.Rows[0]["col_id"].ToString(), dt.Rows[0]["col_visible"].ToString(), strColIdOld, strColDefVisible, "");

            strColName = GetOrderStr(dt.Rows[0]["col_id"].ToString(), dt.Rows[0]["col_name"].ToString(), strColIdOld, strColName, "");
            strColDefName = GetOrderStr(dt.Rows[0]["col_id"].ToString(), dt.Rows[0]["col_name"].ToString(), strColIdOld, strColDefName, "");

            strColWidth = GetOrderStr(dt.Rows[0]["col_id"].ToString(), dt.Rows[0]["col_width"].ToString(), strColIdOld, strColWidth, "");
            strColDefWidth = GetOrderStr(dt.Rows[0]["col_id"].ToString(), dt.Rows[0]["col_width"].ToString(), strColIdOld, strColDefWidth, "");

            strColOrder = GetOrderStr(dt.Rows[0]["col_id"].ToString(), dt.Rows[0]["col_order"].ToString(), strColIdOld, strColOrder, "");
            strColFlag = GetOrderStr(dt.Rows[0]["col_id"].ToString(), dt.Rows[0]["col_flag"].ToString(), strColIdOld, strColFlag, "");
            strColFormat = GetOrderStr(dt.Rows[0]["col_id"].ToString(), dt.Rows[0]["col_format"].ToString(), strColIdOld, strColFormat, "");
        }
        else
        {
            if (dt.Rows.Count > 0)
            {
                // This merge runs only for area operators who already have a stored row. Stored
                // columns still on the grid keep their stored values and position, and grid
                // columns not yet stored are appended with grid values. For other operators, or
                // when nothing is stored, the plain grid strings built above are saved.
                if (BasePage.GVar.IsAreaOper == true)
                {
                    strColId = string.Empty;
                    strColVisible = string.Empty;
                    strColName = string.Empty;
                    strColWidth = string.Empty;
                    strColOrder = string.Empty;
                    strColFlag = string.Empty;
                    strColFormat = string.Empty;
                    // The loop covers every segment of the stored col_id, including the empty one
                    // after the trailing '&'. That empty segment is dropped unless some grid
                    // ColName trims to empty. The other stored strings are indexed by the same i,
                    // so each must have at least as many segments as col_id.
                    for (int i = 0; i < dt.Rows[0]["col_id"].ToString().Split('&').Length; i++)
                    {
                        bool IsFind = false;
                        foreach (DataControlField dfCol in gvList.Columns)
                        {
                            IDataField datafield = dfCol as IDataField;
                            if (dt.Rows[0]["col_id"].ToString().Split('&')[i] == datafield.ColName.Trim())
                            {
                                IsFind = true;
                                break;
                            }
                        }
                        if (IsFind)
                        {
                            strColId += dt.Rows[0]["col_id"].ToString().Split('&')[i] + "&";
                            strColVisible += dt.Rows[0]["col_visible"].ToString().Split('&')[i] + "&";
                            strColName += dt.Rows[0]["col_name"].ToString().Split('&')[i] + "&";
                            strColWidth += dt.Rows[0]["col_width"].ToString().Split('&')[i] + "&";
                            strColOrder += dt.Rows[0]["col_order"].ToString().Split('&')[i] + "&";
                            strColFlag += dt.Rows[0]["col_flag"].ToString().Split('&')[i] + "&";
                            strColFormat += dt.Rows[0]["col_format"].ToString().Split('&')[i] + "&";
                        }
                    }
                    foreach (DataControlField dfCol in gvList.Columns)
                    {
                        IDataField datafield = dfCol as IDataField;
                        // GetIndexId returns -1 when a grid id is not among the stored ids. Those
                        // are the new columns appended at the end with their grid values.
                        int j = GetIndexId(dt.Rows[0]["col_id"].ToString().Split('&'), datafield.ColName.Trim());
                        if (j < 0)
                        {
                            strColId += datafield.ColName.Trim() + "&";
                            if (datafield.ColVisible)
                                strColVisible += "1&";
                            else
                                strColVisible += "0&";
                            strColName += dfCol.HeaderText.Trim() + "&";
                            strColWidth += (int)dfCol.HeaderStyle.Width.Value + "&";
                            strColOrder += gvList.Columns.IndexOf(dfCol) + "&";
                            strColFlag += datafield.ColFlag + "&";
                            strColFormat += Convert.ToInt32(datafield.GlobalFormat) + "&";
                        }
                    }
                    // Renumbers the order as 0..n-1 in merged sequence. Example: "3&0&5&" splits
                    // into four parts, the last one empty, so the loop runs three times and gives
                    // "0&1&2&".
                    string s = string.Empty;
                    for (int i = 0; i < strColOrder.Split('&').Length-1; i++)
                    {
                        s += i + "&";
                    }
                    strColOrder = s;
                    // After a merge, the default name, visibility and width are reset to equal the
                    // current values.
                    strColDefVisible = strColVisible;
                    strColDefName = strColName;
                    strColDefWidth = strColWidth;
                }
            }
        }

        // The model carries all packed strings plus the grid's page size as both current and
        // default page size. oper_date is the time of the save.
        t_sys_columns sys = new t_sys_columns();
        sys.frm_id = frmId;
        sys.frm_name = string.Empty;
        sys.table_id = tableId;
        sys.oper_id = operId;
        sys.oper_date = DateTime.Now;
        sys.col_id = strColId;
        sys.col_visible = strColVisible;
        sys.col_defvisible = strColDefVisible;
        sys.col_name = strColName;
        sys.col_defname = strColDefName;
        sys.col_width = strColWidth;
        sys.col_defwidth = strColDefWidth;
        sys.col_order = strColOrder;
        sys.col_flag = strColFlag;
        sys.col_format = strColFormat;
        sys.def_page_size = gvList.PageSize;
        sys.page_size = gvList.PageSize;
        // A rebuilt layout replaces the whole record: Update when Exists finds it, Insert
        // otherwise.
        if (isCreateColumn)
        {
            if (columns.Exists(sys))
            {
                columns.Update(sys);
            }
            else
            {
                columns.Insert(sys);
            }
        }
        else
        {
            // A matching layout gets only a partial update, and only when exactly one stored row
            // was read and Exists still finds it. Nothing is inserted on this path.
            if (dt.Rows.Count != 1)
            {
                return;
            }
            if (columns.Exists(sys))
            {
                columns.UpDatePart(sys);
            }
        }
    }
    /// <summary>
    /// Rearranges the values in MR_C, paired by position with the ids in colid_MR, into the order
    /// those ids have in colid_ZDY. With type "colid" it returns the rearranged ids instead. Ids
    /// not found in colid_ZDY are appended after the placed ones, in their original order. Example:
    /// colid_ZDY "b&amp;a&amp;", colid_MR "a&amp;b&amp;" and MR_C "A&amp;B&amp;" give
    /// "B&amp;A&amp;", or "b&amp;a&amp;" for "colid".
    /// </summary>
    private static string GetOrderStr(string colid_ZDY, string ZDY_C, string colid_MR, string MR_C,string type)
    {
        //放在前面的是默认的
        string[] arrColid_ZDY = colid_ZDY.Split('&');
        string[] arrZDY_C = ZDY_C.Split('&');
        string[] arrColid_MR = colid_MR.Split('&');
        string[] arrMR_C = MR_C.Split('&');
        // The temp arrays are sized by colid_MR, so every found index must be smaller than
        // colid_MR's segment count. The callers here pass id lists of equal length, where that
        // holds.
        string[] arrColid_MR_Temp = new string[arrColid_MR.Length];
        string[] arrMR_C_Temp = new string[arrColid_MR.Length];
        string strMR_C_Temp = "";
        string strMR_C_Temp_Dif = "";
        string strColid_MR_Temp = "";
        string strColid_MR_Temp_Dif = "";
        for (int i = 0; i < arrColid_MR.Length; i++)
        {
            // The trailing empty segment of colid_MR matches the trailing empty segment of
            // colid_ZDY, so it lands in the last slot. If an id occurs twice in colid_MR, both
            // copies map to the first match and the later value overwrites the earlier one.
            int index = GetIndexId(arrColid_ZDY, arrColid_MR[i]);
            if (index >= 0)
            {
                arrColid_MR_Temp[index] = arrColid_MR[i];
                arrMR_C_Temp[index] = arrMR_C[i];//找到的默认值放在前面
            }
            else
            {
                strColid_MR_Temp_Dif += arrColid_MR[i] + "&";//实际列对比后不同的需要添加的其他列（必须放在后面）
                strMR_C_Temp_Dif += arrMR_C[i] + "&";
            }
        }
        // Slots that were never filled are null and join as empty segments, so a gap produces
        // "&&".
        for (int i = 0; i < arrColid_MR_Temp.Length; i++)
        {
            strColid_MR_Temp += arrColid_MR_Temp[i]  + "&";
            strMR_C_Temp += arrMR_C_Temp[i] + "&";
        }
        string strOrder = "";
        // TrimEnd removes every trailing '&', including those left by empty trailing slots, and
        // then one '&' is added back. Trace: "b&a&&" plus an empty difference list becomes "b&a&".
        if (type == "colid")
            strOrder = (strColid_MR_Temp + strColid_MR_Temp_Dif).TrimEnd('&') + "&";//默认值放在前面
        else
            strOrder = (strMR_C_Temp + strMR_C_Temp_Dif).TrimEnd('&') + "&";//默认值放在前面
        return strOrder;
    }
    
    /// <summary>
    /// Returns the first index whose element equals serchStr under ordinal string equality, or -1
    /// if there is none. No trimming is done here.
    /// </summary>
    private static int GetIndexId(string[] searchArray, string serchStr)
    {
        int index = -1;//初始化位置常量
        for (int i = 0; i < searchArray.Length; i++)
        {
            //如果包含 更新位置为i 并停止执行
            if (searchArray[i] == serchStr)
            {
                index = i;
                break;//停止循环 查找任务执行完毕
            }
        }
        return index;//返参  如果没找到+此时index的值仍然为-1
    }
    #endregion

    #region 保存设置 CheckSettings
    /// <summary>
    /// Writes the grid layout only when the stored one is missing, has a different column count, or
    /// lacks a grid ColName. When they already match, it returns without writing. Unlike
    /// DefaultSettings, it keeps the stored width, order, flag, format and page size for columns
    /// whose id sits at the same position in both lists.
    /// </summary>
    public static void CheckSettings(string frmId, int tableId, string operId, GridViewEx gvList)
    {
        if (gvList == null)
            return;
        if (gvList.Columns.Count == 0)
            return;
        SYSColumnsBll columns = new SYSColumnsBll();
        DataTable dt = TransToView(columns.GetSingleData(frmId, tableId, operId), false, false);
        bool isCreateColumn = false;
        string strOrder = string.Empty;
        if (dt == null)
        {
            isCreateColumn = true;
        }

        if (!isCreateColumn)
        {
            if (dt.Rows.Count != gvList.Columns.Count)
            {
                isCreateColumn = true;
            }
        }

        if (!isCreateColumn)
        {
            foreach (DataControlField dfCol in gvList.Columns)
            {
                IDataField datafield = dfCol as IDataField;
                if (string.IsNullOrEmpty(datafield.ColName))
                {
                    throw (new Exception("列标志必须设置!"));
                }
                else
                {
                    if (!FindCol(dt, datafield.ColName))
                    {
                        isCreateColumn = true;
                        break;
                    }
                }
            }
        }

        if (!isCreateColumn)
        {
            return;
        }

        string strColId = string.Empty;
        string strColVisible = string.Empty;
        string strColName = string.Empty;
        string strColWidth = string.Empty;
        string strColOrder = string.Empty;
        string strColFlag = string.Empty;
        string strColFormat = string.Empty;
        int index = 0;
        bool isCompare = true;
        int defColWidth = 0;
        int pageSize = 0;
        string defColOrder = string.Empty;
        string defColFlag = string.Empty;
        string defColFormat = string.Empty;
        pageSize = gvList.PageSize;
        // index walks the grid and the unpacked stored rows in parallel, so a stored value is
        // reused only when the id at the same position matches. Example: grid a,b,c against stored
        // a,c reuses stored values for a only; b and c take grid values.
        foreach (DataControlField dfCol in gvList.Columns)
        {
            IDataField datafield = dfCol as IDataField;
            isCompare = true;
            // dt can be null here when nothing usable was stored; every column then takes its grid
            // values.
            if (dt != null)
            {
                if (index < dt.Rows.Count)
                {
                    DataRow dr = dt.Rows[index];
                    if (dr["col_id"] != DBNull.Value)
                    {
                        if (Convert.ToString(dr["col_id"]) == datafield.ColName)
                        {
                            isCompare = false;
                            defColWidth = Convert.ToInt32(dr["col_width"]);
                            defColOrder = dr["col_order"].ToString();
                            defColFlag = dr["col_flag"].ToString();
                            defColFormat = dr["col_format"].ToString();
                            // The page size is overwritten on each positional match, so a single
                            // match is enough to save the stored page size instead of the grid's.
                            pageSize = Convert.ToInt32(dr["page_size"]);
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(datafield.ColName))
                throw (new Exception("列属性[ColName]必须设置！"));

            strColId += datafield.ColName.Trim() + "&";
            if (datafield.ColVisible)
                strColVisible += "1&";
            else
                strColVisible += "0&";
            strColName += dfCol.HeaderText.Trim() + "&";
            if (isCompare)
            {
                strColWidth += (int)dfCol.HeaderStyle.Width.Value + "&";
                strColOrder += gvList.Columns.IndexOf(dfCol) + "&";
                strColFlag += datafield.ColFlag + "&";
                strColFormat += Convert.ToInt32(datafield.GlobalFormat) + "&";
            }
            else
            {
                strColWidth += defColWidth + "&";
                strColOrder += defColOrder + "&";
                strColFlag += defColFlag + "&";
                strColFormat += defColFormat + "&";
            }
            index++;
        }

        t_sys_columns sys = new t_sys_columns();
        sys.frm_id = frmId;
        sys.frm_name = string.Empty;
        sys.table_id = tableId;
        sys.oper_id = operId;
        sys.oper_date = DateTime.Now;
        sys.col_id = strColId;
        sys.col_visible = strColVisible;
        // Default name, visibility and width are saved equal to the current values. def_page_size
        // comes from the grid, while page_size may be the stored value kept above.
        sys.col_defvisible = strColVisible;
        sys.col_name = strColName;
        sys.col_defname = strColName;
        sys.col_width = strColWidth;
        sys.col_defwidth = strColWidth;
        sys.col_order = strColOrder;
        sys.col_flag = strColFlag;
        sys.col_format = strColFormat;
        sys.def_page_size = gvList.PageSize;
        sys.page_size = pageSize;
        // Exists chooses between Update and Insert, so one call covers both a first save and a
        // stale record.
        if (columns.Exists(sys))
        {
            columns.Update(sys);
        }
        else
        {
            columns.Insert(sys);
        }
    }
    #endregion

    #region 打印对象 PagingBase
    /// <summary>
    /// Builds a PagingBase from the grid's current page index and page size. Sum slots are prepared
    /// only when AutoGenerateColumns is false. The sort string is the expression, two spaces and
    /// the direction, e.g. "amount  desc", and it is set only when both grid attributes exist.
    /// </summary>
    public static PagingBase GetPagingModel(GridViewEx gvList)
    {
        PagingBase paging = new PagingBase();
        paging.IsNoPrintAllData = false;
        paging.PageIndex = gvList.CurrentPageIndex;
        paging.PageSize = gvList.PageSize;
        if (!gvList.AutoGenerateColumns)
        {
            paging.DicSum = GetDicSum(gvList.Columns);
        }
        if (gvList.Attributes["SortExpression"] != null && gvList.Attributes["SortDirection"] != null)
        {
            paging.OrderStr = gvList.Attributes["SortExpression"].ToString()
                + "  " + gvList.Attributes["SortDirection"].ToString();
        }
        return paging;
    }
    /// <summary>
    /// Variant without a grid: page size is fixed at 100, and no page index, sums or sort are set.
    /// </summary>
    public static PagingBase GetPagingModel()
    {
        PagingBase paging = new PagingBase();
        paging.IsNoPrintAllData = false;
        paging.PageSize = 100;
        return paging;
    }

    /// <summary>
    /// The order of steps matters. Visibility and formats are applied first, then the totals in
    /// model.DicSum are copied onto the columns, and only then is model.DicSum replaced by a fresh
    /// zeroed dictionary. Swapping the last two steps would copy zeros onto the columns. Finally
    /// the grid receives the model's row count and result table. The method returns true.
    /// </summary>
    public static bool SetPagingModel(PagingBase model, GridViewEx gvList)
    {
        SetGeneralColunms(gvList);
        SetDicSum(gvList.Columns, model.DicSum);
        model.PageIndex = gvList.CurrentPageIndex;
        model.PageSize = gvList.PageSize;
        if (!gvList.AutoGenerateColumns)
        {
            model.DicSum = GetDicSum(gvList.Columns);
        }
        gvList.RowCount = model.RowCount;
        gvList.DtSource = model.ResultDt;
        return true;
    }
    #endregion

    #region 一般列
    /// <summary>
    /// Applies session rules to each column. Price columns are hidden when the operator lacks the
    /// matching right, and each column's GlobalFormatString is chosen from its GlobalFormat.
    /// Returns true.
    /// </summary>
    public static bool SetGeneralColunms(GridViewEx gvList)
    {
        foreach (DataControlField dfCol in gvList.Columns)
        {
            IDataField datafield = dfCol as IDataField;
            // The operator whose trimmed id equals this value skips the price checks entirely. For
            // every other operator, PriceGrant is checked.
            if (!BasePage.GVar.OperId.Trim().Equals("1001"))
            {
                switch (datafield.PriceGrant)
                {
                    // Each price kind reads one character of PriceRight by position, from 进货 at 0
                    // to 包装 at 5. A "1" keeps the column's current visibility, and anything else
                    // hides it, so this code never makes a hidden column visible. Example:
                    // PriceRight "101111" hides only 批发 columns. For a 包装 column, PriceRight must
                    // be at least six characters long, or Substring throws.
                    case PriceGrantType.进货:
                        if (BasePage.GVar.PriceRight.Substring(0, 1).Equals("1"))
                        {
                            datafield.ColVisible = datafield.ColVisible;
                        }
                        else
                        {
                            datafield.ColVisible = false;
                        }
                        break;
                    case PriceGrantType.批发:
                        if (BasePage.GVar.PriceRight.Substring(1, 1).Equals("1"))
                        {
                            datafield.ColVisible = datafield.ColVisible;
                        }
                        else
                        {
                            datafield.ColVisible = false;
                        }
                        break;
                    case PriceGrantType.零售:
                        if (BasePage.GVar.PriceRight.Substring(2, 1).Equals("1"))
                        {
                            datafield.ColVisible = datafield.ColVisible;
                        }
                        else
                        {
                            datafield.ColVisible = false;
                        }
                        break;
                    case PriceGrantType.会员:
                        if (BasePage.GVar.PriceRight.Substring(3, 1).Equals("1"))
                        {
                            datafield.ColVisible = datafield.ColVisible;
                        }
                        else
                        {
                            datafield.ColVisible = false;
                        }
                        break;
                    case PriceGrantType.特价:
                        if (BasePage.GVar.PriceRight.Substring(4, 1).Equals("1"))
                        {
                            datafield.ColVisible = datafield.ColVisible;
                        }
                        else
                        {
                            datafield.ColVisible = false;
                        }
                        break;
                    case PriceGrantType.包装:
                        if (BasePage.GVar.PriceRight.Substring(5, 1).Equals("1"))
                        {
                            datafield.ColVisible = datafield.ColVisible;
                        }
                        else
                        {
                            datafield.ColVisible = false;
                        }
                        break;
                }
            }

            switch (datafield.GlobalFormat)
            {
                case GlobalFormatType.日期:
                    datafield.GlobalFormatString = BasePage.GVar.DateFormat;
                    break;
                case GlobalFormatType.日期时间:
                    datafield.GlobalFormatString = BasePage.GVar.DateTimeFormat;
                    break;
                case GlobalFormatType.数值:
                    // Two known number patterns map to .NET standard formats with two decimals:
                    // "N2" with group separators and "F2" without. Any other pattern is used as a
                    // custom format string unchanged.
                    if (BasePage.GVar.NumberFormat == "#,###,###,###.##")
                        datafield.GlobalFormatString = "N2";
                    else if (BasePage.GVar.NumberFormat == "##########.##")
                        datafield.GlobalFormatString = "F2";
                    else
                    datafield.GlobalFormatString = BasePage.GVar.NumberFormat;
                    break;
                case GlobalFormatType.单价:
                    datafield.GlobalFormatString = BasePage.GVar.PriceFormat;
                    break;
                case GlobalFormatType.金额:
                    datafield.GlobalFormatString = BasePage.GVar.AmountFormat;
                    break;
                case GlobalFormatType.百分比:
                    // "p" is the .NET standard percent format, which multiplies by 100 and appends
                    // a percent sign. The unsigned variant uses the session's RateFormat instead.
                    datafield.GlobalFormatString = "p";
                    break;
                case GlobalFormatType.百分比_无符号:
                    datafield.GlobalFormatString = BasePage.GVar.RateFormat;
                    break;
            }
        }
        return true;
    }
    #endregion

    #region SQL二维表转列表
    /// <param name="defOrder">默认列顺序</param>
    /// <param name="defAll">默认全部属性</param>
    public static DataTable TransToView(DataTable sqlDt, bool defOrder, bool defAll)
    {
        // Unpacks the single packed row into one row per column. The schema is the same except
        // that col_order becomes Int32. Zero or several stored rows both return null. When defAll
        // is true, default name, width and visibility are substituted, print visibility also takes
        // col_defvisible, and rows are sorted by col_order.
        if (sqlDt.Rows.Count != 1)
        {
            return null;
        }
        // Clone copies only the schema. Changing a column's DataType is allowed because the clone
        // has no rows yet, and the stored col_order text is converted to Int32 as each row is
        // filled.
        DataTable dt = sqlDt.Clone();
        dt.Columns["col_order"].DataType = Type.GetType("System.Int32");
        string[] colId = sqlDt.Rows[0]["col_id"].ToString().Split('&');
        string[] colName = sqlDt.Rows[0]["col_name"].ToString().Split('&');
        string[] colDefName = sqlDt.Rows[0]["col_defname"].ToString().Split('&');
        string[] colWidth = sqlDt.Rows[0]["col_width"].ToString().Split('&');
        string[] colDefWidth = sqlDt.Rows[0]["col_defwidth"].ToString().Split('&');
        string[] colVisible = sqlDt.Rows[0]["col_visible"].ToString().Split('&');
        string[] colDefVisible = sqlDt.Rows[0]["col_defvisible"].ToString().Split('&');
        string[] prtVisible = sqlDt.Rows[0]["prt_visible"].ToString().Split('&');
        string[] colorder = sqlDt.Rows[0]["col_order"].ToString().Split('&');
        string[] colFlag = sqlDt.Rows[0]["col_flag"].ToString().Split('&');
        string[] colFormat = sqlDt.Rows[0]["col_format"].ToString().Split('&');
        // Both page sizes are parsed once and copied into every unpacked row. int.Parse throws on
        // empty or non-numeric text.
        int pageSize = int.Parse(sqlDt.Rows[0]["page_size"].ToString());
        int defPageSize = int.Parse(sqlDt.Rows[0]["def_page_size"].ToString());
        // The chained comparisons force every array to the same length: colFormat is compared with
        // colFlag, which is itself compared with colId.
        if ((colId.Length != colName.Length) || (colId.Length != colDefName.Length) || (colId.Length != colWidth.Length) || (colId.Length != colDefWidth.Length) || (colId.Length != prtVisible.Length) || (colId.Length != colVisible.Length) || (colId.Length != colDefVisible.Length) || (colId.Length != colorder.Length) || (colId.Length != colFlag.Length) || (colFlag.Length != colFormat.Length))
        {
            return null;
        }
        // Each packed string ends with '&', so splitting leaves an empty final element, and
        // stopping at Length-1 skips it. Example: "a&b&" splits into ["a","b",""] and yields two
        // rows. A string without the trailing '&' loses its last real column.
        for (int i = 0; i < colId.Length-1; i++)
        {
            DataRow dr = dt.NewRow();
            dr["frm_id"] = sqlDt.Rows[0]["frm_id"].ToString();
            dr["table_id"] = sqlDt.Rows[0]["table_id"].ToString();
            dr["frm_name"] = sqlDt.Rows[0]["frm_name"].ToString();
            dr["oper_id"] = sqlDt.Rows[0]["oper_id"].ToString();
            dr["col_id"] = colId[i].ToString();
            dr["col_name"] = colName[i].ToString();
            dr["col_defname"] = colDefName[i].ToString();
            dr["col_width"] = colWidth[i].ToString();
            dr["col_defwidth"] = colDefWidth[i].ToString();
            dr["col_visible"] = colVisible[i].ToString(); ;
            dr["prt_visible"] = prtVisible[i].ToString(); ;
            dr["col_defvisible"] = colDefVisible[i].ToString(); ;
            dr["col_order"] = colorder[i].ToString();
            dr["col_flag"] = colFlag[i].ToString();
            dr["page_size"] = pageSize;
            dr["def_page_size"] = defPageSize;
            dr["col_format"] = colFormat[i].ToString();

            if (defAll)
            {
                dr["col_name"] = colDefName[i].ToString();
                dr["col_width"] = colDefWidth[i].ToString();
                dr["col_visible"] = colDefVisible[i].ToString();
                dr["prt_visible"] = colDefVisible[i].ToString();
            }
            dt.Rows.Add(dr);
        }

        // Sorting goes through DefaultView and ToTable, which return a new table ordered by
        // col_order as Int32, so 10 sorts after 9.
        if (defAll||defAll)
        {
            DataView dv = dt.DefaultView;
            dv.Sort = "col_order asc";
            dt = (dv.ToTable());
        }
        return dt;
    }
    #endregion

    #region 求和

    /// <summary>
    /// Returns a map from ColName to zero for every column marked IsSum, or null when no column is
    /// marked. Two sum columns with the same ColName make Dictionary.Add throw.
    /// </summary>
    public static Dictionary<string, decimal> GetDicSum(DataControlFieldCollection dfColumns)
    {
        Dictionary<string, decimal> dic = new Dictionary<string, decimal>();
        foreach (DataControlField dfCol in dfColumns)
        {
            IDataField datafield = dfCol as IDataField;
            if (datafield.IsSum)
            {
                dic.Add(datafield.ColName, new decimal(0));
            }
        }

        if (dic.Count <= 0)
        {
            return null;
        }
        return dic;
    }

    /// <summary>
    /// Copies totals back onto the columns by ColName. Columns without an entry keep their SumDec,
    /// and a null dictionary changes nothing.
    /// </summary>
    public static void SetDicSum(DataControlFieldCollection dfColumns, Dictionary<string, decimal> dictionary)
    {
        if (dictionary == null)
        {
            return;
        }

        foreach (DataControlField dfCol in dfColumns)
        {
            IDataField datafield = dfCol as IDataField;
            if (dictionary.Keys.Contains(datafield.ColName))
            {
                datafield.SumDec = dictionary[datafield.ColName];
            }
        }
    }
    #endregion
}
