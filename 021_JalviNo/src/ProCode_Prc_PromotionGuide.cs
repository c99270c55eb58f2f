/*
 * Loads and configures the page for editing one promotion plan. On the first request it reads the
 * plan number and operation type from the query string and loads the plan header and its
 * sales-cost share settings; when no header is found it builds a default draft. It then decides
 * from the approval flag, the operation type and branch ownership which grids and inputs stay
 * editable, and fills the rule-specific checkboxes and radios. The header held in MasterModel is
 * shared by Page_Load, CopySetControls and OnPreRender. OnPreRender runs on every request: it
 * copies the rule and range codes into hidden fields for the current tab and registers scripts
 * that reopen that tab. Each method writes begin and end lines to the "Promotion" log, and any
 * exception is serialized there and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using EVMETOR.Common.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using Microsoft.SqlServer.Server;
using System.Linq;
using EVMETOR.Common;
using JalviNo.CalteNo.Application.JRItem;
using Newtonsoft.Json;
using EVMETOR.ISHOP4.DAL;
using JalviNo.CalteNo.Application.BDBranch;
using AjaxPro;
using System.Web.UI;
using JalviNo.CalteNo.Application;
using System.Web;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// Ajax registration and the version script run on every request. All control setup and data
    /// loading sit inside the IsPostBack check, so they run only on the first request. On later
    /// postbacks, controls keep whatever state they already hold.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            LogHelper.WriteLog("Promotion", "Page_Load begin");

            #region init

            // Registration comes before the IsPostBack check, so the page's AjaxPro methods can be
            // called from script on postbacks as well as on the first load.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Prc_PromotionGuide), this.Page); //注册Ajax服务器端方法

            // The TradeVersions setting is placed inside a single-quoted JavaScript string and
            // written into the client-side hidVersion field on every request.
            RegisterJs2("hidVersion", "$('#hidVersion').val('" + PubClass.GetSystemValue("TradeVersions") + "')", this.Page); //传递Web还是标准版本
            #endregion

            #region 初始化

            if (!IsPostBack)
            {
                #region init controls


                // The version setting is read once and checked twice. "A" alone shows rdoPGT. Any
                // value other than "A" or "B" turns on the plan member-price check below.
                string _TradeVersions = PubClass.GetSystemValue("TradeVersions");

                if (_TradeVersions == "A")
                {
                    this.rdoPGT.Visible = true;
                }

                // For versions "A" and "B", PlanVipPs is not assigned here and keeps its existing
                // value. That value later decides whether other_para is parsed in its
                // slash-separated form.
                if (!_TradeVersions.Equals("A") && !_TradeVersions.Equals("B"))
                {
                    //获取方案会员价开关
                    PlanVipPs = (PubClass.GetSystemValue("plan_vip_ps", "0") == "1");

                    if (PlanVipPs)
                        vipPS.Visible = true; //会员价
                    else
                        vipPS.Visible = false;
                }

                // hidPE is set to "1" only when ExsitPECLS returns true. Otherwise it keeps the
                // text it already has.
                if (_masterBll.ExsitPECLS())//是否开启商品积分/奖金
                {
                    this.hidPE.Text = "1";
                }

                // The enable_hq_pos setting is read again further down. There it decides whether
                // "0000" is placed in front of the default branch list.
                if (PubClass.GetSystemValue("enable_hq_pos", "0") == "1")
                {
                    _BranchDis = "Branch";
                }
                else
                {
                    _BranchDis = "BranchNoZB"; //只读门店，文本框上放放大图标
                }
                // The branch list is read-only in the browser. For a new plan, this method fills
                // it with a default near the end of the first load.
                txtBranchList.Attributes.Add("readonly", "readonly"); //只读文本框

                #endregion

                #region init data

                string plan_no = Request.QueryString["plan_no"]; //方案编号
                string operType = Request.QueryString["operType"]; //操作类别 1：新增；2：复制；3：修改；4:撤销
                // Both values are kept in ViewState so they are still available on postbacks
                // handled after this first load.
                this.ViewState["operType"] = operType;
                this.ViewState["planNo"] = plan_no;
                string jump = Request.QueryString["jump"];
                // Any non-empty jump parameter sets isJump, whatever its value.
                isJump = false;
                if (!string.IsNullOrEmpty(jump))
                {
                    isJump = true;
                }
                // A header and share set are fetched only when a plan number is supplied, and
                // IsNew is stored as "1" only in that case. If GetMaster still yields null, the
                // default draft below is used.
                if (!string.IsNullOrEmpty(plan_no))
                {
                    MasterModel = _masterBll.GetMaster(plan_no); //方案单头

                    _shareSet = _masterBll.GetPlanShareSet(plan_no); //销售费用设置
                    this.ViewState["IsNew"] = "1";

                }
                #endregion

                #region  year and Season param
                // The year and season row appears only when feature_year_season is exactly "1".
                // Each dropdown shows code_name and posts back code_id from its item list.
                if ("1".Equals(PubClass.GetSystemValue("feature_year_season")))
                {
                    BDItemInfoBll bdItemInfoBll = new BDItemInfoBll();
                    ddlYearNo.DataSource = bdItemInfoBll.GetLeaguerTypeItemList("S8");
                    ddlYearNo.DataTextField = "code_name";
                    ddlYearNo.DataValueField = "code_id";
                    ddlYearNo.DataBind();

                    ddlSeasonId.DataSource = bdItemInfoBll.GetLeaguerTypeItemList("S9");
                    ddlSeasonId.DataTextField = "code_name";
                    ddlSeasonId.DataValueField = "code_id";
                    ddlSeasonId.DataBind();

                    trYearSeason.Visible = true;
                }
                else
                {
                    trYearSeason.Visible = false;
                }
                #endregion


                #region 判断分店只读权限
                // Defaults for a new plan: rule "DD", range "A", draft flag "0", all seven weekday
                // flags on ("1111111"), and the current operator and login branch. Opened on day
                // D, the plan runs from D 00:00:00 to D+30 23:59:59.
                if (MasterModel == null) //没有单据信息，则设置为新增
                {
                    MasterModel = new t_rm_plan_master();

                    MasterModel.plan_no = string.Empty;
                    MasterModel.rule_no = "DD";
                    MasterModel.range_flag = "A";
                    MasterModel.approve_flag = "0";
                    MasterModel.week = "1111111";
                    MasterModel.begin_date = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00");
                    MasterModel.end_date = Convert.ToDateTime(DateTime.Now.AddDays(30).ToString("yyyy-MM-dd") + " 23:59:59");
                    MasterModel.oper_date = DateTime.Now;
                    MasterModel.oper_man = GVar.OperId;
                    MasterModel.vip_type = "ALL";
                    MasterModel.oper_branch = GVar.LoginBranchNo;
                    MasterModel.no_check = "1"; //无条件检查
                    MasterModel.acc_flag = "1"; //参与积分活动
                }
                else
                {
                    // When an existing plan is opened from any login other than "0000" and that
                    // branch may not edit it, approve_flag is set to "1" on the loaded model only.
                    // The permission block below then treats the plan as effective, so edit (3)
                    // and revoke (4) open it locked.
                    if (!GVar.LoginBranchNo.Equals("0000")) //分店
                    {
                        if (GVar.TradeType == "1")
                        {
                            // For trade type "1", edit rights come from
                            // IsOperBranch_jiamengzongbu. For every other trade type, only the
                            // branch recorded as oper_branch may edit.
                            if (!_masterBll.IsOperBranch_jiamengzongbu(MasterModel.plan_no, GVar.LoginBranchNo, false))
                            {
                                MasterModel.approve_flag = "1";
                                this.lbInfo.Text = "本促销涉及多个分店，必须由总部进行编辑，分店只有浏览权限！";
                            }
                        }
                        else //直营
                        {
                            if (MasterModel.oper_branch != GVar.LoginBranchNo)
                            {
                                MasterModel.approve_flag = "1";
                                this.lbInfo.Text = "本促销涉及多个分店，必须由总部进行编辑，分店只有浏览权限！";
                            }
                        }
                    }
                }
                #endregion

                //判断是否有促销作用类型和传值返回
                if (MasterModel.rule_no.Trim() == string.Empty || MasterModel.range_flag.Trim() == string.Empty)
                {
                    // A header without a rule or range code stops the load here. The catch below
                    // logs the exception and rethrows it.
                    throw new Exception("方案数据残缺！");
                }


                #region 维护撤销和部分终止按钮权限

                string menuId = Request.QueryString["menuId"].ToString();
                DataRow menuGrant = GetUserGrant(menuId);

                // grant3 stays "0" when the user has no grant row for this menu. Any other value
                // counts as holding that right.
                string grant3 = "0";
                if (menuGrant != null)
                {
                    grant3 = menuGrant["grant3"].ToString();
                }

                // The partial-stop button shows only when all of these hold: the plan is effective
                // ("1"), the range is C, B or I, grant3 is not "0", and the operation is not copy
                // ("2"). Only then is the plan number put into hidplanno. Every other combination
                // hides the button.
                if (MasterModel.approve_flag == "1") //状态：生效
                {
                    if ((MasterModel.range_flag == "C" || MasterModel.range_flag == "B" || MasterModel.range_flag == "I"))
                    {
                        if (grant3 != "0" && operType != "2") //操作员不为空且不为复制
                        {
                            btnpartStop.Attributes["style"] = "display:''";
                            hidplanno.Text = MasterModel.plan_no;
                        }
                        else
                        {
                            btnpartStop.Attributes["style"] = "display:none";
                        }
                    }
                    else
                    {
                        btnpartStop.Attributes["style"] = "display:none";
                    }
                }
                else
                {
                    btnpartStop.Attributes["style"] = "display:none";
                }

                #endregion

                #region 设置各表格的状态 小于等于生效后，不允许修改

                // Effective ("1") or revoked ("2") plans opened for edit ("3") or revoke ("4") are
                // locked: grids, base fields, year/season and share-cost inputs are disabled. Add
                // or copy of such a plan, and every draft, stays editable and gets the branch and
                // area picker click handlers.
                if (MasterModel.approve_flag == "1" || MasterModel.approve_flag == "2") //状态：生效或撤销
                {
                    if (operType == "3" || operType == "4") //修改/撤销
                    {
                        // IsRightToUpdate is set to false only on this locked path. The later
                        // block that disables edit and sorting on every grid depends on it.
                        IsRightToUpdate = false; //没有修改权限

                        IsHidDelay = false;
                        gvList.IsEidt = false;
                        gvSend.IsEidt = false;
                        gvGiftCert.IsEidt = false;

                        // IsDetailDataChange is true only on the locked path and false on both
                        // editable paths.
                        IsDetailDataChange = true;

                        //限制部分条件和基础属性控件
                        gvPubCLS.IsEidt = false;
                        gvPubBrand.IsEidt = false;
                        GridMItemList.IsEidt = false;

                        txtPlanName.Enabled = false; //方案名称
                        txtOperDate.Enabled = false; //操作日期				
                        txtTime.ctlEnabled = false; //促销时段
                        txtPlanMemo.Enabled = false; //备注
                        txtBeginAndEnd.ctlEnabled = false; //促销区间
                        txtVipType.ctlEnabled = false;
                        cblWeek.Enabled = false; //促销星期
                        GridExcludeItem.IsEidt = false;

                        rdoRate.Enabled = false;
                        rdoFixed.Enabled = false;
                        rdoNoSet.Enabled = false;
                        rdoSup.Enabled = false;
                        rdoSip.Enabled = false;
                        txtSupNo.ctlEnabled = false;
                        txbShareValue.Enabled = false;

                        // The year and season dropdowns are only disabled when their row was made
                        // visible by the feature setting above.
                        if (this.trYearSeason.Visible)
                        {
                            this.ddlYearNo.Enabled = false;
                            this.ddlSeasonId.Enabled = false;
                        }

                        // window.approveStatus is set to 1 only on the locked path, so client
                        // script can keep the page read-only during a revoke.
                        RegisterJs2("approvesttt", "window.approveStatus=1;", this.Page); //为了能撤销时只读
                    }
                    else //新增时或复制时允许编辑					
                    {
                        // This path also enables gvBrand and gvSetBCls. The locked path does not
                        // touch those two grids directly; they are locked later through
                        // IsRightToUpdate.
                        IsHidDelay = true;
                        IsRightToUpdate = true;

                        gvList.IsEidt = true;
                        gvSend.IsEidt = true;
                        gvGiftCert.IsEidt = true;
                        gvBrand.IsEidt = true;
                        GridMItemList.IsEidt = true;

                        gvSetBCls.IsEidt = true;//类别促销方式设置

                        IsDetailDataChange = false;
                        gvPubCLS.IsEidt = true;
                        gvPubBrand.IsEidt = true;

                        rdoRate.Enabled = true;
                        rdoFixed.Enabled = true;
                        rdoNoSet.Enabled = true;
                        rdoSup.Enabled = true;
                        rdoSip.Enabled = true;
                        txtSupNo.ctlEnabled = true;
                        txbShareValue.Enabled = true;

                        txtBranchImg.Attributes.Add("onclick", "SelectBranchWindows2();"); //新增时初始添加一次

                        txtAreaImg.Attributes.Add("onclick", "SelectAreaWindows();"); //新增时初始添加一次
                    }
                }
                else //草拟状态
                {
                    IsHidDelay = true;
                    IsRightToUpdate = true;

                    gvList.IsEidt = true;
                    gvSend.IsEidt = true;
                    gvGiftCert.IsEidt = true; //赠送礼券

                    gvBrand.IsEidt = true;
                    GridMItemList.IsEidt = true;

                    gvSetBCls.IsEidt = true;//类别促销方式设置

                    IsDetailDataChange = false;
                    gvPubCLS.IsEidt = true;
                    gvPubBrand.IsEidt = true;

                    rdoRate.Enabled = true;
                    rdoFixed.Enabled = true;
                    rdoNoSet.Enabled = true;
                    rdoSup.Enabled = true;
                    rdoSip.Enabled = true;
                    txtSupNo.ctlEnabled = true;
                    txbShareValue.Enabled = true;

                    txtBranchImg.Attributes.Add("onclick", "SelectBranchWindows2();"); //新增时初始添加一次
                    txtAreaImg.Attributes.Add("onclick", "SelectAreaWindows();"); //新增时初始添加一次
                }

                // Revoke runs after the locking above. It re-enables only the promotion period and
                // the branch and area pickers, and shows the revoke button. For example, an
                // effective plan opened with operType "4" is first locked, and then its date range
                // becomes editable again here.
                if (operType == "4")
                {
                    txtBeginAndEnd.ctlEnabled = true;

                    isButton5Show.Visible = true; //撤销

                    IsHidDelay = true;

                    txtBranchImg.Attributes.Add("onclick", "SelectBranchWindows2();"); //新增时初始添加一次

                    txtAreaImg.Attributes.Add("onclick", "SelectAreaWindows();"); //新增时初始添加一次
                }
                else
                {
                    isButton5Show.Visible = false;
                }
                #endregion

                #region 界面初始化

                // Header values are pushed into the controls before the rule-specific grids and
                // checkboxes are filled from the same model.
                ModelToBaseInfo(MasterModel); //单头信息

                //初始化买换商品控制
                if (MasterModel.rule_no == "FM" || MasterModel.rule_no == "FU" || MasterModel.rule_no == "FK")
                {
                    // The must-item mode section is loaded only for rules "FM", "FU" and "FK".
                    ResetMustItemMode(MasterModel.plan_no, MasterModel.rule_no, MasterModel.range_flag);
                }

                ResetPromoteDetail(MasterModel.plan_no, MasterModel.rule_no, MasterModel.range_flag);

                //买赠的条件是否为单品为可取其他赠品勾中
                if ("MA/MQ/DM/MD/FB/FD/DF/FF/FO".IndexOf(MasterModel.rule_no) >= 0 ||
                    ("FS/FR/FI/FG/FT/FH/MS/MP/FM".IndexOf(MasterModel.rule_no) >= 0 && "W/O".IndexOf(MasterModel.range_flag) >= 0)
                    || ("MP".IndexOf(MasterModel.rule_no) >= 0 && "I".IndexOf(MasterModel.range_flag) >= 0)
                    || ("MT".IndexOf(MasterModel.rule_no) >= 0 && (MasterModel.range_flag == "B" || MasterModel.range_flag == "C" || MasterModel.range_flag == "I")))
                {
                    chkM.Checked = true;
                }

                // When other_para is exactly "1" for rule PS, chkPS is checked while chkVipPS is
                // only enabled, and hidotherfige becomes "1".
                if ("PS".IndexOf(MasterModel.rule_no) >= 0 && MasterModel.other_para == "1")  //满赠中选择加会员价的参数
                {
                    chkPS.Enabled = true; //拆分参数时，调整为复选框
                    chkPS.Checked = true;

                    chkVipPS.Enabled = true; //是否排除本促销商品
                    hidotherfige.Text = "1";
                }
                else if (PlanVipPs && "PS".IndexOf(MasterModel.rule_no) >= 0 && MasterModel.other_para.IndexOf("/") >= 0)  //满赠中选择加会员价/会员价取最高的参数
                {
                    // In this form other_para has two parts: the text before the slash is the
                    // chkPS flag, and the single character after it is the chkVipPS flag. For
                    // "0/1", No is 1, chkPS is enabled but unchecked, and chkVipPS is checked.
                    // Both boxes are enabled either way.
                    int No = MasterModel.other_para.IndexOf("/"); //标识符
                    bool isChkPS = MasterModel.other_para.Substring(0, No).Equals("1"); //根据标识判断

                    if (isChkPS)
                    {
                        chkPS.Enabled = true;
                        chkPS.Checked = true;
                    }
                    else
                    {
                        chkPS.Enabled = true;
                    }

                    bool isChkVipPS = MasterModel.other_para.Substring(No + 1, 1).Equals("1");//根据标识判断

                    if (isChkVipPS)
                    {
                        chkVipPS.Enabled = true;
                        chkVipPS.Checked = true;
                    }
                    else
                    {
                        chkVipPS.Enabled = true;
                    }
                }
                else if ("PQ".IndexOf(MasterModel.rule_no) >= 0 && MasterModel.other_para == "1")  //满赠中选择加积分的参数
                {
                    // Rule PQ with other_para "1" enables and checks chkPQ and sets hidotherfige
                    // to "1".
                    chkPQ.Enabled = true;
                    chkPQ.Checked = true;

                    hidotherfige.Text = "1";
                }
                // Category/brand grids and the remaining grids are loaded for the same plan, rule
                // and range as the promotion detail above.
                ResetPubCLSBrand(MasterModel.plan_no, MasterModel.rule_no, MasterModel.range_flag);
                ResetNewGridData(MasterModel.plan_no, MasterModel.rule_no, MasterModel.range_flag);

                if ("W/O".IndexOf(MasterModel.range_flag) >= 0)
                {
                    cbxDoubleWO.Checked = IsDoubleSend(MasterModel.plan_no);
                }
                else if (MasterModel.range_flag == "I" && MasterModel.rule_no == "FF")
                {
                    cbxDoubleFF.Checked = IsDoubleSend(MasterModel.plan_no);
                }
                else
                {
                    cbxDouble.Checked = IsDoubleSend(MasterModel.plan_no);

                }

                // rule_no can match only one link of this chain. Each link also needs other_para
                // to be exactly "1", and then enables and checks its own box and sets hidotherfige
                // to "1".
                if (MasterModel.rule_no == "DD" && MasterModel.other_para == "1")//满折中满足单品时
                {
                    hidotherfige.Text = "1";
                    chkDD.Enabled = true;
                    chkDD.Checked = true;
                }
                else if (MasterModel.rule_no == "DQ" && MasterModel.other_para == "1")//满折中取大促销
                {
                    hidotherfige.Text = "1";
                    chkDQ.Enabled = true;
                    chkDQ.Checked = true;
                }
                else if (MasterModel.rule_no == "DM" && MasterModel.other_para == "1")//满折中考虑会员价
                {
                    hidotherfige.Text = "1";
                    chkDM.Enabled = true;
                    chkDM.Checked = true;
                }
                else if (MasterModel.rule_no == "MD" && MasterModel.other_para == "1")//满赠中考虑会员价
                {
                    hidotherfige.Text = "1";
                    chkMD.Enabled = true;
                    chkMD.Checked = true;
                }
                else if (MasterModel.rule_no == "MQ" && MasterModel.other_para == "1")//满赠中考虑会员价
                {
                    hidotherfige.Text = "1";
                    chkMQ.Enabled = true;
                    chkMQ.Checked = true;
                }
                else if (MasterModel.rule_no == "DF" && MasterModel.other_para == "1")		//满折的满足单品满折折扣
                {
                    hidotherfige.Text = "1";
                    chkDF.Enabled = true;
                    chkDF.Checked = true;
                }
                else if (MasterModel.rule_no == "DE" && MasterModel.other_para == "1")		//满折的满足单品满折折扣
                {
                    hidotherfige.Text = "1";
                    chkDE.Enabled = true;
                    chkDE.Checked = true;
                }

                #region 设置各表格的状态 小于等于生效后，不允许修改

                // Sorting and editing are switched off on every grid, including gvBrand,
                // gvSetBCls, Gridbatch and gvItem, which the locked path above left alone.
                if (!IsRightToUpdate)
                {
                    gvList.IsEidt = false;
                    gvList.AllowSorting = false;

                    gvSend.IsEidt = false;
                    gvSend.AllowSorting = false;

                    gvGiftCert.IsEidt = false;
                    gvGiftCert.AllowSorting = false;

                    gvBrand.IsEidt = false;
                    gvBrand.AllowSorting = false;

                    gvSetBCls.IsEidt = false;
                    gvSetBCls.AllowSorting = false;

                    gvPubCLS.IsEidt = false;
                    gvPubCLS.AllowSorting = false;

                    gvPubBrand.IsEidt = false;
                    gvPubBrand.AllowSorting = false;

                    Gridbatch.IsEidt = false;

                    gvItem.IsEidt = false;
                    gvItem.AllowSorting = false;
                }

                #endregion

                #region 周期除外数据

                // The excluded-item grid is bound after the edit flags are final.
                this.ExcludeItemGvBind();

                #endregion

                #region 复制数据

                // Copy needs both the editable state and operType "2". The header gets a fresh
                // identity and dates and is shown again. The detail grids loaded above from the
                // source plan number are not reloaded.
                if (IsRightToUpdate && operType == "2") //操作类别为 复制，则重设PlanNo等为新     
                {
                    MasterModel = CopySetControls(MasterModel); //基础信息页    
                    ModelToBaseInfo(MasterModel); //单头信息
                }

                #endregion

                string m_ScriptString;
                // Placeholder {0} receives the client ID of the rule radio and {1} the trimmed
                // range flag.
                m_ScriptString = "initFileds();ShowModeByRule('{0}','{1}');";

                // The && conditions bind tighter than ||, so the first test is "rule in the first
                // list AND range W/O". Matching combinations address the WO variant of the radio:
                // rule FS with range W gives "ctl00_MPContent_rdoFSWO", while rule DD gives
                // "ctl00_MPContent_rdoDD".
                if ("FS/FR/FI/FT/FH/FG/MS/MP".IndexOf(MasterModel.rule_no) >= 0 &&
                ("W/O".IndexOf(MasterModel.range_flag) >= 0)
                || ("MP".IndexOf(MasterModel.rule_no) >= 0 && "I".IndexOf(MasterModel.range_flag) >= 0)
                || ("MT".IndexOf(MasterModel.rule_no) >= 0 && (MasterModel.range_flag == "B" || MasterModel.range_flag == "C" || MasterModel.range_flag == "I")))
                {
                    //隐藏控件再执行rdoRule.Attributes.Add事件时需要指定下
                    RegisterJs(string.Format(m_ScriptString, "ctl00_MPContent_rdo" + MasterModel.rule_no.Trim() + "WO", MasterModel.range_flag.Trim()), this.Page);
                }
                else
                {
                    RegisterJs(string.Format(m_ScriptString, "ctl00_MPContent_rdo" + MasterModel.rule_no.Trim(), MasterModel.range_flag.Trim()), this.Page);
                }
                // the plan's range radio is the checked one (GetCurRange reads it back by its ToolTip)
                foreach (Control c in rdoDD.Parent.Controls)
                {
                    // Only radios in the "RANGE" group (compared case-insensitively) among rdoDD's
                    // siblings are touched. A radio is checked when its ToolTip equals the range
                    // flag and unchecked otherwise, so no radio stays checked if no ToolTip
                    // matches.
                    RadioButton range = c as RadioButton;
                    if (range != null && range.GroupName.ToUpper() == "RANGE")
                    {
                        range.Checked = range.ToolTip == MasterModel.range_flag.Trim();
                    }
                }

                // cbxDouble is forced visible, and the WO checkbox and both labels copy its
                // visibility, so all four are shown.
                cbxDouble.Visible = true;
                cbxDoubleWO.Visible = cbxDouble.Visible;
                lblMms.Visible = cbxDouble.Visible;
                lblMmsWO.Visible = cbxDouble.Visible;

                // rdoPV and its text show only when ps_plan_vippv is "1".
                rdoPV.Visible = PubClass.GetSystemValue("ps_plan_vippv", "0").Equals("1");
                this.PVText.Visible = this.rdoPV.Visible;
                #endregion

                // A new or copied plan with an empty branch list gets every branch allowed by the
                // user's data-grant conditions. Branches 0001 and 0002 give "0001|0002". With
                // enable_hq_pos on, this becomes "0000|0001|0002", and just "0000" when no branch
                // is returned.
                if (MasterModel.plan_no.ToString().Trim() == "" && txtBranchList.Text.Trim() == "")
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    GetDataGrantConditions(ref dic);
                    DataTable tab = _detailBll.GetAllBranchInfo(dic); //所有门店信息
                    string _text = "";
                    foreach (DataRow dr in tab.Rows)
                    {
                        // The separator is added only when text already exists, so the list never
                        // starts with "|".
                        _text += (_text == "" ? "" : "|") + dr["branch_no"].ToString().Trim();
                    }
                    if (PubClass.GetSystemValue("enable_hq_pos", "0") == "1")
                    {
                        txtBranchList.Text = "0000" + (_text == "" ? "" : "|") + _text;
                    }
                    else
                    {
                        txtBranchList.Text = _text;
                    }
                }

                // Share settings are restored only when the loaded record carries a plan number.
                // supcust_type "0" selects rdoSup; any other value selects rdoSip and fills the
                // supplier number. share_type "2" means no setting, "0" means rate, and anything
                // else means fixed.
                if (_shareSet != null && !String.IsNullOrEmpty(_shareSet.plan_no))
                {
                    if (_shareSet.supcust_type.Equals("0"))
                    {
                        rdoSup.Checked = true;
                    }
                    else
                    {
                        rdoSip.Checked = true;
                        txtSupNo.objNo.Text = _shareSet.supcust_no;
                    }
                    if (_shareSet.share_type.Equals("2"))
                    {
                        rdoNoSet.Checked = true;
                        rdoFixed.Checked = false;
                        rdoRate.Checked = false;
                    }
                    else if (_shareSet.share_type.Equals("0"))
                    {
                        rdoFixed.Checked = false;
                        rdoRate.Checked = true;
                        rdoNoSet.Checked = false;
                    }
                    else
                    {
                        rdoFixed.Checked = true;
                        rdoRate.Checked = false;
                        rdoNoSet.Checked = false;
                    }
                    txbShareValue.Text = _shareSet.share_value.ToString();
                }

                if (MasterModel != null && !String.IsNullOrEmpty(MasterModel.approve_flag))
                {
                    // This holds the flag as it stands after the branch-permission override, so a
                    // branch-locked plan reports "1".
                    hidApproveFlag.Value = MasterModel.approve_flag.Trim();
                }
            }

            #endregion
        }
        catch (Exception ex)
        {
            // The exception is serialized to JSON and logged before being rethrown. The finally
            // block still writes the end marker and an 80-dash separator when loading fails.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", json);

            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "Page_Load end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    /// <summary>
    /// 复制时附初值
    /// </summary>
    /// <param name="MasterModel"></param>
    /// <returns></returns>
    private t_rm_plan_master CopySetControls(t_rm_plan_master MasterModel)
    {


        // Turns a loaded header into a new draft by changing the given object in place and
        // returning it. It clears the plan number and the confirm/stop fields, resets the approval
        // flag, and takes operator, date and branch from the current login. The period moves to
        // today through today+30, keeping non-default times: a source 08:30:00–22:00:00 becomes
        // today 08:30:00 to today+30 22:00:00.
        LogHelper.WriteLog("Promotion", "CopySetControls begin");
        try
        {
            MasterModel.plan_no = string.Empty;

            MasterModel.approve_flag = "0";

            #region 时间

            string beginTime = " 00:00:00";
            string endTime = " 23:59:59";
            if (MasterModel != null)
            {
                if (MasterModel.begin_date.ToString("HH:mm:ss") != "00:00:00")
                {
                    beginTime = " " + MasterModel.begin_date.ToString("HH:mm:ss");
                }
                if (MasterModel.end_date.ToString("HH:mm:ss") != "23:59:59")
                {
                    endTime = " " + MasterModel.end_date.ToString("HH:mm:ss");
                }
            }
            // Start and end are rebuilt as date text plus time text and parsed back, so only the
            // time of day is carried over from the source period.
            MasterModel.begin_date = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + beginTime);
            MasterModel.end_date = Convert.ToDateTime(DateTime.Now.AddDays(30).ToString("yyyy-MM-dd") + endTime);

            MasterModel.oper_date = DateTime.Now;
            MasterModel.oper_man = GVar.OperId;
            MasterModel.oper_branch = GVar.LoginBranchNo;

            //确认和终止的控制
            MasterModel.confirm_man = "";
            MasterModel.confirm_date = null;

            MasterModel.stop_man = "";
            MasterModel.stop_date = null;


            #endregion
        }
        catch (Exception ex)
        {
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", json);

            throw ex;
        }
        finally
        {

            LogHelper.WriteLog("Promotion", "CopySetControls end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }

        return MasterModel;
    }

    #region 自定义的函数

    /// <summary>
    /// 加载页面控件后执行js
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPreRender(EventArgs e)
    {
        // Runs on every request, after postback handlers, so the hidden fields reflect MasterModel
        // as it stands at that point. Tab "2" fills the detail rule/range fields. Tab "3" fills
        // the category fields and hidruno. Tab "0" fills both sets. Tab "4" fills the category
        // fields. Any other tab fills none.
        try
        {
            LogHelper.WriteLog("Promotion", "OnPreRender begin");
            LogHelper.WriteLog("Promotion", string.Format("hidCurrentPage.Text={0}", hidCurrentPage.Text));
            LogHelper.WriteLog("Promotion", string.Format("hidSelectItemOrSend.Text={0}", hidSelectItemOrSend.Text));
            #region 设置技巧面板当前树

            if (hidCurrentPage.Text == "2") //促销明细
            {
                if (string.IsNullOrEmpty(MasterModel.rule_no))
                {
                    hidtxtRuleNo.Text = string.Empty;
                }
                else
                {
                    hidtxtRuleNo.Text = MasterModel.rule_no.Trim();
                }
                if (string.IsNullOrEmpty(MasterModel.range_flag))
                {
                    hidtxtRangeFlag.Text = string.Empty;
                }
                else
                {
                    hidtxtRangeFlag.Text = MasterModel.range_flag.Trim();
                }
            }
            else if (hidCurrentPage.Text == "3") //品类促销
            {
                if (string.IsNullOrEmpty(MasterModel.rule_no))
                {
                    hidPubtxtRuleNo.Text = string.Empty;
                    this.hidruno.Text = string.Empty;
                }
                else
                {
                    hidPubtxtRuleNo.Text = MasterModel.rule_no.Trim();
                    this.hidruno.Text = MasterModel.rule_no.Trim();
                }
                if (string.IsNullOrEmpty(MasterModel.range_flag))
                {
                    hidPubtxtRangeFlag.Text = string.Empty;
                }
                else
                {
                    hidPubtxtRangeFlag.Text = MasterModel.range_flag.Trim();
                }
            }
            else if (hidCurrentPage.Text == "0")//tableProp
            {
                if (string.IsNullOrEmpty(MasterModel.rule_no))
                {
                    hidtxtRuleNo.Text = string.Empty;
                    hidPubtxtRuleNo.Text = string.Empty;
                    this.hidruno.Text = string.Empty;
                }
                else
                {
                    hidtxtRuleNo.Text = MasterModel.rule_no.Trim();
                    hidPubtxtRuleNo.Text = MasterModel.rule_no.Trim();
                    this.hidruno.Text = MasterModel.rule_no.Trim();
                }
                if (string.IsNullOrEmpty(MasterModel.range_flag))
                {
                    hidtxtRangeFlag.Text = string.Empty;
                    hidPubtxtRangeFlag.Text = string.Empty;
                }
                else
                {
                    hidtxtRangeFlag.Text = MasterModel.range_flag.Trim();
                    hidPubtxtRangeFlag.Text = MasterModel.range_flag.Trim();
                }
            }
            else if (hidCurrentPage.Text == "4")//买换促销
            {
                // On tab "4" the detail rule field is cleared when the rule is empty but left
                // unchanged otherwise, and the detail range field is not touched.
                if (string.IsNullOrEmpty(MasterModel.rule_no))
                {
                    hidtxtRuleNo.Text = string.Empty;
                    hidPubtxtRuleNo.Text = string.Empty;
                    this.hidruno.Text = string.Empty;
                }
                else
                {
                    hidPubtxtRuleNo.Text = MasterModel.rule_no.Trim();
                    this.hidruno.Text = MasterModel.rule_no.Trim();
                }
                if (string.IsNullOrEmpty(MasterModel.range_flag))
                {
                    hidPubtxtRangeFlag.Text = string.Empty;
                }
                else
                {
                    hidPubtxtRangeFlag.Text = MasterModel.range_flag.Trim();
                }
            }

            #endregion

            if (!string.IsNullOrEmpty(MasterModel.plan_no))
            {
                // The number is shown through FormatSheetNo. New and copied plans have an empty
                // number, so the box is cleared.
                this.txtPlanNo.Text = SIFunctions.FormatSheetNo(MasterModel.plan_no);
            }
            else
            {
                this.txtPlanNo.Text = string.Empty;
            }

            #region set the Session's detailDataExist

            // Checking Columns.Contains first keeps DataTable.Select from throwing when a grid's
            // table lacks that column. A grid that has a non-blank code in any checked column sets
            // the flag.
            bool detailDataExist = false;
            if (gvList.DtSource != null
                && gvList.DtSource.Columns.Contains("item_no") && gvList.DtSource.Select(" item_no <> '' ").Length > 0)
            {
                detailDataExist = true;
            }
            if (gvList.DtSource != null
                && gvList.DtSource.Columns.Contains("cls_no") && gvList.DtSource.Select(" cls_no <> '' ").Length > 0)
            {
                detailDataExist = true;
            }
            if (gvList.DtSource != null
                && gvList.DtSource.Columns.Contains("brand_no") && gvList.DtSource.Select(" brand_no <> '' ").Length > 0)
            {
                detailDataExist = true;
            }
            if (GridMItemList.DtSource != null
                && GridMItemList.DtSource.Columns.Contains("item_no") && GridMItemList.DtSource.Select(" item_no <> '' and item_no <> null ").Length > 0)
            {
                detailDataExist = true;
            }
            // The detail flag is written here, but the same variable keeps accumulating. If gvList
            // has one item row and the category grids are empty, both hidDetailDataExist and
            // hidPubDataExist become "1".
            hidDetailDataExist.Text = detailDataExist ? "1" : "0";

            if (gvPubBrand.DtSource != null
                && gvPubBrand.DtSource.Columns.Contains("brand_no") && gvPubBrand.DtSource.Select(" brand_no <> '' ").Length > 0)
            {
                detailDataExist = true;
            }
            if (gvPubCLS.DtSource != null
                && gvPubCLS.DtSource.Columns.Contains("cls_no") && gvPubCLS.DtSource.Select(" cls_no <> '' ").Length > 0)
            {
                detailDataExist = true;
            }
            if (gvPubCLS.DtSource != null
                && gvPubCLS.DtSource.Columns.Contains("cls_no") && gvPubCLS.DtSource.Select(" cls_no <> '' ").Length > 0)
            {
                detailDataExist = true;
            }

            hidPubDataExist.Text = detailDataExist ? "1" : "0";
            #endregion
            #region 跳转
            // Tab values 1 to 5 map to the buttons shown. Any other value, including "0" or empty,
            // opens the base-info tab. Only one branch runs, under the fixed key "MyDivDetail".
            if (hidCurrentPage.Text == "1")//单击基础信息
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "MyDivDetail", "ShowMainDivByRadio('btnPromoteMode');", true);
            }
            else if (hidCurrentPage.Text == "2")
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "MyDivDetail", "ShowMainDivByRadio('btnPromoteDetail');", true);
            }
            else if (hidCurrentPage.Text == "3")
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "MyDivDetail", "ShowMainDivByRadio('btnCLSBrand');", true);
            }
            else if (hidCurrentPage.Text == "4")
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "MyDivDetail", "ShowMainDivByRadio('btnMustItemMode');", true);
            }
            else if (hidCurrentPage.Text == "5")
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "MyDivDetail", "ShowMainDivByRadio('btnExcludeItem');", true);
            }
            else
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "MyDivDetail", "ShowMainDivByRadio('btnBaseInfo');", true);
            }
            #endregion

            // The client PreRender() function is registered on every request, whichever tab is
            // open.
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "PreRender", "PreRender();", true);

            // The base call raises the PreRender event only after the hidden fields above are set,
            // so its handlers see the updated values.
            base.OnPreRender(e);
        }
        catch (Exception ex)
        {
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", json);

            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "OnPreRender end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    /// <summary>
    /// Re-sorts gvList through SortDataTable. The other *_Bind methods below follow the same
    /// pattern, each for one grid.
    /// </summary>
    protected void gvList_Bind()
    {
        try
        {
            LogHelper.WriteLog("Promotion", "gvList_Bind begin");
            SortDataTable(gvList); //20110616增加sort排序
        }
        catch (Exception ex)
        {
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", json);

            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "gvList_Bind end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    /// <summary>
    /// Sorts GR1 but writes the same begin and end log text as gvList_Bind.
    /// </summary>
    protected void gr1_Bind()
    {
        try
        {
            LogHelper.WriteLog("Promotion", "gvList_Bind begin");
            SortDataTable(GR1); //20110616增加sort排序
        }
        catch (Exception ex)
        {
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", json);

            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "gvList_Bind end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }

    }

    /// <summary>
    /// Sorts gvItem, which is locked with sorting off when IsRightToUpdate is false.
    /// </summary>
    protected void gvItem_Bind()
    {
        try
        {
            LogHelper.WriteLog("Promotion", "gvItem_Bind begin");
            SortDataTable(gvItem); //20110616增加sort排序
        }
        catch (Exception ex)
        {
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", json);

            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "gvItem_Bind end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    /// <summary>
    /// Sorts GridExcludeItem, which is locked on the effective/revoked edit path in Page_Load.
    /// </summary>
    protected void GridExc_Bind()
    {
        try
        {
            LogHelper.WriteLog("Promotion", "gvList_Bind begin");
            SortDataTable(GridExcludeItem); //20110616增加sort排序
        }
        catch (Exception ex)
        {
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", json);

            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "gvList_Bind end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    /// <summary>
    /// Sorts Gridbatch, which has editing switched off when IsRightToUpdate is false.
    /// </summary>
    protected void Gridbatch_Bind()
    {
        try
        {
            LogHelper.WriteLog("Promotion", "gvList_Bind begin");
            SortDataTable(Gridbatch); //20110616增加sort排序
        }
        catch (Exception ex)
        {
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", json);

            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "gvList_Bind end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    #endregion
}
