/*
 * Takes a customer's mobile payment barcode for an amount that arrives encrypted, submits it to
 * the aggregate payment core, and reports the result to the opening page through a script call.
 * The amount, member, batch flag and flow number are re-read from the request on every hit,
 * including postbacks, because page fields don't survive between requests. Pressing OK validates
 * the input, resolves the merchant id and calls SPYHandle. An immediate success or failure is
 * returned at once. A pending answer is parked in Session, and a timer polls the same core with a
 * query request until the trade settles. Every step is written to a per-day log file.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.BaseUtility;
using EVMETOR.Common;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.MODEL;
using System.Text;

public partial class CommonPage_SpyPay : BasePage
{
    RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    /// <summary>
    /// Amount to charge, taken from the decrypted zpa value. It stays 0 when zpa is missing or
    /// fails to decrypt, and is then shown as 0.00.
    /// </summary>
    private decimal payAmt = 0;
    private string direct = "+";
    /// <summary>
    /// Payment API server address, sent as server_ip on both the pay request and the query request.
    /// </summary>
    private string wcfip = "";
    /// <summary>
    /// Flow number from the request. Its first four characters are dropped before it goes to the
    /// payment core, but it is logged and returned to the parent in full.
    /// </summary>
    private string _flowNo = "";
    private string _vip = "";
    /// <summary>
    /// A value of "1" routes every result to retToParentBatch and makes the cancel button call the
    /// parent's closeZFDialog. Any other value uses retToParent and parent.close.
    /// </summary>
    private string _isBatch = "0";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(Request["zpa"]))
        {
            try
            {
                // Any decryption exception is swallowed, which leaves payAmt at 0 instead of
                // failing the page load.
                payAmt = _objVipInfoBll.Decrypt(Request["zpa"].ToString().Trim());
            }
            catch
            {

            }
        }
        if (!string.IsNullOrEmpty(Request["vip"]))
        {
            _vip = Request["vip"].ToString().Trim();
        }
        if (!string.IsNullOrEmpty(Request["isBatch"]))
        {
            _isBatch = Request["isBatch"].ToString().Trim();
        }
        if (!string.IsNullOrEmpty(Request["flow"]))
        {
            try
            {
                _flowNo = Request["flow"].Trim();
            }
            catch
            {

            }
        }
        if (payAmt < 0)
        {
            direct = "-";
        }
        // Falls back to a fixed host when the setting is empty, so server_ip is never blank.
        wcfip = PubClass.GetSystemValue("sisspay_sisspayapi", "");
        if (string.IsNullOrEmpty(wcfip))
        {
            wcfip = "payapi.example";
        }
        if (_isBatch == "1")
        {
            RegisterJs2("close", "function resetCloseBtn() {$('#btnCancle').unbind().bind('click',function(){if(parent.window.closeZFDialog && typeof parent.window.closeZFDialog=='function')parent.window.closeZFDialog();});}resetCloseBtn();", this.Page);
        }
        else
        {
            RegisterJs2("close", "function bindCloseBtn() {$('#btnCancle').unbind().bind('click', function () {parent.close();return false;})}bindCloseBtn();", this.Page);
        }
        // Only the first load fills the amount box, focuses the barcode field and logs entry.
        // Timer ticks and button clicks are postbacks and skip this block.
        if (!IsPostBack)
        {
            txtAmt.Text = payAmt.ToString("f2");
            txtBarCode.Focus();
            string strlog = string.Format("进入聚合PAY付款页面：会员:[{0}] 金额:[{1}]", _vip, payAmt.ToString("f2"));
            logPay(_flowNo, strlog);
        }
    }
    /// <summary>
    /// 支付前数据校验
    /// </summary>
    /// <returns></returns>
    private bool CheckBeforeOk()
    {
        // A zero amount passes. Only an empty barcode or a negative amount stops the payment, and
        // the reason is shown in lblTips.
        if (string.IsNullOrEmpty(txtBarCode.Text))
        {
            this.lblTips.Text = "手机条码不能为空!";
            return false;
        }
        if (payAmt < 0)
        {
            this.lblTips.Text = "支付金额不能小于0!";
            return false;
        }

        return true;
    }
    /// <summary>
    /// 条码支付
    /// </summary>
    /// <param name="evmetorPayId"></param>
    /// <param name="msg"></param>
    /// <returns></returns>
    private bool SPYHandle(string evmetorPayId, out string msg)
    {
        // Returns true both for an immediate success and for a pending payment, and false for a
        // failure or an exception. In every settled case a retToParent or retToParentBatch call is
        // registered, so the dialog hands the outcome to its opener. msg is filled only on
        // failure.
        msg = string.Empty;
        string bar_code = txtBarCode.Text.Trim();
        try
        {
            string tmplockKey = SIString.TryStr(GVar.LockKey);
            //如果为空，即软件狗认证失于时赋予8个0作为softdog_id
            if (string.IsNullOrEmpty(tmplockKey))
            {
                tmplockKey = "00000000";
            }
            //接口类型6（用于Pos硬件付款）
            EvmetorPayCore.EvmetorPayInfo data = new EvmetorPayCore.EvmetorPayInfo();
            // Interface type 6 starts a barcode payment. The timer later sends type 3 with the
            // same header fields to query it.
            data.interface_type = 6;
            data.softdog_id = tmplockKey;
            data.evmetor_posid = "01";
            data.branch_no = GVar.LoginBranchNo;
            data.branch_name = GVar.LoginBranchName;
            data.evmetor_oper_id = GVar.OperId;
            data.evmetor_oper_name = GVar.OperName;
            if (GVar.TradeVersion == "A")
            {
                data.app_name = "eShop小象称重";
            }
            else
            {
                data.app_name = JalviNo.CalteNo.PublicComponent.Constants.ProductSubShortName;
            }
            // For a flow of "XXXX0001" this sends "0001". A flow shorter than four characters
            // throws here, and the catch below reports that as a payment exception.
            data.flow_no = _flowNo.Substring(4);
            data.auth_code = bar_code;
            data.server_ip = wcfip;
            data.evmetor_pay_id = evmetorPayId;
            data.order_title = "条码支付-" + GVar.LoginBranchName;
            // The whole amount goes as undiscountable with two decimals. For example, 12.5 becomes
            // "12.50" for both total and undiscountable, and "0" for discountable.
            data.total_amount = payAmt.ToString("0.00");
            data.discountable_amount = "0";
            data.undiscountable_amount = payAmt.ToString("0.00");
            data.EnableQueryOrderBtn = 1;
            data.is_web = 1;//1:web平台请求  2:PC+POS机请求
            //调用
            EvmetorPayCore.PayMain m = new EvmetorPayCore.PayMain();
            // The result code decides the branch. SUCCESS settles at once, WAIT_BUYER_PAY starts
            // polling, and anything else is a failure.
            var frt = m.Main(data);
            {
                var str = string.Format("启动支付宝支付：手机条码:[{0}]；支付流水号：[{1}]", bar_code, _flowNo);
                logPay(_flowNo, str);
                if (frt.code == "SUCCESS")
                {
                    str = string.Format("支付成功！");
                    logPay(_flowNo, str);
                    str = string.Format("聚合PAY支付已完成！");
                    this.lblTips.Text = str;
                    // The success payload is "1&flow&out_trade_no", for example "1&XXXX0001&T9".
                    // It is JavaScript-string encoded because it is placed inside a single-quoted
                    // script argument.
                    string returnstr = HttpUtility.JavaScriptStringEncode(string.Format("{0}&{1}&{2}", 1, _flowNo, frt.out_trade_no));
                    // Clearing payWay makes any later timer tick take the missing-session path and
                    // stop.
                    Session["payWay"] = null;
                    if (_isBatch == "1")
                    {
                        RegisterJs2("clo", @"retToParentBatch('" + returnstr + "');", this.Page);
                    }
                    else
                    {
                        RegisterJs2("clo", @"retToParent('" + returnstr + "');", this.Page);
                    }
                    return true;
                }
                else if (frt.code == "WAIT_BUYER_PAY")
                {
                    str = string.Format("发起支付请求，等待确认付款！");
                    logPay(_flowNo, str);
                    // These Session values are the only state the timer shares with this call.
                    // timmer1_Tick needs payWay, out_trade_no and OrgTradeTime to be present, or
                    // it stops polling.
                    Session["payWay"] = frt.mobile_pay_way;
                    Session["out_trade_no"] = frt.out_trade_no;
                    Session["trade_no"] = frt.trade_no;
                    // Server local time at which the pending answer arrived. It is sent back as
                    // OrgTradeTime on each query.
                    Session["OrgTradeTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    this.lblTips.Text = "交易正在等待确认付款，不要关闭窗口或浏览器，请稍等……";
                    // Starts periodic postbacks that run timmer1_Tick until a final status or an
                    // error turns the timer off.
                    timmer1.Enabled = true;
                    return true;
                }
                else
                {
                    str = string.Format("支付失败，[{0}]！", frt.msg);
                    logPay(_flowNo, str);
                    msg = "支付失败，失败原因:" + frt.msg;
                    // The failure payload is "0&message". The parent tells success from failure by
                    // the leading 1 or 0.
                    string returnstr = HttpUtility.JavaScriptStringEncode(string.Format("{0}&{1}", 0, msg));
                    if (_isBatch == "1")
                    {
                        RegisterJs2("clo", @"retToParentBatch('" + returnstr + "');", this.Page);
                    }
                    else
                    {
                        RegisterJs2("clo", @"retToParent('" + returnstr + "');", this.Page);
                    }
                    Session["payWay"] = null;
                    return false;
                }

            }
        }
        catch (Exception ex)
        {
            // Any exception, including one thrown while building the request, is logged and
            // returned as a failure that carries the exception message.
            var str = string.Format("启动支付异常：[{0}]", ex.Message);
            logPay(_flowNo, str);
            msg = "付款异常：" + ex.Message;
            string returnstr = HttpUtility.JavaScriptStringEncode(string.Format("{0}&{1}", 0, msg));
            if (_isBatch == "1")
            {
                RegisterJs2("clo", @"retToParentBatch('" + returnstr + "');", this.Page);
            }
            else
            {
                RegisterJs2("clo", @"retToParent('" + returnstr + "');", this.Page);
            }
            return false;
        }
    }

    protected void timmer1_Tick(object sender, EventArgs e)
    {
        // trade_no is not required here. A null value is cast to a null string and sent as is.
        if (Session["payWay"] == null || Session["out_trade_no"] == null || Session["OrgTradeTime"] == null)
        {
            var str = string.Format("Session丢失");
            logPay(_flowNo, str);
            timmer1.Enabled = false;
            return;
        }
        string payWay = (string)Session["payWay"];//交易类型
        string outTrade_No = (string)Session["out_trade_no"];//订单号
        string orgTradeTime = (string)Session["OrgTradeTime"];//交易时间
        string tradeNo = (string)Session["trade_no"];//交易单号
        try
        {
            //记录日志
            var str = string.Format("查询付款状态！");
            logPay(_flowNo, str);
            BDBranchInfoBll branchBLL = new BDBranchInfoBll();
            // The merchant id is resolved the same way as in btnOK_Click. When the branch pays on
            // its own, the branch-level setting with an empty default is used; otherwise the
            // global setting with default "1.0" is used.
            bool isBranchPay = branchBLL.IsBranchPay(GVar.LoginBranchNo);
            string evmetorPayId = "";
            if (isBranchPay)
            {
                evmetorPayId = GetBranchPaySystemValue("sisspay_shopno", "");
            }
            else
            {
                evmetorPayId = PubClass.GetSystemValue("sisspay_shopno", "1.0");
            }
            string tmplockKey = SIString.TryStr(GVar.LockKey);
            //如果为空，即软件狗认证失于时赋予8个0作为softdog_id
            if (string.IsNullOrEmpty(tmplockKey))
            {
                tmplockKey = "00000000";
            }
            EvmetorPayCore.EvmetorPayInfo data = new EvmetorPayCore.EvmetorPayInfo();
            // Type 3 queries the earlier trade by out_trade_no, trade_no, pay_way and the original
            // trade time instead of sending a barcode.
            data.interface_type = 3;
            data.is_web = 1;
            data.softdog_id = tmplockKey;
            data.evmetor_posid = "01";
            data.branch_no = GVar.LoginBranchNo;
            data.branch_name = GVar.LoginBranchName;
            data.evmetor_oper_id = GVar.OperId;
            data.evmetor_oper_name = GVar.OperName;
            if (GVar.TradeVersion == "A")
            {
                data.app_name = "eShop小象称重";
            }
            else
            {
                data.app_name = JalviNo.CalteNo.PublicComponent.Constants.ProductSubShortName;
            }
            data.flow_no = _flowNo.Substring(4);
            data.server_ip = wcfip;
            data.evmetor_pay_id = evmetorPayId;
            data.order_title = "条码支付-" + GVar.LoginBranchName;
            // payAmt here is the zpa value as re-read in Page_Load for this tick.
            data.total_amount = payAmt.ToString("0.00");
            data.OrgTradeTime = orgTradeTime;
            data.out_trade_no = outTrade_No;
            data.trade_no = tradeNo;
            data.pay_way = payWay;

            //调用
            EvmetorPayCore.PayMain m = new EvmetorPayCore.PayMain();
            var frt = m.Main(data);
            // Any other combination does nothing and leaves the timer on, so the next tick asks
            // again. This covers a null result, tradeflag not equal to 1, SUCCESS without
            // TRADE_SUCCESS, or another code.
            if (frt != null && frt.tradeflag == 1)
            {
                if (frt.code == "SUCCESS")//支付完成
                {
                    if (frt.trade_status == "TRADE_SUCCESS")
                    {
                        str = string.Format("支付成功！");
                        logPay(_flowNo, str);
                        str = string.Format("聚合PAY支付已完成！");
                        this.lblTips.Text = str;
                        string returnstr = string.Format("{0}&{1}&{2}", 1, _flowNo, frt.out_trade_no);
                        Session["payWay"] = null;
                        // The timer is stopped before returning, so no further query is sent for a
                        // settled trade.
                        timmer1.Enabled = false;
                        if (_isBatch == "1")
                        {
                            RegisterJs2("clo", @"retToParentBatch('" + returnstr + "');", this.Page);
                        }
                        else
                        {
                            RegisterJs2("clo", @"retToParent('" + returnstr + "');", this.Page);
                        }
                        return;
                    }
                }
                else if (frt.code == "FAIL")//支付失败
                {
                    // Extra wording is inserted after a fixed phrase in the core's message before
                    // it is logged and shown.
                    str = string.Format("支付失败,{0}！", frt.msg.Replace("后台没有配置", "后台没有配置或配置不正确"));
                    logPay(_flowNo, str);
                    timmer1.Enabled = false;
                    string msg = "支付失败，失败原因:" + frt.msg.Replace("后台没有配置", "后台没有配置或配置不正确");
                    string returnstr = string.Format("{0}&{1}", 0, msg);
                    Session["payWay"] = null;
                    if (_isBatch == "1")
                    {
                        RegisterJs2("clo", @"retToParentBatch('" + returnstr + "');", this.Page);
                    }
                    else
                    {
                        RegisterJs2("clo", "retToParent('" + returnstr + "');", this.Page);
                    }
                    return;
                }
            }

        }
        catch (Exception ex)
        {
            // Any exception ends polling and reports a generic failure to the parent, while the
            // log keeps the exception message.
            var str = string.Format("支付异常-查询付款状态,{0}！", ex.Message);
            logPay(_flowNo, str);
            timmer1.Enabled = false;
            string msg = "支付出现异常！";
            string returnstr = string.Format("{0}&{1}", 0, msg);
            Session["payWay"] = null;
            if (_isBatch == "1")
            {
                RegisterJs2("clo", @"retToParentBatch('" + returnstr + "');", this.Page);
            }
            else
            {
                RegisterJs2("clo", @"retToParent('" + returnstr + "');", this.Page);
            }
            return;
        }
    }
    protected void btnOK_Click(object sender, EventArgs e)
    {
        this.lblTips.Text = "";
        if (!this.CheckBeforeOk())
        {
            return;
        }
        // The merchant id comes from the branch's own setting when the branch pays separately.
        // Otherwise it comes from the global setting, which defaults to "1.0".
        BDBranchInfoBll branchBLL = new BDBranchInfoBll();
        bool isBranchPay = branchBLL.IsBranchPay(GVar.LoginBranchNo);
        string evmetorPayShopno = "";
        if (isBranchPay)
        {
            evmetorPayShopno = GetBranchPaySystemValue("sisspay_shopno", "");
        }
        else
        {
            evmetorPayShopno = PubClass.GetSystemValue("sisspay_shopno", "1.0");
        }
        // Inputs are locked before paying so the barcode can't be resubmitted while a trade runs.
        // Nothing here unlocks them; the outcome is handed to the parent instead.
        txtBarCode.ReadOnly = true;
        btnCancle.Enabled = false;
        btnOK.Enabled = false;
        string retMsg = string.Empty;
        // SPYHandle updates lblTips and registers the parent callback itself, so the click handler
        // needs nothing further.
        this.SPYHandle(evmetorPayShopno, out retMsg);
    }
    /// <summary>
    /// 记录日志
    /// </summary>
    /// <param name="flowNo"></param>
    /// <param name="content"></param>
    protected void logPay(string flowNo, string content)
    {
        // Writes one file per server-local day, named in yyyy-MM-dd form under ~/Log/SPYPAY. Each
        // entry is a block framed by separator lines and holds the time, the flow number and the
        // content.
        string strFilePath = Server.MapPath("~/Log/SPYPAY/" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".log");
        StringBuilder log = new StringBuilder();
        log.AppendLine(" ================================================================================---- ");
        log.AppendLine(" 时间---- " + DateTime.Now.ToString());
        log.AppendLine(" 流水号---- " + flowNo);
        log.AppendLine(" 信息---- " + content);
        log.AppendLine(" ================================================================================---- ");
        FileOper.WriteLog(strFilePath, log.ToString());
    }

    /// <summary>
    /// Overload that passes an empty default.
    /// </summary>
    private string GetBranchPaySystemValue(string sysid)
    {
        return GetBranchPaySystemValue(sysid, "");
    }
    /// <summary>
    /// Reads a setting scoped to the logged-in branch through CommonBLL, passing def on as the
    /// default.
    /// </summary>
    private string GetBranchPaySystemValue(string sysid, string def)
    {
        return CommonBLL.GetBranchPaySystemValue(GVar.LoginBranchNo, sysid, def);
    }
}
