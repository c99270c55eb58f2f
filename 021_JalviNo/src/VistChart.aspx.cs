/*
 * Shows visit survey satisfaction results for one visit subject as eight pie charts and a paged
 * detail grid. gvRpt_Bind drives a refresh: it requires a selected subject, then GetDate fetches
 * per-detail counts padded to seven rows. SetAllChart1 reshapes those counts into one row per pie
 * slice plus a summary group, and SetChart draws them into Chart1 to Chart8. GetDateToPage then
 * runs the same filters through the paging model to fill gvRpt. Filters come from the branch,
 * subject, status and date range controls, and branch visibility is narrowed by the operator's
 * data grant conditions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common.Comm;
using EVMETOR.CalteNo.Web;
using EVMETOR.WebMMS.Web.Model.Visit;
using System.Web.UI.DataVisualization.Charting;
using System.Drawing;
using EVMETOR.WebMMS.Model.Visit;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.DAL;
using Microsoft.Reporting.WebForms;
using EVMETOR.Common;


public partial class ProCode_Visit_VistChart : BasePage, ICommPrint
{
    RptQueryBll bll = new RptQueryBll();
    /// <summary>
    /// Supplies the detail labels, the chart counts and the paged grid data.
    /// </summary>
    RMVipVisitBll _rmVipVisitBll = new RMVipVisitBll();
    RMVipVisitMasterBll _rmVisitMaster = new RMVipVisitMasterBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // On first load, the master page's column setting, print and filter buttons are hidden and
        // the default date range is set.
        if (!IsPostBack)
        {
            (Master.FindControl("btnSet") as HtmlContainerControl).Visible = false;
            (Master.FindControl("btnPrint") as HtmlContainerControl).Visible = false;
            (Master.FindControl("btnFiltrate") as HtmlContainerControl).Visible = false;
            InitPage();
            GetSubjectMaster1();
        }
        // Runs on every request so the grid area is resized after partial postbacks too.
        RegisterJs("SetDivHegith(7, '', 'SheetDetailDiv');", this.Page);
    }
    private void InitPage()
    {
        // The start date goes back by the system value Report_Query_day in days; for example, 30
        // puts it 30 days before today. If the value is not an integer, it goes back one month.
        // The end date is today.
        int queryDays = 0;
        if (int.TryParse(PubClass.GetSystemValue("Report_Query_day"), out queryDays))
        {
            ucOperDateStart.Text = DateTime.Now.AddDays(-queryDays).ToString("yyyy-MM-dd");
        }
        else
        {
            ucOperDateStart.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
        }
        ucOperDateStart.Text2 = DateTime.Now.ToString("yyyy-MM-dd");
        GetSubjectMaster1();

    }
    #region 获取主题信息


    public void GetSubjectMaster1()
    {

    }
    #endregion
    #region 数据绑定
    protected void gvRpt_Bind()
    {

        // Without a subject nothing is queried, and the charts and grid keep their previous
        // content.
        string sCommon = ucVisitSubject.objNo.Text.Trim();
        if (sCommon.Trim() == "")
        {
            Alert("请选择回访主题!", this.Page);
            return;
        }
        
        // Charts are built before the grid is refreshed; both read the same filter controls.
        DataTable dt = GetDate(sCommon);//获取回访数据
        
        SetAllChart1(dt);
        GetDateToPage(sCommon);
        
    }
    /// <summary>
    /// Builds a filter map with keys branch_no, sub_no, visit_status, begindate and enddate,
    /// leaving out blank controls, then adds the data grant conditions.
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> htConditions = new Dictionary<string, string>();

        if (!string.IsNullOrEmpty(txtBranch.objNo.Text.Trim()))
        {
            htConditions.Add("branch_no", txtBranch.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(ucVisitSubject.objNo.Text.Trim()))
        {
            htConditions.Add("sub_no", ucVisitSubject.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(rdoApproveFlag.SelectedValue))
        {
            htConditions.Add("visit_status", rdoApproveFlag.SelectedValue);
        }
        if (!string.IsNullOrEmpty(ucOperDateStart.Text.Trim()))
        {
            htConditions.Add("begindate", ucOperDateStart.Text.Trim());
        }
        if (!string.IsNullOrEmpty(ucOperDateStart.Text2.Trim()))
        {
            htConditions.Add("enddate", ucOperDateStart.Text2.Trim());
        }

        GetDataGrantConditions(ref htConditions);
        return htConditions;
    }

    /// <summary>
    /// Called through ICommPrint. It expects printModel to be a CommReport and gives it the grid's
    /// current data source, after clearing the master page's hdTableID value.
    /// </summary>
    public void PrintSheet(object printModel)
    {
        (Master.FindControl("hdTableID") as HiddenField).Value = "";
        PagingBase tModel = ColumnsSetting.GetPagingModel(this.gvRpt);
        tModel.GeAllData = true;
        (printModel as CommReport).dtdata = this.gvRpt.DtSource;
    }

    /// <summary>
    /// Returns one row per survey detail with its label and four satisfaction counts, always at
    /// least seven rows.
    /// </summary>
    public DataTable GetDate(string common)
    {
        // The first column of up to seven detail rows fills detail1 to detail7, and missing slots
        // get placeholder labels. For example, three rows fill detail1 to detail3, and detail4 to
        // detail7 become 明细4 to 明细7. With more than seven rows, none of the branches below runs
        // and the detail fields are not assigned here.
        DataTable dt = _rmVipVisitBll.GetAllDetail(common);
        int i = dt.Rows.Count;
        VisitCard model = new VisitCard();
        if (i == 7)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = dt.Rows[1][0].ToString();
            model.detail3 = dt.Rows[2][0].ToString();
            model.detail4 = dt.Rows[3][0].ToString();
            model.detail5 = dt.Rows[4][0].ToString();
            model.detail6 = dt.Rows[5][0].ToString();
            model.detail7 = dt.Rows[6][0].ToString();
        }
        if (i == 0)
        {
            model.detail1 = "明细1";
            model.detail2 = "明细2";
            model.detail3 = "明细3";
            model.detail4 = "明细4";
            model.detail5 = "明细5";
            model.detail6 = "明细6";
            model.detail7 = "明细7";
        }
        if (i == 1)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = "明细2";
            model.detail3 = "明细3";
            model.detail4 = "明细4";
            model.detail5 = "明细5";
            model.detail6 = "明细6";
            model.detail7 = "明细7";
        }
        if (i == 2)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = dt.Rows[1][0].ToString();
            model.detail3 = "明细3";
            model.detail4 = "明细4";
            model.detail5 = "明细5";
            model.detail6 = "明细6";
            model.detail7 = "明细7";
        }
        if (i == 3)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = dt.Rows[1][0].ToString();
            model.detail3 = dt.Rows[2][0].ToString();
            model.detail4 = "明细4";
            model.detail5 = "明细5";
            model.detail6 = "明细6";
            model.detail7 = "明细7";
        }
        if (i == 4)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = dt.Rows[1][0].ToString();
            model.detail3 = dt.Rows[2][0].ToString();
            model.detail4 = dt.Rows[3][0].ToString();
            model.detail5 = "明细5";
            model.detail6 = "明细6";
            model.detail7 = "明细7";
        }
        if (i == 5)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = dt.Rows[1][0].ToString();
            model.detail3 = dt.Rows[2][0].ToString();
            model.detail4 = dt.Rows[3][0].ToString();
            model.detail5 = dt.Rows[4][0].ToString();
            model.detail6 = "明细6";
            model.detail7 = "明细7";
        }
        if (i == 6)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = dt.Rows[1][0].ToString();
            model.detail3 = dt.Rows[2][0].ToString();
            model.detail4 = dt.Rows[3][0].ToString();
            model.detail5 = dt.Rows[4][0].ToString();
            model.detail6 = dt.Rows[5][0].ToString();
            model.detail7 = "明细7";
        }
        // Begin date, end date and status are assigned only when given; branch and subject fall
        // back to empty strings.
        if (txtBranch.objNo.Text != "")
        {
            model.branch_no = txtBranch.objNo.Text.ToString();
        }
        else 
        {
            model.branch_no = "";
        }
        if (ucOperDateStart.Text != "")
        {
            model.beginTime = ucOperDateStart.Text.Trim();
        }
        if (ucOperDateStart.Text2.Trim() != "")
        {
            model.endTime = ucOperDateStart.Text2.Trim();
        }
        if (ucVisitSubject.objNo.Text.Trim() != "")//回访主题
        {
            model.visit_subject = ucVisitSubject.objNo.Text.Trim();
        }
        else
        {
            model.visit_subject = "";
        }
        if (rdoApproveFlag.SelectedValue.Trim() != "")//专柜返回情况
        {
            model.visitStatus = rdoApproveFlag.SelectedValue.Trim();
        }
        // Only the DataGrantBranch entry is passed on; it stays empty when the grant conditions
        // lack it.
        Dictionary<string, string> htConditions = new Dictionary<string, string>();
        GetDataGrantConditions(ref htConditions);
        string branch_power = "";
        if (htConditions.Keys.Contains("DataGrantBranch"))
        {
            branch_power = htConditions["DataGrantBranch"].Trim();
        }
        // Each returned row is read with its label at column 0 and the counts at columns 1 to 4,
        // the positions SetAllChart1 uses. The padding below fills satisfaction_degree and count_1
        // to count_4 by name.
        DataTable dr = _rmVipVisitBll.GetAllVisit(model, branch_power);

        // Pads to seven rows so every detail chart and the truncation loop below have a row. For
        // example, four rows get three extra rows labeled 明细1, 明细2 and 明细3 with all counts "0";
        // padded labels count from 1 however many rows came back.
        if (dr.Rows.Count < 7)
        {
            int _i = dr.Rows.Count;
            for (int j = 0; j < 7 - _i; j++)
            {
                DataRow _dr = dr.NewRow();
                dr.Rows.Add(_dr);
                _dr["satisfaction_degree"] = "明细" + (j + 1);
                _dr["count_1"] = "0";
                _dr["count_2"] = "0";
                _dr["count_3"] = "0";
                _dr["count_4"] = "0";
            }

        }
        // Labels over ten characters are cut to ten plus "...". Only the first seven rows are
        // checked, and the padding guarantees they exist.
        for (int k = 0;k < 7;k++)
            if (dr.Rows[k]["satisfaction_degree"].ToString().Length > 10)
            {
                dr.Rows[k]["satisfaction_degree"] = dr.Rows[k]["satisfaction_degree"].ToString().Substring(0, 10) + "...";
            }

        return dr;
    }

    /// <summary>
    /// Builds the same query model as GetDate. It then applies the operator's column settings and
    /// the master page filter text to the grid's paging model, lets GetAllVisitToPage fill it, and
    /// writes it back to gvRpt.
    /// </summary>
    public void GetDateToPage(string common)
    {
        
        DataTable dt = _rmVipVisitBll.GetAllDetail(common);
        int i = dt.Rows.Count;
        VisitCard model = new VisitCard();
        if (i == 7)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = dt.Rows[1][0].ToString();
            model.detail3 = dt.Rows[2][0].ToString();
            model.detail4 = dt.Rows[3][0].ToString();
            model.detail5 = dt.Rows[4][0].ToString();
            model.detail6 = dt.Rows[5][0].ToString();
            model.detail7 = dt.Rows[6][0].ToString();
        }
        if (i == 0)
        {
            model.detail1 = "明细1";
            model.detail2 = "明细2";
            model.detail3 = "明细3";
            model.detail4 = "明细4";
            model.detail5 = "明细5";
            model.detail6 = "明细6";
            model.detail7 = "明细7";
        }
        if (i == 1)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = "明细2";
            model.detail3 = "明细3";
            model.detail4 = "明细4";
            model.detail5 = "明细5";
            model.detail6 = "明细6";
            model.detail7 = "明细7";
        }
        if (i == 2)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = dt.Rows[1][0].ToString();
            model.detail3 = "明细3";
            model.detail4 = "明细4";
            model.detail5 = "明细5";
            model.detail6 = "明细6";
            model.detail7 = "明细7";
        }
        if (i == 3)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = dt.Rows[1][0].ToString();
            model.detail3 = dt.Rows[2][0].ToString();
            model.detail4 = "明细4";
            model.detail5 = "明细5";
            model.detail6 = "明细6";
            model.detail7 = "明细7";
        }
        if (i == 4)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = dt.Rows[1][0].ToString();
            model.detail3 = dt.Rows[2][0].ToString();
            model.detail4 = dt.Rows[3][0].ToString();
            model.detail5 = "明细5";
            model.detail6 = "明细6";
            model.detail7 = "明细7";
        }
        if (i == 5)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = dt.Rows[1][0].ToString();
            model.detail3 = dt.Rows[2][0].ToString();
            model.detail4 = dt.Rows[3][0].ToString();
            model.detail5 = dt.Rows[4][0].ToString();
            model.detail6 = "明细6";
            model.detail7 = "明细7";
        }
        if (i == 6)
        {
            model.detail1 = dt.Rows[0][0].ToString();
            model.detail2 = dt.Rows[1][0].ToString();
            model.detail3 = dt.Rows[2][0].ToString();
            model.detail4 = dt.Rows[3][0].ToString();
            model.detail5 = dt.Rows[4][0].ToString();
            model.detail6 = dt.Rows[5][0].ToString();
            model.detail7 = "明细7";
        }
        if (txtBranch.objNo.Text != "")
        {
            model.branch_no = txtBranch.objNo.Text.ToString();
        }
        else
        {
            model.branch_no = "";
        }
        if (ucOperDateStart.Text != "")
        {
            model.beginTime = ucOperDateStart.Text.Trim();
        }
        if (ucOperDateStart.Text2.Trim() != "")
        {
            model.endTime = ucOperDateStart.Text2.Trim();
        }
        if (ucVisitSubject.objNo.Text.Trim() != "")//回访主题
        {
            model.visit_subject = ucVisitSubject.objNo.Text.Trim();
        }
        else
        {
            model.visit_subject = "";
        }
        if (rdoApproveFlag.SelectedValue.Trim() != "")//专柜返回情况
        {
            model.visitStatus = rdoApproveFlag.SelectedValue.Trim();
        }
        // Unlike GetConditions, this dictionary holds only the data grant conditions. It is passed
        // whole to GetAllVisitToPage together with the extracted branch value.
        Dictionary<string, string> htConditions = new Dictionary<string, string>();
        GetDataGrantConditions(ref htConditions);
        string branch_power = "";
        if (htConditions.Keys.Contains("DataGrantBranch"))
        {
            branch_power = htConditions["DataGrantBranch"].Trim();
        }


        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvRpt);//根据用户权限显示列
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvRpt);

        // Expects the master page to have a txtFiltrate text box; non-empty text becomes the
        // paging model's FiltrateWhere.
        TextBox upFiltrate = Master.FindControl("txtFiltrate") as TextBox;
        if (!string.IsNullOrEmpty(upFiltrate.Text))
        {
            pageModel.FiltrateWhere = CreateFiltrateWhere(upFiltrate.Text);
        }
        _rmVipVisitBll.GetAllVisitToPage(pageModel, model, branch_power, htConditions);
        ColumnsSetting.SetPagingModel(pageModel, gvRpt);
        
    }
    /// <summary>
    /// 查出数据后重组回访数据
    /// </summary>
    /// <param name="dt"></param>
    public void SetAllChart1(DataTable dt)
    {
        // These labels are in the same order as count columns 1 to 4, so count_1 is charted under
        // the first label, and so on.
        string[] degree = new string[] { "很满意", "一般", "还需改进", "不满" };//回访调查满意度种类
        DataTable dt_new = new DataTable();
        dt_new.Columns.Add("ID");
        dt_new.Columns.Add("name");
        dt_new.Columns.Add(new DataColumn("num",typeof(int)));
        dt_new.Columns.Add("tableName");
        // Each input row i becomes group ID i+1, with one row per satisfaction label whose count
        // is positive. For example, counts 5, 0, 2, 0 in the first row give two rows with ID 1,
        // for the first and third labels. Zero counts are dropped so empty slices are not drawn.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            for (int j = 0; j < degree.Length; j++)
            {
                DataRow dr = dt_new.NewRow();
                if (Convert.ToInt32(dt.Rows[i][j + 1].ToString()) > 0)
                {
                    dr["ID"] = i + 1;
                    dr["name"] = degree[j];
                    dr["num"] = Convert.ToInt32(dt.Rows[i][j + 1].ToString());
                    dr["tableName"] = dt.Rows[i][0].ToString();
                    dt_new.Rows.Add(dr);
                }
            }
        }

        // The summary group takes ID row count plus one, which is 8 when GetDate returned exactly
        // seven rows, so it lands in Chart8. SetChart never draws IDs above 8.
        int s1 = dt.Rows.Count;
        foreach (string status in degree)
        {
            int x = 0;
            DataRow dr_new2 = dt_new.NewRow();
            dr_new2["ID"] = s1 + 1;
            
            // Totals each label across all groups; for example, 5 in group 1 and 3 in group 2 give
            // 8. A sum over no matching rows yields DBNull, whose text fails to parse, so x stays
            // 0 and that label is left out of the summary.
            object totalCount = dt_new.Compute("Sum(num)", string.Format(" name='{0}'", status));
            int.TryParse(totalCount.ToString(), out x);

            if (x > 0)
            {
                dr_new2["num"] = x;
                dr_new2["name"] = status;
                dr_new2["tableName"] = "回访调查综合评比";
                dt_new.Rows.Add(dr_new2);
                
            }
            
        }
        SetChart(dt_new);
    }

    /// <summary>
    /// Draws group ID i into chart i for i from 1 to 8. Each is a pie labeled with percentages and
    /// placed in ChartArea{i}, which that chart's markup has to define.
    /// </summary>
    private void SetChart(DataTable dt)
    {
        for (int i = 1; i <= 8; i++)
        {
            // Clearing first keeps repeated binds from stacking titles and series on the same
            // chart.
            ChartClear(i);

            Series series = new Series(i.ToString());
            series.ChartType = SeriesChartType.Pie;
            series.Label = "#PERCENT";
            series.BorderWidth = 3;
            series.ShadowOffset = 2;
            series.EmptyPointStyle.CustomProperties = "DrawingStyle=Cylinder";
            series.ChartArea = string.Format("ChartArea{0}", i);

            // The title is the tableName of the last matching row. A group with no rows gets an
            // empty title and an empty pie.
            DataRow[] selectRows = dt.Select(string.Format(" ID={0} ", i));
            string title = "";
            foreach (DataRow row in selectRows)
            {
                title = row["tableName"].ToString();
                DataPoint point = new DataPoint();
                point.LegendText = row["name"].ToString();
                // A point without a positive count keeps only its legend text; rows from
                // SetAllChart1 always have a positive count.
                if (Convert.ToInt32(row["num"].ToString()) > 0)
                {
                    point.SetValueXY(row["name"].ToString(), Convert.ToDouble(row["num"].ToString()));
                }
                series.Points.Add(point);
            }
            // Titles longer than 18 characters are cut to 18 plus "...".
            if (title.Length > 18)
            {
                title = title.Substring(0, 18) + "...";
            }
            System.Web.UI.DataVisualization.Charting.Title tl = new System.Web.UI.DataVisualization.Charting.Title(title);
            tl.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            switch (i)
            {
                case 1:
                    Chart1.Series.Add(series);
                    Chart1.Titles.Add(tl);
                    break;
                case 2:
                    Chart2.Series.Add(series);
                    Chart2.Titles.Add(tl);
                    break;
                case 3:
                    Chart3.Series.Add(series);
                    Chart3.Titles.Add(tl);
                    break;
                case 4:
                    Chart4.Series.Add(series);
                    Chart4.Titles.Add(tl);
                    break;
                case 5:
                    Chart5.Series.Add(series);
                    Chart5.Titles.Add(tl);
                    break;
                case 6:
                    Chart6.Series.Add(series);
                    Chart6.Titles.Add(tl);
                    break;
                case 7:
                    Chart7.Series.Add(series);
                    Chart7.Titles.Add(tl);
                    break;
                case 8:
                    Chart8.Series.Add(series);
                    Chart8.Titles.Add(tl);
                    break;
            }
        }
    }

    /// <summary>
    /// Removes the titles and series of chart i; values outside 1 to 8 do nothing.
    /// </summary>
    private void ChartClear(int i)
    {
        switch (i)
        {
            case 1:
                Chart1.Titles.Clear();
                Chart1.Series.Clear();
                break;
            case 2:
                Chart2.Titles.Clear();
                Chart2.Series.Clear();
                break;
            case 3:
                Chart3.Titles.Clear();
                Chart3.Series.Clear();
                break;
            case 4:
                Chart4.Titles.Clear();
                Chart4.Series.Clear();
                break;
            case 5:
                Chart5.Titles.Clear();
                Chart5.Series.Clear();
                break;
            case 6:
                Chart6.Titles.Clear();
                Chart6.Series.Clear();
                break;
            case 7:
                Chart7.Titles.Clear();
                Chart7.Series.Clear();
                break;
            case 8:
                Chart8.Titles.Clear();
                Chart8.Series.Clear();
                break;
        }
    }
    #endregion
}
