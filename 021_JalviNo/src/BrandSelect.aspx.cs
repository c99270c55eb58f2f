/*
 * Lists brands, item classes or branches for selection, chosen by the type_no query string, which
 * falls back to Brand when absent. The first load and each hidQuery click rebind gvList.
 * gvList_Bind fetches rows through the matching business class, renames their key and name columns
 * to one shared pair and assigns the table to gvList.DtSource. OnPreRender runs on every request
 * and sets the title and hidTypeNo from the same type.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;

public partial class CommonPage_BrandSelect : BasePage
{
    //页面加载数据
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string typeNo = Request.QueryString["type_no"];
            if (string.IsNullOrEmpty(typeNo)) typeNo = "Brand";

            gvList.DataTableBing();
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        string typeNo = Request.QueryString["type_no"];
        if (string.IsNullOrEmpty(typeNo)) typeNo = "Brand";

        // A type outside these three, such as AllBranch, leaves Title unchanged but is still
        // copied into hidTypeNo.
        if (typeNo == "Brand")
            Title = "品牌选择";
        else if (typeNo == "Cls")
            Title = "类别选择";
        else if (typeNo == "Branch")
            Title = "分店选择";
        hidTypeNo.Text = typeNo;
        base.OnPreRender(e);
    }

    //以条件查找门店
    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        gvList.DataTableBing();
    }

    protected void gvList_Bind()
    {
        string typeNo = Request.QueryString["type_no"];

        if (string.IsNullOrEmpty(typeNo)) typeNo = "Brand";

        DataTable dt = null;
        Dictionary<string, string> dicGrant = new Dictionary<string, string>();

        if (typeNo == "Brand")
        {
            BDItemBrandBll bll = new BDItemBrandBll();
            // The search text is wrapped for a LIKE-style match, so ab becomes %ab% and an empty
            // box gives %%.
            dt = bll.SelectMoreBrand("%" + txtQuery.Text.Trim() + "%");

            // Renaming to code_id and code_name gives the grid the same column names whatever type
            // was loaded.
            dt.Columns["item_brand"].ColumnName = "code_id";
            dt.Columns["item_brandname"].ColumnName = "code_name";
        }
        else if (typeNo == "Cls")
        {
            BDItemClsBll bll = new BDItemClsBll();
            dt = bll.SelectTable(txtQuery.Text.Trim(), GVar.ItemClsDataGrant);

            dt.Columns["item_clsno"].ColumnName = "code_id";
            dt.Columns["item_clsname"].ColumnName = "code_name";
        }
        else if (typeNo.Contains("Branch"))
        {
            // Any type containing Branch lands here, including both Branch and AllBranch.
            BDBranchInfoBll bll = new BDBranchInfoBll();

            if (typeNo == "AllBranch")
            {
                // Area users get their area's branches, store users filter by the typed text, and
                // other trade types query by their login branch number.
                if (GVar.IsAreaOper && GVar.TradeType == "0")
                {//是大区用户
                    PCPriceFlowMasterBll bllB = new PCPriceFlowMasterBll();
                    dt = bllB.GetBranchList(GVar.CBranchAearNo.Trim());
                }
                else if (!GVar.IsAreaOper && GVar.TradeType == "0")
                {//是门店用户
                    dt = bll.SelectBranch(txtQuery.Text.Trim(), "'0','2','3','8','9'");
                }
                else
                {
                    dt = bll.SelectBranch(GVar.LoginBranchNo.Trim(), "'0','2','3','8','9'");
                }
            }
            else
            {
                dt = bll.SelectBranch(txtQuery.Text.Trim(), "'0','3','8','9'");
            }

            #region 数据权限
            // The DataGrantBranch value is inserted inside IN(...), so it must already be a list
            // that is valid in a DataTable filter expression.
            GetDataGrantConditions(ref dicGrant);
            if (dicGrant.Keys.Contains("DataGrantBranch"))
            {
                dt = GetNewDataTable(dt, " branch_no IN(" + dicGrant["DataGrantBranch"] + ")");
            }

            #endregion

            dt.Columns["branch_no"].ColumnName = "code_id";
            dt.Columns["branch_name"].ColumnName = "code_name";
        }

        // dt is null here when type_no matches none of the cases above, for example Foo.
        if (dt == null)
        {
            throw new Exception("设置信息残缺！");
        }
        else
        {
            gvList.DtSource = dt; 
        }
    }

    /// <summary>
    /// Clones the schema and then imports each row that Select matches, so a filter matching
    /// nothing returns an empty table with the same columns.
    /// </summary>
    private DataTable GetNewDataTable(DataTable dt, string condition)
    {
        DataTable newdt = new DataTable();
        newdt = dt.Clone();
        DataRow[] dr = dt.Select(condition);
        for (int i = 0; i < dr.Length; i++)
        {
            newdt.ImportRow(dr[i]);
        }
        return newdt;
    }
}
