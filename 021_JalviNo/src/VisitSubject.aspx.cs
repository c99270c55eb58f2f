/*
 * Manages customer-visit subjects and the details under each subject on one WebForms page: a tree
 * of visit types filters the subject grid, and picking a subject loads its details into a second
 * grid. Clicking a row's code link runs client script that copies the row into the edit fields and
 * hidden keys, then clicks a hidden button so the server opens the edit panel. The hidden fields
 * hidClsNo (subject) and hidDetId (detail) are the shared state. An empty hidden key means
 * "insert" and a filled one means "update" for both save buttons. Printing puts the unpaged result
 * in Session for a separate report page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.WebControl;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;
using JalviNo.eShop.FrameWorkLib;
public partial class ProCode_Visit_VisitSubject : BasePage
{
    //打印信息
    CommReport objprint = new CommReport();
    /// <summary>
    /// The field initializers run on every request, so each postback gets fresh business-layer
    /// objects and no state is kept between requests.
    /// </summary>
    SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    /// <summary>
    /// Serves nearly every subject and detail query on this page: listing, numbering, existence
    /// checks, master updates and both delete paths.
    /// </summary>
    RMVipVisitMasterBll _rmVisitMaster = new RMVipVisitMasterBll();
    /// <summary>
    /// Used only for detail existence checks, inserts and updates in btnSave2_Click; detail deletes
    /// go through _rmVisitMaster instead.
    /// </summary>
    RMVipVisitDetailBll _rmVisitDetail = new RMVipVisitDetailBll();
    //客户回访表
    RMVipVisitBll _rmVisitBll = new RMVipVisitBll();

    #region 写JS
    /// <summary>
    /// Wires client behaviour once and builds the type tree and first grid. The layout scripts run
    /// on every request because startup scripts, unlike control attributes, are not kept in view
    /// state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Attributes added here are kept in view state across postbacks, so they need adding only
        // on the first load; the tree is also built once, which keeps the user's selected node.
        if (!IsPostBack)
        {
            // When focus leaves Save, it goes back to the code box. If that throws, for example
            // because the box is disabled or absent, focus goes to the name box instead, so
            // keyboard entry stays inside the panel.
            btnSave.Attributes.Add("onblur", "try{document.all." + txtCodeID.ClientID + ".focus();}catch(e){document.all." + txtCodeName.ClientID + ".focus();}");
            btnSave.Attributes.Add("onclick", "if(!SaveCheckCode()) return false;");
            // Enter on the focused Save button fires a click through jQuery. SaveCheckCode in the
            // onclick above still decides whether the postback happens.
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnSave.ClientID + "').click();}");
            // Modify and Delete post back only if RunCheck accepts the hidden subject key. Delete
            // then also needs the user to confirm.
            btnModify.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')) return false;");
            btnDelete.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')){return false; } else if(!confirm('确认删除本条记录吗?')){return false;} ");
            btnSave2.Attributes.Add("onblur", "try{document.all." + txtDetailID.ClientID + ".focus();}catch(e){document.all." + txtDetailName.ClientID + ".focus();}");
            btnSave2.Attributes.Add("onclick", "if(!SaveCheckDetail()) return false;");
            btnSave2.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnSave2.ClientID + "').click();}");
            // The detail edit button, which row links click through script, is gated on the hidden
            // detail key in the same way.
            ImgPageUpdate.Attributes.Add("onclick", "if(!RunCheck('" + hidDetId.ClientID + "')) return false;"); 
            //加载主题分类
            BindTree();
            //初始化数据源
            SetData();
        }
        // The tree and list heights come from the live window height, so they are recomputed after
        // every postback.
        RegisterJs2("divHegith", "SetDivTreeHeightIn5();$('#div3').height(document.documentElement.clientHeight - $('#div3').offset().top - 45);", Page);
        //设置标题-排序图片
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'divQuery')", Page);
    }
    #endregion

    #region 绑定树 BindTree()
    /// <summary>
    /// 绑定树
    /// </summary>
    private void BindTree()
    {
        //定义 TreeNode对象 初始化一个以”回访类型”为值的树节点
        TreeNode tnParent = new TreeNode("回访类型");
        //设置该树节点被选择
        tnParent.Selected = true;
        //树节点展开
        tnParent.Expanded = true;
        //获取数据库回访类型
        DataTable dtDetails = _rmVisitMaster.GetVipVisitSubjectType("");
        //循环所有查找到的回访类型
        for (int i = 0; i < dtDetails.Rows.Count; i++)
        {
            //定义 TreeNode tnChild 对象
            TreeNode tnChild = new TreeNode();
            //为tnChild节点赋值
            tnChild.Text = "[" + dtDetails.Rows[i][0].ToString() + "]" + dtDetails.Rows[i][1].ToString();
            //树的每一个节点值
            tnChild.Value = dtDetails.Rows[i][0].ToString();
            //树节点加载子节点
            tnParent.ChildNodes.Add(tnChild);
        }
        //清楚整棵树；
        TVItemType.Nodes.Clear();
        //树节点添加到当前所选树节点
        TVItemType.Nodes.Add(tnParent);
    }
    #endregion

    #region 刷新列表 SetData()
    /// <summary>
    /// 刷新列表
    /// </summary>
    public void SetData()
    {
        // Refreshes the subject grid; the data query lives in gvItemFabric_Bind/GetAllCode.
        gvItemFabric.DataTableBing();
    }
    #endregion

    #region gv相关代码
    /// <summary>
    /// Turns each subject row's code cell into a javascript: link. The script fills hidClsNo and
    /// the edit boxes, sets the state checkbox, then clicks btnModify so the server opens the panel
    /// in edit mode with the row already loaded.
    /// </summary>
    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            string strjs = "";
            // Every value goes through JsString before it is put inside quotes, so apostrophes,
            // backslashes or percent signs in data cannot end the string literal early.
            strjs = "  document.getElementById('" + hidClsNo.ClientID + "').value='" + JsString((e.Row.DataItem as System.Data.DataRowView)["visit_subjectno"].ToString()) + "';";
            // loading textbox
            strjs += " document.getElementById('" + txtCodeID.ClientID + "').value='" + JsString((e.Row.DataItem as System.Data.DataRowView)["visit_subjectno"].ToString()) + "'; ";
      
            strjs += " document.getElementById('" + txtCodeName.ClientID + "').value='" + JsString((e.Row.DataItem as System.Data.DataRowView)["visit_subject"].ToString()) + "'; ";
            string visitstd = (e.Row.DataItem as System.Data.DataRowView)["visit_std"].ToString();
            string visitcycle = (e.Row.DataItem as System.Data.DataRowView)["visit_cycle"].ToString();
            string visitstate = (e.Row.DataItem as System.Data.DataRowView)["visit_state"].ToString();

            strjs += " document.getElementById('" + txtVisitstd.ClientID + "').value='" + JsString(visitstd) + "'; ";

            strjs += " document.getElementById('" + txtVisitcycle.ClientID + "').value='" + JsString(visitcycle) + "'; ";

            // Only a visit_state of exactly "1" ticks the checkbox; any other value, including an
            // empty one, clears it.
            if (visitstate == "1")
            {
                strjs += " document.getElementById('" + ckState.ClientID + "').checked =true;";
            }
            else
            {
                strjs += " document.getElementById('" + ckState.ClientID + "').checked =false;";
            }
            strjs += " document.all." + btnModify.ClientID + ".click();";

            // The code column's position comes from the user's column settings and can move or be
            // hidden. When it is missing (-1), the link is not set up and the row cannot be opened
            // for editing.
            int nIndex = gvItemFabric.GetColIndex("visit_subjectno");

            if (nIndex >= 0)
            {
                ((HyperLink)(e.Row.Cells[nIndex].Controls[0])).NavigateUrl = "javascript:" + strjs;
                ((HyperLink)(e.Row.Cells[nIndex].Controls[0])).Style.Add("text-decoration", "underline");
                ((HyperLink)(e.Row.Cells[nIndex].Controls[0])).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)(e.Row.Cells[nIndex].Controls[0])).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }
    /// <summary>
    /// 将数据绑定到gv
    /// </summary>
    public void gvItemFabric_Bind()
    {//初始化列格式
        // Applies the stored column layout for this menu and operator before paging is read, so
        // the paging model matches the visible columns.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(),1,GVar.OperId, gvItemFabric);
        //得到分页参数
        PagingBase pagingModel = ColumnsSetting.GetPagingModel(gvItemFabric);
        //得到并设置分页参数
        pagingModel = GetAllCode(pagingModel);
        ColumnsSetting.SetPagingModel(pagingModel, gvItemFabric);
    }
    /// <summary>
    /// Runs the subject query for the selected tree node and returns the filled paging model.
    /// btnPrint_Click also calls it with an unpaged model.
    /// </summary>
    public PagingBase GetAllCode(PagingBase pageModel)
    {
        string type = this.TVItemType.SelectedValue.Trim();
        // The root node was built with text only, so its Value equals its text. Mapping it to an
        // empty type asks for subjects of all types.
        if (type == "回访类型")
        {
            type = "";
        }
        pageModel = this._rmVisitMaster.GetVipVisitSubjectMaster(type, pageModel);
        return pageModel;
    }
    #endregion
    #region TreeView相关代码
    /// <summary>
    /// Type "99" is read-only here: while it is selected, subjects cannot be added or deleted.
    /// Choosing any other node, including the root, enables both buttons again before the grid
    /// reloads.
    /// </summary>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        if (TVItemType.SelectedNode.Value.Trim() != "" && TVItemType.SelectedNode.Value == "99")
        {
            btnDelete.Disabled = true;
            btnInsert.Disabled = true;
        }
        else
        {
            btnDelete.Disabled = false;
            btnInsert.Disabled = false;
        }
        //绑定 gv
        SetData();
    }
    #endregion

    #region 按钮事件
    /// <summary>
    /// Needs a concrete type node because the new code is built from the type number. The code box
    /// is filled by GetSubjectNo and locked, so users cannot type their own code.
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        if (TVItemType.SelectedValue == "回访类型" || TVItemType.SelectedValue == "")
        {
            Alert("请先选择主题所属的回访类型！", this.Page);
            return;
        }
      
        #region 增加回访主题
        this.txtCodeID.Text = "";
        txtCodeID.Enabled = false;
        this.txtCodeName.Text = "";
        lblClsTitle.Text = "回访主题新增";
        // Clearing hidClsNo is what makes btnSave_Click take the insert branch.
        hidClsNo.Text = "";
        txtCodeID.Text = GetSubjectNo(TVItemType.SelectedValue.Trim());
        txtCodeName.Focus();
        #endregion
        RegisterJs("openDiv('" + pnlInsert.ClientID + "');", this.Page);

    }

    /// <summary>
    /// An empty hidClsNo means insert; a filled one means update. Every validation failure removes
    /// the overlay and reopens the panel, because the postback would otherwise leave it closed.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        //新增回访主题
        if (hidClsNo.Text == "")
        {
            string sumbjectno = this.txtCodeID.Text;
            string subujectname = txtCodeName.Text;
            string stdt = txtVisitstd.Text;
            int cycle = 0;
            string cycles= txtVisitcycle.Text;
            // The cycle is checked first, so a non-numeric cycle is reported before an empty
            // standard or code.
            if (!int.TryParse(cycles, out cycle))
            {
                Alert("周期只能为正整数！", Page);
                RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", Page);
                return;
            }
         
            //获得实体
            t_rm_vip_visit_master modelVips = new t_rm_vip_visit_master();
            modelVips.visit_subjectno = sumbjectno;//主题编号
            modelVips.visit_subject = subujectname;//主题明细
            modelVips.visit_typeno = TVItemType.SelectedValue.Trim();//主题类型
            modelVips.visit_std = stdt;//回访标准
            modelVips.visit_cycle = cycle;//回访周期
            modelVips.visit_state = ckState.Checked ? 1 : 0;//回访状态

            if (stdt.Trim()=="")
            {
                Alert("回访标准不能为空！", Page);
                RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", Page);
                return;
            }

            if (sumbjectno.Trim() == "")
            {
                Alert("主题编码不能为空！", Page);
                RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", Page);
                return;
            }
            // The duplicate check covers both code and type. On a clash the code box is cleared so
            // the user must enter a new one.
            if (this._rmVisitMaster.Exists(sumbjectno, TVItemType.SelectedValue))
            {
                Alert("已存在此编码,请重新输入！", Page);
                this.txtCodeID.Text = "";
                RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", Page);
                return;
            }
           //调用接口插入数据表
            if (_rmVisitMaster.Insert(modelVips) > 0)
            {
                Alert("增加成功!", Page);
            }
            else
            {
                Alert("增加失败!", Page);
            }
        }
        else
        {
            string sumbjectno = this.txtCodeID.Text;
            string subujectname = txtCodeName.Text;
            string stdt = txtVisitstd.Text;
            string cycle = txtVisitcycle.Text;
            int cycles = 0;
            // The update branch parses the cycle the same way. It does not check for an empty
            // code, since the code comes from the selected row.
            if (!int.TryParse(cycle, out cycles))
            {
                Alert("周期只能为正整数！", Page);
                RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", Page);
                return;
            }
            //获得实体
            t_rm_vip_visit_master modelVips = new t_rm_vip_visit_master();
            modelVips.visit_subjectno = sumbjectno;//主题编号
            modelVips.visit_subject = subujectname;//主题明细
            modelVips.visit_typeno = TVItemType.SelectedValue.Trim();//主题类型
            modelVips.visit_std = stdt;//回访标准
            modelVips.visit_cycle = cycles;//回访周期
            modelVips.visit_state = ckState.Checked ? 1 : 0;//回访状态

            if (stdt.Trim() == "")
            {
                Alert("回访标准不能为空！", Page);
                RegisterJs("$('#BigDiv').remove();openDiv('" + pnlInsert.ClientID + "');", Page);
                return;
            }
            // With the root node selected there is no real type, so only name, cycle and state are
            // updated by subject number. The standard and type are left unchanged in that path.
            if (modelVips.visit_typeno == "回访类型")
            {
                if (_rmVisitMaster.UpdateVisitMaster(subujectname, sumbjectno,cycles,modelVips.visit_state) > 0)
                {
                    Alert(" 修改成功!", Page);
                }
                else
                {
                    Alert("修改失败!", Page);
                }
                this.hidClsNo.Text = "";
            }
            else
            {
                if (this._rmVisitMaster.Update(modelVips) > 0)//调用接口完成更新
                {
                    Alert(" 修改成功!", Page);
                }
                else
                {
                    Alert("修改失败!", Page);
                }
                this.hidClsNo.Text = "";
            }

        }
        // Runs after both insert and update, whatever their outcome, so the panel closes and the
        // grid shows the result.
        RegisterJs("closeDiv('" + pnlInsert.ClientID + "');", Page);
        SetData();
    }
    /// <summary>
    /// 回访编码
    /// </summary>
    /// <param name="type">类型</param>
    /// <returns></returns>
    public string GetSubjectNo(string type)
    {
        string start = "01";//初始化编码
        string no = null;
        string zero = "";
        string strinc = null;

        DataTable maxNo = _rmVisitMaster.GetVipVisitSubjectMaster(type);

        if (maxNo != null && maxNo.Rows.Count > 0 && maxNo.Rows[0]["visit_subjectno"].ToString() != "")
        {
            if (maxNo.Rows.Count == 1)
            {
                if (maxNo.Rows[0]["visit_subjectno"] != System.DBNull.Value)
                {
                    string tyoeno = maxNo.Rows[0]["visit_subjectno"].ToString().Substring(0, 2);
                    // Only two characters after the two-character prefix are read, so the sequence
                    // is treated as two digits. A value like 100 would not be padded and yields a
                    // longer code.
                    int intincreaseno = (Convert.ToInt32(maxNo.Rows[0]["visit_subjectno"].ToString().Substring(2, 2))) + 1;
                    strinc = intincreaseno.ToString();

                    if (strinc.Length < 2)
                    {
                        for (int n = strinc.Length, j = 0; j < 2 - n; j++)
                        {
                            zero += "0";
                        }
                    }
                    strinc = zero + strinc;
                    no = type + strinc;
                }
                else
                {
                    no = type + start.ToString();
                    // A DBNull code gives the first number. The removed row only changes the local
                    // table.
                    maxNo.Rows.Remove(maxNo.Rows[0]);
                }

            }
            else if (maxNo.Rows.Count == 0)
            {
                no = type + start.ToString();
            }
            else
            {
                // Compares each pair of adjacent rows, and each rising pair sets the candidate to
                // the later value plus one, so the last rising pair wins. Example: rows 0101,
                // 0102, 0103 give 3, then 4, so the result is type + "04".
                for (int k = 0; k < maxNo.Rows.Count - 1; k++)
                {
                    string afterTyoeno = maxNo.Rows[k]["visit_subjectno"].ToString().Substring(0, 2);
                    int beforeNO = Convert.ToInt32(maxNo.Rows[k]["visit_subjectno"].ToString().Substring(2, 2));
                    int afterNO = Convert.ToInt32(maxNo.Rows[k + 1]["visit_subjectno"].ToString().Substring(2, 2));
                    if (beforeNO < afterNO)
                    {
                        strinc = (afterNO + 1).ToString();
                    }

                }
                if (strinc.Length < 2)
                {
                    for (int n = strinc.Length, j = 0; j < 2 - n; j++)
                    {
                        zero += "0";
                    }
                }
                strinc = zero + strinc;
                no = type + strinc;

            }
        }
        else
        {
            no = type + start.ToString();
        }
        return no;
    }

    /// <summary>
    /// Opens the edit panel for the subject that the row link just loaded. The code stays locked
    /// because it is the key used by the update.
    /// </summary>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        txtCodeID.Enabled = false;
        lblClsTitle.Text = "回访主题修改";
        txtCodeName.Focus();

        // For subjects whose code starts with "99", name and standard are locked. Cycle is
        // disabled and then enabled again, so in the end only the cycle stays editable.
        if (this.txtCodeID.Text.Substring(0, 2) == "99")
        {
            txtCodeName.Enabled = false;
            txtVisitstd.Enabled = false;
            txtVisitcycle.Enabled = false;
            txtVisitcycle.Enabled = true;
        }
        else
        {
            txtCodeName.Enabled = true;
            txtVisitstd.Enabled = true;
            txtVisitcycle.Enabled = true;
            txtVisitcycle.Enabled = true;
        }
        RegisterJs("openDiv('" + pnlInsert.ClientID + "');", Page);
    }

    /// <summary>
    /// A subject that still has details is never deleted; its details must be removed first. The
    /// hidden key is cleared on both success and failure, so the next save is treated as an insert.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string code = hidClsNo.Text;
        if (_rmVisitMaster.ExistsSub(code))
        {
            Alert("此主题存在明细，不能删除！", Page);
            return;
        }

        if (_rmVisitMaster.DelSubjectMaster(code) > 0)
        {
            Alert("删除成功！", Page);
        }
        else
        {
            Alert("删除失败！", Page);
        }
        this.hidClsNo.Text = "";
        SetData();
    }

    /// <summary>
    /// Clearing the key and code cancels edit mode, so a later Save would insert.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        this.hidClsNo.Text = "";
        txtCodeID.Text = "";
        txtCodeName.Text = "";
        RegisterJs("closeDiv('" + pnlInsert.ClientID + "');", Page);
    }
    /// <summary>
    /// 打印方法
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // A grid with one row whose first cell is empty is treated as empty, which covers a single
        // placeholder row.
        if (gvItemFabric.RowCount == 0 || gvItemFabric.DtSource.Rows[0][0].ToString() == "")
        {
            Alert("当前列表无数据，不能打印！", Page);
            return;
        }
        // In demo or no-dongle mode, printing is allowed only when the print_demo_use system value
        // is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (!(PubClass.GetSystemValue("print_demo_use") == "1"))
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport objprint = new CommReport();
        // Request.QueryString looks up keys without regard to case, so "MenuId" here finds the
        // same value as "menuId" elsewhere.
        string menuId = Request.QueryString["MenuId"].ToString();
        string rp = "BasicCode";



        ReportParameter rp1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter rp2 = new ReportParameter("print_title", EVMETOR.ISHOP4.BLL.CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter rp3 = new ReportParameter("searchTime", "");
        ReportParameter[] rps = new ReportParameter[] { rp1, rp2, rp3 };
        PagingBase pagingModel = new PagingBase();
        // Runs the same query as the grid, with GeAllData set on a new paging model instead of the
        // grid's page state. It uses the current tree filter and the user's visible columns.
        pagingModel.GeAllData = true;
        objprint.menuId = menuId;
        objprint.listDf = gvItemFabric.Columns;
        objprint.rptParam = rps;
        //得到并设置分页参数
        objprint.dtdata = GetAllCode(pagingModel).ResultDt;
        // The report page reads the prepared data from this Session key, so the key must match on
        // that side. Each print overwrites the previous data.
        Session["pintQryData"] = objprint;

        // The report name and URL-encoded menu id are passed on the query string. The popup is
        // then resized to the full available screen.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName="
             + rp + "&menuId=" + HttpUtility.UrlEncode(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');" +
             "var h = screen.availHeight;" +
             "var w = screen.availWidth;" +
                  "win.resizeTo(w,h);" +
             "window.opener=null;" +
            "window.open('','_self');  </script>", false);
    }
    /// <summary>
    /// 设置可显示列的方法
    /// </summary>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int settingFlag = 1;
        // Opens the column-settings window for this menu and operator. The btnQuery client id is
        // passed on, which refreshes the grid through btnQuery_Click.
        OpenColumnsSettingWindow(menuId, settingFlag, GVar.OperId, gvItemFabric, Page, btnQuery.ClientID, null);
    }
    /// <summary>
    /// 这是查询的方法
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        SetData();
    }
    #endregion

    #region gv2方法
    /// <summary>
    /// 将数据绑定到gv
    /// </summary>
    public void gvObjectDetail_Bind()
    {
        // Subject "9901" gets a read-only detail list: add and delete are hidden and lblReview is
        // shown instead.
        string subujectNo = hidClsNo.Text;
        if (subujectNo=="9901")
        {
            ImgPageInsert.Visible = false;
            ImgDelete.Visible = false;
           
            lblReview.Visible = true;
        }
        else
        {
            ImgPageInsert.Visible = true;
            ImgDelete.Visible = true;
            lblReview.Visible = false;
        }
        //得到分页参数
        PagingBase pagingModel = ColumnsSetting.GetPagingModel(gvObjectDetail);
        //得到并设置分页参数
        pagingModel = _rmVisitMaster.GetVipVisitSubjectDetail(subujectNo, pagingModel);
        ColumnsSetting.SetPagingModel(pagingModel, gvObjectDetail);
    }
    /// <summary>
    /// 刷新明细列表
    /// </summary>
    public void GetSubjectDetail()
    {
        gvObjectDetail.DataTableBing();
    }
    /// <summary>
    /// Needs a selected subject. The subject box is filled from hidClsNo and locked, so new details
    /// always belong to that subject.
    /// </summary>
    protected void ImgPageInsert_Click(object sender, EventArgs e)
    {

        #region 判断是否选中树节点
        if (this.hidClsNo.Text.Trim() == "")
        {
            Alert("请先选择明细所属的回访主题！", Page);
            return;
        }
        #endregion

        #region 增加主题下的明细信息
        //设置文本框加载状态
        this.Dwsdt.SelectedValue = "1星";
        txtDetailID.Text = "";
        // An empty hidDetId sends btnSave2_Click down its insert branch.
        hidDetId.Text = "";
        txtSubjectNo.Text = this.hidClsNo.Text.Trim();
        txtSubjectNo.Enabled = false;
        txtDetailID.Enabled = true;
        txtDetailName.Text = "";
        txtCodeID.Focus();
        this.Label1.Text = "";
        this.Label1.Text = "回访明细新增";
        #endregion
        RegisterJs("openDiv('" + Panel1.ClientID + "');", Page);
    }
    /// <summary>
    /// An empty hidDetId means insert; otherwise the detail is updated, keyed by detail code and
    /// subject.
    /// </summary>
    protected void btnSave2_Click(object sender, EventArgs e)
    {
        if (txtDetailID.Text.Trim() == "")
        {
            Alert("明细编码不能为空,请重新输入！", Page);
            txtDetailID.Focus();
            RegisterJs("$('#BigDiv').remove();openDiv('" + Panel1.ClientID + "');", Page);
            return;
        }
        if (hidDetId.Text == "" && txtDetailID.Text.Trim() != "")
        {
            string detailno = txtDetailID.Text.Trim();
            string detailname = txtDetailName.Text.Trim();
            string subjectno = txtSubjectNo.Text.Trim();
            string usestd = this.Dwsdt.SelectedValue;

            t_rm_vip_visit_detail model = new t_rm_vip_visit_detail();
            model.visit_detailno = detailno;
            model.visit_detail = detailname;
            model.visit_subjectno = subjectno;
            model.visit_stdt = usestd;
            // The count comes back as a string and is parsed. Once a subject has 7 details, the
            // panel closes with the fields cleared instead of reopening, so the 8th insert is
            // refused.
            string n= _rmVisitMaster.GetDetailCountBySubNo(subjectno);
            if (Convert.ToInt32(n)>=7)
            {
                Alert("此主题下只能添加7条明细信息，请重新另选主题！", Page);
                txtCodeID.Text = "";
                hidDetId.Text = "";
                txtDetailID.Text = "";
                txtDetailName.Text = "";
                RegisterJs("closeDiv('" + Panel1.ClientID + "');", Page);
                return;
            }
            // Detail codes only need to be unique within a subject, since the check takes both
            // numbers.
            if (this._rmVisitDetail.Exists(detailno,subjectno))
            {
                Alert("已存在此明细编码,请重新输入！", Page);
                this.txtCodeID.Text = "";
                RegisterJs("$('#BigDiv').remove();openDiv('" + Panel1.ClientID + "');", Page);
                return;
            }

            if (_rmVisitDetail.Insert(model) > 0)
            {
                Alert("增加成功!", Page);
            }
            else
            {
                Alert("增加失败!", Page);
            }
            // Clearing both keys after the save sets the panel back to insert mode.
            hidDetId.Text = "";
            txtDetailID.Text = "";
        }
        else
        {
            string detailno = txtDetailID.Text.Trim();
            string detailname = txtDetailName.Text.Trim();
            string subjectno = txtSubjectNo.Text.Trim();
            string usestd = this.Dwsdt.SelectedValue;
            //获得实体
            t_rm_vip_visit_detail model = new t_rm_vip_visit_detail();
            model.visit_detailno = detailno;
            model.visit_detail = detailname;
            model.visit_subjectno = subjectno;
            model.visit_stdt = usestd;

            if (this._rmVisitDetail.Update(model) > 0)
            {
                Alert(" 修改成功!", Page);
            }
            else
            {
                Alert("修改失败!", Page);
            }
            hidDetId.Text = "";
            txtDetailID.Text = "";
        }
       
        // Clears the saved star rating so the next edit panel does not start from this row's
        // value.
        this.hidstdt.Value = "";
        RegisterJs("closeDiv('" + Panel1.ClientID + "');", Page);
        // Refreshes the detail grid with an empty subject number rather than the current subject.
        GetSubDetail("");
    }

    /// <summary>
    /// Opened only by a detail row's link script, which has already filled the boxes and hidstdt.
    /// The rating dropdown is restored from hidstdt because its selection cannot be set client-side
    /// in that script.
    /// </summary>
    protected void ImgPageUpdate_Click(object sender, EventArgs e)
    {
        txtDetailID.Enabled = false;
        txtSubjectNo.Enabled = false;
        Label1.Text = "回访明细修改";
        if (this.hidstdt.Value != "")
        {
            this.Dwsdt.SelectedValue = this.hidstdt.Value.Trim();
        }
        //针对回访主题包含“店回访”的明细内容都不可编辑 
        if (txtSubjectNo.Text.Trim() != "" && txtSubjectNo.Text.Trim().Substring(0,2)=="99")
        {
            txtDetailName.Enabled = false;
        }
        else
        {
            txtDetailName.Enabled = true;
        }
        txtDetailName.Focus();
        RegisterJs("openDiv('" + Panel1.ClientID + "');", Page);
    }

    /// <summary>
    /// Needs both a selected subject and a selected detail; with no subject selected it returns
    /// without a message.
    /// </summary>
    protected void ImgDelete_Click(object sender, EventArgs e)
    {
        string detailNo = hidDetId.Text.Trim();
        if (hidClsNo.Text.ToString().Trim() == "")
        {
            return;
        }
        string subjectNo = hidClsNo.Text;
        if (String.IsNullOrEmpty(detailNo))
        {
            Alert("请选择一条明细", Page);
            return;
        }

        // The visit-record check takes the subject number, so any visit recorded under the subject
        // blocks deleting any of its details.
        if (_rmVisitBll.ExistsVisitBySubjectId(subjectNo))
        {
            Alert("该明细信息存在回访记录,不能删除！", Page);
            return;
        }
        if (this._rmVisitMaster.DelSubjectDetail(subjectNo, detailNo) > 0)
        {
            Alert("删除成功！", Page);
        }
        else
        {
            Alert("删除失败！", Page);
        }
        hidDetId.Text = "";
        GetSubDetail("");
    }

    protected void Close2_Click(object sender, EventArgs e)
    {
        hidDetId.Text = "";
        txtDetailID.Text = "";
        txtDetailName.Text = "";
        hidstdt.Value = "";
        RegisterJs("closeDiv('" + Panel1.ClientID + "');", Page);
    }
    #endregion

    /// <summary>
    /// Mirrors the subject row links. Each detail row's script fills the detail key, boxes, subject
    /// and rating, then clicks ImgPageUpdate.
    /// </summary>
    protected void gvObjectDetail_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            string strjs = "";
            strjs = "  document.getElementById('" + hidDetId.ClientID + "').value='" + JsString((e.Row.DataItem as System.Data.DataRowView)["visit_detailno"].ToString()) + "';";
            // loading textbox
            strjs += " document.getElementById('" + txtDetailID.ClientID + "').value='" + JsString((e.Row.DataItem as System.Data.DataRowView)["visit_detailno"].ToString()) + "'; ";
            string detailNo = (e.Row.DataItem as System.Data.DataRowView)["visit_detailno"].ToString();
           // The subject number shown in the edit panel comes from a separate lookup by detail
           // code rather than from the row. This runs one query per bound row.
           string subjectno= _rmVisitMaster.GetObjectNo(detailNo);
            strjs += " document.getElementById('" + txtDetailName.ClientID + "').value='" + JsString((e.Row.DataItem as System.Data.DataRowView)["visit_detail"].ToString()) + "'; ";

            strjs += " document.getElementById('" + txtSubjectNo.ClientID + "').value='" + JsString(subjectno) + "'; ";

            string stdt = (e.Row.DataItem as System.Data.DataRowView)["visit_stdt"].ToString();


            // The rating goes into a hidden field because the dropdown is set on the server in
            // ImgPageUpdate_Click.
            strjs += " document.getElementById('" + hidstdt.ClientID + "').value ='" + JsString(stdt) + "'; ";

            strjs += " document.all." + ImgPageUpdate.ClientID + ".click();";

            int nIndex = gvObjectDetail.GetColIndex("visit_detailno");

            if (nIndex >= 0)
            {
                ((HyperLink)(e.Row.Cells[nIndex].Controls[0])).NavigateUrl = "javascript:" + strjs;
                ((HyperLink)(e.Row.Cells[nIndex].Controls[0])).Style.Add("text-decoration", "underline");
                ((HyperLink)(e.Row.Cells[nIndex].Controls[0])).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)(e.Row.Cells[nIndex].Controls[0])).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }


    /// <summary>
    /// Triggered after a subject is picked. It enables or disables add and delete for "99"-prefixed
    /// subjects, loads that subject's details, and re-highlights the clicked row, whose id comes
    /// from txtSubjs.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (hidClsNo.Text.Trim()!="" && hidClsNo.Text.Trim().Substring(0,2)=="99")
        {
            btnDelete.Disabled = true;
            btnInsert.Disabled = true;
        }
        else
        {
            btnDelete.Disabled = false;
            btnInsert.Disabled = false;
        }
        string clickId = this.txtSubjs.Text.Trim();
        // With no subject selected, the button state is still updated, but the detail list and row
        // highlight are left unchanged.
        if (hidClsNo.Text.ToString().Trim() == "")
        {
            return;
        }
        string subjectNo = hidClsNo.Text;
        GetSubDetail(subjectNo);

        //处理gv的选中
        string js = "yy_SetRowSelectedAttribute('" + gvItemFabric.ClientID + "', '" + gvItemFabric.SelectedRowStyle.CssClass + "','"
           + JsString(clickId) + "','" + gvItemFabric.AllowPaging + "');";
        js += "yy_ChangeRowClassName('" + JsString(clickId) + "', '" + gvItemFabric.SelectedRowStyle.CssClass + "', true);";
        RegisterJs(js, Page);
    }
    /// <summary>
    /// 刷新主题明细
    /// </summary>
    /// <param name="subujectNo"></param>
    public void GetSubDetail(string subujectNo)
    {
        PagingBase pagingModel = ColumnsSetting.GetPagingModel(gvObjectDetail);
        pagingModel = _rmVisitMaster.GetVipVisitSubjectDetail(subujectNo, pagingModel);
        ColumnsSetting.SetPagingModel(pagingModel, gvObjectDetail);
        gvObjectDetail.DtSource = pagingModel.ResultDt;
        gvObjectDetail.DataTableBing();
    }


 

    /// <summary>
    /// 转换为脚本字符串内容（javascript: 链接中的 % 同样转义）
    /// </summary>
    private static string JsString(string value)
    {
        return HttpUtility.JavaScriptStringEncode(value).Replace("%", "\\u0025");
    }

    protected void gvItemFabric_CellEdit(object sender, GridViewCellEventArgs e)
    {
    }
}
