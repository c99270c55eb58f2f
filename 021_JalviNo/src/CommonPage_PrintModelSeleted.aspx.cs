/*
 * Print template chooser for one document type. On every request Page_Load reads the transaction
 * number and form id from the query string. On first load it wires the preview, print and setting
 * buttons to client functions and fills the template list with ddlDataBind. Choosing a template
 * loads its header and page-sum display flags into hidden text boxes for the client script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.COMMON;
using EVMETOR.ISHOP4.BLL;

public partial class CommonPage_PrintModelSeleted : System.Web.UI.Page
{
    #region 属性

    private string print_Model = "0";

    private SheetManageBLL _commSheetBll = new SheetManageBLL();


    #endregion

    #region 方法
    protected void Page_Load(object sender, EventArgs e)
    {
        // transNO and frm_id must both be present; a missing one makes ToString throw.
        hidTransNo.Text = Request.QueryString["transNO"].ToString().Trim();
        hidFrmId.Text = Request.QueryString["frm_id"].ToString().Trim(); ;
        if (!IsPostBack)
        {
            btnSetting.Attributes.Add("onclick ", "javascript:return GoSettingClick();");
            btnPrintView.Attributes.Add("onclick", "javascript:return GoPreviewClick();");
            btnPrint.Attributes.Add("onclick", "javascript:return GoPrintClick();");
            ddlDataBind();        
        }

    }

    protected void ddlModel_option_SelectedIndexChanged(object sender, EventArgs e)
    {
        DataTable dt = this._commSheetBll.GetPrintDesginInfo(Request.QueryString["frm_id"].ToString().Trim(), ddlModel_option.SelectedValue);
        if (dt.Rows.Count > 0)
        {
            // Empty flags fall back to 0, e.g. a blank display_head gives 0 while 1 stays 1; with
            // no matching row both flags are 0.
            hidDisplayHead.Text = dt.Rows[0]["display_head"].ToString().Trim() == "" ? "0" : dt.Rows[0]["display_head"].ToString().Trim();
            hidDisplayPageSum.Text = dt.Rows[0]["display_pagesum"].ToString().Trim() == "" ? "0" : dt.Rows[0]["display_pagesum"].ToString().Trim();
        }
        else
        {
            hidDisplayHead.Text = "0";
            hidDisplayPageSum.Text = "0";
        }

    }

    /// <summary>
    /// 加载打印模版
    /// </summary>
    private void ddlDataBind()
    {
        DropDownList hidControl = ddlModel_option;
        string frm_id = Request.QueryString["frm_id"].ToString().Trim();
        // All templates stored for this form id.
        DataTable dt = _commSheetBll.getPrintDesignModels(frm_id);  //指定单据的所有打印模版


        DataRow[] ptrows;
        // When no template is flagged default, a built-in entry with value 0 is listed first,
        // followed by every stored template. Forms 5201 and 5202 also get a second built-in entry
        // with value 99.
        ptrows = dt.Select("default_flag=1");  //判断模版是否至少有一个缺省 
        if (ptrows.Length <= 0)
        {
            //没有一个缺省打印模板
            if (dt.Rows.Count > 0)
            {
                hidControl.Items.Add(new ListItem("缺省模版", "0"));
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    hidControl.Items.Add(new ListItem(dt.Rows[i]["oper_id"].ToString(), dt.Rows[i]["table_id"].ToString()));
                }
            }
            else
            {
                hidControl.Items.Add(new ListItem("缺省模版", "0"));
            }

            if (frm_id == "5201" || frm_id == "5202")
            {
                hidControl.Items.Add(new ListItem("缺省模版2", "99"));
            }

        }
        else
        {
            // With at least one default template, only the stored templates are listed, in table
            // order.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                hidControl.Items.Add(new ListItem(dt.Rows[i]["oper_id"].ToString(), dt.Rows[i]["table_id"].ToString()));
            }
        }

        // Called directly so the hidden flags match the initially selected entry before the user
        // changes anything.
        ddlModel_option_SelectedIndexChanged(null, null);


    }
    #endregion
}
