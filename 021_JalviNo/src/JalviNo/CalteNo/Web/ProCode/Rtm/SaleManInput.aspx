<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_SaleManInput" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>营业员</title></head>
<body>
<form id="form1" runat="server">
    <h3>营业员</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    状态：<asp:DropDownList ID="ddlStatus" runat="server" />
    提成比例：<asp:TextBox ID="txtRate" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" Text="连续新增" />
    分店：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" />
    营业员编号：<asp:TextBox ID="txtCodeID" runat="server" />
    营业员名称：<asp:TextBox ID="txtName" runat="server" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
</form>
</body>
</html>
