<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Sms_SelectVipNum" Title="会员选择" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>会员选择</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div id="div_RootHeader">
    <table>
        <tr>
            <td>商品类别：<uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" /></td>
            <td>品牌：<uc:UCBaseCode ID="txtTranMark" runat="server" UCBaseType="TrandMark" /></td>
        </tr>
        <tr>
            <td>卡号范围：<asp:TextBox ID="tbxMin" runat="server" /> 至 <asp:TextBox ID="tbxMax" runat="server" /></td>
            <td><asp:Label ID="lblBranch" runat="server">门店：</asp:Label><uc:UCBranchNo ID="txtBranch" runat="server" UCBaseType="Branch" /></td>
        </tr>
        <tr>
            <td>会员等级：<asp:DropDownList ID="dpVipType" runat="server" /></td>
            <td>性别：<asp:DropDownList ID="dpSex" runat="server"><asp:ListItem Value="全部">全部</asp:ListItem><asp:ListItem Value="男">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:DropDownList></td>
        </tr>
        <tr>
            <td>卡号：<asp:TextBox ID="txtCard_ID" runat="server" /></td>
            <td>积分：<asp:TextBox ID="txt_acc_min" runat="server" /> 至 <asp:TextBox ID="txt_acc_max" runat="server" /></td>
        </tr>
        <tr>
            <td>手机号码：<asp:TextBox ID="txtTel" runat="server" /></td>
            <td><asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" /></td>
        </tr>
    </table>
    </div>
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvNum" runat="server" OnBind="gvNum_Bind" AutoGenerateColumns="False" data-selbox="hidStoreCheckedCards" data-selcol="0">
        <Columns>
            <tc3:TemplateFieldEx ColName="chk" HeaderText="选择"><ItemTemplate><asp:CheckBox ID="chkSel" runat="server" /><span style="display: none"><%# Server.HtmlEncode(Convert.ToString(Eval("vip_name"))) %>$<%# Server.HtmlEncode(Convert.ToString(Eval("mobile"))) %>$<%# Server.HtmlEncode(Convert.ToString(Eval("card_id"))) %></span></ItemTemplate></tc3:TemplateFieldEx>
            <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="卡号" />
            <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
            <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机号码" />
            <tc3:BoundFieldEx ColName="Type_Name" DataField="Type_Name" HeaderText="会员等级" />
            <tc3:BoundFieldEx ColName="vip_sex" DataField="vip_sex" HeaderText="性别" />
            <tc3:BoundFieldEx ColName="now_acc_num" DataField="now_acc_num" HeaderText="积分" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:Button ID="btnSelectAllVip" runat="server" OnClick="btnSelectAllVip_Click" Text="全部选择" Visible="false" />
    <asp:Button ID="btnYes" runat="server" OnClick="btnYes_Click" Text="确定" />
    <asp:Button ID="btnClose" runat="server" Text="关闭" OnClientClick="window.close(); return false;" />
    <asp:TextBox ID="hidColorID" runat="server" Style="display: none" />
    <asp:TextBox ID="hidColorName" runat="server" Style="display: none" />
    <asp:TextBox ID="hidflg" runat="server" Style="display: none" />
    <asp:TextBox ID="hidStoreCheckedCards" runat="server" Style="display: none" />
</asp:Content>
