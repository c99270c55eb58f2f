/*
 * Loads and saves the POS print setup for the login branch: printer type, COM port and cut-paper
 * command. InitInfo fills the form from the first row PosPrintSetBll returns. btnSave_Click turns
 * the radio choice into a type code and writes it back for the same branch.
 */
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.Dcm;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class ProCode_DCM_PosPrintSet : BasePage
{
    PosPrintSetBll _bll = new PosPrintSetBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ((System.Web.UI.WebControls.Button)this.Master.FindControl("btnCompany")).Style["display"] = "none";
            InitInfo();
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitInfo()
    {
        DataTable dt = _bll.GetPrintSetInfo(GVar.LoginBranchNo.ToString().Trim());
        if (dt.Rows.Count > 0)
        {
            // Type "1" selects the Windows printer and "2" the COM printer. Any other value leaves
            // the buttons as set in the markup.
            if (dt.Rows[0]["print_type"].ToString().Trim() == "1")
            {
                this.radWindowsPrinter.Checked = true;
            }
            else if (dt.Rows[0]["print_type"].ToString().Trim() == "2")
            {
                this.radComPrinter.Checked = true;
            }

            if (dt.Rows[0]["com_no"].ToString().Trim() != "")
            {
                // Setting SelectedValue to a port that is not in ddlCom's list raises an error
                // from the control.
                this.ddlCom.SelectedValue = dt.Rows[0]["com_no"].ToString().Trim();
            }

            if (dt.Rows[0]["cutpaper_order"].ToString().Trim() != "")
            {
                this.txtCutOrder.Text = dt.Rows[0]["cutpaper_order"].ToString().Trim();
            }
        }
    }

    /// <summary>
    /// 保存打印设置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string msg = "";

        string branchNo = "";
        string printType = "";
        string comNo = "";
        string otherPrinterName = "";
        string cutOrder = "";

        if (this.radWindowsPrinter.Checked)
        {
            printType = "1";
            // The Windows printer type stores no port. otherPrinterName is always stored empty.
            otherPrinterName = "";
        }
        else if (this.radComPrinter.Checked)
        {
            // The NONE check ignores case, so the COM printer can only be saved with a real port
            // selected.
            if (this.ddlCom.SelectedValue.ToUpper() == "NONE")
            {
                Alert("需选择相应的打印端口！", Page);
                return;
            }
            printType = "2";
            comNo = this.ddlCom.SelectedValue;
        }

        // If neither radio button is checked, printType stays empty and is still saved together
        // with the cut order.
        cutOrder = this.txtCutOrder.Text.Trim();

        try
        {
            branchNo = GVar.LoginBranchNo.ToString();
            _bll.SavePrintSetInfo(branchNo, printType, comNo, otherPrinterName, cutOrder);
            Alert("保存成功！", Page);
        }
        catch (Exception ex)
        {
            Alert("保存失败！\n" + ex.Message, Page);
        }
    }
}
