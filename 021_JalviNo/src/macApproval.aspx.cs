/*
 * Lets an administrator approve, stop, delete and annotate registered computers, and manage which
 * users are bound to each one. gvMac lists computers filtered by keyword. gvUsers lists users of
 * the computer whose identifier the client puts in hidSelectedMac. Both bind methods follow the
 * same cycle: read the grid's paging model, run the query with the data-grant conditions, and
 * write the result back. Each action calls DataTableBing to refresh the affected grid afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;

public partial class ProCode_Adm_macApproval : BasePage
{
    /// <summary>
    /// One instance per page request, shared by every handler below.
    /// </summary>
    SYSMacBll _sysMacBll = new SYSMacBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            //初始化grid控件
            gvMac.DataTableBing();
            gvUsers.DataTableBing();
        }
    }

    /// <summary>
    /// Needs a "menuId" query string value, which selects the saved column layout for this operator
    /// before paging and data are loaded.
    /// </summary>
    protected void gvMac_Bind()
    {
        //初始化grid列设置
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvMac);
        //得到当前分页信息
        PagingBase pageBase = ColumnsSetting.GetPagingModel(gvMac);
        //获取当前数据信息
        pageBase = GetData(pageBase);
        //重新保存分页信息
        ColumnsSetting.SetPagingModel(pageBase, gvMac);
    }

    /// <summary>
    /// Users come only from the computer currently chosen in hidSelectedMac. An empty value is
    /// passed through unchanged.
    /// </summary>
    protected void gvUsers_Bind()
    {
        string sMac = hidSelectedMac.Value.Trim();
        //得到当前分页信息
        PagingBase pageBase = ColumnsSetting.GetPagingModel(gvUsers);

        Dictionary<string, string> cons = new Dictionary<string, string>();
        // The conditions filled by GetDataGrantConditions narrow the user query the same way
        // GetData narrows the computer query.
        GetDataGrantConditions(ref cons);
        pageBase = _sysMacBll.SelectUsersByMac(pageBase, sMac, cons);

        //重新保存分页信息
        ColumnsSetting.SetPagingModel(pageBase, gvUsers);
    }

    //绑定硬件绑定列表用户信息
    protected void btnGvUserBind_Click(object sender, EventArgs e)
    {
        gvUsers.DataTableBing();
    }

    protected void btnAddUser_Click(object sender, EventArgs e)
    {
        string sMac = hidSelectedMac.Value.Trim();
       
        string sUsers = hidUsers.Value.Trim();
       
        _sysMacBll.AddUsers(sMac, sUsers);

        gvUsers.DataTableBing();
    }

    protected void btnRemove_Click(object sender, EventArgs e)
    {
        string sMac = hidSelectedMac.Value.Trim();
        string sUsers = string.Empty;
        // Builds a quoted, comma-separated list with single quotes doubled. Checked users "a" and
        // "o'b" give "'a','o''b'".
        for (int i = 0; i < gvUsers.Rows.Count; i++)
        {
            var chk = (HtmlInputCheckBox)gvUsers.Rows[i].FindControl("chkUser");

            if(chk.Checked && !string.IsNullOrEmpty(chk.Value.Trim()))
            {
                sUsers += "'" + chk.Value.Trim().Replace("'", "''") + "',";
            }
        }
        sUsers = sUsers.TrimEnd(',');
        // The list is built first, but nothing is removed unless both a computer and at least one
        // user are present.
        if(string.IsNullOrEmpty(sMac))
        {
            Alert("请先选择计算机！", Page);
            return;
        }
        if (string.IsNullOrEmpty(sUsers))
        {
            Alert("请选择要移除的用户！", Page);
            return;
        }

        _sysMacBll.RemoveUsers(sMac, sUsers);
        gvUsers.DataTableBing();
    }

    /// <summary>
    /// 给“门店号”列添加弹出专柜选择框
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvMac_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        GridViewEx gv = gvMac;
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string txtNOClientId = string.Empty;
            string txtNameClientId = string.Empty;
            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                // Returning here ends the whole handler, so cells beyond the configured columns
                // are never examined.
                if (i >= gv.Columns.Count)
                {
                    return;
                }
                IDataField col = gv.Columns[i] as IDataField;
                if (col != null)
                {
                    //门店号列
                    if (col.ColName.ToLower() == "branch_no" && gv.Columns[i] is EditClickReadonlyCellField)
                    {
                        // Relies on the nested control layout of EditClickReadonlyCellField. The
                        // text box and label sit in the first inner container and the button in
                        // the second. Their client IDs go to the branch picker popup so that it
                        // can write the chosen number and name back into this row.
                        txtNOClientId = ((TextBox)e.Row.Cells[i].Controls[0].Controls[0].Controls[0].Controls[0]).ClientID;
                        txtNameClientId = ((Label)e.Row.Cells[i].Controls[0].Controls[0].Controls[0].Controls[1]).ClientID;
                        ((Button)e.Row.Cells[i].Controls[0].Controls[0].Controls[1].Controls[0]).Attributes.Add("onclick", "PopWindow('../../CommonPage/UCBranchNo.aspx?UCBaseType=Branch&BranchCls=AllBranch&PageName=Connect&HidButtonID=&txtNO=" + txtNOClientId + "&txtName=" + txtNameClientId + "','dialogHeight=442px;dialogWidth=560px;title=选择机构;center=yes; scroll=no; resizable=no; status=no','" + txtNOClientId + "');");
                    }
                }
            }
        }
    }

    /// <summary>
    /// 自定义事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvMac_CellEdit(object sender, GridViewCellEventArgs e)
    {
        
    }

    public PagingBase GetData(PagingBase pageModel)
    {
        var keyword = txtKeyword.Text.Trim();
        // The hint text counts as no keyword, giving "%%", which matches every computer.
        if (keyword.Equals("关键字可输入计算机标识、备注进行查询"))
        {
            keyword = string.Empty;
        }
        Dictionary<string, string> cons = new Dictionary<string, string>();
        GetDataGrantConditions(ref cons);
        // Wrapping in "%" makes the query a contains-match on the keyword.
        return _sysMacBll.SelectAll(pageModel, "%"+keyword+"%", cons);
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        gvMac.DataTableBing();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Every row of the grid's data source is saved, not only edited ones. Rows with an empty
        // mac_addr are skipped.
        var dt = gvMac.DtSource;
        foreach (DataRow row in dt.Rows)
        {
            var mac = SIString.TryStr(row["mac_addr"]);
            var remark = SIString.TryStr(row["remark"]);
            if (!string.IsNullOrEmpty(mac))
            {
                _sysMacBll.UpdateMacRemark(mac, remark);
            }
        }
        Alert("保存成功", Page);
    }

    protected void btnPass_Click(object sender, EventArgs e)
    {
        string macs = GetMacs();

        if (!string.IsNullOrEmpty(macs))
        {
            _sysMacBll.ApproveMacs(macs, true);
        }
        else
        {
            Alert("没有任何选择!", Page);
            return;
        }

        gvMac.DataTableBing();
        Alert("操作成功!", Page);
    }

    /// <summary>
    /// Encodes each checked row as "checkboxValue,cellText", joined by "|". Rows "m1" with "A" and
    /// "m2" with "B" give "m1,A|m2,B". The text comes from the text box in column 3, so reordering
    /// columns changes what is sent.
    /// </summary>
    private string GetMacs()
    {
        string macs = string.Empty;
        for (int i = 0; i < gvMac.Rows.Count; i++)
        {
            HtmlInputCheckBox chkShow = (HtmlInputCheckBox)gvMac.Rows[i].FindControl("chkMacGrant");
            if (chkShow.Checked)
            {
                TextBox txtMacNo = (TextBox)gvMac.Rows[i].Cells[3].Controls[0];
                // An empty result means no row was checked. The approve, stop and delete handlers
                // use that to show an alert instead of calling the BLL.
                macs += chkShow.Value.Trim() + "," + txtMacNo.Text.Trim() + "|";
            }
        }
        macs = macs.TrimEnd('|');
        return macs;
    }
    protected void btnStop_Click(object sender, EventArgs e)
    {
        string macs = GetMacs();

        if (!string.IsNullOrEmpty(macs))
        {
            _sysMacBll.ApproveMacs(macs, false);
        }
        else
        {
            Alert("没有任何选择!", Page);
            return;
        }

        gvMac.DataTableBing();
        Alert("操作成功!", Page);
    }
    protected void btnDel_Click(object sender, EventArgs e)
    {
        string macs = GetMacs();

        if (!string.IsNullOrEmpty(macs))
        {
            _sysMacBll.DelMac(macs);
        }
        else
        {
            Alert("没有任何选择行!", Page);
            return;
        }

        gvMac.DataTableBing();
        Alert("删除成功!", Page);
        // The user grid is refreshed as well, because it may still list users of a computer that
        // was just deleted.
        gvUsers.DataTableBing();
    }
}
