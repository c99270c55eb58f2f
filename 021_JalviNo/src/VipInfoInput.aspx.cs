/*
 * Drives the member-card form. On first load it fills the level list, then either loads an
 * existing card into the fields or fills defaults for a new one. The save button checks the input,
 * builds a t_rm_vip_info from the fields, and then updates the card or inserts it. Closing asks
 * the parent page to refresh and close. The add/modify mode is kept in ViewState so it survives
 * postbacks, and a successful insert switches it to Modify so that later saves update the same
 * card.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Domain;

/// <summary>
/// 会员资料录入: adds (type = SheetState.Add, with the level type_no chosen in the list) or edits (type =
/// SheetState.Modify, card_id) one member card for VipInfo, which lists it again (ExecFun) when this closes.
/// </summary>
public partial class ProCode_Vip_VipInfoInput : BasePage
{
    protected TextBox card_id;
    protected TextBox card_no;
    protected DropDownList card_type;
    protected TextBox vip_name;
    protected DropDownList vip_sex;
    protected TextBox mobile;
    protected TextBox vip_tel;
    protected TextBox birthday;
    protected TextBox vip_email;
    protected TextBox vip_add;
    protected TextBox vip_start_date;
    protected TextBox vip_end_date;
    protected TextBox memo;
    protected Button btnSave;
    protected Button btnClose;

    /// <summary>
    /// Both business objects are created anew for every request of the page and hold no state
    /// between postbacks.
    /// </summary>
    private RMVipInfoBll _objVipInfoBll = new RMVipInfoBll();
    private RMVipTypeBll _objVipTypeBll = new RMVipTypeBll();

    /// <summary>当前操作状态</summary>
    public int OperType
    {
        // No stored value, for example when the query string had no "type", counts as Add. The raw
        // query-string text is converted on every read.
        get { return ViewState["OperType"] == null ? (int)SheetState.Add : Convert.ToInt32(ViewState["OperType"]); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Stored as the query-string text; OperType turns it into a number when it is read.
            ViewState["OperType"] = Request.QueryString["type"];
            // The levels are filtered by the login branch, the area-management setting (default
            // "0"), the area-operator flag and the area number. The list must be filled before
            // SelectType or ShowVip runs, since both select by value.
            DataTable types = _objVipTypeBll.Select(GVar.LoginBranchNo, PubClass.GetSystemValue(SystemKeyConstants.vip_manage_by_area, "0"), GVar.IsAreaOper, GVar.CBranchAearNo);
            foreach (DataRow row in types.Rows)
            {
                // Each item shows "[id]name" and uses the trimmed id as its value, which is what
                // SelectType and the saved card_type match against.
                card_type.Items.Add(new ListItem("[" + row["type_id"].ToString().Trim() + "]" + row["type_name"], row["type_id"].ToString().Trim()));
            }

            if (OperType == (int)SheetState.Modify)
            {
                t_rm_vip_info vip = _objVipInfoBll.GetVipInfoByCardID(Request.QueryString["card_id"]);
                // An unknown card_id stops here with an alert and leaves every field empty.
                if (vip == null)
                {
                    Alert("会员不存在！", this.Page);
                    return;
                }
                ShowVip(vip);
            }
            else
            {
                // For a new card, the level passed in by the list is preselected. Validity runs
                // from today to the same day two years later.
                SelectType(Request.QueryString["type_no"]);
                vip_start_date.Text = DateTime.Now.ToString("yyyy-MM-dd");
                vip_end_date.Text = DateTime.Now.AddYears(2).ToString("yyyy-MM-dd");
            }
        }
    }

    private void SelectType(string typeId)
    {
        // A null or unmatched id leaves the current selection untouched, so the list's first level
        // stays selected.
        ListItem item = card_type.Items.FindByValue((typeId ?? "").Trim());
        if (item != null)
        {
            card_type.ClearSelection();
            item.Selected = true;
        }
    }

    private void ShowVip(t_rm_vip_info vip)
    {
        card_id.Text = vip.card_id;
        card_id.ReadOnly = true;
        card_no.Text = vip.card_no;
        SelectType(vip.card_type);
        vip_name.Text = vip.vip_name;
        // The value is assigned only when the list has it, because giving a DropDownList an
        // unknown SelectedValue throws.
        if (vip_sex.Items.FindByValue(vip.vip_sex ?? "") != null)
        {
            vip_sex.SelectedValue = vip.vip_sex;
        }
        mobile.Text = vip.mobile;
        vip_tel.Text = vip.vip_tel;
        // Each nullable date is shown as yyyy-MM-dd, or as an empty box when it is unset.
        birthday.Text = vip.birthday == null ? "" : vip.birthday.Value.ToString("yyyy-MM-dd");
        vip_email.Text = vip.vip_email;
        vip_add.Text = vip.vip_add;
        vip_start_date.Text = vip.vip_start_date == null ? "" : vip.vip_start_date.Value.ToString("yyyy-MM-dd");
        vip_end_date.Text = vip.vip_end_date == null ? "" : vip.vip_end_date.Value.ToString("yyyy-MM-dd");
        memo.Text = vip.memo;
    }

    private static DateTime? ToDate(string text)
    {
        DateTime value;
        // Blank or unparseable text gives null, so an empty date box stores no date instead of
        // failing the save.
        return DateTime.TryParse((text ?? "").Trim(), out value) ? value : (DateTime?)null;
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The checks run in order and each one stops at the first failure: id, level, a required
        // mobile, then a duplicate mobile.
        string cardId = card_id.Text.Trim();
        if (cardId == "")
        {
            Alert("会员ID不能为空！", this.Page);
            return;
        }
        if (card_type.SelectedValue == "")
        {
            Alert("请选择会员等级！", this.Page);
            return;
        }
        // A mobile number is required only while the must_vip_tel_in setting is "1".
        if (PubClass.GetSystemValue("must_vip_tel_in", "0") == "1" && mobile.Text.Trim() == "")
        {
            Alert("手机不允许为空,可以在[会员管理]->[业务设置]中关闭此设置！", this.Page);
            return;
        }
        // While can_vip_tel_same is "1" and a mobile is entered, TelSame is asked, with this
        // card's id, whether the number is already in use, and the save is refused if it is.
        if (PubClass.GetSystemValue("can_vip_tel_same", "0") == "1" && mobile.Text.Trim() != "" && _objVipInfoBll.TelSame(mobile.Text.Trim(), cardId))
        {
            Alert("保存失败：会员手机号不允许重复！可以在[会员管理]->[业务设置]中关闭此设置.", this.Page);
            return;
        }

        // A blank card number falls back to the card id.
        t_rm_vip_info vip = new t_rm_vip_info
        {
            card_id = cardId,
            card_no = card_no.Text.Trim() == "" ? cardId : card_no.Text.Trim(),
            card_type = card_type.SelectedValue,
            vip_name = vip_name.Text.Trim(),
            vip_sex = vip_sex.SelectedValue,
            mobile = mobile.Text.Trim(),
            vip_tel = vip_tel.Text.Trim(),
            birthday = ToDate(birthday.Text),
            vip_email = vip_email.Text.Trim(),
            vip_add = vip_add.Text.Trim(),
            vip_start_date = ToDate(vip_start_date.Text),
            vip_end_date = ToDate(vip_end_date.Text),
            memo = memo.Text.Trim(),
            modify_date = DateTime.Now
        };

        // An edit passes on only the fields built above. Status, balances, owner branch and
        // counters are set only when the card is inserted.
        if (OperType == (int)SheetState.Modify)
        {
            _objVipInfoBll.Update(vip);
        }
        else
        {
            // ExistsBranch returns the branch that already holds this id, or "" when the id is
            // free, so any other value refuses the insert.
            string branchNo = _objVipInfoBll.ExistsBranch(cardId);
            if (branchNo != "")
            {
                Alert(string.Format("保存失败：会员ID[{0}]重复，该ID已存在分店{1}中！", cardId, branchNo), this.Page);
                return;
            }
            // A new card starts with status "0" and takes its branch, operator and sale from the
            // session. Its stored-value period copies its validity dates.
            vip.card_status = "0";
            vip.branch_no = GVar.LoginBranchNo;
            vip.oper_id = GVar.OperId;
            vip.oper_date = DateTime.Now;
            vip.sale_id = GVar.Sale_id;
            vip.sav_start_date = vip.vip_start_date;
            vip.sav_end_date = vip.vip_end_date;
            //限用次数: the level's limit_times; a level without a limit (0) leaves the card unlimited (null)
            DataTable type = _objVipTypeBll.GetVipTypeById(vip.card_type);
            // A level row that is missing, or has no readable limit_times, counts as 0.
            int limitTimes = type.Rows.Count > 0 ? SIString.TryInt(type.Rows[0]["limit_times"]) : 0;
            vip.use_num = limitTimes > 0 ? limitTimes : (int?)null;
            // The residual amount is kept encrypted, starting from "0", while the plain amounts
            // and counters start at zero.
            vip.residual_amt = _objVipInfoBll.Encrypt("0");
            vip.save_amt = vip.consum_amt = vip.acc_num = vip.dec_num = 0;
            _objVipInfoBll.Insert(vip);
            //保存后按修改继续
            ViewState["OperType"] = (int)SheetState.Modify;
            card_id.ReadOnly = true;
        }
        Alert("保存成功！", this.Page);
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        // The script calls ExecFun and close on the parent window, so the page must be shown
        // inside a parent that defines both.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> parent.ExecFun();parent.close();</script>", false);
    }
}
