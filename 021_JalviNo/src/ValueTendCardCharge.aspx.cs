/*
 * Edits a member item conversion sheet. The user picks a member, which fills a dropdown with that
 * member's items and their remaining counts. The user then picks the source item and the quantity
 * to move out, and fills a grid with target items. Save sends the header and the grid rows to
 * RMTendVipInfoBll, inserting when txtSheetNO is empty and updating otherwise; approve and delete
 * act on the sheet number shown. HIsApporve mirrors the loaded approve flag, HMaxQty holds the
 * source item's remaining count, and HIsChange is set to "1" after edits and reset to "0" after a
 * load, save or delete.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.MODEL;
using System.Collections.Generic;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;

public partial class ProCode_Vip_ValueTendCardCharge : BasePage
{
    /// <summary>
    /// Member lookup, used only by LoadItem to turn the picked card id into a card record.
    /// </summary>
    RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    /// <summary>
    /// Business object behind every sheet read, write, approve and delete on this page, and behind
    /// the per-member item balances.
    /// </summary>
    RMTendVipInfoBll tend = new RMTendVipInfoBll();

    /// <summary>
    /// Sheet type code passed to insert, update and approve, so all sheets saved here share it.
    /// </summary>
    private const string _transNo = "CV";
    /// <summary>
    /// Used only to check whether the operator's area contains branch "0000" before saving.
    /// </summary>
    BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            // An empty sheet number means a new sheet: stamp the operator and time, and bind the
            // empty detail template that GetFillTendDetailInfo returns for "".
            if (string.IsNullOrEmpty(txtSheetNO.Text.Trim()))
            {
                txtOper.Text = GVar.OperId;
                txtOperTime.Text = System.DateTime.Now.ToString();
                DataTable dt = tend.GetFillTendDetailInfo("");
                gvTendItemList.DtSource = dt;

                gvTendItemList.DataTableBing();
            }
            else
            {
                LoadData();
            }
        }
        // Set on every request, postbacks included, so the member picker always carries
        // btnLoadItem's client id; btnLoadItem_Click then loads the picked member's items.
        this.txtUcVipID.HidButtonID = btnLoadItem.ClientID;
    }
    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnLoad_Click(object sender, EventArgs e)
    {
        // Reloads the sheet named in txtSheetNO; the form now matches the stored sheet, so the
        // change flag is cleared.
        LoadData();
        this.HIsChange.Value = "0";
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    private void LoadData()
    {
        // Does nothing when the sheet number is blank, so callers can invoke it after a failed
        // insert without clearing the form.
        string SheetNO = txtSheetNO.Text.Trim();
        if (!string.IsNullOrEmpty(SheetNO))
        {
            t_rm_tend_vip_conver_master Tendinfo = tend.GetFillTendInfo(SheetNO);
            txtSheetNO.Text = Tendinfo.sheet_no;
            txtOper.Text = Tendinfo.oper_id;
            txtOperTime.Text = Tendinfo.oper_date.ToString();
            txtVipNO.Value = Tendinfo.card_no;
            txtUcVipID.objNo.Text = Tendinfo.card_id;

            // The dropdown must be rebound for this member before its SelectedValue is set,
            // otherwise the stored ori_item_no has no matching item to select.
            GetOriItem(Tendinfo.card_id, Tendinfo.card_no);//获取转换的项目

            ddlOriItem.SelectedValue = Tendinfo.ori_item_no;
           
            txtOriQty.Text = Tendinfo.ori_qty.ToString();
            txtSalePrice.Text = Tendinfo.sale_price.ToString();

            txtOriAmt.Text = Tendinfo.sheet_amt.ToString();
            txtComments.Text = Tendinfo.comments;
            HIsApporve.Value = Tendinfo.approve_flag;

            DataTable dt = tend.GetFillTendDetailInfo(Tendinfo.sheet_no);
            gvTendItemList.DtSource = dt;

            gvTendItemList.DataTableBing();
            // A stored sheet keeps its member, so the member picker is always locked once a sheet
            // is loaded.
            this.txtUcVipID.ctlEnabled = false;
            // Approve flag "1" locks every input and button and shows the approver and the time;
            // any other value unlocks editing, approving and deleting.
            if (Tendinfo.approve_flag.Equals("1"))
            {
                this.txtComments.Enabled = false;
                gvTendItemList.Enabled = false;
                this.ApproveDiv.Visible = true;
                ddlOriItem.Enabled = false;
                txtApporve.Text = Tendinfo.confirm_man;
                txtApporveTime.Text = Tendinfo.work_date.ToString();

                txtOriQty.Enabled = false;
                btnSave.Disabled = true;
                btnApprove.Disabled = true;
                btnDelete.Disabled = true;
            }
            else
            {
                txtComments.Enabled = true;
                btnApprove.Disabled = false;
                this.ApproveDiv.Visible = false;
                gvTendItemList.Enabled = true;
                btnSave.Disabled = false;
                btnApprove.Disabled = false;
                btnDelete.Disabled = false;
            }

        }
    }

    /// <summary>
    /// Fills the source item dropdown with the member's items, showing item_name and using item_no
    /// as the value; LoadData and LoadItem bind it the same way.
    /// </summary>
    private void GetOriItem(string CardID, string CardNO)
    {
        var tendIteminfo = tend.GetTendVipInfoList(CardID, CardNO);
        ddlOriItem.DataSource = tendIteminfo;
        ddlOriItem.DataTextField="item_name";
        ddlOriItem.DataValueField="item_no";

        ddlOriItem.DataBind();

    }

   
    /// <summary>
    /// 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // Resets the form for a new sheet: clears the sheet number, member, amounts and dropdown,
        // and leaves Save as the only active button, because approve and delete need a saved sheet
        // number.
        this.txtUcVipID.ctlEnabled = true;
      
        this.txtComments.Enabled = true;
        this.btnSave.Disabled = false;
        gvTendItemList.Enabled = true;

        ddlOriItem.Enabled = true;
        ddlOriItem.Items.Clear();

        txtSheetNO.Text = "";
        this.txtUcVipID.objNo.Text = "";
        this.txtUcVipID.objName.Text = "";
        this.txtVipNO.Value = "";
        this.txtApporve.Text = "";
        this.txtApporveTime.Text = "";
      
        this.txtComments.Text = "";
        this.txtOriQty.Text = "";
      
        this.txtSalePrice.Text = "";     
      
        this.txtOriAmt.Text = "";
        HIsApporve.Value = "";
        this.ApproveDiv.Visible = false;

        this.btnSave.Disabled = false;
        this.ApproveDiv.Disabled = true;
        this.btnApprove.Disabled = true;
        this.btnDelete.Disabled = true;
      
        // Empties the detail grid so no rows from the previous sheet are saved into the new one.
        this.gvTendItemList.ResetEmptyData();
    }
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Validation runs in order and stops at the first failure: a member is picked, a source
        // item is chosen, the quantity is a positive number, and the sheet is not approved.
        string CardId = txtUcVipID.objNo.Text.Trim();
        string CardNO = txtVipNO.Value.Trim();
        if (string.IsNullOrEmpty(CardId) || string.IsNullOrEmpty(CardNO))
        {
            Alert("请选择一名会员！", this.Page);
            return;
        }
        if (string.IsNullOrEmpty(ddlOriItem.SelectedValue))
        {
            Alert("请选择要转出的项目！", this.Page);
            return;
        }
        decimal s = 0;
        if (!decimal.TryParse(txtOriQty.Text, out s))
        {
            Alert("转入数量必须为数字！", this.Page);
            return;
        }
        if (s<=0)
        {
            Alert("转出次数必须大于0！", this.Page);
            return;
        }
        if (this.HIsApporve.Value.Equals("1"))
        {
            Alert("已审核单据不能再保存！", this.Page);
            return;
        }
        
        // The remaining count is read again from storage rather than from HMaxQty. With limit_qty
        // 5, a quantity of 6 is refused, and so is any quantity when the item no longer exists for
        // this member.
        t_rm_tend_vip_info oriItem = tend.GetTendVipInfo(CardId, CardNO, ddlOriItem.SelectedValue);
        if (oriItem == null || s > SIString.TryInt(oriItem.limit_qty))
        {
            Alert("转出次数不能大于剩余次数！", this.Page);
            return;
        }

        // An area operator logged in at branch "0000" cannot save when their area does not contain
        // "0000".
        if (GVar.IsAreaOper && !_objBranchBll.ExistBranchArear(GVar.CBranchAearNo, "0000") && GVar.LoginBranchNo.Trim().Equals("0000"))
        {
            RegisterJs2("SHOW1", "alert('当前区域不包含总部，请选择分店登录！')", this.Page);
            return;
        }      

        try
        {
            // Builds the header from the form. The approve flag always starts at "0", and the
            // confirmer and sales fields start empty; sheet_amt comes from txtOriAmt as already
            // computed on the page.
            t_rm_tend_vip_conver_master info = new t_rm_tend_vip_conver_master();
            info.card_id = CardId;
            info.card_no = CardNO;
            info.oper_date = System.DateTime.Now;
            info.oper_id = GVar.OperId;
            info.branch_no = GVar.LoginBranchNo;
            info.comments = txtComments.Text.Trim();
            info.work_date = System.DateTime.Now;
            info.confirm_man = "";
            info.ori_item_no = ddlOriItem.SelectedValue;
            info.ori_qty = SIString.TryDec(txtOriQty.Text);//转出次数
            info.sheet_amt = SIString.TryDec(txtOriAmt.Text);
            info.remain_qty = 0;
            info.sale_price = SIString.TryDec(txtSalePrice.Text);
            info.sale_man_id = "";
            info.print_num = 0;
            info.approve_flag = "0";

            List<t_rm_tend_vip_conver_detail> DetailList = new List<t_rm_tend_vip_conver_detail>();
            // Only rows with a non-empty item_no and both num1 and real_qty above zero are kept.
            // This also drops the blank trailing row the grid keeps for entry.
            foreach (DataRow row in gvTendItemList.DtSource.Rows)
            {
                if (row != null)
                {

                    t_rm_tend_vip_conver_detail detail = new t_rm_tend_vip_conver_detail();

                    detail.item_no = SIString.TryStr(row["item_no"]).Trim();
                    detail.real_qty = SIString.TryDec(row["real_qty"],0);
                    detail.num1 = SIString.TryDec(row["num1"], 0);
                    detail.sale_price = SIString.TryDec(row["sale_price"], 0);
                    detail.other_amt = SIString.TryDec(row["other_amt"]);
                    detail.comments = SIString.TryStr(row["comments"]).Trim();

                    if (!string.IsNullOrEmpty(detail.item_no))
                    {
                        if (detail.num1 > 0 && detail.real_qty > 0)
                        {
                            DetailList.Add(detail);
                        }
                    }
                }
            }

            // A sheet with no valid target rows is refused before anything is written.
            if (DetailList.Count <= 0)
            {
                Alert("没有单据内容！", this.Page); return;
            }
                    try
                    {
                        // An empty sheet number means insert: the number returned by
                        // InFillTendInfo is written back to the form only when it is non-empty.
                        // Otherwise the sheet is updated under its existing number.
                        if (string.IsNullOrEmpty(txtSheetNO.Text.Trim()))
                        {
                            string ret = tend.InFillTendInfo(_transNo, info, DetailList);
                            if (!string.IsNullOrEmpty(ret))
                            {
                                Alert("保存成功", this.Page);
                                txtSheetNO.Text = ret;
                            }
                        }
                        else
                        {
                            info.sheet_no = txtSheetNO.Text;
                            tend.UpFillTendInfo(_transNo, info, DetailList);

                            Alert("保存成功", this.Page);

                        }

                        // Reloading from storage refreshes the grid and the button state from what
                        // was saved, and clears the change flag.
                        LoadData();
                        this.HIsChange.Value = "0";
                    }
                    catch (Exception ex)
                    {
                        Alert("保存失败:" + ex.Message, this.Page);
                    }
                }
        catch (Exception err)
        {

            Alert("保存失败" + err.Message, this.Page); return;
        }
    
    }

    /// <summary>
    /// 审核
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnApprove_Click(object sender, EventArgs e)
    {
        // Approval needs a saved sheet number and an unapproved sheet; the form is reloaded only
        // when AppTendSheet returns true, which then shows the approved, locked state.
        if (string.IsNullOrEmpty(txtSheetNO.Text))
        {
            Alert("找不到单号！", this.Page); return;
        }
        if (this.HIsApporve.Value.Equals("1"))
        {
            Alert("已审核单据不能再审核！", this.Page);
            return;
        }
        if (tend.AppTendSheet(_transNo, txtSheetNO.Text, GVar.OperId))
        {
            LoadData();
        }
    }
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(txtSheetNO.Text))
        {
            Alert("找不到单号！", this.Page); return;
        }
        // Checks the page's copy of the flag first, then the stored one, so a sheet approved in
        // another session is still refused.
        if (this.HIsApporve.Value.Equals("1"))
        {
            Alert("已审核单据不能删除！", this.Page);
            return;
        }
        if (tend.IsSheetNOApprove(txtSheetNO.Text.Trim()))
        {
            Alert("已审核单据不能删除！", this.Page);
            return;
        }
        // After a successful delete the form returns to the same blank state btnAdd_Click
        // produces, and the change flag is cleared.
        if (tend.DelTendSheetNO(txtSheetNO.Text))
        {
            Alert("删除成功！", this.Page);

            txtUcVipID.ctlEnabled = true;
          
            txtComments.Enabled = true;
            gvTendItemList.Enabled = true;

            ddlOriItem.Enabled = true;
            ddlOriItem.Items.Clear();
            
            txtSheetNO.Text = "";
            txtUcVipID.objNo.Text = "";
            txtUcVipID.objName.Text = "";
            txtVipNO.Value = "";
            txtApporve.Text = "";
            txtApporveTime.Text = "";

            txtComments.Text = "";
            txtOriQty.Text = "";
            txtSalePrice.Text = "";           
           
            txtOriAmt.Text = "";
            HIsApporve.Value = "";
            ApproveDiv.Visible = false;

            btnSave.Disabled = false;
            btnApprove.Disabled = true;
            btnDelete.Disabled = true;
            gvTendItemList.ResetEmptyData();
            HIsChange.Value = "0";
        }
    }
    /// <summary>
    /// 加载项目
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnLoadItem_Click(object sender, EventArgs e)
    {
        // Reads the card id the member picker placed in objNo, loads that member's items, and
        // marks the form as changed.
        string CardID = txtUcVipID.objNo.Text;
        LoadItem(CardID);
        HIsChange.Value = "1";
    }
    private void LoadItem(string CardID)
    {
        // An unknown card id clears the member, the amounts, the dropdown and the grid, so nothing
        // can be saved against it.
        t_rm_vip_info vipInfo = _objVipInfoBll.GetVipInfoByCardID(CardID);

        if (vipInfo == null)
        {
            txtVipNO.Value = "";
            this.txtUcVipID.objNo.Text = "";
            this.txtUcVipID.objName.Text = "";

            txtOriQty.Text = "";
            txtOriAmt.Text = "";
            txtSalePrice.Text = "";
            ddlOriItem.Items.Clear();
            gvTendItemList.ResetEmptyData();
            return;
        }

        // A member with any unapproved sheet cannot start a new one. A sheet number containing
        // "CF" is reported as an unapproved recharge sheet, and any other as an unapproved
        // conversion sheet; the form is then cleared the same way as for an unknown card.
        string unSheetNO = tend.ExistsNoAppTendSheet(vipInfo.card_id, vipInfo.card_no);
        if (!string.IsNullOrEmpty(unSheetNO))
        {
            if (unSheetNO.Contains("CF"))
            {
                Alert("该会员还有未审核【项目充值单】", this.Page);
            }
            else
            {
                Alert("该会员还有未审核的【项目转换单】", this.Page);
            }
            txtVipNO.Value = "";
            this.txtUcVipID.objNo.Text = "";
            this.txtUcVipID.objName.Text = "";

            txtOriQty.Text = "";
            txtOriAmt.Text = "";
            txtSalePrice.Text = "";
            ddlOriItem.Items.Clear();
            gvTendItemList.ResetEmptyData();
            return;
        }

        txtVipNO.Value = vipInfo.card_no;

        var tendIteminfo = tend.GetTendVipInfoList(vipInfo.card_id,vipInfo.card_no);
        ddlOriItem.DataSource = tendIteminfo;
        ddlOriItem.DataTextField = "item_name";
        ddlOriItem.DataValueField = "item_no";

        ddlOriItem.DataBind();

        // After binding, the dropdown's first item is selected, so its remaining count and price
        // fill the quantity, price and amount fields at once.
        GetSelectItemDailes(ddlOriItem.SelectedValue);

        DataTable dt = tend.GetFillTendDetailInfo("");
        gvTendItemList.DtSource = dt;

        gvTendItemList.DataTableBing();
    }
    /// <summary>
    /// gv加载数据绑定
    /// </summary>
    protected void gvTendItemList_Bind()
    {
        // Refreshes the grid totals, then adds one blank row when no row has an empty or null
        // item_no, so there is always exactly one free row for entering a new item.
        ColumnsSetting.SetGeneralColunms(gvTendItemList);
        if (gvTendItemList.DtSource != null)
        {
            gvTendItemList.DataSumRefresh();

            DataRow row = gvTendItemList.DtSource.NewRow();
            DataRow[] dr = gvTendItemList.DtSource.Select("item_no='' or item_no is null ");
            if (dr.Length == 0)
            {
                gvTendItemList.DtSource.Rows.Add(row);
            }
        }
    }
    /// <summary>
    /// 明细部分触发定义事件
    /// </summary>
    /// <param name="sender">引发事件的对象</param>
    /// <param name="e">包含事件数据的对象</param>
    protected void gvTendItemList_CellEdit(object sender, GridViewCellEventArgs e)
    {
        // Handles a single cell edit. Setting e.Cancel rejects the value; on success the grid is
        // rebound and e.BreakNow is set.
        DataRow dr = e.CurrentRow;
        object value = dr[e.ColumnName];
        string strMsg = string.Empty;
        switch (e.ColumnName.ToLower())
        {
            case "item_no":
                // Rejects an item already present in another row, or the same item as the source
                // item, since a conversion cannot target its own source.
                if (ExistsItem(SIString.TryStr(value).Trim(), gvTendItemList.DtSource))
                {
                    Alert("已经存在相同项目编号！", this.Page);
                    e.Cancel = true;
                    return;
                }
                if (value.ToString().Equals(ddlOriItem.SelectedValue))
                    {
                        Alert("不能与转出项目相同 ！", this.Page);
                        e.Cancel = true;
                        return;
                    }

                    // The target item is looked up among the member's own items. If found, its
                    // name and price fill the row; if not, the row's values are zeroed and the
                    // method returns without rebinding.
                    t_rm_tend_vip_info tendinfo = tend.GetTendVipInfo(txtUcVipID.objNo.Text.Trim(), txtVipNO.Value.Trim(), value.ToString());
                    if (tendinfo != null)
                    {
                        dr["item_name"] = tendinfo.item_name;
                        dr["sale_price"] = tendinfo.sale_price;
                    }
                    else
                    {
                        dr["item_name"] = "";
                        dr["real_qty"] = "0";
                        dr["sale_price"] = "0";
                        dr["num1"] = "0";
                        dr["other_amt"] = "0";
                        dr["comments"] = "";
                        if(strMsg.Length>0)
                        {
                            Alert(strMsg , this.Page);
                            e.Cancel = true ;
                        }
                        return;
                    }
                break;
            case "real_qty":
                {
                    int n = 0;
                    // The quantity must parse as an int. With sale_price 20 and quantity 3, num1
                    // becomes 60; with txtOriAmt 100, other_amt becomes 100 - 60 = 40.
                    if (int.TryParse(value.ToString(), out n))
                    {
                        decimal saleprice = SIString.TryDec(dr["sale_price"]);

                        decimal sheetamt = saleprice * n;
                        // 计算合计
                        dr["num1"] = sheetamt.ToString();

                        dr["other_amt"] = SIString.TryDec(txtOriAmt.Text) - sheetamt;
                    }
                    else
                    {
                        Alert("输入有效数量！", this.Page); e.Cancel = true; return;
                    }
                }
                break;
        }

        // Keeps the blank entry row invariant from gvTendItemList_Bind after the edit, then
        // rebinds the grid.
        this.HIsChange.Value = "1";

        if (gvTendItemList.DtSource != null)
        {
            DataRow row = gvTendItemList.DtSource.NewRow();
            DataRow[] rows = gvTendItemList.DtSource.Select("item_no='' or item_no is null ");
            if (rows.Length == 0)
            {
                gvTendItemList.DtSource.Rows.Add(row);
            }
        }
        gvTendItemList.DataTableBing(); 
        e.BreakNow = true;
     
    }
    /// <summary>
    /// 判断列表中是否已存在主键相同的记录
    /// </summary>
    /// <param name="ItemNO">主键</param>
    /// <param name="dt"></param>
    /// <returns>比较重复则返回true</returns>
    private bool ExistsItem(string ItemNO, DataTable dt)
    {
        // The edited row already holds the new item_no, so one match is expected; only more than
        // one match means another row has it. A null table counts as no duplicate, and quotes are
        // doubled so the filter expression stays valid.
        if (dt != null)
        {
            DataRow[] dr = gvTendItemList.DtSource.Select(
                string.Format(" item_no = '{0}'", ItemNO.Replace("'", "''")));
            return dr.Length > 1;
        }
        return false;
    }
    /// <summary>
    /// 选择不同充值项目变更相关数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlOriItem_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Switching the source item reloads its count, price and amount and clears the target
        // grid.
        string itemno = ddlOriItem.SelectedValue;

        GetSelectItemDailes(itemno);
    }
    /// <summary>
    /// 字段对应的数据
    /// </summary>
    /// <param name="itemno"></param>
    private void GetSelectItemDailes(string itemno)
    {
             // With limit_qty 10 and sale_price 8 this sets the quantity to 10, HMaxQty to 10 and
             // the amount to 80, and empties the grid because targets chosen for the old source
             // item no longer apply. When the item is not found, only the three text fields are
             // cleared and HMaxQty keeps its old value.
             t_rm_tend_vip_info item = tend.GetTendVipInfo(txtUcVipID.objNo.Text, txtVipNO.Value, itemno);

            if (item != null)
            {
                txtOriQty.Text = SIString.TryInt( item.limit_qty).ToString();
                HMaxQty.Value = SIString.TryInt(item.limit_qty).ToString();
                txtSalePrice.Text = PubClass.FormatPrice(item.sale_price);//销售价格
                txtOriAmt.Text = PubClass.FormatPrice(item.limit_qty * item.sale_price);//转出次数*售价

                DataTable dt = tend.GetFillTendDetailInfo("");
                gvTendItemList.DtSource = dt;

                gvTendItemList.DataTableBing();
            }
            else
            {
                txtSalePrice.Text = "";
                txtOriQty.Text = "";
                txtOriAmt.Text = "";               
            }
            this.HIsChange.Value = "1";
    }
    protected void txtOriQty_TextChanged(object sender, EventArgs e)
    {
        // Here the quantity must be a whole number no greater than HMaxQty; on either failure the
        // amount is left unchanged. With quantity 4 and price 12.5 the amount becomes 50.
        int s = 0;
        if (!int.TryParse(txtOriQty.Text, out s))
        {
            BasePage.Alert("只能输入整数", this.Page);
            return;
        }
        if (s >SIString.TryDec(HMaxQty.Value))
        {
            BasePage.Alert("转出数量不能大于剩余数量", this.Page);
            return;
        }      
        this.HIsChange.Value = "1";

        txtOriAmt.Text = (SIString.TryDec(txtOriQty.Text) * SIString.TryDec(txtSalePrice.Text)).ToString();
    }
    protected void gvTendItemList_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        // For each data row, finds the item_no column when it is an EditClickCellField and wires
        // that cell's second control, a button, to call GetItem with the member's card id, the
        // card number and the client id of the cell's first control. The loop stops at the grid's
        // column count.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string ItemItemClientID = string.Empty;
            //如果是数据行
            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                if (i >= gvTendItemList.Columns.Count)
                    return;
                IDataField t = gvTendItemList.Columns[i] as IDataField;
                if (null == t)
                {
                    continue;
                }
                if (t.ColName.ToLower() == "item_no" && gvTendItemList.Columns[i] is EditClickCellField)
                {
                    ItemItemClientID = e.Row.Cells[i].Controls[0].ClientID;
                    (e.Row.Cells[i].Controls[1] as System.Web.UI.WebControls.Button).Attributes.Add("onclick", string.Format("GetItem('{0}','{1}','{2}');", txtUcVipID.objNo.Text.Trim(), txtVipNO.Value, ItemItemClientID));
                }
            }
        }
    }
}
