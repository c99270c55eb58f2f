/*
 * Loads, edits and saves the points rules for one member card type, chosen in ddlviptype.
 * ShowTable reads the stored rules as SYS_VAR_ID/SYS_VAR_VALUE rows and spreads them over radio
 * buttons and text boxes. GetHashTable does the reverse: it packs the controls into named keys,
 * joining multi-part values with '|', and btnSave_Click passes that table to UpdateScoreRule once
 * CheckType and CheckScoreRule pass. The chosen consume rule type is kept in hidRDSel. It decides
 * which extra keys are written, which grid BindingGv fills, and which detail rows Add and Del
 * touch. Client scripts registered on each request toggle boxes and restore the divQuery scroll
 * position.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;
using System.Net.Sockets;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlTypes;
using System.Collections;
using EVMETOR.Common;
using EVMETOR.ISHOP4.DALFactory;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System.Web.Services;
using AjaxPro;
using EVMETOR.WebControl;

public partial class ProCode_Vip_ScoreRule : BasePage
{
    /// <summary>
    /// Used only by BindType, to fill the card type list.
    /// </summary>
    RMVipTypeBll _rmVipTypeBll = new RMVipTypeBll();
    /// <summary>
    /// Handles every read and write of rule values, detail rows and the give setting in this class.
    /// </summary>
    RMVipSetBll _rmVipSetBll = new RMVipSetBll();
    /// <summary>
    /// Runs on every request. On the first request BindType must run before ShowTable, because
    /// ShowTable returns at once while ddlviptype has no selected value.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page type with AjaxPro so that client script can call the AjaxMethod
        // IsExistCode.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_ScoreRule), this.Page);
        if (!Page.IsPostBack)
        {
            AddAttribute();
            BindType();
            ShowTable();
            
            // These defaults are applied after ShowTable, so they only fill boxes the stored rules
            // left blank. For example, an empty tbVip becomes "2" and the other boxes become "1".
            tb1.Text=tb1.Text.Trim()==""?"1":tb1.Text;
            txtVipBabyBirthdayNum.Text = txtVipBabyBirthdayNum.Text.Trim() == "" ? "1" : txtVipBabyBirthdayNum.Text;
            tb2.Text=tb2.Text.Trim()==""?"1":tb2.Text;
            tbVip.Text=tbVip.Text.Trim()==""?"2":tbVip.Text;
            tb3.Text=tb3.Text.Trim()==""?"1":tb3.Text;
            tb4.Text=tb4.Text.Trim()==""?"1":tb4.Text;

            Radio3.Checked = true;
            Radio4.Checked=true;
            // Set to false on first load and again on a card type change.
            ViewState["scroll"] = false;
            // Loads the give setting for the type that BindType has just selected.
            ShowInfo();
            BasePage.RegisterJs("SetDivHegith(1, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", Page);
        }
        // These run on postbacks as well, so the onclick hooks and the server-side Enabled states
        // are rebuilt each time from the current radio states.
        SetClickAttribute();
        ShowEnable();
        // A non-empty hidRDSel holds the chosen consume rule type. It is encoded for a JavaScript
        // string literal and passed to ChangeUI, so the panel for that type stays shown after the
        // postback.
        if (this.hidRDSel.Text != "")
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>ChangeUI('" + HttpUtility.JavaScriptStringEncode(this.hidRDSel.Text) + "');</script>", false);
        }
        // A scroll value of "1" asks for the lower scroll position to be restored. It is reset to
        // "0" so that only this postback uses it; any other request scrolls divQuery to the top.
        if (IsPostBack && scroll.Value=="1")
        {
            scroll.Value = "0";
            BasePage.RegisterJs("SetDivHegith(1, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);document.getElementById('divQuery').scrollTop=632;", Page);
        }
        else
        {
            BasePage.RegisterJs("SetDivHegith(1, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);document.getElementById('divQuery').scrollTop=0;", Page);
        }
        
    }

    /// <summary>
    /// Reads the give setting for the selected type, always with "1" as the second argument, the
    /// same value btnSave_Click writes with. Only the first row is used. A give_flag of "1" selects
    /// radScoreY and enables txtScoreVal; any other flag selects radScoreN and disables the box.
    /// When there is no row, the option is shown off with an empty value.
    /// </summary>
    public void ShowInfo()
    {
        DataTable dt = _rmVipSetBll.GetVipGiveSetInfo(ddlviptype.SelectedValue, "1");
        if (dt.Rows.Count > 0)
        {
            string give_flag = dt.Rows[0]["give_flag"].ToString().Trim();
            if (give_flag == "1")
            {
                radScoreY.Checked = true;
                radScoreN.Checked = false;
                txtScoreVal.Enabled = true;
            }
            else
            {
                radScoreY.Checked = false;
                radScoreN.Checked = true;
                txtScoreVal.Enabled = false;
            }
            string give_val = dt.Rows[0]["give_val"].ToString().Trim();
            txtScoreVal.Text = give_val;
        }
        else
        {
            radScoreN.Checked = true;
            radScoreY.Checked = false;
            txtScoreVal.Text = "";
            txtScoreVal.Enabled = false;
        }
    }

    /// <summary>
    /// Saves in a fixed order. The give setting is saved first, in its own try block, and a failure
    /// there only raises an alert before the method goes on. Next come the type and rule checks.
    /// Then UpdateScoreRule runs with the table from GetHashTable, and only on success is the
    /// operation log written.
    /// </summary>
    public void btnSave_Click(object sender, EventArgs e)
    {
        #region 保存会员储值卡储值规则总开关设置
        try
        {
            // With the option off, the value box is cleared, so the flag "0" is stored together
            // with an empty value.
            if (radScoreY.Checked == false)
            {
                txtScoreVal.Text = "";
            }
            _rmVipSetBll.SaveVipGiveSet(ddlviptype.SelectedValue, "1", radScoreY.Checked ? "1" : "0", txtScoreVal.Text.ToString().Trim(), GVar.OperId);
        }
        catch (Exception ex)
        {
            Alert("保存异常，异常原因：" + ex.Message.ToString(), this.Page);
        }
        #endregion
        // The give setting has already been saved by this point, so a failed check here returns
        // with that part stored and the rules left unchanged.
        if (!CheckType())
        {
            return;
        }
        if (!CheckScoreRule())
        {
            return;
        }
        // UpdateScoreRule receives the trimmed type id and every key built by GetHashTable.
        if (_rmVipSetBll.UpdateScoreRule(ddlviptype.SelectedValue.Trim(), GetHashTable()))
        {
            InsertOperRecord();
            // The script key is a number from 0 to 999, which cannot match the named keys ("s",
            // "myshow", "w", "showmyjs") used elsewhere in this class.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), new Random().Next(1000).ToString(), "<script>document.getElementById('divQuery').scrollTop=0;alert('保存成功!');</script>", false);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), new Random().Next(1000).ToString(), "<script>document.getElementById('divQuery').scrollTop=0;alert('保存失败!');</script>", false);
            BasePage.RegisterJs("document.getElementById('divQuery').scrollTop=0;", Page);
        }
        // When the system value TradeVersions is "A", the rules are read back from storage and the
        // blank-box defaults are applied again. With any other value, the posted control values
        // stay on screen.
        if (PubClass.GetSystemValue("TradeVersions") == "A")
        {
            AddAttribute();
            ShowTable();

            tb1.Text = tb1.Text.Trim() == "" ? "1" : tb1.Text;
            tb2.Text = tb2.Text.Trim() == "" ? "1" : tb2.Text;
            tbVip.Text = tbVip.Text.Trim() == "" ? "2" : tbVip.Text;
            tb3.Text = tb3.Text.Trim() == "" ? "1" : tb3.Text;
            tb4.Text = tb4.Text.Trim() == "" ? "1" : tb4.Text;
        }
       
       
    }
    /// <summary>
    /// This checks three things: the day list in tb2 must have no empty entries, when the item
    /// rule is on its rate must lie in 1 to 100, and the parent card ratio in tbfk, when given,
    /// must be numeric. For example "1,,15" or "5," is rejected, and a rate of 0 or 101 is rejected.
    /// </summary>
    public bool CheckScoreRule()
    {
        bool bresult = true;

        // A blank tb2 skips this check; GetHashTable then stores "1" in its place.
        string week = tb2.Text.Trim();
        if (!string.IsNullOrEmpty(week))
        {
            string[] arry = week.Split(',');
            if (arry.Length > 0)
            {
                for (int i = 0; i < arry.Length; i++)
                {
                    if (string.IsNullOrEmpty(arry[i]))
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "s", "<script>alert('每月第几天倍数积分：逗号前后没有设置天数，请重新设置！');</script>", false);
                        return false;
                    }
                }
            }

        }
        // A ddlItemtype value of "0" selects the discount-rate wording for the alerts. Any other
        // value selects the gross-margin-rate wording; the messages differ only in that word.
        if (rbItemY.Checked)
        {
            string txtValue = txtItemRate.Text.Trim();
            string ddlValue = ddlItemtype.SelectedValue;
            if (string.IsNullOrEmpty(txtValue))
            {
                if (ddlValue == "0")
                {
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "myshow", "<script>alert('启用设置商品积分，折扣率不能为空，请重新设置！');</script>", false);
                } 
                else
                {
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "myshow", "<script>alert('启用设置商品积分，毛利率不能为空，请重新设置！');</script>", false);
                }
                return false;
            }
            else
            {
                // The text is converted by SIString.TryDec. Both bounds are inclusive, so 1 and
                // 100 are accepted.
                decimal rate = SIString.TryDec(txtValue);
                if (rate < 1 || rate > 100)
                {
                    if (ddlValue == "0")
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "myshow", "<script>alert('启用设置商品积分，折扣率必须是1-100中间数值，请重新设置！');</script>", false);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "myshow", "<script>alert('启用设置商品积分，毛利率必须是1-100中间数值，请重新设置！');</script>", false);
                    }
                    return false;
                }
            }
        }

        decimal fatherJf;
        // The emptiness test uses the untrimmed text, but the parse uses the trimmed text. So a
        // tbfk of "   " is not empty, trims to "", fails decimal.TryParse under the current
        // culture and is rejected.
        if (!string.IsNullOrEmpty(this.tbfk.Text) && !decimal.TryParse(tbfk.Text.Trim(), out fatherJf))
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "myshow", "<script>alert('父卡积分比率必须是数值，请重新设置！');</script>", false);
            return false;
        }

        return bresult;
    }

    /// <summary>
    /// Reads the operator's grant row and the button list for menu_id, and returns when the button
    /// list is null or has no rows. For any operator other than 1001, a button row with GRANT_ID
    /// "1" enables btnSave only when grant1 is "1"; the other ids change nothing. Operator 1001
    /// leaves btnSave as it is.
    /// </summary>
    private void Buttonbtn(string menu_id)
    {
        string operid = BasePage.GVar.OperId.Trim();
        DataRow dr = BasePage.GetUserGrant(menu_id);

       
        //取得菜单下的按钮数量
        DataTable dtBut = EVMETOR.ISHOP4.BLL.CommonBLL.GetRightButtons(menu_id);

        if (dtBut == null)
            return;
        if (dtBut.Rows.Count < 1)
            return;

        string jsStr = "";
        foreach (DataRow but in dtBut.Rows)//遍历按钮数量
        {
            string butId = but["GRANT_ID"].ToString();//按钮ID
            string butName = but["BUTTONS"].ToString();//按钮名称
            string[] arrButName = butName.Split(',');//按钮名称数组
            //如果操作人不是超级管理员,则按钮不可用
            if (!BasePage.GVar.OperId.Trim().Equals("1001"))
            {
                switch (butId)
                {
                    case "1":
                        if (dr["grant1"].ToString() == "1")
                        {
                            btnSave.Enabled = true;
                        }
                        else
                        {
                            btnSave.Enabled = false;
                        }
                        break;
                    case "2":
                        break;
                    case "3":
                        break;
                    case "4":
                        break;
                    case "5":
                        break;
                    case "6":
                        break;
                }
            }//if

        }//foreach
    }

    #region BntEvent

    /// <summary>
    /// The add, delete and bind buttons all pass the current consume rule type from hidRDSel to the
    /// shared helpers.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        Add(hidRDSel.Text);
    }
    protected void btnDel_Click(object sender, EventArgs e)
    {
        Del(hidRDSel.Text);
    }
    protected void btnBind_Click(object sender, EventArgs e)
    {
        BindingGv(hidRDSel.Text);
    }

    /// <summary>
    /// Reloads the rules, the box states and the give setting for the newly chosen type, and
    /// scrolls the panel back to the top.
    /// </summary>
    protected void ddlviptype_SelectedIndexChanged(object sender, EventArgs e)
    {
        ShowTable();
        ShowEnable();
        BasePage.RegisterJs("document.getElementById('divQuery').scrollTop=0;", Page);
        ViewState["scroll"] = false;
        ShowInfo();
    }
    #endregion

    /// <summary>
    /// Builds the key/value table that UpdateScoreRule stores. Two-state options are written as "1"
    /// or "0". Multi-part values are joined with '|' in the same order ShowTable splits them back.
    /// For example, Radio8 on with tb2 and tbVip both blank gives pos_vip_multiple = "1|1|2".
    /// </summary>
    private Hashtable GetHashTable()
    {
        Hashtable htable = new Hashtable();
        htable.Add("pos_record_vip", Radio1.Checked ? "1" : "0");
        htable.Add("pos_vip_acc_int", Radio2.Checked ? "1" : "0");
        // These two keys are inverted: the second radio checked stores "0", otherwise "1". This
        // matches ShowTable, where only "0" clears Radio3 and Radio4.
        htable.Add("pos_vip_policy", Radio3_2.Checked ? "0" : "1");
        htable.Add("pos_vip_policy_pc", Radio4_2.Checked ? "0" : "1");
        htable.Add("pos_buysend_noacc", Radio5.Checked ? "1" : "0");
        // Stored as the raw selected value; ShowTable assigns it straight back to
        // rdoItem.SelectedValue.
        htable.Add("pos_vipitem_point", rdoItem.SelectedValue.ToString());
        htable.Add("pos_vipbaby_birthday", (rdoVipBabyBirthdayY.Checked ? "1" : "0").ToString() + "|" + SIString.TryDec(txtVipBabyBirthdayNum.Text.Trim()));
        htable.Add("pos_vip_birthday", (Radio6.Checked ? "1" : "0").ToString() + "|" + SIString.TryDec(tb1.Text.Trim()));
        htable.Add("pos_vip_birthday_num", (Radio7.Checked ? "1" : "0").ToString() + "|" + SIString.TryDec(tb3.Text.Trim()));
        htable.Add("pos_vip_multiple", (Radio8.Checked ? "1" : "0").ToString() + "|" + (tb2.Text.Trim()==""?"1":tb2.Text.Trim()) + "|" + (tbVip.Text.Trim()==""?"2":SIString.TryDec(tbVip.Text.Trim()).ToString()));
        // hidweek and tb4 are written without conversion. A '|' inside either one would change the
        // piece count, and ShowTable would then skip this key because it needs exactly three
        // pieces.
        htable.Add("pos_vip_week", (Radio9.Checked ? "1" : "0").ToString() + "|" + hidweek.Value + "|" + tb4.Text.Trim());

        // Only the keys of the selected consume type are added; the keys of the other types are
        // left out of the table. Types 3 and 5 to 8 add nothing beyond pos_consume_type itself;
        // types 5 to 8 keep their amounts in gv2 detail rows instead.
        string pos_consume_type = "";
        if (hidRDSel.Text == "1")
        {
            pos_consume_type = "1";
            htable.Add("pos_byonly_limit", tb5.Text.Trim());
            htable.Add("pos_byonly_limitnum", "1");
        }
        else if (hidRDSel.Text == "2")
        {
            pos_consume_type = "2";
            htable.Add("pos_bytiem_limit", tb6.Text.Trim());
            htable.Add("pos_bytiem_score", tb7.Text.Trim());
        }
        else if (hidRDSel.Text == "3")
        {
            pos_consume_type = "3";
        }
        else if (hidRDSel.Text == "4")
        {
            pos_consume_type = "4";
            string pos_consume_score = tb8.Text.Trim();
            if (!string.IsNullOrEmpty(pos_consume_score))
            {
                // A non-blank amount is passed through TryDec before it is stored; a blank one is
                // stored as an empty string.
                pos_consume_score = SIString.TryDec(pos_consume_score).ToString();
            }
            htable.Add("pos_consume_score", pos_consume_score);
            htable.Add("pos_consume_scorenu", "1");
        }
        else if (hidRDSel.Text == "5")
        {
            pos_consume_type = "5";
        }
        else if (hidRDSel.Text == "6")
        {
            pos_consume_type = "6";
        }
        else if (hidRDSel.Text == "7")
        {
            pos_consume_type = "7";
        }
        else if (hidRDSel.Text == "8")
        {
            pos_consume_type = "8";
        }
        else if (hidRDSel.Text == "9")
        {
            // Type 9 stores two values, tb9 and tb9j, and normalises each non-blank one the same
            // way.
            pos_consume_type = "9";
            string pos_ppconsume_score = tb9.Text.Trim();
            string pos_ppconsume_jfnum = tb9j.Text.Trim();
            if (!string.IsNullOrEmpty(pos_ppconsume_score))
            {
                pos_ppconsume_score = SIString.TryDec(pos_ppconsume_score).ToString();
            }
            if (!string.IsNullOrEmpty(pos_ppconsume_jfnum))
            {
                pos_ppconsume_jfnum = SIString.TryDec(pos_ppconsume_jfnum).ToString();
            }
            htable.Add("pos_ppconsume_score", pos_ppconsume_score);
            htable.Add("pos_ppconsume_jfnum", pos_ppconsume_jfnum);
        }
        // This key is always added, as an empty string when hidRDSel matches none of the types.
        htable.Add("pos_consume_type", pos_consume_type);

        // With tbfk empty, no pos_father_jf key is sent at all. It is the only value in the table
        // stored as a decimal rather than as text.
        if (!string.IsNullOrEmpty(this.tbfk.Text))
        {
            // Unlike the other fields this one does not go through TryDec; CheckScoreRule has
            // already refused non-numeric text, so Convert.ToDecimal gets a number here.
            htable.Add("pos_father_jf", Convert.ToDecimal(tbfk.Text.Trim()));
        }

        // Three pieces: the on/off flag, the ddlItemtype value and the rate. ShowTable applies
        // this key only when it splits into exactly three.
        htable.Add("pos_item_jf", (rbItemY.Checked ? "1" : "0").ToString() + "|" + ddlItemtype.SelectedValue.Trim().ToString() + "|" + SIString.TryDec(txtItemRate.Text.Trim()));
        htable.Add("pos_jc_vip_jf", (radJcAccY.Checked ? "1" : "0"));
        return htable;
    }

    /// <summary>
    /// Returns the trimmed system value stored under pramId, read through CommonBLL.
    /// </summary>
    private string GetValueByPramId(string pramId)
    {
        return CommonBLL.GetSystemValue(pramId).Trim();
    }
    /// <summary>
    /// 设置 系统参数值
    /// </summary>
    private bool SetValueByPramId(string key,string value)
    {
        return CommonBLL.SetSystemValue(key, value);
    }
    /// <summary>
    /// Adds client onclick hooks so that choosing a yes or no option enables or disables its boxes
    /// without a postback. ClientID is used so the ids passed to setEnable match the rendered
    /// elements.
    /// </summary>
    private void SetClickAttribute()
    {
        rdoVipBabyBirthdayY.Attributes.Add("onclick", "setEnable(this,true,'" + txtVipBabyBirthdayNum.ClientID + "')");
        rdoVipBabyBirthdayN.Attributes.Add("onclick", "setEnable(this,false,'" + txtVipBabyBirthdayNum.ClientID + "')");

        Radio6.Attributes.Add("onclick", "setEnable(this,true,'" + tb1.ClientID + "')");
        Radio6_2.Attributes.Add("onclick", "setEnable(this,false,'" + tb1.ClientID + "')");

        Radio7.Attributes.Add("onclick", "setEnable(this,true,'" + tb3.ClientID + "')");
        Radio7_2.Attributes.Add("onclick", "setEnable(this,false,'" + tb3.ClientID + "')");

        Radio8.Attributes.Add("onclick", "setEnable(this,true,'" + tb2.ClientID + "','" + tbVip.ClientID + "')");
        Radio8_2.Attributes.Add("onclick", "setEnable(this,false,'" + tb2.ClientID + "','" + tbVip.ClientID + "')");

        Radio9.Attributes.Add("onclick", "setEnable(this,true,'" + tb4.ClientID + "','" + Week.ClientID + "')");
        Radio9_2.Attributes.Add("onclick", "setEnable(this,false,'" + tb4.ClientID + "','" + Week.ClientID + "')");

        // setEnable2 receives the rule type number followed by the ids of that type's boxes. Only
        // rd1, rd2, rd4 and rd9 get a handler here.
        rd1.Attributes.Add("onclick", "setEnable2(this,'1','" + tb5.ClientID + "')");
        rd2.Attributes.Add("onclick", "setEnable2(this,'2','" + tb6.ClientID + "','" + tb7.ClientID + "')");
        rd4.Attributes.Add("onclick", "setEnable2(this,'4','" + tb8.ClientID + "');");

        rd9.Attributes.Add("onclick", "setEnable2(this,'9','" + tb9.ClientID + "');");//积分规则类型，按照品牌金额积分

        rbItemY.Attributes.Add("onclick", "setEnable(this,true,'" + ddlItemtype.ClientID + "');setEnable(this,true,'" + txtItemRate.ClientID + "');");
        rbItemN.Attributes.Add("onclick", "setEnable(this,false,'" + ddlItemtype.ClientID + "');setEnable(this,false,'" + txtItemRate.ClientID + "');");
    }
    /// <summary>
    /// Adds client-side guards that return false, which cancels the postback, when a required box
    /// is empty. btnDel1 needs a selected row in hidNO1, btnAdd2 needs an amount, and btnAdd3 needs
    /// a brand and an amount.
    /// </summary>
    private void AddAttribute()
    {
        btnDel1.Attributes.Add("onclick", @"if(document.getElementById('" + hidNO1.ClientID + @"').value == ''){alert('请选择要删除的数据！');return false;}else {return true;}");
        string str = "if(document.getElementById('" + txtCostMoney.ClientID + @"').value == ''){ alert('请输入金额！'); return false;}";
        str += @" else {return true;} ";
        btnAdd2.Attributes.Add("onclick", str);
        string strScript = "if(document.getElementById('" + txtPP.objNo.ClientID + @"').value == ''){ alert('请选择品牌！'); return false;}";
        strScript += @"else if(document.getElementById('" + txtPPMoney.ClientID + @"').value == ''){ alert('请输入金额！'); return false;}";
        // When both of btnAdd3's boxes are filled, the script returns nothing, so the click goes
        // ahead.
        btnAdd3.Attributes.Add("onclick", strScript);
    }
    /// <summary>
    /// 绑定会员类型
    /// </summary>
    private void BindType()
    {
        // TYPE_ID becomes the item value. That value is the type id that every other method reads
        // from ddlviptype.SelectedValue.
        DataTable dt = _rmVipTypeBll.Select();
        ddlviptype.DataSource = dt;
        ddlviptype.DataTextField = "TYPE_NAME";
        ddlviptype.DataValueField = "TYPE_ID";
        ddlviptype.DataBind();
    }
    /// <summary>
    /// With no card type selected, raises an alert and returns false. Save and Add stop on that
    /// result.
    /// </summary>
    private bool CheckType()
    {
        string type = ddlviptype.SelectedValue;
        if (string.IsNullOrEmpty(type))
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "s", "<script>alert('请选择会员卡等级!');</script>", false);
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// 显示效果
    /// </summary>
    private void ShowEnable()
    {
        // Mirrors the client-side toggles on the server, setting each box's Enabled state from its
        // radio. The week boxes are left to the client function SetWeekDisabled.
        txtVipBabyBirthdayNum.Enabled = rdoVipBabyBirthdayY.Checked;
        tb1.Enabled = Radio6.Checked;
        tb3.Enabled = Radio7.Checked;
        tb2.Enabled = tbVip.Enabled = Radio8.Checked;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "w", "<script>SetWeekDisabled();</script>", false);

        tb5.Enabled = rd1.Checked;
        tb6.Enabled = tb7.Enabled = rd2.Checked;
        tb8.Enabled = rd4.Checked;

        tb9.Enabled = rd9.Checked;//积分规则类型，按照品牌金额积分
        tb9j.Enabled = rd9.Checked;//积分规则类型，按照品牌金额积分
    }
    /// <summary>
    /// 绑定列表
    /// </summary>
    private void ShowTable()
    {
        // Collects the ChangeUI call for the stored consume type. It stays empty when no
        // pos_consume_type row is read.
        string script = "";
        string type = ddlviptype.SelectedValue;
        if(string.IsNullOrEmpty(type))
        {
            return;
        }
        DataTable dt = _rmVipSetBll.GetScoreRule(ddlviptype.SelectedValue, "");
        // With no stored rules, every option is set to its default: most options off, Radio3 and
        // Radio4 on, consume type 1 with tb5 set to "0", and the item rule off at rate "0".
        if (dt == null || dt.Rows.Count < 1)
        {
            Radio1.Checked = false;
            Radio1_2.Checked = true;
            Radio2.Checked = false;
            Radio2_2.Checked = true;
            Radio3.Checked = true;
            Radio3_2.Checked = false;
            Radio4.Checked = true;
            Radio4_2.Checked = false;
            this.Radio5.Checked = false;
            this.Radio5_2.Checked = true;
            this.rdoVipBabyBirthdayY.Checked = false;
            this.rdoVipBabyBirthdayN.Checked = true;
            this.txtVipBabyBirthdayNum.Text = "1";
            Radio6.Checked = false;
            Radio6_2.Checked = true;
            tb1.Text = "1";
            Radio7.Checked = false;
            Radio7_2.Checked = true;
            tb2.Text = "1";
            tbVip.Text = "2";
            Radio8.Checked = false;
            Radio8_2.Checked = true;
            tb3.Text = "1";
            Radio9.Checked = false;
            Radio9_2.Checked = true;
            tb4.Text = "1";

            rd1.Checked = true;
            rd2.Checked = rd3.Checked = rd4.Checked = rd5.Checked = rd6.Checked = rd7.Checked = rd8.Checked =rd9.Checked= false;
            tb5.Text = "0";
            tb6.Text = tb7.Text = tb8.Text = tb9.Text = "";
            BindingGv("1");

            // Radio3 was checked just above, so this ends with Radio5 and Radio5_2 enabled.
            if (Radio3_2.Checked)
            {
                Radio5.Enabled = false;
                Radio5_2.Enabled = false;
            }
            else if (Radio3.Checked)
            {
                Radio5.Enabled = true;
                Radio5_2.Enabled = true;
            }
            rbItemY.Checked = false;
            rbItemN.Checked = true;
            ddlItemtype.SelectedValue ="0";
            txtItemRate.Text="0";

            radJcAccY.Checked = false;
            radJcAccN.Checked = true;
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "showmyjs", "<script>ChangeUI('1')</script>", false);
        }
        else
        {
            // With stored rows present, the item rule, the baby birthday option and radJcAcc are
            // reset first, so a key missing from the rows leaves these at off. Other controls keep
            // their current values when their key is missing.
            rbItemY.Checked = false;
            rbItemN.Checked = true;
            ddlItemtype.SelectedValue ="0";
            txtItemRate.Text="0";
            // Called directly with null arguments, which the handler never reads. Since rbItemN is
            // now checked, this disables ddlItemtype and txtItemRate.
            rbItemN_CheckedChanged(null, null);

            rdoVipBabyBirthdayN.Checked = true;
            rdoVipBabyBirthdayY.Checked = false;
            txtVipBabyBirthdayNum.Text = "1";

            radJcAccY.Checked = false;
            radJcAccN.Checked = true;

            // Each row holds one setting. Ids that match none of the branches below are ignored.
            foreach (DataRow dr in dt.Rows)
            {
                string jflx = dr["SYS_VAR_ID"].ToString();
                string jfvalue = dr["SYS_VAR_VALUE"].ToString();
                if (jflx.Equals("pos_record_vip"))
                {
                    Radio1.Checked = jfvalue.Equals("1") ? true : false;
                    Radio1_2.Checked = !Radio1.Checked;
                }
                else if (jflx.Equals("pos_vip_acc_int"))
                {
                    Radio2.Checked = jfvalue.Equals("1") ? true : false;
                    Radio2_2.Checked = !Radio2.Checked;
                }
                else if (jflx.Equals("pos_vip_policy"))
                {
                    // Only "0" clears Radio3; any other value, including an empty one, checks it.
                    // As in the Radio3 handlers, the Radio5 pair is enabled only while Radio3 is
                    // checked.
                    Radio3.Checked = jfvalue.Equals("0") ? false : true;
                    Radio3_2.Checked = !Radio3.Checked;
                    if (Radio3_2.Checked)
                    {
                        Radio5.Enabled = false;
                        Radio5_2.Enabled = false;
                    }
                    else
                    {
                        Radio5.Enabled = true;
                        Radio5_2.Enabled = true;
                    }
                }
                else if (jflx.Equals("pos_vip_policy_pc"))
                {
                    Radio4.Checked = jfvalue.Equals("0") ? false : true;
                    Radio4_2.Checked = !Radio4.Checked;
                }
                else if (jflx.Equals("pos_buysend_noacc"))
                {
                    this.Radio5.Checked = jfvalue.Equals("0") ? false : true;
                    this.Radio5_2.Checked = !Radio5.Checked;
                }
                else if (jflx.Equals("pos_vipitem_point"))
                {
                    rdoItem.SelectedValue = jfvalue;
                }
                else if (jflx.Equals("pos_vipbaby_birthday"))
                {
                    // Empty pieces are dropped before the count is checked. So "1|3" checks
                    // rdoVipBabyBirthdayY and shows 3, while "|3" leaves one piece and the
                    // controls keep their reset values.
                    if (!string.IsNullOrWhiteSpace(jfvalue))
                    {
                        string[] arry = jfvalue.Trim().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        if (arry.Length == 2)
                        {
                            rdoVipBabyBirthdayY.Checked = arry[0].Equals("1") ? true : false;
                            rdoVipBabyBirthdayN.Checked = !rdoVipBabyBirthdayY.Checked;
                            txtVipBabyBirthdayNum.Text = arry[1];
                        }
                    }
                }
                else if (jflx.Equals("pos_vip_birthday"))
                {
                    // Empty pieces are kept here, so "|3" still gives two pieces: Radio6 ends up
                    // unchecked and tb1 shows 3.
                    string[] arry = jfvalue.Trim().Split('|');
                    if (arry.Length == 2)
                    {
                        Radio6.Checked = arry[0].Equals("1") ? true : false;
                        Radio6_2.Checked = !Radio6.Checked;
                        tb1.Text = arry[1];
                    }
                }
                else if (jflx.Equals("pos_vip_birthday_num"))
                {
                    string[] arry = jfvalue.Trim().Split('|');
                    if (arry.Length == 2)
                    {
                        Radio7.Checked = arry[0].Equals("1") ? true : false;
                        Radio7_2.Checked = !Radio7.Checked;
                        tb3.Text = arry[1];
                    }
                }
                else if (jflx.Equals("pos_vip_multiple"))
                {
                    // Needs exactly three pieces; for example "1|1,15|2" sets the days to 1,15 and
                    // the multiple to 2.
                    string[] arry = jfvalue.Trim().Split('|');
                    if (arry.Length == 3)
                    {
                        Radio8.Checked = arry[0].Equals("1") ? true : false;
                        Radio8_2.Checked = !Radio8.Checked;
                        tb2.Text = arry[1];
                        tbVip.Text = arry[2];
                    }
                }
                else if (jflx.Equals("pos_vip_week"))
                {
                    string[] arry = jfvalue.Trim().Split('|');
                    if (arry.Length == 3)
                    {
                        Radio9.Checked = arry[0].Equals("1") ? true : false;
                        Radio9_2.Checked = !Radio9.Checked;
                        hidweek.Value = arry[1].ToString();
                        tb4.Text = arry[2];
                        // The seven week boxes are cleared only when hidweek is non-empty. Then
                        // each trimmed entry from 1 to 7 ticks its box. For example, "1,3," ticks
                        // week1 and week3, and the empty trailing entry is skipped.
                        if (!string.IsNullOrEmpty(hidweek.Value))
                        {
                            string[] viparry = hidweek.Value.Split(',');
                            if (viparry.Length > 0)
                            {
                                week1.Checked = false;
                                week2.Checked = false;
                                week3.Checked = false;
                                week4.Checked = false;
                                week5.Checked = false;
                                week6.Checked = false;
                                week7.Checked = false;
                            }
                            foreach (string week in viparry)
                            {
                                if (!string.IsNullOrEmpty(week.Trim()))
                                {
                                    switch (week.Trim())
                                    {
                                        case "1":
                                            week1.Checked = true;
                                            break;
                                        case "2":
                                            week2.Checked = true;
                                            break;
                                        case "3":
                                            week3.Checked = true;
                                            break;
                                        case "4":
                                            week4.Checked = true;
                                            break;
                                        case "5":
                                            week5.Checked = true;
                                            break;
                                        case "6":
                                            week6.Checked = true;
                                            break;
                                        case "7":
                                            week7.Checked = true;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (jflx.Equals("pos_consume_type"))
                {
                    // Fills the grid for the stored type, queues its ChangeUI call and checks the
                    // matching rd radio. rd radios are not cleared first in this branch.
                    BindingGv(jfvalue);
                    script = "ChangeUI('" + HttpUtility.JavaScriptStringEncode(jfvalue) + "');";
                    switch (jfvalue)
                    {
                        case "1":
                            rd1.Checked = true;
                            break;
                        case "2":
                            rd2.Checked = true;
                            break;
                        case "3":
                            rd3.Checked = true;
                            break;
                        case "4":
                            rd4.Checked = true;
                            break;
                        case "5":
                            rd5.Checked = true;
                            break;
                        case "6":
                            rd6.Checked = true;
                            break;
                        case "7":
                            rd7.Checked = true;
                            break;
                        case "8":
                            rd8.Checked = true;
                            break;
                        case "9":
                            rd9.Checked = true;
                            break;
                    }
                }
                else if (jflx.Equals("pos_byonly_limit"))
                {
                    tb5.Text = jfvalue;
                }
                else if (jflx.Equals("pos_byonly_limitnum"))
                { 
               
                }
                else if (jflx.Equals("pos_bytiem_limit"))
                {
                    tb6.Text =jfvalue ;
                }
                else if (jflx.Equals("pos_bytiem_score"))
                {
                    tb7.Text =jfvalue ;
                }
                else if (jflx.Equals("pos_consume_score"))
                {
                    tb8.Text = jfvalue;
                }
                else if (jflx.Equals("pos_consume_scorenu"))
                { 
                }
                else if (jflx.Equals("pos_ppconsume_score"))//积分规则类型，按照品牌金额积分
                {
                    // rd9 holds whatever pos_consume_type has set so far in this loop, or its
                    // earlier state, so the result depends on row order. When rd9 is off, the box
                    // shows "0".
                    tb9.Text = this.rd9.Checked ? jfvalue : "0";
                }
                else if (jflx.Equals("pos_ppconsume_jfnum"))
                {
                    tb9j.Text = this.rd9.Checked ? jfvalue : "0";
                }
                else if (jflx.Equals("pos_father_jf"))
                {
                    tbfk.Text = jfvalue;
                }
                else if (jflx.Equals("pos_item_jf"))
                {
                    // For example, "1|0|50" checks rbItemY, selects item type "0", shows 50 and
                    // enables both boxes.
                    string[] jfarry = jfvalue.Trim().Split('|');
                    if (jfarry.Length == 3)
                    {
                        rbItemY.Checked = jfarry[0].Equals("1") ? true : false;
                        rbItemN.Checked = !rbItemY.Checked;
                        ddlItemtype.SelectedValue =jfarry[1];
                        txtItemRate.Text = jfarry[2];
                        if (rbItemY.Checked)
                        {
                            rbItemY_CheckedChanged(null, null);
                        }
                    }
                }
                else if (jflx.Equals("pos_jc_vip_jf"))
                {
                    radJcAccY.Checked = jfvalue.Equals("1") ? true : false;
                    radJcAccN.Checked = !radJcAccY.Checked;
                }
            }
            // The queued ChangeUI call is registered once, after the loop; it registers an empty
            // script when no consume type row was read.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "showmyjs", "<script>"+ script+"</script>", false);
        }
    }
    /// <summary>
    /// Builds a detail row for flag 4 (category), 5 to 8 (amount range) or 9 (brand), and returns
    /// null for any other flag. decimal.Parse throws FormatException on empty or non-numeric text;
    /// Add catches that and shows an alert.
    /// </summary>
    private t_rm_vip_set GetModel(string flag,string typeid)
    {
        t_rm_vip_set model = new t_rm_vip_set();
        model.vip_type = typeid;
        model.memo = "";
        model.jf_type = "";
        model.vip_item_cls = "";
        model.vip_amt = decimal.Parse("0");
        model.low_amt = decimal.Parse("0");
        model.high_amt = decimal.Parse("0");
        model.vip_num = 1;
        // The category number comes from the ProType picker. The amount and the count come from
        // txtProMoney and txtVipNum, and the count is converted by SIString.TryInt with 1 as its
        // second argument.
        if (flag == "4")
        {
            model.jf_type = "4";
            model.vip_item_cls = this.ProType.objNo.Text.Trim();
            model.vip_amt = decimal.Parse(txtProMoney.Text.Trim());
            model.vip_num = SIString.TryInt(txtVipNum.Text.Trim(), 1);
        }
        else if (flag == "5" || flag == "6" || flag == "7" || flag == "8")
        {
            model.jf_type = flag;
            model.low_amt = decimal.Parse(txtCostDown.Text.Trim());
            model.high_amt = decimal.Parse(txtCostUp.Text.Trim());
            model.vip_amt = decimal.Parse(txtCostMoney.Text.Trim());
        }
        else if (flag == "9")
        {
            model.jf_type = "9";
            model.vip_item_cls = this.txtPP.objNo.Text.Trim();
            model.vip_amt = decimal.Parse(txtPPMoney.Text.Trim());
            model.vip_num = SIString.TryInt(txtPPVipNum.Text.Trim(), 1);
        }
        else
        {
            return null;
        }
        return model;
    }
    /// <summary>
    /// Checks the type, builds the row, and for flags 4 and 9 applies extra limits before
    /// InsertVipSet is called. A result of 1 means a row was added. Any other result, for flags 4
    /// and 9, is reported as a duplicate category or brand.
    /// </summary>
    private void Add(string flag)
    {
        if (!CheckType())
        {
            return;
        }
        string vipid = ddlviptype.SelectedValue.Trim();
        
        t_rm_vip_set model;
        try
        {
            model = GetModel(flag,vipid);
        }
        catch (FormatException)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('添加失败！金额必须是数值！');document.getElementById('divQuery').scrollTop=652;</script>", false);
            return;
        }
        int issaveprolist = 1;
        // Category and brand rows are sent with issaveprolist 0; every other flag sends 1. The
        // amount must be non-zero and at most 10000000, so 10000000 passes and 10000000.01 is
        // rejected. The count must not be negative.
        if (flag == "4" || flag == "9")
        {
            issaveprolist = 0;
            if (model.vip_amt == 0 && model.vip_amt != null)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('添加失败！金额不能为零！');document.getElementById('divQuery').scrollTop=652;</script>", false);
                return;
            }
            else if (model.vip_amt > 10000000 && model.vip_amt != null)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('添加失败！金额不能大于10000000！');document.getElementById('divQuery').scrollTop=652;</script>", false);
                return;
            }
            if (model.vip_num < 0 && model.vip_num != null)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('添加失败！对应积分必须大于等于零！');document.getElementById('divQuery').scrollTop=652;</script>", false);
                return;
            }
        }
        int result = 0;
        string error = "";
        try
        {
            result = _rmVipSetBll.InsertVipSet(model, issaveprolist);
        }
        catch (Exception ex)
        {
            // Single quotes are stripped because the message is placed inside a single-quoted
            // JavaScript string in the alert.
            error = ex.Message.Replace("'", "");
            ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('添加失败！" + error + "');document.getElementById('divQuery').scrollTop=652;</script>", false);
        }
        if (result == 1)//添加成功
        {
            // On success the grid is rebound and the entry boxes of both pickers are cleared,
            // whichever flag was added.
            BindingGv(flag);
            ProType.objNo.Text = ProType.objName.Text = txtProMoney.Text = this.ProType.objTextShow.Text = "";
            txtVipNum.Text = "";
            txtPP.objNo.Text = txtPP.objName.Text = txtPPMoney.Text = this.txtPP.objTextShow.Text = "";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>document.getElementById('divQuery').scrollTop=652;</script>", false);
        }
        else
        {
            if (flag == "4")
            {
                ProType.objNo.Text = ProType.objName.Text = txtProMoney.Text = "";
                txtVipNum.Text = "";
                ProType.objNo.Focus();
                ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('添加失败！该商品类别已存在列表中！');document.getElementById('divQuery').scrollTop=652;</script>", false);
            }
            else if (flag == "9")
            {
                txtPP.objNo.Text = txtPP.objName.Text = txtPPMoney.Text = "";
                txtPP.objNo.Focus();
                ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>alert('添加失败！该商品品牌已存在列表中！');document.getElementById('divQuery').scrollTop=652;</script>", false);
            }
        }
    }
    /// <summary>
    /// Picks the hidden field that holds the selected row numbers for the grid: hidNO1 for type 4,
    /// hidNO2 for types 5 to 8 and hidNO3 for type 9. Other types send an empty type and an empty
    /// list.
    /// </summary>
    private void Del(string gv)
    {
        string vipid = ddlviptype.SelectedValue.Trim();
        string vipjftype = "";
        string vipnos = "";
        if (gv.Equals("4"))
        {
            vipjftype = "4";
            vipnos = hidNO1.Text;
        }
        else if (gv.Equals("5") ||gv.Equals("6") ||gv.Equals("7") ||gv.Equals("8"))
        {
            vipjftype = gv;
            vipnos = hidNO2.Text;
        }
        else if (gv.Equals("9"))
        {
            vipjftype = "9";
            vipnos = hidNO3.Text;
        }
        if (_rmVipSetBll.DelVipSet(vipid, vipjftype, vipnos))
        {
            BindingGv(vipjftype);
            ScriptManager.RegisterStartupScript(this, this.GetType(), "myshow", "<script>document.getElementById('divQuery').scrollTop=652;</script>", false);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "del", "<script>Alert('删除失败！');document.getElementById('divQuery').scrollTop=652;</script>", false);
        }
    }

    /// <summary>
    /// Type 4 goes to gv1, type 9 to gv3, and types 5 to 8 to gv2. Any other value runs the query
    /// but binds no grid.
    /// </summary>
    private void BindingGv(string jf)
    {
        string vipid = ddlviptype.SelectedValue.Trim();
        DataTable dt = _rmVipSetBll.GetVipSetList(vipid, jf);
        if (dt != null && dt.Rows.Count < 1)
        {
            // When GetVipSetList returns no rows, one blank row is appended so the grid still
            // renders its header and an empty line; a null table is bound as is, leaving the
            // grid empty.
            dt.Rows.Add(dt.NewRow());
        }
        if (jf.Equals("4"))
        {
            gv1.DataSource = dt;
            gv1.DataBind();
        }
        else if (jf.Equals("9"))
        {
            gv3.DataSource = dt;
            gv3.DataBind();
        }
        else if (jf.Equals("5") || jf.Equals("6") || jf.Equals("7") || jf.Equals("8"))
        {
            gv2.DataSource = dt;
            gv2.DataBind();
        }
    }



    /// <summary>
    /// 记录操作日志
    /// </summary>
    private void InsertOperRecord()
    {
        // Every entry uses class "U", the table name t_rm_vip_reference and a memo that starts
        // with "[type id--type name]".
        string operType = "积分规则";
        string codeDesc = "[" + ddlviptype.SelectedValue.Trim() + "--" + ddlviptype.SelectedItem.Text.Trim() + "]";
        string operMemo = "";
        string operCls = "U";
        string operCte = "";
        string operTab = "t_rm_vip_reference";
        //会员消费额与积分
        operMemo = codeDesc + "记录会员消费额与积分";
        operCte = Radio1.Checked ? "启用" : "不启用";
        PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
        //每单按整数累加积分
        operMemo = codeDesc + "每单按整数累加积分";
        operCte = Radio2.Checked ? "启用" : "不启用";
        PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
        //消费特价商品记积分
        operMemo = codeDesc + "消费特价商品记积分";
        operCte = Radio3.Checked ? "启用" : "不启用";
        PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
        //手工折扣特价商品记积分
        operMemo = codeDesc + "手工折扣特价商品记积分";
        operCte = Radio4.Checked ? "启用" : "不启用";
        PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
        operMemo = codeDesc + "设置商品是否积分";
        operCte = rdoItem.SelectedItem.Text;
        PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
        operMemo = codeDesc + "会员宝宝生日倍数积分";
        operCte = rdoVipBabyBirthdayY.Checked ? "启用[倍数：" + SIString.TryDec(txtVipBabyBirthdayNum.Text.Trim()).ToString() + "]" : "不启用";
        PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
        operMemo = codeDesc + "会员生日倍数积分";
        operCte = Radio6.Checked ? "启用[倍数：" + SIString.TryDec(tb1.Text.Trim()).ToString() + "]" : "不启用";
        PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
        operMemo = codeDesc + "会员生日所在月倍数积分";
        operCte = Radio7.Checked ? "启用[倍数：" + SIString.TryDec(tb3.Text.Trim()).ToString() + "]" : "不启用";
        PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
        operMemo = codeDesc + "每月第几天倍数积分";
        operCte = Radio8.Checked ? "启用[天数：" + tb2.Text.Trim() + "，" + (SIString.TryDec(tbVip.Text.Trim()).ToString()) + "倍]" : "不启用";
        PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");

        string weektxt = this.hidweek.Value;//每星期几
        operMemo = codeDesc + "每星期几倍数积分";
        // Trim(',') removes only leading and trailing commas, so a hidweek of ",1,3," is logged as
        // {1,3}.
        operCte = Radio9.Checked ? "启用[星期{" + weektxt.Trim(',') + "}，" + tb4.Text.Trim() + "倍]" : "不启用";
        PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");

        operMemo = codeDesc + "父卡积分比率设置，子卡积1分，对应父卡积分";
        // Uses the same tbfk conversion as GetHashTable; an empty box logs text that ends right
        // after the colon.
        operCte = "子卡积1分，对应父卡积分:" + (!string.IsNullOrEmpty(this.tbfk.Text.Trim()) ? Convert.ToDecimal(tbfk.Text.Trim()).ToString() : "");
        PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");

        //固定积分，按消费X元积1分
        if (rd1.Checked)
        {
            operMemo = codeDesc + "固定积分，按消费X元积1分";
            operCte = "消费金额：" + tb5.Text.Trim();
            PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
            return;
        }
        //消费次数积分，每次消费满X元积N分
        if (rd2.Checked)
        {
            operMemo = codeDesc + "消费次数积分，每次消费满X元积N分";
            operCte = "消费满" + tb6.Text.Trim() + "元，积" + tb7.Text.Trim() + "分";
            PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
            return;
        }
        //按商品档案中的单品积分值积分
        if (rd3.Checked)
        {
            operMemo = codeDesc + "按商品档案中的单品积分值积分";
            operCte = "";
            PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
            return;
        }
        //按各类别消费金额积分
        if (rd4.Checked)
        {
            DataTable vipsetes = _rmVipSetBll.GetVipSetList(ddlviptype.SelectedValue.Trim(), "4");
            operMemo = codeDesc + "按各类别消费金额积分";
            if (vipsetes != null && vipsetes.Rows.Count > 0)
            {
                foreach (DataRow dr in vipsetes.Rows)
                {
                    decimal decTemp = 0;
                    // A VIP_AMT that fails to parse leaves 0. "#0.00" always shows two decimals,
                    // so 5 is logged as 5.00 and 0.5 as 0.50.
                    decimal.TryParse(dr["VIP_AMT"].ToString().Trim(), out decTemp);
                    operCte = "类别：" + (dr["VIP_ITEM_CLS"].ToString().Trim()) + "，消费" + decTemp.ToString("#0.00") + "元积1分";
                    PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
                }
            }
            string otherVal = tb8.Text.Trim();
            if (!string.IsNullOrEmpty(otherVal))
            {
                otherVal = SIString.TryDec(otherVal).ToString();
            }
            operCte = "其余类别消费" + otherVal + "元积1分";
            PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
            return;
        }
        //积分规则类型，按照品牌金额积分
        if (rd9.Checked)
        {
            DataTable vipsetes = _rmVipSetBll.GetVipSetList(ddlviptype.SelectedValue.Trim(), "9");
            operMemo = codeDesc + "按品牌消费金额积分";
            if (vipsetes != null && vipsetes.Rows.Count > 0)
            {
                foreach (DataRow dr in vipsetes.Rows)
                {
                    decimal decTemp = 0;
                    decimal.TryParse(dr["VIP_AMT"].ToString().Trim(), out decTemp);
                    operCte = "品牌：" + (dr["VIP_ITEM_CLS"].ToString().Trim()) + "，消费" + decTemp.ToString("#0.00") + "元积1分";
                    PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
                }
            }
            string otherVal = tb9.Text.Trim();
            string otherValj = tb9j.Text.Trim();
            if (!string.IsNullOrEmpty(otherVal))
            {
                otherVal = SIString.TryDec(otherVal).ToString();
            }
            if (!string.IsNullOrEmpty(otherValj))
            {
                otherValj = SIString.TryDec(otherValj).ToString();
            }
            operCte = string.Format("其余品牌消费{0}元积{1}分", otherVal, otherValj);
            PubClass.GetOperLog(operType, operMemo, operCls, operCte, operTab, "后台数据库日志");
            return;
        }
    }
    #region 事件
    /// <summary>
    /// Both handlers scroll divQuery to a fixed offset and reset the scroll hidden field to "0", so
    /// that Page_Load on the next postback does not scroll again.
    /// </summary>
    public void rdr_Change(object sender, EventArgs args)
    {
        BasePage.RegisterJs("document.getElementById('divQuery').scrollTop=632;", Page);
        scroll.Value = "0";
    }
    public void rdr5_Change(object sender, EventArgs args)
    {
        BasePage.RegisterJs("document.getElementById('divQuery').scrollTop=652;", Page);
        scroll.Value = "0";
    }
    //检查编号是否存在
    [AjaxPro.AjaxMethod]
    public bool IsExistCode(int flag, string code_id)
    {
        string result = "";
        bool retFlag = true;
        // A null code becomes empty, and single quotes are doubled because the code is placed
        // between single quotes in the filter text below.
        string safeCode = (code_id ?? "").Replace("'", "''");

        if (flag == 1)
        {
            //检查商品类别编号是否存在
            string table = "t_bd_item_cls";
            string strWhere = string.Format(" and item_clsno='{0}' ", safeCode);
            string strWhatFiled = "item_clsno";
            //检查是否存在
            retFlag = PubClass.GetListCode(null, table, strWhere, strWhatFiled, ref result);
        }
        else if (flag == 3)
        {
            //检查品牌编号是否存在
            string table = "t_bd_item_brand";
            string strWhere = string.Format(" and item_brand='{0}' ", safeCode);
            string strWhatFiled = "item_brand";
            //检查是否存在
            retFlag = PubClass.GetListCode(null, table, strWhere, strWhatFiled, ref result);
        }
       

        return retFlag;
    }

    /// <summary>
    /// Enables txtScoreVal only while radScoreY is checked, the same rule ShowInfo applies when
    /// loading.
    /// </summary>
    protected void radScore_OnCheckedChaged(object sender, EventArgs e)
    {
        if (radScoreY.Checked == true)
        {
            txtScoreVal.Enabled = true;
        }
        if (radScoreN.Checked == true)
        {
            txtScoreVal.Enabled = false;
        }
    }
    //积分政策，消费特价商品是否记积分
    protected void Radio3_CheckedChanged(object sender, EventArgs e)
    {
        // Only the enabling half is handled here; Radio3_2_CheckedChanged disables the Radio5
        // pair.
        if (Radio3.Checked)
        {
            Radio5.Enabled = true;
            Radio5_2.Enabled = true;
        }
    }
    protected void Radio3_2_CheckedChanged(object sender, EventArgs e)
    {
        if (Radio3_2.Checked)
        {
            Radio5.Enabled = false;
            Radio5_2.Enabled = false;
        }
    }
    /// <summary>
    /// Also called directly from ShowTable with null arguments, which is safe only because neither
    /// handler reads sender or e.
    /// </summary>
    protected void rbItemY_CheckedChanged(object sender, EventArgs e)
    {
        if (rbItemY.Checked)
        {
            ddlItemtype.Enabled = true;
            txtItemRate.Enabled = true;
        }
    }
    protected void rbItemN_CheckedChanged(object sender, EventArgs e)
    {
        if (rbItemN.Checked)
        {
            ddlItemtype.Enabled = false;
            txtItemRate.Enabled = false;
        }
    }
    #endregion
}
