/*
 * Serves the modal dialog opened from the tax-code list. On first load it prefills the item number
 * and tax code from the mapping for the item_no in the query string. On save it validates both
 * fields and checks that the item exists in the item master. It then updates the mapping if one
 * exists or inserts a new one, reporting success through an alert script.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using EVMETOR.WebControl;

/// <summary>
/// 税收编码编辑
/// </summary>
public partial class ProCode_Bas_ItemTaxNoInput : BasePage
{
    BDItemInfoBll itemInfoBLL = new BDItemInfoBll();
    BDItemTaxBll _objBDItemTaxBll = new BDItemTaxBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A missing item_no query value makes ToString throw. The empty catch then leaves the
            // form blank, the same as a new entry.
            if (!this.IsPostBack)
            {
                string item = Request.QueryString["item_no"].ToString();
                SetForm(item);
            }
        }
        catch (Exception)
        {
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            //货号
            string item_no = txtitem_no.Text.Trim();
            //税收编码
            string tax_no = txttax_no.Text.Trim();
            // Both fields are trimmed first, so whitespace-only input is rejected.
            if (string.IsNullOrWhiteSpace(item_no))
            {
                Alert("请选择货号!", Page);
                return;
            }
            if (string.IsNullOrWhiteSpace(tax_no))
            {
                Alert("请填写税收分类编号!", Page);
                return;
            }
            //检查货号是否存在
            if (!itemInfoBLL.Exists(item_no))
            {
                Alert("货号不存在或者无效!", Page);
                return;
            }

            t_bd_item_tax model = new t_bd_item_tax
            {
                item_no = item_no,
                tax_no = tax_no,
                oper_date = System.DateTime.Now,
            };
            // Exists chooses between Update and Insert, so one dialog serves both add and edit.
            // Each must report exactly one affected row; any other count shows the failure alert.
            if (_objBDItemTaxBll.Exists(item_no))
            {
                //更新信息
                if (_objBDItemTaxBll.Update(model) != 1)
                {
                    Alert("保存失败!", Page);
                    return;
                }
            }
            else
            {
                //添加信息
                if (_objBDItemTaxBll.Insert(model) != 1)
                {
                    Alert("保存失败!", Page);
                    return;
                }
            }
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "popscript", "<script>alert('保存成功!');</script>", false);
        }
        catch (Exception)
        {
            Alert("保存失败!", Page);
        }
    }

    /// <summary>
    /// 填充表单
    /// </summary>
    /// <param name="entity"></param>
    private void SetForm(t_bd_item_tax entity)
    {
        try
        {
            // A null model leaves both boxes unchanged.
            if (entity != null)
            {
                txtitem_no.Text = entity.item_no;
                txttax_no.Text = entity.tax_no;
            };
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 填充表单通过id查询条件
    /// </summary>
    /// <param name="itemNo"></param>
    private void SetForm(string itemNo)
    {
        try
        {
            // An empty item number, as passed when nothing is selected in the list, skips the
            // lookup. Otherwise only the first returned row is used, and a DBNull column becomes
            // an empty string through ToString.
            if (!string.IsNullOrEmpty(itemNo))
            {
                DataTable dt = _objBDItemTaxBll.Select(itemNo);
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["item_no"] != null)
                    {
                        txtitem_no.Text = dt.Rows[0]["item_no"].ToString();
                    }
                    if (dt.Rows[0]["tax_no"] != null)
                    {
                        txttax_no.Text = dt.Rows[0]["tax_no"].ToString();
                    }
                }
            };
        }
        catch (Exception)
        {
        }
    }
}
