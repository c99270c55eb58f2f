<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_ItemOutDis" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TreeView ID="TVItemType" runat="server" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <button type="button" id="btnExport" runat="server" OnServerClick="btnExport_Click">btnExport</button>
    <button type="button" id="btnOut" runat="server" OnServerClick="btnOut_Click">btnOut</button>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <button type="button" id="btnRecover" runat="server" OnServerClick="btnRecover_Click">btnRecover</button>
    <asp:DropDownList ID="ddlTreeSelect" runat="server" OnSelectedIndexChanged="ddlTreeSelect_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">类别</asp:ListItem><asp:ListItem Value="1">品牌</asp:ListItem><asp:ListItem Value="2">供应商</asp:ListItem></asp:DropDownList>
    <asp:FileUpload ID="fileUploadItemNo" runat="server" />
    <tc3:GridViewEx ID="gvOrderList" runat="server" OnBind="gvOrderList_Bind"><Columns><tc3:CheckBoxFieldEx ColName="chkItem" ColFlag="2" /><tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="item_no" /></Columns></tc3:GridViewEx>
    <asp:TextBox ID="hidChkRow" runat="server" />
    <asp:HiddenField ID="hideFileName" runat="server" />
    <asp:RadioButtonList ID="rdoItemState" runat="server" OnSelectedIndexChanged="rdoItemState_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="1" Selected="True">正常商品</asp:ListItem><asp:ListItem Value="0">淘汰商品</asp:ListItem></asp:RadioButtonList>
    <table><tr id="trYearSeason" runat="server"><td></td></tr></table>
    <asp:TextBox ID="txtBuildDate" runat="server" />
    <uc:UCBaseCode ID="txtItemNo" runat="server" UCBaseType="ItemNo" />
    <asp:TextBox ID="txtMonth" runat="server" />
    <uc:UCBaseCode ID="txtSupNo" runat="server" UCBaseType="Supplier" />
    <uc:UCBaseCode ID="ucBrand" runat="server" UCBaseType="TrandMark" />
    <uc:UCBaseCode ID="ucCls" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="ucSeason" runat="server" />
    <uc:UCBaseCode ID="ucYear" runat="server" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="btnSet" />
    <asp:Button ID="btnImport" runat="server" OnClick="btnImport_Click" Text="btnImport" />
</form>
</body>
</html>
