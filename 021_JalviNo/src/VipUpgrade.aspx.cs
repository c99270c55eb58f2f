/*
 * Maintains the member-type upgrade rules. The site-wide upgrade mode and its extra flags are
 * stored as system values, and per-type thresholds are saved through RMVipTypeBll. Page_Load reads
 * the stored values into the controls and calls rdoUpgrade_SelectedChanged directly, so only the
 * inputs for the stored mode are enabled. btnOK_Click writes the mode and the flags that apply to
 * it. When the mode's threshold box is filled, it maps the entered values onto two threshold
 * arguments, checks them against other types in the same branch class and saves them, and the grid
 * is then refreshed through gvList.DataTableBing.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;

/// <summary>
/// 会员升级设置
/// </summary>
public partial class ProCode_Vip_VipUpgrade : BasePage
{
    private readonly RMVipTypeBll bll = new RMVipTypeBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            txtjifen.Attributes.Add("onblur", "checkObject(this,1);"); //客户端  数据类型 数值
            txtxiaofei.Attributes.Add("onblur", "checkObject(this,1);");//客户端  数据类型 数值
            txtNowacc.Attributes.Add("onblur", "checkObject(this,1);");//客户端  数据类型 数值
            txtNowSav.Attributes.Add("onblur", "checkObject(this,1);");//客户端  数据类型 数值
            txtDataMonth.Attributes.Add("onblur", "checkObject(this,27);"); //客户端  数据类型 整数

            SetData();
            // The mode defaults to "0" when nothing is stored. The handler is then called by hand,
            // because setting SelectedValue in code raises no change event.
            rdoUpgrade.SelectedValue = PubClass.GetSystemValue("pos_vip_uptype", "0");
            rdoUpgrade_SelectedChanged(rdoUpgrade, null);
            // The rule is stored as flag/months: "1/6" checks chkData and puts 6 in txtDataMonth,
            // while a value that does not split into exactly two parts leaves both controls
            // unchanged.
            string spname = PubClass.GetSystemValue("pos_vip_up_rule", "0/0");
            //针对升级操作过程的独立参数
            if (!string.IsNullOrEmpty(spname))
            {
                string[] info = spname.Split('/');
                if (info != null && info.Length == 2)
                {
                    if (info[0] == "1")
                    {
                        chkData.Checked = true;
                    }
                    txtDataMonth.Text = info[1];
                }
            }

            //降级参数，默认都为否
            string downtype = PubClass.GetSystemValue("pos_vip_downtype", "0");
            // Each of the three downgrade options is checked only when its stored value is exactly
            // "1"; any other value leaves its box unchecked.
            if (downtype == "1")
            {
                chkUpdate.Checked = true;
            }

            string plustype = PubClass.GetSystemValue("pos_plus_downtype", "0");
            if (plustype == "1")
            {
                chkPlus.Checked = true;
            }

            string jctype = PubClass.GetSystemValue("pos_jc_downtype", "0");
            if (jctype == "1")
            {
                chkJC.Checked = true;
            }
        }
        // Registered on every request, postbacks included.
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvList', 'SheetDetailDiv')", this.Page);
    }

    protected void SetData()
    {
        this.gvList.DataTableBing();
    }

    protected void gvList_Bind()
    {
        // Reads the grid's paging state, lets GetUpgradeAll fill it, then writes the result back
        // to gvList.
        EVMETOR.ISHOP4.MODEL.PagingBase pagemodel = ColumnsSetting.GetPagingModel(this.gvList);

        bll.GetUpgradeAll(pagemodel);

        ColumnsSetting.SetPagingModel(pagemodel, gvList);  //把pagemodel更新到gvList
    }

    /// <summary>
    /// 通用 绑定数据到网格
    /// </summary>
    /// <param name="pageModel"></param>
    /// <returns></returns>
    private EVMETOR.ISHOP4.MODEL.PagingBase DataBindGridView(EVMETOR.ISHOP4.MODEL.PagingBase pageModel)
    {
        // pageModel is changed in place and returned. Because getdata adds a row to an empty list,
        // the condition holds whenever getdata returns, and an empty list yields one blank row and
        // a RowCount of 1.
        EVMETOR.ISHOP4.MODEL.PagingBase pagemodel = pageModel;
        DataTable dt = getdata();
        if (dt != null && dt.Rows.Count > 0)
        {
            pagemodel.ResultDt = dt;
            pagemodel.RowCount = dt.Rows.Count;
        }
        return pagemodel;
    }

    protected void btnOK_Click(object sender, EventArgs e)
    {
        // Every input is read up front; which ones matter depends on the mode in upgradestyle.
        string sId = GVar.OperId;
        string vipTypeNo = txtTypeID.Text.Trim();
        string jifen = txtjifen.Text.Trim();
        string vipNowAcc = txtNowacc.Text.Trim();
        string xiaofei = txtxiaofei.Text.Trim();
        string upgradestyle = rdoUpgrade.SelectedValue;
        string downstyle = chkUpdate.Checked ? "1" : "0";

        //新单次消费, 新剩余金额
        string singleAmt = txtsingle.Text.Trim();
        string saveAmt = txtSaveAmt.Text.Trim();
        string newSav = txtNowSav.Text.Trim();
        string plusdown = chkPlus.Checked ? "1" : "0";

        // The mode is saved before any validation, so it persists even when the threshold save
        // below is refused.
        PubClass.SetSystemValue("pos_vip_uptype", upgradestyle);

        string jcdownstyle = chkJC.Checked ? "1" : "0"; ;

        // The months rule and the two extra downgrade flags are saved only in mode "1", the one
        // mode in which rdoUpgrade_SelectedChanged enables their controls.
        if (upgradestyle == "1")
        {
            string rule = (chkData.Checked ? "1" : "0") + "/" + txtDataMonth.Text.Trim();
            PubClass.SetSystemValue("pos_vip_up_rule", rule);

            PubClass.SetSystemValue("pos_plus_downtype", plusdown);
            PubClass.SetSystemValue("pos_jc_downtype", jcdownstyle);
        }
        // The downgrade flag is written only for modes 1, 2 and 3.
        if (upgradestyle == "1" || upgradestyle == "2" || upgradestyle == "3")
        {
            PubClass.SetSystemValue("pos_vip_downtype", downstyle);
        }

        // Modes 0 to 3 need their own threshold box filled; any other mode, such as 4 or 6, always
        // counts as having a range.
        bool hasRange = true;
        if (upgradestyle == "0" && jifen == "") hasRange = false;
        if (upgradestyle == "1" && xiaofei == "") hasRange = false;
        if (upgradestyle == "2" && vipNowAcc == "") hasRange = false;
        if (upgradestyle == "3" && newSav == "") hasRange = false;

        if (hasRange)
        {
            //防止相同区域不同会员等级存在相同的阶段
            var branchClsNo = hidBranchClsNo.Text.Trim();
            // Only two threshold values go to the store: modes 2 and 3 pass their amount in place
            // of jifen, and modes 4 and 6 pass theirs in place of xiaofei. For example, mode 3
            // with newSav 500 sends 500 as jifen along with the untouched xiaofei text.
            if (upgradestyle == "2")
            {
                jifen = vipNowAcc;
            }
            if (upgradestyle == "3")
            {
                jifen = newSav;
            }
            else if (upgradestyle == "4")
            {
                xiaofei = singleAmt;
            }
            else if (upgradestyle == "6")
            {
                xiaofei = saveAmt;
            }
            // A true result lets the update go ahead. False is reported as another member type in
            // the same area already using the same points or spending, and the save is refused.
            bool hasSameRang = bll.UpdateVipUpgradeExit(vipTypeNo.Trim(), upgradestyle, jifen, xiaofei, branchClsNo);
            if (hasSameRang)
            {
                int result = 0;
                // A positive count refreshes the grid, clears OPState and reports success; zero or
                // less reports failure.
                result = bll.UpdateVipUpgrade(vipTypeNo, jifen, xiaofei, sId, upgradestyle, downstyle);
                if (result > 0)
                {
                    SetData();
                    OPState.Text = "";
                    Alert("保存成功", this);
                    return;
                }
                else
                {
                    Alert("保存失败", this);
                    return;
                }
            }
            else
            {
                Alert("相同区域不同会员等级不能存在相同的积分或消费额！", this);
                return;
            }
        }

        // Reached only when the mode's threshold box was empty. The system values are already
        // written, so the grid is refreshed and success is shown without updating any member type.
        SetData();
        OPState.Text = "";
        Alert("保存成功", this);
    }

    private DataTable getdata()
    {

        DataTable objdt = bll.GetUpgradeList();
        // An empty list gets one blank row added before it is returned.
        if (objdt.Rows.Count <= 0)
        {
            objdt.Rows.Add(objdt.NewRow());
        }
        return objdt;
    }

    protected void rdoUpgrade_SelectedChanged(object sender, EventArgs e)
    {
        // sender is cast directly, so the caller must pass the RadioButtonList itself. Page_Load
        // passes rdoUpgrade with a null EventArgs, which is never read.
        RadioButtonList rdo = (RadioButtonList)sender;
        if (rdo != null)
        {
            // These four controls apply only to mode 1. They are disabled first, and only the
            // final else branch turns them back on.
            chkData.Enabled = false;
            txtDataMonth.Enabled = false;
            chkPlus.Enabled = false;
            chkJC.Enabled = false;
            // Each mode enables only its own threshold box. chkUpdate is enabled for modes 1, 2
            // and 3 and disabled for 0, 4 and 6.
            if (rdo.SelectedValue == "0")
            {
                //积分升级
                txtjifen.Enabled = true;
                txtNowacc.Enabled = false;
                chkUpdate.Enabled = false;
                txtxiaofei.Enabled = false;

                //剩余金额
                txtNowSav.Enabled = false;
                txtsingle.Enabled = false;
                txtSaveAmt.Enabled = false;

                this.lbShowTip.Text = "（说明：所有会员类别按累计积分升级）";
            }
            else
            {
                if (rdo.SelectedValue == "2")
                {
                    txtjifen.Enabled = false;
                    txtxiaofei.Enabled = false;
                    chkUpdate.Enabled = true;
                    txtNowacc.Enabled = true;

                    //剩余金额
                    txtNowSav.Enabled = false;
                    txtsingle.Enabled = false;
                    txtSaveAmt.Enabled = false;
                    this.lbShowTip.Text = "（说明：所有会员类别按剩余积分升级）";
                }
                    //又增了两个升级方式
                else if (rdo.SelectedValue == "3")
                {
                    txtjifen.Enabled = false;
                    txtxiaofei.Enabled = false;
                    chkUpdate.Enabled = true;
                    txtNowacc.Enabled = false;

                    //剩余金额
                    txtNowSav.Enabled = true;
                    txtsingle.Enabled = false;
                    txtSaveAmt.Enabled = false;
                    this.lbShowTip.Text = "（说明：所有会员类别按剩余金额升级）";
                }
                else if (rdo.SelectedValue == "4")
                {
                    txtjifen.Enabled = false;
                    txtxiaofei.Enabled = false;
                    chkUpdate.Enabled = false;
                    txtNowacc.Enabled = false;

                    //剩余金额
                    txtNowSav.Enabled = false;
                    //单次充值金额
                    txtsingle.Enabled = true;
                    txtSaveAmt.Enabled = false;

                    this.lbShowTip.Text = "（说明：所有会员类别按单次充值金额升级）";
                }
                else if (rdo.SelectedValue == "6")
                {
                    txtjifen.Enabled = false;
                    txtxiaofei.Enabled = false;
                    chkUpdate.Enabled = false;
                    txtNowacc.Enabled = false;

                    //剩余金额
                    txtNowSav.Enabled = false;
                    txtsingle.Enabled = false;
                    //累计充值金额
                    txtSaveAmt.Enabled = true;

                    this.lbShowTip.Text = "（说明：所有会员类别按累计充值金额升级）";
                }
                else
                {
                    // Mode 1, and any value not matched above, lands here: it enables the spending
                    // box, chkUpdate and the four mode-1 controls.
                    txtjifen.Enabled = false;
                    txtxiaofei.Enabled = true;
                    txtNowacc.Enabled = false;
                    txtsingle.Enabled = false;
                    txtSaveAmt.Enabled = false;
                    //剩余金额
                    txtNowSav.Enabled = false;

                    chkUpdate.Enabled = true;

                    chkData.Enabled = true;
                    txtDataMonth.Enabled = true;
                    chkPlus.Enabled = true;
                    chkJC.Enabled = true;

                    this.lbShowTip.Text = "（说明：所有会员类别按消费额升级）";
                }
            }
        }
    }
}
