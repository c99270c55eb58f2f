/*
 * Backs the operation command centre settings: its name, access address, map region, whether the
 * static map shows order counts and sales, and two logo images. On the first request it registers
 * the page for AjaxPro, fills the controls and pushes any stored logos into the page by script. It
 * also checks the vafunc_27 function code to decide whether name editing and saving are allowed.
 * Save writes each value as a system value and logs it. The logo buttons delete a stored logo and
 * rerun InitLogInfo; logo paths are stored in ~ form by the upload page and turned into
 * page-relative paths here.
 */
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.DAL;
using JalviNo.CalteNo.Common;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using SIString = EVMETOR.Common.SIString;

/// <summary>
///功能:运营指挥中心设置页面
/// </summary> 
public partial class ProCode_Adm_OperationCenter : BasePage
{
    public string AuTip { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Adm_OperationCenter), this.Page);
            //数据展示
            Show();
            InitLogInfo();
            // au starts false, because "ture" never matches FalseString "False". It becomes true
            // below only when ValidateCode accepts the stored code.
            bool au = bool.FalseString.Equals("ture", StringComparison.OrdinalIgnoreCase);
            //查询是否开启企业设置功能权限
            var funcObj = DBHelper.GetSingle("select sys_var_value from t_sys_system where sys_var_id = 'vafunc_27'");
            // No row means no code, so the feature stays locked.
            if (null != funcObj)
            {
                string errMsg = String.Empty;
                // ValidateCode checks the code for feature "27" against the login branch and the
                // operator. errMsg is filled but not shown.
                if (LockOper.ValidateCode("27", funcObj.ToString(), GVar.LoginBranchNo, GVar.OperId, ref errMsg))
                {
                    au = bool.TrueString.Equals("true", StringComparison.OrdinalIgnoreCase);
                }
            }
            if (!au)
            {
                // Without the feature, the name box and the save button are disabled, and AuTip
                // carries the HTML notice that lists the locked features.
                txtName.Enabled = btnSave.Enabled = false;
                AuTip = "运营指挥中心可连接电视使用，使用时占用总部站点数，但以下功能受限：" +
                        "<br />&nbsp;&nbsp;&nbsp;&nbsp;1. 指挥中心登陆页及主页logo自定义" +
                        "<br />&nbsp;&nbsp;&nbsp;&nbsp;2. 指挥中心名称自定义" +
                        "<br />&nbsp;&nbsp;&nbsp;&nbsp;3. 展示销售业绩动态地图" +
                        "<br />&nbsp;&nbsp;&nbsp;&nbsp;如需使用以上功能，需增加注册，请联系当地经销商购买。<br />";

            }
            // The address box is read-only on every load, but its value still comes from Show and
            // is written back by Save.
            txtIP.Enabled = false; //指挥中心访问地址设置为只读
        }
        RegisterJs("SetDivHegith(0, '', 'divQuery',50);", Page);
    }
    /// <summary>
    /// 保存
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        Save();
        // Save has no try/catch, so an exception there escapes to the page and this alert is never
        // reached.
        Alert("保存成功", this.Page);
    }
    /// <summary>
    /// 保存数据按钮,将基本配置数据存放到系统变量表中
    /// </summary>
    public void Save()
    {
        String url1 = "运营指挥中心";
        String strDesc = "";
        String strOperChangeType = "U";
        String strOldValue = "";
        String strTable = "t_sys_system";

        //运营指挥中心名称
        PubClass.SetSystemValue("oper_cen_name", txtName.Text.Trim());
        strDesc = "指挥中心名称：" + this.txtName.Text;
        strOldValue = this.txtName.Text;
        PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");
        //指挥中心访问地址
        PubClass.SetSystemValue("oper_cen_ip", txtIP.Text.Trim());
        strDesc = "指挥中心访问地址：" + this.txtIP.Text;
        strOldValue = this.txtIP.Text;
        PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

        //底图显示地区
        PubClass.SetSystemValue("zk_map_name", ddlMap.SelectedValue + "|" + ddlMap.SelectedItem.Text);
        // The map region is stored as "value|text", e.g. "china|中国"; Show splits on '|' and
        // reselects by the first part. The log records only the value.
        strDesc = "地域显示区域：" + ddlMap.SelectedValue;
        strOldValue = ddlMap.SelectedValue;
        PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");

        //静态地图是否展示客单数与销售额
        if (rdoShowMapDataN.Checked)
        {
            PubClass.SetSystemValue("show_map_data", "0");
        }
        else if (rdoShowMapDataY.Checked)
        {
            PubClass.SetSystemValue("show_map_data", "1");
        }
        // The log text tests only the N button, so an unchecked N button is logged as 启用.
        strDesc = "地图显示门店客单数与销售额:" + (rdoShowMapDataN.Checked ? "不启用" : "启用");
        strOldValue = rdoShowMapDataN.Checked ? "不启用" : "启用";
        PubClass.GetOperLog(url1, strDesc, strOperChangeType, strOldValue, strTable, "后台数据库日志");
    }
    public void Show()
    {
        try
        {
            //运营指挥中心名称
            string sysValue = "";
            sysValue = "";
            sysValue = PubClass.GetSystemValue("oper_cen_name", "");
            txtName.Text = sysValue.ToString();
            //运营指挥中心访问地址
            sysValue = "";
            sysValue = PubClass.GetSystemValue("oper_cen_ip", "");
            if (string.IsNullOrEmpty(sysValue))
            {
                string url = SIString.TryStr(Request.Url).Trim().ToLower();
                int index = url.IndexOf("procode/adm");
                txtIP.Text = index > 0 ? url.Substring(0, index).Trim().ToLower() + "DCLogin.aspx" : "网址截取失败！";
            }
            else
            {
                txtIP.Text = sysValue.ToString();
            }

            //静态地图是否展示客单数与销售额
            if (PubClass.GetSystemValue("show_map_data").Equals("0"))
            {
                // Only a stored "0" selects the N button; any other value selects Y.
                rdoShowMapDataN.Checked = true;
                rdoShowMapDataY.Checked = false;
            }
            else
            {
                rdoShowMapDataY.Checked = true;
                rdoShowMapDataN.Checked = false;
            }
            // A stored value whose first part is not in the list throws, which ends the fill in
            // the catch's alert.
            ddlMap.SelectedValue = PubClass.GetSystemValue("zk_map_name", "china|中国").Split('|')[0];
        }
        catch
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }

    #region Logo还原按钮事件
    /// <summary>
    /// 删除指挥中心Logo
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnLoginLogoDel_Click(object sender, EventArgs e)
    {
        // Once the value is deleted, InitLogInfo finds it empty and registers no script for that
        // image.
        PubClass.DeleteSystemValue("oper_cen_logo");
        //提示
        Alert("还原成功！", this.Page);
        //重新初始化图片
        InitLogInfo();
    }

    /// <summary>
    /// 删除指挥中心Logo
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnMainLogoDel_Click(object sender, EventArgs e)
    {
        PubClass.DeleteSystemValue("oper_cen_mainlogo");
        //提示
        Alert("还原成功！", this.Page);
        //重新初始化图片
        InitLogInfo();
    }
    #endregion

    /// <summary>
    /// 初始化Logo图片
    /// </summary>
    public void InitLogInfo()
    {
        //系统登录窗口上logo图片
        string strLogImg = PubClass.GetSystemValue("oper_cen_logo", "");
        if (strLogImg != "")
        {
            // "~" becomes "../..", turning a stored "~/Photo/Operate/a.png" into
            // "../../Photo/Operate/a.png" relative to this page. The path is encoded for use
            // inside the single-quoted script string, and an empty value registers nothing.
            BasePage.RegisterJs2("1", "document.getElementById('imgUpPic1').src = '" + HttpUtility.JavaScriptStringEncode(strLogImg.Replace("~", "../..")) + "';", this.Page);
        }

        //系统主页面顶部的logo图
        string strMainTopImg = PubClass.GetSystemValue("oper_cen_mainlogo", "");
        if (strMainTopImg != "")
        {
            BasePage.RegisterJs2("2", "document.getElementById('imgUpPic2').src = '" + HttpUtility.JavaScriptStringEncode(strMainTopImg.Replace("~", "../..")) + "';", this.Page);
        }
    }
}
