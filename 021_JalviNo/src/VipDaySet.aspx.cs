/*
 * Edits the VIP-day settings: whether a VIP day is on, whether its day is picked from a list or
 * typed as '|'-separated days of the month, which VIP card types take part, and a per-category
 * discount table. ShowInfo reads two system values, pos_vipday_dis ("0" or "1/<mode>/<value>") and
 * pos_vipday_cardtype, sets the radios and enabled states from them, and loads the discount grid
 * through the VIP type business object. The radio handlers keep enabled states in step as choices
 * change. btnCls_Click and btnClsDelete_Click edit the grid's DataTable in memory, and
 * btnSave_Click writes both system values and the whole grid back.
 */
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ProCode_Vip_VipDaySet : BasePage
{
    /// <summary>
    /// Loads the discount grid (row count and rows) and saves the rate list; btnSave_Click uses a
    /// separate instance for the card-type existence checks.
    /// </summary>
    private RMVipTypeBll _rmVipTypeBll = new RMVipTypeBll();
    private RMVipSetBll _rmVipSetBll = new RMVipSetBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, postbacks included, so the page's AjaxPro proxies stay
        // available.
        Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipDaySet), base.Page);

        // Controls are filled from stored settings only on first load, so a postback does not
        // overwrite the user's unsaved choices before the event handlers read them.
        if (!Page.IsPostBack)
        {
            ShowInfo();
        }

        // Re-registered on each request, so the grid header script runs again after every
        // postback.
        RegisterJs2("GD", "SetHeader('div_RootHeaderGoods','ctl00_MPContent_gvClsList', 'SheetDetailGoods')", Page);
    }
    public void ShowInfo()
    {
        // The default "0" means no VIP day when the setting is absent; "1/1/15" restores mode 1
        // with list value 15, and "1/2/5|20" restores mode 2 with typed days 5 and 20.
        string st = PubClass.GetSystemValue("pos_vipday_dis", "0");
        string stcardtype = PubClass.GetSystemValue("pos_vipday_cardtype", "");

        string[] data = st.Split('/');
        if (data.Length > 0)
        {
            if (data[0] == "1")
            {
                radVipDayY.Checked = true;
                radVipDayN.Checked = false;

                // Mode and value are restored only when exactly three parts exist, so a stored
                // value that itself contains '/' leaves neither discount radio checked.
                if (data.Length == 3)
                {
                    if (data[1] == "1")
                    {
                        radDiscount1.Checked = true;
                        ddlDay.SelectedValue = data[2];

                        txtVipDayVal.Enabled = false;
                        btnVipDayVal.Enabled = false;
                    }
                    else if (data[1] == "2")
                    {
                        radDiscount2.Checked = true;
                        txtVipDayVal.Text = data[2];

                        ddlDay.Enabled = false;
                    }
                }

                txtVipTypeList.Text = stcardtype;
            }
            else
            {
                // VIP day off: the day, card-type and category inputs and grid editing are all
                // locked.
                txtVipDayVal.Enabled = false;
                btnVipDayVal.Enabled = false;

                ddlDay.Enabled = false;

                txtVipTypeList.Enabled = false;
                btnVipType.Enabled = false;

                radVipDayY.Checked = false;
                radVipDayN.Checked = true;
                btnAllCls.Enabled = false;
                btnSelCls.Enabled = false;
                btnClsDelete.Enabled = false;
                gvClsList.IsEidt = false;
            }
        }

        PagingBase pb = ColumnsSetting.GetPagingModel(gvClsList);
        // Page size equals the total row count, so the whole discount table lands on one page and
        // DtSource holds every row, which btnSave_Click relies on when it writes the full list.
        pb.PageSize = _rmVipTypeBll.GetVipDayDisCount();
        _rmVipTypeBll.GetVipDayDis(pb);
        ColumnsSetting.SetPagingModel(pb, gvClsList);

        gvClsList.DataTableBing();//绑定折扣率表

        // A single row whose second column is "ALL" means one rate for every category, and hidCls
        // is set to match.
        if (gvClsList.DtSource.Rows.Count == 1 && gvClsList.DtSource.Rows[0][1].ToString() == "ALL")
        {
            hidCls.Text = "ALL";
            hidClsName.Text = "全部类别";
        }
        else
        {
            if (gvClsList.DtSource.Rows.Count > 0)
            {
                // Otherwise hidCls gets the second column of the first non-ALL row after sorting
                // by code_id; filtering a copy leaves the grid's own table untouched.
                DataView dv = new DataView(gvClsList.DtSource.Copy(), "code_id<>'ALL'", "code_id", DataViewRowState.CurrentRows);
                DataTable dtv = dv.ToTable();
                if (dtv.Rows.Count > 0)
                {
                    hidCls.Text = dtv.Rows[0][1].ToString();
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole page from the stored settings and reloads the grid, discarding edits made
    /// since the last save.
    /// </summary>
    protected void ddlviptype_SelectedIndexChanged(object sender, EventArgs e)
    {
        ShowInfo();
    }

    public void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (radVipDayY.Checked)
            {
                // TradeVersions "A" turns on server-side checks of the typed days and card types;
                // other versions store the text as entered.
                string version = PubClass.GetSystemValue("TradeVersions");

                if (radDiscount1.Checked)
                {
                    PubClass.SetSystemValue("pos_vipday_dis", "1/1/" + ddlDay.SelectedItem.Value);
                }

                if (radDiscount2.Checked)
                {
                    if (version == "A")//电脑版才有设置会员日
                    {
                        // Each '|'-separated entry must lie in 1..31; for "5|15|32" the 32 fails,
                        // an alert is shown, and the method returns before anything is written.
                        string[] days = txtVipDayVal.Text.Trim().Split('|');
                        if (days.Length > 0)
                        {
                            for (int i = 0; i < days.Length; i++)
                            {
                                decimal d = SIString.TryDec(days[i]);
                                if (d > 31 || d <= 0)
                                {
                                    Alert("以下日期设置为会员日的日期不存在，请重新设置会员日！", Page);
                                    return;
                                }
                            }
                        }
                        PubClass.SetSystemValue("pos_vipday_dis", "1/2/" + txtVipDayVal.Text.Trim());
                    }
                    else
                    {
                        PubClass.SetSystemValue("pos_vipday_dis", "1/2/" + txtVipDayVal.Text.Trim());
                    }
                }

                // Card types are checked after pos_vipday_dis has been written, so a failing type
                // leaves the new day setting stored while the card types and rates keep their old
                // values.
                if (version == "A")//电脑版才有设置会员日
                {
                    string[] types = txtVipTypeList.Text.Trim().Split('|');
                    if (types.Length > 0)
                    {
                        RMVipTypeBll rmvipbll = new RMVipTypeBll();
                        for (int i = 0; i < types.Length; i++)
                        {
                            // "ALL" is accepted in any letter case; every other entry must exist
                            // as a VIP type.
                            if (types[i].ToString().ToUpper() != "ALL" && !rmvipbll.Exists(types[i]))
                            {
                                Alert("参与会员日的会员类别不存在，请重新选择！", Page);
                                return;
                            }
                        }
                    }
                    PubClass.SetSystemValue("pos_vipday_cardtype", txtVipTypeList.Text.Trim());
                }
                else
                {
                    PubClass.SetSystemValue("pos_vipday_cardtype", txtVipTypeList.Text.Trim());
                }

                //保存折扣率

                string rate_list = "";
                // Rows are joined as code$discount with '|' between them: rows (01, 0.90) and (02,
                // 0.85) give "01$0.90|02$0.85", and an empty grid gives an empty string.
                for (int i = 0; i < gvClsList.DtSource.Rows.Count; i++)
                {
                    if (rate_list != "")
                    {
                        rate_list += "|" + gvClsList.DtSource.Rows[i]["code_id"].ToString() + "$" + gvClsList.DtSource.Rows[i]["discount"].ToString();
                    }
                    else
                    {
                        rate_list += gvClsList.DtSource.Rows[i]["code_id"].ToString() + "$" + gvClsList.DtSource.Rows[i]["discount"].ToString();
                    }
                }

                string out_message = "";
                // A non-empty out_message signals that the save failed, and it is shown to the
                // user.
                _rmVipTypeBll.SaveVipDayDis(rate_list, ref out_message);
                if (out_message != "")
                {
                    Alert("保存失败！" + out_message, this.Page);
                }
                else
                {
                    Alert("保存成功！", Page);
                }
            }
            else
            {
                // Turning the VIP day off writes only "0"; the stored card types and rates are
                // left as they were.
                PubClass.SetSystemValue("pos_vipday_dis", "0");

                Alert("保存成功！", Page);
            }
        }
        catch (Exception ex)
        {
            // Any exception ends in an alert showing its message; setting writes made earlier in
            // the same save stay in place.
            Alert("保存异常，异常原因：" + ex.Message.ToString(), Page);
        }
    }

    /// <summary>
    /// Sets the same enabled states ShowInfo sets, and also enables or disables the two discount
    /// radios.
    /// </summary>
    protected void radVipDay_OnCheckedChaged(object sender, EventArgs e)
    {
        if (radVipDayY.Checked)
        {
            radVipDayY.Checked = true;

            // With the day on, which day input is enabled follows whichever discount mode is
            // checked.
            if (radDiscount1.Checked)
            {
                txtVipDayVal.Enabled = false;
                btnVipDayVal.Enabled = false;

                ddlDay.Enabled = true;
            }
            else if (radDiscount2.Checked)
            {
                ddlDay.Enabled = false;

                txtVipDayVal.Enabled = true;
                btnVipDayVal.Enabled = true;
            }

            txtVipTypeList.Enabled = true;
            btnVipType.Enabled = true;
            btnAllCls.Enabled = true;
            btnSelCls.Enabled = true;
            btnClsDelete.Enabled = true;


            radDiscount1.Enabled = true;
            radDiscount2.Enabled = true;
            gvClsList.IsEidt = true;
        }
        else
        {
            txtVipDayVal.Enabled = false;
            btnVipDayVal.Enabled = false;

            ddlDay.Enabled = false;

            txtVipTypeList.Enabled = false;
            btnVipType.Enabled = false;

            btnAllCls.Enabled = false;
            btnSelCls.Enabled = false;
            btnClsDelete.Enabled = false;

            radDiscount1.Enabled = false;
            radDiscount2.Enabled = false;
            gvClsList.IsEidt = false;
        }
    }

    protected void radDiscount_OnCheckedChaged(object sender, EventArgs e)
    {
        if (radDiscount1.Checked)
        {
            txtVipDayVal.Enabled = false;
            btnVipDayVal.Enabled = false;

            ddlDay.Enabled = true;
        }
        else if (radDiscount2.Checked)
        {
            ddlDay.Enabled = false;

            txtVipDayVal.Enabled = true;
            btnVipDayVal.Enabled = true;
        }
    }

    protected void btnCls_Click(object sender, EventArgs e)
    {
        // Choosing ALL adds an ALL row at rate 1.00 and then keeps only the ALL rows, so every
        // per-category rate already in the grid is dropped.
        if (hidCls.Text == "ALL")
        {
            DataRow drNew = gvClsList.DtSource.NewRow();
            drNew["code_id"] = hidCls.Text;
            drNew["code_name"] = hidClsName.Text.ToString();
            drNew["discount"] = "1.00";
            gvClsList.DtSource.Rows.Add(drNew);

            DataView dv = new DataView(gvClsList.DtSource.Copy(), "code_id='ALL'", "code_id", DataViewRowState.CurrentRows);
            DataTable dtv = dv.ToTable();
            gvClsList.DtSource = dtv;
            gvClsList.DataTableBing();
        }
        else
        {
            //生成码表
            string[] a = hidCls.Text.ToString().Split('|');
            // Codes and names are paired by position, so hidClsName needs at least as many '|'
            // parts as hidCls; "01|02" with "Food|Drink" adds rows 01 and 02 at rate 1.00 unless
            // they are already present.
            string[] b = hidClsName.Text.ToString().Split('|');

            for (int i = 0; i < a.Length; i++)
            {
                DataRow[] drr = gvClsList.DtSource.Select("code_id='" + a[i] + "'");
                if (drr.Length <= 0)
                {
                    DataRow drNew = gvClsList.DtSource.NewRow();
                    drNew["code_id"] = a[i].ToString();
                    drNew["code_name"] = b[i].ToString();
                    drNew["discount"] = "1.00";
                    gvClsList.DtSource.Rows.Add(drNew);
                }
            }

            // Rebuilding through a filtered view drops rows with an empty code_id and sorts by
            // code_id, while keeping the rates already entered.
            DataView dv = new DataView(gvClsList.DtSource.Copy(), "code_id<>''", "code_id", DataViewRowState.CurrentRows);
            DataTable dtv = dv.ToTable();
            gvClsList.DtSource = dtv;
            gvClsList.DataTableBing();
        }
    }

    protected void btnClsDelete_Click(object sender, EventArgs e)
    {
        if (hidGoodsSelectRowID.Value == "")
        {
            Alert("请先选择需删除的对应行！", this.Page);
            return;
        }

        if (hidGoodsSelectRowID.Value != "")
        {
            //获取选中的行
            string[] sGvIdAry = hidGoodsSelectRowID.Value.Split('_');
            // The selected row's client ID ends in a segment such as ctl05; stripping "ctl" gives
            // 5, and the row index is 5 - 2 = 3, with ctl02 mapping to row 0.
            int iRowIndex = SIString.TryInt(sGvIdAry[sGvIdAry.Length - 1].Replace("ctl", ""));

            gvClsList.DtSource.Rows.RemoveAt(iRowIndex - 2);
            gvClsList.DataTableBing();
            hidGoodsSelectRowID.Value = "";

            // hidCls is refreshed to the second column of the first remaining row by code_id, or
            // cleared when no rows remain.
            DataView dv1 = new DataView(gvClsList.DtSource.Copy(), "code_id<>''", "code_id", DataViewRowState.CurrentRows);
            DataTable dt1 = dv1.ToTable();
            if (dt1 != null && dt1.Rows.Count > 0)
            {
                hidCls.Text = dt1.Rows[0][1].ToString();
            }
            else
            {
                hidCls.Text = "";
            }

        }
    }

    protected void gvClsList_Bind()
    {
    }

    protected void gvClsList_CellEditBrand(object sender, GridViewCellEventArgs e)
    {
        if (e.ColumnName.ToLower() == "discount")
        {
            if (e.ColumnName.ToLower() != null && e.ColumnName.ToLower().Trim() != "")
            {
                // A blank value becomes 1, and text that isn't a number also becomes 1; the result
                // is then rewritten in GVar.RateFormat, so "abc" ends up as 1 in that format.
                if (e.CurrentRow["discount"].ToString().Trim() == "")
                {
                    e.CurrentRow["discount"] = 1;
                }
                decimal parsedDiscount;
                if (!decimal.TryParse(e.CurrentRow["discount"].ToString().Trim(), out parsedDiscount))
                {
                    parsedDiscount = 1;
                }
                e.CurrentRow["discount"] = parsedDiscount.ToString(GVar.RateFormat);
            }
            if (e.ColumnName == "discount" && e.CurrentRow["discount"].ToString().Trim() != "")
            {
                decimal discount = SIString.TryDec(e.CurrentRow["discount"]);
                // Values outside 0..1 are reset to 1 with an alert; "1.5" passes the parse above,
                // fails here and is stored as 1.
                if (discount < 0 || discount > 1)
                {
                    Alert("输入折扣不能小于等于零或大于1！", Page);
                    e.CurrentRow["discount"] = 1;
                }
            }
        }
    }
}
