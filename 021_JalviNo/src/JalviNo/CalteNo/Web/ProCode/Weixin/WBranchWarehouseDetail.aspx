<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_WBranchWarehouseDetail" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>分店维护</title></head>
<body>
<form id="form1" runat="server">
    <h3>分店维护</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    门店：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" />
    电话：<asp:TextBox ID="txtbranch_tel" runat="server" />
    营业时间：<asp:TextBox ID="txtSaleTime" runat="server" />
    经度：<asp:TextBox ID="txtLongitude" runat="server" />
    纬度：<asp:TextBox ID="txtLatitude" runat="server" />
    省：<asp:TextBox ID="txtProvice" runat="server" />
    市：<asp:TextBox ID="txtCity" runat="server" />
    地址：<asp:TextBox ID="txtbranch_address" runat="server" />
    备注：<asp:TextBox ID="txtbranch_desc" runat="server" />
    <asp:TextBox ID="hidIsChanged" runat="server" Style="display: none" />
    <asp:CheckBox ID="cbxAdd" runat="server" Text="连续新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnInsert_Click" Text="保存" />
    <asp:TextBox ID="hidBranchNo" runat="server" Style="display: none" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="保存" Style="display: none" />
    <asp:Button ID="btnExit" runat="server" OnClick="btnExit_Click" Text="返回" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="删除" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
