<%@ Page Language="C#" AutoEventWireup="true" Inherits="CommonPage_ParStopWindow" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>部分终止</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>部分终止</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    编码/名称：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_Click" Text="查询" />
    <asp:RadioButtonList ID="RadioParState" runat="server" OnSelectedIndexChanged="RadioParState_SelectedIndexChanged" AutoPostBack="True" RepeatDirection="Horizontal">
        <asp:ListItem Value="" Selected="True">全部</asp:ListItem>
        <asp:ListItem Value="0">未终止</asp:ListItem>
        <asp:ListItem Value="1">已终止</asp:ListItem>
    </asp:RadioButtonList>
    <tc3:GridViewEx ID="gvItemList" runat="server" AllowPaging="False" AutoGenerateColumns="False"><Columns><tc3:TemplateFieldEx ColName="cbitem" HeaderText="选择"><ItemTemplate><input type="checkbox" id="cbitem" runat="server" /></ItemTemplate></tc3:TemplateFieldEx></Columns></tc3:GridViewEx>
    <input type="hidden" id="hidplanno" runat="server" />
    <input type="hidden" id="hidtotype" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="终止" />
    <script type="text/javascript">
        /* btnSave's answer: result '1' when the checked rows were stopped (the list is bound again), else '0' with the
           reason the save gave. */
        function SaveCallback(result, errmsg) {
            if (result == '1') {
                alert('终止成功！');
            } else {
                alert('终止失败！' + (errmsg ? errmsg : ''));
            }
        }
    </script>
</form>
</body>
</html>
