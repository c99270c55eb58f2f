<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_GZCustomerDetail" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>客户档案编辑</title></head>
<body>
<form id="form1" runat="server">
    <h3>客户档案编辑</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    客户编号：<asp:TextBox ID="txtCust_No" runat="server" />
    客户名称：<asp:TextBox ID="txtCust_Name" runat="server" />
    分店编号：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" />
    联系电话：<asp:TextBox ID="txtCust_Tel" runat="server" />
    联系人：<asp:TextBox ID="txtCust_Man" runat="server" />
    地址：<asp:TextBox ID="txtCust_Addr" runat="server" />
    备注1：<asp:TextBox ID="txtCust_Memo1" runat="server" />
    备注2：<asp:TextBox ID="txtCust_Memo2" runat="server" />
    <asp:TextBox ID="hidIsChanged" runat="server" Style="display: none" />
    <asp:CheckBox ID="cbxAdd" runat="server" Text="连续新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnInsert_Click" Text="保存" />
    <asp:TextBox ID="hidBranchNo" runat="server" Style="display: none" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="保存" Style="display: none" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
