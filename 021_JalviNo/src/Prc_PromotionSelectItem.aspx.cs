using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

/// <summary>
/// 促销商品选择, opened by PromotionGuide's ImageButton4 (its 买满商品 list gvItem) and ImageButton1 (range=B, its brand
/// list gvPubBrand): the items (or brands) ticked go into the guide's hidtxtSelects, items joined with ',' and brands
/// with '|' as its hidbtnSelectsNew splits them, and hidbtnSelectsNew is run.
/// </summary>
public partial class ProCode_Prc_PromotionSelectItem : BasePage
{
    protected TextBox txtQuery;
    protected Button btnQuery;
    protected Button btnOK;
    protected GridView gvItemList;

    private bool IsBrand
    {
        get { return Request.QueryString["range"] == "B"; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            BindList();
        }
    }

    private void BindList()
    {
        DataTable dt;
        if (IsBrand)
        {
            dt = new BDItemBrandBll().SelectBrand(GVar.ItemBrandDataGrant, "%" + txtQuery.Text.Trim() + "%");
            dt.Columns["item_brand"].ColumnName = "item_no";
            dt.Columns["item_brandname"].ColumnName = "item_name";
        }
        else
        {
            PagingBase page = new PagingBase { PageSize = 100 };
            var itemBll = new BDItemInfoBll();
            itemBll.SelectItemInfoByClsNo("", "", txtQuery.Text.Trim(), GVar.LoginBranchNo, "", CurDataGrant, page);
            dt = page.ResultDt;
            // the guide drops retired items (GetItemStatusN), so they are not offered
            foreach (DataRow retired in dt.Select().Where(r => itemBll.GetItemStatusN(r["item_no"].ToString())).ToArray())
            {
                dt.Rows.Remove(retired);
            }
        }
        gvItemList.DataSource = dt;
        gvItemList.DataBind();
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        BindList();
    }

    protected void btnOK_Click(object sender, EventArgs e)
    {
        List<string> selects = new List<string>();
        foreach (GridViewRow row in gvItemList.Rows)
        {
            if (((CheckBox)row.FindControl("chkItem")).Checked)
            {
                selects.Add(gvItemList.DataKeys[row.RowIndex].Value.ToString().Trim());
            }
        }
        if (selects.Count == 0)
        {
            Alert("请选择商品！", this.Page);
            return;
        }
        string script = "var doc=Doc.parentModalDialog().document;doc.getElementById('hidtxtSelects').value='"
            + HttpUtility.JavaScriptStringEncode(string.Join(IsBrand ? "|" : ",", selects)) + "';"
            + "parent.close(function(){doc.getElementById('hidbtnSelectsNew').click()});";
        RegisterJs(script, this.Page);
    }
}
