/*
 * Copies stock-quantity settings from one storage location to another: the save handler reads both
 * location numbers from the two picker controls, checks that the source has stock rows, has the
 * business layer copy them, then clears both pickers.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using EVMETOR.ISHOP4.BLL;
using System.Data;

public class ProCode_Bas_StockageCopy : BasePage
{
    protected UpdatePanel UpdatePanel1;
    protected Controls_UCItemPlace txtBaseItemPlace;
    protected Controls_UCItemPlace txtTargetItemPlace;
    protected Button btnSave;

    BDPlaceItemInfoBll _objPlaceItenInfo=new BDPlaceItemInfoBll ();
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        string BaseNo = txtBaseItemPlace.objNo.Text.ToString().Trim();
        string TargeNo = txtTargetItemPlace.objNo.Text.ToString().Trim();
        // Both numbers are trimmed first, so whitespace-only input counts as missing.
        if (string.IsNullOrEmpty(BaseNo) || string.IsNullOrEmpty(TargeNo))
        {
            Alert("请选择原库位和目标库位！", this.Page);
            return;
        }
        DataTable dt = _objPlaceItenInfo.GetPlaceStockInfo(BaseNo);
        // An empty source stops the copy before any call touches the target.
        if (dt.Rows.Count == 0)
        {
            Alert("原库位中不存在商品存量指标，请重新选择！", this.Page);
            return;
        }
        _objPlaceItenInfo.CopyPlaceStockInfo(BaseNo, TargeNo);
        Alert("复制成功！", this.Page);
        // Each picker's number, name and display text are reset, but only after the copy call
        // returns without throwing.
        txtBaseItemPlace.objTextShow.Text = "";
        txtBaseItemPlace.objNo.Text = "";
        txtBaseItemPlace.objName.Text = "";
        txtTargetItemPlace.objNo.Text = "";
        txtTargetItemPlace.objName.Text = "";
        txtTargetItemPlace.objTextShow.Text = "";
    }


}
