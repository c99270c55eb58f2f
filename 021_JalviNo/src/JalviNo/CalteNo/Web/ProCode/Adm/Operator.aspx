<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Title="操作员管理" Inherits="ProCode_Adm_Operator" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>操作员管理</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>查看方式：<asp:DropDownList ID="ddlTreeSelect" runat="server" OnSelectedIndexChanged="ddlTreeSelect_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">角色</asp:ListItem><asp:ListItem Value="1">区域</asp:ListItem><asp:ListItem Value="2">分店</asp:ListItem></asp:DropDownList></div>
    <asp:TreeView ID="TVOpertor" runat="server" OnSelectedNodeChanged="TVOpertor_SelectedNodeChanged" />
    <div id="div_RootHeader">
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="修改" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" Style="display: none" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="复制" />
    <asp:Button ID="btnGrintCoty" runat="server" OnClick="btnGrintCoty_Click" Text="权限复制" />
    <asp:Button ID="btnColomnSetCopy" runat="server" OnClick="btnColomnSetCopy_Click" Text="列设置复制" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="btnReturn" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
    </div>
    <asp:TextBox ID="hidIsSetClick" runat="server" Style="display: none" />
    <asp:TextBox ID="hidRolesNo" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentRole" runat="server" Style="display: none" />
    <asp:TextBox ID="hidTic" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectRoleId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBtnState" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <asp:TextBox ID="hidOperatorID" runat="server" Style="display: none" />
    <asp:TextBox ID="hidOperatorsID" runat="server" Style="display: none" />
    <asp:TextBox ID="hidPar" runat="server" Style="display: none" />
    <div>关键字：<asp:TextBox ID="txtOperorId" runat="server" />
    机构类型：<asp:DropDownList ID="ddlBranchType" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">自营</asp:ListItem><asp:ListItem Value="1">加盟</asp:ListItem><asp:ListItem Value="2">代理</asp:ListItem></asp:DropDownList>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" /></div>
    <div id="divQuery"><div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvOperorList" runat="server" OnBind="gvOperorList_Bind" OnRowDataBound="gvOperorList_RowDataBound" AutoGenerateColumns="False" data-selbox="hidOperatorID">
        <Columns>
            <tc3:TemplateFieldEx ColName="chk" HeaderText="选择"><ItemTemplate><input type="checkbox" /></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:HyperLinkFieldEx ColName="oper_id" DataTextField="oper_id" HeaderText="操作员编码" />
            <tc3:BoundFieldEx ColName="oper_name" DataField="oper_name" HeaderText="操作员名称" />
            <tc3:BoundFieldEx ColName="oper_status" DataField="oper_status" HeaderText="状态" />
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="机构编码" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" />
            <tc3:BoundFieldEx ColName="area_no" DataField="area_no" HeaderText="区域" />
            <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机号" />
            <tc3:BoundFieldEx ColName="last_time" DataField="last_time" HeaderText="最后登录时间" />
        </Columns>
    </tc3:GridViewEx>
    </div></div>
    <asp:Panel ID="pnlCopy" runat="server" Style="display: none">
    <asp:TextBox ID="hidCheckedOper" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCopyType" runat="server" Style="display: none" />
    <h4><asp:Label ID="lblPnlTitle" runat="server">复制到操作员</asp:Label></h4>
    <div>角色：<uc:UCBaseCode ID="txtRole" runat="server" UCBaseType="Role" /></div>
    <asp:TextBox ID="hidbranchtype" runat="server" Style="display: none" />
    <div>关键字：<asp:TextBox ID="keyWord" runat="server" />
    <asp:Button ID="select" runat="server" OnClick="select_OnClick" Text="查询" /></div>
    <tc3:GridViewEx ID="gvOperaters" runat="server" AutoGenerateColumns="False" data-selbox="hidCheckedOper">
        <Columns>
            <tc3:TemplateFieldEx ColName="chk" HeaderText="选择"><ItemTemplate><input type="checkbox" /></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:BoundFieldEx ColName="oper_id" DataField="oper_id" HeaderText="操作员编码" />
            <tc3:BoundFieldEx ColName="oper_name" DataField="oper_name" HeaderText="操作员名称" />
        </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="btnCopySave" runat="server" OnClick="btnCopySave_Click" Text="保存" />
    <asp:Button ID="btnCopyClose" runat="server" OnClick="btnCopyClose_Click" Text="关闭" />
    </asp:Panel>
    <asp:LinkButton ID="lkOperatorId" runat="server" OnClick="lkOperatorId_Click" Text="lkOperatorId" Style="display: none" />
    <asp:Button ID="btnDelect" runat="server" OnClick="btnDelect_Click" Text="删除" />
</asp:Content>
