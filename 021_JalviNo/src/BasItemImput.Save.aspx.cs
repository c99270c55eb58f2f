/*
 * Saves the item maintenance form. It first checks the user's edit grant, then runs a long chain
 * of checks and auto-fills on the form controls; any failure shows an alert and returns. After
 * every check passes, it builds the model and either updates the stored item, when hidItem holds a
 * key, or inserts a new one. An update also compares the stored row with the new values and writes
 * one operation log entry per changed price, flag or attribute. Both paths can push the item to
 * the online shop, and the page is then reset according to the quick-add checkboxes or the
 * hidBtnState value.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.Bas;
using EVMETOR.ISHOP4.MODEL.Trade;

public partial class ProCode_Bas_BasItemImput : BasePage
{
    /// <summary>
    /// Every check before ControlToModel reads the controls directly and leaves through Alert plus
    /// return, so nothing is written to the database until all of them pass. The order matters
    /// because later checks use values that earlier steps fill in, such as the generated item
    /// number, name and self code.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string strMenuIdSave = Request.QueryString["menuId"];
        #region 2020-09-11 add 如果无权限就不让保存
        // A missing grant row counts the same as a grant1 value of "0". Either one blocks the save
        // unless the operator id equals the fixed id tested below.
        DataRow drMenuIdSave = GetUserGrant(strMenuIdSave);
        if (drMenuIdSave == null || drMenuIdSave["grant1"].ToString().Trim() == "0")
        {
            if (GVar.OperId != "1001")
            {
                Alert("当前用户没有编辑权限，不允许保存！", this.Page); return;
            }
        }
        #endregion
        #region 2018-01-04 增加判断当前时期是否为演示版
        // In demo mode, the age is measured from SysNewDate when that holds a full date string,
        // and from today otherwise. When the age is over 10 days or the item count reaches 100,
        // the buttons and data panel are disabled, but only on type=1 requests. No return follows,
        // so control falls through to the checks below either way.
        if (GVar.IsDemo)
        {
            DateTime calculationDate = DateTime.Now.Date;
            if (!string.IsNullOrEmpty(GVar.SysNewDate) && GVar.SysNewDate.Length > 9)
            {
                string today = GVar.SysNewDate;
                calculationDate = DateTime.Parse(today);

            }
            TimeSpan ts = DateTime.Now - calculationDate;
            int iday = ts.Days;
            int iSKU = this._objItemInfoBll.GetItemCount();
            // Example: installed 11 days ago gives iday 11, which trips the limit. With 99 items
            // and 3 days, the limit is not reached. With 100 items, it trips whatever the age.
            if (iday > 10 || iSKU >= 100)
            {
                if (Request.QueryString["type"] == "1")
                {
                    string spopscript = iday > 10 ? "演示版：安装超过10天不能新增" : "演示版：记录超过100不能新增";
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "popscript", "<script>alert('" + spopscript + "');</script>", false);
                    btnSave.Enabled = false;
                    btnInsert.Enabled = false;
                    btnCopy.Enabled = false;
                    pnlData.Enabled = false;
                }
            }
        }
        #endregion
        string lastId = this.HLastID.Value.Trim();
        int lastIdNum;
        // A numeric last id is written into the script bare, and any other value is
        // JavaScript-encoded and quoted. For example, "12" becomes ShowIsDiv(12,'…') and "A1"
        // becomes ShowIsDiv('A1','…').
        string lastIdJs = int.TryParse(lastId, out lastIdNum) ? lastId : "'" + HttpUtility.JavaScriptStringEncode(lastId) + "'";
        RegisterJs("ShowIsDiv(" + lastIdJs + ",'" + HttpUtility.JavaScriptStringEncode(this.HLastName.Value) + "');", this.Page);
        //设置历史配置界面保存按钮默认不可保存
        HisSave.Value = "1";

        string strAutoItemNoSet = PubClass.GetSystemValue("bi_auto_itemno_set").Trim();
        // For joint-operation or rate-consignment suppliers, a zero rate only warns and does not
        // stop the save. Empty or non-numeric text counts as a zero rate.
        if (txtSupFlag.Text.Trim() == "联营" || txtSupFlag.Text.Trim() == "扣率代销")
        {
            if (SIString.TryDec(txtCombRate.Text.Trim(), 0) == 0)
            {
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "popscript1",
                    "<script>alert('联营或扣率代销的商品,扣率等于0');</script>", false);
            }
        }

        #region 捆绑商品未开启批次库管检查 加工商品未开启批次库管检查
        // Item type "1" or "P" cannot be combined with stock type "P". The message is chosen by
        // the item type, and the save stops either way.
        if ((ddlItemType.SelectedValue == "1" || ddlItemType.SelectedValue == "P")
            && ddlListStockType.SelectedValue == "P")
        {
            string beUsed = "捆绑商品不允许使用批次库管！";
            if (ddlItemType.SelectedValue == "P")
            {
                beUsed = "自动加工商品不允许使用批次库管！";
            }
            Alert(beUsed, this.Page); return;
        }
        #endregion

        if (string.IsNullOrEmpty(txtItemNo.Text.Trim()))//货号为空，按设置的规则生成
        {
            // Auto numbering is on for any setting other than "0" or empty. A "cls/" setting also
            // needs a class, and a supplier is required whenever auto numbering is on, whatever
            // the prefix.
            if (strAutoItemNoSet != "0" && strAutoItemNoSet != "")
            {
                if (string.IsNullOrEmpty(txtItemCls.objNo.Text.Trim()) && strAutoItemNoSet.StartsWith("cls/"))
                {
                    Alert("设定了货号按类别为前缀自动生成，请先选择类别！", this.Page);
                    this.txtItemCls.objNo.Focus();
                    return;
                }

                #region 按供应商生成前缀   2019-05-09
                if (string.IsNullOrEmpty(txtSupNo.objNo.Text.Trim()))
                {
                    Alert("设定了货号按供应商为前缀后几位自动生成，请选择供应商！", this.Page);
                    this.txtSupNo.objNo.Focus();
                    return;
                }
                #endregion

                // The generated number is upper-cased before use. An empty result is how
                // generation signals failure here, and it is reported as an existing item number.
                txtItemNo.Text = this._objItemInfoBll.AutoItemNo(strAutoItemNoSet, txtItemCls.objNo.Text.Trim(), "itemno", txtSupNo.objNo.Text).ToUpper();
                if (string.IsNullOrEmpty(txtItemNo.Text.Trim()))
                {
                    Alert("商品货号已经存在,请在[基本档案]->[商品设置]中修改设置或者重新输入商品货号！", this.Page); txtItemNo.Focus(); return;
                }
            }
            else
            {
                Alert("货号不能为空，请输入！", this.Page); txtItemNo.Focus(); return;
            }
        }
        if (string.IsNullOrEmpty(txtItemName.Text.Trim()))//商品名称为空
        {
            // With bi_auto_name_set at "1", an empty name is built from the brand name plus the
            // item number. The name is then cut to 80, the short name to 20 and the mnemonic code
            // to its first 10 characters. With any other value, an empty name stops the save.
            if (PubClass.GetSystemValue("bi_auto_name_set") == "1")
            {
                if (string.IsNullOrEmpty(txtBranch.objNo.Text.Trim()))
                {
                    Alert("设定了品名按品牌+货号自动生成,请先选择品牌！", this.Page); this.txtBranch.objNo.Focus(); return;
                }
                txtItemName.Text = txtBranch.objName.Text.Trim() + txtItemNo.Text.Trim();//品牌+货号名称自动生成 2017-09-28
                txtItemName.Text = SIString.GetString(txtItemName.Text, 80);//商品名称最大宽度80
                txtSubName.Text = SIString.GetString(txtItemName.Text, 20);
                string ZJMcode = PubClass.getZJMCode(txtItemName.Text.Trim());
                if (ZJMcode.Length > 10)
                {
                    ZJMcode = ZJMcode.Substring(0, 10);
                }
                txtHelpCode.Text = ZJMcode;//拼音助记符取前十位，超过十位截取
            }
            else
            {
                Alert("商品名称不能为空，请输入！", this.Page); txtSubName.Focus(); txtItemName.Focus(); return;
            }
        }
        else
        {

            // A typed name is still cut to 80. The short name is filled only when it is blank, and
            // a typed help code is kept but cut to 10, just like a generated one. For example, a
            // 14-character code keeps its first 10 characters.
            txtItemName.Text = SIString.GetString(txtItemName.Text, 80);//商品名称最大宽度80
            if (string.IsNullOrEmpty(txtSubName.Text.Trim()))
            {
                txtSubName.Text = SIString.GetString(txtItemName.Text, 20);
            }
            string helpText = string.Empty;
            if (string.IsNullOrEmpty(txtHelpCode.Text.Trim()))
            {
                helpText = PubClass.getZJMCode(txtItemName.Text.Trim());//拼音助记符取前十位，超过十位截取
            }
            else
            {
                helpText = txtHelpCode.Text.Trim();
            }
            if (helpText.Length > 10)
            {
                helpText = helpText.Substring(0, 10);
            }
            txtHelpCode.Text = helpText;
        }
        // Any setting other than "1" forbids duplicate names. hidItem is empty for a new item,
        // which selects the "1&" lookup. For an edit, the "3&" form also carries the item key held
        // in hidItem.
        if (PubClass.GetSystemValue("bd_repeat_itemname") != "1")//不允许商品名称重复
        {
            Boolean bexist = false;
            if (this.hidItem.Value.Trim() == "")
            {
                bexist = _objItemInfoBll.ItemExist(txtItemName.Text.Trim(), "1&");
            }
            else
            {
                bexist = _objItemInfoBll.ItemExist(txtItemName.Text.Trim(), "3&" + hidItem.Value.Trim());
            }
            if (bexist)
            {
                Alert("商品名称已经存在,请在[基本档案]->[商品设置]中修改设置或者重新输入商品名称！", this.Page); txtItemName.Focus(); return;
            }
        }
        // The leaf-class rule compares the length of the entered class code with GetClslong.
        // Example: when GetClslong returns 6, a 4-character code gives 4 <= 4 and is rejected,
        // while a 6-character code passes.
        if (PubClass.GetSystemValue("item_cls_end").Trim().Equals("1"))
        {
            #region change 2020-11-21
            string strlevel = PubClass.GetSystemValue("item_cls_level").Trim();
            int iLevel = 0;
            int slong = 0;
            Int32.TryParse(strlevel, out iLevel);
            slong = this._objItemInfoBll.GetClslong(txtItemCls.objNo.Text.Trim());
            #endregion

            if (txtItemCls.objNo.Text.Trim().Length <= slong - 2)
            {
                Alert("系统设置了只能选择末级类别编码！", this.Page); txtItemCls.objNo.Focus(); return;
            }
        }
        if (string.IsNullOrEmpty(txtSubNo.Text.Trim()))//自编码为空，按设置的规则生成
        {
            string auto_subno_set = PubClass.GetSystemValue("bi_auto_subno_set").Trim();
            if (auto_subno_set != "0" && auto_subno_set != "")
            {
                // "itemno/N" takes the last N characters of the item number, or the whole number
                // when it is shorter than N. Example: "itemno/4" with item number "AB123456" gives
                // "3456". "equalno/" copies the item number as is, and any other setting goes
                // through AutoItemNo in "subno" mode.
                if (auto_subno_set.StartsWith("itemno/"))
                {
                    string[] auto_subno_set_set = auto_subno_set.Split('/');
                    int iLength = Convert.ToInt32(auto_subno_set_set[1]);
                    if (this.txtItemNo.Text.Length < iLength)
                    {
                        iLength = this.txtItemNo.Text.Length;
                    }
                    this.txtSubNo.Text = txtItemNo.Text.Substring(this.txtItemNo.Text.Length - iLength);
                }
                else if (auto_subno_set.StartsWith("equalno/"))
                {
                    this.txtSubNo.Text = txtItemNo.Text;
                }
                else
                {
                    if (string.IsNullOrEmpty(txtItemCls.objNo.Text.Trim()) && auto_subno_set.StartsWith("cls/"))
                    {
                        Alert("设定了货号按类别为前缀自动生成，请先选择类别！", this.Page);
                        this.txtItemCls.objNo.Focus();
                        return;
                    }
                    else if (string.IsNullOrEmpty(txtSupNo.objNo.Text.Trim()) && auto_subno_set.StartsWith("sup/"))
                    {
                        Alert("设定了自编码按供应商为前缀自动生成，请先选择供应商！", this.Page); this.txtSupNo.objNo.Focus(); return;
                    }
                    this.txtSubNo.Text = this._objItemInfoBll.AutoItemNo(auto_subno_set, txtItemCls.objNo.Text.Trim(), "subno", txtSupNo.objNo.Text);
                }
                // An empty generated self code is reported as already existing. The duplicate
                // check that follows runs only when bi_code_repeatabili is not "1".
                if (string.IsNullOrEmpty(txtSubNo.Text.Trim()))
                {
                    Alert("商品自编码已经存在,请在[基本档案]->[商品设置]中修改设置或者重新输入商品自编码！", this.Page); this.txtSubNo.Focus(); return;
                }

                if (PubClass.GetSystemValue("bi_code_repeatabili") != "1")//不允许自编码重复
                {
                    Boolean bexist = false;
                    if (this.hidItem.Value.Trim() == "")
                    {
                        bexist = _objItemInfoBll.ItemExist(txtSubNo.Text.Trim(), "2&");
                    }
                    else
                    {
                        bexist = _objItemInfoBll.ItemExist(txtSubNo.Text.Trim(), "4&" + hidItem.Value.Trim());
                    }
                    if (bexist)
                    {
                        Alert("商品自编码已经存在,请在[基本档案]->[商品设置]中修改设置或者重新输入商品自编码！", this.Page); txtSubNo.Focus(); return;
                    }
                }
            }
            else if (PubClass.GetSystemValue("bi_sub_have_set") != "1")
            {
                Alert("自编码不能为空，请输入！", this.Page); txtSubNo.Focus(); return;
            }
        }
        else
        {
            if (PubClass.GetSystemValue("bi_code_repeatabili") != "1")//不允许自编码重复
            {
                // A typed self code of "0" skips the duplicate lookup when bi_sub_have_set is not
                // "1". Any other code is checked with "2&" for new items, or with "4&" plus the
                // key from hidItem for edits.
                if (!(PubClass.GetSystemValue("bi_sub_have_set") != "1" && txtSubNo.Text.Trim() == "0"))
                {
                    Boolean bexist = false;
                    if (this.hidItem.Value.Trim() == "")
                    {
                        bexist = _objItemInfoBll.ItemExist(txtSubNo.Text.Trim(), "2&");
                    }
                    else
                    {
                        bexist = _objItemInfoBll.ItemExist(txtSubNo.Text.Trim(), "4&" + hidItem.Value.Trim());
                    }
                    if (bexist)
                    {
                        Alert("商品自编码已经存在,请在[基本档案]->[商品设置]中修改设置或者重新输入商品自编码！", this.Page); txtSubNo.Focus(); return;
                    }
                }
            }
        }
        // This is a cross check that runs only when both codes are present. It catches an item
        // number that equals another item's self code, or the reverse, and passes "new" or "old"
        // depending on whether hidItem is empty.
        if (!string.IsNullOrEmpty(txtItemNo.Text.Trim()) && !string.IsNullOrEmpty(txtSubNo.Text.Trim()))
        {
            string sItemNo = this.txtItemNo.Text.Trim(), sSubNo = this.txtSubNo.Text.Trim();
            Boolean bResult = false;
            if (this.hidItem.Value.Trim() == "")
            {
                bResult = _objItemInfoBll.QueryItemInfo(sItemNo, sSubNo, "new");
            }
            else
            {
                bResult = _objItemInfoBll.QueryItemInfo(sItemNo, sSubNo, "old");
            }
            if (bResult)
            {
                Alert("输入的货号与档案中已有商品的自编码相同或者输入的自编码与档案中已有商品的货号相同,请重新输入！", this.Page); txtSubNo.Focus(); return;
            }
        }

        if (string.IsNullOrEmpty(txtBranch.objNo.Text.Trim()))
        {
            Alert("品牌不能为空，请输入！", this.Page); txtBranch.objNo.Focus(); return;
        }
        else
        {
            if (!_dbBrand.Exists(txtBranch.objNo.Text.Trim()))
            {
                Alert("输入的品牌不存在，请重新输入！", this.Page); txtBranch.objNo.Focus(); return;
            }
        }
        // The attribute tab is shown before the alert, so the purchase spec field is visible when
        // it gets focus.
        if (string.IsNullOrEmpty(txtPurchaseSpec.Text.Trim()))
        {
            RegisterJs("TabShowDiv('divBlock2','btn1Attribute');", this.Page);
            Alert("进货规格不能为空，请重新输入！", this.Page); txtPurchaseSpec.Focus(); return;
        }
        //判断程序，添加进货规格为零的判断
        if (SIString.TryDec(txtPurchaseSpec.Text.Trim(), 0) <= 0)
        {
            RegisterJs("TabShowDiv('divBlock2','btn1Attribute');", this.Page);
            Alert("进货规格不能为0，请重新输入！", this.Page); txtPurchaseSpec.Focus(); return;
        }
        if (string.IsNullOrEmpty(txtSupNo.objNo.Text.Trim()))
        {
            Alert("供应商不能为空，请输入！", this.Page); txtSupNo.objNo.Focus(); return;
        }

        // The branch-level supplier permission lookup runs only when the entered supplier differs
        // from the one GetItemNoMainSup returns. Keeping the stored supplier skips it.
        string sMainSupNew = _objItemInfoBll.GetItemNoMainSup(this.txtItemNo.Text.Trim());//原来的主供应商
        string sMainSupBack = this.txtSupNo.objNo.Text.Trim();
        if (sMainSupNew != sMainSupBack)
        {
            //判断供应商在该接点上有没有该商品
            Dictionary<string, string> dyParam = new Dictionary<string, string>();
            // The parameter dictionary starts with the data-grant conditions and then gets the
            // login branch, operator and branch-type values from GVar. ExistsByBranch reads all of
            // these for supplier type "S".
            GetDataGrantConditions(ref dyParam);
            dyParam.Add("LoginBranchNo", GVar.LoginBranchNo);
            dyParam.Add("OperId", GVar.OperId);
            dyParam.Add("IsAreaOper", GVar.IsAreaOper.ToString());
            dyParam.Add("IsBranchLeague", GVar.IsBranchLeague.ToString());
            dyParam.Add("BranchHeader", GVar.BranchHeader);
            dyParam.Add("TradeType", GVar.TradeType);
            if (!_objSupcustBll.ExistsByBranch(sMainSupBack, "S", dyParam))
            {
                Alert("输入的供应商不存在或没有权限，请重新输入！", this.Page); txtSupNo.objNo.Focus(); return;
            }
        }
        if (string.IsNullOrEmpty(txtItemCls.objNo.Text.Trim()))
        {
            Alert("商品类别不能为空，请输入！", this.Page); txtItemCls.objNo.Focus(); return;
        }
        else
        {
            if (!_objItemClsBll.Exists(txtItemCls.objNo.Text.Trim(), "0"))
            {
                Alert("输入的类别不存在，请重新输入！", this.Page); txtItemCls.objNo.Focus(); return;
            }
        }
        // Class data grants apply unless the grant is "ALL" or empty. Only the first two
        // characters of the class code are searched in the grant text. Example: class "0305" is
        // allowed when the grant string contains "03".
        if (GVar.ItemClsDataGrant.Trim().ToUpper() != "ALL" && GVar.ItemClsDataGrant.Trim() != "")
        {
            Boolean bhave = false;
            if (txtItemCls.objNo.Text.Trim().Length <= 2)
            {
                bhave = GVar.ItemClsDataGrant.Contains(txtItemCls.objNo.Text.Trim());
            }
            else
            {
                bhave = GVar.ItemClsDataGrant.Contains(txtItemCls.objNo.Text.Trim().Substring(0, 2));
            }
            if (!bhave)
            {
                Alert("你没有该商品类别的权限，请重新输入！", this.Page); txtItemCls.objNo.Focus(); return;
            }
        }
        // A blank retail price counts as 0. A minimum price above it stops the save, for example a
        // retail price of 8 with a minimum of 9.
        if (SIString.TryDec(txtSalePrice.Text.Trim(), 0) < SIString.TryDec(txtSaleMinPrice.Text.Trim()))
        {
            Alert("最低售价不能大于零售价", this.Page); txtSaleMinPrice.Focus(); return;
        }
        // Any value other than "0" enforces retail price >= purchase price. Example: a purchase
        // price of 10 and a retail price of 9 is rejected, while 10 and 10 passes.
        if (PubClass.GetSystemValue("bi_inprc_saleprc") != "0")
        {
            if (SIString.TryDec(txtSalePrice.Text.Trim(), 0) < SIString.TryDec(txtPrice.Text.Trim()))
            {
                Alert("零售价必须大于或等于进价", this.Page); txtSalePrice.Focus(); return;
            }
        }
        //当为修改时，如果把当前商品的商品作为类型修改了，则判断此商品是否是捆绑商品的一个细项商品，
        // 如何是修改的商品类型，则把此类型进行更新。

        if (this.hidItem.Value.Trim() != "")
        {
            // These type-change rules apply only to edits. A stock-managed item stored as type "0"
            // cannot become type 2, 3 or 4 while it is a component of a combination. On rejection,
            // the dropdown is reset to "0".
            string sItemType = this._objItemInfoBll.GetItemType(this.txtItemNo.Text.Trim());
            bool bHaveStock = _objItemInfoBll.GetItemStock(this.txtItemNo.Text.Trim());
            if (bHaveStock && sItemType == "0"
                && (this.ddlItemType.SelectedValue.Trim() == "2" || this.ddlItemType.SelectedValue.Trim() == "3" || this.ddlItemType.SelectedValue.Trim() == "4"))
            {
                string slstItemNo = (new BDItemCombsplitBll()).itemCombExists(this.txtItemNo.Text.Trim()).Trim();
                if (slstItemNo.Length > 0)
                {
                    Alert("当前商品为商品[" + slstItemNo + "]的成分商品，不允许更改商品类型！", this.Page);
                    this.ddlItemType.SelectedValue = "0";
                    return;
                }
            }
            else if (bHaveStock
                && (sItemType == "2" || sItemType == "3" || sItemType == "4")
                && (this.ddlItemType.SelectedValue.Trim() == "0" || this.ddlItemType.SelectedValue.Trim() == "2" || this.ddlItemType.SelectedValue.Trim() == "3" || this.ddlItemType.SelectedValue.Trim() == "4")
                && sItemType != this.ddlItemType.SelectedValue.Trim())
            {
                if (new BDItemCombsplitBll().itemNumExists(this.txtItemNo.Text.Trim()))
                {
                    Alert("当前商品存在成分商品，不允许更改商品类型！请先删除成分商品！", this.Page); this.ddlItemType.SelectedValue = sItemType; return;
                }
            }
            else if (ddlItemType.SelectedValue != "2" && ddlItemType.SelectedValue != "3")
            {
                string itemtype = _objItemInfoBll.GetItemType(this.txtItemNo.Text.Trim());
                if (ddlItemType.SelectedValue.ToString().Trim() != itemtype.Trim()
                    && _objPcPriceFlowMasterBll.ExistStockQty(this.txtItemNo.Text.Trim())
                    && hidDelStock.Text.Trim() != "1")
                {
                    Alert("当前库存不为零，无法修改商品类型。请先将该商品的库存调整为0！", this.Page); ddlItemType.Focus();
                    return;
                }
            }

            #region 20161218 如果之前商品设置为管理库存 商品是否发生过业务 反之可以管理库存
            // Turning on stock management is refused when the stored item_stock is "0" and
            // CheckBusiness returns "1". When no stored row is found, the check passes.
            if (ckStock.Checked)
            {

                DataTable dmaster = _objItemInfoBll.GetItemInfoByItem(this.txtItemNo.Text.Trim());
                if (dmaster.Rows.Count > 0)//商品存在
                {
                    if (dmaster.Rows[0]["item_stock"].ToString().Trim() == "0" && CheckBusiness(this.txtItemNo.Text.Trim()) == "1")
                    {
                        Alert("当前商品已发生业务,不允许修改为管理库存！", this.Page);
                        return;
                    }
                }
            }
            #endregion

            #region 20170421 如果修改为正常则需要判断当前商品是否为成分商品，如果是必须保证前面组合商品为正常状态，否则不允许修改成分商品
            // Setting the sale flag to "0" is refused when the item belongs to a combination item
            // whose price row in the login branch has sale_flag "1", "2" or "3".
            if (ddlSaleFlag.SelectedValue.Trim() == "0")//修改成正常时调用
            {
                BDItemCombsplitBll BDItemComb = new BDItemCombsplitBll();
                PCBranchPriceBll PCBranch = new PCBranchPriceBll();
                string item_comb_no = BDItemComb.GetCombItemNo(this.txtItemNo.Text.Trim());//组合商品编号
                if (!string.IsNullOrEmpty(item_comb_no))
                {
                    DataTable dtBranchPrice = PCBranch.SelectPCBranchPriceInfo(GVar.LoginBranchNo, item_comb_no);
                    if (dtBranchPrice.Rows.Count > 0)
                    {
                        string Combine_sta = dtBranchPrice.Rows[0]["sale_flag"].ToString(); //接点组合商品属性
                        if (Combine_sta == "1" || Combine_sta == "2" || Combine_sta == "3")
                        {
                            Alert("存在自动转货商品的商品状态是被淘汰、停购或者停售，不允许修改成分商品！", this.Page); return;
                        }
                    }
                }
            }
            #endregion

            #region 20170425 如果是混售的子商品，商品类型必须是普通商品，并且库存方式必须是标准库存
            // A non-empty result means the item is a component of a mixed-sale item. It must then
            // be type "0" with stock type "B".
            string combsta = new BDItemElementBll().itemCombExists(this.txtItemNo.Text.Trim());
            if (combsta.Length > 0)
            {
                if (ddlItemType.SelectedValue.Trim() != "0")
                {
                    Alert("混售商品的成分商品的商品类型必须为普通商品", this.Page); return;
                }
                if (ddlListStockType.SelectedValue != "B")
                {
                    Alert("混售商品的成分商品的库存方式必须为标准", this.Page); return;
                }
            }
            #endregion

            // The last edit-only check. Everything after it applies to both new items and edits.
            checkIsOrNotModifyEleItemType();//检查是否可以修改成分商品属性
        }

        #region 自动转货商品必须管理库存
        if (ddlItemType.SelectedValue == "4" && ckStock.Checked != true)
        {
            Alert("自动转货的商品必须管理库存！", this.Page); return;
        }
        #endregion

        #region 自定义编码检查
        // Codes 5 and 6 are checked against base code sets S5 and S6 only while their labels are
        // visible, so hidden fields are never rejected.
        if (!string.IsNullOrEmpty(txtProCode5.objNo.Text.Trim()))
        {
            Boolean Exist = _objBaseCodeBll.Exists("S5", txtProCode5.objNo.Text.Trim());
            if (lbZdy5.Visible == true && Exist == false)
            {
                Alert("当前" + lbZdy5.Text.Trim().Replace("：", "") + "不存在，请修改！", this.Page); txtProCode5.Focus(); return;
            }
        }
        if (!string.IsNullOrEmpty(txtProCode6.objNo.Text.Trim()))
        {
            Boolean Exist = _objBaseCodeBll.Exists("S6", txtProCode6.objNo.Text.Trim());
            if (lbZdy6.Visible == true && Exist == false)
            {
                Alert("当前" + lbZdy6.Text.Trim().Replace("：", "") + "不存在，请修改！", this.Page); txtProCode6.Focus(); return;
            }
        }
        #endregion
        //日清商品不能为批次商品
        if (ckDayClear.Checked && ddlListStockType.SelectedValue.ToString() == "P")
        {
            Alert("当前商品是批次商品，不允许为日清商品！", this.Page); return;
        }

        //只有普通商品才可设置为高值商品
        if (ddlItemType.SelectedValue != "0" && ckHigh.Checked)
        {
            Alert("只有普通商品才可设置为高值商品！", this.Page);
            ckHigh.Checked = false;
            return;
        }

        #region 20170220 在代销的前提下，商品类型不得为制单组合和制单拆分
        // These rules apply only when dx_flag is "1" and the supplier flag text is the consignment
        // value. Such items cannot be type "2" or "3". On an edit, a change of supplier is refused
        // while any branch stock row exists.
        if (PubClass.GetSystemValue("dx_flag", "0").Equals("1"))
        {
            string itemType = ddlItemType.SelectedValue;
            if ("代销".Equals(txtSupFlag.Text.Trim()))
            {
                if ("2".Equals(itemType) || "3".Equals(itemType))
                {
                    Alert("商品对应的主供应商为代销，商品类型属性则不允许定义为【制单组合】或者【制单拆分】类型！", this.Page); return;
                }
                #region 2016-09-05
                if (!string.IsNullOrEmpty(this.hidItem.Value) && !string.IsNullOrEmpty(this.txtSupNo.objNo.Text) && !string.IsNullOrEmpty(this.hidSupNo.Text))
                {
                    if (this.txtSupNo.objNo.Text.Trim() != this.hidSupNo.Text.Trim())
                    {
                        List<t_im_branch_stock> list = _objItemInfoBll.GetGoodsStockByItemNo(this.hidItem.Value);
                        if (list != null && list.Count > 0)
                        {
                            Alert("商品当前库存为0时才允许更改商品对供应商为代销供应商！", this.Page);
                            return;
                        }
                    }
                }
                #endregion

            }
        }
        #endregion

        // When bi_stock_sup_set is "1", the entered supplier is compared with the stored
        // main_supcust. A different supplier is refused if GetGoodsStockByItemNo returns any row.
        // For a new item, the stored supplier is empty.
        bool bUpdateSup = PubClass.GetSystemValue("bi_stock_sup_set", "0") == "1" ? true : false;  //商品有库存时，是否允许修改主供应商
        if (bUpdateSup)
        {
            DataTable dtoldinfo = _objItemInfoBll.GetItemInfoByItem(this.txtItemNo.Text.Trim());
            string oldsupno = string.Empty;
            BDItemInfoBll BDItemInforBll = new BDItemInfoBll();
            List<t_im_branch_stock> goodsstock = new List<t_im_branch_stock>();
            goodsstock = BDItemInforBll.GetGoodsStockByItemNo(this.txtItemNo.Text.Trim());
            bool bhasstock = goodsstock.Count > 0 ? true : false;           //是否有库存
            if (dtoldinfo.Rows.Count > 0)
            {
                oldsupno = dtoldinfo.Rows[0]["main_supcust"].ToString().Trim();
            }
            if (this.txtSupNo.objNo.Text != oldsupno)       //转换主供应商
            {
                if (bhasstock)       //商品有库存
                {
                    Alert("商品有库存时，不允许转换不同的供应商！", this.Page); return;
                }
            }
        }

        #region 商品的库管方式为批次库存时，调整商品库存为0
        // Called only when the chosen stock type is "P". The region heading ties it to setting
        // that item's stock to zero, and nothing returned is used here.
        if (ddlListStockType.SelectedValue == "P")
        {
            GetGoodsStockByItemNo(this.txtItemNo.Text.Trim());
        }
        #endregion

        // This holds the stored stock type, and only the update branch fills it. The
        // batch-to-standard conversion at the end checks it.
        string strBaseBefore = string.Empty;//默认为空，记录库存方式从批次转换为标准使用。empty201409121001


        try
        {
            // From here on, the checks read the model that ControlToModel fills from the controls.
            // Exceptions raised from this point are caught below and shown as a save failure.
            ControlToModel();
            #region 提成金额及零售价倍数检查
            if (model.dpfm_type == "1")
            {
                if (model.return_rate != null && model.return_rate > model.sale_price && model.return_rate != null)
                {
                    Alert("商品提成金额大于售价！", this.Page);
                    return;
                }
            }
            //2018-04-20 增加不允许零售价超过进价的一定倍数
            if (PubClass.GetSystemValue("item_sale_price_check").Trim().Equals("1"))
            {
                int times = SIString.TryInt(PubClass.GetSystemValue("item_sale_price_times"), 100);
                // The ratio cap defaults to 100 when the setting does not parse. A zero purchase
                // price skips the check, which also avoids dividing by zero. Example: purchase 2
                // and retail 250 gives 125 > 100, so the save is rejected.
                if (model.price != 0 && model.sale_price / model.price > times)
                {
                    Alert(string.Format("商品零售价不允许超过进价{0}倍！", times.ToString()), this.Page);
                    return;
                }
            }
            #endregion

            #region 20170613 增加商品保质期预警天数检查
            // These expiry checks run before the item is inserted or updated, so a failure stops
            // the save.
            // Example: first 30, second 10, third 5 passes. First 30, second 10, third 10 fails on
            // the third check.
            if (model.second_remind > 0 || model.third_remind > 0)
            {
                // A zero second level skips its own test. The third level is still compared with
                // the second, so second 0 and third 5 fails, while second 10 and third 0 passes.
                if (model.first_remind < 0)
                {
                    Alert("请设置正确的日期数，到期预警提醒：一级>二级>三级！", this.Page);
                    txtFirst_remind.Focus();
                    return;
                }
                if (model.second_remind > 0)
                {
                    if (model.second_remind >= model.first_remind)
                    {
                        Alert("请设置正确的日期数，到期预警提醒：一级>二级>三级！", this.Page);
                        txtSecond_remind.Focus();
                        return;
                    }
                }
                if (model.third_remind >= model.second_remind)
                {
                    Alert("请设置正确的日期数，到期预警提醒：一级>二级>三级！", this.Page);
                    txtThird_remind.Focus();
                    return;
                }

            }
            #endregion

            #region 增加商品价格字段管理，Base表
            if (this.hidItem.Value.Trim() != "")//修改
            {
                // Modifier and time are set on the model before UpdateAndSup, so they are written
                // with the update.
                model.modify_date = DateTime.Now;
                model.modify_oper_id = GVar.OperId;
                DataTable dtItemOld = _objItemInfoBll.GetItemInfoByItem(this.txtItemNo.Text.Trim());

                //如果有约定价变动，生成日志
                string supPriceLog = string.Empty;
                DataTable dtSup = gvSupList.DtSource;
                DataTable dtCustomer = gvCustomerList.DtSource;
                // Rows of the dtSupStar snapshot, taken at the last bind, are compared with the
                // grid by position. A price change is logged only where the supplier at the same
                // index matches. Each entry ends with "。", which the log step further down splits
                // on.
                for (int i = 0; (dtSupStar != null) && (i < dtSupStar.Rows.Count); i++)
                {
                    if (gvSupList.DtSource.Rows.Count > i)
                    {
                        if (dtSupStar.Rows[i]["supcust_no"].ToString().Trim() == SIString.TryStr(gvSupList.DtSource.Rows[i]["supcust_no"]).Trim())
                        {
                            if (dtSupStar.Rows[i]["appointed_price"].ToString().Trim() != gvSupList.DtSource.Rows[i]["appointed_price"].ToString().Trim())
                            {
                                supPriceLog += "[" + gvSupList.DtSource.Rows[i]["appointed_price"].ToString().Trim() + "]约定价格旧值为:" + dtSupStar.Rows[i]["appointed_price"].ToString().Trim() + "新值为:" + gvSupList.DtSource.Rows[i]["appointed_price"].ToString().Trim() + "。";
                            }
                        }
                    }
                }

                //对恢复自编码和使用自编码进行修改处理，加入参数:DataTable dtSup, DataTable dtCustomer
                _objItemInfoBll.UpdateAndSup(model, txtItemNo.Text.Trim(), dtSup, dtCustomer);

                #region 20170612 修改价格之后同步到商城
                if (cbxuploadwxshop.Checked == true)
                {
                    // The test endpoint is used only when member_code_test is exactly "true". A
                    // reply other than "ok" only raises an alert, because the item has already
                    // been saved.
                    string shopid = CommonBLL.GetSystemValue("wx_shopid");
                    bool bDebugCode = (CommonBLL.GetSystemValue("member_code_test", "false") == "true");
                    string url = string.Empty;
                    if (bDebugCode)
                    {
                        url = "https://teststore.mallapi.example/OperAtion/C?operation=PushItemInfo&shopid=" + shopid;
                    }
                    else
                    {
                        url = "https://store.mallapi.example/OperAtion/C?operation=PushItemInfo&shopid=" + shopid;
                    }

                    wxshop_item_info wxshop_item_model = new wxshop_item_info();
                    wxshop_item_model.item_no = model.item_no;
                    wxshop_item_model.item_name = model.item_name;
                    wxshop_item_model.item_oldprice = model.sale_price;
                    wxshop_item_model.item_price = model.sale_price;
                    wxshop_item_model.item_mprice = model.vip_price;
                    wxshop_item_model.brandno = model.item_brand;
                    wxshop_item_model.branch_no = "0000"; ;   //接点编号
                    wxshop_item_model.item_spec = model.item_size;
                    wxshop_item_model.item_subno = model.item_subno;
                    wxshop_item_model.item_unit = model.unit_no;
                    wxshop_item_model.overitemtype = "0";
                    wxshop_item_model.type_no = model.item_clsno;
                    wxshop_item_model.type_name = "";

                    string json = JsonConvert.SerializeObject(wxshop_item_model);
                    string ret = RequestToOnline(url, null, "POST", "application/json", json, 2000);
                    if (ret != "ok")
                    {
                        Alert("同步微商城失败，请稍后重试,原因：" + ret, this.Page);
                    }
                }
                #endregion


                // Stock rows are cleared only when the user confirmed deletion through
                // hidDelStock. The flag is reset further down, after its log entry.
                if (hidDelStock.Text.Trim() == "1")
                {
                    _objItemInfoBll.ClearStock(txtItemNo.Text.Trim(), "");
                }
                BindSupList(this.txtItemNo.Text.Trim());
                // The snapshot is refreshed after rebinding, so the next save compares supplier
                // prices against what was just stored.
                dtSupStar = gvSupList.DtSource;

                this.txtModiOper.Text = GVar.OperName;
                this.txtModiDate.Text = PubClass.FormatDate(DateTime.Now);
                string strLog = string.Empty;

                #region 修改日志
                // Prices are compared as decimals, so "5.00" stored and "5" entered produce no
                // entry. Old 5.00 against new 5.5 adds one segment. All changed prices go into a
                // single log record.
                if (SIString.TryDec(txtSaleMinPrice.Text.Trim(), 0) != SIString.TryDec(dtItemOld.Rows[0]["sale_min_price"].ToString().Trim()))
                {
                    strLog += "最低限价原值为：" + dtItemOld.Rows[0]["sale_min_price"].ToString().Trim() + "，新值为：" + txtSaleMinPrice.Text.Trim() + "；";
                }
                if (SIString.TryDec(txtBasePrice1.Text.Trim(), 0) != SIString.TryDec(dtItemOld.Rows[0]["base_price1"].ToString().Trim()))
                {
                    strLog += "批发价1原值为：" + dtItemOld.Rows[0]["base_price1"].ToString().Trim() + "，新值为：" + txtBasePrice1.Text.Trim() + "；";
                }
                if (SIString.TryDec(txtBasePrice2.Text.Trim(), 0) != SIString.TryDec(dtItemOld.Rows[0]["base_price2"].ToString().Trim()))
                {
                    strLog += "批发价2原值为：" + dtItemOld.Rows[0]["base_price2"].ToString().Trim() + "，新值为：" + txtBasePrice2.Text.Trim() + "；";
                }
                if (SIString.TryDec(txtBasePrice3.Text.Trim(), 0) != SIString.TryDec(dtItemOld.Rows[0]["base_price3"].ToString().Trim()))
                {
                    strLog += "批发价3原值为：" + dtItemOld.Rows[0]["base_price3"].ToString().Trim() + "，新值为：" + txtBasePrice3.Text.Trim() + "；";
                }
                if (SIString.TryDec(txtBasePrice4.Text.Trim(), 0) != SIString.TryDec(dtItemOld.Rows[0]["base_price4"].ToString().Trim()))
                {
                    strLog += "批发价4原值为：" + dtItemOld.Rows[0]["base_price4"].ToString().Trim() + "，新值为：" + txtBasePrice4.Text.Trim() + "；";
                }
                if (SIString.TryDec(txtBasePrice5.Text.Trim(), 0) != SIString.TryDec(dtItemOld.Rows[0]["base_price5"].ToString().Trim()))
                {
                    strLog += "批发价5原值为：" + dtItemOld.Rows[0]["base_price5"].ToString().Trim() + "，新值为：" + txtBasePrice5.Text.Trim() + "；";
                }
                if (SIString.TryDec(txtBasePrice6.Text.Trim(), 0) != SIString.TryDec(dtItemOld.Rows[0]["base_price6"].ToString().Trim()))
                {
                    strLog += "批发价6原值为：" + dtItemOld.Rows[0]["base_price6"].ToString().Trim() + "，新值为：" + txtBasePrice6.Text.Trim() + "；";
                }
                if (SIString.TryDec(txtBasePrice7.Text.Trim(), 0) != SIString.TryDec(dtItemOld.Rows[0]["base_price7"].ToString().Trim()))
                {
                    strLog += "批发价7原值为：" + dtItemOld.Rows[0]["base_price7"].ToString().Trim() + "，新值为：" + txtBasePrice7.Text.Trim() + "；";
                }
                if (SIString.TryDec(txtBasePrice8.Text.Trim(), 0) != SIString.TryDec(dtItemOld.Rows[0]["base_price8"].ToString().Trim()))
                {
                    strLog += "批发价8原值为：" + dtItemOld.Rows[0]["base_price8"].ToString().Trim() + "，新值为：" + txtBasePrice8.Text.Trim() + "；";
                }

                //判断金额是否变动
                if (strLog.Trim() != "")
                {
                    string menu_code = "商品档案";
                    string tbl_prima_name = "商品[" + this.txtItemNo.Text.Trim() + "]";
                    string modified_type = "U";
                    string tbl_prima_values = this.txtItemNo.Text.Trim();
                    string tbl_name = "t_bd_item_info";
                    tbl_prima_name += strLog.Trim();
                    PubClass.GetOperLog(menu_code, tbl_prima_name, modified_type, tbl_prima_values, tbl_name, "后台数据库日志");
                }
                #endregion

                // The per-field change logs run only when exactly one stored row was found. This
                // is also the only place strBaseBefore gets set.
                if (dtItemOld.Rows.Count > 0 && dtItemOld.Rows.Count == 1)
                {
                    string strMainsupOld = dtItemOld.Rows[0]["main_supcust"].ToString().Trim();
                    string strClsNoOld = dtItemOld.Rows[0]["item_clsno"].ToString().Trim();
                    string strBrandOld = dtItemOld.Rows[0]["item_brand"].ToString().Trim();
                    string strSaleFlagOld = dtItemOld.Rows[0]["sale_flag"].ToString().Trim();
                    string strCombSta = dtItemOld.Rows[0]["combine_sta"].ToString().Trim();
                    string strChgFlag = dtItemOld.Rows[0]["change_price"].ToString().Trim();
                    string strStatus = dtItemOld.Rows[0]["status"].ToString().Trim();
                    string strStock = dtItemOld.Rows[0]["item_stock"].ToString().Trim();
                    string strDisCount = dtItemOld.Rows[0]["en_dis"].ToString().Trim();
                    string strFocsus = dtItemOld.Rows[0]["is_focus"].ToString().Trim();
                    // The is_milk column is cast straight to bool, unlike the string reads around
                    // it.
                    bool strIsMilk = (bool)dtItemOld.Rows[0]["is_milk"];
                    string strMilkStage = dtItemOld.Rows[0]["milkstage_no"].ToString().Trim();
                    string strHighValue = dtItemOld.Rows[0]["is_high"].ToString().Trim();
                    string strPromotion = string.Empty;
                    // When the promote_flag column is absent, the value stays empty, and neither
                    // the "N" nor the "Y" log below can fire.
                    if (dtItemOld.Columns.Contains("promote_flag"))
                    {
                        strPromotion = dtItemOld.Rows[0]["promote_flag"].ToString().Trim();
                    }
                    string strVipPoint = dtItemOld.Rows[0]["vip_acc_flag"].ToString().Trim();
                    string strGift = dtItemOld.Rows[0]["en_gift"].ToString().Trim();
                    string strBranchPrice = dtItemOld.Rows[0]["branch_price"].ToString().Trim();
                    string strBaseFlag = dtItemOld.Rows[0]["Base_Sn_Flag"].ToString().Trim();
                    string strVipMarkPercentage = dtItemOld.Rows[0]["vip_mark_percentage"].ToString().Trim();
                    string strTryflag = dtItemOld.Rows[0]["try_flag"].ToString().Trim();
                    string strstock_type = dtItemOld.Rows[0]["stock_type"].ToString().Trim(); //库管标志位判断，是为了批次->标准 使用。

                    //转换前的库管方式
                    strBaseBefore = strstock_type;//库管方式Base。empty201409121001

                    decimal returnrateOld = SIString.TryDec(dtItemOld.Rows[0]["return_rate"].ToString().Trim(), 0);
                    decimal returnrateNew = SIString.TryDec(this.txtRate.Text.Trim(), 0);
                    if (txtSupNo.objNo.Text.Trim() != strMainsupOld)
                    {
                        PubClass.GetOperLog("主供应商修改", "商品[" + this.txtItemNo.Text.Trim() + "]主供应商" + strMainsupOld + "，修改为" + txtSupNo.objNo.Text.Trim(), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (txtItemCls.objNo.Text.Trim() != strClsNoOld)
                    {
                        PubClass.GetOperLog("商品类别修改", "商品[" + this.txtItemNo.Text.Trim() + "]商品类别" + strClsNoOld + "，修改为" + txtItemCls.objNo.Text.Trim(), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (txtBranch.objNo.Text.Trim() != strBrandOld)
                    {
                        PubClass.GetOperLog("商品品牌修改", "商品[" + this.txtItemNo.Text.Trim() + "]商品品牌" + strBrandOld + "，修改为" + txtBranch.objNo.Text.Trim(), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }

                    #region 提成也记录日志    2016-10-31
                    if (returnrateOld != returnrateNew)
                    {
                        PubClass.GetOperLog("商品提成修改", "商品[" + this.txtItemNo.Text.Trim() + "]提成数值" + dtItemOld.Rows[0]["return_rate"].ToString().Trim() + "，修改为" + txtRate.Text.Trim(), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");

                    }
                    #endregion

                    // Each checkbox logs only on a real transition: checked against a stored "0",
                    // or unchecked against a stored "1". Any other stored value writes nothing.
                    if (ckChangePrice.Checked)
                    {
                        if (strChgFlag == "0")
                        {
                            PubClass.GetOperLog("商品允许前台议价", "商品[" + this.txtItemNo.Text.Trim() + "]商品允许前台议价，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strChgFlag == "1")
                        {
                            PubClass.GetOperLog("商品允许前台议价", "商品[" + this.txtItemNo.Text.Trim() + "]商品允许前台议价，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (ckStock.Checked)
                    {
                        if (strStock == "0")
                        {
                            PubClass.GetOperLog("商品管理库存", "商品[" + this.txtItemNo.Text.Trim() + "]商品管理库存参数，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strStock == "1")
                        {
                            PubClass.GetOperLog("商品管理库存", "商品[" + this.txtItemNo.Text.Trim() + "]商品管理库存参数，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                        // This entry is logged against the stock table. Clearing hidDelStock here
                        // means the next save will not clear stock again.
                        if (hidDelStock.Text.Trim() == "1")
                        {
                            PubClass.GetOperLog("商品管理库存", "商品[" + this.txtItemNo.Text.Trim() + "]商品管理库存参数，修改为不启用且删除此商品的库存记录", "U", this.txtItemNo.Text.Trim(), "t_im_branch_stock", "后台数据库日志");
                            hidDelStock.Text = "";
                        }
                    }

                    if (ckDiscount.Checked)
                    {
                        if (strDisCount == "0")
                        {
                            PubClass.GetOperLog("商品前台折扣", "商品[" + this.txtItemNo.Text.Trim() + "]商品前台折扣参数，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strDisCount == "1")
                        {
                            PubClass.GetOperLog("商品前台折扣", "商品[" + this.txtItemNo.Text.Trim() + "]商品前台折扣参数，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (ckFocus.Checked)
                    {
                        if (strFocsus == "0")
                        {
                            PubClass.GetOperLog("商品是否关注", "商品[" + this.txtItemNo.Text.Trim() + "]商品是否关注参数，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strFocsus == "1")
                        {
                            PubClass.GetOperLog("商品是否关注", "商品[" + this.txtItemNo.Text.Trim() + "]商品是否关注参数，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }

                    if (ckIsMilk.Checked)
                    {
                        if (strIsMilk != true)
                        {
                            PubClass.GetOperLog("商品是否奶粉", "商品[" + this.txtItemNo.Text.Trim() + "]商品是否奶粉参数，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strIsMilk != false)
                        {
                            PubClass.GetOperLog("商品是否奶粉", "商品[" + this.txtItemNo.Text.Trim() + "]商品是否奶粉参数，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (ckHigh.Checked)
                    {
                        if (strHighValue == "0")
                        {
                            PubClass.GetOperLog("商品是否高值", "商品[" + this.txtItemNo.Text.Trim() + "]商品是否高值参数，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strHighValue == "1")
                        {
                            PubClass.GetOperLog("商品是否高值", "商品[" + this.txtItemNo.Text.Trim() + "]商品是否高值参数，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (ckPromotionFlag.Checked)
                    {
                        if (strPromotion == "N")
                        {
                            PubClass.GetOperLog("商品是否促销", "商品[" + this.txtItemNo.Text.Trim() + "]商品是否促销参数，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strPromotion == "Y")
                        {
                            PubClass.GetOperLog("商品是否促销", "商品[" + this.txtItemNo.Text.Trim() + "]商品是否促销参数，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }

                    if (ckPoint.Checked)
                    {
                        if (strVipPoint == "0")
                        {
                            PubClass.GetOperLog("商品管理积分", "商品[" + this.txtItemNo.Text.Trim() + "]商品管理积分参数，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strVipPoint == "1")
                        {
                            PubClass.GetOperLog("商品管理积分", "商品[" + this.txtItemNo.Text.Trim() + "]商品管理积分参数，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (ckPresentPrice.Checked)
                    {
                        if (strGift == "0")
                        {
                            PubClass.GetOperLog("商品前台赠送", "商品[" + this.txtItemNo.Text.Trim() + "]商品前台赠送参数，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strGift == "1")
                        {
                            PubClass.GetOperLog("商品前台赠送", "商品[" + this.txtItemNo.Text.Trim() + "]商品前台赠送参数，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (ckBranchPrice.Checked)
                    {
                        if (strBranchPrice == "0")
                        {
                            PubClass.GetOperLog("商品分店变价", "商品[" + this.txtItemNo.Text.Trim() + "]商品分店变价参数，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strBranchPrice == "1")
                        {
                            PubClass.GetOperLog("商品分店变价", "商品[" + this.txtItemNo.Text.Trim() + "]商品分店变价参数，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (ckBaseSnFlag.Checked)
                    {
                        if (strBaseFlag == "0")
                        {
                            PubClass.GetOperLog("商品序列号管理", "商品[" + this.txtItemNo.Text.Trim() + "]商品序列号管理参数，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strBaseFlag == "1")
                        {
                            PubClass.GetOperLog("商品序列号管理", "商品[" + this.txtItemNo.Text.Trim() + "]商品序列号管理参数，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (ckTryflag.Checked)
                    {
                        if (strTryflag == "0")
                        {
                            PubClass.GetOperLog("商品试用品", "商品[" + this.txtItemNo.Text.Trim() + "]商品试用品参数，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strTryflag == "1")
                        {
                            PubClass.GetOperLog("商品试用品", "商品[" + this.txtItemNo.Text.Trim() + "]商品试用品参数，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    // Only the new flag is translated to text, for "0", "1" and "2". The old value
                    // goes into the log as its raw code.
                    if (ddlSaleFlag.SelectedValue.Trim() != strSaleFlagOld)
                    {
                        string strsaleflag = string.Empty;
                        if (ddlSaleFlag.SelectedValue.Trim() == "0")
                        {
                            strsaleflag = "正常";
                        }
                        else if (ddlSaleFlag.SelectedValue.Trim() == "1")
                        {
                            strsaleflag = "停售";
                        }
                        else if (ddlSaleFlag.SelectedValue.Trim() == "2")
                        {
                            strsaleflag = "淘汰";
                        }
                        PubClass.GetOperLog("商品状态修改", "商品[" + this.txtItemNo.Text.Trim() + "]状态" + strSaleFlagOld + "，修改为" + strsaleflag, "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (ddMilkStage.SelectedValue.Trim() != strMilkStage)
                    {
                        string strstratge = ddMilkStage.SelectedValue;
                        PubClass.GetOperLog("商品奶粉阶段属性修改", "商品[" + this.txtItemNo.Text.Trim() + "]状态" + strMilkStage + "，修改为" + strstratge, "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    // B, P and F map to text names. The stored stock type is logged as its raw
                    // code.
                    if (ddlListStockType.SelectedValue.Trim() != strstock_type)
                    {
                        string strstocktype = string.Empty;
                        if (ddlListStockType.SelectedValue.Trim() == "B")
                        {
                            strstocktype = "标准";
                        }
                        else if (ddlListStockType.SelectedValue.Trim() == "P")
                        {
                            strstocktype = "批次";
                        }
                        else if (ddlListStockType.SelectedValue.Trim() == "F")
                        {
                            strstocktype = "服装";
                        }
                        PubClass.GetOperLog("库管标示修改", "商品[" + this.txtItemNo.Text.Trim() + "]状态" + strstock_type + "，修改为" + strstocktype, "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (ckVipMarkPercentageCompute.Checked)
                    {
                        if (strVipMarkPercentage == "0")
                        {
                            PubClass.GetOperLog("商品会员营销提成计算", "商品[" + this.txtItemNo.Text.Trim() + "]商品会员营销提成计算参数，修改为启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    else
                    {
                        if (strVipMarkPercentage == "1")
                        {
                            PubClass.GetOperLog("商品会员营销提成计算", "商品[" + this.txtItemNo.Text.Trim() + "]商品会员营销提成计算参数，修改为不启用", "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                        }
                    }
                    if (ddlItemType.SelectedValue.Trim() != strCombSta)
                    {
                        PubClass.GetOperLog("商品类型修改", "商品[" + this.txtItemNo.Text.Trim() + "]商品类型" + strCombSta + "，修改为" + ddlItemType.SelectedValue.Trim(), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }


                }
                #region 供应商价格修改写日志
                if (!string.IsNullOrEmpty(supPriceLog))
                {
                    //记录详细是供应商价格修改的原值和新值
                    string[] strEventslogre = supPriceLog.Split('。');
                    for (int i = 0; i < strEventslogre.Length; i++)
                    {
                        if (strEventslogre[i].Trim() != "")
                        {
                            PubClass.GetOperLog("供应商价格修改", "商品[" + this.txtItemNo.Text.Trim() + "]修改供应商" + strEventslogre[i], "U",
                            this.txtItemNo.Text.Trim(), "t_bd_supcust_item", "后台数据库日志");
                        }
                    }
                }
                #endregion

                #region 同步机构价格并记录价格修改日志
                // With item_price_Info at "1", every price on the model is written through
                // UpdateAllPrice first. Each of the 18 prices that differs from the stored row
                // then gets its own log record.
                if (PubClass.GetSystemValue("item_price_Info").Equals("1"))
                {
                    PCBranchPriceBll branchPriceBll = new PCBranchPriceBll();
                    t_pc_branch_price branchPrice = new t_pc_branch_price();
                    branchPrice.item_no = model.item_no;
                    branchPrice.price = model.price;
                    branchPrice.base_price = model.base_price;
                    branchPrice.sale_price = model.sale_price;
                    branchPrice.scheme_price = model.scheme_price;
                    branchPrice.vip_price = model.vip_price;
                    branchPrice.vip_price2 = model.vip_price2;
                    branchPrice.vip_price3 = model.vip_price3;
                    branchPrice.vip_price4 = model.vip_price4;
                    branchPrice.vip_price5 = model.vip_price5;
                    branchPrice.base_price1 = model.base_price1;
                    branchPrice.base_price2 = model.base_price2;
                    branchPrice.base_price3 = model.base_price3;
                    branchPrice.base_price4 = model.base_price4;
                    branchPrice.base_price5 = model.base_price5;
                    branchPrice.base_price6 = model.base_price6;
                    branchPrice.base_price7 = model.base_price7;
                    branchPrice.base_price8 = model.base_price8;
                    branchPriceBll.UpdateAllPrice(branchPrice);

                    if (SIString.TryDec(dtItemOld.Rows[0]["price"]) != branchPrice.price)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将进价从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["price"]), branchPrice.price), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["sale_price"]) != branchPrice.sale_price)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将零售价从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["sale_price"]), branchPrice.sale_price), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["base_price"]) != branchPrice.base_price)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将批发价从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["base_price"]), branchPrice.base_price), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["scheme_price"]) != branchPrice.scheme_price)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将配送价从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["scheme_price"]), branchPrice.scheme_price), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["vip_price"]) != branchPrice.vip_price)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将会员价从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["vip_price"]), branchPrice.vip_price), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["vip_price2"]) != branchPrice.vip_price2)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将会员价2从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["vip_price2"]), branchPrice.vip_price2), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["vip_price3"]) != branchPrice.vip_price3)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将会员价3从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["vip_price3"]), branchPrice.vip_price3), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["vip_price4"]) != branchPrice.vip_price4)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将会员价4从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["vip_price4"]), branchPrice.vip_price4), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["vip_price5"]) != branchPrice.vip_price5)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将会员价5从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["vip_price5"]), branchPrice.vip_price5), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["base_price1"]) != branchPrice.base_price1)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将批发价1从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["base_price1"]), branchPrice.base_price1), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["base_price2"]) != branchPrice.base_price2)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将批发价2从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["base_price2"]), branchPrice.base_price2), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["base_price3"]) != branchPrice.base_price3)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将批发价3从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["base_price3"]), branchPrice.base_price3), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["base_price4"]) != branchPrice.base_price4)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将批发价4从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["base_price4"]), branchPrice.base_price4), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["base_price5"]) != branchPrice.base_price5)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将批发价5从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["base_price5"]), branchPrice.base_price5), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["base_price6"]) != branchPrice.base_price6)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将批发价6从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["base_price6"]), branchPrice.base_price6), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["base_price7"]) != branchPrice.base_price7)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将批发价7从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["base_price7"]), branchPrice.base_price7), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                    if (SIString.TryDec(dtItemOld.Rows[0]["base_price8"]) != branchPrice.base_price8)
                    {
                        PubClass.GetOperLog("商品价格修改", string.Format("将批发价8从 {0} 调整为 {1} ", SIString.TryStr(dtItemOld.Rows[0]["base_price8"]), branchPrice.base_price8), "U", this.txtItemNo.Text.Trim(), "t_bd_item_info", "后台数据库日志");
                    }
                }
                #endregion
                BindBranchList(this.txtItemNo.Text.ToString());
            }
            else//新增
            {
                // The model's item number is upper-cased before the existence check, so a
                // lower-case entry is checked and inserted as upper case.
                model.item_no = model.item_no.ToUpper();

                // A non-zero return stops the insert. Codes 1, 2 and 3 give the messages for the
                // item file, additional barcodes and new-item requests. Any other non-zero code
                // returns with only the focus change.
                int ireturn = _objItemInfoBll.ExistItem(model.item_no);
                if (ireturn != 0)
                {
                    if (ireturn == 1)
                    {
                        Alert("该货号在商品档案中已经存在，请重新输入或进行自采申请处理！", this.Page);
                    }
                    else if (ireturn == 2)
                    {
                        Alert("该货号在附加条码中已经存在，请重新输入或进行自采申请处理！", this.Page);
                    }
                    else if (ireturn == 3)
                    {
                        Alert("该货号在新品申请单中已经存在，请重新输入或进行自采申请处理！", this.Page);
                    }
                    this.txtItemNo.Focus();
                    return;
                }


                _objItemInfoBll.InsertItem(model, this.txtItemNo.Text.Trim());
                #region 20170612 修改价格之后同步到商城
                // This is the same push as in the update branch, sent after the insert. A failure
                // only alerts and leaves the new item in place.
                if (cbxuploadwxshop.Checked == true)
                {
                    string shopid = CommonBLL.GetSystemValue("wx_shopid");
                    bool bDebugCode = (CommonBLL.GetSystemValue("member_code_test", "false") == "true");
                    string url = string.Empty;
                    if (bDebugCode)
                    {
                        url = "https://teststore.mallapi.example/OperAtion/C?operation=PushItemInfo&shopid=" + shopid;
                    }
                    else
                    {
                        url = "https://store.mallapi.example/OperAtion/C?operation=PushItemInfo&shopid=" + shopid;
                    }

                    wxshop_item_info wxshop_item_model = new wxshop_item_info();
                    wxshop_item_model.item_no = model.item_no;
                    wxshop_item_model.item_name = model.item_name;
                    wxshop_item_model.item_oldprice = model.sale_price;
                    wxshop_item_model.item_price = model.sale_price;
                    wxshop_item_model.item_mprice = model.vip_price;
                    wxshop_item_model.brandno = model.item_brand;
                    wxshop_item_model.branch_no = "0000"; ;   //接点编号
                    wxshop_item_model.item_spec = model.item_size;
                    wxshop_item_model.item_subno = model.item_subno;
                    wxshop_item_model.item_unit = model.unit_no;
                    wxshop_item_model.overitemtype = "0";
                    wxshop_item_model.type_no = model.item_clsno;
                    wxshop_item_model.type_name = "";

                    string json = JsonConvert.SerializeObject(wxshop_item_model);
                    string ret = RequestToOnline(url, null, "POST", "application/json", json, 2000);
                    if (ret != "ok")
                    {
                        Alert("同步微商城失败，请稍后重试,原因：" + ret, this.Page);
                    }
                }
                #endregion
            }
            #endregion
            #region 自定义编码修改
            // Custom codes 7 to 9 are added to base code sets S7 to S9 only when their field is
            // visible and the value is not blank.
            if (model != null)
            {
                if (txtProCode7.Visible == true)
                {
                    if (!string.IsNullOrWhiteSpace(model.pro_code7))
                        _objBaseCodeBll.GenerateBaseCode("S7", model.pro_code7);
                }
                if (txtProCode8.Visible == true)
                {
                    if (!string.IsNullOrWhiteSpace(model.pro_code8))
                        _objBaseCodeBll.GenerateBaseCode("S8", model.pro_code8);
                }
                if (txtProCode9.Visible == true)
                {
                    if (!string.IsNullOrWhiteSpace(model.pro_code9))
                        _objBaseCodeBll.GenerateBaseCode("S9", model.pro_code9);
                }
            }
            #endregion

            #region 20160930
            //代销、促销、联营把折扣商品的子商品状态进行修改

            string itemno = this.txtItemNo.Text.Trim();
            // This applies only to combine_sta "4". A sale flag other than "0" is passed down to
            // the child items for the login branch. Stock type B or P is copied to them, and other
            // stock types are left as they are.
            if (!string.IsNullOrEmpty(model.combine_sta) && model.combine_sta == "4")
            {
                string strSaleFlag = this.ddlSaleFlag.SelectedValue.Trim();
                string strOperBranch = GVar.LoginBranchNo.Trim();
                if (strSaleFlag != "0")   //同步修改子商品
                {
                    ItemOutBll outBll = new ItemOutBll();
                    outBll.UpdateCombineItemSaleFlag(strOperBranch, itemno, strSaleFlag, "1");
                }

                //同步商品库管
                string strStock = this.ddlListStockType.SelectedValue;
                if (strStock == "B" || strStock == "P")
                {
                    _objItemInfoBll.UpdateStockTypForComb4(itemno, strStock);
                }
            }
            #endregion
            if (PubClass.GetSystemValue("item_price_Info").Equals("1") == false)
            {

                #region 禁用价格控制控
                this.txtPrice.Enabled = false;
                this.txtSalePrice.Enabled = false;
                this.txtBasePrice.Enabled = false;
                this.txtVipPrice.Enabled = false;
                this.txtSchemePrice.Enabled = false;
                this.txtMlRate.Enabled = false;
                #endregion
            }

            // The saved item number is locked and the supplier grid is rebound and snapshotted.
            // Whichever reset path follows, the page then starts from the saved state.
            this.txtItemNo.Enabled = false;
            this.btn1AuxiliaryAttributes.Enabled = true;//副属性
            this.btn1Supcust.Enabled = true;
            BindSupList(this.txtItemNo.Text.Trim());
            dtSupStar = gvSupList.DtSource;
            // Quick add runs only when no button state is set, the title is the new-item title and
            // the batch-add box is checked. A checked cbxAdd2 with an item number copies the
            // current item into a new form; otherwise the form is cleared.
            if (hidBtnState.Value == "" && strTitle == "新增商品" && cbxAdd.Checked == true)//快速新增按钮没有启用&& 新增 && 批量新增打勾
            {
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "popscript", "<script>alert('保存成功!');</script>", false);
                if (cbxAdd2.Checked == true && txtItemNo.Text.Trim() != "")
                {
                    CopyAdd();
                    txtItemNo.Focus();
                    cbxAdd.Enabled = true;
                    strTitle = "新增商品";
                }
                else
                {
                    AddNewToControl();
                }
                // Returning here skips the button-state switch and every later step of this
                // method.
                return;//必须在此返回
            }
            else
            {
                // The button state decides what happens after saving. "add" opens a blank form and
                // "copy" copies this item, each with a success alert. "close" closes the form
                // without an alert. The default puts the item number in hidItem, so the next save
                // takes the update path.
                switch (hidBtnState.Value)
                {
                    case "add":
                        btnInsert_Click(sender, e);
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "popscript", "<script>alert('保存成功!');</script>", false);
                        txtItemNo.Focus();
                        break;
                    case "copy":
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "popscript", "<script>alert('保存成功!');</script>", false);
                        btnCopy_Click(sender, e);
                        txtItemNo.Focus();
                        break;
                    case "close":
                        btnClose_Click(sender, e);
                        break;
                    default:
                        this.hidItem.Value = this.txtItemNo.Text.Trim();
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "popscript", "<script>alert('保存成功!');</script>", false);
                        break;
                }
            }

            HisSave.Value = "0";//保存后设置为可以保存


            #region 20140904  如果是批次转标准，将库存的批次信息转为标准信息。empty201409121001
            // The batch-to-standard conversion runs only when the stored stock type was "P", the
            // new one is "B" and item_batch2base is "1". strBaseBefore is set only on updates, so
            // new items never reach it.
            if (!string.IsNullOrEmpty(strBaseBefore) &&
                strBaseBefore.Equals("P") &&
                model.stock_type.Equals("B") &&
                PubClass.GetSystemValue("item_batch2base").Equals("1"))
            {
                convertStockTypeFromBatchToBase(model);
                strBaseBefore = string.Empty;
            }
            #endregion

        }
        catch (Exception ex)
        {
            // The exception text is JavaScript-encoded before it goes into the alert script. Only
            // failures after the try begins land here.
            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "popscript0", "<script>alert('保存失败!" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>", false);
        }
    }
}
