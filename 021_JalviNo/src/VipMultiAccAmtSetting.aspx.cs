/*
 * Edits, for one member card type, a list of point-to-amount pairs held in the grid's DtSource
 * DataTable, with acc_val for points and amt_val for amounts. The card type comes from the query
 * string and is kept in the HCardType hidden field for later postbacks. Pairs arrive from the
 * client in HSelectItems. After the save checks they go back to the client through ReturnToParent;
 * both use "points$amount" entries joined by '|'. The add, delete and cell-edit handlers change
 * the table in place and rebind the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.BLL;


public class ProCode_Vip_VipMultiAccAmtSetting : BasePage
{
    protected UpdatePanel UpdatePanel1;
    protected HtmlButton lbtnDelete;
    protected HtmlButton btnSave;
    protected HtmlButton btnItems;
    protected HiddenField HSelectItems;
    protected HiddenField HCardType;
    protected GridViewEx gvTendItemList;
    protected HiddenField HItemRow;

    RMVipTypeBll _rmVipTypeBll = new RMVipTypeBll();
    /// <summary>
    /// Filled from the query string on each request; the save handler reads the hidden field
    /// instead.
    /// </summary>
    string card_type = string.Empty;//等级
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page type with AjaxPro on every request, postbacks included.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipMultiAccAmtSetting), this.Page);
        if (Request.QueryString["cardType"] != null && Request.QueryString["cardType"].ToString() != "")
        {
            card_type = Request.QueryString["cardType"].ToString().Trim();
            HCardType.Value = card_type;
        }
        if (!IsPostBack)
        {
            // The first load clears the grid's empty-data state and then fills DtSource with the
            // stored pairs for the card type.
            gvTendItemList.ResetEmptyData();
            ShowTendItem(card_type);
        }
        RegisterJs("SetDivHegith(11, '', 'Div1');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvTendItemList', 'Div1')", this.Page);
    }

    /// <summary>
    /// 显示对应的会员等级的积分换卷组合
    /// </summary>
    /// <param name="card_type"></param>
    private void ShowTendItem(string card_type)
    {
        DataTable dt = _rmVipTypeBll.GetVipMultiAccAmt(card_type);
        gvTendItemList.DtSource = dt;
        gvTendItemList.DataTableBing();
    }

    protected void InitSelectedInfo()
    {
        // Replaces the table content with the pairs from HSelectItems. For example,
        // "100$10|200$25" becomes two rows: 100 points for 10, and 200 points for 25.
        string[] arrInfos = this.HSelectItems.Value.Split('|');
        gvTendItemList.DtSource.Clear();
        foreach (string str in arrInfos)
        {
            DataRow dr = gvTendItemList.DtSource.NewRow();
            string[] vList = str.Split('$');
            dr["acc_val"] = vList[0];
            dr["amt_val"] = vList[1];
            gvTendItemList.DtSource.Rows.Add(dr);
        }
        gvTendItemList.DataTableBing();
    }
    /// <summary>
    /// 选择: the amounts the member type form holds (HSelectItems) fill the grid.
    /// </summary>
    protected void btnItems_Click(object sender, EventArgs e)
    {
        InitSelectedInfo();
    }

    /// <summary>
    /// 删除指定行记录
    /// </summary>
    protected void lbtnDelete_Click(object sender, EventArgs e)
    {
        int intHItemRowValue = 0;
        
        if (gvTendItemList.DtSource != null )
        {
            // HItemRow holds a 1-based row number, so "3" removes the row at index 2. A value of 0
            // or a non-number asks the user to pick a row.
            if (Int32.TryParse(HItemRow.Value, out intHItemRowValue))
            {

                // The count check comes first, so with one row left even a valid selection is
                // refused.
                if (gvTendItemList.DtSource.Rows.Count <= 1)
                {
                    Alert("最后一行不得删除！", this.Page);
                    return;
                }
                if (intHItemRowValue > 0)//删除掉指定行的内容
                {
                    gvTendItemList.DtSource.Rows.RemoveAt(intHItemRowValue - 1);
                    gvTendItemList.DataTableBing();
                }
                else
                {
                    Alert("请选择要删除的项！", this.Page);
                    return;
                }
            }
            else
            {
                Alert("请选择要删除的项！", this.Page);
                return;
            }
        }
        else
        {
            Alert("请选择要删除的项！", this.Page);
            return;
        }
    }
    /// <summary>
    /// 添加新行信息
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        DataRow dr = gvTendItemList.DtSource.NewRow();
        // In a DataTable expression "is null" matches DBNull, so this finds rows whose cells are
        // both empty, like a freshly added one. The first such row is removed before the new one
        // is appended, which moves a blank row to the end instead of adding a second.
        DataRow[] drs = gvTendItemList.DtSource.Select("amt_val is null and acc_val is null");
        if (drs.Length > 0)
        {
            gvTendItemList.DtSource.Rows.Remove(drs[0]);
        }
        gvTendItemList.DtSource.Rows.Add(dr);
        gvTendItemList.DataTableBing();
    }

    /// <summary>
    /// 积分、金额改动时也需要修改
    /// </summary>
    protected void gvTendItemList_CellEdit(object sender, GridViewCellEventArgs e)
    {
        DataRow curRow = e.CurrentRow;
        object o = curRow[e.ColumnName];
        // Only the two value columns are handled. A non-empty entry is parsed as a decimal and
        // rewritten with GVar.AmountFormat; an empty one is left alone.
        switch (e.ColumnName.ToLower())
        {
            case "acc_val":
                if (o != null && o.ToString().Trim() != string.Empty)
                    curRow["acc_val"] = Convert.ToDecimal(o.ToString().Trim()).ToString(BasePage.GVar.AmountFormat);
                break;
            case "amt_val":
                if (o != null && o.ToString().Trim() != string.Empty)
                    curRow["amt_val"] = Convert.ToDecimal(o.ToString().Trim()).ToString(BasePage.GVar.AmountFormat);
                break;
        }
   
    }

    protected void gvTendItemList_Bind()
    {
    }

    /// <summary>
    /// 保存时的合法性及正确性
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string cardType = HCardType.Value.ToString();
        Dictionary<decimal, decimal> acc_valdic = new Dictionary<decimal, decimal>();
        Dictionary<decimal, decimal> amt_valdic = new Dictionary<decimal, decimal>();
        string vipListValue = "";

        if (cardType == "")
        {
            Alert("需选择对应的会员等级！", this.Page);
            return;
        }
        DataTable freDt = gvTendItemList.DtSource;
        int rowno = 1;
        // Rows are checked in order, with rowno as the 1-based grid position. Fully empty rows are
        // skipped but still counted, so messages name the row the user sees.
        foreach (DataRow dr in freDt.Rows)
        {
            string acc_val = dr["acc_val"].ToString().Trim();
            string amt_val = dr["amt_val"].ToString().Trim();

            if (acc_val == "" && amt_val != "")
            {
                Alert("第" + rowno.ToString() + "行中积分值不能为空！", this.Page);
                return;
            }
            if (acc_val != "" && amt_val == "")
            {
                Alert("第" + rowno.ToString() + "行中对应金额不能为空！", this.Page);
                return;
            }
            if (acc_val != "" && amt_val != "")
            {
                // Zero in either column is rejected. The comparison is numeric, so "0.00" is
                // rejected too.
                if (Convert.ToDecimal(acc_val) == 0 || Convert.ToDecimal(amt_val) == 0)
                {
                    Alert("第" + rowno.ToString() + "行中积分值、对应金额需大于零！", this.Page);
                    return;
                }
                // The dictionary keys are decimals, so "10" and "10.00" count as the same value.
                // Points and amounts must each be unique across rows.
                if (acc_valdic.ContainsKey(Convert.ToDecimal(acc_val)))
                {
                    Alert("第" + rowno.ToString() + "行中积分值已在别的行中存在，不能重复！", this.Page);
                    return;
                }
                if (amt_valdic.ContainsKey(Convert.ToDecimal(amt_val)))
                {
                    Alert("第" + rowno.ToString() + "行中对应金额已在别的行中存在，不能重复！", this.Page);
                    return;
                }
                acc_valdic.Add(Convert.ToDecimal(acc_val), Convert.ToDecimal(amt_val));
                amt_valdic.Add(Convert.ToDecimal(amt_val), Convert.ToDecimal(acc_val));
                // The output keeps the trimmed text as typed, not the parsed decimal. For example,
                // the rows (100,10), an empty row and (200,25) give "100$10|200$25".
                vipListValue += (vipListValue == "" ? "" : "|") + acc_val + "$" + amt_val;
            }
            rowno++;
        }
        RegisterJs2("js2", "ReturnToParent('" + vipListValue + "')", this.Page);
    }
}
