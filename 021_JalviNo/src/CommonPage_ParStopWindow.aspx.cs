/*
 * Lets the user pick rows of a promotion plan and mark them as stopped, in one of three scopes:
 * categories, items or brands. On first load Page_Load reads the plan number and the scope letter
 * from the query string and saves both in hidden fields. It then builds the matching column set
 * with one of the Create_ methods, hands it to Init_GridView, and GridView_Bind loads the rows.
 * Later postbacks (query button, status radio list, save) read only the hidden fields, since the
 * page properties are set on the first request alone. btnSave_Click sends the checked codes to the
 * business layer and reports the outcome to a client-side SaveCallback.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.COMMON;
using EVMETOR.ISHOP4.MODEL;

public partial class CommonPage_ParStopWindow : BasePage
{
    /// <summary>
    /// Business-layer object that supplies the plan's category, item and brand rows and records the
    /// stop flags; a new one is created with each page instance.
    /// </summary>
    private RMPlanDetailBll bll=new RMPlanDetailBll();

    private string totype;
    public string ToType
    {
        get { return totype; }
        set { totype = value; }
    }

    private string _plan_no;
    /// <summary>
    /// Plan number from the query string; like ToType it is set only on the first request and is
    /// mirrored into hidplanno.
    /// </summary>
    public string plan_no
    {
        get { return _plan_no; }
        set { _plan_no = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            ToType = Request.QueryString["protype"];
            plan_no = Request.QueryString["plan_no"];
            // The hidden fields carry both values across postbacks; GridView_Bind and
            // btnSave_Click read them there, because a new page instance on postback starts with
            // these properties unset.
            hidplanno.Value = plan_no;
            hidtotype.Value = ToType;

            List<DataControlField> lisdf = new List<DataControlField>();

            //归属类别
            if (ToType == "C")
            {
                lisdf = Create_ItemCls();
            }
            //归属商品
            else if (ToType == "I")
            {
                lisdf = Create_Item();
            }
            //归属品牌
            else if (ToType == "B")
            {
                lisdf = Create_Brand();
            }
            // Columns are added before binding so that their DataField names meet the columns of
            // the table the scope's query returns.
            Init_GridView(lisdf);
            GridView_Bind();                
        }
    }


    /// <summary>
    /// 创建类别GridView列
    /// </summary>
    /// <returns></returns>
    public List<DataControlField> Create_ItemCls()
    {
        // Builds four bound columns in display order: row_number, item_clsno, item_clsname and
        // bfIsStop. Each DataField must exist in the table from GetPromotionClsAndNo.
        List<DataControlField> lisdf = new List<DataControlField>();
        try
        {
            BoundFieldEx bfrowno = new BoundFieldEx();
            bfrowno.ColName = "row_number";
            bfrowno.DataField = "row_number";
            bfrowno.HeaderText = "行号";
            bfrowno.HeaderStyle.Width = 35;
            lisdf.Add(bfrowno);

            BoundFieldEx bfcode = new BoundFieldEx();
            bfcode.ColName = "item_clsno";
            bfcode.DataField = "item_clsno";
            bfcode.HeaderText = "类别编码";
            bfcode.HeaderStyle.Width = 200;
            lisdf.Add(bfcode);

            BoundFieldEx bfname = new BoundFieldEx();
            bfname.ColName = "item_clsname";
            bfname.DataField = "item_clsname";
            bfname.HeaderText = "类别名称";
            bfname.HeaderStyle.Width = 200;
            lisdf.Add(bfname);


            BoundFieldEx bfStopflag = new BoundFieldEx();
            bfStopflag.ColName = "bfIsStop";
            bfStopflag.DataField = "bfIsStop";
            bfStopflag.HeaderText = "是否终止";
            bfStopflag.HeaderStyle.Width = 200;
            lisdf.Add(bfStopflag);

        }
        catch (Exception ex)
        {
            // Only the message is carried over; the original exception type and stack trace are
            // not kept.
            throw new Exception(ex.Message);
        }
        return lisdf;
    }

    /// <summary>
    /// 创建商品GridView列
    /// </summary>
    /// <returns></returns>
    public List<DataControlField> Create_Item()
    {
        // Same layout as Create_ItemCls but for items: row_number, item_no, item_subno, item_name
        // and bfIsStop, each 150 wide. Any exception here is swallowed, and the columns added up
        // to that point are returned.
        List<DataControlField> lisdf = new List<DataControlField>();
        try
        {
            #region 创建列

            BoundFieldEx bfrowno = new BoundFieldEx();
            bfrowno.ColName = "row_number";
            bfrowno.DataField = "row_number";
            bfrowno.HeaderText = "行号";
            bfrowno.HeaderStyle.Width = 35;
            lisdf.Add(bfrowno);

            BoundFieldEx bfcode = new BoundFieldEx();
            bfcode.ColName = "item_no";
            bfcode.DataField = "item_no";
            bfcode.HeaderText = "货号";
            bfcode.HeaderStyle.Width = 150;
            lisdf.Add(bfcode);

            BoundFieldEx bfsubno = new BoundFieldEx();
            bfsubno.ColName = "item_subno";
            bfsubno.DataField = "item_subno";
            bfsubno.HeaderText = "自编码";
            bfsubno.HeaderStyle.Width = 150;
            lisdf.Add(bfsubno);

            BoundFieldEx bfname = new BoundFieldEx();
            bfname.ColName = "item_name";
            bfname.DataField = "item_name";
            bfname.HeaderText = "品名";
            bfname.HeaderStyle.Width = 150;
            lisdf.Add(bfname);

            BoundFieldEx bfStopflag = new BoundFieldEx();
            bfStopflag.ColName = "bfIsStop";
            bfStopflag.DataField = "bfIsStop";
            bfStopflag.HeaderText = "是否终止";
            bfStopflag.HeaderStyle.Width = 150;
            lisdf.Add(bfStopflag);

            #endregion
        }
        catch (Exception)
        {
        }
        return lisdf;
    }

    /// <summary>
    /// 创建品牌GridView列
    /// </summary>
    /// <returns></returns>
    public List<DataControlField> Create_Brand()
    {
        // Brand variant: row_number, brand_no, item_brandname and bfIsStop. The brand codes shown
        // are what btnSave_Click later sends with the BRAND type.
        List<DataControlField> lisdf = new List<DataControlField>();
        try
        {
            BoundFieldEx bfrowno = new BoundFieldEx();
            bfrowno.ColName = "row_number";
            bfrowno.DataField = "row_number";
            bfrowno.HeaderText = "行号";
            bfrowno.HeaderStyle.Width = 35;
            lisdf.Add(bfrowno);

            BoundFieldEx bfcode = new BoundFieldEx();
            bfcode.ColName = "brand_no";
            bfcode.DataField = "brand_no";
            bfcode.HeaderText = "品牌编码";
            bfcode.HeaderStyle.Width = 200;
            lisdf.Add(bfcode);

            BoundFieldEx bfname = new BoundFieldEx();
            bfname.ColName = "item_brandname";
            bfname.DataField = "item_brandname";
            bfname.HeaderText = "品牌名称";
            bfname.HeaderStyle.Width = 200;
            lisdf.Add(bfname);

            BoundFieldEx bfStopflag = new BoundFieldEx();
            bfStopflag.ColName = "bfIsStop";
            bfStopflag.DataField = "bfIsStop";
            bfStopflag.HeaderText = "是否终止";
            bfStopflag.HeaderStyle.Width = 200;
            lisdf.Add(bfStopflag);
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        return lisdf;
    }


    /// <summary>
    /// 初始化GridView
    /// </summary>
    /// <param name="lisdf"></param>
    public void Init_GridView(List<DataControlField> lisdf)
    {
        // Columns are appended in list order after any columns the grid already declares;
        // SetGeneralColunms is then applied to the whole grid.
        foreach (DataControlField df in lisdf)
        {
            this.gvItemList.Columns.Add(df);
        }
        ColumnsSetting.SetGeneralColunms(this.gvItemList); 
    }

    public void GridView_Bind()
    {
        //查询条件
        string queryconn = txtQuery.Text.Trim();
        // The filter text and the selected status from the radio list go unchanged to the scope's
        // query, together with the plan number from the hidden field.
        string selecttype = RadioParState.SelectedValue;

        DataTable dt = new DataTable();
        //归属类别
        if (hidtotype.Value == "C")
        {
            dt = bll.GetPromotionClsAndNo(hidplanno.Value,queryconn,selecttype);
        }
        //归属商品
        else if (hidtotype.Value == "I")
        {
            dt = bll.GetPromotionItemAndNo(hidplanno.Value, queryconn, selecttype);
        }
        //归属品牌
        else if (hidtotype.Value == "B")
        {
            dt = bll.GetPromotionBrandAndNo(hidplanno.Value, queryconn, selecttype);
        }
        this.gvItemList.PageSize = 1;
        // DtSource is set before DataTableBing so that the grid binds the table just queried.
        this.gvItemList.DtSource = dt;
        this.gvItemList.DataTableBing();

    }
    /// <summary>
    /// The query button and a status change both rebind with the current filter and status.
    /// </summary>
    protected void hidQuery_Click(object sender, EventArgs e)
    {
        GridView_Bind();
    }
    protected void RadioParState_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridView_Bind();
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        List<string> liscode = new List<string>();

        // Each row's first cell is searched for a control named cbitem, and rows without one are
        // skipped. For a checked row, the trimmed text of the third cell is taken as its code.
        foreach (GridViewRow dr in this.gvItemList.Rows)
        {
            Control checkbox = dr.Cells[0].FindControl("cbitem");
            if (checkbox != null)
            {
                if (((HtmlInputCheckBox)checkbox).Checked)
                {
                    string code = dr.Cells[2].Text.Trim();                
                    liscode.Add(code);
                }
            }
        }
        // With nothing checked, nothing is sent and the user gets an alert instead.
        if (liscode.Count > 0)
        {
            string type = "";
            // Maps the scope letter to the type name the update takes, e.g. B becomes BRAND; an
            // unknown letter leaves type empty.
            switch (hidtotype.Value)
            {
                case "B":
                    type = "BRAND";
                    break;
                case "C":
                    type = "CLS";
                    break;
                case "I":
                    type = "ITEM";
                    break;
            }

            string errmsg = "";
            // errmsg is filled by the business layer through ref and is shown by the client
            // callback.
            bool flag = bll.Update_PromotionStopflag(hidplanno.Value,type, liscode, ref errmsg);
            // 1 reports success and triggers a rebind so the new stop flags appear; 0 reports
            // failure and leaves the grid as it was.
            string resultValue = "1";
            if (!flag)
            {
                resultValue = "0";
            }
            else
            {
                this.GridView_Bind();
            }
          
            // errmsg is JavaScript-encoded before it goes inside the quoted script argument, so
            // quotes or line breaks in it cannot end the string early.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", "<script> SaveCallback('" + resultValue + "','" + System.Web.HttpUtility.JavaScriptStringEncode(errmsg) + "');</script>", false);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", "<script> alert('请选择要终止的行!');</script>", false);
            return;
        }
    }
}
