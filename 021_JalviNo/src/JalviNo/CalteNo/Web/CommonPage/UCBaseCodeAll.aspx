<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_UCBaseCodeAll" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>基础代码选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3><%= Page.Title %></h3>
    <asp:TextBox ID="txtPageName" runat="server" Style="display: none" />
    <asp:TextBox ID="txtUCType" runat="server" Style="display: none" />
    <asp:TextBox ID="txtItemNO" runat="server" Style="display: none" />
    <asp:TextBox ID="txtValueNotIn" runat="server" Style="display: none" />
    <asp:TextBox ID="hidflg" runat="server" Style="display: none" />
    <input type="hidden" id="HidNO" runat="server" />
    <input type="hidden" id="HidName" runat="server" />
    <div id="divDetail" runat="server"></div>
    <asp:Label ID="lblQuery" runat="server"></asp:Label>
    编码/名称：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="查询" />
    <asp:Button ID="btnInsert" runat="server" Text="新增" Visible="false" />
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="确定" />
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" Text="清空" />
    <tc3:GridViewEx ID="gvBaseCode" runat="server" OnRowDataBound="gvBaseCode_RowDataBound" OnBind="gvBaseCode_Bing" AutoGenerateColumns="False">
        <Columns>
            <tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" />
            <tc3:BoundFieldEx ColName="code" DataField="code" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="name" DataField="name" HeaderText="名称" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
</form>
</body>
</html>
