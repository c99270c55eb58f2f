/*
 * Serves a pop-up picker that lists base codes of one kind in a paged grid and sends the chosen
 * row back to the dialog that opened it. The first request copies the query-string settings into
 * text boxes, so later postbacks read them from there, and then binds the grid. The grid's
 * DataTableBing calls gvBaseCode_Bing, which asks UCCommonBLL for one page, adds fixed choices for
 * the 会员等级 type, drops excluded codes and pads the page with blank rows. Each data row gets a
 * client click script that writes its code and name into the parent's fields, may click a button
 * there, and closes the picker.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;


public class CommonPage_UCBaseCodeAll : BasePage
{
    protected TextBox txtPageName;
    protected TextBox txtUCType;
    protected TextBox txtItemNO;
    protected TextBox txtValueNotIn;
    protected TextBox hidflg;
    protected HtmlInputHidden HidNO;
    protected HtmlInputHidden HidName;
    protected HtmlGenericControl divDetail;
    protected Label lblQuery;
    protected TextBox txtQuery;
    protected Button hidQuery;
    protected Button btnInsert;
    protected Button btnOK;
    protected Button btnClear;
    protected EVMETOR.WebControl.GridViewEx gvBaseCode;

    protected void Page_Load(object sender, EventArgs e)
    {
        #region 初始化
        // Query-string values are copied only on the first request; on postbacks the text boxes
        // keep them, and every later bind and the title logic read the boxes instead.
        if (!IsPostBack)
        {
            this.gvBaseCode.Attributes.Add("style", "word-break:keep-all;word-wrap:normal;white-space:nowrap;text-overflow:clip;");
            // Pressing Enter (key code 13) in the query box clicks the hidden query button by its
            // client ID, so Enter runs hidQuery_Click.
            txtQuery.Attributes.Add("onkeydown", "if (event.keyCode == 13){ document.getElementById('" + hidQuery.ClientID + "').click(); }");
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
            if (Request.QueryString["ValueNotIn"] != null)
            {
                txtValueNotIn.Text = Request.QueryString["ValueNotIn"].ToString();
            }
            SetDate();
        }
        #endregion

        // Enum.Parse throws when PageName or UCBaseType is missing or is not a member name, so
        // both must be passed on the first request. The UC type only picks the window title, and
        // types not listed keep the current title.
        PageType PType = (PageType)Enum.Parse(typeof(PageType), txtPageName.Text.Trim());
        UCType uc_type = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim());
        switch (uc_type)
        {
            case UCType.员工: this.Page.Title = "请选择操作员"; break;
            case UCType.客户: this.Page.Title = "请选择客户"; break;
            case UCType.供应商客户: this.Page.Title = "请选择客户"; break;
            case UCType.供应商: this.Page.Title = "请选择供应商"; break;
            case UCType.营业员: this.Page.Title = "请选择营业员"; break;
            case UCType.商品类别: this.Page.Title = "请选择商品类别"; break;
            case UCType.分店区域: this.Page.Title = "请选择分店区域"; break;
            case UCType.经手人: this.Page.Title = "请选择经手人"; break;
            case UCType.职务: this.Page.Title = "请选择职务"; break;
            case UCType.代码: this.Page.Title = "请选择代码"; break;
            case UCType.岗位: this.Page.Title = "请选择岗位"; break;
            case UCType.原因类型: this.Page.Title = "请选择原因"; break;
            case UCType.复合商品: this.Page.Title = "请选择复合商品"; break;
            case UCType.供应商或客户: this.Page.Title = "请选择供应商或客户"; break;
            case UCType.品牌: this.Page.Title = "请选择品牌"; break;
            case UCType.盘点批号: this.Page.Title = "请选择盘点批号"; break;
            case UCType.角色: this.Page.Title = "请选择角色"; break;
            case UCType.MemNO: this.Page.Title = "请输入单号"; break;
            case UCType.会员等级: this.Page.Title = "请选择会员等级"; break;
            case UCType.PLUS方案类别: this.Page.Title = "请选择PLUS方案"; break;
            default: break;
        }
    }

    protected void gvBaseCode_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //传值到待弹出页面
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The script is wrapped in a check that the code cell is not blank once &nbsp; is
            // stripped, so the blank rows added in gvBaseCode_Bing set nothing. parent.close()
            // sits outside that check, so any row click closes the picker.
            string str = " ";

            str += " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";
            str += " {";

            // Cell 1 holds the code and cell 2 the name, matching columns 1 and 2 filled in
            // gvBaseCode_Bing; txtNO names the parent field that receives the code.
            str += "   Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='" + e.Row.Cells[1].Text + "';";
            if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
            {
                // txtName must be present in the query string here, as must HidButtonID below,
                // because ToString is called on them directly. With a name field, txtShow gets
                // "[code]name", so code 001 and name Cash give "[001]Cash"; without one it gets
                // the bare code.
                if (Request.QueryString["txtName"].ToString().Trim() != "")
                {
                    str += "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                    str += "try{ retStr+='" + e.Row.Cells[2].Text.Trim() + "';} catch(e){}";
                }
                else
                {
                    str += "var retStr='" + e.Row.Cells[1].Text.Trim() + "'; ";
                }
                str += "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtShow"]) + "').value=retStr; ";
            }
            if (Request.QueryString["txtName"].ToString().Trim() != "")
            {
                // The name field is filled and focused inside try/catch, so a missing element in
                // the parent is ignored and the rest of the script still runs.
                str += "   try{Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').value='" + e.Row.Cells[2].Text.Trim() + "';Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').focus();}catch(e){}";
            }
            if (Request.QueryString["HidButtonID"].ToString().Trim() != "")
            {
                // The parent's hidden button is clicked only after the code and name fields are
                // set, so the opener's own handler sees the new values.
                str += " try{ Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click();}catch(e){}";
            }

            str += " }";

            str += "parent.close();";
            e.Row.Attributes.Add("onclick", str);
        }
    }

    /// <summary>
    /// 查询按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidQuery_Click(object sender, EventArgs e)
    {
        // Setting hidflg to "Y" records that the search button was used; the flag goes to
        // UCCommonBLL.GetBaseCode on this bind and every later one.
        hidflg.Text = "Y";
        SetDate();
    }

    #region 翻页

    /// <summary>
    /// DataBinding明细事件 供gvBaseCode.DataTableBing()调用
    /// </summary>
    protected void gvBaseCode_Bing()
    {
        #region 参数准备
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvBaseCode);

        // 页面基础类型
        UCType pageUCType = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim());
        // 页面类型
        PageType pageType = (PageType)Enum.Parse(typeof(PageType), txtPageName.Text.Trim());
        // 当前登陆分店
        string branchNo = GVar.LoginBranchNo;
        //当前操作员
        string operID = GVar.OperId;
        //当前交易类型
        string tradeType = GVar.TradeType;
        #endregion

        PagingBase result = null;
        Dictionary<string,string>para = new Dictionary<string,string>();
        // sale_flag and sale_id from GVar travel to the BLL query as extra parameters in this
        // dictionary.
        para.Add("sale_flag",GVar.Sale_flag.ToString());
        para.Add("sale_id",GVar.Sale_id);

        result = UCCommonBLL.GetBaseCode(pageUCType, pageType, branchNo, txtItemNO.Text, hidflg.Text, txtQuery.Text.Trim(), operID, tradeType,GVar.IsVipOnly, pageModel,para);


        // Only the 会员等级 type gets synthetic choices. Typing A, AL or ALL adds the ALL row, and Y
        // or N adds its own row; each is inserted at index 0 so it shows above the fetched rows.
        if (pageUCType == UCType.会员等级)
        {
            if (txtQuery.Text.Trim() == "A" || txtQuery.Text.Trim() == "AL" || txtQuery.Text.Trim() == "ALL")
            {
                DataRow addDr = result.ResultDt.NewRow();
                addDr[1] = "ALL";
                addDr[2] = "不做限制";
                result.ResultDt.Rows.InsertAt(addDr, 0);
            }
            if (txtQuery.Text.Trim() == "Y")
            {
                DataRow addDr = result.ResultDt.NewRow();
                addDr[1] = "Y";
                addDr[2] = "所有会员";
                result.ResultDt.Rows.InsertAt(addDr, 0);
            }
            if (txtQuery.Text.Trim() == "N")
            {
                DataRow addDr = result.ResultDt.NewRow();
                addDr[1] = "N";
                addDr[2] = "非会员";
                result.ResultDt.Rows.InsertAt(addDr, 0);
            }
            // With an empty query on the first page, the 促销设置条件 page offers only Y. Other pages
            // get N, then Y, then ALL inserted each at index 0, which leaves them in the order
            // ALL, Y, N.
            if (txtQuery.Text.Trim() == string.Empty && pageModel.PageIndex == 0)
            {
                if (PageType.促销设置条件.ToString().Equals(txtPageName.Text.Trim()))
                {
                    DataRow addDr = result.ResultDt.NewRow();
                    addDr[1] = "Y";
                    addDr[2] = "所有会员";
                    result.ResultDt.Rows.InsertAt(addDr, 0);
                }
                else
                {
                    DataRow addDr = result.ResultDt.NewRow();
                    addDr[1] = "N";
                    addDr[2] = "非会员";
                    result.ResultDt.Rows.InsertAt(addDr, 0);

                    DataRow addDr2 = result.ResultDt.NewRow();
                    addDr2[1] = "Y";
                    addDr2[2] = "所有会员";
                    result.ResultDt.Rows.InsertAt(addDr2, 0);

                    DataRow addDr3 = result.ResultDt.NewRow();
                    addDr3[1] = "ALL";
                    addDr3[2] = "不做限制";
                    result.ResultDt.Rows.InsertAt(addDr3, 0);
                }
            }

            //去掉扣分会员
            #region
            if (!string.IsNullOrEmpty(txtValueNotIn.Text))
            {
                // txtValueNotIn is placed unchanged inside the IN list of a DataTable filter on
                // the 编码 column, so it must be a comma-separated list of filter literals such as
                // 'A','B'. Select returns an array, so removing rows while looping over it does
                // not disturb the loop.
                DataRow[] drs11 = result.ResultDt.Select(string.Format("编码 IN ({0})", txtValueNotIn.Text));
                foreach (DataRow dr in drs11)
                {
                    result.ResultDt.Rows.Remove(dr);
                }
            } 
            #endregion

            // RowCount is reset to the rows now in the table, after the insertions and removals
            // but before the blank rows below, so for this type the count leaves them out.
            pageModel.RowCount = result.ResultDt.Rows.Count;
        }

        #region 行数补充
        // Short pages are filled with empty rows up to PageSize so the grid always shows a full
        // page; PageSize 10 with 3 rows adds 7. Their blank code cells keep the row click script
        // from setting any field.
        if (result.ResultDt.Rows.Count < gvBaseCode.PageSize)
        {
            int rowcount = gvBaseCode.PageSize - result.ResultDt.Rows.Count;
            for (int i = 0; i < rowcount; i++)
            {
                result.ResultDt.Rows.Add(result.ResultDt.NewRow());
            }
        }
        #endregion

        // Hands the paging model read at the top back to the grid, ending the bind that
        // DataTableBing started.
        ColumnsSetting.SetPagingModel(pageModel, gvBaseCode);

    }

    /// <summary>
    /// 数据绑定函数
    /// </summary>
    public void SetDate()
    {
        // The grid's DataTableBing drives gvBaseCode_Bing, so every rebind on this page goes
        // through this call.
        this.gvBaseCode.DataTableBing();
    }

    #endregion

    protected void btnClear_Click(object sender, EventArgs e)
    {
    }


    protected void btnOK_Click(object sender, EventArgs e)
    {
        string str = " ";
        // OK sets no field values. It clicks the parent's hidden button only when HidButtonID is
        // non-empty, then closes the picker, and the script is registered through RegisterJs.
        if (Request.QueryString["HidButtonID"].ToString().Trim() != "")
        {
            str += " try{ Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click();}catch(e){}";
        }
        str += "parent.close();";
        RegisterJs(str, this);
    }
}
