/*
 * Shows the account-to-amount rule list from RMVipSaveSetBll in grid gv1, binding only on the
 * first load after the general column settings are applied.
 */
using System;
using System.Data;
using EVMETOR.ISHOP4.BLL;

public partial class ProCode_Vip_VipAcc2SavAmtRules : BasePage
{
    private readonly RMVipSaveSetBll _objVipSaveSetBll = new RMVipSaveSetBll();

    #region 页面加载

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ColumnsSetting.SetGeneralColunms(gv1);
            BindingGv();
        }
    }

    private void BindingGv()
    {
        DataTable dt = _objVipSaveSetBll.GetAcctoAmtList();
        // An empty result gets one blank row so the grid has a row to render. A null table skips
        // this step and is bound as is.
        if (dt != null && dt.Rows.Count < 1)
        {
            dt.Rows.Add(dt.NewRow());
        }
        gv1.DataSource = dt;
        gv1.DataBind();
    }

    #endregion
}
