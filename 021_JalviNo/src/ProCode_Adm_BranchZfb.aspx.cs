/*
 * Lists branches with their branch_zno values in an editable grid and saves the edited table back
 * in one call. ShowTendItem loads the table into the grid's DtSource, cell edits change those rows
 * in place, and btnSave_Click passes the same table to updateBranchZno.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Application.Core;
using System.Data;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public partial class ProCode_Adm_BranchZfb : BasePage
{
    #region 业务类的实例
    BDBranchInfoBll _bf = new BDBranchInfoBll();
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Adm_BranchZfb),this.Page);      
        if (!IsPostBack)
        {
            // The grid is reset and loaded only on first load; postbacks keep editing the table
            // already held in DtSource.
            gvTendItemList.ResetEmptyData();
            ShowTendItem();
        }
        RegisterJs("SetDivHegith(11, '', 'Div1');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvTendItemList', 'Div1')",this.Page);
    }
    /// <summary>
    /// 显示门店账号列表
    /// </summary>
    private void ShowTendItem()
    {
        DataTable dt = _bf.GetBranchZnoList();
        gvTendItemList.DtSource = dt;
        gvTendItemList.DataTableBing();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
       DataTable dt = gvTendItemList.DtSource;
       // The single result of the whole batch update decides whether the success or the failure
       // alert is shown.
       if (_bf.updateBranchZno(dt))
       {
           Alert("保存成功！", this.Page);
       }
       else
       {
           Alert("保存失败！", this.Page);
       }
    }

    protected void gvTendItemList_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        DataRow currRow = e.CurrentRow;
        object dsVal = currRow[e.ColumnName];
        string valStr = string.Empty;
        switch (e.ColumnName.ToLower())
        {
            case "branch_zno":
                valStr = dsVal.ToString();
                // The edited value is passed through SIString.GetString with 60 and written back
                // into the row; the grid is then rebound so it shows the stored value.
                currRow["branch_zno"] = EVMETOR.Common.SIString.GetString(valStr, 60);
                break;
            default:
                break;
        }
        gvTendItemList.DataTableBing();
    }
    protected void gvTendItemList_Bind()
    {
        ColumnsSetting.SetGeneralColunms(gvTendItemList);
        if (gvTendItemList.DtSource != null)
        {
            DataRow dr = gvTendItemList.DtSource.NewRow();
            DataRow[] chkRows = gvTendItemList.DtSource.Select();
            // A blank row is added only when the table has none, so the grid still has a row to
            // draw. The new row is created either way but attached only in that case.
            if (chkRows.Length == 0)
            {
                gvTendItemList.DtSource.Rows.Add(dr);
            }
        }
        gvTendItemList.DataSumRefresh();
    }
}
