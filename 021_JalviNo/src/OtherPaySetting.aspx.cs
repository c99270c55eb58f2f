/*
 * Edits the payment settings stored under the yzf_ system keys: transaction key, MD5 key, merchant
 * number, a print flag and a print count. Show fills the form on the first request. Save writes
 * each field, logs it, and finally posts a notice through CommonBLL.InsertMobilePayMess.
 * SetDefault overwrites the stored values with fixed defaults.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;

public partial class ProCode_Adm_OtherPaySetting : BasePage
{
    
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            // Only the first request loads stored values, so a postback keeps the user's edits for
            // Save to read.
            this.Show();
        }

        RegisterJs("SetDivHegith(0, '', 'divQuery',50);", Page);
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        this.Save();
    }
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        this.SetDefault();
    }

    public void Show()
    {
        try
        {
            this.txtKEY.Text = PubClass.GetSystemValue("yzf_key", "");
            this.txtMD5KEY.Text = PubClass.GetSystemValue("yzf_md5key", "");
            this.txtYZFSHH.Text = PubClass.GetSystemValue("yzf_mch_id", "");
            // The checkbox is checked only when the stored flag is exactly "1".
            this.cbxISYZFPrint.Checked= PubClass.GetSystemValue("yzf_is_print", "0") == "1" ? true : false;
            this.txtYZFPrintNum.Text = PubClass.GetSystemValue("yzf_print_num", "0");
        }
        catch
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }

    /// <summary>
    /// 保存
    /// </summary>
    public void Save()
    {

        #region 日志记录基础变量定义
        string _TranCode = "系统设置";		//操作模块
        string _Description = "";			//操作说明:(U)
        string _TranMode = "U";				//操作类型 新增(A)、修改(U)、删除(D)
        string _OldValue = "";				//原值
        string _Tablename = "t_sys_system";		//作用表
        #endregion

        try
        {
            // Each setting is written before its log entry. If a call throws, the settings written
            // so far stay stored, and the catch shows only a generic failure without the exception
            // text.
            PubClass.SetSystemValue("yzf_key", this.txtKEY.Text.Trim());
            // Both keys are logged as "******" so their values never reach the operation log,
            // unlike the merchant number and print settings.
            _Description = "翼支付交易KEY：" + "******";
            _OldValue = "******";
            PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
            PubClass.SetSystemValue("yzf_md5key", this.txtMD5KEY.Text.Trim());
            _Description = "翼支付MD5KEY：" + "******";
            _OldValue = "******";
            PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
            PubClass.SetSystemValue("yzf_mch_id", this.txtYZFSHH.Text.Trim());
            _Description = "翼支付商户号：" + this.txtYZFSHH.Text;
            _OldValue = this.txtYZFSHH.Text;
            PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);
            PubClass.SetSystemValue("yzf_is_print", this.cbxISYZFPrint.Checked ? "1" : "0");
            _Description = "翼支付打印：" + (this.cbxISYZFPrint.Checked ? "开启" : "关闭");
            _OldValue = this.cbxISYZFPrint.Checked ? "1" : "0";
            PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);

            PubClass.SetSystemValue("yzf_print_num", this.txtYZFPrintNum.Text.Trim());
            _Description = "翼支付打印次数：" + this.txtYZFPrintNum.Text;
            _OldValue = this.txtYZFPrintNum.Text;
            PubClass.GetOperLog(_TranCode, _Description, _TranMode, _OldValue, _Tablename);

            // Runs only after all five values have been saved and logged.
            CommonBLL.InsertMobilePayMess("翼支付设置已经修改");

            BasePage.Alert("保存成功！", Page);
        }
        catch
        {
            BasePage.Alert("保存失败！", Page);
        }
    }

    /// <summary>
    /// 还原默认
    /// </summary>
    public void SetDefault()
    {
        try
        {
            // Writes the defaults: empty keys and merchant number, printing off and print count
            // "1". No operation log entries are written here.
            PubClass.SetSystemValue("yzf_key", "");
            PubClass.SetSystemValue("yzf_md5key", "");
            PubClass.SetSystemValue("yzf_mch_id", "");
            PubClass.SetSystemValue("yzf_is_print", "0");
            PubClass.SetSystemValue("yzf_print_num", "1");
            BasePage.Alert("还原默认成功！", Page);
        }
        catch(Exception ex)
        {
            BasePage.Alert("还原默认失败！\n" + ex.Message, Page);
        }
    }
}
