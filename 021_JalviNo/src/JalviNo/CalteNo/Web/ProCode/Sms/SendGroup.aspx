<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Sms_SendGroup" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnAdd" runat="server" OnServerClick="btnAdd_Click">btnAdd</button>
    <input type="text" id="hideFileName" runat="server" />
    <input type="file" id="fileUploadVip" runat="server" />
    <button type="button" id="btnImport" runat="server" OnServerClick="btnExcelImport_Click">btnImport</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">btnDelete</button>
    <button type="button" id="btnSend" runat="server" OnServerClick="btnSend_Click">btnSend</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" />
    <asp:TextBox ID="hidRowNum" runat="server" />
    <asp:TextBox ID="hidParentCls" runat="server" />
    <tc3:GridViewEx ID="gvPhoneNum" runat="server" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
        <tc3:BoundFieldEx ColName="name" DataField="name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="mobelNmu" DataField="mobelNmu" HeaderText="手机号码" />
        <tc3:BoundFieldEx ColName="cardId" DataField="cardId" HeaderText="卡号" />
    </Columns>
    </tc3:GridViewEx>
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:TextBox ID="txtMobile" runat="server" />
    <asp:TextBox ID="txtContent" runat="server" />
    <asp:Label ID="lblLen" runat="server"></asp:Label>
    <asp:TextBox ID="txtEnd" runat="server" />
    <asp:Button ID="btnSendAF" runat="server" Text="btnSendAF" />
</form>
</body>
</html>
