/*
 * Edits the two lists a POS second screen shows, play files (type "1", gvBF) and scrolling ad text
 * (type "2", gvGG), plus a switch for unified head-office management. Each list is read once into
 * the DataTable held by its grid's DtSource. Every add, modify and delete then works on that
 * in-memory table, finding rows by the 1-based rownumber that client script puts in hidBFNO or
 * hidGGNO. An added or changed play file arrives as "name$branches" text in hidBFFileName. Nothing
 * reaches the database until btnSave_Click stores the switch, logs it and rewrites each type's
 * stored rows from the grid.
 */
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 双屏设置
/// </summary>
public class ProCode_Rtm_DoubleScreenSetting : BasePage
{
    protected UpdatePanel UpdatePanel1;
    protected TextBox hidGGNO;
    protected TextBox hidBFNO;
    protected TextBox hidBFFileName;
    protected TextBox hidBFBranchList;
    protected System.Web.UI.HtmlControls.HtmlInputButton hidBFAdd;
    protected TextBox hidBFExistNames;
    protected RadioButton rdoUnifySetY;
    protected RadioButton rdoUnifySetN;
    protected Button btnAddfBF;
    protected Button btnModifyPlay;
    protected Button btnDelBF;
    protected EVMETOR.WebControl.GridViewEx gvBF;
    protected Button btnAddfGG;
    protected Button btnModifyGG;
    protected Button btnDelGG;
    protected EVMETOR.WebControl.GridViewEx gvGG;
    protected Panel pnlNew;
    protected Label lblGGTitle;
    protected Controls_UCBaseCode txtTo;
    protected TextBox txtGGContent;
    protected Button btnOK;
    protected Button btnBack;
    protected Button btnSave;
    protected Button Button2;

    SYSPosStatusBll _bll = new SYSPosStatusBll();
    
   
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Registers this page type with AjaxPro so its members can be called from client
            // script.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Rtm_DoubleScreenSetting), Page);
            Init();
            // Grids with no rows are switched to their empty display.
            if (this.gvBF.DtSource.Rows.Count <= 0)
            {
                gvBF.ResetEmptyData();
            }
            if (this.gvGG.DtSource.Rows.Count <= 0)
            {
                gvGG.ResetEmptyData();
            }
             
        }
        // This runs on every request, including postbacks.
        BasePage.RegisterJs("SetDivHegith(0, '', 'divQuery');", this.Page);
    }


    protected void Init()
    {
        // The system value defaults to "0" when unset, so the "no" radio button is selected.
        if (PubClass.GetSystemValue("UnifySetAdvertise", "0") == "1")//统一管理双屏播放及广告列表 （0：否 1：是）
        {
            rdoUnifySetY.Checked = true;
            rdoUnifySetN.Checked = false;
        }
        else
        {
            rdoUnifySetY.Checked = false;
            rdoUnifySetN.Checked = true;
        }

        DataTable dt = _bll.GetAdvertisementInfo("1");
        if (dt.Rows.Count > 0)
        {           
            // Rows are numbered 1..n. The handlers subtract one from a selected rownumber to get
            // the row index, so the numbers must match row positions.
            int i = 1;
            foreach (DataRow dr in dt.Rows)
            {
                dr["rownumber"] = i.ToString();
                i++;
                // Collects the upper-cased file names joined by '|', e.g. "A.JPG|B.AVI"; the
                // upload dialog rejects any new file already named here.
                hidBFExistNames.Text += (hidBFExistNames.Text == "" ? "" : "|") + dr["adver_content"].ToString().ToUpper().Trim();
            }
        }
        gvBF.DtSource = dt;
        gvBF.DataTableBing();

        DataTable dt1 = _bll.GetAdvertisementInfo("2");
        if (dt1.Rows.Count > 0)
        {           
            int i = 1;
            foreach (DataRow dr in dt1.Rows)
            {
                dr["rownumber"] = i.ToString();
                i++;                
            }
        }
        gvGG.DtSource = dt1;
        gvGG.DataTableBing();
    }

    protected void btnAddfGG_ServerClick(object sender, EventArgs e)
    {
        lblGGTitle.Text = "广告--新增";  
        BasePage.RegisterJs2("","openNew();",this.Page);
    }

    protected void btnModifyGG_ServerClick(object sender, EventArgs e)
    {
        lblGGTitle.Text = "广告--修改";  
        string ids = hidGGNO.Text.ToString().Trim();
        if (ids == "")
        {
            BasePage.Alert("请选择需要修改的广告内容有效行！",this.Page);
            return;
        }
        BDBranchInfoBll _bllBranch = new BDBranchInfoBll();
        DataTable dt = gvGG.DtSource;
        // The selected rownumber is turned into a row index: "2" reads Rows[1].
        txtGGContent.Text = dt.Rows[SIString.TryInt(ids) - 1]["adver_content"].ToString().Trim();
        string listSelected = dt.Rows[SIString.TryInt(ids) - 1]["branch_list"].ToString().Trim();
        if (listSelected != "")
        {
            // The stored branch codes are shown as they are, in both the code box and the display
            // box.
            txtTo.objNo.Text = listSelected;
            txtTo.objTextShow.Text = listSelected;
        }
        BasePage.RegisterJs2("","openModify();",this.Page);
    }


    protected void btnDelGG_ServerClick(object sender, EventArgs e)
    {
        string ids = hidGGNO.Text.ToString().Trim();
        if (ids == "")
        {
            BasePage.Alert("请选择需要删除的广告内容有效行！",this.Page);
            return;
        }
        DataTable dt = gvGG.DtSource;
        // After the removal the remaining rows are renumbered so rownumber again matches position,
        // and both selections are cleared.
        dt.Rows.RemoveAt(SIString.TryInt(ids) - 1);        
        int i = 1;
        foreach (DataRow dr in dt.Rows)
        {
            dr["rownumber"] = i.ToString();
            i++;
        }
        hidGGNO.Text = "";
        hidBFNO.Text = "";
        if (dt.Rows.Count == 0)
        {
            gvGG.ResetEmptyData();
            return;
        }
        gvGG.DtSource = dt;
        gvGG.DataTableBing();
    }

    protected void btnOK_Click(object sender, EventArgs e)
    {
        DataTable dt = gvGG.DtSource;
        string ids = hidGGNO.Text.ToString().Trim();
        if (ids == "")
        {
            // Any branch list containing "ALL," is reduced to just "ALL,", e.g. "ALL,001,002,"
            // becomes "ALL,".
            if (txtTo.objNo.Text.Trim().Contains("ALL,"))
            {
                txtTo.objNo.Text = "ALL,";
                txtTo.objName.Text = "所有分店,";
            }
            DataRow dr = dt.NewRow();
            // A new row gets the next number, the current count + 1, keeping the numbering
            // continuous.
            dr["rownumber"] = (dt.Rows.Count + 1).ToString();
            dr["adver_content"] = txtGGContent.Text.ToString().Trim();
            dr["branch_list"] = txtTo.objNo.Text.ToString().Trim();            
            dt.Rows.Add(dr);
        }
        else
        {
            if (txtTo.objNo.Text.Trim().Contains("ALL,"))
            {
                txtTo.objNo.Text = "ALL,";
                txtTo.objName.Text = "所有分店,";
            }
            dt.Rows[SIString.TryInt(ids) - 1]["adver_content"] = txtGGContent.Text.ToString().Trim();
            dt.Rows[SIString.TryInt(ids) - 1]["branch_list"] = txtTo.objNo.Text.ToString().Trim();
        }
        hidGGNO.Text = "";
        hidBFNO.Text = "";
        gvGG.DtSource = dt;
        gvGG.DataTableBing();
        // Closes the edit panel by its rendered client id.
        BasePage.RegisterJs2("", "closeDiv('ctl00_CPHSettingDetail_pnlNew');", this.Page);
    }

    protected void hidBFAdd_Click(object sender, EventArgs e)
    {
        DataTable dt = gvBF.DtSource;
        DataRow dr = dt.NewRow();
        string ids = hidBFNO.Text.ToString().Trim();
        // "clip.avi$ALL,001," splits into str "clip.avi" and branchno "ALL,001,". With no '$' both
        // stay empty, and in add mode an empty row is still appended.
        string[] val = hidBFFileName.Text.ToString().Trim().Split('$');
        string branchno = "";
        string str = "";
        if (val.Length > 1)
        {
            str = val[0];
            branchno = val[1];
        }
        if (ids == "")
        {
            if (val.Length > 1)
            {
                dr["rownumber"] = (dt.Rows.Count + 1).ToString();
                dr["adver_content"] = str;
                dr["branch_list"] = branchno;
            }
            dt.Rows.Add(dr);
        }
        else
        {
            // "ALL," is collapsed only when modifying; an added entry keeps the branch text as
            // received.
            if (branchno.Trim().Contains("ALL,"))
            {
                branchno = "ALL,";
            }
            if (val.Length > 1)
            {
                // Modifying changes only the branch list; the file name of the row stays.
                dt.Rows[SIString.TryInt(ids) - 1]["branch_list"] = branchno;
            }
        }
        hidGGNO.Text = "";
        hidBFNO.Text = "";
        gvBF.DtSource = dt;
        gvBF.DataTableBing();
    }

    protected void btnModifyPlay_ServerClick(object sender, EventArgs e)
    {
        lblGGTitle.Text = "播放文件--修改";   
        string ids = hidBFNO.Text.ToString().Trim();
        if (ids == "")
        {
            BasePage.Alert("请选择需要修改的播放文件有效行！",this.Page);
            return;
        }
        BasePage.RegisterJs2("","OpenAddFile(1);",this.Page);
    }
    
    protected void btnDelBF_ServerClick(object sender, EventArgs e)
    {
        string ids = hidBFNO.Text.ToString().Trim();
        if (ids == "")
        {
            BasePage.Alert("请选择需要删除的播放文件有效行！",this.Page);
            return;
        }
        DataTable dt = gvBF.DtSource;
        dt.Rows.RemoveAt(SIString.TryInt(ids) - 1);
        // The name list is rebuilt from the remaining rows, so a deleted file's name can be
        // uploaded again.
        hidBFExistNames.Text = "";
        int i = 1;
        foreach (DataRow dr in dt.Rows)
        {
            dr["rownumber"] = i.ToString();
            i++;
            hidBFExistNames.Text += (hidBFExistNames.Text == "" ? "" : "|") + dr["adver_content"].ToString().ToUpper().Trim();
        }
        hidBFNO.Text = "";
        hidGGNO.Text = "";
        if (dt.Rows.Count == 0)
        {
            gvBF.ResetEmptyData();
            return;
        }
        gvBF.DtSource = dt;
        gvBF.DataTableBing();

    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            #region 保存双屏管理是否统一管理
            string moduleName = "双屏设置";
            string remark1 = "";
            string key1 = "U";
            string remark_new1 = "";
            string table1 = "t_sys_system";    
            // The switch is written and logged first; if saving the lists throws later, the switch
            // stays changed.
            PubClass.SetSystemValue("UnifySetAdvertise", rdoUnifySetY.Checked ? "1" : "0");
            remark1 = "总部统一管理双屏播放及广告列表：" + (rdoUnifySetY.Checked ? "启用" : "不启用");
            remark_new1 = rdoUnifySetY.Checked ? "启用" : "不启用";
            PubClass.GetOperLog(moduleName, remark1, key1, remark_new1, table1
                  , "后台数据库日志");
            #endregion

            #region 保存双屏播放区域划分（播放文件）
            if (gvBF.DtSource.Rows.Count > 0)
            {
                // Each type is deleted and then rewritten in full from the grid in row order; an
                // empty grid just clears the stored rows.
                _bll.DeleteAdvertismentInfo("1");
                foreach (DataRow dr in gvBF.DtSource.Rows)
                {
                    string sid = dr["adver_content"].ToString().Trim();
                    string listid = dr["branch_list"].ToString().Trim();
                    _bll.SaveAdvertisementInfo("1", sid, listid);
                }
            }
            else
            {
                _bll.DeleteAdvertismentInfo("1");
            }
            #endregion
            #region 保存双屏播放区域划分（滚动文字）

            if (gvGG.DtSource.Rows.Count > 0)
            {
                _bll.DeleteAdvertismentInfo("2");
                foreach (DataRow dr in gvGG.DtSource.Rows)
                {
                    string sid = dr["adver_content"].ToString().Trim();
                    string listid = dr["branch_list"].ToString().Trim();
                    _bll.SaveAdvertisementInfo("2", sid, listid);
                }
            }
            else
            {
                _bll.DeleteAdvertismentInfo("2");
            }


            #endregion

            
        }
        catch(Exception ex)
        {
            // An exception from any step is shown with its message, and the success message
            // appears only when every step completed.
            BasePage.Alert("保存失败，失败原因：" + ex.Message.ToString(),this.Page);
            return;
        }
         BasePage.Alert("保存成功，POS需要重新下载才能生效！",this.Page);
    }
}
