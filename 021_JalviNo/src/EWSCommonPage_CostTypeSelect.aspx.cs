using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.eShop.PosModel.Serialization;
using EVMETOR.ISHOP4.WEBSERVICE.BLL;
using AjaxPro;


public partial class CommonPage_CostTypeSelect : BasePage
{
    /// <summary>
    /// 基本编码和条码BLL
    /// </summary>
    BDBaseCodeBll _bcb = new BDBaseCodeBll();
    public string TxtNoClient
    {
        get
        {
            if (this.ViewState["txtNo"] == null)
            {
                return "";
            }
            return this.ViewState["txtNo"].ToString();
        }
    }
    public string MasterSel
    {
        get
        {
            if (this.ViewState["MasterSel"] == null)
            {
                return "";
            }
            return this.ViewState["MasterSel"].ToString();
        }

    }

    public string TxtNameClient
    {
        get
        {
            if (this.ViewState["txtName"] == null)
            {
                return "";
            }
            return this.ViewState["txtName"].ToString();

        }

    }

    CommReport objprint = new CommReport();

    //列设置类
    EVMETOR.ISHOP4.BLL.SYSColumnsBll _objColumnBll = new EVMETOR.ISHOP4.BLL.SYSColumnsBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["callback"]))
            {
                hidCallback.Value = Request.QueryString["callback"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["callbackArgs"]))
            {
                hidCallbackArgs.Value = Request.QueryString["callbackArgs"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["mutilFlag"]))
            {
                hidMutilSelectFlag.Value = Request.QueryString["mutilFlag"];
            }            
            BindTree();            
            SetData();
        }
        //设置FRAME的高度
        BasePage.RegisterJs2("divHegith", "SetDivHegith(1, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 77);", Page);
    }

    #region 绑定代码树形

    private void BindTree()
    {
        TreeNode tnCommonData = new TreeNode("代码类别");
        System.Data.DataTable dtb = _bcb.SelectBranchCostCode();
        for (int i = 0; i < dtb.Rows.Count; i++)
        {
            TreeNode tv = new TreeNode();
            tv.Text = "[" + dtb.Rows[i][1].ToString() + "]" + dtb.Rows[i][0].ToString();
            tv.Value = dtb.Rows[i][1].ToString();
            if (i == 0)
            {
                tv.Selected = true;
            }
            tnCommonData.ChildNodes.Add(tv);
        }
        TVItemType.Nodes.Add(tnCommonData);

    }
    #endregion

    #region 绑定gvItemFabric
    /// <summary>
    /// 绑定gvItemFabric
    /// </summary>
    public void SetData()
    {  //绑定
        gvItemList.DataTableBing();
    }

    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string strJs = string.Empty;
            strJs += " yy_SetRowSelectedAttribute('" + gvItemList.ClientID + "', '" + gvItemList.SelectedRowStyle.CssClass + "',this.id,'" + gvItemList.AllowPaging.ToString() + "');";
            strJs += "yy_ChangeRowClassName(this.id, '" + gvItemList.SelectedRowStyle.CssClass + "', true);";
            if (hidShowColorCol.Value.Equals("0") || hidShowColorCol.Value.Equals(""))
            {
                strJs += "onRowClicked('" + e.Row.Cells[2].Text + "'," + e.Row.RowIndex + ");";
            }
            if (gvItemList.RowClentClick != string.Empty)
            {
                strJs += gvItemList.RowClentClick + "(this.id) ";
            }
            if (strJs != string.Empty)
            {
                e.Row.Attributes.Add("onclick", strJs);
            }
        }
    }

    #endregion
    #region 绑定代码树形
    public void gvItemFabric_Bind()
    {
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvItemList);

        pageModel = GetAllCode(pageModel);

        ColumnsSetting.SetPagingModel(pageModel, gvItemList);
    }

    /// <summary>
    /// 获取当前页数据
    /// </summary>
    /// <param name="pageModel"></param>
    /// <returns></returns>
    public PagingBase GetAllCode(PagingBase pageModel)
    {
        pageModel = _bcb.GetAllCode(TVItemType.SelectedValue.ToString(), pageModel);
        return pageModel;
    }
    #endregion

    #region 选择TreeView节点
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        if (TVItemType.SelectedValue == "代码类别")
        {
            gvItemList.ResetEmptyData();
        }
        
        SetData();
    }
    #endregion
}
