<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_BranchItemPriceSetInput" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>门店商品价格</title></head>
<body>
<form id="form1" runat="server">
    <h3>门店商品价格</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    机构：<uc:UCBranchNo ID="ucWarehouse" runat="server" UCBaseType="Branch" />
    商品：<uc:UCBaseCode ID="txtItemNo" runat="server" UCBaseType="ItemNo" />
    最高价：<asp:TextBox ID="txtMaxPrice" runat="server" />
    最低价：<asp:TextBox ID="txtMinPrice" runat="server" />
    备注：<asp:TextBox ID="txtMomo" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
    <asp:TextBox ID="hidSave" runat="server" Style="display: none" />
</form>
</body>
</html>
