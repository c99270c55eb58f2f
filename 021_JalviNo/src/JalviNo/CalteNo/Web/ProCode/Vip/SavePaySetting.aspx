<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="存款付款设置" Inherits="ProCode_Vip_SavePaySetting" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>存款付款设置</h3>
    <asp:CheckBox ID="chkEnableSavePay" runat="server" Text="设置存款付款启用标志" />
    <div>会员等级：<asp:DropDownList ID="ddlVipType" runat="server" /></div>
    <div>设定方式：<asp:RadioButton ID="rdoCls" runat="server" GroupName="rdoSetType" OnCheckedChanged="rdoCls_CheckedChanged" AutoPostBack="True" Text="按类别" />
    <asp:RadioButton ID="rdoBrand" runat="server" GroupName="rdoSetType" Text="按品牌" /></div>
    <div>类别：<uc:UCBaseCode ID="ucItemCls" runat="server" UCBaseType="ItemCls" /></div>
    <div>品牌：<uc:UCBaseCode ID="ucItemBrand" runat="server" UCBaseType="TrandMark" /></div>
    <div>付款比例：<asp:TextBox ID="txtPayRate" runat="server" /></div>
    <asp:Button ID="btnAdd1" runat="server" Text="新增" Style="display: none" />
    <asp:Button ID="btnDel1" runat="server" Text="删除" Style="display: none" />
    <tc3:GridViewEx ID="gvPaySet" runat="server" AutoGenerateColumns="False" data-selbox="hidDelTypeNo">
        <Columns>
            <tc3:TemplateFieldEx ColName="chk" HeaderText="选择"><ItemTemplate><input type="checkbox" /></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:BoundFieldEx ColName="type_no" DataField="type_no" HeaderText="编码" />
            <tc3:BoundFieldEx ColName="type_name" DataField="type_name" HeaderText="名称" />
            <tc3:BoundFieldEx ColName="pay_rate" DataField="pay_rate" HeaderText="付款比例" />
        </Columns>
    </tc3:GridViewEx>
    <asp:TextBox ID="hidDelTypeNo" runat="server" Style="display: none" />
    <asp:Button ID="btnSave" runat="server" Text="保存" Style="display: none" />
    <asp:Button ID="btnExit" runat="server" Text="退出" OnClientClick="window.close(); return false;" />
    <asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" Text="新增" />
    <asp:Button ID="btnDel" runat="server" OnClick="btnDel_Click" Text="删除" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="保存" />
</asp:Content>
