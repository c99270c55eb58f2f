<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="文件管理" Inherits="ProCode_Adm_ChangeFiles" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>文件管理</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <tc3:GridViewEx ID="gvFileList" runat="server" OnBind="gvFileList_Bind" AutoGenerateColumns="False" data-selbox="hidPath" data-selcol="0">
        <Columns>
            <tc3:BoundFieldEx ColName="file_name" DataField="file_name" HeaderText="文件名" />
            <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="修改时间" />
            <tc3:BoundFieldEx ColName="file_length" DataField="file_length" HeaderText="文件大小" />
            <tc3:BoundFieldEx ColName="file_ext" DataField="file_ext" HeaderText="扩展名" />
            <tc3:BoundFieldEx ColName="file_fullname" DataField="file_fullname" HeaderText="文件路径" />
        </Columns>
    </tc3:GridViewEx>
    <asp:TextBox ID="hidPath" runat="server" Style="display: none" />
    <input type="button" id="btnUpload3" runat="server" value="上传" onclick="OpenQueryWindow('文件上传', 'CompanyLogoUpFile.aspx?uptype=CHANGEFILES');" />
    <input type="button" id="btnRefresh" runat="server" value="刷新" OnServerClick="btnRefresh_ServerClick" Style="display: none" />
    <input type="button" id="btnDelete" runat="server" value="删除" OnServerClick="btnDelete_ServerClick" />
</asp:Content>
