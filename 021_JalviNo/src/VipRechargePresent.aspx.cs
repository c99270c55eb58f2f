/*
 * Lists, adds, edits and deletes recharge-present rules, held as t_rm_vip_saveset records with an
 * amount range, a date window and the things to send. Most of the work is done in AjaxPro methods
 * that the browser calls; each returns "0" on success and otherwise a message text. Page_Load
 * copies query-string values into text boxes on the first request, and gvVipRecharge_Bind reads
 * those boxes later to choose between a query filtered by amount and VIP type and a normal branch
 * listing. Before calling RMVipSaveSetBll, the Ajax methods check the dates, the certificate
 * codes, the certificate-bag ids, the length of the VIP-type list and branch access, using the
 * GVar operator values. The literal "ALL" stands for every branch.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using AjaxPro;
using EVMETOR.Common;
using System.Linq;
using System.Collections.Generic;

public partial class ProCode_Vip_VipRechargePresent : BasePage
{
    /// <summary>
    /// Store for the recharge-present rules, used by every list, insert, update, delete and lookup
    /// below.
    /// </summary>
    private RMVipSaveSetBll bll = new RMVipSaveSetBll();
    /// <summary>
    /// Its Exists calls check a branch number against the logged-in operator's scope: login branch,
    /// trade type, area flag and operator id.
    /// </summary>
    private BDBranchInfoBll _dbBranchInfoBll = new BDBranchInfoBll();
    /// <summary>
    /// Used only to confirm that an entered certificate code or certificate-bag id exists.
    /// </summary>
    private RMGiftCertificateBll _rmgiftcertificatebll = new RMGiftCertificateBll();
    /// <summary>
    /// Replaced with a new instance in btnItemAdd_Click before it is used there.
    /// </summary>
    private RMVipInfoBll _vipBll = new RMVipInfoBll();
    private BDItemInfoBll _itemBll = new BDItemInfoBll();

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Runs on every request, postbacks included, so the browser-side proxies for the
        // [AjaxMethod] members stay registered.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipRechargePresent), Page);

        if (!IsPostBack)
        {
            // A type of "1" puts the page in selection mode: the is_Show area is hidden, the grid
            // lists rules by amount and VIP type, and clicking a row hands its flow id to
            // RetSelValue.
            string type = Request.QueryString["type"];

            // These values are read only on the first request, so they are kept in text boxes for
            // gvVipRecharge_Bind to read on later postbacks.
            string recharge_amt = Request.QueryString["recharge_amt"];
            string vip_type = Request.QueryString["vip_type"];
            this.txtRechargeAmt.Text = recharge_amt;
            this.txtvip_type.Text = vip_type;

            if (type == "1")
            {
                this.is_Show.Visible = false;
                this.is_scroll.Style["Style"] = "overflow: auto; width: 700px;height: 456px;overflow: scroll;";
                // txtType carries the mode to gvVipRecharge_Bind and gvVipRecharge_RowDataBound
                // across postbacks.
                this.txtType.Text = "1";
            }

            // Opens the first tab. Each button posts back only when the client ShowIsDiv call
            // returns true; the numbers 1 to 6 pair each button with its own tab.
            RegisterJs("TabShowDiv('divBlock1','btnSendMoney');", this.Page);
            btnSendMoney.Attributes.Add("onclick", "if(!ShowIsDiv(1,'btnSendMoney')) return false;");
            btnSendAcc.Attributes.Add("onclick", "if(!ShowIsDiv(2,'btnSendAcc')) return false;"); 
            btnSendCert.Attributes.Add("onclick", "if(!ShowIsDiv(3,'btnSendCert')) return false;");
            btnSendGiftBag.Attributes.Add("onclick", "if(!ShowIsDiv(4,'btnSendGiftBag')) return false;");
            btnSendItem.Attributes.Add("onclick", "if(!ShowIsDiv(5,'btnSendItem')) return false;");
            btnSendJc.Attributes.Add("onclick", "if(!ShowIsDiv(6,'btnSendJc')) return false;");
            BindData();
        }

    }
    /// <summary>
    /// 绑定数据
    /// </summary>
    private void BindData()
    {
        // Rebinds gvVipRecharge at its current page index; btnQuery_Click resets the page before
        // it does the same.
        gvVipRecharge.DataTableBing();

    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Going back to the first page stops a new query from asking for a page beyond the end of
        // a shorter result.
        gvVipRecharge.CurrentPageIndex = 0;
        gvVipRecharge.DataTableBing();

    }
    protected void gvVipRecharge_Bind()
    {
        // pModel takes the grid's paging and column settings in, and SetPagingModel at the end
        // writes the filled result back to the grid.
        PagingBase pModel = ColumnsSetting.GetPagingModel(this.gvVipRecharge);

        string branch_no = "";
        branch_no = GVar.LoginBranchNo.Trim();

        // Any selection that contains "ALL" collapses to just "ALL"; for example "ALL,001" becomes
        // "ALL".
        string ShowAllStr = txtBranchListSelect.Text.Trim();
        if (!string.IsNullOrEmpty(ShowAllStr))
        {
            if (ShowAllStr.Contains("ALL"))
            {
                ShowAllStr = "ALL";
            }
        }

        decimal amt = 0;

        if (txtType.Text == "1")
        {
            amt = SIString.TryDec(txtRechargeAmt.Text.Trim());
            // An amount of zero is replaced by 0.0001, so the filtered query never gets an exact
            // zero.
            if (amt == 0)
            {
                amt = Convert.ToDecimal(0.0001);
            }
            // Selection mode lists the rules that match the amount and VIP type; the branch
            // selection box plays no part here.
            bll.GetDataUsedType(pModel, branch_no, GVar.TradeType, GVar.IsAreaOper, GVar.OperId, amt, txtvip_type.Text);
        }
        else
        {
            // Normal mode filters by the selected branches, or by every branch when the value is
            // "ALL".
            bll.GetData(pModel, branch_no, GVar.TradeType, GVar.IsAreaOper, GVar.OperId, ShowAllStr);
        }
        ColumnsSetting.SetPagingModel(pModel, gvVipRecharge);
    }

    /// <summary>
    /// Adds one rule. When IsVipOnly is "1" it belongs to the login branch, otherwise to "ALL". Any
    /// exception is returned as its message text instead of "0".
    /// </summary>
    [AjaxMethod]
    public string AddRechareg(string start_amt, string end_amt, string begin_date, string end_date, string send_amt, string send_acc)
    {
        try
        {
            DateTime start;
            if (!DateTime.TryParse(begin_date, out start))
            {
                return "开始日期为空或格式不正确，请重新选择";
            }

            DateTime end;
            if (!DateTime.TryParse(end_date, out end))
            {
                return "结束日期为空或格式不正确，请重新选择";
            }

            DateTime today;
            // Taking the date through its short string form drops the time of day, so an end date
            // equal to today passes the check below.
            DateTime.TryParse(DateTime.Now.ToShortDateString(), out today);
            if (end < today)
            {
                return "结束日期不能小于当前日期";
            }


            if (start > end)
            {
                return "开始日期不能大于结束日期";
            }
            if (end < start)
            {
                return "开始日期必须小于结束日期";
            }

            t_rm_vip_saveset model = new t_rm_vip_saveset();
            model.start_amt = SIString.TryDec(start_amt);
            model.end_amt = SIString.TryDec(end_amt);
            // These strings have already passed TryParse, so parsing them again succeeds.
            model.begin_date = DateTime.Parse(begin_date);
            model.end_date = DateTime.Parse(end_date);
            model.send_amt = SIString.TryDec(send_amt);
            model.card_type = "";
            model.memo = "";
            model.branch_no = GVar.IsVipOnly == "1" ? GVar.LoginBranchNo : "ALL";
            // An empty or blank send_acc is stored as 0.
            model.send_acc = string.IsNullOrEmpty(send_acc.Trim())?0:SIString.TryDec(send_acc.Trim());
            // The insert count decides only whether HFlowID is cleared; "0" is returned either
            // way.
            if (bll.Insert(model, null) > 0)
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
    /// <summary>
    /// Builds one rule per selected branch and checks every one for a clash before any insert, so a
    /// single duplicate stops the whole batch and nothing is written. Any exception comes back as
    /// its message.
    /// </summary>
    [AjaxMethod]
    public string AddRecharegBranch(string start_amt, string end_amt, string begin_date, string end_date, string send_amt, string branch_no,string send_acc,string send_cnt,
        string GiftCert, string send_gift_qty, string send_gift_cnt, string viptype_list, string acc_type, string send_certbag_id, int send_certbag_perqty, int send_certbag_cnt)
    {
        try
        {
            DateTime start;
            if (!DateTime.TryParse(begin_date, out start))
            {
                return "开始日期为空或格式不正确，请重新选择";
            }

            DateTime end;
            if (!DateTime.TryParse(end_date, out end))
            {
                return "结束日期为空或格式不正确，请重新选择";
            }

            DateTime today;
            DateTime.TryParse(DateTime.Now.ToShortDateString(), out today);
            if (end < today)
            {
                return "结束日期不能小于当前日期";
            }

            if (start > end)
            {
                return "开始日期不能大于结束日期";
            }
            if (end < start)
            {
                return "开始日期必须小于结束日期";
            }


            // Certificate codes and bag ids are checked only when given; an empty value skips the
            // check and is stored empty.
            if(!string.IsNullOrEmpty(GiftCert))
            {
                if(!_rmgiftcertificatebll.CertInfoExists(GiftCert))
                {
                    return "输入的礼券号不存在";
                }
            }

             if(!string.IsNullOrEmpty(send_certbag_id))
             {
                 if(!_rmgiftcertificatebll.CertBagInfoExists(send_certbag_id))
                 {
                     return "输入的券包编号不存在";
                 }
             }

            
            // The VIP-type list may hold at most 2000 characters; a longer list gets a message
            // asking the user to split the work.
            if (!string.IsNullOrEmpty(viptype_list))
            {
                if (viptype_list.Length > 2000)
                {
                    return " 选择的会员等级过多，请分单操作！";
                }
            }
            
         
            // The comma list loses empty entries, so "001,,002" gives ["001","002"]. If any entry
            // is "ALL", the list shrinks to a single "ALL" entry and the per-branch existence
            // check is skipped.
            string[] branch_nos = branch_no.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (branch_nos.Contains("ALL"))
            {
                branch_no = "ALL";
                branch_nos = new string[] { "ALL" };
            }
            else
            {
                for (int i = 0; i < branch_nos.Length; i++)
                {

                    // Every listed branch must lie within the operator's scope; the first one that
                    // fails ends the call.
                    if (!_dbBranchInfoBll.Exists(branch_nos[i], GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
                    {
                        return branch_no + " 分店不存在！";
                    }

                }
            }
            

           

            // Models are collected first, so inserts begin only after every branch has passed the
            // duplicate check.
            List<t_rm_vip_saveset> models = new List<t_rm_vip_saveset>();
            for (int i = 0; i < branch_nos.Length; i++)
            {
                t_rm_vip_saveset model = new t_rm_vip_saveset();
                model.start_amt = SIString.TryDec(start_amt);
                model.end_amt = SIString.TryDec(end_amt);
                model.begin_date = DateTime.Parse(begin_date);
                model.end_date = DateTime.Parse(end_date);
                model.send_amt = SIString.TryDec(send_amt);
                model.card_type = "";
                model.memo = "";
                // When IsVipOnly is "1", every model gets the login branch. Three listed branches
                // then give three models for the same branch, and the duplicate check applies to
                // each of them.
                model.branch_no = GVar.IsVipOnly == "1" ? GVar.LoginBranchNo : branch_nos[i];
                model.send_acc = string.IsNullOrEmpty(send_acc.Trim()) ? 0 : SIString.TryDec(send_acc.Trim());
                // Empty counts default to 1, an empty VIP-type list to "ALL", and an empty
                // acc_type to "0".
                model.send_cnt = string.IsNullOrEmpty(send_cnt) ? 1 : SIString.TryInt(send_cnt);
                
                model.Send_Cert_code =string.IsNullOrEmpty(GiftCert) ? "" : GiftCert.Trim();
                model.Send_cert_perqty = string.IsNullOrEmpty(send_gift_qty) ? 1 : SIString.TryInt(send_gift_qty);
                model.Send_cert_cnt = string.IsNullOrEmpty(send_gift_cnt) ? 1 : SIString.TryInt(send_gift_cnt);
                model.viptype_list = string.IsNullOrEmpty(viptype_list) ? "ALL" : viptype_list.Trim();
                model.acc_type = string.IsNullOrEmpty(acc_type) ? "0" : acc_type.Trim();
                model.send_certbag_id = send_certbag_id;
                model.send_certbag_perqty = send_certbag_perqty;
                model.send_certbag_cnt = send_certbag_cnt;
                string strErr = string.Empty;

                // True means the rule clashes with an existing one. If strErr was also filled,
                // that text is returned in place of the generic "already exists" message.
                bool flag = bll.ExistsNoFlowId(model,ref strErr);

                if (flag)
                {
                    if (!string.IsNullOrEmpty(strErr))
                    {
                       return strErr;
                    }
                    else return " 该充值优惠已存在，请无需再添加！";
                }
                else
                {
                    models.Add(model);
                
                }
            }
            // The inserts run one at a time, and their return values are not checked.
            foreach (t_rm_vip_saveset m in models)
            {
                bll.Insert(m, null);
            }
            return "0";
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    /// <summary>
    /// Updates the single rule given by flow_id, using the branch_no exactly as passed; unlike the
    /// add methods, IsVipOnly does not replace it.
    /// </summary>
    [AjaxMethod]
    public string UpRecharegBranch(string start_amt, string end_amt, string begin_date, string end_date, string send_amt, string flow_id, string branch_no, string send_acc, string send_cnt,
    string GiftCert, string send_gift_qty, string send_gift_cnt, string viptype_list, string acc_type, string send_certbag_id, int send_certbag_perqty, int send_certbag_cnt)
    {
        try
        {
            DateTime start;
            if (!DateTime.TryParse(begin_date, out start))
            {
                return "开始日期为空或格式不正确，请重新选择";
            }

            DateTime end;
            if (!DateTime.TryParse(end_date, out end))
            {
                return "结束日期为空或格式不正确，请重新选择";
            }

            DateTime today;
            DateTime.TryParse(DateTime.Now.ToShortDateString(), out today);
            if (end < today)
            {
                return "结束日期不能小于当前日期";
            }

            if (start > end)
            {
                return "开始日期不能大于结束日期";
            }

            if (GiftCert != string.Empty)
            {
                if (!_rmgiftcertificatebll.CertInfoExists(GiftCert))
                {
                    return "输入的礼券号不存在";
                }
            }

            if (!string.IsNullOrEmpty(send_certbag_id))
            {
                if (!_rmgiftcertificatebll.CertBagInfoExists(send_certbag_id))
                {
                    return "输入的券包编号不存在";
                }
            }

            t_rm_vip_saveset model = new t_rm_vip_saveset();
            // flow_id selects the stored record that Update overwrites with all of the fields set
            // below.
            model.flow_id = SIString.TryInt(flow_id);
            model.start_amt = SIString.TryDec(start_amt);
            model.end_amt = SIString.TryDec(end_amt);
            model.begin_date = DateTime.Parse(begin_date);
            model.end_date = DateTime.Parse(end_date);
            model.send_amt = SIString.TryDec(send_amt);
            model.card_type = "";
            model.memo = "";
            model.branch_no = branch_no;
            model.send_acc = string.IsNullOrEmpty(send_acc.Trim()) ? 0 : SIString.TryDec(send_acc.Trim());
            model.send_cnt = string.IsNullOrEmpty(send_cnt) ? 1 : SIString.TryInt(send_cnt);

            model.Send_Cert_code = string.IsNullOrEmpty(GiftCert) ? "" : GiftCert.Trim();
            model.Send_cert_perqty = string.IsNullOrEmpty(send_gift_qty) ? 1 : SIString.TryInt(send_gift_qty);
            model.Send_cert_cnt = string.IsNullOrEmpty(send_gift_cnt) ? 1 : SIString.TryInt(send_gift_cnt);
            model.viptype_list = string.IsNullOrEmpty(viptype_list) ? "ALL" : viptype_list.Trim();
            model.acc_type = string.IsNullOrEmpty(acc_type) ? "0" : acc_type.Trim();
            model.send_certbag_id = send_certbag_id;
            model.send_certbag_perqty = send_certbag_perqty;
            model.send_certbag_cnt = send_certbag_cnt;




            // This order check runs on the parsed model dates, after the model has been built.
            if (model.end_date < model.begin_date)
            {
                return "开始日期必须小于结束日期";
            }

            // The branch check runs only when branch_no contains no "ALL" at all; a value such as
            // "ALL" or "ALL,001" skips it.
            if (model.branch_no.IndexOf("ALL") <= -1 && model.branch_no != "ALL")
            {
                if (!_dbBranchInfoBll.Exists(model.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
                {
                    return "该分店不存在！";
                }
            }

            // viptype_list has been defaulted to "ALL" above, so it is never null here.
            if (model.viptype_list.Length > 2000)
            {
                return " 选择的会员等级过多，请分单操作！";
            }

            // The Update result is not checked; "0" is returned whenever no exception was raised.
            bll.Update(model, null);

            return "0";
        }
        catch (Exception ex)
        {
            return ex.Message;
        }

    }
    /// <summary>
    /// A rule for "ALL" can be deleted only when the login branch is "0000". Any other rule needs
    /// login branch "0000" or its branch to be within the operator's scope. The delete model
    /// carries only the flow_id.
    /// </summary>
    [AjaxMethod]
    public string DelRechareg(string flow_id)
    {
        t_rm_vip_saveset retModel = bll.GetData(flow_id);
        string ret = "";
        if (retModel.branch_no == "ALL")
        {
            if (GVar.LoginBranchNo.Trim() == "0000")
            {
                try
                {
                    t_rm_vip_saveset crModel = new t_rm_vip_saveset();
                    crModel.flow_id = SIString.TryInt(flow_id);
                    bll.Delete(crModel);
                    ret = "0";
                }
                catch (Exception ex)
                {
                    ret = ex.Message;
                }
            }
            else
            {
                return "分店无权限删除该充值优惠!";
            }
        }
        else
        {
            // Login branch "0000" skips the scope check entirely.
            if (GVar.LoginBranchNo.Trim() != "0000" && !_dbBranchInfoBll.Exists(retModel.branch_no, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
            {
                return "分店无权限删除该充值优惠!";
            }
            try
            {
                t_rm_vip_saveset crModel = new t_rm_vip_saveset();
                crModel.flow_id = SIString.TryInt(flow_id);
                bll.Delete(crModel);
                ret = "0";
            }
            catch (Exception ex)
            {
                ret = ex.Message;
            }

        }

        return ret; ;
    }
    [AjaxMethod]
    public string GetRechareg(string flow_id)
    {
        // Returns a JavaScript object-literal string with single-quoted values. It is "-100" when
        // an "ALL" rule is asked for from a login branch other than "0000", and "" when no record
        // is found.
        t_rm_vip_saveset retModel = bll.GetData(flow_id);
        if (retModel != null && retModel.branch_no == "ALL")
        {
            if (GVar.LoginBranchNo.Trim() == "0000")
            { 
                if (retModel != null)
                {
                    // Parsing "Branch" gives the BaseType used to look up the branch's display
                    // name.
                    BaseType bt = (BaseType)Enum.Parse(typeof(BaseType), "Branch");
                    string name = PubClass.GetBaseName(retModel.branch_no, bt);

                    // Doubled braces print literal braces. Amounts use "#0.00" (50 gives "50.00"),
                    // dates use yyyy-MM-dd, and a null nullable value appears as an empty string
                    // between the quotes.
                    return string.Format("{{flow_id:'{0}',start_amt:'{1}',end_amt:'{2}',begin_date:'{3}',end_date:'{4}',send_amt:'{5}',branch_no:'{6}',branch_name:'{7}',send_acc:'{8}',send_cnt:'{9}',Send_Cert_code:'{10}',Send_Cert_Name:'{11}',Send_Cert_Amt:'{12}',Send_cert_perqty:'{13}',Send_cert_cnt:'{14}',viptype_list:'{15}',acc_type:'{16}',send_certbag_id:'{17}',send_certbag_name:'{18}',send_certbag_perqty:'{19}',send_certbag_cnt:'{20}'}}",
                        retModel.flow_id, retModel.start_amt?.ToString("#0.00"), retModel.end_amt?.ToString("#0.00"), retModel.begin_date?.ToString("yyyy-MM-dd"), retModel.end_date?.ToString("yyyy-MM-dd"), retModel.send_amt?.ToString("#0.00"), retModel.branch_no, name, retModel.send_acc?.ToString("#0.00"), retModel.send_cnt, retModel.Send_Cert_code, retModel.Send_Cert_Name, retModel.Send_Cert_Amt?.ToString("#0.00"), retModel.Send_cert_perqty, retModel.Send_cert_cnt, retModel.viptype_list, retModel.acc_type, retModel.send_certbag_id, retModel.send_certbag_name, retModel.send_certbag_perqty, retModel.send_certbag_cnt);
                }
                return "";
            }
            else
            {
                return "-100";
            }
        }
        else
        {
            if (retModel != null)
            {
                BaseType bt = (BaseType)Enum.Parse(typeof(BaseType), "Branch");
                string name = PubClass.GetBaseName(retModel.branch_no, bt);

                return string.Format("{{flow_id:'{0}',start_amt:'{1}',end_amt:'{2}',begin_date:'{3}',end_date:'{4}',send_amt:'{5}',branch_no:'{6}',branch_name:'{7}',send_acc:'{8}',send_cnt:'{9}',Send_Cert_code:'{10}',Send_Cert_Name:'{11}',Send_Cert_Amt:'{12}',Send_cert_perqty:'{13}',Send_cert_cnt:'{14}',viptype_list:'{15}',acc_type:'{16}',send_certbag_id:'{17}',send_certbag_name:'{18}',send_certbag_perqty:'{19}',send_certbag_cnt:'{20}'}}",
                    retModel.flow_id, retModel.start_amt?.ToString("#0.00"), retModel.end_amt?.ToString("#0.00"), retModel.begin_date?.ToString("yyyy-MM-dd"), retModel.end_date?.ToString("yyyy-MM-dd"), retModel.send_amt?.ToString("#0.00"), retModel.branch_no, name, retModel.send_acc?.ToString("#0.00"), retModel.send_cnt, retModel.Send_Cert_code, retModel.Send_Cert_Name, retModel.Send_Cert_Amt?.ToString("#0.00"), retModel.Send_cert_perqty, retModel.Send_cert_cnt, retModel.viptype_list, retModel.acc_type, retModel.send_certbag_id, retModel.send_certbag_name, retModel.send_certbag_perqty, retModel.send_certbag_cnt);
            }
            return "";
        }

    }
    /// <summary>
    /// Reloads the grid; this button's client id is passed to OpenColumnsSettingWindow in
    /// btnSet_Click.
    /// </summary>
    protected void btnGetData_Click(object sender, EventArgs e)
    {
        BindData();
    }

    /// <summary>
    /// 列宽设置
    /// </summary>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // menuId must be in the query string; if it is missing, ToString throws.
        string menuId = Request.QueryString["menuId"].ToString();
        int type = 1;
        OpenColumnsSettingWindow(menuId, type, GVar.OperId, this.gvVipRecharge, this.Page, btnGetData.ClientID, "VipRechargePresent");
    }

    #region 赠送商品

    protected void btnItemAdd_Click(object sender, EventArgs e)
    {
        _vipBll = new RMVipInfoBll();

        // The gift-goods table goes into Session["ItemInfo"] before the selection dialog opens.
        DataTable dt = _vipBll.GetSendGiftGoods();
        Session["ItemInfo"] = dt;

        // Centres the dialog. With availHeight 768, iTop = (768-30-480)/2 = 129.
        string dlgScript = "var iWidth=495;var iHeight=480;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
               
        // menuId is JavaScript-encoded so its value cannot break out of the quoted script string.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + dlgScript + "window.showModalDialog('../Prc/PromotionItemFilter.aspx?menuId=" + HttpUtility.JavaScriptStringEncode(Request.QueryString["menuId"].ToString()) + "',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=商品选择;center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    protected void btnItemDel_Click(object sender, EventArgs e)
    {
        // hidSendItemCode holds the item_no of the row chosen for removal; when it is empty, the
        // user is alerted and nothing changes.
        if (string.IsNullOrEmpty(hidSendItemCode.Text.Trim()))
        {
            Alert("请选中要删除的商品！",this.Page);
            return;
        }
        // Clone copies only the schema; the rows that remain are copied in one by one with
        // ImportRow.
        DataTable dt = gvSendItemList.DtSource.Clone();
        // Keeps every row except the chosen item_no. Single quotes are doubled, so a code such as
        // O'1 still forms a valid filter literal.
        DataRow[] rowsArray = gvSendItemList.DtSource.Select("item_no <> '" + hidSendItemCode.Text.Trim().Replace("'", "''") + "'");
        foreach (DataRow row in rowsArray)
        {
            dt.ImportRow(row);
        }
        gvSendItemList.DtSource = dt;
        gvSendItemList.DataTableBing();
    }

    protected void gvSendItemList_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {

    }

    protected void gvSendJcList_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {

    }

    protected void gvSendItemList_CellEdit(object sender, GridViewCellEventArgs e)
    {

    }

    protected void gvSendJcList_CellEdit(object sender, GridViewCellEventArgs e)
    {

    }

    /// <summary>
    /// Only applies the general column settings to the grid.
    /// </summary>
    protected void gvSendItemList_Bind()
    {
        ColumnsSetting.SetGeneralColunms(this.gvSendItemList);
    }

    protected void gvSendJcList_Bind()
    {
        ColumnsSetting.SetGeneralColunms(this.gvSendJcList);
    }

    #endregion

    protected void btnInsert_ServerClick(object sender, EventArgs e)
    {

    }
    protected void btnModify_ServerClick(object sender, EventArgs e)
    {

    }
    protected void gvVipRecharge_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (txtType.Text == "1")
            {
                // In selection mode, each data row's click passes that row's hidden flow id to the
                // client RetSelValue function.
                e.Row.Attributes.Add("onclick", "RetSelValue(" + ((HiddenField)e.Row.Cells[18].FindControl("hidflowid")).Value + ")");
            }
        }
    }
}
