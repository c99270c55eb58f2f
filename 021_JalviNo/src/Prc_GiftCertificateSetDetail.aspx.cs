/*
 * Backs a web form that edits one gift-certificate definition. It covers the base fields, the
 * validity rules, the usable weekdays, the issuing and using branch lists, the goods and service
 * scope lists, the supplier cost share and how certificate numbers are generated. On the first
 * request Page_Load moves the certificate code, class and action from the query string into hidden
 * fields, InitCertClsNo fills the class list, InitInfo copies the stored record into the controls,
 * and then the four grids are loaded. Grid edits, add, delete, picker and Excel-import postbacks
 * change each grid's DtSource in place and rebind it, relying on those tables still holding the
 * unsaved rows on later postbacks. btnSave_ServerClick validates everything, gathers a new model,
 * the number-generation settings and the lists, saves them in one BLL call and writes an operator
 * log entry.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq;
using System.Configuration;
using System.Web.UI.WebControls;

using EVMETOR.Common;
using EVMETOR.ISHOP4;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

public partial class ProCode_Prc_GiftCertificateSetDetail : BasePage
{
    /// <summary>
    /// Business-layer object used for every lookup and for the final save; it is created afresh
    /// with each page instance, and ASP.NET makes a new page instance per request.
    /// </summary>
    private RMGiftCertificateBll _giftBll = new RMGiftCertificateBll();
    /// <summary>
    /// Replaced in InitInfo by the record loaded for hidCertCode; btnSave_ServerClick builds its
    /// own model and does not read this one, so it only matters during the first request.
    /// </summary>
    private t_rm_giftcert_baseinfo _model = new t_rm_giftcert_baseinfo();
    /// <summary>
    /// Key added to the condition dictionary in UploadAndImportFile; its value is the quote-joined
    /// list of item numbers read from the uploaded sheet.
    /// </summary>
    private readonly string IMPORTEDITEMS = "importedItems";// 从excel中读取的商品号集合

    protected void Page_Load(object sender, EventArgs e)
    {
        // Loading runs only on the first request; InitInfo overwrites every control, so running it
        // again on a postback would discard whatever the user has typed since.
        if (!IsPostBack)
        {
            string parCertCode = string.Empty;
            string certCls = string.Empty;
            string action = string.Empty;
            // A missing parameter makes the indexer return null and ToString throw, and the catch
            // turns that into an empty string; the same pattern repeats for CertCls and action. An
            // empty parCertCode means a new certificate, and action "copy" means the loaded record
            // serves as a template for a new code.
            try
            {
                parCertCode = Request.QueryString["parCertCode"].ToString();
            }
            catch (Exception)
            {
                parCertCode = "";
            }
            try
            {
                certCls = Request.QueryString["CertCls"].ToString();
            }
            catch (Exception)
            {
                certCls = "";
            }
            try
            {
                action = Request.QueryString["action"].ToString();
            }
            catch (Exception)
            {
                action = "";
            }
            // The three values go into hidden fields because later postbacks, the save included,
            // read them from there rather than from the query string.
            hidCertCode.Value = parCertCode;
            hidCertCls.Value = certCls;
            hidAction.Value = action;
            // InitCertClsNo must run before InitInfo, which sets ddlCertClass.SelectedValue and
            // therefore needs the items to exist already.
            InitCertClsNo();
            InitInfo();
            // The goods and service lists are loaded after InitInfo because setGoodsList and
            // setServiceList pass GetConditions, which reads the scope radio selections that
            // InitInfo has just set from the record.
            gvSBList.DataTableBing();
            gvUBList.DataTableBing();
            setGoodsList();
            setServiceList();
        }
        // These registrations sit outside the IsPostBack check, so the header scripts,
        // TypeChangEven and PrefixClick are sent again with every response, postbacks included.
        RegisterJs2("SB", "SetHeader('div_RootHeaderSB','ctl00_MPContent_gvSBList', 'SheetDetailSB')", this.Page);
        RegisterJs2("UB", "SetHeader('div_RootHeaderUB','ctl00_MPContent_gvUBList', 'SheetDetailUB')", this.Page);
        RegisterJs2("GD", "SetHeader('div_RootHeaderGoods','ctl00_MPContent_gvGoodsList', 'SheetDetailGoods')", this.Page);
        RegisterJs2("SV", "SetHeader('div_RootHeaderService','ctl00_MPContent_gvServiceList', 'SheetDetailService')", this.Page);
        RegisterJs2("COB", "TypeChangEven()", this.Page);
        RegisterJs("PrefixClick()", this.Page);
    }
    protected void btnInsert_ServerClick(object sender, EventArgs e)
    {
        // The redirect carries empty parCertCode and CertCls values, so the next Page_Load starts
        // a blank record and InitCertClsNo preselects class "00".
        Response.Redirect("GiftCertificateSetDetail.aspx?menuId=3201&parCertCode=&CertCls=");
    }

    protected void btnReturn_ServerClick(object sender, EventArgs e)
    {
        Response.Redirect("GiftCertificateSet.aspx?menuId=3201");
    }

    /// <summary>
    /// Builds the filter passed to the BLL list queries: the certificate code from the hidden
    /// field, which is empty for a new record, and the current goods and service scope types.
    /// UploadAndImportFile adds one more key to the returned dictionary.
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("cert_code", this.hidCertCode.Value.ToString());
        dic.Add("Limit_GoodsType", this.radLimitGoods.SelectedValue.ToString());
        dic.Add("Limit_ServiceType", this.rdoLimitService.SelectedValue.ToString());
        return dic;
    }
    #region 初始化券类别
    /// <summary>
    /// Rebuilds the class drop-down from RMGiftCertClsBll.Select and preselects the item whose
    /// trimmed cert_clsno equals hidCertCls, or "00" when that field is empty; e.g. CertCls=05 in
    /// the query string selects the row whose code trims to 05. With no rows the list gets a single
    /// fallback item valued "00". Clearing first keeps a repeat call from duplicating items.
    /// </summary>
    public void InitCertClsNo()
    {
        this.ddlCertClass.Items.Clear();
        RMGiftCertClsBll certclsbll = new RMGiftCertClsBll();
        DataTable dt = certclsbll.Select();
        string certClsCode = string.Empty;
        if (dt != null && dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ListItem item = new ListItem();
                item.Value = dt.Rows[i]["cert_clsno"].ToString().Trim();
                item.Text = dt.Rows[i]["cert_clsname"].ToString().Trim();
                // The target code depends only on the hidden field, so every row of the loop
                // computes the same value.
                if (this.hidCertCls.Value != "")
                {
                    certClsCode = this.hidCertCls.Value;
                }
                else
                {
                    certClsCode = "00";
                }
                if (item.Value == certClsCode)
                {
                    item.Selected = true;
                }
                this.ddlCertClass.Items.Add(item);
            }
        }
        else
        {
            this.ddlCertClass.Items.Add(new ListItem("默认类别", "00"));
        }
    }
    #endregion
    /// <summary>
    /// Loads the record named by hidCertCode and copies each field into its control, then decides
    /// which fields stay editable and restores the share type, the supplier share, the
    /// number-generation settings and the point and goods-restriction flags. It is called once, on
    /// the first request, after InitCertClsNo.
    /// </summary>
    public void InitInfo()
    {
        _model = _giftBll.GetGiftCertModel(hidCertCode.Value);
        // For a copy the code box is emptied so a new code has to be entered, while
        // hidCertCodeOther below still keeps the source record's code.
        if(hidAction.Value == "copy")
            this.txtCertCode.Text = "";//复制只发生在新增期
        else
            this.txtCertCode.Text = _model.cert_code;
        this.hidCertCodeOther.Value = _model.cert_code;
        this.ddlSendStatus.SelectedValue = _model.send_status;
        this.txtDescrible.Text = _model.memo;
        this.ddlCertType.SelectedValue = _model.cert_type;
        this.txtCertVal.Text = PubClass.FormatAmount(_model.cert_amt.ToString());
        this.txtDisAmt.Text = PubClass.FormatAmount(_model.dis_amt.ToString());
        this.txtPreNums.Text = _model.pre_nums.ToString();
        // A date is written only when the model value's text is non-empty, and only the first ten
        // characters of PubClass.FormatDate's result are shown; the start goes to Text and the end
        // to Text2 of the same range control, which btnSave reads back the same way.
        if (_model.begin_date.ToString() != "")
        {
            this.txtBeginAndEnd.Text = PubClass.FormatDate(_model.begin_date.ToString()).Substring(0, 10);
        }
        if (_model.end_date.ToString() != "")
        {
            this.txtBeginAndEnd.Text2 = PubClass.FormatDate(_model.end_date.ToString()).Substring(0, 10);
        }
        this.txtStartDay.Text = _model.start_day.ToString();
        this.txtValidity.Text = _model.validity_day.ToString();
        // validity_type "1" selects the fixed date range (radDate); any other stored value selects
        // the day-count mode, for which btnSave writes "2".
        if (_model.validity_type == "1")
            this.radDate.Checked = true;
        else
            this.radDay.Checked = true;
        // week is read as seven flags from Monday at index 0 to Sunday at index 6, each "1"
        // meaning ticked; e.g. "1111100" ticks Monday to Friday. btnSave builds the string in the
        // same order, and the field needs at least seven characters for these Substring calls.
        this.chkMonday.Checked = _model.week.Substring(0, 1).ToString() == "1" ? true : false;
        this.chkTuesday.Checked = _model.week.Substring(1, 1).ToString() == "1" ? true : false;
        this.chkWednesday.Checked = _model.week.Substring(2, 1).ToString() == "1" ? true : false;
        this.chkThursday.Checked = _model.week.Substring(3, 1).ToString() == "1" ? true : false;
        this.chkFriday.Checked = _model.week.Substring(4, 1).ToString() == "1" ? true : false;
        this.chkSaturday.Checked = _model.week.Substring(5, 1).ToString() == "1" ? true : false;
        this.chkSunday.Checked = _model.week.Substring(6, 1).ToString() == "1" ? true : false;
        this.chkLimitSendBranch.Checked = _model.limit_sendbranch == "1" ? true : false;
        this.chkLimitUseBranch.Checked = _model.limit_usebranch == "1" ? true : false;
        this.chkLimitGoods.Checked = _model.limit_goods == "1" ? true : false;
        this.radLimitGoods.SelectedValue = _model.limit_goodstype;
        this.chkLimitServiceLimit.Checked = _model.limit_server == "1" ? true : false;
        this.rdoLimitService.SelectedValue = _model.limit_servertype;
        this.rdoUsedScene.SelectedValue = _model.usedscene;
        this.txtLimitUse.Text = _model.limituse_day.ToString();
        this.txtLimitGet.Text = _model.limitget_day.ToString();
        this.txtLimitAll.Text = _model.limitget_all.ToString();
        this.txtUseAmt.Text = PubClass.FormatAmount(_model.consume_amt.ToString());
        this.txtUseServalGiftCertificate.Text = _model.limit_use_num.ToString();
        this.txtUseNum.Text = _model.consume_num.ToString();
        // A class passed in the query string wins over the stored class, so the caller can open a
        // record with a different class already chosen.
        if (this.hidCertCls.Value != "")
        {
            this.ddlCertClass.SelectedValue = this.hidCertCls.Value.ToString();
        }
        else
        {
            this.ddlCertClass.SelectedValue = _model.cert_clsno.ToString();
        }

        // For an existing record that is not being copied the code is locked; type, value and
        // discount are locked as well when ExistCert reports true for that code. New and copied
        // records keep the code editable.
        if (this.hidCertCode.Value != "" && this.hidAction.Value != "copy")
        {
            this.txtCertCode.Enabled = false;

            bool flag = _giftBll.ExistCert(this.hidCertCode.Value);
            if (flag)
            {
                this.ddlCertType.Enabled = false;
                this.txtCertVal.Enabled = false;
                this.txtDisAmt.Enabled = false;
            }
            else
            {
                this.ddlCertType.Enabled = true;
                this.txtCertVal.Enabled = true;
                this.txtDisAmt.Enabled = true;
            }
        }
        else
        {
            this.txtCertCode.Enabled = true;
        }
        // The share type is chosen by index, not value: stored "2" selects the third entry, "1"
        // the second, and any other value as well as every new record the first. btnSave applies
        // its rate range checks only when index 2 is selected.
        if (string.IsNullOrEmpty(hidCertCode.Value))
        {
            this.ddlShareType.SelectedIndex = 0;
        }
        else
        {
            if (_model.share_type == "2") this.ddlShareType.SelectedIndex = 2;
            else if (_model.share_type == "1") this.ddlShareType.SelectedIndex = 1;
            else this.ddlShareType.SelectedIndex = 0;
        }
        // Only the first returned row is used for the supplier number and its rate; with no rows
        // both boxes keep their markup values.
        DataTable supcustDt = _giftBll.GetSupcustShareData(_model.cert_code);
        if (supcustDt.Rows.Count > 0)
        {
            this.txtSupNo.objNo.Text = supcustDt.Rows[0]["supcust_no"].ToString();
            this.ShareRate.Text = supcustDt.Rows[0]["share_rate"].ToString(); 
        }

        // gen_type "0" selects manual entry, "1" random digits, "4" branch-based random digits,
        // and any other value, including the "3" that btnSave writes, the serial-number form. For
        // serial numbers prefix_type "0" selects R2 with a stored fixed prefix, and anything else
        // selects R1, for which no prefix text is restored. Without a settings row this block sets
        // no radio.
        t_rm_giftcert_genset genset = _giftBll.GetGiftCertGenSetModel(_model.cert_code);
        if (genset != null)
        {
            if (genset.gen_type == "0")
            {
                this.rdoHand.Checked = true;
            }
            else if (genset.gen_type == "1")
            {
                this.rdoRandm.Checked = true;
                this.txtRandm.Text = genset.random_num.ToString();
            }
            else if (genset.gen_type == "4")
            {
                this.rdoBranchRandm.Checked = true;
                this.txtBranchRandm.Text = genset.random_num.ToString();
            }
            else
            {
                this.rdoTransaction.Checked = true;
                if (genset.prefix_type == "0")
                {
                    this.R2.Checked = true;
                    this.txtPrefix.Text = genset.prefix;
                }
                else
                {
                    this.R1.Checked = true;
                }
                this.txtSuffiex.Text = genset.suffiex;
                this.txtStartNo.Text = genset.start_no;
                this.txtStep.Text = genset.step.ToString();
            }
        }
        // cbHFHYJ is enabled only when iorgi_flag is "1", and only then can vipsale_ispv tick it.
        // These flag checks only ever tick boxes and never clear them.
        if (_model.iorgi_flag == "1")
        {
            this.cbHFYJ.Checked = true;
            this.cbHFHYJ.Enabled = true;
            if (_model.vipsale_ispv == "1")
            {
                this.cbHFHYJ.Checked = true;
            }
        }
        if (_model.only_plus_use == "1")
        {
            this.cbPLUS.Checked = true;
        }
        if (_model.not_giftflag == "1")
        {
            this.cbGIFT.Checked = true;
        }
        if (_model.not_promotion_item == "1")
        {
            this.cbPROM.Checked = true;
        }
        if (_model.not_spec_item == "1")
        {
            this.cbSPEC.Checked = true;
        }
        if (_model.double_use == "1")
        {
            this.cbDouble.Checked = true;
        }
    }

    #region 发行方信息设置 - 限定发放门店
    /// <summary>
    /// On the first request loads the issuing-branch rows for the current certificate through
    /// GetConditions and binds them; on postbacks it does nothing, so the rows already held in
    /// DtSource are kept.
    /// </summary>
    protected void gvSBList_Bind()
    {
        if (!IsPostBack)
        {
            //限定发放门店数据绑定
            DataTable dtSendBranch = _giftBll.GetLimitSendBranchList(GetConditions());
            this.gvSBList.DtSource = dtSendBranch;
            this.gvSBList.DataBind();
        }
    }

    /// <summary>
    /// Checks a typed issuing branch number. Empty input clears the row and is accepted; "0000",
    /// unknown branches, closed branches and numbers already listed are rejected by alerting and
    /// setting e.Cancel; otherwise the row gets the database's number and name from GetBranchInfo.
    /// Every exit registers BtnTabClick so the branch tab is shown again after the postback.
    /// </summary>
    protected void gvSBList_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        string branchNo = SIString.TryStr(e.CurrentRow["branch_no"]).Trim();
        if (branchNo == string.Empty)
        {
            e.CurrentRow["branch_no"] = "";
            e.CurrentRow["branch_name"] = "";
            RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
            return;
        }
        // "0000" is refused outright in this grid; the using-branch grid accepts it when the
        // system value enable_hq_pos is "1".
        if (branchNo == "0000")
        {
            RegisterJs2("focubk2", "setTimeout(function(){alert('总部不需要限定！');focusBack();},200);", this.Page);
            RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
            e.Cancel = true;
            return;
        }
        //验证是否可用
        bool blFind = GVar.TradeType == "1" ? _giftBll.ExistBranch(branchNo, GVar.LoginBranchNo) : _giftBll.ExistBranch(branchNo);
        // When GVar.TradeType is "1" the existence check above also passes GVar.LoginBranchNo to
        // ExistBranch; in any other mode only the branch number is checked.
        if (!blFind)
        {
            RegisterJs2("focubk1", "setTimeout(function(){alert('该门店不存在或无效！');focusBack();},200);", this.Page);
            RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
            e.Cancel = true;
            return;
        }
        //显示门店名称
        DataTable dtInfo = _giftBll.GetBranchInfo(branchNo);
        if (dtInfo != null && dtInfo.Rows.Count > 0)
        {
            DataRow dr = dtInfo.Rows[0];
            // A missing IsClose value defaults to "0", so only an explicit "1" marks the branch
            // closed.
            var is_close = SIString.TryStr(dr["IsClose"], "0");
            if("1" .Equals(is_close,StringComparison.OrdinalIgnoreCase))
            {
                Alert("门店[" + branchNo.Trim()+"]已关闭，请重新输入！", this.Page);
                RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
                e.Cancel = true;
                return;
            }
            // The number from the database replaces the typed one, so the duplicate search and the
            // stored cell use the database's form; one match in the grid is tolerated, and two or
            // more cancel the edit. If GetBranchInfo returns no rows this block is skipped and the
            // cell keeps the typed text without a name.
            branchNo = SIString.TryStr(dr["branch_no"]);
            DataRow[] drA = this.gvSBList.DtSource.Select("branch_no = '" + branchNo.Trim() + "'");
            if (drA.Length > 1)
            {
                Alert("页面已经存在[" + branchNo.Trim() + "]门店信息，请重新输入！", this.Page);
                RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
                e.Cancel = true;
                return;
            }
            e.CurrentRow["branch_no"] = branchNo;
            e.CurrentRow["branch_name"] = SIString.TryStr(dtInfo.Rows[0]["branch_name"]);
        }
        RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
    }

    /// <summary>
    /// Appends an empty row for the user to type a branch into; its branch_no stays DBNull until
    /// gvSBList_CellEdit fills it, and the save loop skips it because DBNull converts to an empty
    /// string.
    /// </summary>
    protected void btnSBAdd_Click(object sender, EventArgs e)
    {
        //添加空行
        this.gvSBList.DtSource.Rows.Add(this.gvSBList.DtSource.NewRow());
        this.gvSBList.DataTableBing();
        RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
    }
    /// <summary>
    /// The selected row's client id comes from hidSBSelectRowID; its last underscore-separated
    /// part, with "ctl" removed, minus 2 is used as the DataTable index. E.g. an id ending in
    /// _ctl04 gives "04", then 4, then index 2, the third row. The hidden field is cleared
    /// afterwards, so another click asks for a new selection.
    /// </summary>
    protected void btnSBDelete_Click(object sender, EventArgs e)
    {
        if (this.hidSBSelectRowID.Value == "")
        {
            Alert("请先选择需删除的对应行！", this.Page);
        }
        else
        {
            if (this.hidSBSelectRowID.Value != "")
            {
                string[] rowids = this.hidSBSelectRowID.Value.Split('_');
                int delId = SIString.TryInt(rowids[rowids.Length - 1].Replace("ctl", "")) - 2;
                this.gvSBList.DtSource.Rows.RemoveAt(delId);
                this.gvSBList.DataTableBing();
                this.hidSBSelectRowID.Value = "";
            }
        }
        RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
    }
    /// <summary>
    /// Merges branches chosen in a picker. hidNewSelBranchNo and hidNewSelBranchName carry parallel
    /// pipe-separated lists, so the i-th number pairs with the i-th name, e.g. "0101|0102" with
    /// "East|West". Numbers already present are skipped. The using-branch handler reads the same
    /// two hidden fields.
    /// </summary>
    protected void hidSBBtnSelectNewBranch_Click(object sender, EventArgs e)
    {

        string[] newSelBranchNos = hidNewSelBranchNo.Value.ToString().Split('|');
        string[] newSelBranchNames = hidNewSelBranchName.Value.ToString().Split('|');
        for (int i = 0; i < newSelBranchNos.Length; i++)
        {
            if (this.gvSBList.DtSource.Select("branch_no='" + newSelBranchNos[i] + "'").Length <= 0)
            {
                DataRow drNew = this.gvSBList.DtSource.NewRow();
                drNew["branch_no"] = newSelBranchNos[i].ToString();
                drNew["branch_name"] = newSelBranchNames[i].ToString();
                this.gvSBList.DtSource.Rows.Add(drNew);
            }
        }
        // The table is rebuilt from a copy through a view filtered on branch_no<>'' and sorted by
        // branch_no, which leaves out rows whose branch_no is an empty string and orders the grid.
        // An empty picker value splits into one empty string, may add an empty-string row above,
        // and that row is dropped here.
        DataTable dt = new DataView(this.gvSBList.DtSource.Copy(), "branch_no<>''", "branch_no", DataViewRowState.CurrentRows).ToTable();
        this.gvSBList.DtSource = dt;
        this.gvSBList.DataTableBing();
        RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
    }
    #endregion

    #region 发行方信息设置 - 限定使用门店
    /// <summary>
    /// Using-branch counterpart of gvSBList_Bind: first request only, loaded through
    /// GetLimitUseBranchList with the same conditions.
    /// </summary>
    protected void gvUBList_Bind()
    {
        if (!IsPostBack)
        {
            //限定使用门店数据绑定
            DataTable dtSendBranch = _giftBll.GetLimitUseBranchList(GetConditions());
            this.gvUBList.DtSource = dtSendBranch;
            this.gvUBList.DataBind();
        }
    }

    /// <summary>
    /// Same checks as gvSBList_CellEdit for the using-branch grid, with one difference: "0000" is
    /// refused only when the system value enable_hq_pos, read with default "0", is not "1", so
    /// enabling it lets that branch be listed. Duplicate handling, closed-branch handling and the
    /// TradeType-dependent existence check are identical.
    /// </summary>
    protected void gvUBList_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        string branchNo = SIString.TryStr(e.CurrentRow["branch_no"]).Trim();
        if (branchNo == string.Empty)
        {
            e.CurrentRow["branch_no"] = "";
            e.CurrentRow["branch_name"] = "";
            RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
            return;
        }
        //验证是否可用
        if (PubClass.GetSystemValue("enable_hq_pos", "0") != "1" && branchNo == "0000")
        {
            RegisterJs2("focubk2", "setTimeout(function(){alert('总部不需要限定！');focusBack();},200);", this.Page);
            RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
            e.Cancel = true;
            return;
        }
        // When GVar.TradeType is "1" the login branch is passed to ExistBranch as well.
        bool blFind = GVar.TradeType == "1" ? _giftBll.ExistBranch(branchNo, GVar.LoginBranchNo) : _giftBll.ExistBranch(branchNo);
        if (!blFind)
        {
            RegisterJs2("focubk2", "setTimeout(function(){alert('该门店不存在或无效！');focusBack();},200);", this.Page);
            RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
            e.Cancel = true;
            return;
        }
        //显示门店名称
        DataTable dtInfo = _giftBll.GetBranchInfo(branchNo);
        if (dtInfo != null && dtInfo.Rows.Count > 0)
        {
            DataRow dr = dtInfo.Rows[0];
            var is_close = SIString.TryStr(dr["IsClose"], "0");
            if("1" .Equals(is_close,StringComparison.OrdinalIgnoreCase))
            {
                Alert("门店[" + branchNo.Trim()+"]已关闭，请重新输入！", this.Page);
                RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
                e.Cancel = true;
                return;
            }
            branchNo = SIString.TryStr(dr["branch_no"]);
            DataRow[] drA = this.gvUBList.DtSource.Select("branch_no = '" + branchNo.Trim() + "'");
            if (drA.Length > 1)
            {
                Alert("页面已经存在[" + branchNo.Trim() + "]门店信息，请重新输入！", this.Page);
                RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
                e.Cancel = true;
                return;
            }
            e.CurrentRow["branch_no"] = branchNo;
            e.CurrentRow["branch_name"] = SIString.TryStr(dtInfo.Rows[0]["branch_name"]);
        }
        RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
    }

    /// <summary>
    /// Appends an empty using-branch row; its share_rate stays DBNull, which btnSave reads as 0.
    /// </summary>
    protected void btnUBAdd_Click(object sender, EventArgs e)
    {
        //添加空行
        this.gvUBList.DtSource.Rows.Add(this.gvUBList.DtSource.NewRow());
        this.gvUBList.DataTableBing();
        RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
    }
    /// <summary>
    /// Uses the same id-to-index rule as btnSBDelete_Click: the last id part without "ctl", minus
    /// 2, is the row index.
    /// </summary>
    protected void btnUBDelete_Click(object sender, EventArgs e)
    {
        if (this.hidUBSelectRowID.Value == "")
        {
            Alert("请先选择需删除的对应行！", this.Page);
        }
        else
        {
            if (this.hidUBSelectRowID.Value != "")
            {
                string[] rowids = this.hidUBSelectRowID.Value.Split('_');
                int delId = SIString.TryInt(rowids[rowids.Length - 1].Replace("ctl", "")) - 2;
                this.gvUBList.DtSource.Rows.RemoveAt(delId);
                this.gvUBList.DataTableBing();
                this.hidUBSelectRowID.Value = "";
            }
        }
        RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
    }


    /// <summary>
    /// Picker merge for the using-branch grid, reading the same hidden fields as the issuing-branch
    /// picker, skipping numbers already listed, then filtering and sorting by branch_no.
    /// </summary>
    protected void hidUBBtnSelectNewBranch_Click(object sender, EventArgs e)
    {

        string[] newSelBranchNos = hidNewSelBranchNo.Value.ToString().Split('|');
        string[] newSelBranchNames = hidNewSelBranchName.Value.ToString().Split('|');
        for (int i = 0; i < newSelBranchNos.Length; i++)
        {
            if (this.gvUBList.DtSource.Select("branch_no='" + newSelBranchNos[i] + "'").Length <= 0)
            {
                DataRow drNew = this.gvUBList.DtSource.NewRow();
                drNew["branch_no"] = newSelBranchNos[i].ToString();
                drNew["branch_name"] = newSelBranchNames[i].ToString();
                this.gvUBList.DtSource.Rows.Add(drNew);
            }
        }
        DataTable dt = new DataView(this.gvUBList.DtSource.Copy(), "branch_no<>''", "branch_no", DataViewRowState.CurrentRows).ToTable();
        this.gvUBList.DtSource = dt;
        this.gvUBList.DataTableBing();
        RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
    }
    #endregion 

    #region 导入商品
    /// <summary>
    /// Saves the posted Excel file under a timestamped name, reads item numbers from the first
    /// column of the first sheet, asks GetLimitImportedItems which of them are valid under the
    /// current conditions and data grant, replaces the goods grid with that result and deletes the
    /// file. Any exception ends in a generic alert.
    /// </summary>
    private void UploadAndImportFile(string fileName)
    {
        try
        {
            // 设置上传路径，取总路径
            string uploadPath = string.Empty;
            try
            {
                // The folder is the third ';'-separated part of the ChartImageHandler app setting
                // with its first four characters removed, mapped to a physical path; e.g. a part
                // "abc=~/Up" becomes "~/Up". A missing key, too few parts or a part shorter than
                // four characters throws here, and the catch alerts and returns before anything is
                // written.
                uploadPath = Server.MapPath(ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
            }
            catch 
            {
                Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!",Page);
                return;
            }
            // The folder is created on first use, so a freshly deployed site needs no manual setup
            // for it.
            if (!Directory.Exists(uploadPath))
            {
                Directory.CreateDirectory(uploadPath);
            }
            string name = Path.GetFileNameWithoutExtension(fileName);
            string ext = Path.GetExtension(fileName);
            // The stamp uses hh, the 12-hour clock, so 14:05:09 contributes 020509; e.g.
            // items.xlsx becomes items, then fourteen digits, then .xlsx. Keeping the extension
            // lets it choose the workbook reader below.
            string newfileName = string.Format("{0}{1}{2}", name, DateTime.Now.ToString("yyyyMMddhhmmss"), ext);
            string filePath = Path.Combine(uploadPath, newfileName);

            // Any file already at that exact path is removed before the upload is saved over it.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            // The extension is compared after ToUpper, so .xls, .XLS and .Xlsx all pass, and
            // anything else is refused before the upload is written to disk.
            if (!ext.ToUpper().Equals(".XLS") && !ext.ToUpper().Equals(".XLSX"))
            {
                Alert("导入的格式不正确，只能导入.xls或.xlsx后缀的excel文件", Page);
                return;
            }

            if (fileUploadItemNo.PostedFile != null)
            {
                fileUploadItemNo.PostedFile.SaveAs(filePath);
            }

            //获得Excel文件中的总数据
            List<string> lstItemNo = new List<string>();
            // HSSFWorkbook reads the binary .xls format and XSSFWorkbook the .xlsx format; the
            // using block closes the file before the database query runs.
            using (FileStream flStr = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                IWorkbook wb;
                if (ext.ToUpper().Equals(".XLS"))
                {
                    wb = new HSSFWorkbook(flStr);
                }
                else
                {
                    wb = new XSSFWorkbook(flStr);
                }
                ISheet st = wb.GetSheetAt(0);
                if (st != null)
                {
                    // Every row from FirstRowNum to LastRowNum is scanned, taking column A as text
                    // through SIString.TryStr; missing rows or cells and blank values are skipped,
                    // and a header text in A1 is read like any other row.
                    for (int i = st.FirstRowNum; i <= st.LastRowNum; i++)
                    {
                        string itemno = string.Empty;
                        if (st.GetRow(i) != null && st.GetRow(i).GetCell(0) != null)
                        {
                            itemno = SIString.TryStr(st.GetRow(i).GetCell(0));
                        }
                        if(!string.IsNullOrWhiteSpace(itemno))
                         lstItemNo.Add(itemno);
                    }
                }
            }//关闭文件

            //再读取数据库中存在的数据
            Dictionary<string, string> conds = GetConditions();
            // Single quotes are doubled and the values joined with ',', e.g. A1 and B'2 become
            // A1','B''2, and that string is what the BLL receives under IMPORTEDITEMS.
            conds.Add(IMPORTEDITEMS, string.Join("','", lstItemNo.Select(x => x.Replace("'", "''"))));
            DataTable dtGoods = _giftBll.GetLimitImportedItems(conds, CurDataGrant);
            // The result replaces the grid's table outright, so rows entered before the import are
            // not kept; numbers the query does not return simply do not appear, which the final
            // alert reports to the user.
            this.gvGoodsList.DtSource = dtGoods;
            this.gvGoodsList.DataTableBing();
            //删除文件
            if (File.Exists(filePath))
            {
                // The uploaded copy is deleted once the rows are bound, so the folder only holds
                // files for the duration of an import.
                File.Delete(filePath);
            }
            Alert("导入完成,无效的商品号会自动舍弃", Page);
        }
        catch 
        {
            Alert("请上传正确的Excel！", Page);
        }
    }
    #endregion

    #region 发行方信息设置 - 商品/类别/品牌
    /// <summary>
    /// Loads the goods, class or brand rows for the current certificate and scope type and rebinds
    /// the grid; called once from Page_Load.
    /// </summary>
    private void setGoodsList()
    {
        //商品/类别/品牌限定数据绑定
        DataTable dtGoods = _giftBll.GetLimitGoodsList(GetConditions());       
        this.gvGoodsList.DtSource = dtGoods;
        this.gvGoodsList.DataTableBing();
    }

    /// <summary>
    /// Left empty; the goods rows come from setGoodsList and the import and picker handlers
    /// instead.
    /// </summary>
    protected void gvGoodsList_Bind()
    {
        
    }

    /// <summary>
    /// Loads the service-scope rows for the current certificate and service type and rebinds the
    /// grid; called once from Page_Load.
    /// </summary>
    private void setServiceList()
    {
        DataTable dtServerType = _giftBll.GetLimitServerList(GetConditions());
        this.gvServiceList.DtSource = dtServerType;
        this.gvServiceList.DataTableBing();
    }

    protected void gvServiceList_Bind()
    {
    }
    protected void gvGoodsList_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        string codeid = SIString.TryStr(e.CurrentRow["code_id"]).Trim();
        if (codeid == string.Empty)
        {
            e.CurrentRow["code_id"] = "";
            e.CurrentRow["code_name"] = "";
            RegisterJs2("", "BtnTabClick('divGoodsSet')", this.Page);
            return;
        }
        if (!_giftBll.ExistGoods(codeid, radLimitGoods.SelectedValue))
        {
            if(radLimitGoods.SelectedValue == "I" || radLimitGoods.SelectedValue == "N")
                RegisterJs2("focubk3", "setTimeout(function(){alert('该商品不存在或状态为停售、淘汰！');focusBack();},200);", this.Page);
            else if(radLimitGoods.SelectedValue == "C")
                RegisterJs2("focubk4", "setTimeout(function(){alert('该类别不存在或不是最大类类别！');focusBack();},200);", this.Page);
            else if (radLimitGoods.SelectedValue == "B")
                RegisterJs2("focubk5", "setTimeout(function(){alert('该品牌不存在或不是最大类品牌！');focusBack();},200);", this.Page);
            RegisterJs2("", "BtnTabClick('divGoodsSet')", this.Page);
            e.Cancel = true;
            return;
        }
        DataTable dtInfo = _giftBll.GetGoodsClsBrandInfo(codeid, radLimitGoods.SelectedValue, GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant);
        if (dtInfo != null && dtInfo.Rows.Count > 0)
        {
            codeid = SIString.TryStr(dtInfo.Rows[0]["code_id"]);
            // The database's code_id replaces the typed one; one match in the grid is tolerated
            // and two or more cancel the edit with a scope-specific alert.
            DataRow[] drA = this.gvGoodsList.DtSource.Select("code_id = '" + codeid.Trim() + "'");
            if (drA.Length > 1)
            {
                if (radLimitGoods.SelectedValue == "I" || radLimitGoods.SelectedValue == "N")
                    Alert("页面已经存在[" + codeid.Trim() + "]对应商品信息，请重新输入！", this.Page);
                else if (radLimitGoods.SelectedValue == "C")
                    Alert("页面已经存在[" + codeid.Trim() + "]对应类别信息，请重新输入！", this.Page);
                else if (radLimitGoods.SelectedValue == "B")
                    Alert("页面已经存在[" + codeid.Trim() + "]对应品牌信息，请重新输入！", this.Page);
                RegisterJs2("", "BtnTabClick('divGoodsSet')", this.Page);
                e.Cancel = true;
                return;
            }
            e.CurrentRow["code_id"] = codeid;
            e.CurrentRow["code_name"] = SIString.TryStr(dtInfo.Rows[0]["code_name"]);
        }
        else
        {
            e.CurrentRow["code_id"] = "";
            e.CurrentRow["code_name"] = "";
        }
        RegisterJs2("", "BtnTabClick('divGoodsSet')", this.Page);
    }
    /// <summary>
    /// Appends an empty goods row; its code_id stays DBNull until gvGoodsList_CellEdit fills it,
    /// and the save loop skips it.
    /// </summary>
    protected void btnGoodsAdd_Click(object sender, EventArgs e)
    {
        //添加空行
        DataRow dr = this.gvGoodsList.DtSource.NewRow();
        this.gvGoodsList.DtSource.Rows.Add(dr);
        this.gvGoodsList.DataTableBing();
        RegisterJs2("", "BtnTabClick('divGoodsSet')", this.Page);
    }
    /// <summary>
    /// Same id-to-index rule as the branch grids: the last id part without "ctl", minus 2, is the
    /// row removed.
    /// </summary>
    protected void btnGoodsDelete_Click(object sender, EventArgs e)
    {
        if (this.hidGoodsSelectRowID.Value == "")
        {
            Alert("请先选择需删除的对应行！", this.Page);
        }
        else
        {
            if (this.hidGoodsSelectRowID.Value != "")
            {
                string[] rowids = this.hidGoodsSelectRowID.Value.Split('_');
                int delId = SIString.TryInt(rowids[rowids.Length - 1].Replace("ctl", "")) - 2;
                this.gvGoodsList.DtSource.Rows.RemoveAt(delId);
                this.gvGoodsList.DataTableBing();
                this.hidGoodsSelectRowID.Value = "";
            }
        }
        RegisterJs2("", "BtnTabClick('divGoodsSet')", this.Page);
    }

    /// <summary>
    /// Registers the page type with AjaxPro, then requires both a name in hideFileName and a posted
    /// file. The hidden name, not the posted file's own name, decides the saved name and the
    /// extension check in UploadAndImportFile.
    /// </summary>
    protected void btnGoodsImport_Click(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Prc_GiftCertificateSetDetail), this.Page);
        string filename = hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(filename)
            || !fileUploadItemNo.HasFile)
        {
            Alert("请先选择要导入的文件，然后再导入!", Page);
            RegisterJs2("", "BtnTabClick('divGoodsSet')", Page);
            return;
        }
        UploadAndImportFile(filename);
        RegisterJs2("", "BtnTabClick('divGoodsSet')", Page);
    }
    protected void hidGoodsBtnSelectNew_Click(object sender, EventArgs e)
    {
        if (radLimitGoods.SelectedValue == "I"||radLimitGoods.SelectedValue == "N")
        {
            //商品
            string newSelCodeids = hidNewGoodsNo.Value.ToString();
            DataTable dtGoods = _giftBll.GetGoodsInfo(newSelCodeids);
            foreach(DataRow dr in dtGoods.Rows)
            {
                if (this.gvGoodsList.DtSource.Select("code_id='" + dr["item_no"].ToString() + "'").Length <= 0)
                {
                    DataRow drNew = this.gvGoodsList.DtSource.NewRow();
                    drNew["code_id"] = dr["item_no"].ToString();
                    drNew["code_name"] = dr["item_name"].ToString();
                    this.gvGoodsList.DtSource.Rows.Add(drNew);
                }
            }
        }           
        else
        {
            //类别/品牌
            string[] newSelCodeids = hidNewSelClsBrandNo.Value.ToString().Split('|');
            string[] newSelCodeNames = hidNewSelClsBrandName.Value.ToString().Split('|');
            for (int i = 0; i < newSelCodeids.Length; i++)
            {
                if (this.gvGoodsList.DtSource.Select("code_id='" + newSelCodeids[i] + "'").Length <= 0)
                {
                    DataRow drNew = this.gvGoodsList.DtSource.NewRow();
                    drNew["code_id"] = newSelCodeids[i].ToString();
                    drNew["code_name"] = newSelCodeNames[i].ToString();
                    this.gvGoodsList.DtSource.Rows.Add(drNew);
                }
            }
        }
        // Rebuilds the table from a view filtered on code_id<>'' and sorted by code_id, which
        // leaves out empty-string rows and orders the grid by code.
        DataTable dt = new DataView(this.gvGoodsList.DtSource.Copy(), "code_id<>''", "code_id", DataViewRowState.CurrentRows).ToTable();
        this.gvGoodsList.DtSource = dt;
        this.gvGoodsList.DataTableBing();
        RegisterJs2("", "BtnTabClick('divGoodsSet')", this.Page);
    }

    protected void radLimitGoods_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.gvGoodsList.DtSource.Clear();
        this.gvGoodsList.DataTableBing();
        if (this.radLimitGoods.SelectedValue == "I"||this.radLimitGoods.SelectedValue == "N")
        {
            this.btnGoodsImport.Enabled = true; this.fileUploadItemNo.Enabled = true;
        }
        else
        {
            this.btnGoodsImport.Enabled = false; this.fileUploadItemNo.Enabled = false;
        }
        RegisterJs2("", "BtnTabClick('divGoodsSet')", this.Page);
    }
    /// <summary>
    /// Appends an empty service row, filled later by gvServiceList_CellEdit.
    /// </summary>
    protected void btnServiceAdd_Click(object sender, EventArgs e)
    {
        //添加空行
        DataRow dr = this.gvServiceList.DtSource.NewRow();
        this.gvServiceList.DtSource.Rows.Add(dr);
        this.gvServiceList.DataTableBing();
        RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
    }
    /// <summary>
    /// Same id-to-index rule as the other grids: the last id part without "ctl", minus 2, is the
    /// row removed.
    /// </summary>
    protected void btnServiceDel_Click(object sender, EventArgs e)
    {
        if (this.hidServiceSelectRowID.Value == "")
        {
            Alert("请先选择需删除的对应行！", this.Page);
        }
        else
        {
            if (this.hidServiceSelectRowID.Value != "")
            {
                string[] rowids = this.hidServiceSelectRowID.Value.Split('_');
                int delId = SIString.TryInt(rowids[rowids.Length - 1].Replace("ctl", "")) - 2;
                this.gvServiceList.DtSource.Rows.RemoveAt(delId);
                this.gvServiceList.DataTableBing();
                this.hidServiceSelectRowID.Value = "";
            }
        }
        RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
    }
    /// <summary>
    /// Picker merge for the service grid: hidNewSelJCTypeNo and hidNewSelJCTypeName carry parallel
    /// pipe-separated lists, codes already listed are skipped, and the table is rebuilt filtered on
    /// code_id&lt;&gt;'' and sorted by code_id.
    /// </summary>
    protected void hidServiceBtnSelectNew_Click(object sender, EventArgs e)
    {

        string[] newSelCodeNos = hidNewSelJCTypeNo.Value.ToString().Split('|');
        string[] newSelCodeNames = hidNewSelJCTypeName.Value.ToString().Split('|');
        for (int i = 0; i < newSelCodeNos.Length; i++)
        {
            if (this.gvServiceList.DtSource.Select("code_id='" + newSelCodeNos[i] + "'").Length <= 0)
            {
                DataRow drNew = this.gvServiceList.DtSource.NewRow();
                drNew["code_id"] = newSelCodeNos[i].ToString();
                drNew["code_name"] = newSelCodeNames[i].ToString();
                this.gvServiceList.DtSource.Rows.Add(drNew);
            }
        }
        DataTable dt = new DataView(this.gvServiceList.DtSource.Copy(), "code_id<>''", "code_id", DataViewRowState.CurrentRows).ToTable();
        this.gvServiceList.DtSource = dt;
        this.gvServiceList.DataTableBing();
        RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
    }
   
    /// <summary>
    /// Clears the service rows when the service scope type changes, so codes from the previous type
    /// are never saved under the new one.
    /// </summary>
    protected void radLimitService_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.gvServiceList.DtSource.Clear();
        this.gvServiceList.DataTableBing();
        RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
    }
    #endregion

    #region 保存
    /// <summary>
    /// Validates in a fixed order and stops at the first failure with an alert, then copies the
    /// controls into a new model, builds the generation settings, the four code lists and the
    /// supplier share, and calls SaveCertBaseInfo with isAdd choosing insert or update. On success
    /// the hidden state is updated so later saves update the same record, and the values are
    /// logged.
    /// </summary>
    protected void btnSave_ServerClick(object sender, EventArgs e)
    {
        // HisSave is "1" from here on and returns to "0" only after a successful save, so every
        // validation failure or save error leaves it at "1".
        this.HisSave.Value = "1";
        #region 验证填写

        if (this.txtCertCode.Text.ToString().Trim() == "")
        {
            Alert("编码不能为空！", this.Page);
            this.txtCertCode.Focus();
            return;
        }
        // The length comes from the untrimmed text, so exactly four characters are required; e.g.
        // "A001" passes while "A01" and "A0012" fail.
        if (this.txtCertCode.Text.ToString().Length != 4)
        {
            Alert("编码需为四位编码！", this.Page);
            this.txtCertCode.Focus();
            return;
        }
        if (this.txtDescrible.Text.ToString().Trim() == "")
        {
            Alert("描述不能为空！", this.Page);
            this.txtDescrible.Focus();
            return;
        }
        // An empty or non-positive value is refused only for cert type "0"; other types pass this
        // check, and type "2" gets its own range check further down.
        if (this.txtCertVal.Text.ToString().Trim() == "" || SIString.TryDec(this.txtCertVal.Text.ToString().Trim()) <= 0)
        {
            if (this.ddlCertType.SelectedValue == "0")
            {
                Alert("券金额不能为空！", this.Page);
                this.txtCertVal.Focus();
                return;
            }
        }
        // Uniqueness is checked only for new records and copies, which insert; an update keeps its
        // locked code and skips the check.
        if (this.hidCertCode.Value.ToString().Trim() == "" || this.hidAction.Value == "copy")
        {
            if (_giftBll.IsExsistCertCode(this.txtCertCode.Text.ToString().Trim()))
            {
                Alert("已存在对应的编码，请重新输入！", this.Page);
                this.txtCertCode.Focus();
                return;
            }
        }
        // In date mode both ends are required and the start may not be before today; today is
        // rebuilt from its yyyy-MM-dd text so the comparison ignores the current time of day.
        if (this.radDate.Checked == true)
        {
            if (this.txtBeginAndEnd.Text.ToString().Trim() == "" || this.txtBeginAndEnd.Text2.ToString().Trim() == "")
            {
                Alert("当前有效期日期不能为空！", this.Page);
                return;
            }
            if(this.txtBeginAndEnd.Text.ToString().Trim() != "")
            {
                if ((SIString.TryDateTime(this.txtBeginAndEnd.Text.ToString().Trim())) < (SIString.TryDateTime(DateTime.Now.ToString("yyyy-MM-dd"))))
                {
                    Alert("当前有效期的开始日期不能小于当前日期！", this.Page);
                    return;
                }
            }
        }
        else if (this.radDay.Checked == true)
        {
            // In day-count mode the start-day and validity boxes must be filled, and a validity of
            // "0" is refused.
            if (this.txtStartDay.Text.ToString().Trim() == "")
            {
                Alert("有效期中第N日起项不能为空！", this.Page);
                this.txtStartDay.Focus();
                return;
            }
            if (this.txtValidity.Text.ToString().Trim() == "")
            {
                Alert("有效期中N内有效项不能为空！", this.Page);
                this.txtValidity.Focus();
                return;
            }
            if (this.txtValidity.Text.ToString().Trim() == "0")
            {
                Alert("有效期中N内有效项不能为零！", this.Page);
                this.txtValidity.Focus();
                return;
            }
        }
        // These checks run whenever both dates are filled, whichever validity mode is chosen: the
        // start may not follow the end.
        if (this.txtBeginAndEnd.Text.ToString().Trim() != "" && this.txtBeginAndEnd.Text2.ToString().Trim() != "")
        {
            if (SIString.TryDateTime(this.txtBeginAndEnd.Text.ToString().Trim()) > SIString.TryDateTime(this.txtBeginAndEnd.Text2.ToString().Trim()))
            {
                Alert("有效期中开始日期不能大于结束日期！", this.Page);
                return;
            }
            // The end date is compared as that day plus 23:59:59, so an end date of today still
            // passes until midnight.
            if (DateTime.Now > SIString.TryDateTime(this.txtBeginAndEnd.Text2.Substring(0, 10) + " 23:59:59"))
            {
                Alert("有效期中结束日期不能小于当前日期！", this.Page);
                return;
            }
        }
        // Each enabled limit requires at least one grid row with a non-empty code; the four checks
        // follow the same pattern and reopen the relevant tab.
        if (chkLimitSendBranch.Checked)
        {
            if (this.gvSBList.DtSource.Select("branch_no<>''").Length <= 0)
            {
                Alert("限定发放门店需选择相应门店！", this.Page);
                RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
                return;
            }
        }
        if (chkLimitUseBranch.Checked)
        {
            if (this.gvUBList.DtSource.Select("branch_no<>''").Length <= 0)
            {
                Alert("限定使用门店需选择相应门店！", this.Page);
                RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
                return;
            }
        }
        if (chkLimitGoods.Checked)
        {
            if (this.gvGoodsList.DtSource.Select("code_id<>''").Length <= 0)
            {
                Alert("限定使用商品范围需选择相应商品范围！", this.Page);
                RegisterJs2("", "BtnTabClick('divGoodsSet')", this.Page);
                return;
            }
        }
        if (chkLimitServiceLimit.Checked)
        {
            if (this.gvServiceList.DtSource.Select("code_id<>''").Length <= 0)
            {
                Alert("限定使用项目范围需选择相应项目范围！", this.Page);
                RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
                return;
            }
        }
        // For cert type "2" the value box holds a rate that must not exceed 1, e.g. 0.85 passes
        // and 1.2 fails; a value of 0 is later saved as 1.
        if (this.ddlCertType.SelectedValue == "2")
        {
            decimal amt = 0;
            amt = SIString.TryDec(this.txtCertVal.Text.Trim());
            if (amt > 1)
            {
                Alert("折扣不能大于1！", Page);
                RegisterJs2("", "BtnTabClick('divBaseInfoSet')", Page);
                return;
            }
        }
        // Random digits must be 1 to 14 for plain random generation, and 1 to 10 for the
        // branch-based form checked next.
        if (this.rdoRandm.Checked)
        {
            // 验证随机尾数
            int tempRandmNum = SIString.TryInt(this.txtRandm.Text);
            if (tempRandmNum < 1 || tempRandmNum > 14)
            {
                Alert("随机尾数必须为1~14！", Page);
                RegisterJs2("", "BtnTabClick('divSet')", Page);
                return;
            }
        }
        if (this.rdoBranchRandm.Checked)
        {
            // 验证随机尾数
            int tempRandmNum = SIString.TryInt(this.txtBranchRandm.Text);
            if (tempRandmNum < 1 || tempRandmNum > 10)
            {
                Alert("随机尾数必须为1~10！", Page);
                RegisterJs2("", "BtnTabClick('divSet')", Page);
                return;
            }
        }
        // In serial mode the start number is required, and the prefix length (R2, fixed prefix) or
        // a fixed 4 (R1) plus the start-number and suffix lengths must total 1 to 20. E.g. R1 with
        // start 000001 and suffix A gives 4+6+1 = 11 and passes; prefix GCX with a 16-digit start
        // and a two-character suffix gives 21 and fails.
        if (this.rdoTransaction.Checked)
        {
            if (this.txtStartNo.Text.ToString().Trim() == "")
            {
                Alert("起始号码不能为空！", this.Page);
                RegisterJs2("", "BtnTabClick('divSet')",this.Page );
                this.txtStartNo.Focus();
                return;
            }
            // 验证【前缀+起始号码+后缀】位数
            int totalLength = 0;
            if (this.R2.Checked)
            {
                totalLength = this.txtPrefix.Text.Trim().Length;
            }
            else
            {
                totalLength = 4;
            }
            totalLength += this.txtStartNo.Text.Trim().Length;
            totalLength += this.txtSuffiex.Text.Trim().Length;
            if (totalLength < 1 || totalLength > 20)
            {
                Alert("前缀位数+起始号码位数+后缀位数 <= 20！", this.Page);
                RegisterJs2("", "BtnTabClick('divSet')", this.Page);
                return;
            }
        }
        #endregion
        this.HisSave.Value = "1";
        #region 数据赋值

        // Lists handed to SaveCertBaseInfo: issuing branch numbers, using branches with their
        // share rates, goods codes, service codes, and at most one supplier with its rate in
        // vendorNo.
        ArrayList partSendBranch = new ArrayList();     //发行方信息设置-还有限定发放门店
        Dictionary<string, decimal> partUseBranch = new Dictionary<string, decimal>();     //发行方信息设置-还有限定使用门店
        Dictionary<string, decimal> vendorNo = new Dictionary<string, decimal>();
        ArrayList partGoods = new ArrayList();          //发行方信息设置-还有限定使用商品范围
        ArrayList partService = new ArrayList();          //发行方信息设置-还有限定使用项目范围
        t_rm_giftcert_baseinfo model = new t_rm_giftcert_baseinfo();//赋值model

        //基本信息设置-券号
        model.cert_code = this.txtCertCode.Text;
        //基本信息设置-发放状态
        model.send_status = this.ddlSendStatus.SelectedValue;
        //基本信息设置-描述
        model.memo = this.txtDescrible.Text;
        //基本信息设置-券类型
        model.cert_type = this.ddlCertType.SelectedValue;
        //基本信息设置-券面额
        model.cert_amt = SIString.TryDec(this.txtCertVal.Text.ToString().Trim());
        //优惠金额
        model.dis_amt = SIString.TryDec(this.txtDisAmt.Text.ToString().Trim());
        //基本信息设置-券类型为优惠式时
        if (this.ddlCertType.SelectedValue == "2" && model.cert_amt == 0)
        {
            // A type "2" certificate with no rate entered is stored with rate 1.
            model.cert_amt = 1;
        }
        //基本信息设置-预发数量
        model.pre_nums = Convert.ToInt32(this.txtPreNums.Text.ToString().Trim() == "" ? "0" : this.txtPreNums.Text);
        //基本信息设置-有效期开始日期
        if (this.txtBeginAndEnd.Text.ToString().Trim() != "")
        {
            // The start gets 00:00:00 and the end 23:59:59 so the whole end day is included; an
            // empty box stores null.
            model.begin_date = Convert.ToDateTime(this.txtBeginAndEnd.Text + " 00:00:00");
        }
        else
        {
            model.begin_date = null;
        }
        //基本信息设置-有效期结束日期
        if (this.txtBeginAndEnd.Text2.ToString().Trim() != "")
        {
            model.end_date = Convert.ToDateTime(this.txtBeginAndEnd.Text2 + " 23:59:59");
        }
        else
        {
            model.end_date = null;
        }
        //基本信息设置-有效期类型
        if (this.radDate.Checked == true)
        {
            model.validity_type = "1";
        }
        else
        {
            model.validity_type = "2";
        }
        //基本信息设置-有效期中第N日起项
        model.start_day = Convert.ToInt32(this.txtStartDay.Text.Trim() == "" ? "0" : this.txtStartDay.Text);
        //基本信息设置-有效期中N内有效项
        model.validity_day = Convert.ToInt32(this.txtValidity.Text.Trim() == "" ? "0" : this.txtValidity.Text);
        //基本信息设置-使用日
        string tempStr = "";
        // Builds the week flags in Monday-to-Sunday order, one "1" or "0" per box, matching how
        // InitInfo reads them; e.g. only Saturday and Sunday ticked gives "0000011". "0000000" is
        // refused, and nothing has been saved at that point.
        if (this.chkMonday.Checked == true)
            tempStr += "1";
        else
            tempStr += "0";
        if (this.chkTuesday.Checked == true)
            tempStr += "1";
        else
            tempStr += "0";
        if (this.chkWednesday.Checked == true)
            tempStr += "1";
        else
            tempStr += "0";
        if (this.chkThursday.Checked == true)
            tempStr += "1";
        else
            tempStr += "0";
        if (this.chkFriday.Checked == true)
            tempStr += "1";
        else
            tempStr += "0";
        if (this.chkSaturday.Checked == true)
            tempStr += "1";
        else
            tempStr += "0";
        if (this.chkSunday.Checked == true)
            tempStr += "1";
        else
            tempStr += "0";
        model.week = tempStr;
        if (tempStr == "0000000")
        {
            Alert("使用日至少选择其中之一！", Page);
            RegisterJs2("", "BtnTabClick('divBaseInfo')",Page);
            return;
        }
        //   基本信息设置-每人每日限用
        model.limituse_day = Convert.ToInt32(this.txtLimitUse.Text.ToString().Trim() == "" ? "0" : this.txtLimitUse.Text.ToString().Trim());
        //   基本信息设置-每人每日限领
        model.limitget_day = Convert.ToInt32(this.txtLimitGet.Text.ToString().Trim() == "" ? "0" : this.txtLimitGet.Text.ToString().Trim());
        //   基本信息设置-每人总共限领
        model.limitget_all = Convert.ToInt32(this.txtLimitAll.Text.ToString().Trim() == "" ? "0" : this.txtLimitAll.Text.ToString().Trim());
        //   基本信息设置-最低消费
        model.consume_amt = Convert.ToDecimal(this.txtUseAmt.Text.ToString().Trim() == "" ? "0" : this.txtUseAmt.Text.ToString().Trim());
        //   发行方信息设置-限定发放门店
        model.limit_sendbranch = chkLimitSendBranch.Checked ? "1" : "0"; ;
        //   发行方信息设置-限定使用门店
        model.limit_usebranch = chkLimitUseBranch.Checked ? "1" : "0"; ;
        //   发行方信息设置-限定使用商品范围
        model.limit_goods = chkLimitGoods.Checked ? "1" : "0"; ;
        //   发行方信息设置-商品范围类型
        model.limit_goodstype = radLimitGoods.SelectedValue.ToString();
        //   发行方信息设置-限定使用项目范围
        model.limit_server = chkLimitServiceLimit.Checked ? "1" : "0";
        //   发行方信息设置-项目范围类型
        model.limit_servertype = rdoLimitService.SelectedValue.ToString();

        // The operator comes from GVar.OperId, the same value written to the log entry after a
        // successful save.
        model.oper_id = GVar.OperId;

        //   基本信息设置-使用张数
        model.limit_use_num = Convert.ToInt32(this.txtUseServalGiftCertificate.Text.ToString().Trim() == "" ? "0" : this.txtUseServalGiftCertificate.Text.ToString().Trim());
        //添加券类型
        model.cert_clsno = ddlCertClass.SelectedValue;

        // A supplier is recorded only when its number is filled; an empty rate becomes 0.
        if (!String.IsNullOrEmpty(this.txtSupNo.objNo.Text))
        {          
            vendorNo.Add(this.txtSupNo.objNo.Text, string.IsNullOrEmpty(this.ShareRate.Text) ? 0 : Convert.ToDecimal(this.ShareRate.Text));
         }
        model.share_type = ddlShareType.SelectedValue;
        model.consume_num = Convert.ToInt32(this.txtUseNum.Text.ToString().Trim() == "" ? "0" : this.txtUseNum.Text.ToString().Trim());
        //使用场景
        model.usedscene = rdoUsedScene.SelectedValue.ToString();
        //耗费积分规则
        model.iorgi_flag = cbHFYJ.Checked ? "1" : "0";
        model.vipsale_ispv = cbHFHYJ.Checked ? "1" : "0";
        //商品限制
        model.only_plus_use = cbPLUS.Checked ? "1" : "0";
        model.not_giftflag = cbGIFT.Checked ? "1" : "0";
        model.not_promotion_item = cbPROM.Checked ? "1" : "0";
        model.not_spec_item = cbSPEC.Checked ? "1" : "0";
        //是否允许叠加
        model.double_use = cbDouble.Checked ? "1" : "0";
        //发行方信息设置-还有限定发放门店
        foreach (DataRow dr in this.gvSBList.DtSource.Rows)
        {
            if (dr["branch_no"].ToString().Trim() != "")
            {
                partSendBranch.Add(dr["branch_no"].ToString().Trim());
            }

        }
        //发行方信息设置-还有限定使用门店
        decimal shareRate = string.IsNullOrEmpty(this.ShareRate.Text) || string.IsNullOrEmpty(this.txtSupNo.objNo.Text) ? 0 : Convert.ToDecimal(this.ShareRate.Text);
        // The supplier rate counts as 0 when either the rate box or the supplier box is empty;
        // with share type index 2 it must lie between 0 and 1.
        if (ddlShareType.SelectedIndex == 2)
        {
            if (shareRate > 1||shareRate<0)
            {
                Alert("按比率分摊时分摊值不能小于0或大于1！", this.Page);
                return;
            }
        }
        foreach (DataRow dr in this.gvUBList.DtSource.Rows)
        {
            if (dr["branch_no"].ToString().Trim() != "")
            {
                // A DBNull share_rate counts as 0. With share type index 2 each using branch's
                // rate must lie between 0 and 1 and, added to the supplier rate, may not exceed 1;
                // e.g. supplier 0.3 with branch 0.8 gives 1.1 and fails, while 0.7 gives 1.0 and
                // passes. Each branch is checked on its own, not summed across branches.
                decimal shareValue = dr["share_rate"] is DBNull ? 0 : Convert.ToDecimal(dr["share_rate"]);
                if (ddlShareType.SelectedIndex == 2)
                {
                    if (shareValue > 1 || shareValue < 0)
                    {
                        Alert("按比率分摊时分摊值不能小于0或大于1！", this.Page);
                        return;
                    }
                    if (shareValue +shareRate> 1)
                    {
                        Alert("按比率分摊时门店比率与供应商比率相加不能大于1！", this.Page);
                        return;
                    }

                }
                partUseBranch.Add(dr["branch_no"].ToString().Trim(), shareValue);
            }
        }
        //加盟总部必须要选择发放门店和使用门店
        if (GVar.IsBranchLeague)
        {
            //必须两个都为限制
            if (!(model.limit_sendbranch == "1" && model.limit_usebranch == "1"))
            {
                // When GVar.IsBranchLeague is true both branch limits must be enabled and both
                // lists non-empty; the earlier per-grid checks alone would accept a record with
                // neither limit enabled.
                Alert("加盟总部及下属机构必须选择限制发放门店和使用门店！", this.Page);
                return;
            }
            else
            {
                if (partSendBranch == null || partSendBranch.Count == 0)
                {
                    Alert("加盟总部及下属机构必须选择发放门店！", this.Page);
                    return;
                }
                if (partUseBranch == null || partUseBranch.Count == 0)
                {
                    Alert("加盟总部及下属机构必须选择使用门店！", this.Page);
                    return;
                }
            }
        }

        //商品/类别/品牌限定数据绑定
        foreach (DataRow dr in this.gvGoodsList.DtSource.Rows)
        {
            if (dr["code_id"].ToString().Trim() != "")
            {
                partGoods.Add(dr["code_id"].ToString().Trim());
            }
        }
        

        //项目限制数据绑定
        foreach (DataRow dr in this.gvServiceList.DtSource.Rows)
        {
            if (dr["code_id"].ToString().Trim() != "")
            {
                partService.Add(dr["code_id"].ToString().Trim());
            }
        }
        //新旧设置
        t_rm_giftcert_genset t_newset = new t_rm_giftcert_genset();
        // gen_type mirrors InitInfo: "0" manual, "1" random, "4" branch random, and "3" for serial
        // numbers. The prefix fields, the start number and the step are filled only in serial
        // mode, and the prefix text only for R2.
        t_newset.cert_code = model.cert_code;
        if (rdoHand.Checked)
        {
            t_newset.gen_type = "0";
        }
        else if (rdoRandm.Checked)
        {
            t_newset.gen_type = "1";
            t_newset.random_num = SIString.TryInt(this.txtRandm.Text);
        }
        else if (rdoBranchRandm.Checked)
        {
            t_newset.gen_type = "4";
            t_newset.random_num = SIString.TryInt(this.txtBranchRandm.Text);
        }
        else
        {
            t_newset.gen_type = "3";
            if (this.R2.Checked)
            {
                t_newset.prefix_type = "0";
                t_newset.prefix = this.txtPrefix.Text.Trim();
            }
            else
            {
                t_newset.prefix_type = "1";
            }
            t_newset.suffiex = this.txtSuffiex.Text.Trim();
            t_newset.start_no = this.txtStartNo.Text.Trim();
            t_newset.step = SIString.TryInt(this.txtStep.Text.Trim());
        }
        // Insert for new records and copies, update otherwise; this is the same condition that
        // decided the uniqueness check earlier.
        bool isAdd = true;
        if(this.hidCertCode.Value.ToString().Trim() != "" && this.hidAction.Value != "copy")
        {
            isAdd = false;
        }
        #endregion
        #region 保存
        try
        {
            // Everything goes to the BLL in one call. A false result or an exception only alerts,
            // leaving the hidden fields and HisSave unchanged.
            if (_giftBll.SaveCertBaseInfo(model, t_newset, partSendBranch, partUseBranch, partGoods, partService, vendorNo,isAdd))
            {
                Alert("保存成功！", this.Page);
                // After success the hidden code holds the saved code and the action is cleared, so
                // a copy or new record becomes an ordinary existing record: the next save updates
                // it and skips the uniqueness check.
                this.hidCertCode.Value = model.cert_code;
                this.hidAction.Value = "";
                this.txtCertCode.Enabled = false;
                this.HisSave.Value = "0";

                #region 日志记录

                // Builds a readable summary of the saved values; branch and service lists are read
                // from the grids, goods from partGoods, and disabled limits are written as ALL or
                // as unlimited.
                StringBuilder sbTempStr = new StringBuilder();
                sbTempStr.AppendFormat("编号：{0}，", model.cert_code);
                sbTempStr.AppendFormat("发放状态：{0}，", model.send_status);
                sbTempStr.AppendFormat("描述：{0}，", model.memo);
                sbTempStr.AppendFormat("券类别：{0}，", model.cert_clsno);
                sbTempStr.AppendFormat("使用场景：{0}，", model.usedscene);
                sbTempStr.AppendFormat("券类型：{0}，", model.cert_type);
                sbTempStr.AppendFormat("券面金额：{0}，", model.cert_amt);
                sbTempStr.AppendFormat("预发数量：{0}，", model.pre_nums);
                sbTempStr.AppendFormat("有效期：{0}[从{1}至{2}][从发放日第{3}日起，{4}内有效]，", model.validity_type, model.begin_date == null ? "NULL" : model.begin_date.Value.ToString("yyyy-MM-dd HH:mm:ss"), model.end_date == null ? "NULL" : model.end_date.Value.ToString("yyyy-MM-dd HH:mm:ss"), model.start_day, model.validity_day);
                sbTempStr.AppendFormat("使用日：{0}，", model.week);
                sbTempStr.AppendFormat("每人每日限用：{0}张，", model.limituse_day);
                sbTempStr.AppendFormat("每人每日限领：{0}张，", model.limitget_day);
                sbTempStr.AppendFormat("每人总共限领：{0}张，", model.limitget_all);
                sbTempStr.AppendFormat("最低消费：消费指定范围内的商品满{0}可使用，", model.consume_amt);
                sbTempStr.AppendFormat("使用数量：同一单可使用{0}张，", model.limit_use_num);
                if (chkLimitSendBranch.Checked)
                {
                    if (this.gvSBList.DtSource != null)
                        sbTempStr.AppendFormat("限定发放门店：{0}，", string.Join(",", this.gvSBList.DtSource.Select("branch_no<>''").Select(x => x.Field<string>("branch_no"))));
                    else
                        sbTempStr.AppendFormat("限定发放门店：NONE，");
                }
                else
                {
                    sbTempStr.AppendFormat("限定发放门店：ALL，");
                }
                if (chkLimitUseBranch.Checked)
                {
                    if (this.gvUBList.DtSource != null)
                        sbTempStr.AppendFormat("限定使用门店：{0}，", string.Join(",", this.gvUBList.DtSource.Select("branch_no<>''").Select(x => x.Field<string>("branch_no"))));
                    else
                        sbTempStr.AppendFormat("限定使用门店：NONE，");
                }
                else
                {
                    sbTempStr.AppendFormat("限定使用门店：ALL，");
                }
                if (chkLimitGoods.Checked)
                {
                    if (partGoods != null)
                    {
                        // Over 500 goods codes are not listed individually, which keeps the log
                        // text bounded.
                        if (partGoods.Count > 500)
                        {
                            sbTempStr.AppendFormat("限定使用商品范围：{0}-商品数大于500，略，", this.radLimitGoods.SelectedValue);
                        }
                        else
                        {
                            sbTempStr.AppendFormat("限定使用商品范围：{0}-{1}，", this.radLimitGoods.SelectedValue, string.Join(",", partGoods.ToArray()));
                        }
                    }
                    else
                        sbTempStr.AppendFormat("限定使用商品范围：{0}-NONE，", this.radLimitGoods.SelectedValue);
                }
                else
                {
                    sbTempStr.AppendFormat("限定使用商品范围：不限，");
                }

                if (chkLimitServiceLimit.Checked)
                {
                    if (this.gvServiceList.DtSource != null)
                        sbTempStr.AppendFormat("限定使用项目范围：{0}-{1}，", this.rdoLimitService.SelectedValue,string.Join(",",this.gvServiceList.DtSource.Select("code_id<>''").Select(x => x.Field<string>("code_id"))));
                    else
                        sbTempStr.AppendFormat("限定使用项目范围：{0}-NONE，", this.rdoLimitService.SelectedValue);
                }
                else
                {
                    sbTempStr.AppendFormat("限定使用项目范围：不限，");
                }

                if (rdoHand.Checked)
                {
                    sbTempStr.AppendFormat("前台发放设置：手工填写券号信息，");
                }
                else if (rdoRandm.Checked)
                {
                    sbTempStr.AppendFormat("前台发放设置：系统按【6位日期+随机位数】生成-随机位数{0}，", this.txtRandm.Text);
                }
                else if (rdoBranchRandm.Checked)
                {
                    sbTempStr.AppendFormat("前台发放设置：系统按【4位门店编号+6位日期+随机位数】生成-随机位数{0}，", this.txtBranchRandm.Text);
                }
                else
                {
                    sbTempStr.AppendFormat("前台发放设置： 系统按【顺序流水号】生成-前缀{0}({1})|起始号码{2}|步长{3}|后缀{4}，", this.txtPrefix.Text, R2.Checked == true ? "使用固定编码" : "使用门店编号", this.txtStartNo.Text, this.txtStep.Text, this.txtSuffiex.Text);
                }
                sbTempStr.AppendFormat("供应商：{0}，", this.txtSupNo.objNo.Text);
                sbTempStr.AppendFormat("分摊值：{0}，", this.ShareRate.Text);
                sbTempStr.AppendFormat("分摊类型：{0}，", this.ddlShareType.SelectedValue);
                SYSOperatorLogBll bllLog = new SYSOperatorLogBll();
                EVMETOR.ISHOP4.MODEL.t_sys_operator_log logModel = new EVMETOR.ISHOP4.MODEL.t_sys_operator_log();
                logModel.oper_date = DateTime.Now;
                logModel.oper_id = GVar.OperId;
                // The log entry records the upper-cased server machine name, the login branch and
                // the operator, with the summary in modify_values.
                logModel.computer_name = Environment.MachineName.ToUpper();
                logModel.trans_no = "券类型";
                logModel.branch_no = GVar.LoginBranchNo;
                logModel.description = string.Empty;
                logModel.memo = "券类型保存";
                // modify_type is "U" for inserts and updates alike.
                logModel.modify_type = "U";
                logModel.modify_values = sbTempStr.ToString();
                logModel.table_name = "t_rm_giftcert_baseinfo";
                bllLog.Insert(logModel);
                sbTempStr = null;
                logModel = null;
                bllLog = null;

                #endregion
            }
            else
            {
                Alert("保存失败！", this.Page);
            }
        }
        catch (Exception ex)
        {
            Alert("保存失败！原因：" + ex.Message.ToString(), this.Page);
        }
        finally
        {
            // Whatever the outcome, the tab named by hidDivIndex is reopened: 1, 2, 3, 4 and 6
            // each map to a tab, and any other value registers nothing.
            if (this.hidDivIndex.Value == "1")
                RegisterJs2("", "BtnTabClick('divBaseInfo')", this.Page);
            else if (this.hidDivIndex.Value == "2")
                RegisterJs2("", "BtnTabClick('divBranchSet')", this.Page);
            else if (this.hidDivIndex.Value == "3")
                RegisterJs2("", "BtnTabClick('divGoodsSet')", this.Page);
            else if (this.hidDivIndex.Value == "4")
                RegisterJs2("", "BtnTabClick('divSet')", this.Page);
            else if (this.hidDivIndex.Value == "6")
                RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
        }
        #endregion
    }
    #endregion

    protected void gvServiceList_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        string codeid = SIString.TryStr(e.CurrentRow["code_id"]).Trim();
        if (codeid == string.Empty)
        {
            e.CurrentRow["code_id"] = "";
            e.CurrentRow["code_name"] = "";
            RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
            return;
        }
        DataTable dtInfo = new DataTable();
        if (rdoLimitService.SelectedValue == "I" || rdoLimitService.SelectedValue == "N")
        {
            EVMETOR.ISHOP4.BLL.RmVipStoredInfoBll rvsi = new EVMETOR.ISHOP4.BLL.RmVipStoredInfoBll();
            // Zero or several matches cancel the edit, so a partial code that matches more than
            // one row is refused.
            dtInfo = rvsi.SelectJC("", codeid);
            if (dtInfo == null || dtInfo.Rows.Count != 1)
            {
                RegisterJs2("focubk3", "setTimeout(function(){alert('该计次方案不存在！');focusBack();},200);", this.Page);
                RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
                e.Cancel = true;
                return;
            }
            codeid = SIString.TryStr(dtInfo.Rows[0]["server_no"]);
            DataRow[] drA = this.gvServiceList.DtSource.Select("code_id = '" + codeid.Trim() + "'");
            if (drA.Length > 1)
            {
                Alert("页面已经存在[" + codeid.Trim() + "]对应计次方案信息，请重新输入！", this.Page);
                RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
                e.Cancel = true;
                return;
            }
            e.CurrentRow["code_id"] = codeid;
            e.CurrentRow["code_name"] = SIString.TryStr(dtInfo.Rows[0]["server_name"]);
            RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
        }
        else if (rdoLimitService.SelectedValue == "C")
        {
            EVMETOR.ISHOP4.BLL.BDBaseCodeBll baseCodeBll = new EVMETOR.ISHOP4.BLL.BDBaseCodeBll();
            // The same exactly-one-match rule applies to the code lookup; the database's code then
            // replaces the typed one before the duplicate search.
            dtInfo = baseCodeBll.GetAllCode("JC", "",codeid);
            if (dtInfo == null || dtInfo.Rows.Count != 1)
            {
                RegisterJs2("focubk4", "setTimeout(function(){alert('该计次方案类型不存在！');focusBack();},200);", this.Page);
                RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
                e.Cancel = true;
                return;
            }
            codeid = SIString.TryStr(dtInfo.Rows[0]["code_id"]);
            DataRow[] drA = this.gvServiceList.DtSource.Select("code_id = '" + codeid.Trim() + "'");
            if (drA.Length > 1)
            {
                Alert("页面已经存在[" + codeid.Trim() + "]对应计次方案类型信息，请重新输入！", this.Page);
                RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
                e.Cancel = true;
                return;
            }
            e.CurrentRow["code_id"] = codeid;
            e.CurrentRow["code_name"] = SIString.TryStr(dtInfo.Rows[0]["code_name"]);
            RegisterJs2("", "BtnTabClick('divServiceSet')", this.Page);
        }
    }
}
