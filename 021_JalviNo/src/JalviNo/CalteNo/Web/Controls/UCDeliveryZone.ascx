<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCDeliveryZone" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:TextBox ID="hidisdbclick" runat="server" Style="display: none" />
<asp:TextBox ID="hidColorNO" runat="server" Style="display: none" />
<asp:TextBox ID="hidSizeNO" runat="server" Style="display: none" />
<asp:TextBox ID="hidColorNO1" runat="server" Style="display: none" />
<asp:TextBox ID="hidSizeNO1" runat="server" Style="display: none" />
<asp:TextBox ID="hidSizeGroup" runat="server" Style="display: none" />
<asp:TextBox ID="hidColorGroup" runat="server" Style="display: none" />
<asp:Button ID="btnColor" runat="server" OnClick="btnColor_Click" Text="花色" />
<asp:TextBox ID="hidDelColor" runat="server" Style="display: none" />
<asp:TextBox ID="hidDelSize" runat="server" Style="display: none" />
<asp:TextBox ID="hidclsizeType" runat="server" Style="display: none" />
<asp:TextBox ID="hidColorQueryNO" runat="server" Style="display: none" />
<asp:TextBox ID="hidSizeQueryNO" runat="server" Style="display: none" />
<asp:TextBox ID="hidA" runat="server" Style="display: none" />
<asp:TextBox ID="hidB" runat="server" Style="display: none" />
<div>
<asp:Label ID="lblColor" runat="server">已选花色</asp:Label>
<asp:Button ID="btnSelect" runat="server" Text="选择" />
<asp:Button ID="btnDeleteColor" runat="server" OnClick="btnDeleteColor_Click" Text="删除" />
<asp:HiddenField ID="hidTitle" runat="server" />
<tc3:GridViewEx ID="gvColor" runat="server" OnBind="gvColor_Bind" OnSelectedIndexChanged="gvColor_SelectedIndexChanged" AutoPostBack="True"></tc3:GridViewEx>
</div>
<div id="divColor" style="display: none">
<h3><asp:Label ID="lblPopColor" runat="server">选择花色</asp:Label></h3>
花色：<asp:TextBox ID="txtQuery" runat="server" />
<asp:Button ID="btnQuery" runat="server" Text="查询" />
色组：<select id="lstColorGroup" runat="server" onserverchange="lstColorGroup_SelectedIndexChanged"></select>
<asp:Button ID="btnColorChk" runat="server" OnClick="btnColorChk_Click" Text="选中" />
<asp:Button ID="btnColorChkAll" runat="server" OnClick="btnColorChkAll_Click" Text="选中色组" />
<asp:Button ID="btnColorClose" runat="server" OnClick="btnColorClose_Click" Text="关闭" />
</div>
<asp:HiddenField ID="hidItemNo" runat="server" />
<asp:HiddenField ID="hidIsExit" runat="server" />
<asp:Button ID="btnIsExit" runat="server" Text="btnIsExit" Style="display: none" />
<asp:Button ID="btnDeleteSize" runat="server" OnClick="btnDeleteSize_Click" Text="btnDeleteSize" Style="display: none" />
<asp:Button ID="btnSelectSize" runat="server" OnClick="btnSelectSize_Click" Text="btnSelectSize" Style="display: none" />
<asp:Button ID="btnSizeClose" runat="server" OnClick="btnSizeClose_Click" Text="btnSizeClose" Style="display: none" />
