/*
 * Shows a picker for organisations (branches), with a tree of branch areas on the left and a grid
 * of matching branches on the right. On each request, Page_Load turns off drop-down types
 * according to trade type, operator and the enable_hq_pos system value. On the first load it also
 * fills the area tree, binds the grid and adjusts the options for the type_no query value.
 * DataBindGridView builds the grid data from the keyword box, the selected tree node, the selected
 * type and the login context, read afresh on each bind. Changing the tree node or running a query
 * rebinds the grid.
 */
using System;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.BLL;
using System.Data;

namespace JalviNo.CalteNo.Web.CommonPage
{
    public class CommonPage_TreeBranchSelected : BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.WebControls.DropDownList ddlTreeSelect;
        protected System.Web.UI.WebControls.TextBox txtQuery;
        protected System.Web.UI.WebControls.Button hidQuery;
        protected System.Web.UI.WebControls.TreeView TVItemType;
        protected GridViewEx gvItemList;
        protected System.Web.UI.WebControls.HiddenField hidMutilSelectFlag;
        protected System.Web.UI.WebControls.HiddenField hidSelectAllFlag;
        protected System.Web.UI.WebControls.HiddenField hidShowColorCol;
        protected System.Web.UI.WebControls.HiddenField hidReturnRowData;
        protected System.Web.UI.WebControls.HiddenField hidCallback;
        protected System.Web.UI.WebControls.HiddenField hidCallbackArgs;
        protected System.Web.UI.WebControls.HiddenField hidRowCount;
        protected System.Web.UI.WebControls.TextBox hidPreItem;
        protected System.Web.UI.WebControls.Button btnAll;

        /// <summary>
        /// Business-layer objects created once per page instance; the branch info and branch area
        /// ones are used below, the status one is not referenced in this class.
        /// </summary>
        BDBranchInfoBll _branchInfoBll = new BDBranchInfoBll();
        BDBranchAreaBll _branchAreaBll = new BDBranchAreaBll();
        SYSPosStatusBll _sysPosStatusBll = new SYSPosStatusBll();

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 经营方式限制

            // Runs on every request, before the postback check, so the restriction is applied
            // again on each round trip. Items are matched by value or by text, so a renamed or
            // re-valued item is still caught by the other test.
            if (GVar.TradeType != "1" && GVar.TradeType != "0" && GVar.OperId != "1001")
            {
                foreach (ListItem item in ddlTreeSelect.Items)
                {
                    if (item.Value == "1" || item.Text == "加盟总部/加盟商")
                    {
                        item.Enabled = false;
                    }
                }
            }

            #endregion

            #region 加盟相关系统参数限制
            // Unless the enable_hq_pos system value is "1" (default "0" when unset), the item with
            // value "0" is disabled.
            if (PubClass.GetSystemValue("enable_hq_pos", "0") != "1")
            {
                foreach (ListItem item in ddlTreeSelect.Items)
                {
                    if (item.Value == "0" || item.Text == "总部")
                    {
                        item.Enabled = false;
                    }
                }
            }
            #endregion

            // The fixed hint text in the box is shown in silver and any real keyword in black.
            // DataBindGridView treats the same hint text as an empty keyword.
            if (txtQuery.Text == "关键字可输入机构编码、名称进行查询")
            {
                txtQuery.ForeColor = System.Drawing.Color.Silver;
            }
            else
            {
                txtQuery.ForeColor = System.Drawing.Color.Black;
            }
            base.Title = "机构选择";
            if (!base.IsPostBack)
            {
                this.TreeBindData();
                string typeNo = Request.QueryString["type_no"];
                //增加配送中心
                if (typeNo == "BranchPX")
                {
                    ddlTreeSelect.Items.Add(new ListItem("配送中心", "2"));
                }

                //区域移动
                if ((typeNo != "VRP" && GVar.LoginBranchNo == "0000") || ("VRP".Equals(typeNo) && !"0000".Equals(GVar.LoginBranchNo)))
                {
                    btnAll.Style.Add("display", "none");
                }
            }

        }

        private void TreeBindData()
        {
            this.TVItemType.Nodes.Clear();
            // The root has value "", which DataBindGridView reads as no area filter. Area nodes
            // are added one level below it and have no children of their own.
            TreeNode treeNode = new TreeNode("所有区域", "");
            treeNode.Expanded = true;//节点展开显示
            this.TVItemType.Nodes.Add(treeNode);

            DataTable branchType = _branchAreaBll.Select();
            DataRow[] branchTypeRows = branchType.Select();
            foreach (DataRow rowData in branchTypeRows)
            {
                TreeNode node = new TreeNode();
                node.Text = "[" + rowData["branch_clsno"].ToString().Trim() + "]" + rowData["branch_clsname"].ToString();
                node.Value = rowData["branch_clsno"].ToString().Trim();
                node.Expanded = false;//节点折叠显示
                treeNode.ChildNodes.Add(node);
            }
            // The grid is bound after the tree is built, when no node is selected yet, so the
            // first listing is unfiltered by area.
            gvItemList.DataTableBing();
        }

        /// <summary>
        /// Descends through the first child at each level, expanding nodes that have children, and
        /// selects the first leaf it reaches. Later siblings pass through the loop without action
        /// because only i == 0 is handled.
        /// </summary>
        private void SelectFirstTreeNode(TreeNode treeNode)
        {
            int i = 0;
            foreach (TreeNode node in treeNode.ChildNodes)
            {
                if (i == 0)
                {
                    if (node.ChildNodes.Count > 0)
                    {
                        node.Expanded = true;
                        this.SelectFirstTreeNode(node);
                    }
                    else
                    {
                        node.Select();
                        break;
                    }
                }
                i++;
            }
        }

        protected void On_TreeNodePopulate(object sender, TreeNodeEventArgs e)
        {
        }
        protected void gvItemList_Bind()
        {
            this.DataBindGridView();
        }

        /// <summary>
        /// 数据源绑定
        /// </summary>
        public void DataBindGridView()
        {
            string txtQueryStr = "";  //定义虚字符串
            if (txtQuery.Text.Trim() != "关键字可输入机构编码、名称进行查询")
            {
                txtQueryStr = txtQuery.Text.Trim();
            }

            string typeNo = Request.QueryString["type_no"];

            string strTreeSelect = this.TVItemType.SelectedValue;
            string ddlSelect = this.ddlTreeSelect.SelectedValue;

            //据typeNo判断treeSelectValue缺失值取值
            if (typeNo == "BranchPX")
            {
                // With "ALL" or no type chosen, the filter becomes a list of quoted codes that
                // depends on type_no. Example: no type_no, "ALL" selected and enable_hq_pos "1"
                // gives "'3','8','1','0'".
                if (ddlSelect == "ALL" || string.IsNullOrEmpty(ddlSelect))
                {
                    ddlSelect = "'0','3','8','2','1'";
                }
            }
            else if (typeNo == "VRP")
            {
                if (ddlSelect == "ALL" || string.IsNullOrEmpty(ddlSelect))
                {
                    ddlSelect = "'0','3','8','2','1'";
                }
            }
            else if (typeNo == "VIPGoods")
            {
                if (ddlSelect == "ALL" || string.IsNullOrEmpty(ddlSelect))
                {
                    ddlSelect = "'0','3','8','1'";
                }
            }
            else
            {
                if (ddlSelect == "ALL" || string.IsNullOrEmpty(ddlSelect))
                {
                    ddlSelect = "'3','8','1'";
                    //查询参数：允许查询总部机构
                    if (PubClass.GetSystemValue("enable_hq_pos", "0") == "1")
                    {
                        ddlSelect += ",'0'";
                    }
                }
            }

            String loginBranchNo = GVar.LoginBranchNo;
            String operId = GVar.OperId;
            string tradeType = GVar.TradeType;
            // 如果是平台操作员，机构只能查看本平台的机构
            if (loginBranchNo == "0000" && GVar.IsAreaOper)
            {
                loginBranchNo = GVar.CBranchAearNo;
                tradeType = "99";
            }
            System.Data.DataTable dt = _branchInfoBll.SelectBranch21(txtQueryStr, strTreeSelect, ddlSelect, loginBranchNo, tradeType, operId);
            // A null table means the query could not run, so an exception is thrown rather than
            // binding an empty grid.
            if (dt == null)
            {
                throw new Exception("设置信息残缺！");
            }
            else
            {
                if (typeNo == "AllBranch" || typeNo == "VIPGoods")
                {
                    // An empty selected value means the root or no node is selected. In that case,
                    // for AllBranch and VIPGoods, a synthetic "ALL" row is put at index 0, so it
                    // is the first row offered.
                    if (strTreeSelect == "")
                    {
                        DataRow drAllBranch = dt.NewRow();
                        drAllBranch["branch_no"] = "ALL";
                        drAllBranch["branch_name"] = "所有分店";
                        dt.Rows.InsertAt(drAllBranch, 0);
                    }
                }
                gvItemList.DtSource = dt;
            }
        }

        /// <summary>
        /// 重新获取包括排序、分组的DataTable
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        private DataTable GetNewDataTable(DataTable dt, string condition)
        {
            // Clone copies only the schema. The rows matching the filter expression are then
            // imported one by one. The result is filtered but not reordered beyond what Select
            // returns.
            DataTable newdt = new DataTable();
            newdt = dt.Clone(); //复制表结构
            DataRow[] rows = dt.Select(condition);
            for (int i = 0; i < rows.Length; i++)
            {
                newdt.ImportRow(rows[i]);
            }
            return newdt;
        }

        protected void gvItemList_CellEdit(object sender, GridViewCellEventArgs e)
        {
        }

        protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
        {
            // Going back to page 0 before rebinding keeps a now shorter result from being shown at
            // a page index past its end.
            gvItemList.CurrentPageIndex = 0;
            gvItemList.DataTableBing();
        }

        protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
        {
        }

        public void btnSelectAllEvent(object sender, EventArgs e)
        {
        }

        protected void hidQuery_OnClick(object sender, EventArgs e)
        {
            if (txtQuery.Text == "关键字可输入货号、品名、自编码、助记码、附加条码进行查询")
                txtQuery.Text = "";
            this.gvItemList.DataTableBing();
        }
    }
}
