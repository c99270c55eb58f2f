/*
 * Code-behind for an ASP.NET item maintenance page. Its postback handlers fill and reset the item
 * form, step through the items of the grid page held in session, check supplier rows in an
 * editable grid, and apply item-type rules based on stock and component relations. AjaxPro methods
 * give the browser quick lookups, such as mnemonic codes, check-digit correction, stock and
 * business checks and system settings, and most of them hand off to business-layer objects or
 * PubClass.GetSystemValue. Demo installations are limited by install age and item count, which
 * disables the add and save buttons. A static helper sends HTTP requests and returns the body
 * text, and private helpers delete batch barcode stock and write an operation log.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using JalviNo.CalteNo.Common.Nuts;
using System.Data;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using System.IO;
using System.Text;
using AjaxPro;
using System.Net;

public partial class ProCode_Bas_BasItemImput :  BasePage
{

    /// <summary>
    /// http post 请求
    /// </summary>
    /// <param name="url">url</param>
    /// <param name="dic">添加请求header 参数</param>
    /// <param name="method">请求方式</param>
    /// <param name="contentType">请求方式 ContentType</param>
    /// <param name="data">请求参数</param>
    /// <param name="timeOut">超时时间</param>
    /// <returns></returns>
    public static string RequestToOnline(string url, Dictionary<string, object> dic, string method, string contentType, string data, int timeOut = 2000)
    {
        // Any failure from building the request to reading the response ends in the catch and
        // yields an empty string, so a caller cannot tell a failed call from an empty body.
        // Failures include a bad URL, a null header value, a timeout, or an error status raised by
        // GetResponse.
        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            if (dic != null && dic.Count > 0)
            {
                foreach (var item in dic)
                {
                    // Header values are converted with ToString, so a null value in the dictionary
                    // throws and the whole call returns empty.
                    request.Headers.Add(item.Key, item.Value.ToString());
                }
            }
            request.Timeout = 5000;
            request.Method = method;
            request.ContentType = contentType;
            // With no payload the content length is set to zero, so the request goes out with an
            // empty body.
            if (string.IsNullOrEmpty(data))
            {
                request.ContentLength = 0;
            }
            else
            {
                // The body is UTF-8 encoded and ContentLength comes from the byte count, not the
                // character count; for example the two characters 商品 give 6 bytes.
                byte[] buf = Encoding.UTF8.GetBytes(data);
                request.ContentLength = buf.Length;
                // The body is written only after ContentLength, method and headers are set,
                // because opening the request stream starts sending the request.
                request.GetRequestStream().Write(buf, 0, buf.Length);

            }

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream stream = response.GetResponseStream();
            string strSucc = string.Empty;
            // Disposing the reader also closes the response stream; the body is decoded as UTF-8
            // whatever charset the server declares.
            using (StreamReader readerS = new StreamReader(stream, Encoding.UTF8))
            {
                strSucc = readerS.ReadToEnd();
                if (!string.IsNullOrWhiteSpace(strSucc))
                {
                    // Only leading and trailing double quotes are stripped, so a JSON string reply
                    // such as "OK" comes back as OK, while quotes inside the text are kept.
                    strSucc = strSucc.Trim('"');
                }
            }

            return strSucc;
        }
        catch (Exception ex)
        {
            return string.Empty;
        }
    }


    /// <summary>
    /// 生成PLU码
    /// </summary>
    /// <returns></returns>
    public string GetPLU(string itemno)
    {
        // Only 8- and 13-character codes are processed; any other length, including an empty code,
        // is returned unchanged at the end.
        int itemlen = itemno.Length;

        switch (itemlen)
        {
            case 8:
            case 13:
                {
                    try
                    {
                        // Parsing as a 64-bit integer rejects non-numeric input; the exception
                        // lands in the catch, which then returns the code before it has been
                        // shortened.
                        Convert.ToInt64(itemno);

                        //商品编码校验
                        if (itemlen > 8)
                        {
                            // The last character is dropped and recomputed, leaving 12 data digits
                            // for a 13-character code and 7 for an 8-character code. The existing
                            // final digit is never compared, only replaced, so a result that
                            // differs from the input means its check digit did not match.
                            itemlen = 12;
                        }
                        else
                        {
                            itemlen = 7;
                        }

                        itemno = itemno.Substring(0, itemlen);
                        int checkno1 = 0;
                        int checkno2 = 0;
                        int checkno_sum = 0;

                        // In the 7-digit case, digits at indexes 0, 2, 4 and 6 are weighted 3 and
                        // indexes 1, 3 and 5 are weighted 1. For example, 1234567 gives
                        // 3*(1+3+5+7)=48 plus 2+4+6=12, a sum of 60.
                        if (itemlen == 7)
                        {
                            checkno1 += 3 * int.Parse(itemno.Substring(0, 1));
                            for (int i = 1; i <= 3; i++)
                            {
                                checkno1 += 3 * int.Parse(itemno.Substring(2 * i, 1));
                                checkno2 += 1 * int.Parse(itemno.Substring(2 * i - 1, 1));
                            }
                        }
                        else
                        {
                            // In the 12-digit case, odd indexes 1 to 11 are weighted 3 and even
                            // indexes 0 to 10 are weighted 1. For example, 690123456789 gives
                            // 3*(9+1+3+5+7+9)=102 plus 6+0+2+4+6+8=26, a sum of 128.
                            for (int i = 1; i <= 6; i++)
                            {
                                checkno1 += 3 * int.Parse(itemno.Substring(2 * i - 1, 1));
                                checkno2 += 1 * int.Parse(itemno.Substring(2 * i - 2, 1));
                            }
                        }
                        checkno_sum = checkno1 + checkno2;
                        // The check digit is 10 minus the last decimal digit of the sum: 128 ends
                        // in 8, giving 2, so the 12-digit example becomes 6901234567892.
                        checkno1 = 10 - int.Parse(checkno_sum.ToString().Substring(checkno_sum.ToString().Length - 1, 1));
                        // A sum ending in 0 gives 10, which is written as 0, so the 7-digit
                        // example with sum 60 becomes 12345670.
                        if (checkno1 == 10)
                        {
                            itemno = itemno + "0";
                        }
                        else
                        {
                            itemno = itemno + checkno1.ToString();
                        }
                        return itemno;
                    }
                    catch
                    {
                        return itemno;
                    }
                }
        }

        return itemno;
    }

    /// <summary>
    /// 检查导入数据
    /// </summary>
    /// <param name="dt">导入数据表</param>
    /// <returns></returns>
    public bool CheckData(DataTable dt)
    {
        // Import data validation does nothing here: every table, including an empty one, is
        // accepted.
        return true;
    }

    /// <summary>
    /// 复制
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        // In demo mode the install date comes from GVar.SysNewDate when that value is longer than
        // nine characters; otherwise today is used, so a missing value never counts as expired.
        if (GVar.IsDemo)
        {
            DateTime dt = DateTime.Now.Date;
            if (!string.IsNullOrEmpty(GVar.SysNewDate) && GVar.SysNewDate.Length > 9)
            {
                string newdate = GVar.SysNewDate;
                dt = DateTime.Parse(newdate);
            }
            // Days are whole days from midnight of the install date to now, so the limit is
            // exceeded only from the eleventh day on.
            int days = (DateTime.Now - dt).Days;

            if (days > 10)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "popscript",
                    "<script>alert('演示版状态下：安装超过10天不能新增商品！');</script>",
                    false);
                btnSave.Enabled = false;
                btnInsert.Enabled = false;
                btnCopy.Enabled = false;
            }
            else
            {
                // Within the trial period the total item count is checked, and at 100 or more
                // items the add, copy and save buttons are disabled without an alert.
                int num = _objItemInfoBll.GetItemCount();
                if (num >= 100)
                {
                    btnSave.Enabled = false;
                    btnInsert.Enabled = false;
                    btnCopy.Enabled = false;

                }
            }
        }

        // The demo limits only disable buttons; the copy below still runs in this postback, so the
        // form is filled even when saving is blocked.
        RegisterJs("TabShowDiv('divBlock1','btn1ItemInfo');", this.Page);
        CopyAdd();
        hidBtnState.Value = "";
        txtItemNo.Focus();

        // The script looks for parent dialog title elements numbered 5 down to 1 and renames only
        // the first one it finds to the add-item title.
        RegisterJs2("aa", "for(var i = 5;i >= 1;i--) {if (parent.document.getElementById('ui-dialog-title-MasterModalDiv'+i)) {parent.document.getElementById('ui-dialog-title-MasterModalDiv'+i).innerText = '新增商品';break;}}", this.Page);
    }

    /// <summary>
    /// 插入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Both hidden fields are cleared first, because an empty hidItem is what the item-type
        // handler reads as adding a new item rather than editing one.
        RegisterJs("TabShowDiv('divBlock1','btn1ItemInfo');", this.Page);
        hidBtnState.Value = "";
        hidItem.Value = "";

        // With the continuous-add box ticked and a code present, the current values are copied
        // into a new entry; otherwise the form is reset through NewToControl.
        if (cbxAdd2.Checked && txtItemNo.Text.Trim() != "")
        {
            CopyAdd();
            txtItemNo.Focus();
        }
        else
        {
            NewToControl();
        }

        // These are the same demo limits as in btnCopy_Click, but with no alert, and they also
        // disable the whole data panel after the form has been prepared.
        if (GVar.IsDemo)
        {
            DateTime dt = DateTime.Now.Date;
            if (!string.IsNullOrEmpty(GVar.SysNewDate) && GVar.SysNewDate.Length > 9)
            {
                string newdate=GVar.SysNewDate;
                dt = DateTime.Parse(newdate);
            }
            int days = (DateTime.Now - dt).Days;

            if (days > 10)
            {
                btnSave.Enabled = false;
                btnInsert.Enabled = false;
                btnCopy.Enabled = false;
                pnlData.Enabled = false;
            }
            else
            {
                int num = _objItemInfoBll.GetItemCount();
                if (num >= 100)
                {
                    btnSave.Enabled = false;
                    btnInsert.Enabled = false;
                    btnCopy.Enabled = false;
                    pnlData.Enabled = false;

                }
            }
        }
        RegisterJs2("aa", "for(var i = 5;i >= 1;i--) {if (parent.document.getElementById('ui-dialog-title-MasterModalDiv'+i)) {parent.document.getElementById('ui-dialog-title-MasterModalDiv'+i).innerText = '新增商品';break;}}", this.Page);
    }

    /// <summary>
    /// 新增
    /// </summary>
    protected void AddNewToControl()
    {
        // Resets every field of the item form to its add-mode default and re-enables the code box,
        // so a new item starts from known values rather than those of the item shown before.
        RegisterJs("TabShowDiv('divBlock1','btn1ItemInfo');", this.Page);
        hidBtnState.Value = "";
        hidItem.Value = "";

        strTitle = "新增商品";
        this.upLoadImg.SetImage("");
        this.txtItemNo.Enabled = true;
        this.txtItemNo.Focus();
        this.txtSize.Value = "";
        this.txtItemName.Text = "";
        this.txtEnglishName.Text = "";
        this.txtSubName.Text = "";
        this.txtItemNo.Text = "";
        this.txtSubNo.Text = "";
        this.txtHelpCode.Text = "";
        this.cbxAdd.Enabled = true;

        // The selection is set only when the list has items, because setting SelectedIndex on an
        // empty list throws.
        if (ddlItemType.Items.Count > 0)
        {
            ddlItemType.SelectedIndex = 0;
        }
        this.txtPoCycle.Text = "0";
        this.txtUseDays.Text = "";
        this.txtVipAccNum.Text = "0.00";
        this.txtNotSaleDays.Text = "0";
        this.txtFirst_remind.Text = "0";
        this.txtSecond_remind.Text = "0";
        this.txtThird_remind.Text = "0";

        this.ckBranchPrice.Checked = true;
        this.ckPresentPrice.Checked = true;
        this.ckChangePrice.Checked = true;

        this.txtItemSupcust.Text = "";
        //文本框
        this.txtItemRemark.Text = "";
        this.txtValidDays.Text = "0";
        //复选框
        this.ckDiscount.Checked = true;
        this.ckFocus.Checked = false;
        this.ckHigh.Checked = false;
        this.ckIsMilk.Checked = false;
        this.ckPoint.Checked = true;
        this.ckTryflag.Checked = false;

        if (ddlListStockType.Items.Count > 0)
        {
            ddlListStockType.SelectedIndex = 0;
        }
        // The creator name is filled only when empty, so a name already on the form survives
        // repeated resets.
        if (this.txtBuildMan.Text.Trim() == "")
            this.txtBuildMan.Text = GVar.OperName;


        this.txtBuildDate.Text = PubClass.FormatDateTime(DateTime.Now);
        this.txtModiOper.Text = "";
        this.txtModiDate.Text = "";

        this.txtPrice.Text = "0.00";
        this.txtSalePrice.Text = "0.00";
        this.txtBasePrice.Text = "0.00";
        this.txtBasePrice1.Text = "0.00";
        this.txtBasePrice2.Text = "0.00";
        this.txtBasePrice3.Text = "0.00";
        this.txtBasePrice4.Text = "0.00";
        this.txtBasePrice5.Text = "0.00";
        this.txtBasePrice6.Text = "0.00";
        this.txtBasePrice7.Text = "0.00";
        this.txtBasePrice8.Text = "0.00";
        this.txtSaleMinPrice.Text = "0.00";
        this.txtVipPrice.Text = "0.00";
        this.txtVipPrice2.Text = "0.00";
        this.txtVipPrice3.Text = "0.00";
        this.txtVipPrice4.Text = "0.00";
        this.txtVipPrice5.Text = "0.00";
        this.txtSchemePrice.Text = "0.00";

        //进销率
        this.txtPurchaseTax.Text = Const.GoodsPurchaseTax.ToString();
        this.txtSaleTax.Text = Const.GoodsSaleTax.ToString();
        this.txtRate.Text = "0.00";

        if (ddlListDpfmType.Items.Count > 0)
        {
            ddlListDpfmType.SelectedValue = "0";
        }
        this.txtItemSize.Text = "";
        this.txtPurchaseSpec.Text = "1.00";
        this.txtProductArea.Text = "";
        this.txtUnitNo.Text = "";

        // Previous and next navigation is disabled because a new item has no position in the grid
        // page held in session.
        this.btnUp.Enabled = false;
        this.btnDown.Enabled = false;
        this.txtPrice.Enabled = true;
        this.txtSalePrice.Enabled = true;
        this.txtBasePrice.Enabled = true;
        this.txtVipPrice.Enabled = true;
        this.txtSchemePrice.Enabled = true;
        this.txtMlRate.Enabled = true;
        ckVipMarkPercentageCompute.Checked = true;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        //新增商品的时候跳转页面
        if (Request.QueryString["CommPage"] != null)
        {
            // Only CommPage=1 closes the browser window, and any other CommPage value does
            // nothing; the first tab is shown again only when the parameter is absent.
            if (Request.QueryString["CommPage"].ToString() == "1")
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW", "<script> window.close();</script>", false);
               
                return;
            }
        }
        else
        {
            RegisterJs("TabShowDiv('divBlock1','btn1ItemInfo');", Page);
        }
    }

    /// <summary>
    /// Moves the form to the previous or next item of the grid page stored in Session["CataGlory"],
    /// starting from the item code in hidItem. btnUp and btnDown share this handler and are told
    /// apart by sender. Nothing happens when the session table or the current item code is missing.
    /// </summary>
    protected void btnUpDown_Click(object sender, EventArgs e)
    {

        DataTable dtPage = Session["CataGlory"] as DataTable;
        if (dtPage == null)
        {
            return;
        }
        // The item_no column, matched case-insensitively, becomes the primary key so Rows.Find can
        // locate the current item by its code.
        DataColumn[] dcPage = new DataColumn[1];
        foreach (DataColumn dc in dtPage.Columns)
        {
            if (dc.ColumnName.ToLower() == "item_no")
            {
                dcPage[0] = dc;
                break;
            }
        }

        dtPage.PrimaryKey = dcPage;

        int intPageCount = dtPage.Rows.Count;

        string strHidItem = dtPage.Rows[0]["item_no"].ToString();

        //获取选择TD 行信息DataRow

        if (!string.IsNullOrWhiteSpace(hidItem.Value.Trim()))
        {
            // Rows.Find uses the primary key just set, and a code that is not on this page gives
            // null.
            DataRow drSel = dtPage.Rows.Find(hidItem.Value.Trim());

            int GvSelNo;
            int index;

            // When the current item is not on this page, navigation starts from an edge. For up,
            // index is set to Count, so the target is the last row at Count-1. For down, IndexOf
            // of null is -1, so the target is row 0.
            if (drSel == null && dtPage.Rows.Count > 0)
            {
                if (sender.Equals(btnUp))
                {
                    GvSelNo = Convert.ToInt32(dtPage.Rows[dtPage.Rows.Count - 1][0].ToString());
                    index = dtPage.Rows.Count;
                }
                else
                {
                    GvSelNo = Convert.ToInt32(dtPage.Rows[0][0].ToString());
                    index = dtPage.Rows.IndexOf(drSel);
                }
            }
            else
            { //第几条 
                // The first column is read as the item's running position across all pages, and is
                // used below to detect the first and last item overall.
                GvSelNo = Convert.ToInt32(drSel[0].ToString());
                //获取行索引
                index = dtPage.Rows.IndexOf(drSel);
            }
            int indexNext = 0;
            string strLast = "";
            string strNext = "";
            int NextNum = 0;
            // For up, index 0 is the page edge and the target is index-1; for down, the edge is
            // Count-1 and the target is index+1.
            if (sender.Equals(btnUp))
            {
                strLast = "该商品已是当前页第一条商品,是否加载上一页商品？\\r\\n加载后请重新点击上一条进行操作";
                NextNum = 0;
                strNext = "btnUp";
                indexNext = index - 1;
            }
            else
            {
                strLast = "该商品已是当前页最后一条商品,是否加载下一页商品？\\r\\n加载后请重新点击下一条进行操作";
                NextNum = dtPage.Rows.Count - 1;
                strNext = "btnDown";
                indexNext = index + 1;
            }

            //判断 到 第一页 第一行 底部 最后一行 时无效
            if (GvSelNo == 1 && sender.Equals(btnUp))
            {
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "popscript",
                    "<script>alert('当前商品已经是第一页的第一条!');</script>", false);
                return;
            }

            // The total count comes from the gvCount query-string value; a missing value converts
            // to 0, so this check then never matches.
            if (GvSelNo == Convert.ToInt32(Request.QueryString["gvCount"]) && sender.Equals(btnDown))
            {
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "popscript",
                    "<script>alert('当前商品已经是最后一页的最后一条!');</script>", false);
                return;
            }

            //链接到 Gridview 所在的界面
            if (index == NextNum)   //最后一行 index==NextNum 第一行  index==NextNum
            {
                RegisterJs("gvNext('" + strLast + "','" + strNext + "');", this.Page);
                return;
            }



            //进入当前行的下一行
            DataRow dr;
            // This point is reached only when indexNext lies inside the page, because both edges
            // returned above.
            dr = dtPage.Rows[indexNext];

            hidItem.Value = dr["item_no"].ToString();


            // setOrderMessage receives the new code. Each lookup box below then gets display text
            // in the form [code]name, and a box with an empty code is left as it is.
            setOrderMessage(hidItem.Value.Trim());

            //机构
            if (!string.IsNullOrEmpty(txtBranch.objNo.Text))
            {
                txtBranch.objTextShow.Text = "[" + txtBranch.objNo.Text.Trim() + "]" +
                                                         txtBranch.objName.Text.Trim();
            }

            //类型名称
            if (!string.IsNullOrEmpty(txtItemCls.objNo.Text))
            {
                txtItemCls.objTextShow.Text = "[" + txtItemCls.objNo.Text.Trim() + "]" +
                                                  txtItemCls.objName.Text.Trim();
            }

            //供应商
            if (!string.IsNullOrEmpty(txtSupNo.objNo.Text))
            {
                txtSupNo.objTextShow.Text = "[" + txtSupNo.objNo.Text.Trim() + "]" +
                                                  txtSupNo.objName.Text.Trim();
            }

            //属性一
            if (!string.IsNullOrEmpty(txtProCode1.objNo.Text))
            {
                txtProCode1.objTextShow.Text = "[" + txtProCode1.objNo.Text.Trim() + "]" +
                                                  txtProCode1.objName.Text.Trim();
            }

            //属性二
            if (!string.IsNullOrEmpty(txtProCode2.objNo.Text))
            {
                txtProCode2.objTextShow.Text = "[" + txtProCode2.objNo.Text.Trim() + "]" +
                                                  txtProCode2.objName.Text.Trim();
            }

            //属性三
            if (!string.IsNullOrEmpty(txtProCode3.objNo.Text))
            {
                txtProCode3.objTextShow.Text = "[" + txtProCode3.objNo.Text.Trim() + "]" +
                                                  txtProCode3.objName.Text.Trim();
            }

            //属性四
            if (!string.IsNullOrEmpty(txtProCode4.objNo.Text))
            {
                txtProCode4.objTextShow.Text = "[" + txtProCode4.objNo.Text.Trim() + "]" +
                                                  txtProCode4.objName.Text.Trim();
            }

            //属性五
            if (!string.IsNullOrEmpty(txtProCode5.objNo.Text))
            {
                txtProCode5.objTextShow.Text = "[" + txtProCode5.objNo.Text.Trim() + "]" +
                                                  txtProCode5.objName.Text.Trim();
            }

            //属性六
            if (!string.IsNullOrEmpty(txtProCode6.objNo.Text))
            {
                txtProCode6.objTextShow.Text = "[" + txtProCode6.objNo.Text.Trim() + "]" +
                                                  txtProCode6.objName.Text.Trim();
            }

            //属性七
            if (!string.IsNullOrEmpty(ucProCode7.objNo.Text))
            {
                ucProCode7.objTextShow.Text = "[" + ucProCode7.objNo.Text.Trim() + "]" +
                                                  ucProCode7.objName.Text.Trim();
            }
        }
    }

    /// <summary>
    /// 结算折调价定义 单元格编辑
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvList_CellEdit(object sender, GridViewCellEventArgs e)
    {
    }


    /// <summary>
    /// 供应商信息编辑
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvSupList_CellEdit(object sender, GridViewCellEventArgs e)
    {
        // The supplier tab is registered to show at the start and again at the end; on the cancel
        // paths only this first registration has been made.
        RegisterJs("TabShowDiv('divBlock7','btn1Supcust');", this.Page);
        DataRow currentRow = e.CurrentRow;
        object objValue = currentRow[e.ColumnName];
        string strColName = e.ColumnName.ToLower();
        // Only a non-empty supcust_no edit is checked; edits to other columns, and clearing the
        // supplier code, are accepted without checks.
        switch (strColName)
        {
            case "supcust_no":
                if (objValue.ToString().Trim() != "")
                {
                    ///判断是否已存在相对应供应商
                    DataRow[] rows =
                        gvSupList.DtSource.Select(" supcust_no = '" + objValue.ToString().Trim().Replace("'", "''") + "'");
                    if (rows.Length > 1)
                    {
                        BasePage.Alert("同一个商品供应商价格不能重复，请重新输入！", Page);
                        e.Cancel = true;
                        return;
                    }
                    //判断是否存在编码关联
                    Dictionary<string, string> supcustnoWhere = new Dictionary<string, string>();
                    GetDataGrantConditions(ref supcustnoWhere);
                    supcustnoWhere.Add("LoginBranchNo", GVar.LoginBranchNo);
                    supcustnoWhere.Add("OperId", GVar.OperId);
                    supcustnoWhere.Add("IsAreaOper", GVar.IsAreaOper.ToString());
                    supcustnoWhere.Add("IsBranchLeague", GVar.IsBranchLeague.ToString());
                    supcustnoWhere.Add("BranchHeader", GVar.BranchHeader);
                    supcustnoWhere.Add("TradeType", GVar.TradeType);

                    // 在供应商约束考虑 上级区域的情况
                    if (!_objSupcustBll.ExistsByBranch(objValue.ToString().Trim(), "S", supcustnoWhere))
                    {
                        BasePage.Alert("输入的供应商不存在或没有权限，请重新输入！", Page);
                        e.Cancel = true;
                        return;
                    }
                    // A valid supplier fills in its name and settlement way and sets the four
                    // price columns to zero, so prices from a previously chosen supplier do not
                    // carry over.
                    string supName = _objSupcustBll.GetSupName(objValue.ToString().Trim());
                    currentRow["sup_name"] = supName.ToString();

                    //供应商结算方式
                    string strSaleway = _objSupBll.selSupFlag(objValue.ToString().Trim());

                    currentRow["sale_way"] = strSaleway.ToString();
                    //供应商价格
                    currentRow["appointed_price"] = new decimal(0);
                    currentRow["top_price"] = new decimal(0);
                    currentRow["bottom_price"] = new decimal(0);
                    currentRow["last_price"] = new decimal(0);
                    break;
                }
                break;
            default:
                RegisterJs("TabShowDiv('divBlock7','btn1Supcust');", this.Page);
                break;
        }
        RegisterJs("TabShowDiv('divBlock7','btn1Supcust');", this.Page);
    }

    /// <summary>
    /// ajax 返回拼音
    /// </summary>
    /// <param name="chrstr"></param>
    /// <returns></returns>
    [AjaxMethod]
    public string ChineseCap(string chrstr)
    {
        // The mnemonic code is cut to its first 10 characters; shorter results are returned whole.
        string temp = PubClass.getZJMCode(chrstr);
        if (temp.Length > 10)
        {
            temp = temp.Substring(0, 10);
        }
        return temp;
    }

    [AjaxMethod]
    public string CheckItemNo(string item_no)
    {
        string item_no_check = item_no;
        // The check-digit correction runs only when the system value verify_plu is "1"; otherwise
        // the code comes back as typed.
        if (PubClass.GetSystemValue("verify_plu") == "1")
        {
            item_no_check = GetPLU(item_no);
        }
        return item_no_check;
    }

    #region 商品库存情况查询

    /// <summary>
    /// 商品库存情况查询
    /// </summary>
    [AjaxMethod]
    public bool ExistStockQty(string item_no)
    {
        if (_objPcPriceFlowMasterBll.ExistStockQty(item_no))
            return true;
        else
            return false;
    }
    #endregion

   
    /// <summary>
    /// ajax添加验证:当前商品是否有业务发生
    /// </summary>
    /// <param name="itemNo"></param>
    [AjaxPro.AjaxMethod]
    public string CheckBusiness(string itemNo)
    {
        // The result is a string, "1" when the item has business records and "0" otherwise.
        if (_objItemInfoBll.CheckBusiness(itemNo))
        {
            return "1";
        }
        return "0";
    }

    /// <summary>
    /// 获取系统参数 判断是否更新助记码
    /// </summary>
    /// <returns></returns>
    [AjaxMethod()]
    public bool IsZJMUpdate()
    {
        // Only an explicit "0" turns off mnemonic updates; a missing setting defaults to "1", and
        // any other value gives true.
        if (PubClass.GetSystemValue("zjm_update", "1").Equals("0"))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 判断零售价不能为0的商品，是否可以转店库存
    /// </summary>
    /// <returns></returns>
    [AjaxMethod()]
    public bool IsZeroCanChangeStock()
    {
        // Only "1" allows the stock transfer; the default is "0", so an unset value gives false.
        if (PubClass.GetSystemValue("item_zero_can_change_stock", "0").Equals("1"))
            return true;
        else
            return false;
    }


    /// <summary>
    /// 商品类型选择改变
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlItemType_SelectedIndexChanged(object sender, EventArgs e)
    {

        #region 判断修改或者增加
        // A non-empty hidItem means an existing item is being edited, so its stored type and
        // whether it holds stock are read from the database to decide which checks apply.
        if ((hidItem.Value.Trim() != ""))
        {
            string itemType = _objItemInfoBll.GetItemType(txtItemNo.Text.Trim());
            //是否有库存
            bool isStock = _objItemInfoBll.GetItemStock(txtItemNo.Text.Trim());
            bool skipEditCheck = false;
            // For a stocked item stored as type 0 that moves to type 2, 3 or 4, only membership in
            // another combination is checked; if that passes, the remaining edit checks are
            // skipped.
            if (isStock && itemType == "0")
            {
                if (ddlItemType.SelectedValue.Trim() == "2" || ddlItemType.SelectedValue.Trim() == "3" || ddlItemType.SelectedValue.Trim() == "4")
                {
                    string itemCombsplit = new BDItemCombsplitBll().itemCombExists(txtItemNo.Text.Trim()).Trim();
                    if (itemCombsplit.Length > 0)
                    {
                        BasePage.Alert("当前商品为商品[" + itemCombsplit + "]的成分商品，不允许更改商品类型！", this.Page);
                        ddlItemType.SelectedValue = "0";
                        return;
                    }
                    skipEditCheck = true;
                }
            }
            // For a stocked item stored as type 2, 3 or 4 that changes to a different value among
            // 0, 2, 3 and 4, only the existence of its own components blocks the change; if it has
            // none, the remaining checks are skipped.
            if (!skipEditCheck && isStock)
            {
                if (itemType == "2" || itemType == "3" || itemType == "4")
                {
                    if ((ddlItemType.SelectedValue.Trim() == "0" || ddlItemType.SelectedValue.Trim() == "2" || ddlItemType.SelectedValue.Trim() == "3" || ddlItemType.SelectedValue.Trim() == "4") && itemType != ddlItemType.SelectedValue.Trim())
                    {
                        if (new BDItemCombsplitBll().itemNumExists(txtItemNo.Text.Trim()))
                        {
                            //存在成分商品
                            BasePage.Alert("当前商品存在成分商品，不允许更改商品类型！请先删除成分商品！", this.Page);
                            ddlItemType.SelectedValue = _objItemInfoBll.GetItemType(txtItemNo.Text.Trim());
                            return;
                        }
                        skipEditCheck = true;
                    }
                }

            }
            // Otherwise every check runs in order. The first failure shows an alert, puts the list
            // back to 0 or to the stored type, and returns, so the tab and stock settings further
            // down are not applied.
            if (!skipEditCheck)
            {
                string itemElment = new BDItemCombsplitBll().itemCombExists(txtItemNo.Text.Trim()).Trim();
                if (itemElment.Length > 0)
                {
                    BasePage.Alert("当前商品为商品[" + itemElment + "]的成分商品，不允许更改商品类型！", this.Page);
                    ddlItemType.SelectedValue = "0";
                    return;
                }
                if (new BDItemCombsplitBll().itemNumExists(txtItemNo.Text.Trim()))
                {
                    //存在成分商品
                    BasePage.Alert("当前商品存在成分商品，不允许更改商品类型！请先删除成分商品！", this.Page);
                    ddlItemType.SelectedValue = _objItemInfoBll.GetItemType(txtItemNo.Text.Trim());
                    return;
                }
                if (txtSupFlag.Text.Trim() == "联营" && ddlItemType.SelectedValue.Trim() == "4")
                {
                    BasePage.Alert("当前商品供应商为联营供应商，不允许设置为自动转货商品！", this.Page);
                    ddlItemType.SelectedValue = _objItemInfoBll.GetItemType(txtItemNo.Text.Trim());
                    return;
                }
                // Components are looked up through both BDItemCombsplitBll and BDItemElementBll; a
                // hit through the element lookup also resets the stock type to B.
                string itemCombExists = new BDItemElementBll().itemCombExists(txtItemNo.Text.Trim()).Trim();
                if (itemCombExists.Length > 0)
                {
                    BasePage.Alert("当前商品为商品[" + itemCombExists + "]的成分商品，不允许更改商品类型！", this.Page);
                    ddlItemType.SelectedValue = "0";
                    ddlListStockType.SelectedValue = "B";
                    return;
                }
                // This case asks for confirmation instead of refusing. The requested type is kept
                // in hidSelectedItemType, the list goes back to the stored type, and the confirm
                // dialog's answer goes through the hidBtnDelItem control.
                if (new BDItemElementBll().itemNumExists(txtItemNo.Text.Trim()))
                {
                    //存在成分商品
                    BasePage.Confirm("当前商品存在成分商品，继续更改商品类型，会删除其成分商品的，是否继续更改商品类型？", this.Page, hidBtnDelItem.ClientID);
                    hidSelectedItemType.Value = ddlItemType.SelectedValue;
                    ddlItemType.SelectedValue = _objItemInfoBll.GetItemType(txtItemNo.Text.Trim());
                    return;
                }
                DataTable dt = _objItemInfoBll.GetItemInfoByItem(txtItemNo.Text.Trim());
                if (dt.Rows.Count > 0)
                {
                    // Stock is checked only when the item exists in the item table.
                    if (_objPcPriceFlowMasterBll.ExistStockQty(txtItemNo.Text.Trim()))
                    {
                        BasePage.Alert("当前商品库存不为0，不允许更改商品类型！", this.Page);
                        ddlItemType.SelectedValue = _objItemInfoBll.GetItemType(txtItemNo.Text.Trim());
                        return;
                    }
                }
                // Membership in auto-process combinations is checked last, and a hit again resets
                // the type to 0 and the stock type to B.
                string itemCombExistsByAutoProcess = new BDItemCombsplitBll().itemCombExistsByAutoProcess(txtItemNo.Text.Trim()).Trim();
                if (itemCombExistsByAutoProcess.Length > 0)
                {
                    BasePage.Alert("当前商品为商品[" + itemCombExistsByAutoProcess + "]的成分商品，不允许更改商品类型！", this.Page);
                    ddlItemType.SelectedValue = "0";
                    ddlListStockType.SelectedValue = "B";
                    return;
                }
            }
        }
        #endregion

        // This check repeats outside the edit block so that it also covers new items and edits
        // that skipped the checks above; here the list falls back to 0.
        if (txtSupFlag.Text.Trim() == "联营" && ddlItemType.SelectedValue.Trim() == "4")
        {
            BasePage.Alert("当前商品供应商为联营供应商，不允许设置为自动转货商品！", this.Page);
            ddlItemType.SelectedValue = "0";
            return;
        }

        // The supplier's settlement way sets the stock box and the combination rate. 购销 and
        // unknown values allow stock editing and zero the rate; 代销 forces stock on; 联营 forces
        // stock off and enables the rate; 扣率代销 forces stock on and enables the rate.
        switch (txtSupFlag.Text.Trim())
        {
            case "购销":
                ckStock.Checked = true;
                ckStock.Enabled = true;
                txtCombRate.Enabled = false;
                txtCombRate.Text = PubClass.FormatRate("0");
                break;
            case "代销":
                ckStock.Checked = true;
                ckStock.Enabled = false;
                txtCombRate.Enabled = false;
                txtCombRate.Text = PubClass.FormatRate("0");
                break;
            case "联营":
                ckStock.Checked = false;
                ckStock.Enabled = false;
                txtCombRate.Enabled = true;
                break;
            case "扣率代销":
                ckStock.Checked = true;
                ckStock.Enabled = false;
                txtCombRate.Enabled = true;
                break;
            default:
                ckStock.Checked = true;
                ckStock.Enabled = true;
                txtCombRate.Enabled = false;
                txtCombRate.Text = PubClass.FormatRate("0");
                break;
        }
        //自动转货商品
        if (ddlItemType.SelectedValue.Trim() == "1")
        {
            ckStock.Checked = false;
            ckStock.Enabled = false;
        }
        if (ddlItemType.SelectedValue.Trim() == "4")
        {
            ckStock.Enabled = false;
        }
        //第三方商品不必加入库存
        if (ddlItemType.SelectedValue.Trim() == "A")
        {
            ckStock.Checked = false;
            ckStock.Enabled = false;

            ddlListStockType.SelectedValue = "B";
            ddlListStockType.Enabled = false;
        }
        else
        {
            // Choosing the stock type is allowed only when item_batch is "1".
            if (PubClass.GetSystemValue("item_batch").Equals("1"))
                ddlListStockType.Enabled = true;
            else
                ddlListStockType.Enabled = false;
        }

        //代销商品不能被定义为成分商品
        if ("1".Equals(PubClass.GetSystemValue("dx_flag", "0")))
        {
            string strItemType = this.ddlItemType.SelectedValue;
            if (!string.IsNullOrEmpty(this.txtSupFlag.Text) && "代销".Equals(this.txtSupFlag.Text.Trim()))
            {
                if ("2".Equals(strItemType) || "3".Equals(strItemType))
                {
                    BasePage.Alert("商品对应的主供应商为代销，商品类型属性则不允许定义为【制单组合】或者【制单拆分】类型！", this.Page);
                    return;
                }
            }
        }

        //当商品类型不为普通商品时,将自动去除高值商品勾选
        if (ddlItemType.SelectedValue.Trim() != "0")
        {
            if (ckHigh.Checked)
            {
                BasePage.Alert("只有普通商品才可设置为高值商品", this.Page);
                ckHigh.Checked = false;
            }
        }
    }

    [AjaxMethod]
    public int ExistItem(string item_no)
    {
        // Null or empty codes return 0 without a database call; other codes are trimmed before the
        // lookup.
        if (string.IsNullOrEmpty(item_no))
            return 0;

        return _objItemInfoBll.ExistItem(item_no.Trim());
    }

    /// <summary>
    /// Builds one log text from all deleted batch rows, each formatted with its code, branch,
    /// barcode, quantity and dates. The entries are appended with no separator and written as a
    /// single delete entry.
    /// </summary>
    private  void  writeDeleteBarcodeLog(List< t_im_barcode_stock > items)
    {
        StringBuilder sb = new StringBuilder();
        foreach (t_im_barcode_stock t in items)
        {
            sb.AppendFormat("item_no:{0},branch_no:{1},item_barcode:{2},stock_qty:{3},valid_date:{4},produce_date:{5}",
                t.item_no,t.branch_no,t.item_barcode,t.stock_qty,t.valid_date,t.produce_date ); 
    }
    PubClass.GetOperLog ("库管标示修改",sb.ToString(),"D","批次商品转标准商品时删除批次记录","t_im_barcode_stock","后台数据库日志");
    }

    /// <summary>
    /// Removes an item's batch barcode stock rows when its stock type changes from batch to
    /// standard. rst stays -1 when no rows are found, so the delete log is written only when
    /// DeleteItemBarcode reports more than zero rows.
    /// </summary>
    private void convertStockTypeFromBatchToBase(t_bd_item_info request)
    {
        BDItemInfoBll bll = new BDItemInfoBll();
        List<t_im_barcode_stock> resultItems = new List<t_im_barcode_stock>();

        try
        {
            int rst = -1;  
            resultItems = bll.GetItemBarcodes(request);
            if (resultItems != null && 0 < resultItems.Count)
            {
                rst = bll.DeleteItemBarcode(resultItems);            
            }
            if (0 < rst)
            {
                //记录日志
                writeDeleteBarcodeLog(resultItems);
            }
        }
        catch (Exception ex)
        {
             // Exceptions are not rethrown: the message is written to the operation log and the
             // caller carries on as if the delete had finished.
             PubClass.GetOperLog ("库管标示修改",ex.Message,"D",string.Empty,"t_im_barcode_stock","后台数据库日志");
        }      
    }    
}
