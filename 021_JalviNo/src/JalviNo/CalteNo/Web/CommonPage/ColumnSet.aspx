<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ColumnSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Literal ID="ltlTitle" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Panel ID="Panel1" runat="server"></asp:Panel>
    <asp:Literal ID="Literal1" runat="server" />
    <asp:TextBox ID="PageSize" runat="server" />
    <asp:Literal ID="Literal2" runat="server" />
    <asp:TextBox ID="txtPrintName" runat="server" />
    <tc3:GridViewEx ID="gvCol" runat="server" OnBind="gvCol_Bind" OnRowDataBound="gvCol_RowDataBound" OnRowCommand="gvCol_RowCommand" AutoGenerateColumns="False" AllowPaging="False">
        <Columns>
            <tc3:TemplateFieldEx ColName="col_visible" HeaderText="显示"><ItemTemplate> <input type="checkbox" id="chkView" runat="server" /></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:TemplateFieldEx ColName="prt_visible" HeaderText="打印"><ItemTemplate> <input type="checkbox" id="chkPrintView" runat="server" /></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:BoundFieldEx ColName="col_defname" DataField="col_defname" HeaderText="默认名称" />
            <tc3:EditCellField ColName="col_name" DataField="col_name" HeaderText="名称" />
            <tc3:EditCellField ColName="col_width" DataField="col_width" HeaderText="宽度" />
            <tc3:BoundFieldEx ColName="col_id" DataField="col_id" HeaderText="字段" />
            <tc3:BoundFieldEx ColName="col_order" DataField="col_order" HeaderText="顺序" />
            <tc3:BoundFieldEx ColName="col_flag" DataField="col_flag" HeaderText="标志" />
            <tc3:BoundFieldEx ColName="col_format" DataField="col_format" HeaderText="格式" />
        </Columns>
    </tc3:GridViewEx>
    <table><tr id="trOther" runat="server"><td></td></tr></table>
    <input type="checkbox" id="chkSummary" runat="server" />
    <asp:Literal ID="ltlSummary" runat="server" />
    <input type="checkbox" id="chkFooter2" runat="server" />
    <asp:Literal ID="ltlFooter2" runat="server" />
    <asp:TextBox ID="txtFooter2" runat="server" />
    <input type="checkbox" id="chkFooter1" runat="server" />
    <asp:Literal ID="ltlFooter1" runat="server" />
    <asp:TextBox ID="txtFooter1" runat="server" />
    <input type="checkbox" id="chkFooter3" runat="server" />
    <asp:Literal ID="ltlFooter3" runat="server" />
    <asp:TextBox ID="txtFooter3" runat="server" />
    <asp:Button ID="btnDefaul" runat="server" OnClick="btnDefaul_Click" Text="btnDefaul" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
    <asp:Label ID="labelinfo" runat="server"></asp:Label>
</form>
</body>
</html>
