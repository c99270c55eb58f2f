<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Sms_SendGroup" Title="群发短信" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>群发短信</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="div_RootHeader">
    <button type="button" id="btnAdd" runat="server" OnServerClick="btnAdd_Click">选择联系人</button>
    <input type="text" id="hideFileName" runat="server" style="display: none" />
    导入手机号码：<input type="file" id="fileUploadVip" runat="server" />
    <button type="button" id="btnImport" runat="server" OnServerClick="btnExcelImport_Click">导入</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnSend" runat="server" OnServerClick="btnSend_Click">发送</button>
    <button type="button" id="btnReturn" runat="server" onclick="CloseTabPage()">返回</button>
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="刷新" Style="display: none" />
    <asp:TextBox ID="hidRowNum" runat="server" Style="display: none" />
    <asp:TextBox ID="hidParentCls" runat="server" Style="display: none" />
    </div>
    <div id="SheetDetailDiv">
    联系人列表：
    <tc3:GridViewEx ID="gvPhoneNum" runat="server" AutoGenerateColumns="False" data-selbox="hidRowNum" data-selcol="3">
    <Columns>
        <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
        <tc3:BoundFieldEx ColName="name" DataField="name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="mobelNmu" DataField="mobelNmu" HeaderText="手机号码" />
        <tc3:BoundFieldEx ColName="cardId" DataField="cardId" HeaderText="卡号" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    <table>
        <tr><td>发送主题：</td><td><asp:TextBox ID="txtMemo" runat="server" /></td></tr>
        <tr><td>手机号码：</td><td><asp:TextBox ID="txtMobile" runat="server" /></td></tr>
        <tr><td>发送内容：</td><td><asp:TextBox ID="txtContent" runat="server" /> <asp:Label ID="lblLen" runat="server"></asp:Label></td></tr>
        <tr><td>短信结尾：</td><td><asp:TextBox ID="txtEnd" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSendAF" runat="server" Text="发送" Style="display: none" />
</asp:Content>
