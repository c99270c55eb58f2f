<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipAccClear" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>积分清零</title></head>
<body>
<form id="form1" runat="server">
    <h3>积分清零</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div>门店：<uc:UCBaseCode ID="txtBranchNo" runat="server" UCBaseType="Branch" /></div>
    <div>特殊密码：<asp:TextBox ID="txtPassword" runat="server" /></div>
    <div>会员等级：<uc:UCBaseCode ID="txtVipType" runat="server" UCBaseType="VipType" /></div>
    <div>积分截止日期：<asp:TextBox ID="vip_end_date" runat="server" /></div>
    <asp:Button ID="btnSign" runat="server" OnClick="btnSign_Click" Text="积分清零" />
</form>
</body>
</html>
