<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_DoubleScreenSetting" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="hidGGNO" runat="server" />
    <asp:TextBox ID="hidBFNO" runat="server" />
    <asp:TextBox ID="hidBFFileName" runat="server" />
    <asp:TextBox ID="hidBFBranchList" runat="server" />
    <input type="button" id="hidBFAdd" runat="server" OnServerClick="hidBFAdd_Click" />
    <asp:TextBox ID="hidBFExistNames" runat="server" />
    <asp:RadioButton ID="rdoUnifySetY" runat="server" GroupName="rdoUnifySet" />
    <asp:RadioButton ID="rdoUnifySetN" runat="server" GroupName="rdoUnifySet" />
    <asp:Button ID="btnAddfBF" runat="server" Text="btnAddfBF" />
    <asp:Button ID="btnModifyPlay" runat="server" Text="btnModifyPlay" />
    <asp:Button ID="btnDelBF" runat="server" Text="btnDelBF" />
    <tc3:GridViewEx ID="gvBF" runat="server"></tc3:GridViewEx>
    <asp:Button ID="btnAddfGG" runat="server" Text="btnAddfGG" />
    <asp:Button ID="btnModifyGG" runat="server" Text="btnModifyGG" />
    <asp:Button ID="btnDelGG" runat="server" Text="btnDelGG" />
    <tc3:GridViewEx ID="gvGG" runat="server"></tc3:GridViewEx>
    <asp:Panel ID="pnlNew" runat="server"></asp:Panel>
    <asp:Label ID="lblGGTitle" runat="server"></asp:Label>
    <uc:UCBaseCode ID="txtTo" runat="server" />
    <asp:TextBox ID="txtGGContent" runat="server" />
    <asp:Button ID="btnOK" runat="server" OnClick="btnOK_Click" Text="btnOK" />
    <asp:Button ID="btnBack" runat="server" Text="btnBack" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</form>
</body>
</html>
