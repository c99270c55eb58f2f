/*
 * Edits the list of items and the goodsale_manage on/off flag for goods-sale settings. The grid
 * gvBF keeps a DataTable in DtSource across postbacks, and every change edits that table and
 * rebinds it. After loading, deleting or auto-filling, the rownumber column is renumbered 1..n, so
 * it also serves as the row position used for deletion. btnSave_Click writes the whole table with
 * SaveCXItem, or calls DeleteCXItem when the table is empty, and then stores the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;

public partial class ProCode_Rtm_GoodSaleSetting : BasePage
{
    SYSPosStatusBll _bll = new SYSPosStatusBll();

    BDItemInfoBll _itemBll = new BDItemInfoBll();

    SheetManageBLL _SMBll = new SheetManageBLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Registers this page type with AjaxPro so client script can call it.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Rtm_GoodSaleSetting), this.Page);
            Init();

            if (gvBF.DtSource.Rows.Count <= 0)
            {
                gvBF.ResetEmptyData();
            }


            rdoGoodSaleSetY.Attributes.Add("onclick", "chkRadio(this)");
            // If the setting is missing it defaults to "0", so the "N" radio button is checked.
            rdoGoodSaleSetY.Checked = PubClass.GetSystemValue("goodsale_manage", "0") == "1";
            rdoGoodSaleSetN.Checked = !rdoGoodSaleSetY.Checked;
        }

        // This check runs on every request, so an empty grid always gets its placeholder through
        // ResetEmptyData.
        if (gvBF.DtSource.Rows.Count <= 0)
        {
            gvBF.ResetEmptyData();
        }

        RegisterJs("SetDivHegith(0, '', 'divQuery');", this.Page);
    }
    protected void Init()
    {
        DataTable dt = _bll.GetGoodSaleItems();
        if (dt.Rows.Count > 0)
        {
            // Numbers the loaded rows 1, 2, 3 … in table order.
            int temp = 1;
            foreach (DataRow dr in dt.Rows)
            {
                dr["rownumber"] = temp.ToString();
                temp++;
            }
        }
        gvBF.DtSource = dt;
        gvBF.DataTableBing();
    }

    /// <summary>
    /// 主题促销的商品行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidBFAdd_Click(object sender, EventArgs e)
    {
        DataTable tmp = gvBF.DtSource;

        DataRow dr = tmp.NewRow();
        // New rows continue the sequence; with 3 rows the new one gets "4".
        dr["rownumber"] = (tmp.Rows.Count + 1).ToString();
        // The hidden field holds "content$branches"; for example, "abc$01,02" gives adver_content
        // "abc" and branch_list "01,02". Without a '$', only rownumber is set.
        string[] strs = hidBFFileName.Text.Trim().Split(new char[] {'$'});
        if (strs.Length > 1) {
            dr["adver_content"] = strs[0];
            dr["branch_list"] = strs[1];
        }
       
        tmp.Rows.Add(dr);

        gvBF.DtSource = tmp;
        gvBF.DataTableBing();
    }

    /// <summary>
    /// 删除行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelBF_ServerClick(object sender, EventArgs e)
    {
        string delNo = hidBFNO.Text.Trim();

        if (delNo == "")
        {
            Alert("请选择需要删除的商品有效行！", this.Page);
            return;
        }
        DataTable tmp = gvBF.DtSource;

        // delNo is the 1-based rownumber, so "3" removes the third row; this works because the
        // numbering always matches the row position. The loop below then renumbers the remaining
        // rows.
        tmp.Rows.RemoveAt(SIString.TryInt(delNo) - 1);
        hidBFExistNames.Text = "";
        int temp = 1;
        foreach (DataRow dr in tmp.Rows)
        {
            dr["rownumber"] = temp.ToString();
            temp++;
        }

        hidBFNO.Text = "";
        hidGGNO.Text = "";
        // When the table becomes empty, the placeholder is shown instead of binding.
        if (tmp.Rows.Count == 0)
        {
            gvBF.ResetEmptyData();
            return;
        }
        gvBF.DtSource = tmp;
        gvBF.DataTableBing();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // Every memo is checked for single or double quotes before anything is saved, and the
            // first offending row stops the save.
            if (gvBF.DtSource.Rows.Count > 0)
            {
                string adver_no;
                foreach (DataRow dr in gvBF.DtSource.Rows)
                {
                    adver_no = SIString.TryStr(dr["memo"], "");
                    if (adver_no.Contains('\'') || adver_no.Contains('\u0022'))
                    {
                        Alert("保存失败，失败原因：备注不允许输入单引号或双引号", Page);
                        return;
                    }
                }
                _bll.SaveCXItem(gvBF.DtSource);
            }
            else
            {
                _bll.DeleteCXItem();
            }
            // The flag is written only after the items are saved; if the item save throws, the
            // catch reports the message and the flag is not stored.
            PubClass.SetSystemValue("goodsale_manage", rdoGoodSaleSetY.Checked ? "1" : "0");
        }
        catch (Exception err)
        {
            Alert("保存失败，失败原因：" + err.Message, Page);
            return;
        }
        Alert("保存成功!", Page);
    }

    protected void btnAuto_Click(object sender, EventArgs e)
    {
        int days = SIString.TryInt(txtDays.Text.Trim());
        int top = SIString.TryInt(txtTop.Text.Trim());

        // days and top come from the text boxes through SIString.TryInt.
        DataTable dt = _bll.GetCXItem(days, top);

        if (dt == null || dt.Rows.Count <= 0)
        {
            Alert("没有任何数据!", Page);
            return;
        }
        if (dt.Rows.Count > 0)
        {
            int temp = 1;
            foreach (DataRow dr in dt.Rows)
            {
                dr["rownumber"] = temp.ToString();
                temp++;
            }
        }
        // The auto result replaces the grid's contents, so unsaved rows are discarded.
        gvBF.DtSource = dt;
        gvBF.DataTableBing();

    }

    protected void btnItemSelect_Click(object sender, EventArgs e)
    {
        StringBuilder sb= new StringBuilder();
        // HSelectItems holds the chosen item numbers separated by commas.
        string[] selectItems = HSelectItems.Value.Split(new char[] { ',' });
        int rowCount = gvBF.DtSource.Rows.Count + 1;
        foreach (string selectItem in selectItems)
        {
            // Items already in the grid are skipped; single quotes are doubled so the number stays
            // a valid DataTable.Select literal.
            if (gvBF.DtSource.Select(string.Format(" item_no = '{0}'", selectItem.Replace("'", "''"))).Length <= 0)
            {
                DataRow dr = gvBF.DtSource.NewRow();
                DataRow itemDRow = null;
                DataTable itemDt = _itemBll.GetItemInfoByItem(selectItem);
                if (itemDt != null && itemDt.Rows.Count > 0)
                {
                    itemDRow = itemDt.Rows[0];
                }
                // Unknown items are skipped without a message. Items that fail the data-grant
                // check add its message and are skipped.
                if (itemDRow != null)
                {
                    if (!_SMBll.GetItemDataGrantBranch(selectItem, GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant, GVar.DataGrantType, GVar.LoginBranchNo, "GD"))
                    {
                        sb.AppendLine(_SMBll.AlterMessage);
                        continue;
                    }

                    dr["item_no"] = selectItem;
                    dr["item_name"] = itemDRow["item_name"].ToString();
                    dr["memo"] = string.Empty;
                    dr["rownumber"] = rowCount.ToString();
                    rowCount++;
                    // Each added item removes one row with an empty or null item_no, so the
                    // empty-grid placeholder is replaced.
                    DataRow[] deldrs = gvBF.DtSource.Select("item_no='' or item_no is null ");
                    if (deldrs.Length > 0)
                    {
                        gvBF.DtSource.Rows.Remove(deldrs[0]);
                    }
                    gvBF.DtSource.Rows.Add(dr);
                }
            }
        }
        // The collected grant messages are shown together, one per line; the alert is raised even
        // when there are none.
        Alert(sb.ToString(), this.Page);

        gvBF.DataTableBing();

    }

    protected void gvBF_CellEdit(object sender, GridViewCellEventArgs e)
    {
        DataRow dr = e.CurrentRow;
        switch (e.ColumnName.ToLower())
        {
            case "memo":
                // Memo edits are passed through SIString.GetString with a limit of 50.
                dr["memo"] = SIString.GetString(dr["memo"].ToString(), 50);
                break;
        }
    }

}
