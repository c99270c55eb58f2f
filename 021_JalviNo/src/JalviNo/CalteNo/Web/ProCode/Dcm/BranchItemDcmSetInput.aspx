<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_BranchItemDcmSetInput" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>门店配送商品</title></head>
<body>
<form id="form1" runat="server">
    <h3>门店配送商品</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    商品：<uc:UCBaseCode ID="txtItemNo" runat="server" UCBaseType="ItemNo" />
    最大配送量：<asp:TextBox ID="txtMaxQty" runat="server" />
    最小配送量：<asp:TextBox ID="txtMinQty" runat="server" />
    备注：<asp:TextBox ID="txtMomo" runat="server" />
    机构：<uc:UCBaseCode ID="ucWarehouse" runat="server" UCBaseType="Branch" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
