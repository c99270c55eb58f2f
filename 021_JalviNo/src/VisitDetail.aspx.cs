/*
 * Shows one VIP visit record and saves its follow-up in one of two modes, chosen by the sub_no
 * query value. When sub_no is 9901, the page uses the review form, which SetRadioDefault fills and
 * UpdateVisitReview saves. Any other value uses the seven-question survey form: SetDate lays it
 * out, SetRadio fills it and UpdateVisit saves it. Page_Load sets up the mode on the first request
 * only, so anything later postbacks need is kept in ViewState and hidden controls, because
 * instance fields start fresh on every request. A second tab lists sales through gvVisitSale_Bind,
 * which passes the filters built by GetConditions to the business layer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Common;
using SIString = EVMETOR.Common.SIString;
using JalviNo.CalteNo.Domain;

public partial class ProCode_Visit_VisitDetail : BasePage
{
    RMVipVisitMasterBll _rmVisitMaster = new RMVipVisitMasterBll();
    /// <summary>
    /// Serves every read and write on this page: detail questions, visit info, both save paths and
    /// the sales query.
    /// </summary>
    RMVipVisitBll _rmVipVisitBll = new RMVipVisitBll();

    RMVipVisitClsBll _rmVipvisClsBll = new RMVipVisitClsBll();
    private System.Data.DataTable dtDataGrant = new System.Data.DataTable();
    /// <summary>
    /// Re-read from the visitId query value on every request by Page_Load; it stays 0 when that
    /// value is absent, and GetConditions sends it with the sales filters.
    /// </summary>
    private decimal visit_id;
    /// <summary>
    /// Carries meaning across postbacks only through ViewState["isUpdate"]: SetRadioDefault writes
    /// it and btnSave_Click reads it back.
    /// </summary>
    private bool isUpdate;
    /// <summary>
    /// Empty means no date filter, because GetConditions adds begindate and enddate only when the
    /// query string supplied them.
    /// </summary>
    private string beginDate = "";
    private string endDate = "";
    /// <summary>
    /// Set by SetRadioDefault and copied into hidFlowNo, where btnSave_Click finds it after the
    /// postback.
    /// </summary>
    private string flow_no = string.Empty;
    //local for isArea 
    public string VipManageByArea
    {
        get
        {
            // Null only before the first Page_Load has stored the system value, so "0" is the
            // fallback, the same as the default passed to GetSystemValue.
            if (ViewState["vip_manage_by_area"] == null)
                return "0";
            return ViewState["vip_manage_by_area"].ToString();
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Stored in ViewState so that VipManageByArea returns the same setting on postbacks
            // without reading the system value again.
            ViewState["vip_manage_by_area"] = PubClass.GetSystemValue( SystemKeyConstants.vip_manage_by_area ,"0");
            // Starts with the field default and is overwritten when a Refreshid query value is
            // present; btnClose_Click later uses it to name the element to click in the opener.
            hidRefreshid.Value = Refreshid;
            if (Request.QueryString["Refreshid"] != null)
            {
                Refreshid = Request.QueryString["Refreshid"].ToString();
                hidRefreshid.Value = Refreshid;
            }
            if (Request.QueryString["sub_no"] != null)
            {
                // Kept in hidSubNo because the mode test in btnSave_Click runs on a postback,
                // where only control state remains; a missing sub_no leaves whatever the markup
                // holds.
                hidSubNo.Text = Request.QueryString["sub_no"].ToString();
            }
            if (hidSubNo.Text != "9901")
            {                
                // Opens the survey tab first. In each onclick handler, a false result from
                // ShowIsDiv makes the click return false, which cancels the button's postback.
                RegisterJs("TabShowDiv('divBlock1','btnVisitReg');", this.Page);
                btnVisitReg.Attributes.Add("onclick", "if(!ShowIsDiv(1,'btnVisitReg')) return false;");
                btnVipSale.Attributes.Add("onclick", "if(!ShowIsDiv(2,'btnVipSale')) return false;");
                
                SetDate(hidSubNo.Text);
            }
            else
            {
                // In 9901 mode the first button shows divBlock3, the review form, instead; the
                // second button still opens the sales tab.
                RegisterJs("TabShowDiv('divBlock3','btnVisitReg');", this.Page);
                btnVisitReg.Attributes.Add("onclick", "if(!ShowIsDiv(3,'btnVisitReg')) return false;");
                btnVipSale.Attributes.Add("onclick", "if(!ShowIsDiv(2,'btnVipSale')) return false;");
                SeDateDefault(hidSubNo.Text);
                
            }

            if (Request.QueryString["visitId"] != null)
            {
                // Convert.ToDecimal throws on a visitId that is not a number, so a bad query value
                // makes the first load fail.
                visit_id = Convert.ToDecimal(Request.QueryString["visitId"]);
                
            }
            if (hidSubNo.Text != "9901")
            {
                // The title and state cells are hidden in survey mode, and the survey form is
                // filled from the visit.
                tdtitle.Attributes.Add("style", "display:none");
                tdstate.Attributes.Add("style", "display:none");
                SetRadio(visit_id);
            }
            else
            {
                
                SetRadioDefault(visit_id);

            }
            
            if (hidSubNo.Text == "9901")
            {
                // divBlock1 holds the survey form, which 9901 mode never shows.
                divBlock1.Attributes.Add("style", "display:none");
            }
        }
        // Repeated outside the IsPostBack block because fields start fresh on each request;
        // without it visit_id would be 0 on postbacks when GetConditions reads it.
        if (Request.QueryString["visitId"] != null)
        {
            visit_id = Convert.ToDecimal(Request.QueryString["visitId"]);

        }
        // Both dates are taken as raw query text and passed unchanged to GetConditions.
        if (Request.QueryString["beginDate"] != null)
        {
            beginDate = Request.QueryString["beginDate"];

        }
        if (Request.QueryString["endDate"] != null)
        {
            endDate = Request.QueryString["endDate"];
        }

    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Builds the save from whichever form the mode shows. In 9901 mode it fills a
        // t_rm_vip_visit entity plus acc and iGift for UpdateVisitReview; otherwise it collects
        // loose values for UpdateVisit. Fields that only the other branch fills keep their
        // defaults.
        t_rm_vip_visit entityVisit = new t_rm_vip_visit();
        string visit_status = "";
        string tt = string.Empty;
        decimal acc = 0;
        string iGift = string.Empty;
        // In 9901 mode satisfaction_degree is the three review choices followed by a fixed "1111".
        // That makes seven characters when each choice is one character, e.g. choices 2, 3 and 1
        // give "2311111". The card id comes from the span SetRadioDefault filled, and flow_no from
        // hidFlowNo.
        if (hidSubNo.Text == "9901")
        {
            ///回访状态
            entityVisit.visit_status = Radostate.SelectedValue.ToString();
            ///回访方式
            entityVisit.visit_way = RadioWay.SelectedValue.ToString();
            ///满意度
            entityVisit.satisfaction_degree =
                Radiodelivery.SelectedValue.ToString() +
                Radioambient.SelectedValue.ToString() +
                Radioattitude.SelectedValue.ToString() + "1111";
            // acc starts at 0 and takes the value SIString.TryDec reads from txt_acc.
            acc = SIString.TryDec(txt_acc.Text);
            iGift = ucGift.objNo.Text;
            //回访新增 t_rm_vip_visit 
            entityVisit.flow_no = hidFlowNo.Text;
            entityVisit.card_id = Spcardid.InnerText; 
        }
        else
        {
            
            visit_status = rdoStatus.SelectedValue.ToString();
            // The seven survey answers are joined in question order, so answers 1,2,1,1,3,4,2 give
            // "1211342"; UpdateVisit receives this string as tt.
            tt = rdoAdvice1.SelectedValue.ToString() +
                  rdoAdvice2.SelectedValue.ToString() +
                  rdoAdvice3.SelectedValue.ToString() +
                  rdoAdvice4.SelectedValue.ToString() + rdoAdvice5.SelectedValue.ToString() +
                  rdoAdvice6.SelectedValue.ToString() + rdoAdvice7.SelectedValue.ToString();
            entityVisit.satisfaction_degree = tt;
            entityVisit.visit_status = visit_status;
        }
        string visit_content = "";
        // This local visit_id, re-read from the query string and 0 when absent, is the id both
        // save calls receive.
        decimal visit_id = 0;
        if (Request.QueryString["visitId"] != null)
        {
            visit_id = Convert.ToDecimal(Request.QueryString["visitId"]);
        }

        // Checked before either save, so text over the limit saves nothing. The 500 limit is
        // counted by SIString.GetByteLength on txtConent in both modes.
        if (SIString.GetByteLength(txtConent.Text) > 500)
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
    "onprintnull1", "<script>alert('您输入的内容过长！最多只能输入500个字符！');</script> ", false);
            return;
        }

        if (hidSubNo.Text == "9901")
        {
            //回访新增
            entityVisit.visit_content =  txtvisit_content.Text.ToString();
                
        }
        else
        {
            visit_content = txtConent.Text.ToString();
        }
        if (hidSubNo.Text != "9901")
        {
            // A result above zero counts as success, and zero or less shows the failure alert.
            // Both alerts use the same key onprintnull1, so only the first script registered under
            // it is emitted.
            if (_rmVipVisitBll.UpdateVisit(visit_id, visit_content, tt, visit_status) > 0)//更新
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
                    "onprintnull1", "<script>alert('保存成功！');</script> ", false);
            }
            else
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
                    "onprintnull1", "<script>alert('保存失败，请检查！');</script> ", false);
            }
        }
        else  
        {
            // With no ViewState entry the save counts as new rather than an update.
            // SetRadioDefault stored true when the loaded status was anything other than "1".
            isUpdate = ViewState["isUpdate"] != null && (bool)ViewState["isUpdate"];
            if (_rmVipVisitBll.UpdateVisitReview(visit_id, entityVisit, acc, iGift, isUpdate) > 0)//更新
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
                    "onprintnull1", "<script>alert('保存成功！');</script> ", false);
            }
            else
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(),
                    "onprintnull1", "<script>alert('保存失败，请检查！');</script> ", false);
            }
        }

        // Registers the tab script again so the form the user saved from is shown after the
        // postback.
        if (hidSubNo.Text != "9901")
        {
            RegisterJs("TabShowDiv('divBlock1','btnVisitReg');", this.Page);
        }
        else
        {
            RegisterJs("TabShowDiv('divBlock3','btnVisitReg');", this.Page);
        }
        // Set to "1" here and to "2" by gvVisitSale_Bind, matching the tab that is shown.
        hidSelectID.Text = "1";
    }

    protected void btnVisitReg_Click(object sender, EventArgs e)
    {

    }

    protected void btnVipSale_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// The grid control rebinds itself through DataTableBing.
    /// </summary>
    protected void btnSelectSale_Click(object sender, EventArgs e)
    {
        this.gvVisitSale.DataTableBing();
    }

    /// <summary>
    /// 设置默认值
    /// </summary>
    /// <param name="visit_subject"></param>
    public void SeDateDefault(string visit_subject)
    {
        
        // Sets only captions and widths for the three review questions; their selected values come
        // from SetRadioDefault.
        LabWay.Text = "回访方式:";
        Labdelivery.Text = "配送服务:";
        Labeambient.Text = "购物环境:";
        Labeattitude.Text = "服务态度:";
        
        Radiodelivery.Width = 300;
        Radioambient.Width = 300;
        Radioattitude.Width = 300;
        
    }

    /// <summary>
    /// 设置回访调查内容
    /// </summary>
    /// <param name="visit_subject"></param>
    public void SetDate(string visit_subject)
    {
        // Rows from GetAllDetail for the subject fill lblDeatil1 to lblDeatil7 in order, reading
        // only the first column; labels without a row show the no-detail text.
        DataTable dtA = _rmVipVisitBll.GetAllDetail(visit_subject);
        int ii = dtA.Rows.Count;
        //一个回访主题下设置简单满意度选项
        if (ii == 0)
        {
            // With no rows, all seven labels show the placeholder and the six detail cells narrow
            // to 90.
            lblDeatil1.Text = "无明细内容";
            lblDeatil2.Text = "无明细内容";
            lblDeatil3.Text = "无明细内容";
            lblDeatil4.Text = "无明细内容";
            lblDeatil5.Text = "无明细内容";
            lblDeatil6.Text = "无明细内容";
            lblDeatil7.Text = "无明细内容";
            tddetail1.Width = "90";
            tddetail2.Width = "90";
            tddetail3.Width = "90";
            tddetail4.Width = "90";
            tddetail5.Width = "90";
            tddetail6.Width = "90";
        }
        if (ii == 1)
        {
            lblDeatil1.Text = dtA.Rows[0][0].ToString();
            lblDeatil2.Text = "无明细内容";
            lblDeatil3.Text = "无明细内容";
            lblDeatil4.Text = "无明细内容";
            lblDeatil5.Text = "无明细内容";
            lblDeatil6.Text = "无明细内容";
            lblDeatil7.Text = "无明细内容";
            // The six cells widen to 220 when any filled label has a trimmed length of 11 to 15,
            // and take 145 otherwise. A 12-character question gives 220, while one of 16 or more
            // characters falls back to 145, like a short one. Placeholder labels are not tested.
            if ((lblDeatil1.Text.Trim().Length > 10 && lblDeatil1.Text.Trim().Length <= 15))
            {
                tddetail1.Width = "220";
                tddetail2.Width = "220";
                tddetail3.Width = "220";
                tddetail4.Width = "220";
                tddetail5.Width = "220";
                tddetail6.Width = "220";
            }
            else
            {
                tddetail1.Width = "145";
                tddetail2.Width = "145";
                tddetail3.Width = "145";
                tddetail4.Width = "145";
                tddetail5.Width = "145";
                tddetail6.Width = "145";
            }
        }
        if (ii == 2)
        {
            lblDeatil1.Text = dtA.Rows[0][0].ToString();
            lblDeatil2.Text = dtA.Rows[1][0].ToString();
            lblDeatil3.Text = "无明细内容";
            lblDeatil4.Text = "无明细内容";
            lblDeatil5.Text = "无明细内容";
            lblDeatil6.Text = "无明细内容";
            lblDeatil7.Text = "无明细内容";
            if ((lblDeatil1.Text.Trim().Length > 10 && lblDeatil1.Text.Trim().Length <= 15) ||
                (lblDeatil2.Text.Trim().Length > 10 && lblDeatil2.Text.Trim().Length <= 15))
            {
                tddetail1.Width = "220";
                tddetail2.Width = "220";
                tddetail3.Width = "220";
                tddetail4.Width = "220";
                tddetail5.Width = "220";
                tddetail6.Width = "220";
            }
            else
            {
                tddetail1.Width = "145";
                tddetail2.Width = "145";
                tddetail3.Width = "145";
                tddetail4.Width = "145";
                tddetail5.Width = "145";
                tddetail6.Width = "145";
            }
        }
        if (ii == 3)
        {
            lblDeatil1.Text = dtA.Rows[0][0].ToString();
            lblDeatil2.Text = dtA.Rows[1][0].ToString();
            lblDeatil3.Text = dtA.Rows[2][0].ToString();
            lblDeatil4.Text = "无明细内容";
            lblDeatil5.Text = "无明细内容";
            lblDeatil6.Text = "无明细内容";
            lblDeatil7.Text = "无明细内容";
            if ((lblDeatil1.Text.Trim().Length > 10 && lblDeatil1.Text.Trim().Length <= 15) ||
                (lblDeatil2.Text.Trim().Length > 10 && lblDeatil2.Text.Trim().Length <= 15) ||
                (lblDeatil3.Text.Trim().Length > 10 && lblDeatil3.Text.Trim().Length <= 15))
            {
                tddetail1.Width = "220";
                tddetail2.Width = "220";
                tddetail3.Width = "220";
                tddetail4.Width = "220";
                tddetail5.Width = "220";
                tddetail6.Width = "220";
            }
            else
            {
                tddetail1.Width = "145";
                tddetail2.Width = "145";
                tddetail3.Width = "145";
                tddetail4.Width = "145";
                tddetail5.Width = "145";
                tddetail6.Width = "145";
            }
        }
        if (ii == 4)
        {
            lblDeatil1.Text = dtA.Rows[0][0].ToString();
            lblDeatil2.Text = dtA.Rows[1][0].ToString();
            lblDeatil3.Text = dtA.Rows[2][0].ToString();
            lblDeatil4.Text = dtA.Rows[3][0].ToString();
            lblDeatil5.Text = "无明细内容";
            lblDeatil6.Text = "无明细内容";
            lblDeatil7.Text = "无明细内容";
            if ((lblDeatil1.Text.Trim().Length > 10 && lblDeatil1.Text.Trim().Length <= 15) ||
                (lblDeatil2.Text.Trim().Length > 10 && lblDeatil2.Text.Trim().Length <= 15) ||
                (lblDeatil3.Text.Trim().Length > 10 && lblDeatil3.Text.Trim().Length <= 15) ||
                (lblDeatil4.Text.Trim().Length > 10 && lblDeatil4.Text.Trim().Length <= 15))
            {
                tddetail1.Width = "220";
                tddetail2.Width = "220";
                tddetail3.Width = "220";
                tddetail4.Width = "220";
                tddetail5.Width = "220";
                tddetail6.Width = "220";
            }
            else
            {
                tddetail1.Width = "145";
                tddetail2.Width = "145";
                tddetail3.Width = "145";
                tddetail4.Width = "145";
                tddetail5.Width = "145";
                tddetail6.Width = "145";
            }
        }
        if (ii == 5)
        {
            lblDeatil1.Text = dtA.Rows[0][0].ToString();
            lblDeatil2.Text = dtA.Rows[1][0].ToString();
            lblDeatil3.Text = dtA.Rows[2][0].ToString();
            lblDeatil4.Text = dtA.Rows[3][0].ToString();
            lblDeatil5.Text = dtA.Rows[4][0].ToString();
            lblDeatil6.Text = "无明细内容";
            lblDeatil7.Text = "无明细内容";
            if ((lblDeatil1.Text.Trim().Length > 10 && lblDeatil1.Text.Trim().Length <= 15) ||
                (lblDeatil2.Text.Trim().Length > 10 && lblDeatil2.Text.Trim().Length <= 15) ||
                (lblDeatil3.Text.Trim().Length > 10 && lblDeatil3.Text.Trim().Length <= 15) ||
                (lblDeatil4.Text.Trim().Length > 10 && lblDeatil4.Text.Trim().Length <= 15) ||
                (lblDeatil5.Text.Trim().Length > 10 && lblDeatil5.Text.Trim().Length <= 15))
            {
                tddetail1.Width = "220";
                tddetail2.Width = "220";
                tddetail3.Width = "220";
                tddetail4.Width = "220";
                tddetail5.Width = "220";
                tddetail6.Width = "220";
            }
            else
            {
                tddetail1.Width = "145";
                tddetail2.Width = "145";
                tddetail3.Width = "145";
                tddetail4.Width = "145";
                tddetail5.Width = "145";
                tddetail6.Width = "145";
            }
        }
        if (ii == 6)
        {
            lblDeatil1.Text = dtA.Rows[0][0].ToString();
            lblDeatil2.Text = dtA.Rows[1][0].ToString();
            lblDeatil3.Text = dtA.Rows[2][0].ToString();
            lblDeatil4.Text = dtA.Rows[3][0].ToString();
            lblDeatil5.Text = dtA.Rows[4][0].ToString();
            lblDeatil6.Text = dtA.Rows[5][0].ToString();
            lblDeatil7.Text = "无明细内容";
            if ((lblDeatil1.Text.Trim().Length > 10 && lblDeatil1.Text.Trim().Length <= 15) ||
                (lblDeatil2.Text.Trim().Length > 10 && lblDeatil2.Text.Trim().Length <= 15) ||
                (lblDeatil3.Text.Trim().Length > 10 && lblDeatil3.Text.Trim().Length <= 15) ||
                (lblDeatil4.Text.Trim().Length > 10 && lblDeatil4.Text.Trim().Length <= 15) ||
                (lblDeatil5.Text.Trim().Length > 10 && lblDeatil5.Text.Trim().Length <= 15) ||
                (lblDeatil6.Text.Trim().Length > 10 && lblDeatil6.Text.Trim().Length <= 15))
            {
                tddetail1.Width = "220";
                tddetail2.Width = "220";
                tddetail3.Width = "220";
                tddetail4.Width = "220";
                tddetail5.Width = "220";
                tddetail6.Width = "220";
            }
            else
            {
                tddetail1.Width = "145";
                tddetail2.Width = "145";
                tddetail3.Width = "145";
                tddetail4.Width = "145";
                tddetail5.Width = "145";
                tddetail6.Width = "145";
            }
        }

        // Seven rows is the largest case. With eight or more rows no branch runs, so the labels
        // keep their markup text and the cells keep their widths.
        if (ii == 7)
        {
            lblDeatil1.Text = dtA.Rows[0][0].ToString();
            lblDeatil2.Text = dtA.Rows[1][0].ToString();
            lblDeatil3.Text = dtA.Rows[2][0].ToString();
            lblDeatil4.Text = dtA.Rows[3][0].ToString();
            lblDeatil5.Text = dtA.Rows[4][0].ToString();
            lblDeatil6.Text = dtA.Rows[5][0].ToString();
            lblDeatil7.Text = dtA.Rows[6][0].ToString();
            if ((lblDeatil1.Text.Trim().Length > 10 && lblDeatil1.Text.Trim().Length <= 15) ||
                (lblDeatil2.Text.Trim().Length > 10 && lblDeatil2.Text.Trim().Length <= 15) ||
                (lblDeatil3.Text.Trim().Length > 10 && lblDeatil3.Text.Trim().Length <= 15) ||
                (lblDeatil4.Text.Trim().Length > 10 && lblDeatil4.Text.Trim().Length <= 15) ||
                (lblDeatil5.Text.Trim().Length > 10 && lblDeatil5.Text.Trim().Length <= 15) ||
                (lblDeatil6.Text.Trim().Length > 10 && lblDeatil6.Text.Trim().Length <= 15) ||
                (lblDeatil7.Text.Trim().Length > 10 && lblDeatil7.Text.Trim().Length <= 15))
            {
                tddetail1.Width = "220";
                tddetail2.Width = "220";
                tddetail3.Width = "220";
                tddetail4.Width = "220";
                tddetail5.Width = "220";
                tddetail6.Width = "220";
            }
            else
            {
                tddetail1.Width = "145";
                tddetail2.Width = "145";
                tddetail3.Width = "145";
                tddetail4.Width = "145";
                tddetail5.Width = "145";
                tddetail6.Width = "145";
            }

        }
        // The seven answer lists get width 240 whatever the row count.
        rdoAdvice1.Width = 240;
        rdoAdvice2.Width = 240;
        rdoAdvice3.Width = 240;
        rdoAdvice4.Width = 240;
        rdoAdvice5.Width = 240;
        rdoAdvice6.Width = 240;
        rdoAdvice7.Width = 240;
    }
    /// <summary>
    /// 设置 配送服务 购物环境 服务态度的值
    /// </summary>
    /// <param name="visitId"></param>
    public void SetRadioDefault(decimal visitId)
    {
        // Reads the visit through GetVisitInfos and fills the review form. With no rows nothing is
        // filled and isUpdate is not stored in ViewState, which btnSave_Click then reads as false.
        DataTable dtA = new DataTable();
        dtA = _rmVipVisitBll.GetVisitInfos(visitId);
        DataTable dtDetail = new DataTable();
        if (dtA.Rows.Count > 0)
        {
            // Convert.ToInt32 throws on a DBNull degree, and setting SelectedValue needs a
            // matching list item, so the row must carry degree values the lists contain.
            int satisfaction_degree1 = Convert.ToInt32(dtA.Rows[0]["satisfaction_degree_1"]);
            int satisfaction_degree2 = Convert.ToInt32(dtA.Rows[0]["satisfaction_degree_2"]);
            int satisfaction_degree3 = Convert.ToInt32(dtA.Rows[0]["satisfaction_degree_3"]);
            Radiodelivery.SelectedValue = satisfaction_degree1.ToString();
            Radioambient.SelectedValue = satisfaction_degree2.ToString();
            Radioattitude.SelectedValue = satisfaction_degree3.ToString();
            RadioWay.SelectedValue =  dtA.Rows[0]["visit_way"].ToString();


            SpName.InnerText = dtA.Rows[0]["vip_name"].ToString();
            Spcardid.InnerText = dtA.Rows[0]["card_id"].ToString();
            SpMobile.InnerText = dtA.Rows[0]["mobile"].ToString();
            SpSex.InnerText = dtA.Rows[0]["vip_sex"].ToString();
            SpBirthday.InnerText = dtA.Rows[0]["birthday"].ToString();
            SpBbBirthday.InnerText = dtA.Rows[0]["birthday"].ToString();
            SpAmount.InnerText = dtA.Rows[0]["consum_amt"].ToString();
            SpSealeDate.InnerText = dtA.Rows[0]["vip_date"].ToString();
            SpSalesman.InnerText = dtA.Rows[0]["sale_name"].ToString();
            txtvisit_content.Text = dtA.Rows[0]["visit_content"].ToString();

            Radostate.SelectedValue = dtA.Rows[0]["visit_status"].ToString();
            txt_acc.Text = dtA.Rows[0]["acc_num"].ToString();
            ucGift.objNo.Text = dtA.Rows[0]["gif_no"].ToString();
            ucGift.objName.Text = dtA.Rows[0]["memo"].ToString();
            // Status "1" makes UpdateVisitReview treat the save as new; any other status,
            // including empty, makes it an update.
            isUpdate = !dtA.Rows[0]["visit_status"].ToString().Equals("1");
            ViewState["isUpdate"] = isUpdate;
            flow_no = dtA.Rows[0]["flow_no"].ToString();
            // Copied into hidFlowNo so btnSave_Click can put flow_no into the entity on postback.
            this.hidFlowNo.Text = flow_no;
            // Status "2" locks the status, acc and gift inputs; any other status unlocks them.
            if (Radostate.SelectedValue == "2")
            {
                Radostate.Enabled = false;
                txt_acc.Enabled = false;
                ucGift.ctlEnabled = false;
            }
            else
            {
                Radostate.Enabled = true;
                txt_acc.Enabled = true;
                ucGift.ctlEnabled = true;
            }
        }
    }
    /// <summary>
    /// 设置满意度选项
    /// </summary>
    /// <param name="visitId"></param>
    public void SetRadio(decimal visitId)
    {
        // Fills the survey form from GetVisitInfos; at least one row is needed, and only the first
        // row is read.
        DataTable dtA = new DataTable();
        dtA = _rmVipVisitBll.GetVisitInfos(visitId);
        if (dtA.Rows.Count >= 1)
        {
            Span2.InnerText = dtA.Rows[0]["vip_name"].ToString();
            Span3.InnerText = dtA.Rows[0]["card_id"].ToString();
            Span4.InnerText = dtA.Rows[0]["mobile"].ToString();
            Span5.InnerText = dtA.Rows[0]["vip_sex"].ToString();
            Span6.InnerText = dtA.Rows[0]["birthday"].ToString();
            Span7.InnerText = dtA.Rows[0]["birthday"].ToString();
            Span8.InnerText = dtA.Rows[0]["consum_amt"].ToString();
            Span9.InnerText = dtA.Rows[0]["vip_date"].ToString();
            Span10.InnerText = dtA.Rows[0]["sale_name"].ToString();
            // As in SetRadioDefault, Convert.ToInt32 throws if the status or any degree column
            // holds DBNull.
            int visit_status = Convert.ToInt32(dtA.Rows[0]["visit_status"]);
            int satisfaction_degree1 = Convert.ToInt32(dtA.Rows[0]["satisfaction_degree_1"]);
            int satisfaction_degree2 = Convert.ToInt32(dtA.Rows[0]["satisfaction_degree_2"]);
            int satisfaction_degree3 = Convert.ToInt32(dtA.Rows[0]["satisfaction_degree_3"]);
            int satisfaction_degree4 = Convert.ToInt32(dtA.Rows[0]["satisfaction_degree_4"]);
            int satisfaction_degree5 = Convert.ToInt32(dtA.Rows[0]["satisfaction_degree_5"]);
            int satisfaction_degree6 = Convert.ToInt32(dtA.Rows[0]["satisfaction_degree_6"]);
            int satisfaction_degree7 = Convert.ToInt32(dtA.Rows[0]["satisfaction_degree_7"]);
            string visit_content = dtA.Rows[0]["visit_content"].ToString();
            string vip_name = dtA.Rows[0]["vip_name"].ToString();
            string card_id = dtA.Rows[0]["card_id"].ToString();
            // Status 1 to 3 selects item 0 to 2; any other value leaves the list's existing
            // selection.
            if (visit_status == 1)
            {
                rdoStatus.SelectedIndex = 0;
            }
            if (visit_status == 2)
            {
                rdoStatus.SelectedIndex = 1;
            }
            if (visit_status == 3)
            {
                rdoStatus.SelectedIndex = 2;
            }
            // Each degree from 1 to 4 selects answer index 0 to 3, e.g. degree 3 selects the third
            // answer; values outside 1 to 4 leave that list unchanged.
            if (satisfaction_degree1 == 1)
            {
                rdoAdvice1.SelectedIndex = 0;
            }
            if (satisfaction_degree1 == 2)
            {
                rdoAdvice1.SelectedIndex = 1;
            }
            if (satisfaction_degree1 == 3)
            {
                rdoAdvice1.SelectedIndex = 2;
            }
            if (satisfaction_degree1 == 4)
            {
                rdoAdvice1.SelectedIndex = 3;
            }
            if (satisfaction_degree2 == 1)
            {
                rdoAdvice2.SelectedIndex = 0;
            }
            if (satisfaction_degree2 == 2)
            {
                rdoAdvice2.SelectedIndex = 1;
            }
            if (satisfaction_degree2 == 3)
            {
                rdoAdvice2.SelectedIndex = 2;
            }
            if (satisfaction_degree2 == 4)
            {
                rdoAdvice2.SelectedIndex = 3;
            }
            if (satisfaction_degree3 == 1)
            {
                rdoAdvice3.SelectedIndex = 0;
            }
            if (satisfaction_degree3 == 2)
            {
                rdoAdvice3.SelectedIndex = 1;
            }
            if (satisfaction_degree3 == 3)
            {
                rdoAdvice3.SelectedIndex = 2;
            }
            if (satisfaction_degree3 == 4)
            {
                rdoAdvice3.SelectedIndex = 3;
            }
            if (satisfaction_degree4 == 1)
            {
                rdoAdvice4.SelectedIndex = 0;
            }
            if (satisfaction_degree4 == 2)
            {
                rdoAdvice4.SelectedIndex = 1;
            }
            if (satisfaction_degree4 == 3)
            {
                rdoAdvice4.SelectedIndex = 2;
            }
            if (satisfaction_degree4 == 4)
            {
                rdoAdvice4.SelectedIndex = 3;
            }
            if (satisfaction_degree5 == 1)
            {
                rdoAdvice5.SelectedIndex = 0;
            }
            if (satisfaction_degree5 == 2)
            {
                rdoAdvice5.SelectedIndex = 1;
            }
            if (satisfaction_degree5 == 3)
            {
                rdoAdvice5.SelectedIndex = 2;
            }
            if (satisfaction_degree5 == 4)
            {
                rdoAdvice5.SelectedIndex = 3;
            }
            if (satisfaction_degree6 == 1)
            {
                rdoAdvice6.SelectedIndex = 0;
            }
            if (satisfaction_degree6 == 2)
            {
                rdoAdvice6.SelectedIndex = 1;
            }
            if (satisfaction_degree6 == 3)
            {
                rdoAdvice6.SelectedIndex = 2;
            }
            if (satisfaction_degree6 == 4)
            {
                rdoAdvice6.SelectedIndex = 3;
            }
            if (satisfaction_degree7 == 1)
            {
                rdoAdvice7.SelectedIndex = 0;
            }
            if (satisfaction_degree7 == 2)
            {
                rdoAdvice7.SelectedIndex = 1;
            }
            if (satisfaction_degree7 == 3)
            {
                rdoAdvice7.SelectedIndex = 2;
            }
            if (satisfaction_degree7 == 4)
            {
                rdoAdvice7.SelectedIndex = 3;
            }
            txtConent.Text = visit_content;
            // Name and card id are HTML-encoded because InnerHtml writes raw markup; the spans
            // above use InnerText, which encodes on its own.
            txtShow.InnerHtml = HttpUtility.HtmlEncode(vip_name) + " (" + HttpUtility.HtmlEncode(card_id) + ")";
        }
    }

   private Dictionary<string, string> GetConditions()
   {
       // Builds the filter dictionary for GetVisitSale: optional begindate and enddate, visit_id,
       // the data-grant keys, and the branch and area context values.
       Dictionary<string, string> dicPara = new Dictionary<string, string>();
       if (!string.IsNullOrEmpty(beginDate))
           dicPara.Add("begindate", beginDate);
       if (!string.IsNullOrEmpty(endDate))
           dicPara.Add("enddate", endDate);
       // A decimal's text is never empty, so visit_id is always sent, as "0" when the page had no
       // visitId.
       if (!string.IsNullOrEmpty(visit_id.ToString()))
           dicPara.Add("visit_id", visit_id.ToString());

       // GetDataGrantConditions adds its keys through ref. Dictionary.Add throws on a duplicate
       // key, so it must not add any key that is set after it.
       this.GetDataGrantConditions(ref dicPara);

       // Falls back to "0" when the system value is absent.
       string vip_otherbranch_qty = PubClass.GetSystemValue("vip_otherbranch_qty", "0");
       dicPara.Add("vip_otherbranch_qty", vip_otherbranch_qty);
       dicPara.Add("LoginBranchNo", GVar.LoginBranchNo);
       dicPara.Add("VipManageByArea", VipManageByArea);
       // The boolean is sent as "1" or "0" so every value in the dictionary is text.
       dicPara.Add("IsAreaOper", GVar.IsAreaOper ? "1" : "0");
       dicPara.Add("CBranchAearNo", GVar.CBranchAearNo);
       dicPara.Add("TradeType", GVar.TradeType);
       return dicPara;
   }

    #region 查询

    /// <summary>
    /// Default id used until a Refreshid query value replaces it on first load. After that the id
    /// lives in hidRefreshid, because this field resets on every request.
    /// </summary>
    private string Refreshid = "noRefreshid";
    /// <summary>
    /// 绑定列表
    /// </summary>
    public void gvVisitSale_Bind()
    {
        //加载列
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvVisitSale);
        //设置参数
        PagingBase pb = ColumnsSetting.GetPagingModel(this.gvVisitSale);
        // The column settings above need a menuId request value, because Trim on a missing one
        // throws. The grid's paging model goes to GetVisitSale with the filters and comes back to
        // be written into the grid, so page position and results travel together.
        pb = _rmVipVisitBll.GetVisitSale(pb, GetConditions());
        ColumnsSetting.SetPagingModel(pb, this.gvVisitSale);

        // Keeps the sales tab open after binding.
        BasePage.RegisterJs2("ss", "TabShowDiv('divBlock2','btnVipSale');", this.Page);
        hidSelectID.Text = "2";
    }



    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Switches back to the survey tab before the window closes.
        RegisterJs("TabShowDiv('divBlock1','btnVisitReg');", this.Page);
        hidSelectID.Text = "1";
        // Closes the window and clicks the element in the opener's form named by hidRefreshid,
        // passing the id as an encoded JavaScript string. If that fails, for example when the
        // element or dialogArguments is missing, the opener reloads its own address with a random
        // filter value appended.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW",
  "<script> window.close();" +
  "try{window.dialogArguments.aspnetForm[" + HttpUtility.JavaScriptStringEncode(hidRefreshid.Value, true) + "].click();}catch(e){window.dialogArguments.location.href = window.dialogArguments.location.href  + '?filter='+Math.random();}" +
  "</script>",
  false);
    }

    #endregion


}
