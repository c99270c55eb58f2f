/*
 * Edits one tax-ticket settings record for the logged-in branch. On first load it reads the first
 * record the business layer returns and copies it into the form, and Save writes the form back.
 * The hidden hId field carries the record id between requests and decides whether Save updates or
 * inserts.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Common;
using EVMETOR.ISHOP4.MODEL.Rpt;

public partial class ProCode_Rpt_TaxTicketSetting : BasePage
{
    TaxTicketSetBll _bll = new TaxTicketSetBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Passes null as the filter, so whichever record the business layer returns first is
            // shown; if none is returned, Show leaves the form empty.
            t_bd_tax_ticket_set dr = _bll.FirstOrDefault(null);
            Show(dr);
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        Save();
    }
    public void Save()
    {
        try
        {
            t_bd_tax_ticket_set entity = new t_bd_tax_ticket_set();
            // hId is empty until Show has run with a record, so an empty or non-numeric value
            // gives an Id that is not positive and Save takes the insert path.
            entity.Id = SIConverter.TryInt(hId.Value);
            entity.tax = SIConverter.TryDec(txtTax.Text);
            // The branch is always the login branch, not a form value.
            entity.branch_no = GVar.LoginBranchNo;
            entity.payer = txtPayer.Text;
            entity.checker = txtChecker.Text;
            entity.saler_addr = txtsaler_addr.Text;
            entity.saler_tel = txtsaler_tel.Text;
            entity.saler_bank = txtsaler_bank.Text;
            entity.saler_account = txtsaler_account.Text;
            // Only a positive Id counts as an existing record.
            if (entity.Id > 0)
            {
                _bll.Update(entity);
                Alert("保存成功", Page);
                // Shows the saved values back in the form and writes entity.Id into hId.
                Show(entity);
            }
            else
            {
                _bll.Insert(entity);
                Alert("保存成功", Page);
                Show(entity);
            }
        }
        catch 
        {
            // Any exception from conversion or the business layer is caught here and reported only
            // as a generic failure alert.
            Alert("保存失败", Page);        
        }
   }
    public void Show(t_bd_tax_ticket_set entity)
    {
        try
        {
            if (entity!=null)
            {
                hId.Value = entity.Id.ToString();
                entity.Id = SIConverter.TryInt(hId.Value);
                txtTax.Text = entity.tax.ToString();
                txtPayer.Text = entity.payer;
                txtChecker.Text = entity.checker;
                txtsaler_addr.Text = entity.saler_addr;
                txtsaler_tel.Text = entity.saler_tel;
                txtsaler_bank.Text = entity.saler_bank;
                txtsaler_account.Text = entity.saler_account;
                          
            }

        }
        catch 
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(),
                "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        
        }
    }
}
