/*
 * Edits the default values given to new members, kept as a single setup record whose card_id is
 * default. GetData fills the form from that record on first load. btnInsert_Click builds a model
 * from the form, checks that the chosen level and salesperson exist, then updates the record if it
 * is present or inserts it otherwise.
 */
using System;
using System.Data;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.Vip;
using EVMETOR.ISHOP4.MODEL.Vip;

public partial class ProCode_Vip_NewVipDefault : BasePage
{
    RMVipSetupBll _rmSetup = new RMVipSetupBll();

     protected void Page_Load(object sender, EventArgs e)
    {
        // The form is filled only on the first load, so that posted edits are not overwritten by
        // the stored values.
        if (!IsPostBack)
        {
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + btnSave.ClientID + "').click();}");
            GetData();
            
        }
        Page.Title = "新会员默认值";
        RegisterJs("SetDivHegith(2, '', 'divQuery',50);", this.Page);
    }
    
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        t_rm_vip_setup model = new t_rm_vip_setup();
        model.card_id = "default";
        // Blank inputs are stored as empty strings; the salesperson ID is also trimmed and
        // upper-cased.
        model.card_type = !string.IsNullOrEmpty(card_type.objNo.Text) ? card_type.objNo.Text.Trim() : string.Empty;
        model.sale_id = !string.IsNullOrEmpty(sale_id.objNo.Text) ? sale_id.objNo.Text.Trim().ToUpper() : string.Empty;
        model.vip_sex = vip_sex.SelectedValue.Trim();
        model.pass = !string.IsNullOrEmpty(pass.Text.Trim()) ? pass.Text.Trim() : string.Empty;
        // An empty date box stores null and any other text goes through TryDateTime; likewise, an
        // empty credit amount stores 0.
        model.vip_start_date = string.IsNullOrEmpty(vip_start_date.Text.Trim()) ? null : EVMETOR.Common.SIString.TryDateTime(vip_start_date.Text.Trim());
        model.vip_end_date = string.IsNullOrEmpty(vip_end_date.Text.Trim()) ? null : EVMETOR.Common.SIString.TryDateTime(vip_end_date.Text.Trim());
        model.sav_start_date = string.IsNullOrEmpty(sav_start_date.Text.Trim()) ? null : EVMETOR.Common.SIString.TryDateTime(sav_start_date.Text.Trim());
        model.sav_end_date = string.IsNullOrEmpty(sav_end_date.Text.Trim()) ? null : EVMETOR.Common.SIString.TryDateTime(sav_end_date.Text.Trim());
        model.vip_creditamt = !string.IsNullOrEmpty(vip_creditamt.Text) ? EVMETOR.Common.SIString.TryDec(vip_creditamt.Text) : 0 ;//保留金额

        RMVipTypeBll rmType = new RMVipTypeBll();
        // Level and salesperson are validated only when filled in, so either one may be left
        // empty.
        if (!string.IsNullOrEmpty(model.card_type) && !rmType.Exists(model.card_type)) 
        {
            Alert("会员等级不存在，请重新选择!", Page);
            return;
        }

        RMSalemanBll rmSale = new RMSalemanBll();
        if (!string.IsNullOrEmpty(model.sale_id) && !rmSale.Exists(model.sale_id))
        {
            Alert("营业员不存在，请重新选择!", Page);
            return;
        }

        int ireturn=0;
        // Save is an upsert on the fixed key default, so this page only ever writes that one
        // record.
        if (_rmSetup.Exists("default"))
        {
            ireturn = _rmSetup.Update(model);
        }
        else
        {
            ireturn = _rmSetup.Insert(model);
        }
        if (ireturn >0)
            Alert("保存成功!", Page);
    }


    /// <summary>
    ///绑定获取数据
    /// </summary>
    public void GetData()
    {
        if (_rmSetup.Exists("default"))
        {
            DataTable dt = _rmSetup.Select("default");
            // Select with no filter returns every row of the table; only the first is used.
            DataRow[] rows = dt.Select();
            if (rows != null && rows.Length > 0)
            {
                card_type.objNo.Text = rows[0]["card_type"].ToString().Trim();
                sale_id.objNo.Text = rows[0]["sale_id"].ToString().Trim();
                vip_sex.SelectedValue = rows[0]["vip_sex"].ToString().Trim();
                pass.Text = rows[0]["pass"].ToString();
                // Dates and the amount go through PubClass formatting before display.
                vip_start_date.Text = PubClass.FormatDate(rows[0]["vip_start_date"].ToString());
                vip_end_date.Text = PubClass.FormatDate(rows[0]["vip_end_date"].ToString());
                sav_start_date.Text = PubClass.FormatDate(rows[0]["sav_start_date"].ToString());
                sav_end_date.Text = PubClass.FormatDate(rows[0]["sav_end_date"].ToString());
                vip_creditamt.Text = PubClass.FormatAmount(rows[0]["vip_creditamt"].ToString());

                pass.Attributes.Add("value", rows[0]["pass"].ToString());
            }
        }

    }
}
