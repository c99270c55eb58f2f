<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_DuductClsInput" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>类别扣率</title></head>
<body>
<form id="form1" runat="server">
    <h3>类别扣率</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    机构：<uc:UCBranchNo ID="ucWarehouse" runat="server" UCBaseType="Branch" />
    扣率：<asp:TextBox ID="txtDiscount" runat="server" />
    类别：<uc:UCBaseCode ID="txtItemClsNo" runat="server" UCBaseType="ItemCls" />
    备注：<asp:TextBox ID="txtMomo" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
    <asp:TextBox ID="hidSave" runat="server" Style="display: none" />
</form>
</body>
</html>
