<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipInfoInput" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>会员资料</title></head>
<body>
<form id="form1" runat="server">
    <h3>会员资料</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <table>
        <tr><td>会员ID：</td><td><asp:TextBox ID="card_id" runat="server" /></td><td>会员卡号：</td><td><asp:TextBox ID="card_no" runat="server" /></td></tr>
        <tr><td>会员等级：</td><td><asp:DropDownList ID="card_type" runat="server"><asp:ListItem Value="" Text="请选择" /></asp:DropDownList></td>
            <td>姓名：</td><td><asp:TextBox ID="vip_name" runat="server" /></td></tr>
        <tr><td>性别：</td><td><asp:DropDownList ID="vip_sex" runat="server"><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList></td>
            <td>手机：</td><td><asp:TextBox ID="mobile" runat="server" /></td></tr>
        <tr><td>电话：</td><td><asp:TextBox ID="vip_tel" runat="server" /></td><td>生日：</td><td><asp:TextBox ID="birthday" runat="server" /></td></tr>
        <tr><td>邮箱：</td><td><asp:TextBox ID="vip_email" runat="server" /></td><td>地址：</td><td><asp:TextBox ID="vip_add" runat="server" /></td></tr>
        <tr><td>开始日期：</td><td><asp:TextBox ID="vip_start_date" runat="server" /></td><td>结束日期：</td><td><asp:TextBox ID="vip_end_date" runat="server" /></td></tr>
        <tr><td>备注：</td><td colspan="3"><asp:TextBox ID="memo" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
