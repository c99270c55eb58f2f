/*
 * Stores and applies per-operator GridView column layouts, where one database row per form, table
 * and operator keeps each column attribute as an '&'-joined list ending in '&'. TransToView splits
 * that row into one row per column and is the shared reader for GetSettings, which reorders and
 * restyles a grid from it. DefaultSettings and CheckSettings compare it with the grid's designed
 * columns and write a layout back through SYSColumnsBll. The paging helpers move page index, page
 * size, sort text and sum totals between a GridViewEx and a PagingBase, applying price rights and
 * global formats on the way back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.WebControl;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL.RPTBll;
using System.Web.UI;
using JalviNo.CalteNo.PublicComponent.DataSource.BusinessInterface;
using JalviNo.CalteNo.PublicComponent.DataSource.DataLogic;
using EVMETOR.ISHOP4.MODEL.RPTModel;

/// <summary>
/// Holds no state between calls: the layout lives only in the database row and in the grid's
/// Columns collection.
/// </summary>
public static class ColumnsSettingNew
{
    /// <summary>
    /// 根据功能列设置模块设置Gridview的显示列
    /// </summary>
    /// <param name="frmId"></param>
    /// <param name="tableId"></param>
    /// <param name="operId"></param>
    /// <param name="gvList"></param>
    public static void GetSettings(string frmId, int tableId, string operId, GridViewEx gvList)
    {
        // Applies the stored layout only when it matches the grid exactly; in every mismatch case
        // the method returns early and the grid keeps its designed order, headers, widths and page
        // size.
        if (gvList == null)
        { return; }

        if (gvList.Columns.Count == 0)
        {
            return;
        }

        //根据用户ID、表单、表名获取对应的列设置信息

        SYSColumnsBll columnsBll = new SYSColumnsBll();
        // GetSingleData returns the settings rows for this form, table and operator; TransToView
        // turns the one expected row into one row per column in stored list order (no sort, no
        // defaults), or gives null when there is not exactly one row or the lists differ in
        // length.
        DataTable sqlDt = columnsBll.GetSingleData(frmId, tableId, operId);
        DataTable colDt = ColumnsSettingNew.TransToView(sqlDt, false, false);

        string strXmlFileName = string.Empty;

        // No usable stored layout, so nothing is applied.
        if (colDt == null)
        {
            return;
        }

        //判断数据库的列设置数和GridView的列数是否一致
        if (colDt.Rows.Count != gvList.Columns.Count)
        {
            // A different column count means the stored layout no longer matches this grid, so
            // none of it is applied.
            return;
        }

        // Every designed column must carry a ColName and appear among the stored col_id values; a
        // single unknown column abandons the whole layout, so with the equal count the stored list
        // is a reordering of the grid's ids.
        foreach (DataControlField dcf in gvList.Columns)
        {
            IDataField sIDataField = dcf as IDataField;
            if (string.IsNullOrEmpty(sIDataField.ColName))
            {
                throw new Exception("列标志必须设置!");
            }

            if (!FindCol(colDt, sIDataField.ColName))
            {
                return;
            }
        }

        //设置GridView的行显示
        gvList.PageSize = int.Parse(sqlDt.Rows[0]["page_size"].ToString());

        string cId = string.Empty, cName = string.Empty, cVisible = string.Empty, cWidth = string.Empty, cOrder = string.Empty;
        DataControlField dtf = null;
        IDataField tempIDataField = null;

        // Columns are collected here in stored order and swapped in only after the loop, so the
        // same column objects are re-added. The PageSize line above can read sqlDt.Rows[0] because
        // a non-null colDt implies exactly one row.
        List<DataControlField> dfList = new List<DataControlField>();

        foreach (DataRow dr in colDt.Rows)
        {
            cId = dr["col_id"].ToString().Trim();
            // GetColumn looks the column up by the stored id; a null result is reported as a
            // missing ColName.
            dtf = gvList.GetColumn(cId);
            if (dtf == null)
            {
                throw new Exception("列属性[ColName]必须设置！");
            }

            dtf.HeaderText = dr["col_name"].ToString().Trim();


            // An empty stored width falls back to 100 pixels; otherwise Unit.Parse reads values
            // such as "120" (pixels) or "120px".
            if (string.IsNullOrEmpty(dr["col_width"].ToString()))
            {
                dtf.HeaderStyle.Width = Unit.Pixel(100);
            }
            else
            {
                dtf.HeaderStyle.Width = Unit.Parse(dr["col_width"].ToString());
            }

            // Both flags are true only for the exact stored text "1"; "0", empty or anything else
            // clears ColVisible, and prt_visible sets PrtVisible the same way.
            tempIDataField = dtf as IDataField;

            //2013-5-28  增加套打可见设置
            if (dr["col_visible"].Equals("1"))
            {
                tempIDataField.ColVisible = true;
            }
            else
            {
                tempIDataField.ColVisible = false;
            }


            if (dr["prt_visible"].Equals("1"))
            { tempIDataField.PrtVisible = true; }
            else
            { tempIDataField.PrtVisible = false; }

            dfList.Add(dtf);

        }

        // After clearing, the grid's display order follows the stored col_id list, not col_order,
        // because TransToView was called without sorting.
        gvList.Columns.Clear();

        if (dfList != null && dfList.Count > 0)
        {
            foreach (DataControlField dcf in dfList)
            {
                gvList.Columns.Add(dcf);
            }
        }
    }

    /// <summary>
    /// 按GridView的默认的顺序、标题、列表设置GridView
    /// </summary>
    /// <param name="frmId"></param>
    /// <param name="tableId"></param>
    /// <param name="operId"></param>
    /// <param name="gvList"></param>
    public static void DefaultSettings(string frmId, int tableId, string operId, GridViewEx gvList)
    {
        // Writes the operator's layout back to the database by reconciling the stored record with
        // the grid's designed columns; the grid itself is only read, never changed.
        if (gvList == null)
        { return; }

        if (gvList.Columns.Count == 0)
        {
            return;
        }

        //根据用户ID、表单、表名获取对应的列设置信息
        SYSColumnsBll columnsBll = new SYSColumnsBll();
        // Same lookup as GetSettings, but a mismatch does not abort here: it sets alterLay, which
        // later selects a rebuilt layout and a full Update or Insert instead of UpDatePart.
        DataTable sqlDt = columnsBll.GetSingleData(frmId, tableId, operId);
        DataTable colDt = ColumnsSettingNew.TransToView(sqlDt, false, false);

        bool alterLay = false;
        string strXmlFileName = string.Empty;

        // With no record or an inconsistent one nothing is written, so this method never creates a
        // first record; CheckSettings does.
        if (colDt == null)
        {
            return;
        }

        //判断数据库的列设置数和GridView的列数是否一致
        if (!alterLay && colDt.Rows.Count != gvList.Columns.Count)
        { alterLay = true; }

        // alterLay becomes true when the column count differs or any designed ColName is missing
        // from the stored ids; the scan stops at the first missing one.
        if (!alterLay)
        {
            foreach (DataControlField dcf in gvList.Columns)
            {
                IDataField sIDataField = dcf as IDataField;

                if (string.IsNullOrEmpty(sIDataField.ColName))
                {
                    throw new Exception("列标志必须设置!");
                }

                if (!FindCol(colDt, sIDataField.ColName))
                {
                    alterLay = true;
                    break;
                }
            }
        }

        // Each string collects one '&'-terminated entry per designed column in grid order: id,
        // visibility as 1 or 0, header, width as whole pixels (Unit.Value 120.5 becomes 120), grid
        // index, ColFlag and GlobalFormat as an integer, e.g. "code&name&" and "0&1&".
        string cId = string.Empty;
        string cName = string.Empty;
        string cVisible = string.Empty;
        string cWidth = string.Empty;
        string cOrder = string.Empty;
        string cFlag = string.Empty;
        string cFormat = string.Empty;


        string cDefName = string.Empty, cDefWidth = string.Empty, cDefOrder = string.Empty, cDefVisible = string.Empty;

        foreach (DataControlField dcf in gvList.Columns)
        {
            IDataField sIDataField = dcf as IDataField;
            if (string.IsNullOrEmpty(sIDataField.ColName))
            {
                throw new Exception("列属性[ColName]必须设置！");
            }

            cId += sIDataField.ColName.Trim() + "&";

            if (sIDataField.ColVisible)
            { cVisible += "1&"; }
            else
            { cVisible += "0&"; }

            cName += dcf.HeaderText.Trim() + "&";
            cWidth += (int)(dcf.HeaderStyle.Width.Value) + "&";
            cOrder += gvList.Columns.IndexOf(dcf) + "&";

            cFlag += sIDataField.ColFlag + "&";
            cFormat += Convert.ToInt32(sIDataField.GlobalFormat).ToString() + "&";

        }

        // The grid's current header, width and visibility become the stored defaults unless a
        // branch below replaces them.
        cDefVisible = cVisible;
        cDefName = cName;
        cDefWidth = cWidth;

        if (!alterLay)
        {
            // tempString keeps the grid id list because cId is rewritten first; each designed
            // value is then rearranged into the stored col_id order by GetOrderStr, keyed on the
            // original grid ids.
            string tempString = cId;

            // With type "colid" GetOrderStr returns the ids themselves, so the cName argument does
            // not reach the result.
            cId = GetOrderStr(sqlDt.Rows[0]["col_id"].ToString(), sqlDt.Rows[0]["col_name"].ToString(), cId, cName, "colid");
            cVisible = GetOrderStr(sqlDt.Rows[0]["col_id"].ToString(), sqlDt.Rows[0]["col_visible"].ToString(), tempString, cVisible, "");
            cName = GetOrderStr(sqlDt.Rows[0]["col_id"].ToString(), sqlDt.Rows[0]["col_name"].ToString(), tempString, cName, "");
            cWidth = GetOrderStr(sqlDt.Rows[0]["col_id"].ToString(), sqlDt.Rows[0]["col_width"].ToString(), tempString, cWidth, "");
            // cOrder becomes the grid indexes listed in stored order: stored ids "b&a&" and grid
            // ids "a&b&" turn "0&1&" into "1&0&".
            cOrder = GetOrderStr(sqlDt.Rows[0]["col_id"].ToString(), sqlDt.Rows[0]["col_order"].ToString(), tempString, cOrder, "");
            cFlag = GetOrderStr(sqlDt.Rows[0]["col_id"].ToString(), sqlDt.Rows[0]["col_flag"].ToString(), tempString, cFlag, "");
            cFormat = GetOrderStr(sqlDt.Rows[0]["col_id"].ToString(), sqlDt.Rows[0]["col_format"].ToString(), tempString, cFormat, "");

            // The rearranged designed values also become the defaults sent with UpDatePart.
            cDefVisible = cVisible;
            cDefName = cName;
            cDefWidth = cWidth;
        }
        else if (sqlDt.Rows.Count > 0 && BasePage.GVar.IsAreaOper)
        {
            // Changed layout with IsAreaOper set: stored columns still on the grid keep their
            // stored values and order, stored columns no longer on the grid are dropped, and new
            // grid columns are appended with their designed values.
            cId = string.Empty;
            cVisible = string.Empty;
            cName = string.Empty;
            cOrder = string.Empty;
            cWidth = string.Empty;
            cFlag = string.Empty;
            cFormat = string.Empty;

            // The loop covers every piece of the stored col_id split, including the empty piece
            // after the trailing '&', and indexes each other stored list by the same i, so those
            // lists need at least as many pieces as col_id.
            for (int i = 0; i < sqlDt.Rows[0]["col_id"].ToString().Split(new char[] { '&' }).Length; i++)
            {
                bool yes = false;
                foreach (DataControlField dcf in gvList.Columns)
                {
                    IDataField sIDataField = dcf as IDataField;
                    if (sqlDt.Rows[0]["col_id"].ToString().Split(new char[] { '&' })[i] == sIDataField.ColName.Trim())
                    {
                        yes = true;
                        break;
                    }
                }
                if (yes)
                {
                    cId += sqlDt.Rows[0]["col_id"].ToString().Split(new char[] { '&' })[i] + "&";
                    cVisible += sqlDt.Rows[0]["col_visible"].ToString().Split(new char[] { '&' })[i] + "&";
                    cName += sqlDt.Rows[0]["col_name"].ToString().Split(new char[] { '&' })[i] + "&";
                    cWidth += sqlDt.Rows[0]["col_width"].ToString().Split(new char[] { '&' })[i] + "&";
                    cOrder += sqlDt.Rows[0]["col_order"].ToString().Split(new char[] { '&' })[i] + "&";
                    cFlag += sqlDt.Rows[0]["col_flag"].ToString().Split(new char[] { '&' })[i] + "&";
                    cFormat += sqlDt.Rows[0]["col_format"].ToString().Split(new char[] { '&' })[i] + "&";
                }
            }

            // Grid columns whose trimmed ColName is not a stored id go after the kept ones, with
            // the same designed values as in the first pass.
            foreach (DataControlField dcf in gvList.Columns)
            {
                IDataField sIDataField = dcf as IDataField;
                int ss = GetIndexId(sqlDt.Rows[0]["col_id"].ToString().Split(new char[] { '&' }), sIDataField.ColName.Trim());
                if (ss < 0)
                {
                    cId += sIDataField.ColName.Trim() + "&";
                    if (sIDataField.ColVisible)
                    { cVisible += "1&"; }
                    else
                    { cVisible += "0&"; }

                    cName += dcf.HeaderText.Trim() + "&";
                    cWidth += (int)(dcf.HeaderStyle.Width.Value) + "&";
                    cOrder += gvList.Columns.IndexOf(dcf) + "&";
                    cFlag += sIDataField.ColFlag + "&";
                    cFormat += Convert.ToInt32(sIDataField.GlobalFormat).ToString() + "&";
                }
            }

            string tempStr = string.Empty;
            // Orders are renumbered 0..n-1 in final list order, n being the number of entries;
            // with kept a, c and new d, cOrder becomes "0&1&2&".
            for (int o = 0; o < cOrder.Split(new char[] { '&' }).Length - 1; o++)
            {
                tempStr += o + "&";
            }
            cOrder = tempStr;

            cDefVisible = cVisible;
            cDefName = cName;
            cDefWidth = cWidth;
        }


        //获取V4数据处理
        t_sys_columns model = new t_sys_columns();
        // When the layout changed but IsAreaOper is false, the strings still hold the grid's
        // designed layout from the first pass.
        model.frm_id = frmId;
        model.frm_name = string.Empty;
        model.table_id = tableId;
        model.oper_id = operId;
        model.oper_date = System.DateTime.Now;

        //实际设置
        model.col_id = cId;
        model.col_visible = cVisible;
        model.col_defvisible = cDefVisible;
        // Print visibility is written from the same cVisible as screen visibility.
        model.prt_visible = cVisible;

        model.col_name = cName;
        model.col_defname = cDefName;
        model.col_width = cWidth;
        model.col_defwidth = cDefWidth;
        model.col_order = cOrder;
        model.col_flag = cFlag;
        model.col_format = cFormat;
        // The grid's current PageSize is stored as both the actual and the default page size.
        model.def_page_size = gvList.PageSize;
        model.page_size = gvList.PageSize;

        // A changed layout replaces the whole record, or inserts one when Exists finds none; an
        // unchanged one goes through UpDatePart only when exactly one stored row exists and Exists
        // confirms it.
        if (alterLay)
        {
            if (columnsBll.Exists(model))
            {
                columnsBll.Update(model);
            }
            else
            {
                columnsBll.Insert(model);
            }
        }
        else
        {
            if (sqlDt.Rows.Count == 1)
            {
                if (columnsBll.Exists(model))
                {
                    columnsBll.UpDatePart(model);
                }
            }
            else
            { return; }
        }
    }

    /// <summary>
    /// 检查正在使用的单据用户对应的计算列是否正确
    ///    如果不正确就修改成正确的(一般发生在增删列的时候，用其它用户登录,查看的时候)
    /// </summary>
    /// <param name="frmId"></param>
    /// <param name="tableId"></param>
    /// <param name="operId"></param>
    /// <param name="gvList"></param>
    public static void CheckSettings(string frmId, int tableId, string operId, GridViewEx gvList)
    {
        // Rewrites the stored record from the grid's designed columns whenever it is missing,
        // malformed or out of step with them; a matching record is left alone.
        if (gvList == null)
        { return; }

        if (gvList.Columns.Count == 0)
        {
            return;
        }

        //根据用户ID、表单、表名获取对应的列设置信息
        SYSColumnsBll columnsBll = new SYSColumnsBll();
        DataTable sqlDt = columnsBll.GetSingleData(frmId, tableId, operId);
        DataTable colDt = ColumnsSettingNew.TransToView(sqlDt, false, false);

        bool alterLay = false;
        string strXmlFileName = string.Empty;

        if (colDt == null)
        {
            // Unlike DefaultSettings, a missing or inconsistent record counts as a changed layout,
            // so a record is created from the grid.
            alterLay = true;
        }


        //判断数据库的列设置数和GridView的列数是否一致
        if (!alterLay && colDt.Rows.Count != gvList.Columns.Count)
        { alterLay = true; }

        // The count test above runs only for a non-null colDt because !alterLay is checked first;
        // a designed column without ColName still throws here.
        if (!alterLay)
        {
            foreach (DataControlField dcf in gvList.Columns)
            {
                IDataField sIDataField = dcf as IDataField;

                if (string.IsNullOrEmpty(sIDataField.ColName))
                {
                    throw new Exception("列标志必须设置!");
                }

                if (!FindCol(colDt, sIDataField.ColName))
                {
                    alterLay = true;
                    break;
                }
            }
        }

        // Only a changed layout is written, with the grid's designed values as both actual and
        // default settings.
        if (alterLay)
        {

            string cId = string.Empty;
            string cName = string.Empty;
            string cVisible = string.Empty;
            string cWidth = string.Empty;
            string cOrder = string.Empty;
            string cFlag = string.Empty;
            string cFormat = string.Empty;

            foreach (DataControlField dcf in gvList.Columns)
            {
                IDataField sIDataField = dcf as IDataField;
                if (string.IsNullOrEmpty(sIDataField.ColName))
                {
                    throw new Exception("列属性[ColName]必须设置！");
                }

                cId += sIDataField.ColName.Trim() + "&";

                if (sIDataField.ColVisible)
                { cVisible += "1&"; }
                else
                { cVisible += "0&"; }

                cName += dcf.HeaderText.Trim() + "&";
                cWidth += (int)(dcf.HeaderStyle.Width.Value) + "&";
                cOrder += gvList.Columns.IndexOf(dcf) + "&";

                cFlag += sIDataField.ColFlag + "&";
                cFormat += Convert.ToInt32(sIDataField.GlobalFormat).ToString() + "&";

            }


            //获取V4数据处理
            t_sys_columns model = new t_sys_columns();
            model.frm_id = frmId;
            model.frm_name = string.Empty;
            model.table_id = tableId;
            model.oper_id = operId;
            model.oper_date = System.DateTime.Now;
            model.col_id = cId;
            model.col_visible = cVisible;
            model.col_defvisible = cVisible;
            model.prt_visible = cVisible;

            model.col_name = cName;
            model.col_defname = cName;
            model.col_width = cWidth;
            model.col_defwidth = cWidth;
            model.col_order = cOrder;
            model.col_flag = cFlag;
            model.col_format = cFormat;

            model.def_page_size = gvList.PageSize;
            model.page_size = gvList.PageSize;

            if (columnsBll.Exists(model))
            {
                columnsBll.Update(model);
            }
            else
            {
                columnsBll.Insert(model);
            }
        }
    }

    #region public method

    /// <summary>
    /// 取得列的顺序字符串
    /// </summary>
    /// <param name="colid_ZDY"></param>
    /// <param name="ZDY_C"></param>
    /// <param name="colid_MR"></param>
    /// <param name="MR_C"></param>
    /// <returns></returns>
    static string GetOrderStr(string colid_ZDY, string ZDY_C, string colid_MR, string MR_C, string type)
    {
        // colid_ZDY gives the target order; colid_MR and MR_C are parallel id and value lists.
        // Each MR_C value goes to the position its id has in colid_ZDY, ids not found there are
        // appended in MR order, and the ids (type "colid") or the values are returned '&'-joined
        // with one trailing '&'.
        string[] requestId = colid_ZDY.Split(new char[] { '&' });
        string[] requestC = ZDY_C.Split(new char[] { '&' });

        string[] col = colid_MR.Split(new char[] { '&' });
        string[] colC = MR_C.Split(new char[] { '&' });

        // Slots are sized by the number of MR pieces, so every position found in colid_ZDY must be
        // below that, as it is when both lists hold the same ids.
        string[] hol = new string[col.Length];
        string[] holC = new string[col.Length];

        string orderedCols = "";
        string orderedColsC = "";
        string temp = "";
        string tempC = "";

        int ii;


        // The empty piece after colid_MR's trailing '&' matches colid_ZDY's empty last piece and
        // lands in the last slot. Example: target "b&a&", ids "a&b&", values "80&120&" fill the
        // slots with 120, 80 and empty.
        for (ii = 0; ii < col.Length; ii++)
        {
            int tt = GetIndexId(requestId, col[ii]);

            if (tt >= 0)
            {
                hol[tt] = col[ii];
                holC[tt] = colC[ii];
            }
            else
            {
                tempC += colC[ii] + "&";
                temp += col[ii] + "&";
            }
        }

        // TrimEnd strips every trailing '&' before one is added back, so the example returns
        // "120&80&".
        for (int i = 0; i < hol.Length; i++)
        {
            orderedColsC += holC[i] + "&";
            orderedCols += hol[i] + "&";
        }

        string returnStr = "";
        if (type == "colid")
        {
            returnStr = (orderedCols + temp).TrimEnd(new char[] { '&' }) + "&";
        }
        else
        {
            returnStr = (orderedColsC + tempC).TrimEnd(new char[] { '&' }) + "&";
        }

        return returnStr;

    }

    /// <summary>
    /// 寻找相同元素的索引
    /// </summary>
    /// <param name="searchArray"></param>
    /// <param name="serchStr"></param>
    /// <returns></returns>
    static int GetIndexId(string[] searchArray, string serchStr)
    {
        // Linear scan with ordinal ==, returning the first match so duplicates resolve to the
        // earliest position, or -1 when nothing matches or the array is empty.
        int zhiIndex = -1;

        for (int i = 0; i < searchArray.Length; i++)
        {
            if (searchArray[i] == serchStr)
            {
                zhiIndex = i;
                break;
            }
        }

        return zhiIndex;
    }
    #endregion public method

    #region 分页相关
    /// <summary>
    /// 构造分页Model
    /// </summary>
    /// <param name="gvList"></param>
    /// <returns></returns>
    public static PagingBase GetPagingModel(GridViewEx gvList)
    {

        // The sum dictionary is built only when the grid does not auto-generate columns, and
        // GetDicSum gives null when no column has IsSum.
        PagingBase model = new PagingBase();
        model.IsNoPrintAllData = false;
        model.PageIndex = gvList.CurrentPageIndex;
        model.PageSize = gvList.PageSize;
        if (!gvList.AutoGenerateColumns)
        {
            model.DicSum = GetDicSum(gvList.Columns);
        }

        // Sort text is set only when both attributes exist, joined with two spaces: "qty" and
        // "desc" give "qty  desc".
        if (gvList.Attributes["SortExpression"] != null && gvList.Attributes["SortDirection"] != null)
        {
            model.OrderStr = gvList.Attributes["SortExpression"].ToString()
                + "  " + gvList.Attributes["SortDirection"].ToString();
        }
        return model;
    }


    /// <summary>
    /// 按分页Model为GridViewEx赋值
    /// </summary>
    /// <param name="model"></param>
    /// <param name="gvList"></param>
    /// <returns></returns>
    public static bool SetPagingModel(PagingBase model, GridViewEx gvList)
    {
        // Rights and formats are applied first, then the totals in model.DicSum are copied into
        // the columns; this must run before DicSum is replaced below by a fresh zero-filled
        // dictionary.
        ColumnsSettingNew.SetGeneralColunms(gvList);
        ColumnsSettingNew.SetDicSum(gvList.Columns, model.DicSum);
        // Page index and size are read back from the grid, so the model follows the grid here.
        model.PageIndex = gvList.CurrentPageIndex;
        model.PageSize = gvList.PageSize;
        if (!gvList.AutoGenerateColumns)
        {
            model.DicSum = GetDicSum(gvList.Columns);
        }

        // The row count and result table from the model go to the grid; the method returns true in
        // every case.
        gvList.RowCount = model.RowCount;
        gvList.DtSource = model.ResultDt;
        return true;
    }

    #endregion


    #region Comm
    /// <summary>
    /// Applies the operator's price rights and the global display formats to each column, changing
    /// only ColVisible and GlobalFormatString; always returns true.
    /// </summary>
    public static bool SetGeneralColunms(GridViewEx gvList)
    {
        foreach (DataControlField dc in gvList.Columns)
        {
            IDataField dfl = dc as IDataField;
            // Operator "1001" skips the price checks. Otherwise PriceRight gives one character per
            // kind: position 0 IsCost, 1 IsPF, 2 IsIn, 3 IsSale, 4 IsMember, 5 IsSalary; "1" keeps
            // the column's visibility, anything else hides it. PriceRight must reach the position
            // read, e.g. six characters for IsSalary, or Substring throws.
            if (!BasePage.GVar.OperId.Trim().Equals("1001"))
            {
                switch (dfl.PriceGrant)
                {
                    case PriceGrantType.IsCost:

                        if (BasePage.GVar.PriceRight.Substring(0, 1).Equals("1"))
                        { dfl.ColVisible = dfl.ColVisible; }
                        else
                        { dfl.ColVisible = false; }
                        break;
                    case PriceGrantType.IsPF:
                        if (BasePage.GVar.PriceRight.Substring(1, 1).Equals("1"))
                        { dfl.ColVisible = dfl.ColVisible; }
                        else
                        { dfl.ColVisible = false; }
                        break;
                    case PriceGrantType.IsIn:
                        if (BasePage.GVar.PriceRight.Substring(2, 1).Equals("1"))
                        { dfl.ColVisible = dfl.ColVisible; }
                        else
                        { dfl.ColVisible = false; }
                        break;
                    case PriceGrantType.IsSale:
                        if (BasePage.GVar.PriceRight.Substring(3, 1).Equals("1"))
                        { dfl.ColVisible = dfl.ColVisible; }
                        else
                        { dfl.ColVisible = false; }
                        break;
                    case PriceGrantType.IsMember:

                        if (BasePage.GVar.PriceRight.Substring(4, 1).Equals("1"))
                        { dfl.ColVisible = dfl.ColVisible; }
                        else
                        { dfl.ColVisible = false; }
                        break;
                    case PriceGrantType.IsSalary:
                        if (BasePage.GVar.PriceRight.Substring(5, 1).Equals("1"))
                        { dfl.ColVisible = dfl.ColVisible; }
                        else
                        { dfl.ColVisible = false; }
                        break;

                }
            }

            // Format strings come from BasePage.GVar; Percent uses the .NET standard "p"
            // specifier, and any other GlobalFormat value leaves GlobalFormatString unchanged.
            switch (dfl.GlobalFormat)
            {
                case GlobalFormatType.Data:
                    dfl.GlobalFormatString = BasePage.GVar.DateFormat;
                    break;
                case GlobalFormatType.DateTime:
                    dfl.GlobalFormatString = BasePage.GVar.DateTimeFormat;
                    break;
                case GlobalFormatType.Number:
                    dfl.GlobalFormatString = BasePage.GVar.NumberFormat;
                    break;
                case GlobalFormatType.Price:
                    dfl.GlobalFormatString = BasePage.GVar.PriceFormat;
                    break;
                case GlobalFormatType.Amount:
                    dfl.GlobalFormatString = BasePage.GVar.AmountFormat;
                    break;
                case GlobalFormatType.Percent:
                    dfl.GlobalFormatString = "p";
                    break;
                case GlobalFormatType.Rate:
                    dfl.GlobalFormatString = BasePage.GVar.RateFormat;
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// 单一记录转换为显示用的表
    /// </summary>
    /// <param name="sqlDt"></param>
    /// <param name="defOrder"></param>
    /// <param name="defAll"></param>
    /// <returns></returns>
    public static DataTable TransToView(DataTable sqlDt, bool defOrder, bool defAll)
    {
        // Only a single settings row can be expanded; zero or several rows give null, which
        // GetSettings and DefaultSettings treat as nothing to apply and CheckSettings as a layout
        // to rebuild.
        if (sqlDt.Rows.Count != 1)
        {
            return null;
        }

        // Clone copies the schema only; col_order is retyped to Int32 while the copy is still
        // empty so sorting is numeric, putting 10 after 9 rather than after 1.
        DataTable viewDt = sqlDt.Clone();

        viewDt.Columns["col_order"].DataType = Type.GetType("System.Int32");

        string[] dtColId = sqlDt.Rows[0]["col_id"].ToString().Split(new char[] { '&' });

        string[] dtColName = sqlDt.Rows[0]["col_name"].ToString().Split(new char[] { '&' });
        string[] dtdefColName = sqlDt.Rows[0]["col_defname"].ToString().Split(new char[] { '&' });

        string[] dtColWidth = sqlDt.Rows[0]["col_width"].ToString().Split(new char[] { '&' });
        string[] dtdefColWidth = sqlDt.Rows[0]["col_defwidth"].ToString().Split(new char[] { '&' });

        string[] dtcolVisible = sqlDt.Rows[0]["col_visible"].ToString().Split(new char[] { '&' });
        string[] dtprtColVisible = sqlDt.Rows[0]["prt_visible"].ToString().Split(new char[] { '&' });
        string[] dtdefcolVisible = sqlDt.Rows[0]["col_defvisible"].ToString().Split(new char[] { '&' });


        string[] dtColOrder = sqlDt.Rows[0]["col_order"].ToString().Split(new char[] { '&' });
        string[] dtcolFlag = sqlDt.Rows[0]["col_flag"].ToString().Split(new char[] { '&' });
        string[] dtcolFormat = sqlDt.Rows[0]["col_format"].ToString().Split(new char[] { '&' });

        // Both page sizes must parse as integers, or int.Parse throws.
        int dtPageSize = int.Parse(sqlDt.Rows[0]["page_size"].ToString());
        int dtDefPageSize = int.Parse(sqlDt.Rows[0]["def_page_size"].ToString());

        // All eleven lists must split into the same number of pieces, otherwise null is returned;
        // col_format is compared with col_flag, which by then already matches col_id.
        if (dtColId.Length != dtColName.Length
            || dtColId.Length != dtdefColName.Length
            || dtColId.Length != dtColWidth.Length
            || dtColId.Length != dtdefColWidth.Length
            || dtColId.Length != dtprtColVisible.Length
            || dtColId.Length != dtcolVisible.Length
            || dtColId.Length != dtdefcolVisible.Length
            || dtColId.Length != dtColOrder.Length
            || dtColId.Length != dtcolFlag.Length
            || dtcolFlag.Length != dtcolFormat.Length)
        {
            return null;
        }


        // The last piece is the empty text after the trailing '&': "code&name&" splits into three
        // pieces and yields two rows, and without a trailing '&' the last real column would be
        // skipped.
        for (int i = 0; i < dtColId.Length - 1; i++)
        {
            DataRow dr = viewDt.NewRow();

            dr["frm_id"] = sqlDt.Rows[0]["frm_id"].ToString();
            dr["table_id"] = sqlDt.Rows[0]["table_id"].ToString();
            dr["frm_name"] = sqlDt.Rows[0]["frm_name"].ToString();
            dr["oper_id"] = sqlDt.Rows[0]["oper_id"].ToString();
            dr["col_id"] = dtColId[i].ToString();

            dr["col_name"] = dtColName[i].ToString();
            dr["col_defname"] = dtdefColName[i].ToString();

            dr["col_width"] = dtColWidth[i].ToString();
            dr["col_defwidth"] = dtdefColWidth[i].ToString();

            dr["col_visible"] = dtcolVisible[i].ToString();
            dr["prt_visible"] = dtprtColVisible[i].ToString();
            dr["col_defvisible"] = dtdefcolVisible[i].ToString();

            dr["col_order"] = dtColOrder[i].ToString();
            dr["col_flag"] = dtcolFlag[i].ToString();

            // Page sizes are repeated on every row, which lets GetSettings and others read them
            // from any row.
            dr["page_size"] = dtPageSize;
            dr["def_page_size"] = dtDefPageSize;
            dr["col_format"] = dtcolFormat[i].ToString();

            // defAll swaps in the default name, width and visibility; print visibility takes
            // col_defvisible too.
            if (defAll)
            {
                dr["col_name"] = dtdefColName[i].ToString();
                dr["col_width"] = dtdefColWidth[i].ToString();
                dr["col_visible"] = dtdefcolVisible[i].ToString();
                dr["prt_visible"] = dtdefcolVisible[i].ToString();
            }

            viewDt.Rows.Add(dr);
        }


        // Rows keep stored list order unless a default order or all defaults are requested, then
        // they are sorted by the numeric col_order.
        if (defOrder || defAll)
        {
            DataView dVie = viewDt.DefaultView;
            dVie.Sort = "col_order asc";
            viewDt = dVie.ToTable();
        }

        return viewDt;
    }

    /// <summary>
    /// 查找符合条件的行
    /// </summary>
    /// <param name="dt"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool FindCol(DataTable dt, string key)
    {
        // Compares trimmed texts, so " code" matches "code"; an empty table gives false.
        foreach (DataRow dr in dt.Rows)
        {
            if (dr["col_id"].ToString().Trim() == key.ToString().Trim())
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// 列名转换为字典
    /// </summary>
    /// <param name="dfColumns"></param>
    /// <returns></returns>
    public static Dictionary<string,decimal> GetDicSum(DataControlFieldCollection dfColumns)
    {

        // One zero-valued entry per IsSum column keyed by ColName; two sum columns with the same
        // ColName make Dictionary.Add throw. Null instead of an empty dictionary is returned when
        // no column sums, and SetDicSum accepts that.
        Dictionary<string, decimal> dic = new Dictionary<string, decimal>();
        foreach (var dfCell in dfColumns)
        {
            IDataField sIDataField = dfCell as IDataField;
            if (sIDataField.IsSum)
            {
                dic.Add(sIDataField.ColName, 0);
            }
        }
        if (dic.Count > 0)
        {
            return dic;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Copies totals into SumDec for columns whose ColName is a key; other columns keep their
    /// SumDec, and a null dictionary changes nothing.
    /// </summary>
    public static void SetDicSum(DataControlFieldCollection dfColumns, Dictionary<string, decimal> dictionary)
    {
        if (dictionary == null)
        {
            return;
        }

        foreach (var dfCell in dfColumns)
        {
            IDataField sIDataField = dfCell as IDataField;
            if (dictionary.Keys.Contains(sIDataField.ColName))
            {
                sIDataField.SumDec = dictionary[sIDataField.ColName];
            }
        }

    }
    #endregion Common
}
