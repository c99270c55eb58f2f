using System.Data;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;

/// <summary>
/// 打印/导出数据: the pages fill it and put it in Session["pintQryData"]; the report, export and print pages
/// (RdlcDoc_ReportShow, ReportShowNew, BaseExport, BaseSheetExport, ReportExcel) read it back.
/// </summary>
public class CommReport
{
    public string menuId;
    public DataControlFieldCollection listDf;
    public ReportParameter[] rptParam;
    public DataTable dtdata;
    public object objdata;
    public string OtherShowInfo;
    public string ShowChinaSumCloum = string.Empty;
}
