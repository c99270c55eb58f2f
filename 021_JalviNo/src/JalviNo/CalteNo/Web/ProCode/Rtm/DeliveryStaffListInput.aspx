<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_DeliveryStaffListInput" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>送货员</title></head>
<body>
<form id="form1" runat="server">
    <h3>送货员</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="divFrom">
    分店：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" />
    编号：<asp:TextBox ID="txtCodeID" runat="server" />
    名称：<asp:TextBox ID="txtName" runat="server" />
    提成比例：<asp:TextBox ID="txtRate" runat="server" />
    状态：<asp:DropDownList ID="ddlStatus" runat="server" />
    配送区域：<asp:TextBox ID="txtBranchList" runat="server" OnTextChanged="txtBranchList_TextChanged" AutoPostBack="True" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <asp:CheckBox ID="chkInsert" runat="server" Text="连续新增" />
    <asp:Label ID="lbInfo" runat="server"></asp:Label>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
    </div>
</form>
</body>
</html>
