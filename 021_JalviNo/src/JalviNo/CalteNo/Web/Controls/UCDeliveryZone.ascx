<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCDeliveryZone" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:TextBox ID="hidisdbclick" runat="server" />
<asp:TextBox ID="hidColorNO" runat="server" />
<asp:TextBox ID="hidSizeNO" runat="server" />
<asp:TextBox ID="hidColorNO1" runat="server" />
<asp:TextBox ID="hidSizeNO1" runat="server" />
<asp:TextBox ID="hidSizeGroup" runat="server" />
<asp:TextBox ID="hidColorGroup" runat="server" />
<asp:Button ID="btnColor" runat="server" OnClick="btnColor_Click" Text="btnColor" />
<asp:TextBox ID="hidDelColor" runat="server" />
<asp:TextBox ID="hidDelSize" runat="server" />
<asp:TextBox ID="hidclsizeType" runat="server" />
<asp:TextBox ID="hidColorQueryNO" runat="server" />
<asp:TextBox ID="hidSizeQueryNO" runat="server" />
<asp:TextBox ID="hidA" runat="server" />
<asp:TextBox ID="hidB" runat="server" />
<asp:Label ID="lblColor" runat="server"></asp:Label>
<asp:Button ID="btnSelect" runat="server" Text="btnSelect" />
<asp:Button ID="btnDeleteColor" runat="server" OnClick="btnDeleteColor_Click" Text="btnDeleteColor" />
<asp:HiddenField ID="hidTitle" runat="server" />
<tc3:GridViewEx ID="gvColor" runat="server" OnBind="gvColor_Bind" OnSelectedIndexChanged="gvColor_SelectedIndexChanged" AutoPostBack="True"></tc3:GridViewEx>
<asp:Label ID="lblPopColor" runat="server"></asp:Label>
<asp:TextBox ID="txtQuery" runat="server" />
<asp:Button ID="btnQuery" runat="server" Text="btnQuery" />
<select id="lstColorGroup" runat="server"></select>
<asp:Button ID="btnColorChk" runat="server" OnClick="btnColorChk_Click" Text="btnColorChk" />
<asp:Button ID="btnColorChkAll" runat="server" OnClick="btnColorChkAll_Click" Text="btnColorChkAll" />
<asp:Button ID="btnColorClose" runat="server" OnClick="btnColorClose_Click" Text="btnColorClose" />
<asp:HiddenField ID="hidItemNo" runat="server" />
<asp:HiddenField ID="hidIsExit" runat="server" />
<asp:Button ID="btnIsExit" runat="server" Text="btnIsExit" />
<asp:Button ID="btnDeleteSize" runat="server" OnClick="btnDeleteSize_Click" Text="btnDeleteSize" />
<asp:Button ID="btnSelectSize" runat="server" OnClick="btnSelectSize_Click" Text="btnSelectSize" />
<asp:Button ID="btnSizeClose" runat="server" OnClick="btnSizeClose_Click" Text="btnSizeClose" />
