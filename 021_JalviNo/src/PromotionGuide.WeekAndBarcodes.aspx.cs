/*
 * Keeps a seven-day checkbox list in sync with a seven-character mask of "0"/"1" characters, and
 * merges comma-separated barcodes into the batch grid for the current hiditemo item. The full
 * barcode list for all items is kept as JSON in hidrowdata between postbacks. The click handler
 * filters out barcodes already in the grid and appends the rest to that list. GetBarcodeDataSource
 * then rebuilds the grid table from the list.
 */
using Newtonsoft.Json;
using EVMETOR.Common;
using EVMETOR.Common.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.WEBSERVICE;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// Position i of the mask drives cblWeek item i, and any character other than "0" selects it.
    /// Null, empty or wrong-length input falls back to "1111111", which selects all seven. For
    /// example, "1010100" selects items 0, 2 and 4.
    /// </summary>
    private void SetWeek(string strWeek)
    {
        if (string.IsNullOrEmpty(strWeek))
        {
            strWeek = "1111111";
        }
        if (strWeek.Length != 7)
        {
            strWeek = "1111111";
        }

        for (int i = 0; i < 7; i++)
        {
            if (strWeek.Substring(i, 1) == "0")
            {
                cblWeek.Items[i].Selected = false;
            }
            else
            {
                cblWeek.Items[i].Selected = true;
            }
        }
    }
    /// <summary>
    /// Builds the mask back from the first seven items, so a mask made only of 0 and 1 survives a
    /// round trip through SetWeek unchanged.
    /// </summary>
    private string GetWeek()
    {
        string strWeek = string.Empty;
        for (int i = 0; i < 7; i++)
        {
            if (cblWeek.Items[i].Selected)
            {
                strWeek += "1";
            }
            else
            {
                strWeek += "0";
            }
        }
        return strWeek;
    }

    public void hidbtnBarcodeSelects_Click(object sender, EventArgs e)
    {
        try
        {
            LogHelper.WriteLog("Promotion", "hidbtnBarcodeSelects_Click begin");
            LogHelper.WriteLog("Promotion", string.Format("MasterModel.rule_no={0}", MasterModel.rule_no));

            //处理商品数据
            #region
            string Barcodes = hidBarcodes.Text.Trim();
            if (Barcodes == string.Empty)
            {
                return;
            }
            string[] Barcode = Barcodes.Split(new char[] { ',' });

            #region//判断条码是否已录入
            string bdata = "";
            if (!IsRightToUpdate)
            {
                Alert("当前状态下不能编辑明细！", this.Page);
                return;
            }
            // A barcode is skipped when the grid already has a row with the same barcode and the
            // same hiditemo item. Each kept barcode is followed by a comma, so splitting bdata
            // below leaves a final empty entry.
            foreach (string A in Barcode)
            {
                bool x = true;
                foreach (System.Data.DataRow B in Gridbatch.DtSource.Rows)
                {
                    if (B["item_barcode"].ToString().Trim() == A && B["item_no"].ToString().Trim() == hiditemo.Text.Trim())
                    {
                        x = false;
                        break;
                    }
                }
                if (x)
                {
                    bdata += A + ",";
                }
            }
            #endregion


            string[] newBarcodes = bdata.Split(new char[] { ',' });
            //改为使用bardata转换后的datatable数据
            List<barcodemodel> pbarcodelist = JsonConvert.DeserializeObject<List<barcodemodel>>(hidrowdata.Text);
            foreach (string item in newBarcodes)
            {
                barcodemodel barcodeModel = new barcodemodel();
                barcodeModel.item_no = hiditemo.Text;
                barcodeModel.rule_val = item;
                pbarcodelist.Add(barcodeModel);
            }

            DataTable barcodeTable = GetBarcodeDataSource(pbarcodelist);
            hidrowdata.Text = JsonConvert.SerializeObject(pbarcodelist);

            //重新绑定Gridview
            Gridbatch.DataSource = barcodeTable;
            #region//去空记录
            // Drops rows with a blank barcode, such as the one from the trailing comma. Setting i
            // to -1 restarts the scan at row 0 after each removal, so the row that shifts into
            // index i is still checked.
            for (int i = 0; i < Gridbatch.DtSource.Rows.Count; i++)
            {
                if (SIString.TryStr(Gridbatch.DtSource.Rows[i]["item_barcode"]).Trim() == string.Empty)
                {
                    Gridbatch.DtSource.Rows.RemoveAt(i);
                    i = -1;
                }
            }
            #endregion
            
            Gridbatch.DataTableBing();
            #endregion

        }
        catch (Exception E)
        {
            // The exception is logged as JSON and rethrown, and the finally block writes its end
            // marker either way.
            string mags = JsonConvert.SerializeObject(E);
            LogHelper.WriteLog("Promotion", mags);
            throw E;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "hidbtnSelects_Click end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    /// <summary>
    /// Clears the grid's own DtSource and refills it in place. It keeps only entries whose trimmed
    /// item_no matches hiditemo and numbers them from 1 in row_id. For example, entries for items
    /// A, B and A, with A current, get row_ids "1" and "2".
    /// </summary>
    public DataTable GetBarcodeDataSource(List<barcodemodel> list)
    {
        DataTable barcodeTable = Gridbatch.DtSource;
        barcodeTable.Clear();
        int sindex = 1;
        foreach (barcodemodel temp in list)
        {
            if (temp.item_no.Trim() == hiditemo.Text.Trim())
            {
                DataRow rw = Gridbatch.DtSource.NewRow();
                rw["row_id"] = SIString.TryStr(sindex);
                rw["item_barcode"] = temp.rule_val;
                rw["item_no"] = temp.item_no;
                barcodeTable.Rows.Add(rw);
                sindex = sindex + 1;
            }
        }
        return barcodeTable;
    }
}
