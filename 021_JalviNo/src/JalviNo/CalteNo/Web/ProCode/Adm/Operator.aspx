<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_Operator" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>操作员管理</title></head>
<body>
<form id="form1" runat="server">
    <h3>操作员管理</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:DropDownList ID="ddlTreeSelect" runat="server" OnSelectedIndexChanged="ddlTreeSelect_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">角色</asp:ListItem><asp:ListItem Value="1">区域</asp:ListItem><asp:ListItem Value="2">分店</asp:ListItem></asp:DropDownList>
    <asp:TreeView ID="TVOpertor" runat="server" OnSelectedNodeChanged="TVOpertor_SelectedNodeChanged" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="修改" />
    <asp:Button ID="btnDelete" runat="server" Text="删除" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="复制" />
    <asp:Button ID="btnGrintCoty" runat="server" OnClick="btnGrintCoty_Click" Text="btnGrintCoty" />
    <asp:Button ID="btnColomnSetCopy" runat="server" OnClick="btnColomnSetCopy_Click" Text="btnColomnSetCopy" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="btnReturn" runat="server" Text="返回" />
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
    <asp:TextBox ID="txtOperorId" runat="server" />
    <asp:DropDownList ID="ddlBranchType" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">自营</asp:ListItem><asp:ListItem Value="1">加盟</asp:ListItem><asp:ListItem Value="2">代理</asp:ListItem></asp:DropDownList>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <tc3:GridViewEx ID="gvOperorList" runat="server" OnBind="gvOperorList_Bind" OnRowDataBound="gvOperorList_RowDataBound"></tc3:GridViewEx>
    <asp:Panel ID="pnlCopy" runat="server"></asp:Panel>
    <asp:TextBox ID="hidCheckedOper" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCopyType" runat="server" Style="display: none" />
    <asp:Label ID="lblPnlTitle" runat="server"></asp:Label>
    <uc:UCBaseCode ID="txtRole" runat="server" UCBaseType="Role" />
    <asp:TextBox ID="hidbranchtype" runat="server" Style="display: none" />
    <asp:TextBox ID="keyWord" runat="server" Style="display: none" />
    <asp:Button ID="select" runat="server" OnClick="select_OnClick" Text="select" />
    <tc3:GridViewEx ID="gvOperaters" runat="server"></tc3:GridViewEx>
    <asp:Button ID="btnCopySave" runat="server" OnClick="btnCopySave_Click" Text="复制" />
    <asp:Button ID="btnCopyClose" runat="server" OnClick="btnCopyClose_Click" Text="复制" />
    <asp:LinkButton ID="lkOperatorId" runat="server" OnClick="lkOperatorId_Click" Text="lkOperatorId" />
    <asp:Button ID="btnDelect" runat="server" OnClick="btnDelect_Click" Text="删除" />
</form>
</body>
</html>
