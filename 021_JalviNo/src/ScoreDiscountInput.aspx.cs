/*
 * A dialog that edits one discount entry, keyed by member type and accumulated points. On first
 * load the query string sets the operation, type and points in ViewState, setDate fills in any
 * stored row, and ControlState then applies add or modify mode. The discount is stored as a
 * fraction and shown as a percentage. Save validates the input, checks for a duplicate key, then
 * inserts or updates. It then switches to modify mode with the saved key, so later saves update
 * the same row. Close asks the parent window to refresh and closes it.
 */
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

public class ProCode_Vip_ScoreDiscountInput : BasePage
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected ScriptManager ScriptManager1;
    protected UpdatePanel UpdatePanel1;
    protected TextBox hidItem;
    protected TextBox hidBtnState;
    protected HiddenField hidIsChanged;
    protected DropDownList ddlVipType;
    protected TextBox txtAccNum;
    protected TextBox txtAccDisc;
    protected TextBox txtMemo;
    protected Button btnInsert;
    protected Button btnSave;
    protected Button btnClose;

    RMVipDiscountBll _rmVipDiscBll = new RMVipDiscountBll();
    RMVipTypeBll _rmVipTypeBll = new RMVipTypeBll();
       
    /// <summary>
    /// 操作状态
    /// </summary>
    public int OperType
    {
        // Returns 0 when no operation was given, which matches neither case in ControlState.
        get
        {
            if (ViewState["OperType"] == null)
                return 0;
            return Convert.ToInt16(ViewState["OperType"].ToString());
        }
    }

    /// <summary>
    /// 会员类别
    /// </summary>
    public string TypeID
    {
        get
        {
            if (ViewState["TypeID"] == null)
                return "";
            return ViewState["TypeID"].ToString();
        }
    }

    /// <summary>
    /// 积分
    /// </summary>
    public decimal AccNum
    {
        get
        {
            // A missing or empty value counts as 0 points.
            if (ViewState["AccNum"] == null)
                return 0;
            if (string.IsNullOrEmpty(ViewState["AccNum"].ToString()))
                return 0;
            return Convert.ToDecimal(ViewState["AccNum"].ToString());
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["type"] != null)
                ViewState["OperType"] = Request.QueryString["type"];
            if (Request.QueryString["type_id"] != null)
                ViewState["TypeID"] = Request.QueryString["type_id"];
            if (Request.QueryString["acc_num"] != null)
                ViewState["AccNum"] = Request.QueryString["acc_num"];

            //获取可以设置折扣的会员类别
            DataTable dt = _rmVipTypeBll.GetVipTypeAcc();
            ddlVipType.DataSource = dt;
            ddlVipType.DataTextField = "TYPE_NAME";
            ddlVipType.DataValueField = "TYPE_ID";
            ddlVipType.DataBind();
            // The first type is selected by default; setDate replaces that choice when a stored
            // row exists.
            if (ddlVipType != null && ddlVipType.Items.Count > 0)
            {
                ddlVipType.SelectedIndex = 0;
            }

            // setDate runs first, so in add mode ControlState's defaults overwrite anything
            // loaded, while in modify mode the loaded values stay.
            setDate(TypeID, AccNum);
            ControlState(OperType);
        }
    }

    private void ControlState(int OperType)
    {
        // Operation values other than Add and Modify leave the controls unchanged.
        switch ((SheetState)OperType)
        {
            case SheetState.Add:
                // The defaults are 100, which is saved as a factor of 1, and 0 points.
                txtAccDisc.Text = "100";
                txtAccNum.Text = "0";
                txtMemo.Text = "";
                ddlVipType.Enabled = true;
                break;
            case SheetState.Modify:
                // The type is locked while editing, so only the points part of the key can change.
                ddlVipType.Enabled = false;
                break;
        }
    }

    private void setDate(string typeId, decimal acc_num)
    {
        // When no row is found, the fields keep their current values.
        DataTable dt = _rmVipDiscBll.GetSingleRow(typeId, acc_num);
        if (dt != null && dt.Rows.Count > 0)
        {
            ListItem file = ddlVipType.Items.FindByValue(typeId.Trim());
            if (file != null)
            {
                ddlVipType.SelectedValue = typeId.Trim();
            }
            else
            {
                ddlVipType.SelectedIndex = 0;
            }
            string disc = dt.Rows[0]["acc_disc"].ToString();
            // The stored fraction is shown as a percentage; for example, 0.95 becomes 95.00.
            txtAccDisc.Text = (Convert.ToDecimal(disc) * 100).ToString();
            txtAccNum.Text = dt.Rows[0]["acc_num"].ToString();
            txtMemo.Text = dt.Rows[0]["memo"].ToString();
        }
    }

    /// <summary>
    /// 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        ViewState["TypeID"] = "";
        // Clears the key so the next save takes the insert path; ControlState then resets the
        // fields.
        ViewState["OperType"] = Convert.ToInt16(SheetState.Add);
        ViewState["AccNum"] = 0;
        ControlState(OperType);
    }

    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (ddlVipType.SelectedValue == "")
        {
            Alert("请选择会员类别！", this.Page);
            return;
        }
        if (string.IsNullOrEmpty(txtAccNum.Text.Trim()))
        {
            Alert("积分不能为空！", this.Page);
            txtAccNum.Focus();
            return;
        }
        if (string.IsNullOrEmpty(txtAccDisc.Text.Trim()))
        {
            Alert("折扣不能为空！", this.Page);
            txtAccDisc.Focus();
            return;
        }
        try
        {
            t_rm_vip_discount model = new t_rm_vip_discount();
            model.vip_type = ddlVipType.SelectedValue;
            // Points that are not numeric throw here, and the catch below reports it.
            model.acc_num = Convert.ToDecimal(txtAccNum.Text.Trim());
            model.memo = txtMemo.Text;
            // The reverse of the display rule: 95 entered is saved as 0.95. Non-numeric text throws
            // and is reported by the catch below.
            model.acc_disc = Convert.ToDecimal(txtAccDisc.Text.Trim()) / 100;
            if (OperType == Convert.ToInt16(SheetState.Add))
            {
                //判断编码是否存在数据库中
                bool exists = _rmVipDiscBll.Exists(model.vip_type, model.acc_num);
                if (exists)
                {
                    Alert("已存在此会员积分折扣信息,请重新输入！", this.Page);
                    return;
                }
                _rmVipDiscBll.Insert(model);
            }
            else
            {
                // The duplicate check runs only when the key changed. For example, editing T1/100
                // to T1/200 checks whether T1/200 exists.
                if (model.vip_type != TypeID || model.acc_num != AccNum)
                {
                    //判断编码是否存在数据库中
                    bool exists = _rmVipDiscBll.Exists(model.vip_type, model.acc_num);
                    if (exists)
                    {
                        Alert("已存在相同的会员积分折扣信息,修改无效！", this.Page);
                        return;
                    }
                }
                // The original points are passed along so the row can be found even when acc_num
                // was edited.
                _rmVipDiscBll.UpdateDiscount(model, AccNum);
            }
            // Storing the saved key and switching to modify mode makes a second save update this
            // row.
            ViewState["TypeID"] = ddlVipType.SelectedValue;
            ViewState["AccNum"] = Convert.ToDecimal(txtAccNum.Text.Trim());
            ViewState["OperType"] = Convert.ToInt16(SheetState.Modify);
            ControlState(OperType);
            Alert("保存成功！", this.Page);
        }
        catch (Exception ex)
        {
            Alert(string.Format("保存失败：{0}！", ex.Message.ToString()), this.Page);
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Calls ExecFun on the parent window and then closes the parent.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> parent.ExecFun();parent.close();</script>", false);
    }
}
