<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Stm_DynamicSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>类别盘点</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3><asp:Literal ID="ltlTitle" runat="server" /></h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Literal ID="ltlTitle1" runat="server" />
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <tc3:GridViewEx ID="gvList" runat="server" OnBind="gvList_Bind" OnRowDataBound="gvList_OnRowDataBound" AutoGenerateColumns="False">
        <Columns>
            <asp:TemplateField HeaderText="序号"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
            <tc3:BoundFieldEx ColName="code_no" DataField="code_no" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="code_name" DataField="code_name" HeaderText="名称" />
        </Columns>
    </tc3:GridViewEx>
<script type="text/javascript">
    /* A row's double click: its code and name ('[{code_no:..,code_name:..}]'; type '2' a class or brand of the
       count) become this picker's return value, which its opener takes when the picker closes. */
    function ShowSelectValue(value, type) {
        window.returnValue = value;
    }
</script>
</form>
</body>
</html>
