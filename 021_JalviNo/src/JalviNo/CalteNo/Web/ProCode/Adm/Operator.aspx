<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Adm_Operator" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:DropDownList ID="ddlTreeSelect" runat="server" OnSelectedIndexChanged="ddlTreeSelect_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">角色</asp:ListItem><asp:ListItem Value="1">区域</asp:ListItem><asp:ListItem Value="2">分店</asp:ListItem></asp:DropDownList>
    <asp:TreeView ID="TVOpertor" runat="server" OnSelectedNodeChanged="TVOpertor_SelectedNodeChanged" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" Text="btnModify" />
    <asp:Button ID="btnDelete" runat="server" Text="btnDelete" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="btnCopy" />
    <asp:Button ID="btnGrintCoty" runat="server" OnClick="btnGrintCoty_Click" Text="btnGrintCoty" />
    <asp:Button ID="btnColomnSetCopy" runat="server" OnClick="btnColomnSetCopy_Click" Text="btnColomnSetCopy" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <asp:Button ID="btnReturn" runat="server" Text="btnReturn" />
    <asp:TextBox ID="hidIsSetClick" runat="server" />
    <asp:TextBox ID="hidRolesNo" runat="server" />
    <asp:TextBox ID="hidParentRole" runat="server" />
    <asp:TextBox ID="hidTic" runat="server" />
    <asp:TextBox ID="hidSelectRoleId" runat="server" />
    <asp:TextBox ID="hidBtnState" runat="server" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:TextBox ID="hidOperatorID" runat="server" />
    <asp:TextBox ID="hidOperatorsID" runat="server" />
    <asp:TextBox ID="hidPar" runat="server" />
    <asp:TextBox ID="txtOperorId" runat="server" />
    <asp:DropDownList ID="ddlBranchType" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">自营</asp:ListItem><asp:ListItem Value="1">加盟</asp:ListItem><asp:ListItem Value="2">代理</asp:ListItem></asp:DropDownList>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <tc3:GridViewEx ID="gvOperorList" runat="server" OnBind="gvOperorList_Bind" OnRowDataBound="gvOperorList_RowDataBound"></tc3:GridViewEx>
    <asp:Panel ID="pnlCopy" runat="server"></asp:Panel>
    <asp:TextBox ID="hidCheckedOper" runat="server" />
    <asp:TextBox ID="hidCopyType" runat="server" />
    <asp:Label ID="lblPnlTitle" runat="server"></asp:Label>
    <uc:UCBaseCode ID="txtRole" runat="server" UCBaseType="Role" />
    <asp:TextBox ID="hidbranchtype" runat="server" />
    <asp:TextBox ID="keyWord" runat="server" />
    <asp:Button ID="select" runat="server" OnClick="select_OnClick" Text="select" />
    <tc3:GridViewEx ID="gvOperaters" runat="server"></tc3:GridViewEx>
    <asp:Button ID="btnCopySave" runat="server" OnClick="btnCopySave_Click" Text="btnCopySave" />
    <asp:Button ID="btnCopyClose" runat="server" OnClick="btnCopyClose_Click" Text="btnCopyClose" />
    <asp:LinkButton ID="lkOperatorId" runat="server" OnClick="lkOperatorId_Click" Text="lkOperatorId" />
    <asp:Button ID="btnDelect" runat="server" OnClick="btnDelect_Click" Text="btnDelect" />
</form>
</body>
</html>
