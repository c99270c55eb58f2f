<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Adm_ChangeFiles" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvFileList" runat="server" OnBind="gvFileList_Bind"></tc3:GridViewEx>
    <asp:TextBox ID="hidPath" runat="server" />
    <input type="button" id="btnUpload3" runat="server" />
    <input type="button" id="btnRefresh" runat="server" OnServerClick="btnRefresh_ServerClick" />
    <input type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_ServerClick" />
</asp:Content>
