/*
 * Builds the list of columns a user can filter on for one form's grid. On the first request,
 * GetData loads the column settings for the frm_id, table_id and oper_id in the query string, and
 * ColumnsSetting.TransToView reshapes them. Each visible column except row_number and row_id
 * becomes an entry with text, value and format, and the list is serialized to JSON and kept in
 * view state under "filtrateFiled".
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Script.Serialization;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.Model;
using EVMETOR.WebControl;
using Newtonsoft.Json;
using EVMETOR.Common;

public partial class CommonPage_FiltrateWhere : System.Web.UI.Page
{
    /// <summary>
    /// Filled only on the first request; on postbacks it stays null.
    /// </summary>
    public DataTable _defaultDt;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DataTable dt = GetData();//列信息
            string json = string.Empty;
            _defaultDt = ColumnsSetting.TransToView(dt, false, false);
            IList<FiltrateWhereModel> list = new List<FiltrateWhereModel>();
            // The guard checks the row count of the raw table, while the loop walks the
            // transformed table.
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < _defaultDt.Rows.Count; i++)
                {
                    if (_defaultDt.Rows[i]["col_visible"].ToString() == "1" &&
                        _defaultDt.Rows[i]["col_id"].ToString() != "row_number" && _defaultDt.Rows[i]["col_id"].ToString() != "row_id")
                    {
                        FiltrateWhereModel fwm = new FiltrateWhereModel();
                        fwm.Text = _defaultDt.Rows[i]["col_name"].ToString();
                        fwm.Value = _defaultDt.Rows[i]["col_id"].ToString();
                        fwm.Format = _defaultDt.Rows[i]["col_format"].ToString();//用于判断时间类型
                        list.Add(fwm);
                    }
                }
            }
            // An empty list serializes to "[]", so the view state entry is always set on the first
            // request.
            json = Newtonsoft.Json.JsonConvert.SerializeObject(list);
            this.ViewState["filtrateFiled"] = json;
        }
    }
    /// <summary>
    /// 获取列信息
    /// </summary>
    /// <returns></returns>
    public DataTable GetData()
    {
        string FrmID = Request.QueryString["frm_id"];
        string TableID = Request.QueryString["table_id"];//模版ID
        string OperID = Request.QueryString["oper_id"];

        SYSColumnsBll msi = new SYSColumnsBll();
        // Convert.ToInt32 turns a missing table_id into 0 and throws FormatException on
        // non-numeric text.
        return msi.GetSingleData(FrmID, Convert.ToInt32(TableID), OperID);

    }
    protected void btnSave_Click(object sender, EventArgs e)
    {

    }
}
