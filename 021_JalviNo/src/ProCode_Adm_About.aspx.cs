/*
 * Fills the About page's labels on first load only. The POS executable's version is read from the
 * file's Comments field, and the database version from system settings, switching to a separate
 * gray version when the upgrade-management setting is on. Licence details come from the global
 * lock-user array; when the global lock key is still blank, lock grant info is fetched first and
 * the key plus a tab-joined message are stored in global state before the labels are filled.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalviNo.CalteNo.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using System.IO;
using System.Diagnostics;
using EVMETOR.ISHOP4.MODEL;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Adm_About : BasePage
{
    protected global::System.Web.UI.WebControls.Label lblVersion;
    protected global::System.Web.UI.WebControls.Label lblPOSVersion;
    protected global::System.Web.UI.WebControls.Label lblPOSBuild;
    protected global::System.Web.UI.WebControls.Label lblUser;
    protected global::System.Web.UI.WebControls.Label lblSiteNumber;
    protected global::System.Web.UI.WebControls.Label lblDogNumber;
    protected global::System.Web.UI.WebControls.Label lblRegDate;
    protected global::System.Web.UI.WebControls.Label lblCustom;
    protected global::System.Web.UI.WebControls.Label lblArea;

    /// <summary>
    /// Joined with _posName and mapped to a physical path to locate the POS executable whose
    /// version is shown.
    /// </summary>
    private string _dicPath = "../../POS/POSUpdate4.0/";
    private string _posName = "JalviNo.CalteNo.Pos.exe";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitInfo();
        }
    }

    protected void InitInfo()
    {
        FileInfo fi = new FileInfo(Server.MapPath(_dicPath + _posName));
        if (fi.Exists)
        {
            // The error text is set first and stays whenever the executable's Comments field is
            // blank after trimming.
            this.lblPOSVersion.Text = "获取版本号出错!";
            FileVersionInfo vi = FileVersionInfo.GetVersionInfo(Server.MapPath(_dicPath + _posName));
            if (SIString.TryStr(vi.Comments).Trim() != string.Empty)
            {
                this.lblPOSVersion.Text = SIString.TryStr(vi.Comments).Trim();
            }
        }
        string ver = CommonBLL.GetSystemValue("DataBase_Version", "版本错误");
        string pos_man_path_sub = CommonBLL.GetSystemValue("pos_upgrade_manage_func", "0|0");
        if (!string.IsNullOrEmpty(pos_man_path_sub))
        {
            // Gray version applies when the setting is exactly "1", or contains "|" and starts
            // with "1", e.g. "1|0"; the default "0|0" keeps the normal version. If
            // DataBase_Version_Gray is missing, the fallback is the normal version with "*"
            // appended.
            if (pos_man_path_sub.Equals("1") || (pos_man_path_sub.IndexOf("|") > -1 && pos_man_path_sub.StartsWith("1")))
            {
                ver = CommonBLL.GetSystemValue("DataBase_Version_Gray", ver + "*");
            }
        }
        this.lblVersion.Text = ver;
        // Indexes 0, 1, 2, 4 and 6 are read below, so at least seven entries are required; index 7
        // is read only when present.
        if (GVar.ArrLockUser.Length >= 7)
        {
            this.lblUser.Text = GVar.ArrLockUser[0].ToString();
            //修改锁控参数
            if (GVar.LockKey.Trim() == "")
            {
                string strErrMsg = "";
                LockOperResult<LockGrantResultData> data = null;
                int r = LockOper.GrantInfoSoftV2(GVar.OperId, GVar.LoginBranchNo, LockOper.GrantInfoSoftIdJalviNo, ref data, ref strErrMsg);
                // The global key and message are updated only on a zero return plus a Success code
                // with data; otherwise the key stays blank and the dog number label shows empty.
                if (r == 0 && data.Code == LockOperResultCode.Success && data.Data != null)
                {
                    GVar.LockKey = 	data.Data.LockNo;
                    GVar.LockUserMessage = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}"
                        , data.Data.Customer, data.Data.Agent, data.Data.Area, data.Data.PurchaseDate, data.Data.RegisterDate, "", data.Data.ClientNumber, data.Data.BranchNumber);
                }
            }
            
            int allNumber = 0;
            int branchNumber = 0;
            // An unparsable entry leaves the count at 0, which skips the site-number label below.
            int.TryParse(GVar.ArrLockUser[6].ToString(), out allNumber);
            if (GVar.ArrLockUser.Length > 7)
            {
                int.TryParse(GVar.ArrLockUser[7].ToString(), out branchNumber);
            }
            if (allNumber != 0)
            {
                // Example: allNumber 10 and branchNumber 3 show 7 headquarters points and 3 store
                // points; with no index 7, every point counts as headquarters.
                this.lblSiteNumber.Text = "总部" + (allNumber - branchNumber) + "个点,门店" + branchNumber + "个点";
            }
            this.lblDogNumber.Text = GVar.LockKey.Trim();
            this.lblRegDate.Text = GVar.ArrLockUser[4].ToString();
            this.lblCustom.Text = GVar.ArrLockUser[1].ToString();
            if (!string.IsNullOrWhiteSpace(GVar.ArrLockUser[1].ToString()))
            {
                // Customer text such as "[A]Shop" is split on ']' and the second piece "Shop" is
                // shown; without ']' the whole value set above stays.
                string[] custStrArr = GVar.ArrLockUser[1].ToString().Split(']');
                if (custStrArr != null && custStrArr.Length > 1)
                {
                    this.lblCustom.Text = custStrArr[1];
                }
            }
            this.lblArea.Text = GVar.ArrLockUser[2].ToString();
        }
    }
}
