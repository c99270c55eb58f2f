<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Dcm_BranchItemDcmSet" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>门店配送商品</title></head>
<body>
<form id="form1" runat="server">
    <h3>门店配送商品</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:TextBox ID="txtCardID" runat="server" />
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <asp:TextBox ID="hidCardID" runat="server" Style="display: none" />
    <button type="button" id="btnModify" runat="server" OnServerClick="btnModify_Click">修改</button>
    <button type="button" id="btnCopy" runat="server" OnServerClick="btnCopy_Click">复制</button>
    <tc3:GridViewEx ID="gvVipInfoList" runat="server" OnBind="gvVipInfoList_Bind" OnRowDataBound="gvVipInfoList_RowDataBound"></tc3:GridViewEx>
    <asp:TreeView ID="TVVipType" runat="server" />
    <asp:TextBox ID="hidBranchNo" runat="server" Style="display: none" />
    <asp:Button ID="btnRefresh" runat="server" OnClick="btnRefresh_Click" Text="刷新" Style="display: none" />
    <input type="text" id="hideFileName" runat="server" />
    <asp:FileUpload ID="fileUploadItemNo" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="hidbtnNext" runat="server" OnClick="hidbtnNext_Click" Text="hidbtnNext" Style="display: none" />
    <asp:Button ID="hidbtnOn" runat="server" OnClick="hidbtnOn_Click" Text="hidbtnOn" Style="display: none" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="Button1" />
</form>
</body>
</html>
