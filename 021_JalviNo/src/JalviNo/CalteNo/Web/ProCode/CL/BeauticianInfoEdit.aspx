<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_CL_BeauticianInfoEdit" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>美容师档案</title></head>
<body>
<form id="form1" runat="server">
    <h3>美容师档案</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    美容师编号：<asp:TextBox ID="txtBeauticianNo" runat="server" />
    美容师姓名：<asp:TextBox ID="txtBeauticianName" runat="server" />
    美容师类型：<asp:DropDownList ID="ddlType" runat="server" />
    门店：<uc:UCBranchNo ID="txtBranchNo" runat="server" UCBaseType="Branch" />
    <asp:CheckBox ID="chkStatus" runat="server" Text="启用" />
    备注：<asp:TextBox ID="txtMemo" runat="server" />
    <asp:TextBox ID="hidIsChanged" runat="server" Style="display: none" />
    <asp:CheckBox ID="chkContinue" runat="server" Text="连续新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
