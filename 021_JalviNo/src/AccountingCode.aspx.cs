/*
 * Maintains accounting codes such as payment ways, sorted into the categories of a fixed tree
 * whose node values are 0, 1, 2, 4 and 5. The selected tree value drives the whole page: it
 * decides which grid columns and edit-form rows are shown, it becomes the pay_flag written on
 * save, and it is passed as the category to every _bib query. Clicking a code in the grid runs
 * generated script that copies the row into the hidden key and the form boxes, then clicks the
 * modify button, whose handler reloads the row from the database and opens the client-side form.
 * Save inserts when the hidden key hidClsNo is empty and updates otherwise, so every path that
 * ends or resets editing clears that key. Printing puts the rows in session twice: once as a
 * report object and once as JSON served by a page method.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using Microsoft.Reporting.WebForms;
using System.Data;
using System.Web.Services;
using JalviNo.eShop.FrameWorkLib.JsonNet;
using EVMETOR.Common;
using EVMETOR.WebControl;

public partial class ProCode_Bas_AccountingCode : BasePage
{
    
    protected UpdatePanel UpdatePanel1;
    /// <summary>
    /// 主表格
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlTable mainTB;
    protected TreeView TVItemType;
    protected System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected System.Web.UI.HtmlControls.HtmlButton btnModify;
    protected System.Web.UI.HtmlControls.HtmlButton btnDelete;
    protected System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected System.Web.UI.HtmlControls.HtmlButton btnSet;
    /// <summary>
    /// Holds the pay_way of the row being edited. An empty value makes btnSave_Click take the
    /// insert path, and a non-empty one makes it update.
    /// </summary>
    protected TextBox hidClsNo;
    protected TextBox hidPayType;
    protected TextBox hidParentCls;
    protected Button btnRefresh;
    protected EVMETOR.WebControl.GridViewEx gvItemFabric;
    protected Label lbItemCls;
    protected TextBox txtPayWay;
    protected TextBox txtPayName;
    protected TextBox txt_rate;
    protected System.Web.UI.HtmlControls.HtmlTableRow trJf;
    protected CheckBox cbxJf_flag;
    /// <summary>
    /// 账务核算
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlTableCell tdAcc_flag;

    /// <summary>
    /// 账务核算
    /// </summary>
    protected CheckBox cbxAcc_Flag;
    protected System.Web.UI.HtmlControls.HtmlTableRow trJk;
    protected CheckBox cbxJk_flag;
    protected System.Web.UI.HtmlControls.HtmlTableRow trOpenDrawerFlag;
    protected CheckBox cbxOpenDrawerFlag;
    protected System.Web.UI.HtmlControls.HtmlTableRow trVirtualFlag;
    protected CheckBox cbxVirtualFlag;
    protected TextBox txtMemo;
    protected System.Web.UI.HtmlControls.HtmlGenericControl jk_tips;
    /// <summary>
    /// 确定后，再增加
    /// </summary>
    protected CheckBox chkInsert;
    protected Label lbInfo;
    protected Button btnSave;
    protected Button btnBack;
    BDBaseCodeBll _bcb = new BDBaseCodeBll();
    /// <summary>
    /// Payment-info data access. Every query and write on this page goes through it with the
    /// selected tree value as the category or pay_flag.
    /// </summary>
    private BDPaymentInfoBll _bib = new BDPaymentInfoBll();
    EVMETOR.ISHOP4.BLL.SYSColumnsBll _objColumnBll = new EVMETOR.ISHOP4.BLL.SYSColumnsBll();

    CommReport objprint = new CommReport();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Client handlers are attached only on the first request and rely on view state to carry
        // them through later postbacks.
        if (!IsPostBack)
        {
            // Keyboard flow: leaving the memo focuses Save, and leaving Save returns to the
            // pay-way box. In modify mode that box is disabled, so focusing it fails and the catch
            // focuses the name box instead.
            txtMemo.Attributes.Add("onblur",
                "$('#" + btnSave.ClientID + "').focus();");
            btnSave.Attributes.Add("onblur", "try{document.all." + txtPayWay.ClientID +
                ".focus();}catch(e){document.all." + txtPayName.ClientID + ".focus();}");
            // Save posts back only when the client-side SaveCheck returns true.
            btnSave.Attributes.Add("onclick", "if(!SaveCheck()) return false;");
            // Enter pressed on the Save button triggers the same click, so the SaveCheck gate
            // still applies.
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnSave.ClientID + "').click();}");
            // Modify posts back only when RunCheck, given the hidden key box's client id, returns
            // true.
            btnModify.Attributes.Add("onclick", "if(!RunCheck('" + this.hidClsNo.ClientID + "')) return false;");
            // Delete goes through the same RunCheck gate and then a confirmation dialog;
            // cancelling either one stops the postback.
            btnDelete.Attributes.Add("onclick", "if(!RunCheck('" + this.hidClsNo.ClientID + "')){return false; }" +
            " else if(!confirm('确认删除本条记录吗?')){ return false;} ");
            // The tree must be built before the first grid bind, because the bind reads
            // TVItemType.SelectedValue and node 0 is the one preselected.
            this.BindTree();
            this.SetData(); 
        }
        // Registered on every request, not only the first, so the height and fixed-header scripts
        // run again after each postback.
        RegisterJs2("divHegith", "SetDivHegith(1, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);
        // The grid's rendered client id is passed as a literal string, so renaming the grid or its
        // container changes what SetHeader receives.
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'SheetDetailDiv')", this.Page);
    }    

    #region 账务代码树
    /// <summary>
    /// Builds a root with an empty value and five category children whose values 0, 1, 2, 4 and 5
    /// are the pay_flag codes; the empty root value is what btnInsert_Click rejects. Node 0 starts
    /// selected, so the first grid load shows that category.
    /// </summary>
    private void BindTree()
    {
        //绑定树
        TreeNode rootNode = new TreeNode("账务代码", "");

        TreeNode node00 = new TreeNode();
        node00.Text = GetTextByNo("0");
        node00.Value = "0";
        node00.Selected = true;

        TreeNode node06 = new TreeNode();
        node06.Text = GetTextByNo("1");
        node06.Value = "1";

        TreeNode node0202 = new TreeNode();
        node0202.Text = GetTextByNo("2");
        node0202.Value = "2";

        TreeNode node03 = new TreeNode();
        node03.Text = GetTextByNo("4");
        node03.Value = "4";

        TreeNode node04 = new TreeNode();
        node04.Text = GetTextByNo("5");
        node04.Value = "5";

        // The order of these Add calls is the order the categories appear under the root.
        rootNode.ChildNodes.Add(node00);
        rootNode.ChildNodes.Add(node06);
        rootNode.ChildNodes.Add(node0202);
        rootNode.ChildNodes.Add(node03);
        rootNode.ChildNodes.Add(node04);
        TVItemType.Nodes.Add(rootNode);
    }
    //根据代码分类获取子节点名称
    private string GetTextByNo(string no)
    {
        string Name = string.Empty;
        // Any value other than these five yields an empty string; "3" and "6" have no label here.
        switch (no)
        {
            case "0":
                Name = "前台付款方式";
                break;
            case "1":
                Name = "非交易收入";
                break;
            case "2":
                Name = "后台付款方式";               
                break;
            case "4":
                Name = "往来费用";
                break;
            case "5":
                Name = "现金账户付款方式";
                break;
        }
        return Name;
    }
    #endregion

    #region 设置数据
    public void SetData()
    {
        // Starts a grid bind for the current tree selection. btnRefresh_Click,
        // TVItemType_SelectedNodeChanged, btnSave_Click and btnDelete_Click all rebind through the
        // same call.
        this.gvItemFabric.DataTableBing();
    }
    #endregion

    #region 绑定Grid
    /// <summary>
    /// Applies the operator's saved column layout, adjusts the category-specific columns, fetches
    /// the current page of codes for the selected category and writes the paging result back into
    /// the grid.
    /// </summary>
    public void gvItemFabric_Bind()
    {
        //重新设置显示列
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, this.gvItemFabric);
        //设置分页信息
        PagingBase page = ColumnsSetting.GetPagingModel(this.gvItemFabric);

        // jf_flag_name, acc_flag, open_drawer_flag and virtual_flag belong only to category 0 and
        // are hidden for every other category. Each column is switched both through Columns[idx]
        // and through GetColumn. A column found at index 0 is left unchanged, because the test is
        // idx > 0.
        if (TVItemType.SelectedValue.Trim() != "0")
        {
            int idx = this.gvItemFabric.GetColIndex("jf_flag_name");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = false;
                (this.gvItemFabric.GetColumn("jf_flag_name") as BoundFieldEx).ColVisible = false;
            }

            idx = this.gvItemFabric.GetColIndex("acc_flag");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = false;
                (this.gvItemFabric.GetColumn("acc_flag") as BoundFieldEx).ColVisible = false;
            }

            idx = this.gvItemFabric.GetColIndex("open_drawer_flag");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = false;
                (this.gvItemFabric.GetColumn("open_drawer_flag") as BoundFieldEx).ColVisible = false;
            }

            idx = this.gvItemFabric.GetColIndex("virtual_flag");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = false;
                (this.gvItemFabric.GetColumn("virtual_flag") as BoundFieldEx).ColVisible = false;
            }
        }
        else 
        {
            // For category 0, only the drawer and virtual columns are restored here; jf_flag_name
            // and acc_flag are restored in TVItemType_SelectedNodeChanged.
            int idx = this.gvItemFabric.GetColIndex("open_drawer_flag");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = true;
                (this.gvItemFabric.GetColumn("open_drawer_flag") as BoundFieldEx).ColVisible = true;
            }

            idx = this.gvItemFabric.GetColIndex("virtual_flag");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = true;
                (this.gvItemFabric.GetColumn("virtual_flag") as BoundFieldEx).ColVisible = true;
            }
        }


        // jk_flag_name applies only to categories 0 and 1, matching the rule ShowOrHideJkEdit uses
        // for the edit form.
        if (TVItemType.SelectedValue.Trim() != "0" && TVItemType.SelectedValue.Trim() != "1")
        {
            int idx = this.gvItemFabric.GetColIndex("jk_flag_name");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = false;
                (this.gvItemFabric.GetColumn("jk_flag_name") as BoundFieldEx).ColVisible = false;
            }
        }
               
        // The same PagingBase object goes in carrying the page request and comes back carrying the
        // result rows and counts.
        page = GetAllCode(page);
         
        //设置分页到Grid
        ColumnsSetting.SetPagingModel(page, this.gvItemFabric);
    }
    #endregion

    #region 刷新
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        this.gvItemFabric.DataTableBing();
    }
    #endregion

    #region 设置代码
    /// <summary>
    /// 设置代码
    /// </summary>
    /// <param name="pageModel"></param>
    /// <returns></returns>
    public PagingBase GetAllCode(PagingBase pageModel)
    {
        // Passes the selected tree value as the category. btnPrint_Click reuses this method with
        // GeAllData set, so the same query returns every row instead of one page.
        pageModel = _bib.GetAllCode(TVItemType.SelectedValue.ToString(), pageModel);

        return pageModel;
    }
    #endregion

    #region 设置列
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // Throws when the query string has no menuId.
        string menuId = Request.QueryString["menuId"].ToString();
        int flag = 1;
        // Opens the column settings window for this operator with flag 1, the same flag
        // gvItemFabric_Bind reads settings with, and hands over btnRefresh's client id and the
        // grid.
        OpenColumnsSettingWindow(menuId, flag,
            BasePage.GVar.OperId, this.gvItemFabric,
            this.Page, btnRefresh.ClientID, "AccountingCode");
    }
    #endregion

    #region 树节点发生变化后
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Returns early only when the selected value is exactly this text.
        if (TVItemType.SelectedValue == "代码类别")
        {
            return;
        }

        // Category 0 shows all four front-desk columns; every other category hides them.
        if (TVItemType.SelectedValue.Trim() == "0")
        {
            int idx = this.gvItemFabric.GetColIndex("jf_flag_name");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = true;
                (this.gvItemFabric.GetColumn("jf_flag_name") as BoundFieldEx).ColVisible = true;
            }

            idx = this.gvItemFabric.GetColIndex("acc_flag");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = true;
                (this.gvItemFabric.GetColumn("acc_flag") as BoundFieldEx).ColVisible = true;
            }

            idx = this.gvItemFabric.GetColIndex("open_drawer_flag");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = true;
                (this.gvItemFabric.GetColumn("open_drawer_flag") as BoundFieldEx).ColVisible = true;
            }

            idx = this.gvItemFabric.GetColIndex("virtual_flag");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = true;
                (this.gvItemFabric.GetColumn("virtual_flag") as BoundFieldEx).ColVisible = true;
            }
        }
        else
        {
            int idx = this.gvItemFabric.GetColIndex("jf_flag_name");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = false;
                (this.gvItemFabric.GetColumn("jf_flag_name") as BoundFieldEx).ColVisible = false;
            }

            idx = this.gvItemFabric.GetColIndex("acc_flag");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = false;
                (this.gvItemFabric.GetColumn("acc_flag") as BoundFieldEx).ColVisible = false;
            }

            idx = this.gvItemFabric.GetColIndex("open_drawer_flag");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = false;
                (this.gvItemFabric.GetColumn("open_drawer_flag") as BoundFieldEx).ColVisible = false;
            }

            idx = this.gvItemFabric.GetColIndex("virtual_flag");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = false;
                (this.gvItemFabric.GetColumn("virtual_flag") as BoundFieldEx).ColVisible = false;
            }
        }

        // The jk_flag_name column is shown for categories 0 and 1 and hidden otherwise.
        if (TVItemType.SelectedValue.Trim() == "0" || TVItemType.SelectedValue.Trim() == "1")
        {
            int idx = this.gvItemFabric.GetColIndex("jk_flag_name");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = true;
                (this.gvItemFabric.GetColumn("jk_flag_name") as BoundFieldEx).ColVisible = true;
            }
        }
        else 
        {
            int idx = this.gvItemFabric.GetColIndex("jk_flag_name");
            if (idx > 0)
            {
                ((BoundFieldEx)this.gvItemFabric.Columns[idx]).ColVisible = false;
                (this.gvItemFabric.GetColumn("jk_flag_name") as BoundFieldEx).ColVisible = false;
            }
        }

        // Clears the edit key so that a later save inserts instead of updating a row chosen under
        // the previous category.
        hidClsNo.Text = "";
        txtPayWay.Text = "";
        txtPayName.Text = "";
        // Resets to the first page, because a page index from the previous category may not exist
        // in the new one.
        this.gvItemFabric.CurrentPageIndex = 0;
        this.SetData();
    }
    #endregion

    #region 根据选中类型,设置修改窗口的积分选项显隐
    /// <summary>
    /// Shows the jk row for categories 0 and 1. Otherwise it hides the row and also unchecks
    /// cbxJk_flag, so a hidden box cannot save jk_flag "1".
    /// </summary>
    private void ShowOrHideJkEdit()
    {
        if (TVItemType.SelectedValue == "0" || TVItemType.SelectedValue == "1")
        {
            trJk.Visible = true;
            trJk.Disabled = false;
            jk_tips.Visible = true;
        }
        else 
        {
            trJk.Visible = false;
            cbxJk_flag.Checked = false;
            jk_tips.Visible = false;
        }
    }
    #endregion

    #region 弹出增加界面
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Selecting the root node gives an empty value; for example, value "" passes IsNullOrEmpty
        // and the user gets this alert instead of the form.
        if (this.TVItemType.SelectedNode == null || string.IsNullOrEmpty(this.TVItemType.SelectedNode.Value))
        {
            Alert("请先选择账务代码类型！", this.Page);
            return;
        }

        // Prepares an empty form for adding. Clearing hidClsNo routes the next save to the insert
        // path, and the rate defaults to 1.00.
        chkInsert.Enabled = true;
        txtPayWay.Text = "";
        txtPayName.Text = "";
        txtMemo.Text = "";
        lbItemCls.Text = TVItemType.SelectedNode.Text;
        hidClsNo.Text = "";
        txtMemo.Enabled = true;
        txtPayWay.Enabled = true;
        this.txt_rate.Text = "1.00";
        RegisterJs("OpenFrom();", this.Page);        
        
        // Only category 0 shows the acc cell and the jf, drawer and virtual rows.
        if (TVItemType.SelectedValue == "0")
        {
            tdAcc_flag.Style.Add("display", "block");
            trJf.Visible = true;
            trJf.Disabled = false;
            trOpenDrawerFlag.Visible = true;
            trOpenDrawerFlag.Disabled = false;
            trVirtualFlag.Visible = true;
            trVirtualFlag.Disabled = false;
        }
        else
        {
            tdAcc_flag.Style.Add("display", "none");
            trJf.Visible = false;
            trOpenDrawerFlag.Visible = false;
            trVirtualFlag.Visible = false;
        }

        ShowOrHideJkEdit();

        this.txtPayWay.Focus();
    }
    #endregion

    #region 保存
    /// <summary>
    /// An empty hidClsNo means a new code is being added; otherwise the row loaded by
    /// btnModify_Click is updated.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (hidClsNo.Text == "")//添加
        {
            string rfpayway = txtPayWay.Text;
            string rfpayname = txtPayName.Text;
            string rfmemo = txtMemo.Text;
            // The model is built before validation, and every box value is stored as typed.
            decimal rfrate = txt_rate.Text.TryDec();

            // Checkboxes map to "1"/"0", except acc_flag, which is stored as "0" when checked and
            // "1" when unchecked. The grid script and btnModify_Click read it back through the
            // text "启用" rather than through the raw code.
            EVMETOR.ISHOP4.MODEL.t_bd_payment_info model = new t_bd_payment_info()
            {
                pay_way = rfpayway
                ,
                pay_name = rfpayname,
                rate = rfrate
                 ,
                pay_flag = TVItemType.SelectedValue
                 ,
                pay_memo = rfmemo
                 ,
                jf_flag = cbxJf_flag.Checked ? "1":"0"
                 ,
                jk_flag = cbxJk_flag.Checked ? "1" : "0"
                ,
                acc_flag=cbxAcc_Flag.Checked ? "0" : "1"
                ,
                open_drawer_flag = cbxOpenDrawerFlag.Checked ? "1" : "0",
                virtual_flag = cbxVirtualFlag.Checked ? "1" : "0"
            };

            // Each rejection below calls OpenFrom so the form reappears with the entered values
            // after the postback.
            if (rfpayname.Trim() == "")
            {
                Alert("请输入账务代码名称！", this.Page);
                RegisterJs("OpenFrom();", this.Page);
                return;
            }
            // The check runs after Trim, so only inner spaces are rejected: " A1 " passes, "A 1"
            // fails. An empty code is not rejected here, and pay_way is stored untrimmed.
            if (rfpayway.Trim().Contains(" "))
            {
                Alert("编码不允许有空格！", this.Page);
                RegisterJs("OpenFrom();", this.Page);
                return;
            }

            #region 判断是否已存在此编码（付款方式编码）
            // A code must be unique within its own category. Categories 0 and 1 also share one
            // code space and are both checked against category 6, which the tree does not show.
            // Categories 2, 4 and 5 are checked only against themselves; for example, adding
            // "CASH" under 1 fails when "CASH" already exists under 0.
            if (_bib.Exists(rfpayway, TVItemType.SelectedValue))
            {
                string name = _bib.GetCodeName(rfpayway, TVItemType.SelectedValue).ToString();
                Alert("编码[" + rfpayway + "]" + name + "已使用,请重新输入！", this.Page);
                txtPayWay.Text = "";
                RegisterJs("OpenFrom();", this.Page);
                return;
            }
            else if (TVItemType.SelectedValue == "0")
            {
                if (_bib.Exists(rfpayway, "1"))
                {
                    string name = _bib.GetCodeName(rfpayway, "1").ToString();
                    Alert("编码[" + rfpayway + "]" + name + "已使用,请重新输入！", this.Page);
                    txtPayWay.Text = "";
                    RegisterJs("OpenFrom();", this.Page);
                    return;
                }
                if (_bib.Exists(rfpayway, "6"))
                {
                    string name = _bib.GetCodeName(rfpayway, "6").ToString();
                    Alert("编码[" + rfpayway + "]" + name + "是系统隐藏代码，已使用,请重新输入！", this.Page);
                    txtPayWay.Text = "";
                    RegisterJs("OpenFrom();", this.Page);
                    return;
                }
            }
            else if (TVItemType.SelectedValue == "1")
            {
                if (_bib.Exists(rfpayway, "0"))
                {
                    string name = _bib.GetCodeName(rfpayway, "0").ToString();
                    Alert("编码[" + rfpayway + "]" + name + "已使用,请重新输入！", this.Page);
                    txtPayWay.Text = "";
                    RegisterJs("OpenFrom();", this.Page);
                    return;
                }
                if (_bib.Exists(rfpayway, "6"))
                {
                    string name = _bib.GetCodeName(rfpayway, "6").ToString();
                    Alert("编码[" + rfpayway + "]" + name + "是系统隐藏代码，已使用,请重新输入！", this.Page);
                    txtPayWay.Text = "";
                    RegisterJs("OpenFrom();", this.Page);
                    return;
                }
            }
            #endregion

            // A positive affected-row count counts as success.
            if (this._bib.Insert(model) > 0)
            {
                Alert("增加成功!", this.Page);
            }
            else
            {
                Alert("增加失败!", this.Page);
            }
        }
        else//更新
        {
            // No code uniqueness check on update, because btnModify_Click disables the pay-way box
            // so the code cannot be changed.
            string rfpayway = txtPayWay.Text;
            string rfpayname = txtPayName.Text;
            string rfmemo = txtMemo.Text;
            decimal rfrate = txt_rate.Text.TryDec();

            EVMETOR.ISHOP4.MODEL.t_bd_payment_info model = new t_bd_payment_info()
            {
                pay_way = rfpayway
                 ,
                pay_name = rfpayname,
                rate = rfrate
                 ,
                pay_flag = TVItemType.SelectedValue
                 ,
                pay_memo = rfmemo
                 ,
                jf_flag = cbxJf_flag.Checked ? "1" : "0"
                 ,
                jk_flag = cbxJk_flag.Checked ? "1" : "0"
                 ,
                acc_flag = cbxAcc_Flag.Checked ? "0" : "1"
                 ,
                open_drawer_flag = cbxOpenDrawerFlag.Checked ? "1" : "0",
                virtual_flag = cbxVirtualFlag.Checked ? "1" : "0"
            };

            if (rfpayname.Trim() == "")
            {
                Alert("请输入账务代码名称！", this.Page);
                RegisterJs("OpenFrom();", this.Page);
                return;
            }

            if (this._bib.Update(model) > 0)
            {
                Alert(" 修改成功!", this.Page);
            }
            else
            {
                Alert("修改失败!", this.Page);
            }
        }
        // "Continue adding": the form stays open and is reset for the next insert. Under category
        // 0 it defaults jf and acc to checked and drawer and virtual to unchecked; other
        // categories clear all four boxes.
        if (chkInsert.Checked)
        {
            RegisterJs("OpenFrom();", this.Page);
            hidClsNo.Text = "";
            txtMemo.Text = "";
            txtPayWay.Enabled = true;
            txtPayName.Text = "";
            txtPayWay.Text = "";
            chkInsert.Checked = true;
            this.txtPayWay.Focus();
            this.txt_rate.Text = "1.00";
           
            if (TVItemType.SelectedValue == "0")
            {
                tdAcc_flag.Style.Add("display", "block");
                trJf.Visible = true;
                cbxJf_flag.Checked = true;
                cbxAcc_Flag.Checked = true;
                trOpenDrawerFlag.Visible = true;
                cbxOpenDrawerFlag.Checked = false;
                trVirtualFlag.Visible = true;
                cbxVirtualFlag.Checked = false;
            }
            else
            {
                tdAcc_flag.Style.Add("display", "none");
                trJf.Visible = false;
                cbxJf_flag.Checked = false;
                cbxAcc_Flag.Checked = false;
                trOpenDrawerFlag.Visible = false;
                cbxOpenDrawerFlag.Checked = false;
                trVirtualFlag.Visible = false;
                cbxVirtualFlag.Checked = false;
            }
            
            ShowOrHideJkEdit();

        }
        else
        {
            // When closing, all optional rows and the acc cell are made visible again so the form
            // starts from its full layout next time.
            trJf.Visible = true;
            trJk.Visible = true;
            trOpenDrawerFlag.Visible = true;
            trVirtualFlag.Visible = true;
            tdAcc_flag.Style.Add("display", "block");
            RegisterJs("CloseFrom();", this.Page);
        }
        // The grid is rebound after either path, whether the write succeeded or failed.
        this.SetData();
    }
    #endregion

    #region 修改
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Continue-adding is turned off and locked while a row is being modified.
        chkInsert.Checked = false;
        chkInsert.Enabled = false;
        lbItemCls.Text = TVItemType.SelectedNode.Text;
        // OpenFrom is registered before the lookup, so the form script is queued even when the
        // alert below fires.
        RegisterJs("OpenFrom();", this.Page);
        string clsNo = hidClsNo.Text.Trim();
        // Looks up the row by the key the grid row script put into hidClsNo; zero rows triggers
        // the alert.
        DataTable dt = _bib.Select(clsNo, TVItemType.SelectedValue.ToString());
        if (dt.Rows.Count <= 0) { Alert("请选中一行，再点击修改！", this.Page); return; }

        if (dt.Rows[0]["rate"].ToString() != "")
        {
            // Reformats the stored rate to two decimals; for example, a stored 1.5 is shown as
            // 1.50.
            this.txt_rate.Text = dt.Rows[0]["rate"].ToString().TryDec().ToString("N2");
        }
        txtMemo.Text = dt.Rows[0]["pay_memo"].ToString();
        txtPayName.Text = dt.Rows[0]["pay_name"].ToString();
        txtPayWay.Text = dt.Rows[0]["pay_way"].ToString();
        if (dt.Rows[0]["jf_flag_name"].ToString() == "是") { cbxJf_flag.Checked = true; }
        if (dt.Rows[0]["jk_flag_name"].ToString() == "是")
        {
            cbxJk_flag.Checked = true;
        }
        else 
        {
            cbxJk_flag.Checked = false;
        }

        // The query returns acc_flag as display text, and "启用" maps to a checked box.
        if (dt.Rows[0]["acc_flag"].ToString() == "启用")
        {
            cbxAcc_Flag.Checked = true;
        }
        else
        {
            cbxAcc_Flag.Checked = false;
        }
        if (dt.Rows[0]["open_drawer_flag"].ToString() == "是")
        {
            cbxOpenDrawerFlag.Checked = true;
        }
        else
        {
            cbxOpenDrawerFlag.Checked = false;
        }
        if (dt.Rows[0]["virtual_flag"].ToString() == "是")
        {
            cbxVirtualFlag.Checked = true;
        }
        else
        {
            cbxVirtualFlag.Checked = false;
        }
        

        // The code is the row's key and cannot be edited in modify mode.
        txtPayWay.Enabled = false;
        string strMemo = txtMemo.Text.ToString().Trim();
        // A memo of "系统默认" marks a system default row. Its memo is locked here, and
        // btnDelete_Click refuses to delete such rows.
        if (strMemo.Equals("系统默认"))
        {
            txtMemo.Enabled = false;
        }
        else
        {
            txtMemo.Enabled = true;
        }
        if (TVItemType.SelectedValue == "0")
        {
            trJf.Visible = true;
            // Within category 0, the GIF row keeps its jf row visible but disabled, and RMB, DJF
            // and SHC hide the acc cell.
            if (txtPayWay.Text.Trim() == "GIF")
                trJf.Disabled = true;
            else
                trJf.Disabled = false;
            if (txtPayWay.Text.Trim() == "RMB" || txtPayWay.Text.Trim() == "DJF" || txtPayWay.Text.Trim() == "SHC")
                tdAcc_flag.Style.Add("display", "none");
            else
                tdAcc_flag.Style.Add("display", "block");
            trOpenDrawerFlag.Visible = true;
            trVirtualFlag.Visible = true;
        }
        else
        {
            trJf.Visible = false;
            tdAcc_flag.Style.Add("display", "none");
            trOpenDrawerFlag.Visible = false;
            trVirtualFlag.Visible = false;
        }

        ShowOrHideJkEdit();

        this.txtPayName.Focus();
    }
    #endregion

    #region 删除
    /// <summary>
    /// Reads the row first so that system default rows can be refused. dt.Rows[0] throws when the
    /// key matches no row, so this relies on the client RunCheck gate having passed.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string clsNo = hidClsNo.Text;

        DataTable dt = _bib.Select(clsNo, TVItemType.SelectedValue.ToString());
        string strMemo = dt.Rows[0]["pay_memo"].ToString();//备注
        if (strMemo.Equals("系统默认"))
        {
            Alert("系统默认参数，不能删除！", this.Page);
            return;
        }
        if (_bib.Delete(clsNo, TVItemType.SelectedValue) > 0)
        {
            Alert("删除成功！", this.Page);
        }
        else
        {
            Alert("删除失败！", this.Page);
        }
        // Clears the key so the next save cannot update the deleted code.
        hidClsNo.Text = "";
        this.SetData();
    }
    #endregion

    #region 返回操作 btnBack_Click
    /// <summary>
    /// Cancels editing: clears the key and boxes, restores the full form layout and closes the form
    /// on the client.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        hidClsNo.Text = "";
        txtPayWay.Text = "";
        txtPayName.Text = "";
        trJf.Visible = true;
        trJk.Visible = true;
        trOpenDrawerFlag.Visible = true;
        trVirtualFlag.Visible = true;
        tdAcc_flag.Style.Add("display", "block");
        RegisterJs("CloseFrom();", this.Page);
    }
    #endregion

    #region Grid数据样式绑定
    /// <summary>
    /// For each data row, either blanks the jf cell or gives it a tooltip, then turns the pay_way
    /// cell into a javascript: link that fills the edit form from this row and clicks Modify.
    /// </summary>
    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {        
        if (e.Row.RowType == DataControlRowType.DataRow)
        {            
            int payWayIndex;
            int jfFlagIndex = gvItemFabric.GetColIndex("jf_flag_name");
            int payNameIndex = gvItemFabric.GetColIndex("pay_name");
            // The test accepts jf at index 0 but requires pay_name above 0.
            if (jfFlagIndex >= 0 && payNameIndex > 0)
            {
                // GridView renders an empty cell as "&nbsp;", so that text is stripped before the
                // emptiness test. A row without a name shows no jf value at all.
                if (string.IsNullOrEmpty(e.Row.Cells[payNameIndex].Text.Replace("&nbsp;", "").Trim()))
                {
                    e.Row.Cells[jfFlagIndex].Text = "";
                }
                else
                {
                    e.Row.Cells[jfFlagIndex].Attributes.Add("title",
"此处是否积分的选项,只针对以下积分规则有效:\r\n" +
" 1.固定额积分;\r\n"+
" 2.消费次数积分,按每次消费满_元积_分;\r\n"+
" 3.按类别积分(不积分的付款方式的金额,\r\n"+
"   按照和总金额的比例,进行积分扣减.);\r\n"+
" 4.按品牌积分(不积分的付款方式的金额,\r\n"+
"   按照和总金额的比例,进行积分扣减.).");
                }
            }

            // Every row value is embedded inside a quoted script string within a javascript: URL,
            // so each one goes through JsUrlValue.
            string onclickEvent = "  document.getElementById('" + hidClsNo.ClientID +
                "').value='" + JsUrlValue((e.Row.DataItem as DataRowView)["pay_way"].ToString()) + "';";
            onclickEvent += " document.getElementById('" + txtPayWay.ClientID +
                "').value='" + JsUrlValue((e.Row.DataItem as DataRowView)["pay_way"].ToString()) + "'; ";
            onclickEvent += " document.getElementById('" + txtPayName.ClientID +
                "').value='" + JsUrlValue((e.Row.DataItem as DataRowView)["pay_name"].ToString()) + "'; ";
            onclickEvent += "  document.getElementById('" + txt_rate.ClientID +
                "').value='" + JsUrlValue(PubClass.FormatRate((e.Row.DataItem as DataRowView)["rate"].ToString())) + "';";
            onclickEvent += " document.getElementById('" + txtMemo.ClientID +
                "').value='" + JsUrlValue((e.Row.DataItem as DataRowView)["pay_memo"].ToString()) + "'; ";
            onclickEvent += " document.getElementById('" + hidPayType.ClientID +
                "').value='" + JsUrlValue((e.Row.DataItem as DataRowView)["pay_memo"].ToString()) + "'; ";
            // Checkboxes are set by comparing display text: "是" means checked, and for acc_flag
            // "启用" does.
            onclickEvent += " document.getElementById('" + cbxJf_flag.ClientID +
                "').checked = '" + JsUrlValue((e.Row.DataItem as DataRowView)["jf_flag_name"].ToString()) + "' == '是' ? true : false; ";
            onclickEvent += " document.getElementById('" + cbxJk_flag.ClientID +
                "').checked = '" + JsUrlValue((e.Row.DataItem as DataRowView)["jk_flag_name"].ToString()) + "' == '是' ? true : false; ";
            onclickEvent += " document.getElementById('" + cbxAcc_Flag.ClientID +
                "').checked = '" + JsUrlValue((e.Row.DataItem as DataRowView)["acc_flag"].ToString()) + "' == '启用' ? true : false; ";
            onclickEvent += " document.getElementById('" + cbxOpenDrawerFlag.ClientID +
                "').checked = '" + JsUrlValue((e.Row.DataItem as DataRowView)["open_drawer_flag"].ToString()) + "' == '是' ? true : false; ";
            onclickEvent += " document.getElementById('" + cbxVirtualFlag.ClientID +
                "').checked = '" + JsUrlValue((e.Row.DataItem as DataRowView)["virtual_flag"].ToString()) + "' == '是' ? true : false; ";
           
            // Clicking Modify posts back, and btnModify_Click then reloads the row from the
            // database by hidClsNo.
            onclickEvent += " document.all." + btnModify.ClientID + ".click();";
            payWayIndex = gvItemFabric.GetColIndex("pay_way");
            // The pay_way cell's first control is cast to HyperLink, and the cast throws if the
            // column renders anything else.
            if (payWayIndex >= 0)
            {
                ((HyperLink)e.Row.Cells[payWayIndex].Controls[0]).NavigateUrl = "javascript:" + onclickEvent;
                ((HyperLink)e.Row.Cells[payWayIndex].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[payWayIndex].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[payWayIndex].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }                        
         
            
        }
    }

    /// <summary>
    /// 将值编码为 javascript: 链接中的脚本字符串内容
    /// </summary>
    private static string JsUrlValue(string value)
    {
        // JavaScriptStringEncode escapes quotes and backslashes for the script string. The browser
        // then percent-decodes a javascript: URL before running it, so each % is written as %25:
        // "50%" becomes "50%25" and decodes back to "50%". A null value becomes an empty string.
        return HttpUtility.JavaScriptStringEncode(value ?? string.Empty).Replace("%", "%25");
    }
    #endregion

    #region 打印
    /// <summary>
    /// 打印时要Alert的参数有：要打印时的参数名、参数值及报表路径
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    { 
        // RowCount reflects the bound grid; an empty list stops printing.
        if (gvItemFabric.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }

        //如果没有打印页面参照，则禁用打印
        if (BasePage.GVar.IsDemo || BasePage.GVar.IsNoneDog)
        {
            // In demo or no-dongle mode, printing is allowed only when the system value
            // print_demo_use is "1".
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        //创建报表对象，报表路径在data层里写死
        CommReport objprint = new CommReport();

        // ASP.NET looks up query string keys without regard to case, so "MenuId" finds menuId; a
        // missing key throws.
        string menuId = Request.QueryString["MenuId"].ToString();
        //往报表传参数        

        ReportParameter inoperid = new ReportParameter("inoper_id", BasePage.GVar.OperName);
        ReportParameter print_title = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        // The list has no search criteria, so the search-time parameter is empty.
        ReportParameter searchTime = new ReportParameter("searchTime", "");
        ReportParameter[] paras = new ReportParameter[]{
        inoperid,           
        print_title,
        searchTime
        };

        PagingBase page = new PagingBase();
        // GeAllData asks GetAllCode for every row of the category rather than just the grid's
        // current page.
        page.GeAllData = true;
        
        //传相关值给报表类
        objprint.menuId = menuId;
        // The grid's columns go to the report so the printout follows the operator's column
        // layout.
        objprint.listDf = this.gvItemFabric.Columns;
        objprint.rptParam = paras;
        objprint.dtdata = GetAllCode(page).ResultDt;
        //传值至Session
        Session["pintQryData"] = objprint;
        // Session gets the CommReport object, and also the rows as JSON for the client-side
        // Print() to fetch through GetPrintObj.
        Session["AccountingCodePrintObj"] = objprint.dtdata.ToJson();

        // Runs the client-side Print() once the response loads, after both session entries are in
        // place.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint",
                  "<script>Print()</script>", false);
    }

    /// <summary>
    /// A page method callable from client script with session access. It returns the JSON string
    /// btnPrint_Click stored, or null when nothing has been printed in this session.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        return HttpContext.Current.Session["AccountingCodePrintObj"];
    }
    #endregion
}
