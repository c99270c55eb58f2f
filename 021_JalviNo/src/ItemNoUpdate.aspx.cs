/*
 * Renames a key code across the database: either an item number or a supplier/customer code,
 * chosen by rblUpdType. btnModify_Click runs a chain of checks in order and stops at the first
 * failure, showing an alert and focusing the field to correct. Only when every check passes does
 * it call UpDataItemData. That method rewrites each reference through the business layer, logs the
 * old and new codes in an update-flow record, reports how many rows changed and clears the inputs.
 * The other handlers keep the visible inputs in step with the chosen mode and look up item names.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.DAL;


/// <summary>
///ProCode_Bas_ItemNoUpdate 类的简要说明
/// </summary>
public partial class ProCode_Bas_ItemNoUpdate : BasePage
{
    BDItemInfoBll _bdb = new BDItemInfoBll();
    BDSupcustInfoBll _bdSup = new BDSupcustInfoBll();
    /// <summary>
    /// A data-access object, used directly to write the update-flow record.
    /// </summary>
    BDItemUpdateFlowDal _buf = new BDItemUpdateFlowDal();
	public ProCode_Bas_ItemNoUpdate()
	{ }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The short delay lets the browser finish placing focus before the text is selected,
            // so the click does not undo the selection.
            txtItemNo.Attributes.Add("onfocus", "var self = this;setTimeout(function() {self.select();}, 1);");
            // Enter (key code 13) moves focus to the new-number box by its rendered client id, and
            // returning false keeps the key from submitting the form.
            txtItemNo.Attributes.Add("onkeydown", "if(event.keyCode == 13){setTimeout(function(){try{document.getElementById('ctl00_MPContent_txtItemNew').focus();}catch(e){}},300);return false;}");
            txtItemNew.Attributes.Add("onfocus", " var self = this;setTimeout(function() {self.select();}, 300);");
        }

    }
    /// <summary>
    /// 修改货号
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Both modes share the new code, so it is checked for emptiness before the mode branch.
        string IsNewItemNo = txtItemNew.Text.Trim();
        string itemName = string.Empty;

        if (IsNewItemNo.Trim() == "")
        {
            BasePage.Alert("新编号不能为空，请重新修改！", this.Page);
            txtItemNew.Focus();
            return;
        }

        // Value 1 renames an item number, and any other value renames a supplier/customer code.
        if (this.rblUpdType.SelectedValue == "1")
        {
            string itemNo = txtItemNo.Text.Trim();
            itemName = txtItemName.Text.Trim();
            if (itemNo.Trim() == "")
            {
                // An empty item box while txtShowItem still has text is reported as an unknown
                // original number, not a missing one.
                if (txtShowItem.Text.Trim() != "")
                {
                    BasePage.Alert("原货号不存在，请重新修改！", this.Page);
                    txtShowItem.Focus();
                    return;
                }
                BasePage.Alert("原货号不能为空，请重新修改！", this.Page);
                txtItemNo.Focus();
                return;
            }
            if (!_bdb.Exists(itemNo))
            {

                BasePage.Alert("原货号[" + itemNo + "] 不存在！", this.Page);
                txtItemNo.Focus();
                return;
            }
            //如果是淘汰商品，则不允许商品变更
            if (_bdb.IsOrNotOutItem(GVar.LoginBranchNo, itemNo) == true)
            {

                BasePage.Alert("原货号[" + itemNo + "] 是属于淘汰商品！", this.Page);
                txtItemNo.Focus();
                return;
            }

            // The new number must match neither an existing item number nor an item's extra
            // barcode.
            if (_bdb.Exists(IsNewItemNo) == true)
            {
                BasePage.Alert("新货号[" + IsNewItemNo + "] 已存在，请重新修改！", this.Page);
                txtItemNew.Focus();
                return;
            }

            if (this._bdb.ExistsBar(IsNewItemNo))
            {
                BasePage.Alert("新货号[" + IsNewItemNo + "] 已存在相同的商品附加条码,请重新输入！", this.Page);
                txtItemNew.Focus();
                return;
            }

            // The 20-character limit is checked after the database lookups, so an overlong number
            // runs those queries before it is rejected.
            if (IsNewItemNo.Length >20 )
            {
                BasePage.Alert("新货号[" + IsNewItemNo + "] 长度不可大于20位，请重新修改！", this.Page);
                txtItemNew.Focus();
                return;
            }

            // Items in an open stocktaking are refused.
            if (new BDItemCombsplitBll().SearchInventory(itemNo.Trim()))
            {
                BasePage.Alert("货号["+ itemNo +"]正在进行盘点，不允许修改", this.Page);
                txtItemNo.Focus();
                return;

            }
            // The setting bi_update_item_set controls the business check. Null, empty or 0 means
            // codes with recorded business cannot be renamed, and any other value skips the check.
            string strState = PubClass.GetSystemValue("bi_update_item_set");

            if (strState == null || strState == "0" || strState == "")
            {
                //价格【当前库存】变更次数【部门调拨次数】，进销存中最后一次进货或退货的日期。差异处理单次数。入出库次数。巡店次数。
                if (_bdb.CheckBusiness(itemNo) == true)
                {
                    BasePage.Alert("货号[" + itemNo + "]有业务发生，不允许修改！", this.Page);
                    txtItemNo.Focus();
                    return;
                }
            }    
            // Mode code 1 makes UpDataItemData update the item_no column.
            UpDataItemData(itemNo, IsNewItemNo, itemName, "1");
        }
        else
        {
            // In this mode the original code and name come from the supplier/customer picker,
            // while the new code still comes from txtItemNew.
            string itemNo = txtSupcustNo.objNo.Text.Trim();
            itemName = txtSupcustNo.objName.Text.Trim();

            if (itemNo.Trim() == "")
            {
                BasePage.Alert("原供应商/客户编码不能为空，请重新修改！", this.Page);
                txtSupcustNo.Focus();
                return;
            }
            // The original code is accepted if it exists under either the S or the C kind.
            if (!_bdSup.Exists(itemNo, "S") && !_bdSup.Exists(itemNo, "C"))
            {

                BasePage.Alert("原供应商/客户编码[" + itemNo + "] 不存在！", this.Page);
                txtSupcustNo.Focus();
                return;
            }


            // Codes that Is_Sup_no_Repeat reports as repeated are refused, and the user is
            // referred to a manual script.
            if (_bdSup.Is_Sup_no_Repeat(itemNo))
            {
                BasePage.Alert(string.Format("存在相同的供应商/客户编码[\"{0}\"],为避免修改错误请联系供应商提供脚本手动修改！", itemNo), this.Page);
                txtSupcustNo.Focus();
                return;
            }
            if (_bdSup.Exists(IsNewItemNo, "S") || _bdSup.Exists(IsNewItemNo, "C"))
            {
                BasePage.Alert("新供应商/客户编码[" + IsNewItemNo + "] 已存在，请重新修改！", this.Page);
                txtSupcustNo.Focus();
                return;
            }


            // Supplier/customer codes are limited to 8 characters, against 20 for item numbers.
            if (IsNewItemNo.Length > 8)
            {
                BasePage.Alert("新供应商/客户编码[" + IsNewItemNo + "] 长度不可大于8位，请重新修改！", this.Page);
                txtSupcustNo.Focus();
                return;
            }
            string strState = PubClass.GetSystemValue("bi_update_item_set");

            if (strState == null || strState == "0" || strState == "")
            {
                //价格【当前库存】变更次数【部门调拨次数】，进销存中最后一次进货或退货的日期。差异处理单次数。入出库次数。巡店次数。
                DataTable dt = null;
                // In this mode the business check returns rows instead of a flag, and any row
                // blocks the rename.
                dt = _bdSup.CheckBusiness(itemNo);
                if (dt.Rows.Count > 0)
                {
                    BasePage.Alert("供应商/客户编码[" + itemNo + "]有业务发生，不允许修改！", this.Page);
                    txtSupcustNo.Focus();
                    return;
                }
            }
            UpDataItemData(itemNo, IsNewItemNo, itemName, "2");
        }
    }
    /// <summary>
    /// A mindType of 1 updates the item_no column, and any other value the supcust_no column. rec
    /// holds the number of rows the business layer reports as changed.
    /// </summary>
    private void UpDataItemData(string itemNo, string newItemNo, string itemName, string mindType)
    {
        string msg;
        int rec;
        if (mindType == "1")
        {
            rec = _bdb.UpdateRefTableData("item_no", itemNo, newItemNo);
        }
        else
        {
            rec = _bdb.UpdateRefTableData("supcust_no", itemNo, newItemNo);
        }
        //更新记录生成流水
        t_bd_item_update_flow m = new t_bd_item_update_flow();
        m.new_itemno = newItemNo;
        m.old_itemno = itemNo;
        m.oper_date = DateTime.Now;
        m.oper_id = GVar.OperId;
        m.item_name = itemName;
        // The flag is always 2, while type mirrors the mode.
        m.flag = "2";
        if (mindType == "1")
        {
            m.type = "1";
        }
        else
        {
            m.type = "2";
        }
        m.memo = txtMemo.Text;

        // The log is written after the reference update. If Insert throws, the exception leaves
        // this method without the success message or the field reset.
        try
        {
            _buf.Insert(m);
        }
        catch (Exception ex)
        {
            throw ex;
        }

        if (mindType == "1")
        {
            // Example: renaming A1 to B2 with 37 changed rows gives a message that names both
            // codes and the count 37.
            msg = "货号[" + itemNo + "] 更新为[" + newItemNo + "]成功！共有 " + rec.ToString() + " 条记录被更新！";
        }
        else
        {
            msg = "供应商/客户/客户编码[" + itemNo + "] 更新为[" + newItemNo + "]成功！共有 " + rec.ToString() + " 条记录被更新！";
        }
        BasePage.Alert(msg, this.Page);
        // Inputs for both modes are cleared, whichever mode is shown, so the next rename starts
        // empty.
        txtItemNo.Text = "";
        txtItemNew.Text = "";
        txtItemName.Text = "";
        txtSupcustNo.objNo.Text = "";
        txtSupcustNo.objName.Text = "";
        txtMemo.Text = "";
    }
    protected void txtItemNo_TextChanged(object sender, EventArgs e)
    {
        // Fills the name by looking up the item number with the ItemAttrName kind.
        txtItemName.Text = PubClass.GetBaseName(txtItemNo.Text.Trim(), BaseType.ItemAttrName);
    }
    protected void rblUpdType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Both branches clear every input, so a code typed in one mode is not carried into the
        // other.
        if (rblUpdType.SelectedValue == "1")
        {
            txtItemNo.Visible = true;
            imgBtnItem.Visible = true;
            txtItemName.Visible = true;
            txtSupcustNo.Visible = false;
            txtShowItem.Visible = true;
            btnNO.Visible = true;
            txtItemNo.Text = "";
            txtItemNew.Text = "";
            txtItemName.Text = "";
            txtSupcustNo.objNo.Text = "";
            txtSupcustNo.objName.Text = "";
        }
        else
        {
            txtItemNo.Visible = false;
            imgBtnItem.Visible = false;
            txtItemName.Visible = false;
            txtSupcustNo.Visible = true;
            txtShowItem.Visible = false;
            btnNO.Visible = false;
            txtItemNo.Text = "";
            txtItemNew.Text = "";
            txtItemName.Text = "";
            txtSupcustNo.objNo.Text = "";
            txtSupcustNo.objName.Text = "";
        }
    }

    /// <summary>
    /// 改变原来号码时，显示输入号码对应的商品名称
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void txtShowItem_TextChanged(object sender, EventArgs e)
    {
        #region 变更代码： 增加相应的淘汰商品是不能修改信息
        // Reads the item number box, not txtShowItem itself, and looks it up with the OutItemFlag
        // kind.
        string strItemNo = this.txtItemNo.Text.Trim();
        string strItemName = PubClass.GetBaseName(strItemNo, BaseType.OutItemFlag);
        // A result that is not empty shows as [number]name, e.g. [1001]Soap. An empty result
        // clears the box and is reported as a discontinued item.
        if (!string.IsNullOrEmpty(strItemName))
        {
            this.txtShowItem.Text = string.Format("[{0}]{1}", strItemNo, strItemName.Trim());
            return;
        }
        this.txtShowItem.Text = string.Empty;
        BasePage.Alert("商品[" + strItemNo + "]是淘汰商品，不允许修改！", this.Page);
        #endregion
    }
}
