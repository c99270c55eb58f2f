<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_DuductItemCopy" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品扣率复制</title></head>
<body>
<form id="form1" runat="server">
    <h3>商品扣率复制</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    机构：<uc:UCBranchNo ID="ucWarehouse" runat="server" UCBaseType="Branch" />
    类别：<uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" />
    品牌：<uc:UCBaseCode ID="txtItemBrand" runat="server" UCBaseType="TrandMark" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="复制" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
