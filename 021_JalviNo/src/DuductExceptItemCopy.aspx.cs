/*
 * Copies the source branch's commission exclusion settings to another branch chosen on the page,
 * optionally filtered by class and brand. The source number arrives once in the query string and
 * is kept in ViewState so it survives postbacks. The save handler checks the target before calling
 * ExceptSetCopy and reports the outcome with alerts.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 不计提成商品复制: the goods kept out of commission in the branch (branch_no) are kept out in the chosen branch too.
/// </summary>
public partial class ProCode_Rtm_DuductExceptItemCopy : BasePage
{
    EVMETOR.ISHOP4.BLL.RMDuductItemBll _objDuductItemBll = new EVMETOR.ISHOP4.BLL.RMDuductItemBll();

    protected Controls_UCBranchNo ucWarehouse;
    protected Controls_UCBaseCode txtItemCls;
    protected Controls_UCBaseCode txtItemBrand;
    protected Button btnSave;
    protected Button btnClose;

    /// <summary>
    /// 分店编码
    /// </summary>
    public string BranchNo
    {
        get
        {
            // If the first request carried no branch_no, this stays "".
            if (this.ViewState["branch_no"] == null)
            {
                return "";
            }
            return this.ViewState["branch_no"].ToString();
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The query string is read only on the first request; later postbacks rely on the
            // ViewState copy.
            if (Request.QueryString["branch_no"] != null)
            {
                this.ViewState["branch_no"] = Request.QueryString["branch_no"];
            }
        }
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            string _branchNo = ucWarehouse.objNo.Text.Trim();//店仓编号
            if (string.IsNullOrEmpty(_branchNo))
            {
                Alert("请选择机构!", this.Page);
                return;
            }
            // A copy onto the source branch itself is refused before any data call.
            if (_branchNo == BranchNo)
            {
                Alert("被复制的分店与复制的分店不能相同!", this.Page);
                return;
            }
            int flag = _objDuductItemBll.ExceptSetCopy(BranchNo, _branchNo, txtItemCls.objNo.Text.Trim(), txtItemBrand.objNo.Text.Trim());
            // A positive count means rows were copied; zero or less leads to the nothing-copied
            // message.
            if (flag > 0)
            {
                Alert("复制成功!", this.Page);
            }
            else
            {
                Alert("没有符合条件的数据被复制!", this.Page);
            }
        }
        catch (Exception ex)
        {
            // Any exception, from the inputs or from the copy, is shown with its message instead
            // of failing the page.
            Alert("复制失败!原因：" + ex.Message, this.Page);
        }
    }

    /// <summary>
    /// 窗口关闭按钮事件
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Calls ExecFun on the parent window before closing it.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> parent.ExecFun();parent.close();</script>", false);
    }
}
