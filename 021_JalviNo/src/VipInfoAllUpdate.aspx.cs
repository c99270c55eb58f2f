/*
 * Lets an operator change many VIP member records in one step and then applies the change through
 * VipUpDateBll. The form has filter fields (card type, salesman, branch, card id, mobile),
 * condition options rd30–rd33, and change options rd20–rd23. On save, btnSave_Click copies the
 * filters and the operator's branch scope into a Vipupdate entity. If a single card id is given,
 * it first checks that the card falls within the operator's branch scope, using an SQL query. It
 * then validates each chosen option and calls UpdItems, logs each applied change, and resets the
 * form through InitUI.
 */
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.Vip;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL.Vip;
using JalviNo.CalteNo.Domain;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class ProCode_Vip_VipInfoAllUpdate : BasePage
{
    /// <summary>
    /// Business object used for the salesman existence check and for the batch update itself.
    /// </summary>
    private VipUpDateBll _bdb = new VipUpDateBll();
    private CommonBLL _commBll = new CommonBLL();


    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, not only the first, so that browser script can call
        // FormatRate after any postback.
        Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipInfoAllUpdate), Page);
        if (!IsPostBack)
        {
            // The browser runs checkItemsave first, and returning false cancels the postback, so
            // btnSave_Click only runs when the client check passes.
            this.btnSave.Attributes.Add("onclick", "if(!checkItemsave()) return false;");
            // Formatting to a date string and parsing it back drops the time of day, so both
            // validity boxes default to the date one year from today.
            DateTime dt = Convert.ToDateTime((DateTime.Now.AddYears(1)).ToString("yyyy-MM-dd"));
            txtIntegralValidity.Text = dt.ToString("yyyy-MM-dd");
            txtStoredValidityDate.Text = dt.ToString("yyyy-MM-dd");
            txtGuaZhang.Text = "0";
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string FConv_Mode = string.Empty;
        Vipupdate entity = new Vipupdate();

        bool hasConv = false;
        string ConvUseMsg = "";
        entity.modify_oper = GVar.OperId;
        entity.card_type = txtVipType.objNo.Text.Trim();
        entity.sale_man = txtSaleman.objTextShow.Text.Trim();
        // The branch code is used only when the branch box shows text, so clearing the visible
        // name removes the branch filter even if a code is still held in objNo.
        entity.branch_no = string.IsNullOrEmpty(txtBranch.objTextShow.Text) ? "" : txtBranch.objNo.Text.Trim();
        entity.card_id = txtVipCardId.Text;
        entity.mobile = txtMobile.Text.Trim();
        // The operator's scope goes onto the entity as well, so UpdItems gets the same branch
        // limits that the card check below applies.
        string VipManageByArea = CommonBLL.GetSystemValue(SystemKeyConstants.vip_manage_by_area).Trim();
        string loginBranchNo = GVar.LoginBranchNo;
        string isVipOnly = GVar.IsVipOnly;
        string tradeType = GVar.TradeType;
        entity.loginBranchNo = loginBranchNo;
        entity.isVipOnly = isVipOnly;
        entity.currentBranchTradeType = tradeType;
        entity.VipManageByArea = VipManageByArea;
        // The scope check runs only when a card id is entered; without one, the update relies on
        // the scope fields set on the entity.
        if (string.IsNullOrEmpty(entity.card_id) == false)
        {
            // SqlText doubles each single quote, so a value such as O'Neil becomes O''Neil inside
            // the quoted literal.
            string sql = "select * from t_rm_vip_info as a"
                         + "\t\t\t\t\t\t\tleft join t_bd_branch_info as b  on a.branch_no=b.branch_no where  a.card_id='" +
                         SqlText(entity.card_id) + "' ";
            string where = string.Empty;
            // Under area management, a non-head-office login may only reach cards whose branch
            // class equals the first two characters of its own branch class; login "0000" gets no
            // extra filter.
            if (VipManageByArea == "1" && loginBranchNo != "0000")
            {
                where = @" and  a.branch_no IN( select branch_no from t_bd_branch_info where branch_clsno=
                                (SELECT LEFT(branch_clsno,2) FROM dbo.t_bd_branch_info WHERE branch_no='" + SqlText(loginBranchNo) + @"' ))";
            }

            // Without area management, the limit depends on the login branch's trade type and its
            // IsVipOnly setting.
            if (VipManageByArea == "0" && loginBranchNo != "0000")
            {
                if (tradeType == "1")
                {
                    // When trade type is "1" and the branch is not VIP-only, the card may belong
                    // to any non-VIP-only branch, to a branch headed by the login branch, or to
                    // the login branch itself.
                    if (isVipOnly == "0")
                    {
                        where =
                            @" AND ( b.IsVipOnly='0' or a.branch_no 
                            IN( select branch_no from t_bd_branch_info 
                                where branch_header = '" + SqlText(loginBranchNo) + @"'  or (trade_type = '1' and branch_no ='" + SqlText(loginBranchNo) + @"' ) ) )";
                    }
                    else
                    {
                        where =
                            @" AND a.branch_no IN( select branch_no from t_bd_branch_info where branch_header = '" +
                            SqlText(loginBranchNo) + "' or (trade_type = '1' and branch_no ='" + SqlText(loginBranchNo) + "') )";
                    }
                }
                else
                {
                    // For other trade types, a branch that is not VIP-only sees cards from
                    // non-VIP-only branches; a VIP-only branch sees only its own cards.
                    if (isVipOnly == "0")
                    {
                        where = " and b.IsVipOnly='0' ";
                    }
                    else
                    {
                        where = " and b.IsVipOnly='1' and a.branch_no='" + SqlText(loginBranchNo) + "' ";
                    }
                }

            }

            sql += where;
            DataTable dtcard = DBHelper.GetData(sql);
            // No row means the card either does not exist or is outside the operator's scope, and
            // both cases get the same no-permission message.
            if (dtcard.Rows.Count == 0)
            {
                Alert("你没有权限修改此用户", Page);
                return;
            }
        }
        // Each condition option sets a flag plus a TryDec-parsed value on the entity; an empty box
        // stops the save before any update.
        if (rd30.Checked)
        {
            hasConv = true;
            if (string.IsNullOrEmpty(txtPointGreater.Text.Trim()))
            {
                Alert("修改剩余积分不能为空，请输入剩余积分！", Page);
                return;
            }
            entity.is_pointGreater = true;
            entity.pointGreater = txtPointGreater.Text.Trim().TryDec();
        }
        if (rd31.Checked)
        {
            hasConv = true;
            if (string.IsNullOrEmpty(txtAmountGreater.Text.Trim()))
            {
                Alert("修改消费金额不能为空，请输入消费金额！", Page);
                return;
            }
            entity.is_amountGreater = true;
            entity.amountGreater = txtAmountGreater.Text.Trim().TryDec();
        }

        if (rd32.Checked)
        {
            hasConv = true;
            if (string.IsNullOrEmpty(txtAmountLess.Text.Trim()))
            {
                Alert("修改消费金额不能为空，请输入消费金额！", Page);
                return;
            }
            entity.is_amountLess = true;
            entity.amountLess = txtAmountLess.Text.Trim().TryDec();
        }
        if (rd33.Checked)
        {
            hasConv = true;
            entity.is_cardAllStatus = true;
        }
        else
        {
            hasConv = true;
            entity.is_cardAllStatus = false;
        }



        if (rd20.Checked)
        {
            hasConv = true;
            if (string.IsNullOrEmpty(txtSale.objNo.Text.Trim()))
            {
                Alert("修改营业员不能为空，请选择营业员！", Page);
                return;
            }
            // The salesman code must exist before any update is attempted.
            if (_bdb.ExistSaleMan(txtSale.objNo.Text.Trim()) == false)
            {
                Alert("修改营业员信息不存在，请重新选择营业员！", Page);
                return;
            }

            entity.is_saleMan = true;
            entity.new_sale_man = txtSale.objNo.Text;
        }

        if (rd21.Checked)
        {
            hasConv = true;
            if (string.IsNullOrEmpty(txtGuaZhang.Text.Trim()))
            {
                Alert("修改挂账信誉额度不能为空，请选择挂账信誉额度！", Page);
                return;
            }


            entity.is_guazhang = true;
            entity.guazhang = txtGuaZhang.Text.Trim().TryDec();
        }

        if (rd22.Checked)
        {
            hasConv = true;
            if (string.IsNullOrEmpty(txtIntegralValidity.Text.Trim()))
            {
                Alert("修改积分有效期不能为空，请选择积分有效期！", Page);
                return;
            }
            entity.is_DateVip = true;
            entity.EndDateVip = txtIntegralValidity.Text.Trim().TryDateTime(DateTime.Now);
            // Both validity checks compare against the current moment, so a date earlier than now
            // is rejected.
            if (entity.EndDateVip < DateTime.Now)
            {
                Alert("积分有效期时间不能小于当前时间！", Page);
                return;
            }
        }
        if (rd23.Checked)
        {
            hasConv = true;
            if (string.IsNullOrEmpty(txtStoredValidityDate.Text.Trim()))
            {
                Alert("修改储值有效期不能为空，请选择储值有效期！", Page);
                return;
            }
            entity.is_DateSav = true;
            entity.EndDateSav = txtStoredValidityDate.Text.Trim().TryDateTime(DateTime.Now);
            if (entity.EndDateSav < DateTime.Now)
            {
                Alert("储值有效期时间不能小于当前时间！", Page);
                return;
            }
        }


        if (hasConv)
        {
            ConvUseMsg = ConvUseMsg + "ishave";
        }

        // The update runs only when some option set hasConv and thereby made ConvUseMsg non-empty.
        if (ConvUseMsg.Trim() != "")
        {
            // UpdItems returns a positive number for success, zero when no member matched, and a
            // negative number for a failure; each of these gets its own message.
            int iRet = this._bdb.UpdItems(entity);
            if (iRet > 0)
            {
                Alert("批量修改完成!", Page);
                note.Text = "此为会员修改后的内容";
                #region 操作日志
                // A log entry is written only after a successful update, one for each change
                // option that was applied.
                if (rd20.Checked)
                {
                    PubClass.GetOperLog("营业员批量修改", FConv_Mode + "营业员修改为" + txtSale.objNo.Text.Trim(), "U", "会员批量修改", "t_rm_vip_type", "后台数据库日志");
                }
                if (rd21.Checked)
                {
                    PubClass.GetOperLog("挂账信誉额度批量修改", FConv_Mode + "挂账信誉额度修改为" + txtGuaZhang.Text.Trim(), "U", "会员批量修改", "t_rm_vip_type", "后台数据库日志");
                }
                if (rd22.Checked)
                {
                    PubClass.GetOperLog("积分有效期批量修改", "积分有效期结束日期修改为" + txtIntegralValidity.Text.Trim(), "U", "会员批量修改", "t_rm_vip_type", "后台数据库日志");
                }
                if (rd23.Checked)
                {
                    PubClass.GetOperLog("储值有效期批量修改", "储值有效期结束日期修改为" + txtStoredValidityDate.Text, "U", "会员批量修改", "t_rm_vip_type", "后台数据库日志");
                }
                #endregion
            }
            else if (iRet == 0)
            {
                Alert("没有会员可以修改，请重新选择!!", Page);
            }
            else
            {
                Alert("批量修改失败,请联系管理员进行相关处理!!", Page);
            }

        }
        else
        {
            Alert("请选择修改选项！", Page);
        }

        // The form is reset after every outcome that reaches this point; early validation returns
        // skip this, so the operator's input stays in place for correction.
        InitUI();
    }

    /// <summary>
    /// Returns null for null input; otherwise doubles every single quote so the value can sit
    /// inside a quoted SQL literal.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    protected void btn_Integral_twoYear_Click(object sender, EventArgs e)
    {
        // The quick-pick buttons only fill in the date text; nothing is saved until btnSave is
        // clicked.
        txtIntegralValidity.Text = DateTime.Now.AddYears(2).ToString("yyyy-MM-dd");
    }

    protected void btn_Integral_threeYear_Click(object sender, EventArgs e)
    {
        txtIntegralValidity.Text = DateTime.Now.AddYears(3).ToString("yyyy-MM-dd");
    }

    protected void btn_Stored_twoYear_Click(object sender, EventArgs e)
    {
        txtStoredValidityDate.Text = DateTime.Now.AddYears(2).ToString("yyyy-MM-dd");
    }

    protected void btn_Stored_threeYear_Click(object sender, EventArgs e)
    {
        txtStoredValidityDate.Text = DateTime.Now.AddYears(3).ToString("yyyy-MM-dd");
    }
    /// <summary>
    /// Clears the filters and options and restores the defaults that Page_Load sets on first load:
    /// a one-year validity date and a credit limit of "0".
    /// </summary>
    protected void InitUI()
    {
        txtVipType.objTextShow.Text = "";
        txtSaleman.objTextShow.Text = "";
        txtBranch.objTextShow.Text = "";
        txtVipType.objNo.Text = "";
        txtBranch.objNo.Text = "";
        txtVipCardId.Text = "";
        txtMobile.Text = "";
        txtPointGreater.Text = "";
        txtAmountGreater.Text = "";
        txtAmountLess.Text = "";
        rd30.Checked = false;
        rd31.Checked = false;
        rd32.Checked = false;
        rd33.Checked = false;
        txtSale.objTextShow.Text = "";
        txtGuaZhang.Text = "";
        // This repeats the first-load default, which gives a date-only value one year from today.
        DateTime dt = Convert.ToDateTime((DateTime.Now.AddYears(1)).ToString("yyyy-MM-dd"));
        txtIntegralValidity.Text = dt.ToString("yyyy-MM-dd");
        txtStoredValidityDate.Text = dt.ToString("yyyy-MM-dd");
        txtGuaZhang.Text = "0";
        rd20.Checked = false;
        rd21.Checked = false;
        rd22.Checked = false;
        rd23.Checked = false;
    }

    /// <summary>
    /// AjaxPro exposes this method to browser script, which passes a rate string and gets back the
    /// text produced by PubClass.FormatRate.
    /// </summary>
    [AjaxMethod]
    public string FormatRate(string rate)
    {
        return PubClass.FormatRate(rate);
    }

}
