<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_GiftCertificateBatch" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidGiftType" runat="server" />
    <asp:TextBox ID="hidSelVip" runat="server" />
    <asp:TextBox ID="checkedVip" runat="server" />
    <asp:TextBox ID="uncheckedVip" runat="server" />
    <asp:TextBox ID="txtCertCodeAll" runat="server" />
    <asp:DropDownList ID="ddlCertTypeAll" runat="server" />
    <asp:TextBox ID="txtCertValAll" runat="server" />
    <asp:TextBox ID="txtDescribleAll" runat="server" />
    <asp:TextBox ID="txtPreAll" runat="server" />
    <asp:TextBox ID="txtGiftBeginNoAll" runat="server" />
    <asp:TextBox ID="txtQtyAll" runat="server" />
    <asp:TextBox ID="txtStepAll" runat="server" />
    <asp:TextBox ID="txtVipNums" runat="server" />
    <asp:TextBox ID="txtRandomAll" runat="server" />
    <asp:TextBox ID="txtOperIdAll" runat="server" />
    <asp:TextBox ID="txtBranchAll" runat="server" />
    <uc:UCBranchNo ID="txtUcBranchNo" runat="server" />
    <asp:DropDownList ID="ddlStatusAll" runat="server" />
    <asp:TextBox ID="txtOperDateAll" runat="server" />
    <uc:UCCalendar ID="txtValidDateAll" runat="server" />
    <asp:TextBox ID="txtMemo" runat="server" />
    <asp:TextBox ID="txtVipSearch" runat="server" />
    <asp:DropDownList ID="ddlVipGrade" runat="server" />
    <asp:TextBox ID="txtRecordCount" runat="server" />
    <input type="text" id="hideFileName" runat="server" />
    <asp:FileUpload ID="fileUploadItemNo" runat="server" />
    <asp:Button ID="btnImport" runat="server" Text="btnImport" />
    <asp:Button ID="btnVipSearch" runat="server" OnClick="btnVipSearch_Click" Text="btnVipSearch" />
    <tc3:GridViewEx ID="gvVipInfo" runat="server" OnBind="gvVipInfo_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnSaveCreate" runat="server" Text="btnSaveCreate" />
    <asp:Button ID="btnBackAll" runat="server" Text="btnBackAll" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="Button1" />
</form>
</body>
</html>
