<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="隐私设置" CodeBehind="PrivacySetting.aspx.cs" Inherits="JalviNo.CalteNo.Web.ProCode.Adm.PrivacySetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>隐私设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <div>名称、手机号显示方式： 0=隐藏（启用点击查看）,1=完全隐藏,2=显示：<asp:RadioButton ID="rdoHiddenY" runat="server" GroupName="grpHidden" Text="隐藏（点击可显示）" />
            <asp:RadioButton ID="rdoHiddenN" runat="server" GroupName="grpHidden" Text="隐藏（点击不可显示）" />
            <asp:RadioButton ID="rdoShow" runat="server" GroupName="grpHidden" Text="显示" /></div>
            <asp:RadioButton ID="rdotelsixHiddenY" runat="server" GroupName="grpTelSix" Text="启用" />
            <asp:RadioButton ID="rdotelsixHiddenN" runat="server" GroupName="grpTelSix" Text="不启用" />
            <asp:RadioButton ID="rdoVipNameHiddenY" runat="server" GroupName="grpVipName" Text="启用" />
            <asp:RadioButton ID="rdoVipNameHiddenN" runat="server" GroupName="grpVipName" Text="不启用" />
            <asp:RadioButton ID="rdoVipNoHiddenY" runat="server" GroupName="grpVipNo" Text="启用" />
            <asp:RadioButton ID="rdoVipNoHiddenN" runat="server" GroupName="grpVipNo" Text="不启用" />
            <asp:RadioButton ID="rdoCustNoHiddenY" runat="server" GroupName="grpCustNo" Text="启用" />
            <asp:RadioButton ID="rdoCustNoHiddenN" runat="server" GroupName="grpCustNo" Text="不启用" />
            <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
            <asp:Button ID="btnExit" runat="server" Text="退出" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
