<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TreeBranchSelected.aspx.cs" Inherits="JalviNo.CalteNo.Web.CommonPage.CommonPage_TreeBranchSelected" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>机构选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>机构选择</h3>
    机构类型：<asp:DropDownList ID="ddlTreeSelect" runat="server">
        <asp:ListItem Value="ALL" Text="全部" />
        <asp:ListItem Value="0" Text="总部" />
        <asp:ListItem Value="3" Text="自营店" />
        <asp:ListItem Value="8" Text="加盟店" />
        <asp:ListItem Value="1" Text="加盟总部/加盟商" />
    </asp:DropDownList>
    关键字：<asp:TextBox ID="txtQuery" runat="server" />
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="查询" />
    <asp:Button ID="btnAll" runat="server" OnClick="btnSelectAllEvent" Text="全选" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:TreeView ID="TVItemType" runat="server" OnSelectedNodeChanged="TVItemType_SelectedNodeChanged" OnTreeNodePopulate="TVItemType_OnTreeNodePopulate" />
            <tc3:GridViewEx ID="gvItemList" runat="server" AutoGenerateColumns="False" OnBind="gvItemList_Bind" OnCellEdit="gvItemList_CellEdit">
                <Columns>
                    <tc3:CheckBoxFieldEx ColName="chk" ColFlag="2" HeaderText="选择" />
                    <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="机构编码" />
                    <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="机构名称" />
                </Columns>
            </tc3:GridViewEx>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:HiddenField ID="hidMutilSelectFlag" runat="server" />
    <asp:HiddenField ID="hidSelectAllFlag" runat="server" />
    <asp:HiddenField ID="hidShowColorCol" runat="server" />
    <asp:HiddenField ID="hidReturnRowData" runat="server" />
    <asp:HiddenField ID="hidCallback" runat="server" />
    <asp:HiddenField ID="hidCallbackArgs" runat="server" />
    <asp:HiddenField ID="hidRowCount" runat="server" />
    <asp:TextBox ID="hidPreItem" runat="server" Style="display: none" />
</form>
</body>
</html>
