/*
 * Serves a page for VIP recharge bonus rules: a paged grid lists the rules, and AjaxPro methods
 * add, update, delete and fetch single rules for client script. Each Ajax method returns "0" on
 * success and otherwise a message string. The fetch method instead returns an object literal, ""
 * or "-100". Rules whose branch_no is "ALL" may be fetched, changed or deleted only by login
 * branch "0000". Other branches may act only on rules whose branch passes the branch info Exists
 * check for the current login, trade type, area flag and operator. The add and update methods
 * repeat the same date checks before building a t_rm_vip_saveset.
 */
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class ProCode_Vip_VipRechargePresentNew : BasePage
{
    protected HtmlForm form1;
    protected HtmlButton btnInsert;
    protected HtmlButton btnModify;
    protected HtmlButton btnDelete;
    protected HtmlButton btnSet;
    protected HtmlButton btnExit;
    protected System.Web.UI.WebControls.Image Image8;
    protected HtmlGenericControl Span1;
    protected ScriptManager ScriptManager1;
    protected UpdatePanel UpdatePanel1;
    protected EVMETOR.WebControl.GridViewEx gvVipRecharge;
    protected Button btnGetData;
    protected HiddenField HFlowID;
    protected TextBox txtStartAmt;
    protected TextBox txtSendAmt;
    protected TextBox txtBeginDate;
    protected TextBox txtEndDate;
    protected HtmlInputText txtSendAcc;
    protected HtmlGenericControl flCnt;
    protected HtmlInputText txtSendCnt;
    protected Controls_UCBaseCode txtBranchList;
    protected Controls_UCBaseCode txtGiftCert;
    protected HtmlInputText txtCertAmt;
    protected HtmlInputText txtSendGift;
    protected HtmlInputText txtSendGiftCnt;

    RMVipSaveSetBll bll = new RMVipSaveSetBll();
    BDBranchInfoBll _dbBranchInfoBll = new BDBranchInfoBll();
    RMGiftCertificateBll _rmgiftcertificatebll = new RMGiftCertificateBll();
    /// <summary>
    /// Filled from the TradeVersions system value on first load and read only inside Page_Load.
    /// </summary>
    private string tradeVersion = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the page always carries the AjaxPro client
        // proxies for the [AjaxMethod] members below.
        Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipRechargePresentNew), this.Page);
        if (!IsPostBack)
        {
            tradeVersion = PubClass.GetSystemValue("TradeVersions", "");
            // Under trade version "A" the send count label, its input and any grid column bound to
            // send_cnt are hidden. The Ajax methods still accept send_cnt and default it to 1 when
            // it is empty.
            if (tradeVersion == "A")
            {
                flCnt.Visible = false;
                txtSendCnt.Style.Add("display", "none");
                DataControlFieldCollection dcfc = gvVipRecharge.Columns;
                foreach (DataControlField dcf in dcfc)
                {
                    EVMETOR.WebControl.BoundFieldEx bfe = dcf as EVMETOR.WebControl.BoundFieldEx;
                    if (bfe != null)
                    {
                        if (bfe.DataField == "send_cnt")
                        {
                            bfe.ColVisible = false;
                        }
                    }
                }
            }
            BindData();
        }

    }

    /// <summary>
    /// Binding is delegated to the grid control, so the first load and btnGetData_Click both
    /// refresh it the same way.
    /// </summary>
    private void BindData()
    {
        gvVipRecharge.DataTableBing();
    }

    protected void gvVipRecharge_Bind()
    {
        // The page size comes from the browser's reported screen height. For example, 480 gives
        // 480*2-250 = 710, and integer division 710/22 gives 32 rows; the division is done on ints
        // before conversion, so Math.Floor changes nothing.
        int a = Request.Browser.ScreenPixelsHeight * 2 - 250;
        double rows = a / 22;
        double cnt = Math.Floor(rows);
        gvVipRecharge.PageSize = Convert.ToInt32(cnt);
        // The paging state is read from the grid and filled by GetDataNew, limited to the login
        // branch and operator scope, then written back so the grid shows the fetched page.
        PagingBase page = ColumnsSetting.GetPagingModel(gvVipRecharge);
        bll.GetDataNew(page, GVar.LoginBranchNo.Trim(), GVar.TradeType, GVar.IsAreaOper, GVar.OperId);
        ColumnsSetting.SetPagingModel(page, gvVipRecharge);
    }

    [AjaxMethod]
    public string AddRechareg(string start_amt, string end_amt, string begin_date, string end_date, string send_amt, string send_acc)
    {
        try
        {
            DateTime st, et;
            // Both dates must parse before any comparison; an empty or malformed value returns a
            // message straight away.
            if (!DateTime.TryParse(begin_date, out st))
            {
                return "开始日期为空或格式不正确，请重新选择";
            }
            if (!DateTime.TryParse(end_date, out et))
            {
                return "结束日期为空或格式不正确，请重新选择";
            }
            DateTime ndate;
            // Gives today's date at midnight, so an end date equal to today passes and only
            // earlier end dates are refused.
            DateTime.TryParse(DateTime.Now.ToShortDateString(), out ndate);
            if (et < ndate)
            {
                return "结束日期不能小于当前日期";
            }
            if (st > et)
            {
                return "开始日期不能大于结束日期";
            }

            if (et < st)
            {
                return "开始日期必须小于结束日期";
            }

            // The rule applies to the login branch when IsVipOnly is "1" and to "ALL" otherwise. A
            // blank send_acc becomes 0, and a null send_acc throws inside the try and comes back
            // as the exception message.
            t_rm_vip_saveset item = new t_rm_vip_saveset
            {
                start_amt = start_amt.TryDec(),
                end_amt = end_amt.TryDec(),
                begin_date = Convert.ToDateTime(begin_date),
                end_date = Convert.ToDateTime(end_date),
                send_amt = send_amt.TryDec(),
                card_type = "",
                memo = "",
                branch_no = GVar.IsVipOnly == "1" ? GVar.LoginBranchNo : "ALL",
                send_acc = string.IsNullOrEmpty(send_acc.Trim()) ? 0 : send_acc.Trim().TryDec()
            };
            // HFlowID is cleared only when Insert reports rows, but "0" is returned whatever
            // Insert returns.
            if (bll.Insert(item, null) > 0 && this.HFlowID != null)
            {
                this.HFlowID.Value = "";
            }
            return "0";
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    [AjaxMethod]
    public string AddRecharegBranch(string start_amt, string end_amt, string begin_date, string end_date, string send_amt, string branch_no, string send_acc, string send_cnt, string GiftCert, string send_gift_qty, string send_gift_cnt, string send_cert_amt, string card_type)
    {
        try
        {
            DateTime st, et;
            if (!DateTime.TryParse(begin_date, out st))
            {
                return "开始日期为空或格式不正确，请重新选择";
            }
            if (!DateTime.TryParse(end_date, out et))
            {
                return "结束日期为空或格式不正确，请重新选择";
            }
            DateTime ndate;
            DateTime.TryParse(DateTime.Now.ToShortDateString(), out ndate);
            if (et < ndate)
            {
                return "结束日期不能小于当前日期";
            }
            if (st > et)
            {
                return "开始日期不能大于结束日期";
            }

            if (et < st)
            {
                return "开始日期必须小于结束日期";
            }
            // An empty gift certificate code skips the lookup; any other code must exist or the
            // rule is refused.
            if (GiftCert != string.Empty && !_rmgiftcertificatebll.CertInfoExists(GiftCert))
            {
                return "输入的礼券号不存在";
            }

            // memo stores the certificate amount, defaulting to "0". The send count, per-quantity
            // and certificate count each default to 1 when empty. IsVipOnly "1" replaces the
            // chosen branch with the login branch.
            t_rm_vip_saveset item = new t_rm_vip_saveset
            {
                start_amt = start_amt.TryDec(),
                end_amt = end_amt.TryDec(),
                begin_date = Convert.ToDateTime(begin_date),
                end_date = Convert.ToDateTime(end_date),
                send_amt = send_amt.TryDec(),
                card_type = card_type,
                memo = string.IsNullOrEmpty(send_cert_amt) ? "0" : send_cert_amt,
                branch_no = GVar.IsVipOnly == "1" ? GVar.LoginBranchNo : branch_no,
                send_acc = string.IsNullOrEmpty(send_acc.Trim()) ? 0 : send_acc.Trim().TryDec(),
                send_cnt = string.IsNullOrEmpty(send_cnt)?1:send_cnt.TryInt(),
                Send_Cert_code = string.IsNullOrEmpty(GiftCert) ? "" : GiftCert.Trim(),
                Send_cert_perqty = string.IsNullOrEmpty(send_gift_qty) ? 1 : send_gift_qty.TryInt(),
                Send_cert_cnt = string.IsNullOrEmpty(send_gift_cnt) ? 1 : send_gift_cnt.TryInt()
            };
            string msg = "";
            // The branch existence check is skipped whenever the branch value contains "ALL"
            // anywhere, not only when it equals "ALL".
            if (item.branch_no.IndexOf("ALL") == -1)
            {
                if (!_dbBranchInfoBll.Exists(item.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
                {
                    return item.branch_no + " 分店不存在！";
                }
            }
            // A true result means a matching rule already exists. The message filled through ref
            // takes priority over the generic duplicate text.
            bool flag = bll.ExistsNoFlowId(item, ref msg);

            if (flag)
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    return msg;
                }
                else
                {
                    return " 该充值优惠已存在，请无需再添加！";
                }

            }
            else
            {
                // The InsertNew result is not checked; reaching this line returns "0".
                bll.InsertNew(item);
                return "0";
            }
        }
        catch (Exception ex)
        {

            return ex.Message;
        }
    }

    /// <summary>
    /// AjaxPro 第二版修改充值优惠
    /// </summary>
    [AjaxMethod]
    public string UpRecharegBranch(string start_amt, string end_amt, string begin_date, string end_date, 
        string send_amt, string flow_id, string branch_no, string send_acc, string send_cnt, string GiftCert, string send_gift_qty, string send_gift_cnt, string send_cert_amt, string card_type)
    {
        try
        {
            DateTime st, et;

            if (!DateTime.TryParse(begin_date, out st))
            {
                return "开始日期为空或格式不正确，请重新选择";
            }
            if (!DateTime.TryParse(end_date, out et))
            {
                return "结束日期为空或格式不正确，请重新选择";
            }
            DateTime ndate;
            DateTime.TryParse(DateTime.Now.ToShortDateString(), out ndate);
            if (et < ndate)
            {
                return "结束日期不能小于当前日期";
            }
            if (st > et)
            {
                return "开始日期不能大于结束日期";
            }
            if (GiftCert != string.Empty && !_rmgiftcertificatebll.CertInfoExists(GiftCert))
            {
                return "输入的礼券号不存在";
            }

            // flow_id identifies the rule to overwrite. Unlike the add methods, branch_no is taken
            // as sent with no IsVipOnly override.
            t_rm_vip_saveset item = new t_rm_vip_saveset
            {
                flow_id = flow_id.TryInt(),
                start_amt = start_amt.TryDec(),
                end_amt = end_amt.TryDec(),
                begin_date = Convert.ToDateTime(begin_date),
                end_date = Convert.ToDateTime(end_date),
                send_amt = send_amt.TryDec(),
                card_type = card_type,
                memo = string.IsNullOrEmpty(send_cert_amt) ? "0" : send_cert_amt,
                branch_no = branch_no,
                send_acc = string.IsNullOrEmpty(send_acc.Trim()) ? 0 : send_acc.Trim().TryDec(),
                send_cnt = string.IsNullOrEmpty(send_cnt) ? 1 : send_cnt.TryInt(),

                Send_Cert_code = string.IsNullOrEmpty(GiftCert) ? "" : GiftCert.Trim(),
                Send_cert_perqty = string.IsNullOrEmpty(send_gift_qty) ? 1 : send_gift_qty.TryInt(),
                Send_cert_cnt = string.IsNullOrEmpty(send_gift_cnt) ? 1 : send_gift_cnt.TryInt()
            };
            if (item.end_date < item.begin_date)
            {
                return "开始日期必须小于结束日期";
            }
            // True only when the new branch has no "ALL" in it and is outside the operator's
            // branch scope.
            bool flag = item.branch_no.IndexOf("ALL") <= -1 && item.branch_no != "ALL" && !_dbBranchInfoBll.Exists(item.branch_no,GVar.LoginBranchNo,GVar.TradeType,GVar.IsAreaOper,GVar.OperId);
            if (flag)
            {
                return "该分店不存在！";
            }
            // The stored rule is loaded so that permission is judged on its current branch as well
            // as the new one. A flow_id with no stored rule throws here and returns the exception
            // text.
            t_rm_vip_saveset saved = bll.GetData(flow_id);
            // Outside branch "0000" the update is refused if the stored rule is "ALL", the new
            // branch contains "ALL", or the stored branch is out of scope. All checks run before
            // UpdateNew, so a refusal writes nothing.
            if (GVar.LoginBranchNo.Trim() != "0000" && (saved.branch_no == "ALL" || item.branch_no.IndexOf("ALL") > -1 || !_dbBranchInfoBll.Exists(saved.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId)))
            {
                return "分店无权限修改该充值优惠!";
            }
            bll.UpdateNew(item);
            return "0";
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    [AjaxMethod]
    public string DelRechareg(string flow_id)
    {
        string strFlag;
        // This lookup and the branch_no read sit outside any try, so their exceptions reach the
        // AjaxPro caller instead of becoming a returned message.
        t_rm_vip_saveset item = bll.GetData(flow_id);
        if (item.branch_no == "ALL")
        {
            //如果是总部分店，则全部删除、如果是非总部分店则提示无法更改其他分店的专项储值配置。
            if (GVar.LoginBranchNo.Trim() == "0000")
            {
                try
                {
                    // Delete needs only the key, so a fresh object carrying just flow_id is passed
                    // instead of the loaded rule.
                    item = new t_rm_vip_saveset();
                    item.flow_id = flow_id.TryInt();
                    bll.Delete(item);
                    strFlag = "0";
                }
                catch (Exception ex)
                {
                    strFlag = ex.Message;
                }
            }
            else
            {
                return "分店无权限删除该充值优惠!";
            }
        }

        else
        {
            // Branch "0000" may delete any non-"ALL" rule; other branches only rules whose branch
            // passes the scope check.
            if (GVar.LoginBranchNo.Trim() != "0000" && !_dbBranchInfoBll.Exists(item.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                return "分店无权限删除该充值优惠!";
            }
            try
            {
                item = new t_rm_vip_saveset();
                item.flow_id = flow_id.TryInt();
                bll.Delete(item);
                strFlag = "0";
            }
            catch (Exception ex)
            {
                strFlag = ex.Message;
            }
        }
        return strFlag;
    }

    [AjaxMethod]
    public string GetRechareg(string flow_id)
    {
        // A missing rule returns "". An "ALL" rule returns "-100" to any login other than "0000",
        // which client code can treat as no permission.
        t_rm_vip_saveset item = bll.GetData(flow_id);
        //如果是总部则都能修改
        if (item != null && item.branch_no == "ALL")
        {
            if (GVar.LoginBranchNo.Trim() == "0000")
            {
                if (item != null)
                {
                    // BaseType is parsed from the name "Branch" so the branch code can be turned
                    // into a display name.
                    BaseType baseType = (BaseType)Enum.Parse(typeof(BaseType), "Branch", false);
                    string branch_name = PubClass.GetBaseName(item.branch_no, baseType);
                    // Builds a single-quoted object literal by hand: amounts use "#0.00" (100
                    // becomes "100.00", 0.5 becomes "0.50") and dates use yyyy-MM-dd. For "ALL"
                    // rules Send_Cert_Amt is filled from memo, where the add and update methods
                    // store the certificate amount.
                    return string.Format("{{flow_id:'{0}',start_amt:'{1}',end_amt:'{2}',begin_date:'{3}',end_date:'{4}',send_amt:'{5}',branch_no:'{6}',branch_name:'{7}',send_acc:'{8}',send_cnt:'{9}',Send_Cert_code:'{10}',Send_Cert_Name:'{11}',Send_Cert_Amt:'{12}',Send_cert_perqty:'{13}',Send_cert_cnt:'{14}',card_type:'{15}'}}",
                        item.flow_id, item.start_amt?.ToString("#0.00"), item.end_amt?.ToString("#0.00"), item.begin_date?.ToString("yyyy-MM-dd"), item.end_date?.ToString("yyyy-MM-dd"), item.send_amt?.ToString("#0.00"), item.branch_no, branch_name, item.send_acc?.ToString("#0.00"), item.send_cnt,item.Send_Cert_code,item.Send_Cert_Name,item.memo, item.Send_cert_perqty,item.Send_cert_cnt,item.card_type);
                }


                else
                {
                    return "";
                }
            }
            else
            {
                return "-100";
            }
        }

        else
        {
            if (item != null)
            {
                BaseType baseType = (BaseType)Enum.Parse(typeof(BaseType), "Branch", false);
                string branch_name = PubClass.GetBaseName(item.branch_no, baseType);
                // Same literal as the "ALL" case, except that Send_Cert_Amt comes from the item's
                // Send_Cert_Amt property formatted as an amount, not from memo.
                return string.Format("{{flow_id:'{0}',start_amt:'{1}',end_amt:'{2}',begin_date:'{3}',end_date:'{4}',send_amt:'{5}',branch_no:'{6}',branch_name:'{7}',send_acc:'{8}',send_cnt:'{9}',Send_Cert_code:'{10}',Send_Cert_Name:'{11}',Send_Cert_Amt:'{12}',Send_cert_perqty:'{13}',Send_cert_cnt:'{14}',card_type:'{15}'}}",
                            item.flow_id, item.start_amt?.ToString("#0.00"), item.end_amt?.ToString("#0.00"), item.begin_date?.ToString("yyyy-MM-dd"), item.end_date?.ToString("yyyy-MM-dd"), item.send_amt?.ToString("#0.00"), item.branch_no, branch_name, item.send_acc?.ToString("#0.00"), item.send_cnt,item.Send_Cert_code,item.Send_Cert_Name,item.Send_Cert_Amt?.ToString("#0.00"), item.Send_cert_perqty,item.Send_cert_cnt,item.card_type);
            }


            else
            {
                return "";
            }
        }
    }
    /// <summary>
    /// Rebinds the grid; this button's client id is also given to the column settings window opened
    /// in btnSet_Click.
    /// </summary>
    protected void btnGetData_Click(object sender, EventArgs e)
    {
        BindData();
    }
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // Requires a menuId query value; without it ToString throws before the window opens.
        string funcId = Request.QueryString["menuId"].ToString();
        int tID = 1;
        OpenColumnsSettingWindow(funcId, tID, GVar.OperId, gvVipRecharge, this.Page, btnGetData.ClientID, "VipRechargePresentNew");
    }
}
