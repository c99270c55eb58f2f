/*
 * Shows a grid of accounting codes in a child page and hands the chosen code back to a script
 * callback on the opener. Page_Load copies the query string into hidden fields on the first load,
 * so their values come back with later postbacks. gvItemList_Bind reads the preset code from
 * hidPreItem to filter the query. Each data row gets a click script. In single-select mode that
 * script passes column 2's text to the callback and closes the dialog. The callback name and
 * arguments are checked before they are written into script.
 */
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;

using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;

namespace JalviNo.CalteNo.Web.CommonPage
{
    public class CommonPage_UCAccountingCode : BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected GridViewEx gvItemList;
        protected System.Web.UI.WebControls.HiddenField hidMutilSelectFlag;
        protected System.Web.UI.WebControls.HiddenField hidShowColorCol;
        protected System.Web.UI.WebControls.HiddenField hidReturnRowData;
        protected System.Web.UI.WebControls.HiddenField hidCallback;
        protected System.Web.UI.WebControls.HiddenField hidCallbackArgs;
        protected System.Web.UI.WebControls.TextBox hidPreItem;

        BDPaymentInfoBll _objPaymentBll = new BDPaymentInfoBll();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["charge_no"]))
                {
                    // The preset code is kept in hidPreItem, and gvItemList_Bind uses it on every
                    // bind to restrict the query.
                    this.hidPreItem.Text = Request.QueryString["charge_no"].Trim();
                }

                // 增加多选标志
                if (!string.IsNullOrEmpty(Request.QueryString["callback"]))
                {
                    hidCallback.Value = Request.QueryString["callback"];
                }
                if (!string.IsNullOrEmpty(Request.QueryString["callbackArgs"]))
                {
                    hidCallbackArgs.Value = Request.QueryString["callbackArgs"];
                }
                if (!string.IsNullOrEmpty(Request.QueryString["hidMutilSelectFlag"]))
                {
                    this.hidMutilSelectFlag.Value = Request.QueryString["hidMutilSelectFlag"];
                }
                // Any value other than "1" means single-select, so the first column is hidden.
                // Here the callback is written into each row's click script.
                if (!this.hidMutilSelectFlag.Value.Equals("1"))
                {
                    (this.gvItemList.Columns[0] as IDataField).ColVisible = false;
                }
                this.gvItemList.DataTableBing();
            }
        }

        protected void gvItemList_Bind()
        {
            string itemNo = this.hidPreItem.Text;
            if (itemNo.Trim() != "")
            {
                // A non-blank preset code narrows the query to that code; otherwise every
                // accounting code is loaded.
                gvItemList.DtSource = _objPaymentBll.GetAccCode(itemNo);
            }
            else
            {
                gvItemList.DtSource = _objPaymentBll.GetAccCode();
            }
        }

        protected void hidQuery_OnClick(object sender, EventArgs e)
        {
            // Resetting the page index and clearing the stored sort keys means a new query starts
            // on page 1 with the default order.
            this.gvItemList.CurrentPageIndex = 0;
            //清除排序
            this.gvItemList.Attributes["SortExpression"] = null;
            this.gvItemList.Attributes["SortDirection"] = null;
            this.gvItemList.DataTableBing();
        }

        protected void gvItemList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string rowClickStr = string.Empty;
                // 加载选中行样式
                rowClickStr += " yy_SetRowSelectedAttribute('" + this.gvItemList.ClientID + "', '" + this.gvItemList.SelectedRowStyle.CssClass + "',this.id,'" + this.gvItemList.AllowPaging.ToString() + "');";
                rowClickStr += "yy_ChangeRowClassName(this.id, '" + this.gvItemList.SelectedRowStyle.CssClass + "', true);";
                // Both "0" and an empty value count as not showing the color column. In that case
                // the code in column 2 and the row index go to onRowClicked.
                if (this.hidShowColorCol.Value.Equals("0") || this.hidShowColorCol.Value.Equals(""))
                {
                    rowClickStr += "onRowClicked('" + e.Row.Cells[2].Text + "'," + e.Row.RowIndex + ");";
                }

                if (gvItemList.RowClentClick != string.Empty)
                {
                    rowClickStr = rowClickStr + gvItemList.RowClentClick + "(" + "this.id" + ") ";
                }
                if (rowClickStr != "")
                {
                    e.Row.Attributes.Add("onclick", rowClickStr);
                }

                // 单选时选中行
                if (!this.hidMutilSelectFlag.Value.Equals("1"))
                {
                    // Callback names from the query string are placed into script only if they
                    // match a dotted identifier such as "a.b_c". Otherwise the name is left empty and
                    // no callback is called.
                    string callbackName = IsCallbackName(this.hidCallback.Value) ? this.hidCallback.Value : string.Empty;
                    // Invalid or empty argument text becomes "", so the callback is called with
                    // returnVal alone.
                    string callbackArgs = ToScriptArgs(this.hidCallbackArgs.Value);
                    // Column 2's text, with the "&nbsp;" that GridView uses for empty cells
                    // removed, becomes returnVal. The callback runs only if it exists as a
                    // function on the parent dialog. The parent closes only when returnVal is not
                    // blank. Script errors are caught and ignored.
                    e.Row.Attributes.Add("onclick", "try{"
                    + "var returnVal='" + e.Row.Cells[2].Text.Trim().Replace("&nbsp;", "") + "';"
                      + (callbackName == string.Empty ? string.Empty : "if (typeof Doc.parentModalDialog()." + callbackName + " == 'function') Doc.parentModalDialog()." + callbackName + "(" + (callbackArgs == string.Empty ? string.Empty : callbackArgs + ",") + "returnVal);")
                           + "if(trim(returnVal)!='')parent.close();"
                          + "}catch(e){}");
                }
            }
        }

        private static bool IsCallbackName(string name)
        {
            // Accepts one or more identifiers joined by dots. Example: "win.$cb1" matches, while
            // "f();x" or "a..b" fail.
            return !string.IsNullOrEmpty(name)
                && Regex.IsMatch(name, @"^[A-Za-z_$][\w$]*(\.[A-Za-z_$][\w$]*)*$");
        }

        private static string ToScriptArgs(string args)
        {
            if (string.IsNullOrEmpty(args))
            {
                return string.Empty;
            }
            try
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // The text is wrapped in brackets and parsed as a JSON array. Each element is then
                // serialized again, so only well-formed literals reach the script. Example: 1,"x"
                // parses to two values and returns 1,"x". Text that cannot be parsed throws
                // ArgumentException and gives "".
                object[] values = serializer.DeserializeObject("[" + args + "]") as object[];
                if (values == null)
                {
                    return string.Empty;
                }
                string[] parts = new string[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    parts[i] = serializer.Serialize(values[i]);
                }
                return string.Join(",", parts);
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }
    }
}
