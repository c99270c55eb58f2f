<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UCColorSize" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:TextBox ID="hidisdbclick" runat="server" />
<asp:TextBox ID="hidColorNO" runat="server" />
<asp:TextBox ID="hidSizeNO" runat="server" />
<asp:TextBox ID="hidColorNO1" runat="server" />
<asp:TextBox ID="hidSizeNO1" runat="server" />
<asp:TextBox ID="hidSizeGroup" runat="server" />
<asp:TextBox ID="hidColorGroup" runat="server" />
<asp:Button ID="btnSize" runat="server" OnClick="btnSize_Click" Text="btnSize" />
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
<tc3:GridViewEx ID="gvColor" runat="server" OnBind="gvColor_Bind"></tc3:GridViewEx>
<asp:Label ID="lblSize" runat="server"></asp:Label>
<asp:Button ID="btnSelectSize" runat="server" OnClick="btnSelectSize_Click" Text="btnSelectSize" />
<asp:Button ID="btnDeleteSize" runat="server" OnClick="btnDeleteSize_Click" Text="btnDeleteSize" />
<tc3:GridViewEx ID="gvSize" runat="server" OnBind="gvSize_Bind"></tc3:GridViewEx>
<asp:Label ID="lblPopColor" runat="server"></asp:Label>
<asp:TextBox ID="txtQuery" runat="server" />
<asp:Button ID="btnQuery" runat="server" Text="btnQuery" />
<select id="lstColorGroup" runat="server"></select>
<asp:Button ID="btnColorChk" runat="server" OnClick="btnColorChk_Click" Text="btnColorChk" />
<asp:Button ID="btnColorChkAll" runat="server" OnClick="btnColorChkAll_Click" Text="btnColorChkAll" />
<asp:Button ID="btnColorAdd" runat="server" OnClick="btnColorAdd_Click" Text="btnColorAdd" />
<asp:Button ID="btnColorClose" runat="server" OnClick="btnColorClose_Click" Text="btnColorClose" />
<div id="pnlInsert" runat="server"></div>
<asp:Label ID="lblClsTitle" runat="server"></asp:Label>
<asp:TextBox ID="codeId" runat="server" />
<asp:TextBox ID="codeName" runat="server" />
<asp:TextBox ID="codeMemo" runat="server" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
<asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
<asp:Label ID="Label1" runat="server"></asp:Label>
<asp:TextBox ID="txtQuery2" runat="server" />
<asp:Button ID="btnQuery2" runat="server" OnClick="btnQuery2_Click" Text="btnQuery2" />
<asp:DropDownList ID="ddlSize" runat="server" OnSelectedIndexChanged="ddlSize_SelectedIndexChanged" AutoPostBack="True" />
<tc3:GridViewEx ID="gvQuerySize" runat="server" OnBind="gvQuerySize_Bind"></tc3:GridViewEx>
<asp:HiddenField ID="hidItemNo" runat="server" />
<asp:HiddenField ID="hidIsExit" runat="server" />
<asp:Button ID="btnIsExit" runat="server" Text="btnIsExit" />
<asp:Button ID="btnSizeChk" runat="server" OnClick="btnSizeChk_Click" Text="btnSizeChk" />
<asp:Button ID="btnSizeChkAll" runat="server" OnClick="btnSizeChkAll_Click" Text="btnSizeChkAll" />
<asp:Button ID="Button1" runat="server" Text="Button1" />
<asp:Button ID="btnSizeClose" runat="server" OnClick="btnSizeClose_Click" Text="btnSizeClose" />
<div id="pnlInsertSize" runat="server"></div>
<asp:Label ID="Label2" runat="server"></asp:Label>
<asp:TextBox ID="txtSizeCodeId" runat="server" />
<asp:TextBox ID="txtSizeCodeName" runat="server" />
<asp:TextBox ID="txtSizeCodeMemo" runat="server" />
<asp:Button ID="btnSizeAddSave" runat="server" OnClick="btnSizeAddSave_Click" Text="btnSizeAddSave" />
<asp:Button ID="btnSizeAddClose" runat="server" OnClick="btnSizeAddClose_Click" Text="btnSizeAddClose" />
<asp:Button ID="btnSizeAdd" runat="server" OnClick="btnSizeAdd_Click" Text="btnSizeAdd" />
