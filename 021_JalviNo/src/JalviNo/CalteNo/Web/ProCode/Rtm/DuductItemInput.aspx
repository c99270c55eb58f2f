<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_DuductItemInput" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商品扣率</title></head>
<body>
<form id="form1" runat="server">
    <h3>商品扣率</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    机构：<uc:UCBranchNo ID="ucWarehouse" runat="server" UCBaseType="Branch" />
    商品：<uc:UCBaseCode ID="txtItemNo" runat="server" UCBaseType="ItemNo" />
    扣率：<asp:TextBox ID="txtDiscount" runat="server" />
    备注：<asp:TextBox ID="txtMomo" runat="server" />
    扣率类型：<asp:RadioButton ID="rdoDpfmTypeB" runat="server" Text="按比率" GroupName="rdoDpfmType" />
    <asp:RadioButton ID="rdoDpfmTypeJ" runat="server" Text="实收价格" GroupName="rdoDpfmType" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
</form>
</body>
</html>
