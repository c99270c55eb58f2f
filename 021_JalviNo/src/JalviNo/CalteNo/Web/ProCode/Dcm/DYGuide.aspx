<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Dcm_DYGuide" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:TextBox ID="txtlevel" runat="server" />
    <asp:TextBox ID="hidSHEET_NO" runat="server" />
    <asp:TextBox ID="hidCurrSelectedRowId" runat="server" />
    <asp:TextBox ID="hidSelectedRowId" runat="server" />
    <asp:TextBox ID="hidItemBarcode" runat="server" />
    <asp:TextBox ID="hidSelectItemNOStr" runat="server" />
    <asp:TextBox ID="hidSelectIndexStr" runat="server" />
    <asp:Image ID="Image8" runat="server" />
    <asp:Label ID="lblHead" runat="server"></asp:Label>
    <div id="DivSetup" runat="server"></div>
    <uc:UCCalendar ID="txtSaleDate" runat="server" />
    <uc:UCBranchNo ID="txtBranchNO" runat="server" />
    <asp:TextBox ID="txtClassList" runat="server" />
    <asp:ImageButton ID="ImgGridMore" runat="server" />
    <asp:TextBox ID="txtBrandList" runat="server" />
    <asp:ImageButton ID="ImageButton1" runat="server" />
    <uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    <asp:RadioButtonList ID="rdoCheck" runat="server">
        <asp:ListItem Selected="True">按库存存量指标要货</asp:ListItem>
        <asp:ListItem>按销量要货</asp:ListItem>
    </asp:RadioButtonList>
    <div id="DivSetup1" runat="server"></div>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvDetail" runat="server" OnCellEdit="gvDetail_CellEdit" OnBind="gvDetail_Bind"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvOrderList" runat="server" OnRowDataBound="gvOrderList_RowDataBound" OnBind="gvOrderList_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnPre" runat="server" OnClick="btnPre_Click" Text="btnPre" />
    <asp:Button ID="btnNext" runat="server" OnClick="btnNext_Click" Text="btnNext" />
    <asp:Button ID="btnNextEnd" runat="server" OnClick="btnNextEnd_Click" Text="btnNextEnd" />
    <asp:Button ID="btnDelect" runat="server" OnClick="btnDelect_Click" Text="btnDelect" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
</form>
</body>
</html>
