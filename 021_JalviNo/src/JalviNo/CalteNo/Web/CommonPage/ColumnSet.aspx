<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ColumnSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>列表设置</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3><asp:Literal ID="ltlTitle" runat="server" Text="列表设置" /></h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Panel ID="Panel1" runat="server"></asp:Panel>
    <asp:Literal ID="Literal1" runat="server" Text="每页行数：" />
    <asp:TextBox ID="PageSize" runat="server" />
    <asp:Literal ID="Literal2" runat="server" Text="报表名称：" />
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
            <tc3:TemplateFieldEx ColName="col_btn" HeaderText="排序"><ItemTemplate><asp:LinkButton ID="lnkUp" runat="server" CommandName="ChangeRowUp" CommandArgument='<%# Container.DataItemIndex %>' Text="上移" /> <asp:LinkButton ID="lnkDown" runat="server" CommandName="ChangeRowDown" CommandArgument='<%# Container.DataItemIndex %>' Text="下移" /></ItemTemplate></tc3:TemplateFieldEx>
        </Columns>
    </tc3:GridViewEx>
    <table><tr id="trOther" runat="server" visible="false"><td>
    <input type="checkbox" id="chkSummary" runat="server" />
    <asp:Literal ID="ltlSummary" runat="server" Text="大写金额栏" />
    <input type="checkbox" id="chkFooter2" runat="server" />
    <asp:Literal ID="ltlFooter2" runat="server" Text="页脚2：" />
    <asp:TextBox ID="txtFooter2" runat="server" />
    <input type="checkbox" id="chkFooter1" runat="server" />
    <asp:Literal ID="ltlFooter1" runat="server" Text="页脚1：" />
    <asp:TextBox ID="txtFooter1" runat="server" />
    <input type="checkbox" id="chkFooter3" runat="server" />
    <asp:Literal ID="ltlFooter3" runat="server" Text="页脚3：" />
    <asp:TextBox ID="txtFooter3" runat="server" />
    </td></tr></table>
    <asp:Button ID="btnDefaul" runat="server" OnClick="btnDefaul_Click" Text="恢复默认" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
    <asp:Label ID="labelinfo" runat="server"></asp:Label>
</form>
</body>
</html>
