<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Amd_PublicNotice" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>公告管理</title></head>
<body>
<form id="form1" runat="server">
    <h3>公告管理</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <table id="mainTB" runat="server"><tr><td></td></tr></table>
    <asp:TextBox ID="hidTypeId" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    <asp:TextBox ID="hidNotCheckMod" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <button type="button" id="btnInsert" runat="server" OnServerClick="btnInsert_Click">新增</button>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">设置</button>
    <button type="button" id="btnReturn" runat="server">返回</button>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <tc3:GridViewEx ID="gvMsg" runat="server" OnBind="gvMsg_Bind"></tc3:GridViewEx>
    <asp:HiddenField ID="HFlowID" runat="server" />
    <asp:HiddenField ID="HFlowID2" runat="server" />
</form>
</body>
</html>
