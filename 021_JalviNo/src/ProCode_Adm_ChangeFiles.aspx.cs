/*
 * Lists the files in ~/POS/TempPos in a grid and deletes the file the client picks. LoadFileInfo
 * builds a DataTable of the non-zip files and hands it to FillGridViewEmptyRow, which pads and
 * binds it or falls back to an empty grid. Refresh, delete and the grid's own bind all go back
 * through LoadFileInfo.
 */
using System;
using EVMETOR.ISHOP4.BLL;
using System.Web;
using EVMETOR.Common;
using System.IO;
using System.Data;
using JalviNo.CalteNo.Application.Core;
using AjaxPro;

public partial class ProCode_Adm_ChangeFiles : BasePage
{
    #region 变量
    private SYSCustomerBll _objCusBll = new SYSCustomerBll();

    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // AjaxPro registration and the first listing happen only on first load.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Adm_ChangeFiles), this.Page);
            Show();
        }
        RegisterJs("SetDivHegith(0, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page);
    }
    public void Show()
    {
        LoadFileInfo();
    }
    public void LoadFileInfo()
    {
        try
        {
            string tempdir = Server.MapPath("~/POS/TempPos");
            // When the folder is missing, the method returns without touching the grid, so the
            // grid keeps whatever it showed before.
            if (!Directory.Exists(tempdir))
                return;

            DirectoryInfo di = new DirectoryInfo(tempdir);
            FileInfo[] filelist = di.GetFiles();
            DataTable files = new DataTable();
            files.Columns.Add("file_name");
            files.Columns.Add("oper_date");
            files.Columns.Add("file_length");
            files.Columns.Add("file_ext");
            files.Columns.Add("file_fullname");
            foreach (FileInfo info in filelist)
            {
                // Zip files are skipped. The comparison is case-sensitive, so a file ending in
                // ".ZIP" is still listed.
                if (info.Extension == ".zip")
                {
                    continue;
                }
                DataRow dr = files.NewRow();
                dr["file_name"] = info.Name;
                // The date and the size are stored as text; the size is the file length in bytes.
                dr["oper_date"] = info.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss");
                dr["file_length"] = info.Length.ToString();
                dr["file_ext"] = info.Extension;
                dr["file_fullname"] = info.FullName;
                files.Rows.Add(dr);
            }
            FillGridViewEmptyRow(gvFileList, files);
        }
        catch (Exception ex)
        {
            FillGridViewEmptyRow(gvFileList, null);
        }
    }
    public void FillGridViewEmptyRow(EVMETOR.WebControl.GridViewEx gv, DataTable dt = null)
    {
        try
        {
            // Blank rows are appended after the file rows, toward the grid's RowCount, before
            // binding. A null table or any failure shows the grid's empty state instead.
            if (dt != null)
            {
                for (int i = 0; i < gv.RowCount - dt.Rows.Count; i++)
                {
                    dt.Rows.Add(dt.NewRow());
                }
                gv.DataSource = dt;
                gv.DataBind();
            }
            else
            {
                gv.ResetEmptyData();
            }
        }
        catch (Exception ex)
        {
            gv.ResetEmptyData();
        }
    }
    protected void btnRefresh_ServerClick(object sender, EventArgs e)
    {
        try
        {
            // Keeps the client on this tab after the postback.
            RegisterJs2("tabchang", "TabChange('ctl00_btnChangeFiles');", this.Page);
            LoadFileInfo();
        }
        catch (Exception ex)
        {
            FillGridViewEmptyRow(gvFileList, null);
            Alert(ex.Message, this.Page);
        }
    }
    protected void btnDelete_ServerClick(object sender, EventArgs e)
    {
        try
        {
            RegisterJs2("tabchang", "TabChange('ctl00_btnChangeFiles');", this.Page);
            if (!string.IsNullOrEmpty(hidPath.Text.Trim()))
            {
                // Path.GetFileName keeps only the last name segment from hidPath, so "sub\a.txt"
                // resolves to a.txt directly inside TempPos.
                string path = Server.MapPath("~/POS/TempPos/" + Path.GetFileName(hidPath.Text.Trim()));
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                    Alert("删除成功!", this.Page);
                    // The list is reloaded only after a successful delete.
                    LoadFileInfo();
                }
                else
                {
                    Alert("文件不存在!", this.Page);
                }
            }
            else
            {
                Alert("请选择要删除的文件!", this.Page);
            }
        }
        catch (Exception ex)
        {
            Alert(ex.Message, this.Page);
        }
    }
    protected void gvFileList_Bind()
    {
        LoadFileInfo();
    }
}
