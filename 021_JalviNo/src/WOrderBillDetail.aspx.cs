/*
 * Shows one order, picked by the sheet_no query value, as a header plus a detail grid, and prints
 * it as a receipt. The first load fills the header from GetSingleOrder. It then registers a script
 * that clicks the master page's query button. The grid load and PrintSheet both filter through
 * GetConditions, so both see the same sheet. btnPosTypePrint_Click takes its layout from three
 * places: a system value, the eShop4POS.ini file and the branch's POS settings. It builds either
 * HTML or fixed-width text and hands it to browser script, which prints it.
 */
using EVMETOR.ISHOP4.BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.WebControl;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.PublicComponent;
public partial class ProCode_Weixin_WOrderBillDetail : BasePage, EVMETOR.Common.ICommPrint
{
    EVMETOR.ISHOP4.BLL.t_order_bill_weixin bll = new EVMETOR.ISHOP4.BLL.t_order_bill_weixin();
    EVMETOR.ISHOP4.BLL.SheetManageBLL _sheetbll =new EVMETOR.ISHOP4.BLL.SheetManageBLL();
    /// <summary>
    /// 调用API
    /// </summary>
    /// <param name="section"></param>
    /// <param name="key"></param>
    /// <param name="def"></param>
    /// <param name="retVal"></param>
    /// <param name="size"></param>
    /// <param name="filePath"></param>
    /// <returns></returns>
    [System.Runtime.InteropServices.DllImport("kernel32")]
    private static extern int GetPrivateProfileString(string section, string key,
        string def, StringBuilder retVal, int size, string filePath);

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitPage();
        }
        // This sits outside the IsPostBack check, so the height script is registered again on
        // every request.
        RegisterJs("SetDivHegith(4, '', 'SheetDetailDiv');", this.Page);
    }

    private void InitPage()
    {
        ((HtmlButton)Master.FindControl("btnFiltrate")).Visible = false;
        ((HtmlButton)Master.FindControl("btnSet")).Visible = false;
        ((HtmlButton)Master.FindControl("btnReturn")).Visible = false;
        ((Label)Master.FindControl("lblTime")).Visible = false;
        ((HtmlButton)Master.FindControl("btnPosPrint")).Visible = true;
        ((HtmlButton)Master.FindControl("btnPrint")).Visible = false;

        // A missing sheet_no becomes an empty string; if no order row comes back, the header boxes
        // stay empty.
        string strsheet_no = string.IsNullOrEmpty(Request.QueryString["sheet_no"]) ? "" : Request.QueryString["sheet_no"].ToString();
        DataTable dtMaster = bll.GetSingleOrder(strsheet_no);

        if (dtMaster != null && dtMaster.Rows.Count > 0)
        {
            txtDate.Text = dtMaster.Rows[0]["oper_date"].ToString();
            txtBranch.Text = PubClass.GetBaseName(dtMaster.Rows[0]["branch_no"].ToString(), EVMETOR.Common.BaseType.Branch);
            txtSheetNo.Text = strsheet_no;
            txtStatus.Text = dtMaster.Rows[0]["status"].ToString();
            txtOrderMan.Text = dtMaster.Rows[0]["orderman"].ToString();
            txtOrderTel.Text = dtMaster.Rows[0]["ordertel"].ToString();
            txtPayState.Text = dtMaster.Rows[0]["pay_type"].ToString();
            txtAddress.Text = dtMaster.Rows[0]["send_address"].ToString();
        }
        RegisterJs2("Bandgrid", "document.all.ctl00_btnQuery.click();", this.Page);
    }

    protected void gvRpt_Bind()
    {
        // Column settings for this grid are stored under the key "G103" for the current operator.
        // The paging model is built from them, filled by GetOrderList and written back to the
        // grid.
        ColumnsSetting.GetSettings("G103", 2, GVar.OperId, gvRpt);
        PagingBase pModel = ColumnsSetting.GetPagingModel(gvRpt);
        // All rows are fetched at once instead of one page.
        pModel.GeAllData = true;
        pModel.IsNoPrintAllData = true;
        Dictionary<string, string> dict = GetConditions();
        bll.GetOrderList(pModel, dict);
        ColumnsSetting.SetPagingModel(pModel, gvRpt);
    }

    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("sheet_no", Request.QueryString["sheet_no"].Trim());
       
        // The base page adds the operator's data-grant filters to the same dictionary after the
        // sheet filter.
        GetDataGrantConditions(ref dict);
        return dict;
    }

    /// <summary>
    /// This is the print hook for the shared report: it gives the report every row of the order and
    /// sets the report title through rptParam[1].
    /// </summary>
    public void PrintSheet(object printModel)
    {
        ((HiddenField)Master.FindControl("hdTableID")).Value = "";
        PagingBase pModel = ColumnsSetting.GetPagingModel(gvRpt);
        pModel.GeAllData = true;
        Dictionary<string, string> dict = GetConditions();
        bll.GetOrderList(pModel, dict);
        (printModel as CommReport).dtdata = pModel.ResultDt;
        (printModel as CommReport).rptParam[1].Values[0] = "微订单明细";
        gvRpt.DataTableBing();
    }
    /// <summary>
    /// POS打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPosTypePrint_Click(object sender, EventArgs e)
    {
        // These defaults apply when the ini file has no print_fontsize.
        string strWidth = "180px";
        string strPrintFontSize = "12";
        string strHrHeight = "15px";

        bool bIsHtml = true;//打印类型， true:html , false:标签打印
        string strPortName = "";
        string strCutPaper = "";

        string strLeftPadding = "0";
        // Only a nonzero pos_printleftpad setting replaces the zero left offset used by the HTML
        // print call.
        if (PubClass.GetSystemValue("pos_printleftpad", "0") != "0")
        {
            strLeftPadding = PubClass.GetSystemValue("pos_printleftpad", "0");
        }

        string strIniFilePath = Server.MapPath("~/eShop4POS.ini");
        StringBuilder strDefaultRate = new StringBuilder(255);
        // This reads print_fontsize from the [pos] section, up to 255 characters. It comes back
        // empty when the key or file is absent.
        GetPrivateProfileString("pos", "print_fontsize", "", strDefaultRate, 255, strIniFilePath);

        if (strDefaultRate.ToString() != "")
        {
            // For example, an ini value of 10 gives font size 12 and a width of 150px.
            strPrintFontSize = (Convert.ToInt32(strDefaultRate.ToString()) + 2).ToString();
            strWidth = float.Parse((Convert.ToInt32(strDefaultRate.ToString()) * 15).ToString()) + "px";
        }

        //获取打印信息
        DataTable dt = _sheetbll.GetPosPrintInfo(GVar.LoginBranchNo.ToString());

        if (dt.Rows.Count > 0)
        {
            // The first settings row decides the mode: print_type "2" switches to text written
            // straight to the port named in com_no.
            if (dt.Rows[0]["print_type"].ToString().Trim() == "2")
            {
                bIsHtml = false;
            }

            strPortName = dt.Rows[0]["com_no"].ToString().Trim();
            string strCutPaperOrder = dt.Rows[0]["cutpaper_order"].ToString().Trim();

            // For example, a cutpaper_order of "10,13" gives
            // "+String.fromCharCode(10)+String.fromCharCode(13)", which is appended to the data
            // sent to the port.
            foreach (String strCode in strCutPaperOrder.Split(','))
            {
                strCutPaper += "+String.fromCharCode(" + strCode + ")";
            }
        }

        // The total adds the quantities after each is rounded to two places, so it matches the
        // printed lines.
        decimal dSum = 0.0M;

        StringBuilder strData = new StringBuilder();

        //获取打印基本信息
        string strSheetNo = Request.QueryString["sheet_no"].ToString();
        DataTable dtBill = bll.GetSingleOrder(strSheetNo);

        // Without an order row there is nothing to print, so no script is registered.
        if (dtBill == null || dtBill.Rows.Count == 0)
        {
            Alert("无可打印数据！", this.Page);
            return;
        }

        DataTable dtDetail = bll.GetOrderDetail(strSheetNo);

        string strScript = "";

        if (bIsHtml) //HTML类型
        {
            // Field values are HTML-encoded here. The whole markup is JavaScript-encoded
            // afterwards, so it fits inside a single-quoted script literal.
            strData.Append("<table border=\"0\"  style=\"width:" + strWidth + ";font-size:" + strPrintFontSize + ";\" cellpadding=\"0\" cellspacing=\"0\">");

            strData.Append("<tr style=\"height:" + strHrHeight + ";\"><td align=\"center\"  colspan=\"2\">微订单明细</td></tr>");
            strData.Append("<tr><td  colspan=\"2\" style=\"white-space: nowrap;\">---------------------------------------------</td></tr>");
            strData.Append("<tr><td  colspan=\"2\">No:" + HttpUtility.HtmlEncode(strSheetNo) + "</td></tr>");
            strData.Append("<tr><td  colspan=\"2\">下单日期:" + HttpUtility.HtmlEncode(dtBill.Rows[0]["oper_date"].ToString()) + "</td></tr>");
            strData.Append("<tr><td  colspan=\"2\">处理人：" + HttpUtility.HtmlEncode(dtBill.Rows[0]["modify_oper"].ToString()) + "</td></tr>");
            strData.Append("<tr><td  colspan=\"2\">下单人：" + HttpUtility.HtmlEncode(dtBill.Rows[0]["orderman"].ToString()) + "</td></tr>");
            strData.Append("<tr><td  colspan=\"2\" style=\"white-space: nowrap;\">---------------------------------------------</td></tr>");

            strData.Append("<tr><td  colspan=\"2\">");

            strData.Append("<table border=\"0\"  style=\"width:97%;font-size:" + strPrintFontSize + ";\" cellpadding=\"0\" cellspacing=\"0\">");
            strData.Append("<tr><td style=\"width:70%\">货号/品名</td><td  style=\"width:30%\" align=\"right\">数量</td></tr>");

            foreach (DataRow dr in dtDetail.Rows)
            {
                strData.Append("<tr><td>" + HttpUtility.HtmlEncode(dr["item_no"].ToString().Trim()) + "/" + HttpUtility.HtmlEncode(dr["item_name"].ToString().Trim()) + "</td><td align=\"right\">" + Math.Round(Convert.ToDecimal(dr["real_qty"]), 2) + "</td></tr>");
                dSum += Math.Round(Convert.ToDecimal(dr["real_qty"]), 2);
            }

            strData.Append("</table>");

            strData.Append("</td></tr>");
            strData.Append("<tr><td  colspan=\"2\" style=\"white-space: nowrap;\">---------------------------------------------</td></tr>");
            strData.Append("<tr><td>合计:</td><td align=\"right\">" + dSum.ToString() + "&nbsp;</td></tr>");
            strData.Append("<tr><td  colspan=\"2\">备注：" + HttpUtility.HtmlEncode(dtBill.Rows[0]["memo"].ToString()) + "</td></tr>");
            strData.Append("</table>");

            string strHtml = HttpUtility.JavaScriptStringEncode(strData.ToString());

            // Chrome prints a temporary div through jqprint. Other browsers open a LODOP preview
            // placed at the left padding and the configured width.
            strScript += "if(navigator.userAgent.indexOf('Chrome') > -1){var div=$('<div></div>'); div.html('" + strHtml + "');div.jqprint();} else{";
            strScript += "var LODOP;LODOP = getLodop(document.getElementById('LODOP_OB'), document.getElementById('LODOP_EM'));LODOP.PRINT_INIT('微订单明细');LODOP.ADD_PRINT_HTML(0," + strLeftPadding + ",'" + strWidth + "','100%','" + strHtml + "');LODOP.PREVIEW();";
            strScript += "}";
        }
        else
        {
            // The doubled backslashes put a literal \r\n in the C# string, which the script
            // literal then reads as a line break.
            strData.Append("         微订单明细\\r\\n");
            strData.Append("--------------------------------\\r\\n");
            strData.Append("No:" + HttpUtility.JavaScriptStringEncode(strSheetNo) + "\\r\\n");
            strData.Append("下单日期:" + HttpUtility.JavaScriptStringEncode(dtBill.Rows[0]["oper_date"].ToString()) + "\\r\\n");
            strData.Append("处理人：" + HttpUtility.JavaScriptStringEncode(dtBill.Rows[0]["modify_oper"].ToString()) + "\\r\\n");
            strData.Append("下单人：" + HttpUtility.JavaScriptStringEncode(dtBill.Rows[0]["orderman"].ToString()) + "\\r\\n");
            strData.Append("--------------------------------\\r\\n");
            strData.Append("货号/品名                 数量\\r\\n");

            string strLine = "--------------------------------";
            // The 32-dash separator sets the line width in bytes under the default encoding, so
            // iLength is 32.
            int iLength = System.Text.Encoding.Default.GetBytes(strLine).Length;
            int iSpaceCount = 1;

            string strTemp;

            foreach (DataRow dr in dtDetail.Rows)
            {
                iSpaceCount = 1;
                strTemp = dr["item_no"].ToString().Trim() + "/" + dr["item_name"].ToString().Trim() + Math.Round(Convert.ToDecimal(dr["real_qty"]), 2).ToString().Trim();
                // For example, "A1/Milk2" is 8 bytes, which leaves 24 spaces before the quantity
                // so that it lines up at the right edge.
                iSpaceCount = iLength - System.Text.Encoding.Default.GetBytes(strTemp).Length;

                bool bFlag = false;

                if (System.Text.Encoding.Default.GetBytes(strTemp).Length > iLength)
                {
                    bFlag = true;
                    // When item number, name and quantity together are wider than a line, a break
                    // follows the item number. The padding is then counted from the name and
                    // quantity alone.
                    iSpaceCount = iLength - System.Text.Encoding.Default.GetBytes(dr["item_name"].ToString().Trim() + Math.Round(Convert.ToDecimal(dr["real_qty"]), 2).ToString().Trim()).Length;
                }

                if (bFlag)
                {
                    strData.Append(HttpUtility.JavaScriptStringEncode(dr["item_no"].ToString().Trim()) + "/\\r\\n" + HttpUtility.JavaScriptStringEncode(dr["item_name"].ToString().Trim()));
                }
                else
                {
                    strData.Append(HttpUtility.JavaScriptStringEncode(dr["item_no"].ToString().Trim()) + "/" + HttpUtility.JavaScriptStringEncode(dr["item_name"].ToString().Trim()));
                }

                // A negative count, from a name still too long, skips the loop, so no padding is
                // added.
                for (int i = 0; i < iSpaceCount; i++)
                {
                    strData.Append(" ");
                }

                strData.Append(Math.Round(Convert.ToDecimal(dr["real_qty"]), 2).ToString().Trim() + "\\r\\n");
                dSum += Math.Round(Convert.ToDecimal(dr["real_qty"]), 2);
            }

            strData.Append("--------------------------------\\r\\n");
            // The total line is padded to the same width, so the sum lines up at the right.
            int iSumSpace = iLength - System.Text.Encoding.UTF8.GetBytes("合计:" + dSum.ToString()).Length;
            strData.Append("合计:");
            for (int i = 0; i < iSumSpace; i++)
            {
                strData.Append(" ");
            }

            strData.Append(dSum.ToString() + "\\r\\n");

            strData.Append("备注：" + HttpUtility.JavaScriptStringEncode(dtBill.Rows[0]["memo"].ToString()) + "\\r\\n");

            // The blank lines at the end feed the paper past the last line of text.
            strData.Append("\\r\\n\\r\\n\\r\\n");

            // The braces are doubled because string.Format would otherwise read them as
            // placeholders.
            strScript += string.Format("if(navigator.userAgent.indexOf('Chrome') > -1){{var div=$('<div></div>'); div.text('{0}');div.jqprint();}} else{{", strData.ToString());
            // WRITE_PORT_DATA sends the text, followed by the cut sequence, to the configured port
            // and reports the result in an alert.
            strScript += "LODOP=getLodop(document.getElementById('LODOP_OB'),document.getElementById('LODOP_EM')); var strData='" + strData.ToString() + "';LODOP.PRINT_INIT('微订单明细');if (LODOP.WRITE_PORT_DATA('" + HttpUtility.JavaScriptStringEncode(strPortName) + "',strData" + strCutPaper + ")) alert('打印成功！'); else alert('打印失败!'); ";
            strScript += "}";
        }

        // The millisecond key varies between clicks, so each click registers a fresh script.
        RegisterJs2(DateTime.Now.Millisecond.ToString(), strScript, this.Page);
    }
}
