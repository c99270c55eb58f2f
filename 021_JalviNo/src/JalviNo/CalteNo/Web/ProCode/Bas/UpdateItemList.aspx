<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Bas_UpdateItemList" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:DropDownList ID="ddlTreeSelect" runat="server" OnSelectedIndexChanged="ddlTreeSelect_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem Value="0">类别</asp:ListItem><asp:ListItem Value="1">品牌</asp:ListItem><asp:ListItem Value="2">供应商</asp:ListItem></asp:DropDownList>
    <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">btnModify</button>
    <input type="text" id="hideFileName" runat="server" />
    <input type="file" id="fileUploadItemNo" runat="server" />
    <button type="button" id="btnImport" runat="server">btnImport</button>
    <button type="button" id="btnSet" runat="server" OnServerClick="btnSet_Click">btnSet</button>
    <button type="button" id="btnReturn" runat="server">btnReturn</button>
    <asp:TextBox ID="hidItemN0" runat="server" />
    <asp:TextBox ID="hidParentCls" runat="server" />
    <asp:TextBox ID="hidPageIndex" runat="server" />
    <asp:HiddenField ID="hidClsPPSup" runat="server" />
    <asp:HiddenField ID="hidMenuId" runat="server" />
    <asp:TextBox ID="txtItemNo" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="btnQuery" />
    <input type="checkbox" id="chkItemOut" runat="server" />
    <input type="checkbox" id="chkItemAll" runat="server" />
    <div id="lbItemAll" runat="server"></div>
    <asp:TextBox ID="txtPageSize" runat="server" />
    <div id="labRemark" runat="server"></div>
    <tc3:GridViewEx ID="gvOrderList" runat="server" OnRowDataBound="gvOrderList_RowDataBound" OnBind="gvOrderList_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="btnRefresh" />
    <asp:TextBox ID="hidItemSheet_No" runat="server" />
    <asp:Button ID="btnClothesAdd" runat="server" OnClick="btnClothesAdd_Click" Text="btnClothesAdd" />
    <asp:Button ID="lbItem_no" runat="server" OnClick="lbItem_no_Click" Text="lbItem_no" />
    <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" Text="btnDelete" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="btnInsert" />
    <asp:Button ID="btnCopy" runat="server" OnClick="btnCopy_Click" Text="btnCopy" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="btnPrint" />
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="hidbtnNext" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="hidbtnOn" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="Button1" />
</form>
</body>
</html>
