<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_UCBaseCode" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>基础代码选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <h3><%= Page.Title %></h3>
    <asp:Button ID="btnClear" runat="server" OnClick="btnClear_Click" Text="清空" Visible="false" />
    <asp:Button ID="btnInsert" runat="server" Text="新增" Visible="false" />
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="确定" Visible="false" />
    <tc3:GridViewEx ID="gvBaseCode" runat="server" OnSorting="gvBaseCode_Sorting" OnPageIndexChanging="gvBaseCode_PageIndexChanging" OnRowDataBound="gvBaseCode_RowDataBound" OnBind="gvBaseCode_Bing" AutoGenerateColumns="False">
        <Columns>
            <tc3:TemplateFieldEx ColName="rownum" ColFlag="1" HeaderText="序号" />
            <tc3:BoundFieldEx ColName="code" DataField="code" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="name" DataField="name" HeaderText="名称" />
            <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
        </Columns>
    </tc3:GridViewEx>
    <asp:TextBox ID="hidCondition" runat="server" Style="display: none" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="查询" />
    <asp:TextBox ID="hidflg" runat="server" Style="display: none" />
    <asp:Label ID="lblDate" runat="server" Visible="false">日期：</asp:Label>
    <asp:Label ID="lblTitel" runat="server"></asp:Label>
    <asp:Label ID="lblZhi" runat="server" Visible="false">至</asp:Label>
    <asp:Label ID="lblbranch" runat="server" Visible="false">机构：</asp:Label>
    <asp:HiddenField ID="txtBeginDate" runat="server" />
    <uc:UCBranchNo ID="txtBranchNo" runat="server" Visible="false" />
    <asp:HiddenField ID="txtEndDate" runat="server" />
    <asp:TextBox ID="txtItemNO" runat="server" Style="display: none" />
    <asp:TextBox ID="txtPageName" runat="server" Style="display: none" />
    编码/名称：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:TextBox ID="txtUCType" runat="server" Style="display: none" />
</form>
</body>
</html>
