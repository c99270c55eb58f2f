/*
 * Builds a page for choosing members for a return visit and saving one visit record per member,
 * for a chosen date and visit subject. On first load the member grid is empty. btnInsertVip_Click
 * opens a dialog and passes it the client id of hidBtn. hidBtn_Click then fills the grid from the
 * DataTable held in session under "seldt". btnDelete_Click removes one grid row by its position.
 * btnSave_Click checks the date, subject and login branch and refuses the save if any listed
 * member already has a visit for that date and subject; otherwise it inserts the records and
 * closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;


public partial class ProCode_Visit_AddVip : BasePage
{
    private RMVipVisitMasterBll _rmVisitMaster = new RMVipVisitMasterBll();
    private RMVipInfoBll _rmVipMaster = new RMVipInfoBll();
    /// <summary>
    /// Used by btnSave_Click both to look up existing visits and to insert the new ones.
    /// </summary>
    private RMVipVisitBll _rmVipVisitBll = new RMVipVisitBll();
    private RMVipVisitClsBll _rmVipvisClsBll=new RMVipVisitClsBll();
    private BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    private static int index = 0;   //显示行下标
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Defaults the visit date to today in yyyy-MM-dd form; btnSave_Click refuses to save
            // if the box is cleared.
            txtVisitDate.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
            GetSubjectMaster();
            // Pressing Enter while the save button has focus raises its click through jQuery,
            // using ClientID to find the rendered element.
            this.btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnSave.ClientID + "').click();}");
            //选中行删除确认
            this.btnDelete.Attributes.Add("onclick", "if(!CheckDeleteVip()) return false;");
            //会员列表表头数据
            DataTable dt = new DataTable();
            // Builds a six-column table shaped like the grid's fields; only card_id is read back
            // when saving.
            DataColumn col1 = new DataColumn();
            DataColumn col2 = new DataColumn();
            DataColumn col3 = new DataColumn();
            DataColumn col4 = new DataColumn();
            DataColumn col5 = new DataColumn();
            DataColumn col6 = new DataColumn();
            col1.ColumnName = "card_id";
            col2.ColumnName = "card_no";
            col3.ColumnName = "vip_name";
            col4.ColumnName = "vip_sex";
            col5.ColumnName = "vip_tel";
            col6.ColumnName = "mobile";
            dt.Columns.Add(col1);
            dt.Columns.Add(col2);
            dt.Columns.Add(col3);
            dt.Columns.Add(col4);
            dt.Columns.Add(col5);
            dt.Columns.Add(col6);
            // A new table has no rows, so one blank row is always added, giving the grid a row
            // under its header before any member is chosen.
            if (dt.Rows.Count <= 0)
            {
                dt.Rows.Add(dt.NewRow());
            }
            this.gvVipInfo3.DataSource = dt;
            this.gvVipInfo3.DataBind();
        }
        // Runs on postbacks as well as the first load, so the header script is registered on every
        // response.
        RegisterJs2("", "SetHeader('div_RootHeader','gvVipInfo3', 'SheetDetailDiv')", this.Page);
    }

    public void GetSubjectMaster()
    {
    }

    protected void btnInsertVip_Click(object sender, EventArgs e)
    {
        string strOption = "var iWidth=700;var iHeight=510;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // The menuId query value must be present because ToString is called on it. It is
        // URL-encoded and then JavaScript-encoded because it sits inside a quoted string in the
        // script.
        string menuId = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString()));
        // Opens a 700 by 510 dialog centred on the screen. hidBtn's client id travels in the
        // Refreshid parameter, and Math.random gives each URL a different filter value.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + strOption + "window.showModalDialog('AddVisit.aspx?menuId=" + menuId + "&Refreshid=" + hidBtn.ClientID + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px;title=" + this.Title + "会员回访-会员选择; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    public void btnRefresh_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 删除选中行
    /// </summary>
    public void btnDelete_Click(object sender, EventArgs e)
    {
        // Acts only when a card id is recorded in hidCardId; the id is cleared afterwards, so a
        // second click without a new selection does nothing.
        if (hidCardId.Text.Trim() != "")
        {
            int iRowId = Convert.ToInt32(hidSelectedRowId.Text.Trim());
            // hidSelectedRowId is treated as 1-based, so a value of 3 removes the row at index 2
            // of the grid's DtSource before the grid is rebound.
            iRowId = iRowId - 1;
            this.gvVipInfo3.DtSource.Rows.RemoveAt(iRowId);
            this.gvVipInfo3.DataTableBing();
            hidCardId.Text = "";
        }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void btnClose_Click(object sender, EventArgs e)
    {
        RegisterJs("parent.close();", this.Page);
    }

    /// <summary>
    /// 保存
    /// </summary>
    public void btnSave_Click(object sender, EventArgs e)
    {
        DataTable dt = gvVipInfo3.DtSource;
        string visitSubjectNo = ucVisitSubject.objNo.Text.Trim();
        string visitDate = txtVisitDate.Text.Trim();
        string branchno = GVar.LoginBranchNo;
        string exitVip = "";
        string nexitVip = "";
        string[] val = null;
        string tempcard_id = "";
        // The checks run in order (date, subject, area, then grid data), and each failure shows
        // one alert and stops.
        if (visitDate == "")
        {
            Alert("请选择回访时间！", this.Page);
            return;
        }
        if (visitSubjectNo == "")
        {
            Alert("请选择回访主题！", this.Page);
            return;
        }
        // An area operator logged in at branch 0000 is stopped when that operator's area does not
        // include branch 0000.
        if (GVar.IsAreaOper && !this._objBranchBll.ExistBranchArear(GVar.CBranchAearNo, "0000") && GVar.LoginBranchNo.Trim().Equals("0000"))
        {
            RegisterJs2("SHOW1", "alert('当前区域不包含总部，请选择分店登录！')", Page);
            return;
        }
        if (dt == null)
        {
            Alert("没有可以回访的会员,请重新选择会员！", this.Page);
            return;
        }
        // Joins every card_id with a trailing bar, so cards A1 and B2 give "A1|B2|". Split turns
        // this into A1, B2 and an empty entry that the loop skips; a blank placeholder row gives
        // only empty entries.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            tempcard_id = tempcard_id + dt.Rows[i]["card_id"].ToString().Trim() + "|";
        }
        if (tempcard_id.Trim().Contains("|"))
        {
            val = tempcard_id.Split('|');

            for (int i = 0; i < val.Length; i++)
            {
                if (val[i] != "")
                {
                    // Each card is checked against the date and subject. Cards already visited are
                    // gathered with commas for the alert, and the rest with bars.
                    if (_rmVipVisitBll.isExistVipVisit(visitDate, visitSubjectNo, val[i]))
                    {
                        exitVip = exitVip + val[i] + ",";
                    }
                    else
                    {
                        nexitVip = nexitVip + val[i] + "|";
                    }
                }
            }

            // A single already-visited member blocks the whole save, so nothing is inserted.
            if (exitVip.Trim() != "")
            {
                Alert("会员[" + exitVip + "]在" + visitDate + "已有回访记录，请重新选择会员", this.Page);
                return;
            }
            if (nexitVip.Trim().Contains("|"))
            {
                string[] str1 = nexitVip.Split('|');
                // The insert receives the whole val array, empty entries included, together with
                // the subject, date and login branch; a positive return is reported as success.
                int i = _rmVipVisitBll.InsertVipVisit(val, visitSubjectNo, visitDate,branchno);
                if (i > 0)
                {
                    Alert("会员回访记录新增成功！", this.Page);
                }
                else
                {
                    Alert("会员回访记录新增失败，请检查！", this.Page);
                }
            }
        }
        //关闭窗口
        RegisterJs("parent.close();try{Doc.parentModalDialog().document.getElementById('ctl00_MPContent_btnRefresh').click();}catch(e){}", this.Page);
    }

    protected void hidBtn_Click(object sender, EventArgs e)
    {
        // The cast yields null when nothing is stored under "seldt". The grid's source is replaced
        // either way, but the grid is rebound only when the table has rows.
        DataTable dt = (DataTable)Session["seldt"];
        gvVipInfo3.DtSource = dt;
        if (dt != null && dt.Rows.Count > 0)
        {
            gvVipInfo3.DataTableBing();
        }
    }
}
