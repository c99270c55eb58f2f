<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_SaleManPercentage" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>营业员提成</title></head>
<body>
<form id="form1" runat="server">
    <h3>营业员提成</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div id="divQuery">
    日期：<uc:UCOperDate ID="ucOperDateStart" runat="server" />
    分店：<uc:UCBranchNo ID="ucWarehouse" runat="server" UCBaseType="Branch" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" OnClientClick="return saveDeduct(ProCode_Rtm_SaleManPercentage, '所选期间没有销售流水!');" />
    </div>
</form>
</body>
</html>
