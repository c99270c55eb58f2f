<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Amd_SystemMsgInput" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>公告</title></head>
<body>
<form id="form1" runat="server">
    <h3>公告</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidItem" runat="server" Style="display: none" />
    <asp:TextBox ID="hidBtnState" runat="server" Style="display: none" />
    <asp:Label ID="lblTitle" runat="server"></asp:Label>
    <asp:TextBox ID="oper_name" runat="server" />
    <asp:TextBox ID="oper_date" runat="server" />
    <uc:UCBaseCode ID="txtTo" runat="server" />
    <asp:TextBox ID="msg_subject" runat="server" />
    <asp:TextBox ID="msg_detail" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="复制" />
</form>
</body>
</html>
