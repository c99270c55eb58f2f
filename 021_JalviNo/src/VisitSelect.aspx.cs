/*
 * Builds a report of member revisit results for one revisit subject, with optional branch, status
 * and date filters. Binding requires a subject. SetColumns then renames the satisfaction_degree_1
 * to _7 column headers after that subject's detail items, and Unin widens those headers according
 * to the length of their text. The query then runs with the master page's filter text and
 * GetConditions. PrintSheet is this page's ICommPrint entry: it runs the same query for all rows
 * and hands the table to the CommReport it is given.
 */
using System;
using System.Collections.Generic;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.Common;
using System.Data;
using EVMETOR.ISHOP4.MODEL;
using System.Web.UI.WebControls;

/// <summary>
/// 会员回访中的实施结果
/// </summary>
public partial class ProCode_Visit_VisitSelect : BasePage, ICommPrint
{
    #region 成员
    /// <summary>
    /// Business-layer objects for revisit subjects and revisit records.
    /// </summary>
    RMVipVisitMasterBll _rmVisitMaster = new RMVipVisitMasterBll();
    RMVipVisitBll _rmVipVisitBll = new RMVipVisitBll();
    #endregion

    #region 页面事件

    /// <summary>
    /// 页面加载事件
    /// </summary>
    /// <param name="sender">对象</param>
    /// <param name="e">事件</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //表格加载默认显示

        if (!IsPostBack)
        {
            // Report_Query_day sets how many days back the default range starts. A missing,
            // non-numeric, zero or negative value falls back to 30 days.
            string day = PubClass.GetSystemValue("Report_Query_day");
            int intDay = 0;
            int.TryParse(day, out intDay);
            if(intDay <=0)
            {
                intDay = 30;
            }      
            this.ucOperDateStart.Text = DateTime.Now.AddDays(-intDay).ToString("yyyy-MM-dd"); 
            this.ucOperDateStart.Text2 = DateTime.Now.ToString("yyyy-MM-dd");
            GetSubjectMaster1();
        }

        RegisterJs("SetDivHegith(6, '', 'SheetDetailDiv');", this.Page);
    }

    #endregion

    #region 查询列表
    protected void gvRpt_Bind()
    {
        //设置列
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvRpt);
        PagingBase model = ColumnsSetting.GetPagingModel(gvRpt);
        string common = ucVisitSubject.objNo.Text.Trim();
        
        // Without a subject an alert is shown and the method returns before querying, so the grid
        // keeps its previous rows.
        if (common.Trim() == "")
        {
            Alert("请选择回访主题！", this.Page);
            return;
        }

       // Headers are renamed before Unin runs, because the widths are chosen from the new header
       // text.
       SetColumns(common);
       Unin();
        TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
        if (!string.IsNullOrEmpty(txtFiltrate.Text))
        {
            // The master page's filter text, when present, is turned into an extra where clause on
            // the paging model.
            model.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
        }
         Dictionary<string, string> dic = GetConditions();

        _rmVipVisitBll.GetAllVisitInfoss(model, dic);

        ColumnsSetting.SetPagingModel(model, gvRpt);
    }
    private Dictionary<string, string> GetConditions()
    {
        // Only non-blank fields become conditions. Data-grant conditions are added after the
        // user's filters.
        Dictionary<string, string> conditions = new Dictionary<string, string>();
        if(!string.IsNullOrEmpty(txtBranch.objNo.Text.Trim()))
        conditions.Add("branch_no", txtBranch.objNo.Text.Trim());
        if(!string.IsNullOrEmpty(ucVisitSubject.objNo.Text.Trim()))
        conditions.Add("sub_no", ucVisitSubject.objNo.Text.Trim());
        if (!string.IsNullOrEmpty(rdoApproveFlag.SelectedValue))
            conditions.Add("visit_status", rdoApproveFlag.SelectedValue);
        if (!string.IsNullOrEmpty(ucOperDateStart.Text.Trim()))
            conditions.Add("oper_date_start", ucOperDateStart.Text.Trim());
        if (!string.IsNullOrEmpty(ucOperDateStart.Text2.Trim()))
            conditions.Add("oper_date_end", ucOperDateStart.Text2.Trim());
        this.GetDataGrantConditions(ref conditions);
        return conditions;
    }
    public void GetSubjectMaster1()
    {
    }




    public void Unin()
    {
        // For each of the seven satisfaction columns, a header of 10 to 15 characters gets 230 px
        // and one of 8 or 9 characters gets 190 px. For example, a 12-character header gets 230
        // px; shorter or longer headers keep their width.
        if (gvRpt.GetColumn("satisfaction_degree_1").HeaderText.Length >= 10 && gvRpt.GetColumn("satisfaction_degree_1").HeaderText.Length <= 15)
        {
            gvRpt.GetColumn("satisfaction_degree_1").HeaderStyle.Width = Unit.Pixel(230);
        }
        else if (gvRpt.GetColumn("satisfaction_degree_1").HeaderText.Length >= 8 && gvRpt.GetColumn("satisfaction_degree_1").HeaderText.Length < 10)
        {
            gvRpt.GetColumn("satisfaction_degree_1").HeaderStyle.Width = Unit.Pixel(190);
        }

        if (gvRpt.GetColumn("satisfaction_degree_2").HeaderText.Length >= 10 && gvRpt.GetColumn("satisfaction_degree_2").HeaderText.Length <= 15)
        {
            gvRpt.GetColumn("satisfaction_degree_2").HeaderStyle.Width = Unit.Pixel(230);
        }
        else if (gvRpt.GetColumn("satisfaction_degree_2").HeaderText.Length >= 8 && gvRpt.GetColumn("satisfaction_degree_2").HeaderText.Length < 10)
        {
            gvRpt.GetColumn("satisfaction_degree_2").HeaderStyle.Width = Unit.Pixel(190);
        }

        if (gvRpt.GetColumn("satisfaction_degree_3").HeaderText.Length >= 10 && gvRpt.GetColumn("satisfaction_degree_3").HeaderText.Length <= 15)
        {
            gvRpt.GetColumn("satisfaction_degree_3").HeaderStyle.Width = Unit.Pixel(230);
        }
        else if (gvRpt.GetColumn("satisfaction_degree_3").HeaderText.Length >= 8 && gvRpt.GetColumn("satisfaction_degree_3").HeaderText.Length < 10)
        {
            gvRpt.GetColumn("satisfaction_degree_3").HeaderStyle.Width = Unit.Pixel(190);
        }

        if (gvRpt.GetColumn("satisfaction_degree_4").HeaderText.Length >= 10 && gvRpt.GetColumn("satisfaction_degree_4").HeaderText.Length <= 15)
        {
            gvRpt.GetColumn("satisfaction_degree_4").HeaderStyle.Width = Unit.Pixel(230);
        }
        else if (gvRpt.GetColumn("satisfaction_degree_4").HeaderText.Length >= 8 && gvRpt.GetColumn("satisfaction_degree_4").HeaderText.Length < 10)
        {
            gvRpt.GetColumn("satisfaction_degree_4").HeaderStyle.Width = Unit.Pixel(190);
        }

        if (gvRpt.GetColumn("satisfaction_degree_5").HeaderText.Length >= 10 && gvRpt.GetColumn("satisfaction_degree_5").HeaderText.Length <= 15)
        {
            gvRpt.GetColumn("satisfaction_degree_5").HeaderStyle.Width = Unit.Pixel(230);
        }
        else if (gvRpt.GetColumn("satisfaction_degree_5").HeaderText.Length >= 8 && gvRpt.GetColumn("satisfaction_degree_5").HeaderText.Length < 10)
        {
            gvRpt.GetColumn("satisfaction_degree_5").HeaderStyle.Width = Unit.Pixel(190);
        }

        if (gvRpt.GetColumn("satisfaction_degree_6").HeaderText.Length >= 10 && gvRpt.GetColumn("satisfaction_degree_6").HeaderText.Length <= 15)
        {
            gvRpt.GetColumn("satisfaction_degree_6").HeaderStyle.Width = Unit.Pixel(230);
        }
        else if (gvRpt.GetColumn("satisfaction_degree_6").HeaderText.Length >= 8 && gvRpt.GetColumn("satisfaction_degree_6").HeaderText.Length < 10)
        {
            gvRpt.GetColumn("satisfaction_degree_6").HeaderStyle.Width = Unit.Pixel(190);
        }

        if (gvRpt.GetColumn("satisfaction_degree_7").HeaderText.Length >= 10 && gvRpt.GetColumn("satisfaction_degree_7").HeaderText.Length <= 15)
        {
            gvRpt.GetColumn("satisfaction_degree_7").HeaderStyle.Width = Unit.Pixel(230);
        }
        else if (gvRpt.GetColumn("satisfaction_degree_7").HeaderText.Length >= 8 && gvRpt.GetColumn("satisfaction_degree_7").HeaderText.Length < 10)
        {
            gvRpt.GetColumn("satisfaction_degree_7").HeaderStyle.Width = Unit.Pixel(190);
        }

    }
    protected void SetColumns(string common)
    {
        //判断是不是该主题下的回访即可
        DataTable dt = _rmVipVisitBll.GetAllVisitInfo(GetConditions());
        if (dt.Rows.Count <= 0)
        {
            dt.Rows.Add(dt.NewRow());
        }
        DataTable dt1 = new DataTable();
        dt1 = _rmVipVisitBll.GetAllDetails(common);
        // Headers are renamed only when the subject has at most 7 detail rows. Column i takes the
        // first field of row i-1; for example, 3 rows rename columns 1 to 3 and leave 4 to 7
        // unchanged. With 8 or more rows, no header is renamed.
        if (dt1.Rows.Count <= 7)
        {
            for (int i = 1; i <= dt1.Rows.Count; i++)
            {
                string HeaderText = dt1.Rows[i - 1][0].ToString();

                gvRpt.GetColumn("satisfaction_degree_" + i).HeaderText = HeaderText;
            }
        }
    }
    #endregion

    #region 打印处理


    public void PrintSheet(object printModel)
    {
        ((HiddenField)Master.FindControl("hdTableID")).Value = "";
        //打印当前查询条件下的所有数据
        PagingBase model = ColumnsSetting.GetPagingModel(gvRpt);
        // Requests all rows under the current conditions and filter text. There is no subject
        // check and no header renaming on this path.
        model.GeAllData = true;
        TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
        if (!string.IsNullOrEmpty(txtFiltrate.Text))
        {
            model.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
        }
        Dictionary<string, string> dic = GetConditions();

        _rmVipVisitBll.GetAllVisitInfoss(model, dic);
        (printModel as CommReport).dtdata = model.ResultDt;
    }
    #endregion
}
