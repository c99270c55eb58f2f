/*
 * Serves a pop-up picker that lists base codes of one kind (customers, suppliers, branches, member
 * grades and many more) in the grid gvBaseCode and writes the chosen code and name back into
 * controls of the page that opened the dialog. Page_Load copies the query-string settings into
 * text boxes on the first request, so later postbacks can re-read the picker kind and the calling
 * page from them; it then sets titles, hints and optional buttons for that kind. Event handlers
 * rebind by calling SetDate, while gvBaseCode_Bing reads the grid's paging model, lets SetDataList
 * fill it through UCCommonBLL.GetBaseCode with filters chosen by kind and page, and writes it
 * back. gvBaseCode_RowDataBound turns each data row into a client-side click handler that fills
 * the opener's controls named by the txtNO, txtName and txtShow query values, either as a single
 * pick that closes the dialog or as a comma-separated multi-pick toggle.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.MODEL;

public partial class CommonPage_UCBaseCode : BasePage
{
    /// <summary>
    /// Runs on every request. The first-request block seeds state from the query string, but the
    /// switch below runs on postbacks too, so titles, hints and insert buttons are rebuilt each
    /// time from txtPageName and txtUCType rather than from the query string.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Keeps every cell on one line, so long codes or names widen the column instead of
            // wrapping.
            gvBaseCode.Attributes.Add("style", "word-break:keep-all;word-wrap:normal;white-space:nowrap;text-overflow:clip;"); //强制不换行

            // Pressing Enter (key code 13) in the search box clicks the hidQuery button in the
            // browser, which posts back to hidQuery_Click and reruns the search.
            txtQuery.Attributes.Add("onkeydown", "if (event.keyCode == 13){ document.getElementById('" + hidQuery.ClientID + "').click(); }");
            // When the opener passes HidButtonID, OK first clicks that control in the opener's
            // document so the opener can react to the selection, then closes; the try/catch lets
            // the close still run if that control cannot be found.
            if (Request.QueryString["HidButtonID"] != null && Request.QueryString["HidButtonID"].ToString() != "")
            {
                btnOK.Attributes.Add("onclick", " try{ Doc.parentModalDialog().document.getElementById('" + QueryJs("HidButtonID") + "').click();}catch(e){} parent.close();");
            }
            // These values are copied into text boxes so they survive postbacks; later code parses
            // txtPageName and txtUCType, not the query string, so PageName and UCBaseType must
            // both be passed on the first request.
            if (Request.QueryString["PageName"] != null)
            {
                txtPageName.Text = Request.QueryString["PageName"].ToString();
            }

            if (Request.QueryString["UCBaseType"] != null)
            {
                txtUCType.Text = Request.QueryString["UCBaseType"].ToString();
            }

            if (Request.QueryString["ItemNo"] != null)
            {
                txtItemNO.Text = Request.QueryString["ItemNo"].ToString();
            }

            // hidCondition carries an extra filter that SetDataList sends as trade_type for
            // BranchInfo, or as branch_no for Sale on the CouponTurnSetup page.
            if (Request.QueryString["filterCondition"] != null)
            {
                hidCondition.Text = Request.QueryString["filterCondition"].ToString();
            }

            // Enum.Parse throws if the trimmed text is not a PageType member name, so PageName
            // must name a valid page type. On the two stock import pages an ApplyBranchNo value
            // pre-fills the branch picker.
            if ((EVMETOR.Common.PageType)Enum.Parse(typeof(EVMETOR.Common.PageType), txtPageName.Text.Trim()) == EVMETOR.Common.PageType.StockImport
                || (EVMETOR.Common.PageType)Enum.Parse(typeof(EVMETOR.Common.PageType), txtPageName.Text.Trim()) == EVMETOR.Common.PageType.ImportStock)
            {
                if (Request.QueryString["ApplyBranchNo"] != null)
                {
                    txtBranchNo.objNo.Text = Request.QueryString["ApplyBranchNo"].ToString();
                    // The branch name stays empty when ApplyBranchNo is empty or the lookup finds
                    // no row; otherwise the first row's branch_name is shown next to the number.
                    string branchAearName = "";
                    if (Request.QueryString["ApplyBranchNo"].ToString() != "")
                    {
                        EVMETOR.ISHOP4.BLL.BDBranchInfoBll branchBll = new EVMETOR.ISHOP4.BLL.BDBranchInfoBll();
                        DataTable dtBranchAear = branchBll.GetBranchByNo(Request.QueryString["ApplyBranchNo"]);
                        if (dtBranchAear != null && dtBranchAear.Rows.Count > 0)
                        {
                            branchAearName = dtBranchAear.Rows[0]["branch_name"].ToString();
                        }
                    }
                    txtBranchNo.objName.Text = branchAearName;
                }
            }
            // The initial bind happens only on the first request; on postbacks the grid is rebound
            // by the search, clear, sort and paging handlers.
            SetDate();
        }

        // Both enums are parsed again on every request from the text boxes set on the first one;
        // an unknown or empty name in either makes Enum.Parse throw.
        EVMETOR.Common.PageType pageTypeEnum = (EVMETOR.Common.PageType)Enum.Parse(typeof(EVMETOR.Common.PageType), txtPageName.Text.Trim());
        EVMETOR.Common.UCType ucTypeEnum = (EVMETOR.Common.UCType)Enum.Parse(typeof(EVMETOR.Common.UCType), txtUCType.Text.Trim());
        // Default tooltip for the search box; several cases below replace it with a hint for their
        // kind.
        txtQuery.Attributes.Add("title", "请输入编码/名称进行查询");
        switch (ucTypeEnum)      
        {
            //操作员
            case UCType.Oper:
                this.Page.Title = "请选择操作员";
                break;

            //客户
            case UCType.Cust://客户列表
                this.Page.Title = "请选择客户";
                lblTitel.Text = "提示：请输入客户编码/助记码/名称进行查询";
                txtQuery.Attributes.Add("title", "请输入客户编码/助记码/名称进行查询");

                break;
            case UCType.Cust_new:
                this.Page.Title = "请选择客户";
                lblTitel.Text = "提示：请输入客户编码/助记码/名称进行查询";
                txtQuery.Attributes.Add("title", "请输入客户编码/助记码/名称进行查询");
                break;

            //供应商
            case UCType.Vend:
                this.Page.Title = "请选择供应商";
                // The supplier quick-add button shows only on the SupplierInput page and only when
                // GVar.TradeType is "0". It passes hidQuery's client id to the insert page as
                // Refreshid, and the trailing return false cancels the button's own postback.
                if (pageTypeEnum == EVMETOR.Common.PageType.SupplierInput
                    && GVar.TradeType.Trim() == "0")
                {
                    btnInsert.Visible = true;

                    btnInsert.Attributes.Add("onclick", "OpenInsertWindow('" + Settings.Path + "/ProCode/Pur/SupplierInput.aspx?ComPage=1" +
                        "&item_no=&supFlag=S&type=1" +
                         "&Refreshid=" + hidQuery.ClientID + "&gvCount=');return false;");

                }
                lblTitel.Text = "提示：请输入供应商编码/助记码/名称进行查询";
                txtQuery.Attributes.Add("title", "请输入供应商编码/助记码/名称进行查询");
                break;

            //营业员
            case UCType.Sale:
                this.Page.Title = "请选择营业员";
                break;

            //商品类别 (the item form's class box is typed ItemCls)
            case UCType.ItemClass:
            // ItemClass and ItemCls share one title and the same quick-add rule as suppliers, but
            // open the item class page instead.
            case UCType.ItemCls:
                this.Page.Title = "请选择商品类别";
                if (pageTypeEnum == EVMETOR.Common.PageType.SupplierInput
                    && GVar.TradeType.Trim() == "0")
                {
                    btnInsert.Visible = true;

                    btnInsert.Attributes.Add("onclick", "OpenInsertWindow('" + Settings.Path +
                        "/ProCode/Bas/ItemClass.aspx?ComPage=1&menuId=1303&Refreshid=" + hidQuery.ClientID + "');return false;");

                }
                break;

            //分店区域
            case UCType.BranchArea:
                this.Page.Title = "请选择分店区域";
                break;

            //分店
            case UCType.BranchInfo:
                this.Page.Title = "请选择分店";
                break;

            //柜组
            case UCType.CounterClass:
                this.Page.Title = "请选择柜组";
                break;

            //经手人
            case UCType.EmpInfo:
                this.Page.Title = "请选择经手人";
                break;

            //职务
            case UCType.Qualifica:
                this.Page.Title = "请选择职务";
                break;

            //代码
            case UCType.SysAppParam:
                this.Page.Title = "请选择代码";
                break;

            //岗位
            case UCType.DepInfo:
                this.Page.Title = "请选择岗位";
                break;

            //原因
            case UCType.Reason:
                this.Page.Title = "请选择原因";
                break;

            //复合商品
            case UCType.IRelItem:
                this.Page.Title = "请选择复合商品";
                break;

            //供应商或客户
            case UCType.SupOrCus:
                this.Page.Title = "请选择供应商或客户";
                // Unlike the supplier, class and brand cases, this insert button needs only the
                // SupplierInput page, not TradeType "0", and calls OpenInsertWindow with an empty
                // address.
                if (pageTypeEnum == EVMETOR.Common.PageType.SupplierInput)
                {
                    btnInsert.Visible = true;
                    btnInsert.Attributes.Add("onclick", "OpenInsertWindow('');return false;");
                }
                break;

            //品牌 (the item form's brand box is typed TrandMark)
            case UCType.ItemBrand:
            // Brand quick-add follows the same SupplierInput and TradeType "0" rule but opens
            // through OpenInsertWindow2, which takes two extra arguments.
            case UCType.TrandMark:
                this.Page.Title = "请选择品牌";
                if (pageTypeEnum == EVMETOR.Common.PageType.SupplierInput
                    && GVar.TradeType.Trim() == "0")
                {
                    btnInsert.Visible = true;

                    btnInsert.Attributes.Add("onclick", "OpenInsertWindow2('" + Settings.Path +
                        "/ProCode/Bas/ItemBrand.aspx?ComPage=1&menuId=1304&Refreshid=" + hidQuery.ClientID + "',906,520);return false;");

                }
                break;

            //赠送礼包方案
            case UCType.VipMarkPlan:
                lblTitel.Text = "提示：请输入方案编码/方案名称进行查询";
                this.Page.Title = "请选择赠送礼包方案";
                break;

            //证照类型
            case UCType.LicenseType:
                lblTitel.Text = "提示：请输入类型编码/类型名称/备注进行查询";
                this.Page.Title = "请选择证照类型";
                break;

            //盘点批号
            case UCType.StockTakeLot:
                this.Page.Title = "请选择盘点批号";
                // Stock take lots show the date range inputs; SetDataList sends their values as
                // begionDate and endDate.
                lblDate.Visible = true;
                txtBeginDate.Visible = true;
                lblZhi.Visible = true;
                txtEndDate.Visible = true;
                break;

            //角色
            case UCType.SysfrmRole:
                this.Page.Title = "请选择角色";
                // Role picking from the Oper page shows the Clear and OK buttons. Either branch
                // below attaches a client script that blanks the opener's hidbranchtype field and
                // the three controls named by txtNO, txtName and txtShow.
                if (pageTypeEnum == EVMETOR.Common.PageType.Oper)
                {
                    btnClear.Visible = true;
                    btnOK.Visible = true;
                    if (Request.QueryString["PageName"].ToString().Trim() == EVMETOR.Common.PageType.Role.ToString())
                    {
                        btnClear.Attributes.Add("onclick", " Doc.parentModalDialog().document.getElementById('hidbranchtype').value='';"
                            + "Doc.parentModalDialog().document.getElementById('" + QueryJs("txtNO") + "').value='';"
                            + "Doc.parentModalDialog().document.getElementById('" + QueryJs("txtName") + "').value='';"
                            + "Doc.parentModalDialog().document.getElementById('" + QueryJs("txtShow") + "').value='';"
                            );
                    }
                    else
                    {
                        btnClear.Attributes.Add("onclick", " Doc.parentModalDialog().document.getElementById('hidbranchtype').value='';"
                           + "Doc.parentModalDialog().document.getElementById('" + QueryJs("txtNO") + "').value='';"
                           + "Doc.parentModalDialog().document.getElementById('" + QueryJs("txtName") + "').value='';"
                         + "Doc.parentModalDialog().document.getElementById('" + QueryJs("txtShow") + "').value='';"
                           );
                    }
                }
                break;

            //单号
            case UCType.SaleCode:
                this.Page.Title = "请选择单号";
                txtQuery.Attributes.Add("title", "请输入单号进行查询");
                lblTitel.Text = "提示：请输入单号进行查询";
                lblDate.Visible = true;
                txtBeginDate.Visible = true;
                lblZhi.Visible = true;
                txtEndDate.Visible = true;
                // The branch picker appears beside the dates only on the two stock import pages,
                // which matches the branch_no filter that SetDataList adds for them.
                if (pageTypeEnum == PageType.StockImport || pageTypeEnum == PageType.ImportStock)
                {
                    lblbranch.Visible = true;
                    txtBranchNo.Visible = true;
                }
                break;

            //盘点单号
            case UCType.StockTake:
                this.Page.Title = "请选择盘点单号";
                txtQuery.Attributes.Add("title", "请输入盘点单号进行查询");
                lblTitel.Text = "提示：请输入盘点单号进行查询";
                lblDate.Visible = true;
                txtBeginDate.Visible = true;
                lblZhi.Visible = true;
                txtEndDate.Visible = true;
                break;

            //付款方式
            case UCType.IPayMode:
                this.Page.Title = "请选择付款方式";
                break;

            //会员类型
            case UCType.VipType:
                this.Page.Title = "请选择会员类型";
                break;

            //收支类型
            case UCType.IncomeType:
                this.Page.Title = "请选择收支类型";
                break;

            //序列号
            case UCType.SerialCode:
                this.Page.Title = "请选择序列号";
                break;

            //储值卡会员
            case UCType.VipMarkPlanInfo:
                this.Page.Title = "项目储值卡会员";
                break;

            //会员回访主题
            case UCType.VipVisitingTheme:
                this.Page.Title = "会员回访主题";
                break;

            //业务类型
            case UCType.BusinessType:
                this.Page.Title = "业务类型";
                break;

            //客户区域
            case UCType.CustArea:
                this.Page.Title = "客户区域";
                break;

            //会员信息
            case UCType.MemberInfo:
            case UCType.MemberInfo_new:

                this.Page.Title = "会员信息";
                break;

            //会员等级    
            case UCType.VipGrade:
            case UCType.VipGrade_new:
            // VipGrade, VipGrade_new and MemberGrade share a title; only MemberGrade gets pseudo
            // rows and loses paging in SetDataList.
            case UCType.MemberGrade:
                this.Page.Title = "请选择会员等级";
                break;

            //花色
            case UCType.ColorInfo:
                this.Page.Title = "请选择花色";
                txtQuery.Attributes.Add("title", "请输入花色编码/名称进行查询");
                lblTitel.Text = "提示：请输入花色编码/名称进行查询";
                break;

            //尺码
            case UCType.SizeInfo:
                this.Page.Title = "请选择尺码";
                txtQuery.Attributes.Add("title", "请输入尺码编码/名称进行查询");
                lblTitel.Text = "提示：请输入尺码编码/名称进行查询";
                break;

            //会员标签
            case UCType.MemberTag:
                this.Page.Title = "请选择会员标签";
                txtQuery.Attributes.Add("title", "请输入编码/名称进行查询");
                lblTitel.Text = "提示：请输入编码/名称进行查询";
                break;

            //券类型
            case UCType.CpnType:
                this.Page.Title = "请选择券类型";
                txtQuery.Attributes.Add("title", "请输入编码/类型/备注进行查询");
                lblTitel.Text = "提示：请输入编码/类型/备注进行查询";
                break;

            //券包
            case UCType.CpnBag:
                // CpnBag changes the tooltip but leaves lblTitel with its markup text.
                this.Page.Title = "请选择券包";
                txtQuery.Attributes.Add("title", "请输入编号/名称/描述进行查询");
                break;

            //商品
            case UCType.ItemInfo:
                this.Page.Title = "请选择商品";
                break;

            //计次方案
            case UCType.NumberScheme:
                this.Page.Title = "请选择计次方案";
                break;

            //技师选择
            case UCType.ArtificerInfo:
                this.Page.Title = "请选择技师";
                txtQuery.Attributes.Add("title", "请输入编码/名称进行查询");
                lblTitel.Text = "提示：请输入编码/名称进行查询";
                break;
        }
    }

    /// <summary>
    /// Sorting and paging both just rebind through SetDate; the event arguments are not read here.
    /// </summary>
    protected void gvBaseCode_Sorting(object sender, GridViewSortEventArgs e)
    {
        SetDate();
    }

    protected void gvBaseCode_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        SetDate();
    }

    /// <summary>
    /// Builds, for each data row, the onclick script that hands the row's code (cell 1) and name
    /// (cell 2) back to the opener. The branch depends on the PageName query value, which is
    /// dereferenced directly, so PageName must be present; most branches read txtName and
    /// HidButtonID the same way, so those keys must be passed as well, even if empty.
    /// </summary>
    protected void gvBaseCode_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            EVMETOR.Common.UCType ucTypeEnum = (EVMETOR.Common.UCType)Enum.Parse(typeof(EVMETOR.Common.UCType), txtUCType.Text.Trim());

            // Payment modes show an amount in column 3. GridView renders an empty cell as &nbsp;,
            // so both empty and &nbsp; are skipped before PubClass.FormatAmount is applied.
            if (ucTypeEnum == UCType.IPayMode && e.Row.Cells[3].Text != "" && e.Row.Cells[3].Text != "&nbsp;")
                e.Row.Cells[3].Text = PubClass.FormatAmount(e.Row.Cells[3].Text);

            string script = " ";
            if (Request.QueryString["PageName"].ToString().Trim() == EVMETOR.Common.PageType.Role.ToString())
            {
                // Stripping &nbsp; means blank rows, such as the padding rows SetDataList adds for
                // MemberGrade, do nothing when clicked.
                script = script + " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";

                script += " {";
                script += "   Doc.parentModalDialog().document.getElementById('" + QueryJs("txtNO") + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
                if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
                {
                    // With a txtName target the display text is the code in brackets followed by
                    // the name, so code 01 with name Admin gives "[01]Admin"; without one the
                    // display is just the code.
                    if (Request.QueryString["txtName"].ToString().Trim() != "")
                    {
                        script = script + "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                        script = script + "try{ retStr+='" + e.Row.Cells[2].Text.Trim() + "';} catch(e){}";
                    }
                    else
                    {
                        script = script + "var retStr='" + e.Row.Cells[1].Text.Trim() + "'; ";
                    }
                    script = script + "Doc.parentModalDialog().document.getElementById('" + QueryJs("txtShow") + "').value=retStr; ";
                }
                if (Request.QueryString["txtName"].ToString().Trim() != "")
                {
                    // The name write sits in try/catch, so a missing name control in the opener
                    // does not stop the rest of the script from running.
                    script += "   try{Doc.parentModalDialog().document.getElementById('" + QueryJs("txtName") + "').value='" + e.Row.Cells[2].Text.Trim() + "';}catch(e){}";
                }

                if (Request.QueryString["HidButtonID"].ToString().Trim() != "")
                {
                    script = script + " try{ Doc.parentModalDialog().document.getElementById('" + QueryJs("HidButtonID") + "').click();}catch(e){}";
                }
                // Single pick: once the fields are filled and the opener's hidden button is
                // clicked, the dialog closes.
                script += "parent.close();";
                script += " } ";
                e.Row.Attributes.Add("onclick", script);
            }
            else if (Request.QueryString["PageName"].ToString().Trim() == EVMETOR.Common.PageType.MailMsg.ToString()
                || Request.QueryString["PageName"].ToString().Trim() == EVMETOR.Common.PageType.JCBranch.ToString()
                || Request.QueryString["PageName"].ToString().Trim() == EVMETOR.Common.PageType.VipMarkPlanInfo_MultiSelect.ToString()
                || Request.QueryString["PageName"].ToString().Trim() == EVMETOR.Common.PageType.ValueCardRecharge_Multi.ToString())
            {
                // Multi-pick pages: this startup script splits the opener's txtNO value on commas
                // and highlights every grid row whose cell 1 text matches a non-empty id, so
                // earlier picks show as selected. RegisterJs is called for each data row bound.
                string strChecked = "var listID = Doc.parentModalDialog().document.getElementById('" + QueryJs("txtNO") + "').value.split(\",\"); ";
                strChecked += " for(i=0;i<listID.length;i++) ";
                strChecked += " { var gv= document.getElementById('" + gvBaseCode.ClientID + "').getElementsByTagName('tr');for(j=0;j<gv.length;j++){var gvtd=gv[j].getElementsByTagName('td'); if(gvtd.length>2){if(gvtd[1].innerText.trim()==listID[i]&&listID[i] != ''){var id=gv[j].id;";
                strChecked += " yy_SetRowSelectedAttribute('" + gvBaseCode.ClientID + "', '" + gvBaseCode.SelectedRowStyle.CssClass + "',id,'" + gvBaseCode.AllowPaging + "');yy_ChangeRowClassName(id, '" + gvBaseCode.SelectedRowStyle.CssClass + "', true);";
                strChecked += "}}}}";
                RegisterJs(strChecked, this.Page);

                // OK only closes the dialog, because every row click already writes into the
                // opener as it happens; Clear blanks the three opener controls.
                btnOK.Visible = true;
                btnOK.Attributes.Add("onclick", "parent.close();return false;");

                btnClear.Visible = true;
                btnClear.Attributes.Add("onclick", "Doc.parentModalDialog().document.getElementById('" + QueryJs("txtNO") + "').value='';"
                            + "Doc.parentModalDialog().document.getElementById('" + QueryJs("txtName") + "').value='';"
                            + "Doc.parentModalDialog().document.getElementById('" + QueryJs("txtShow") + "').value='';"
                            );

                script = " ";
                // Toggle example: if txtNO is "A,B," and row B is clicked, the split gives
                // ["A","B",""], B is found, iscon is set and that entry is blanked, and the three
                // controls are rebuilt from the non-empty entries as "A,". Clicking row C instead
                // appends "C," to txtNO and txtShow and the name plus a comma to txtName.
                script = script + " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";
                script += " {";
                script += " var iscon = false; ";
                script = script + " var listID = Doc.parentModalDialog().document.getElementById('" + QueryJs("txtNO") + "').value.split(\",\"); ";
                script += " for(var i=0;i<listID.length;i++){ ";
                script = script + "      if(listID[i].trim() == '" + e.Row.Cells[1].Text.Trim() + "'){iscon= true;listID[i]='';} ";
                script += " } ";
                script += "if(iscon==false){";

                script += " Doc.parentModalDialog().document.getElementById('" + QueryJs("txtNO") + "').value +='" + e.Row.Cells[1].Text.Trim() + ",';";
                script += " Doc.parentModalDialog().document.getElementById('" + QueryJs("txtName") + "').value +='" + e.Row.Cells[2].Text.Trim() + ",';";
                script += " Doc.parentModalDialog().document.getElementById('" + QueryJs("txtShow") + "').value +='" + e.Row.Cells[1].Text.Trim() + ",';";
                script += " }else{ ";
                // listName is split from txtName before the controls are cleared and is read at
                // the same index as listID, so codes and names must stay in the same order.
                script = script + "  var listName =  Doc.parentModalDialog().document.getElementById('" + QueryJs("txtName") + "').value.split(\",\"); ";
                script = script + "  Doc.parentModalDialog().document.getElementById('" + QueryJs("txtNO") + "').value ='';";
                script = script + "  Doc.parentModalDialog().document.getElementById('" + QueryJs("txtName") + "').value ='';";
                script = script + " Doc.parentModalDialog().document.getElementById('" + QueryJs("txtShow") + "').value ='';";
                script += "    for(var i=0;i<listID.length;i++){ ";
                script += "     if(listID[i] != ''){ ";
                script = script + "        Doc.parentModalDialog().document.getElementById('" + QueryJs("txtNO") + "').value +=listID[i] +',';";
                script = script + "        Doc.parentModalDialog().document.getElementById('" + QueryJs("txtName") + "').value +=listName[i]+',';";
                script = script + "        Doc.parentModalDialog().document.getElementById('" + QueryJs("txtShow") + "').value +=listID[i] +',';";
                script += "      } ";
                script += "    } ";
                script += " } ";

                if (Request.QueryString["HidButtonID"].ToString().Trim() != "")
                {
                    script = script + " try{ Doc.parentModalDialog().document.getElementById('" + QueryJs("HidButtonID") + "').click();}catch(e){}";
                }
                // The hidden-button click runs after every toggle, then the clicked row gets the
                // selected style; the dialog stays open.
                script = script + " yy_SetRowSelectedAttribute('" + gvBaseCode.ClientID + "', '" + gvBaseCode.SelectedRowStyle.CssClass + "',this.id,'" + gvBaseCode.AllowPaging + "');yy_ChangeRowClassName(this.id, '" + gvBaseCode.SelectedRowStyle.CssClass + "', true);";
                script += " }";

                e.Row.Attributes.Add("onclick", script);
            }
            else if (Request.QueryString["PageName"].ToString().Trim() == EVMETOR.Common.PageType.VipMarkPlanInfo.ToString())
            {
                script = script + " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";

                script += " {";
                script += "   Doc.parentModalDialog().document.getElementById('" + QueryJs("txtNO") + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
                if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
                {
                    if (Request.QueryString["txtName"].ToString().Trim() != "")
                    {
                        script = script + "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                        script = script + "try{ retStr+='" + e.Row.Cells[2].Text.Replace("&nbsp;", "") + "';} catch(e){}";
                    }
                    else
                    {
                        script = script + "var retStr='" + e.Row.Cells[1].Text.Trim() + "'; ";
                    }
                    script = script + "Doc.parentModalDialog().document.getElementById('" + QueryJs("txtShow") + "').value=retStr; ";
                }
                if (Request.QueryString["txtName"].ToString().Trim() != "")
                {
                    script += "   try{Doc.parentModalDialog().document.getElementById('" + QueryJs("txtName") + "').value='" + e.Row.Cells[2].Text.Replace("&nbsp;", "").Trim() + "';}catch(e){}";
                }
                if (Request.QueryString["HidButtonID"].ToString().Trim() != "")
                {
                    script = script + "try{Doc.parentModalDialog().document.getElementById('" + QueryJs("HidButtonID") + "').click();}catch(e){}";
                }
                script += "parent.close();";
                script += " }";

                e.Row.Attributes.Add("onclick", script);
            }
            else
            {
                script = script + " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";
                script += " {";
                script += "   Doc.parentModalDialog().document.getElementById('" + QueryJs("txtNO") + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
                if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
                {
                    if (Request.QueryString["txtName"].ToString().Trim() != "")
                    {
                        script = script + "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                        script = script + "try{ retStr+='" + e.Row.Cells[2].Text.Replace("&nbsp;", "") + "';} catch(e){}";
                    }
                    else
                    {
                        script = script + "var retStr='" + e.Row.Cells[1].Text.Trim() + "'; ";
                    }
                    script = script + "Doc.parentModalDialog().document.getElementById('" + QueryJs("txtShow") + "').value=retStr; ";
                }
                // When recharging with a coupon type, cell 5 is also copied into the opener's
                // txtOtherID control, but only when that query key is non-empty.
                if (Request.QueryString["PageName"].ToString().Trim() == EVMETOR.Common.PageType.VipRecharge.ToString() && ucTypeEnum == UCType.CpnType)
                {
                    string strophone = EVMETOR.Common.SIString.TryStr(Request.QueryString["txtOtherID"]);
                    if (strophone.ToString().Trim() != "")
                    {
                        script += "   Doc.parentModalDialog().document.getElementById('" + QueryJs("txtOtherID") + "').value='" + e.Row.Cells[5].Text.Trim() + "';";
                    }
                }
                if (Request.QueryString["txtName"].ToString().Trim() != "")
                {
                    script += "   try{Doc.parentModalDialog().document.getElementById('" + QueryJs("txtName") + "').value='" + e.Row.Cells[2].Text.Replace("&nbsp;", "").Trim() + "';}catch(e){}";
                }

                if (Request.QueryString["HidButtonID"].ToString().Trim() != "")
                {

                    // Here the hidden-button click is passed to parent.close as a callback,
                    // whereas the other branches click before closing.
                    script = script + "parent.close(function(){Doc.parentModalDialog().document.getElementById('" + QueryJs("HidButtonID") + "').click()});";
                }
                else
                {
                    script += "parent.close();";
                }
                script += " }";
                e.Row.Attributes.Add("onclick", script);
            }
            // Centres the first column of every data row.
            e.Row.Cells[0].HorizontalAlign = HorizontalAlign.Center;
        }
    }

    /// <summary>
    /// 设置gvBaseCode的数据源
    /// </summary>
    protected void SetDataList(PagingBase pageModel)
    {
        // Kind and page are parsed again from the text boxes, so this fails the same way as
        // Page_Load on an unknown name. Branch, operator and trade type come from the logged-in
        // session in GVar.
        EVMETOR.Common.UCType ucTypeEnum = (EVMETOR.Common.UCType)Enum.Parse(typeof(EVMETOR.Common.UCType), txtUCType.Text.Trim());
        EVMETOR.Common.PageType pageTypeEnum = (EVMETOR.Common.PageType)Enum.Parse(typeof(EVMETOR.Common.PageType), txtPageName.Text.Trim());
        String branchNO = GVar.LoginBranchNo;
        String operNO = GVar.OperId;
        String tradeType = GVar.TradeType;

        // 如果是战区人员,传过来的tradeType为99，同时当前分店为总部
        if (branchNO == "0000" && GVar.IsAreaOper)
        {
            // Only the local copies change; GVar itself keeps the login values.
            branchNO = GVar.CBranchAearNo;
            tradeType = "99";
        }

        PagingBase ret = null;
        // Shared filter dictionary. Some cases replace it with a new one, which loses nothing
        // because it is still empty at that point.
        Dictionary<string, string> dicpar = new Dictionary<string, string>();
        switch (ucTypeEnum)
        {
            case UCType.SaleCode:
            case UCType.StockTake:
            case UCType.StockTakeLot:
                {
                    dicpar = new Dictionary<string, string>();
                    // The values are the raw trimmed input texts, so an unset date is passed as an
                    // empty string.
                    dicpar.Add("begionDate", this.txtBeginDate.Value.Trim().ToString());
                    dicpar.Add("endDate", this.txtEndDate.Value.Trim().ToString());
                    if (PageType.ImportStock == pageTypeEnum || PageType.StockImport == pageTypeEnum)
                    {
                        dicpar.Add("branch_no", this.txtBranchNo.objNo.Text.Trim().ToString());
                    }
                    break;
                }
            case UCType.BranchInfo:
                {
                    if (hidCondition.Text != "")//根据第一阶段选中的店铺类型过滤
                    {
                        // With no condition, no trade_type key is added and the branch list is not
                        // filtered by it.
                        dicpar = new Dictionary<string, string>();
                        dicpar.Add("trade_type", hidCondition.Text.Trim());
                    }

                    break;
                }
            case UCType.Sale:
                {
                    if (pageTypeEnum == EVMETOR.Common.PageType.CouponTurnSetup)
                    {
                        dicpar = new Dictionary<string, string>();
                        // On CouponTurnSetup the same hidden condition is sent as a branch number
                        // instead.
                        dicpar.Add("branch_no", hidCondition.Text.Trim());
                    }
                    break;
                }

            case UCType.ItemBrand:
                {
                    // Brand lists get the session's data-grant settings.
                    dicpar.Add("DataGrantType", GVar.DataGrantType);
                    dicpar.Add("ItemBrandDataGrant", GVar.ItemBrandDataGrant);
                    break;
                }
        }

        //根据不同页面进行带出功能列表的过滤
        dicpar.Add("sale_flag", GVar.Sale_flag.ToString());
        // sale_flag and sale_id are added for every kind after the switch; the cases only add
        // other keys, so Dictionary.Add never meets a duplicate here.
        dicpar.Add("sale_id", GVar.Sale_id);

        //会员模式需要所有可选择的会员
        if (ucTypeEnum == UCType.MemberGrade)
        {
            // GeAllData asks for every member grade in one fetch; paging is switched off after the
            // fetch.
            pageModel.GeAllData = true;
        }


        // hidflg is "Y" after a search or clear postback and is passed along with the trimmed
        // search text, item number, operator, trade type and VIP-only flag.
        ret = EVMETOR.ISHOP4.BLL.UCCommonBLL.GetBaseCode(ucTypeEnum, pageTypeEnum, branchNO, txtItemNO.Text, hidflg.Text, txtQuery.Text.Trim(), operNO, tradeType, GVar.IsVipOnly, pageModel, dicpar);
       //如果是[附加条件设置]的会员等级
        if (ucTypeEnum == UCType.MemberGrade)
        {
            // Member grades fit on one grid page. Typing A, AL or ALL adds the ALL pseudo row at
            // the top, so partly typing ALL still offers it; Y and N add their own rows the same
            // way.
            this.gvBaseCode.AllowPaging = false;
            if (txtQuery.Text.Trim() == "A" || txtQuery.Text.Trim() == "AL" || txtQuery.Text.Trim() == "ALL")
            {
                //添加不做限制行
                DataRow newRow = ret.ResultDt.NewRow();
                newRow[0] = "ALL";
                newRow[1] = "不做限制";
                ret.ResultDt.Rows.InsertAt(newRow, 0);
            }
            if (txtQuery.Text.Trim() == "Y")
            {
                //添加所有会员
                DataRow newRow = ret.ResultDt.NewRow();
                newRow[0] = "Y";
                newRow[1] = "所有会员";
                ret.ResultDt.Rows.InsertAt(newRow, 0);
            }
            if (txtQuery.Text.Trim() == "N")
            {
                //添加非会员
                DataRow newRow = ret.ResultDt.NewRow();
                newRow[0] = "N";
                newRow[1] = "非会员";
                ret.ResultDt.Rows.InsertAt(newRow, 0);
            }

            // With an empty search on the first page all three pseudo rows are added, each at
            // index 0, so the final order is ALL, Y, N.
            if (txtQuery.Text.Trim() == string.Empty && pageModel.PageIndex==0)
            {
                //添加非会员
                DataRow newRow = ret.ResultDt.NewRow();
                newRow[0] = "N";
                newRow[1] = "非会员";
                ret.ResultDt.Rows.InsertAt(newRow, 0);

                //添加所有会员
                newRow = ret.ResultDt.NewRow();
                newRow[0] = "Y";
                newRow[1] = "所有会员";
                ret.ResultDt.Rows.InsertAt(newRow, 0);

                //添加不做限制行
                newRow = ret.ResultDt.NewRow();
                newRow[0] = "ALL";
                newRow[1] = "不做限制";
                ret.ResultDt.Rows.InsertAt(newRow, 0);
            }

            // RowCount counts the pseudo rows but not the padding. Example: with page size 10, 4
            // grades plus 3 pseudo rows give RowCount 7 and 3 blank rows are added; with 12 rows
            // the page size grows to 12, so nothing spills onto a second page.
            pageModel.RowCount = ret.ResultDt.Rows.Count;
            if (ret.ResultDt.Rows.Count < this.gvBaseCode.PageSize)
            {
                int temp = this.gvBaseCode.PageSize - ret.ResultDt.Rows.Count;
                for (int i = 0; i < temp; i++)
                {
                    ret.ResultDt.Rows.Add(ret.ResultDt.NewRow());
                }
            }
            else
            {
                this.gvBaseCode.PageSize = ret.ResultDt.Rows.Count;
            }
        }
    }

    /// <summary>
    /// Reached from the Enter key in the search box, and its client id is handed to the quick-add
    /// windows as Refreshid; it sets hidflg to "Y" before rebinding.
    /// </summary>
    protected void hidQuery_Click(object sender, EventArgs e)
    {
        hidflg.Text = "Y";
        SetDate();
    }
    /// <summary>
    /// 重新绑定 输出和功能列表
    /// </summary>
    protected void gvBaseCode_Bing()
    {
        // Reads the grid's paging model, lets SetDataList fill it, then writes it back to the
        // grid.
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvBaseCode);
        SetDataList(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvBaseCode);
    }
    /// <summary>
    /// 重新绑定gvBaseCode的数据
    /// </summary>
    public void SetDate()
    {
        // Every rebind in the page goes through this call.
        this.gvBaseCode.DataTableBing();
    }

    protected void btnClear_Click(object sender, EventArgs e)
    {
        // Clearing empties the search text, sets hidflg the same way a search does, and rebinds;
        // any client script attached to btnClear runs in the browser before the postback.
        txtQuery.Text = string.Empty;
        hidflg.Text = "Y";
        SetDate();
    }

    /// <summary>
    /// 通用弹出框提交确认按钮
    /// </summary>
    protected void btnOK_Click(object sender, EventArgs e)
    {
        // Server-side OK registers a script under the key HidButtonIDClick that clicks the
        // opener's hidden button and closes the dialog; HidButtonID must be present in the query
        // string.
        string script = " ";
        if (Request.QueryString["HidButtonID"].ToString().Trim() != "")
        {
            script = script + " try{ Doc.parentModalDialog().document.getElementById('" + QueryJs("HidButtonID") + "').click();}catch(e){}";
        }
        script += "parent.close();";

        RegisterJs2("HidButtonIDClick", script, this.Page);

    }

    private string QueryJs(string key)
    {
        // Encodes the query value for use inside a quoted JavaScript string literal; a missing key
        // gives an empty string.
        return HttpUtility.JavaScriptStringEncode(Request.QueryString[key]);
    }

}
