<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Visit_AddVisit" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:Button ID="btnAllVip" runat="server" Text="btnAllVip" />
    <asp:Button ID="btnSaleVip" runat="server" Text="btnSaleVip" />
    <asp:Button ID="btnPreVip" runat="server" Text="btnPreVip" />
    <uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    <asp:DropDownList ID="ddlVipType" runat="server" />
    <asp:DropDownList ID="ddlSex" runat="server"><asp:ListItem Value="全部" Text="全部" /><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList>
    <asp:TextBox ID="txtVipNo" runat="server" />
    <asp:Button ID="btnSelectVip" runat="server" OnClick="btnSelectVip_Click" Text="btnSelectVip" />
    <tc3:GridViewEx ID="gvVipInfo" runat="server" OnBind="gvVipInfo_Bind" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk">
            <HeaderTemplate><asp:CheckBox ID="chkColorAll" runat="server" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="chkColor" runat="server" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="卡ID" />
        <tc3:BoundFieldEx ColName="card_no" DataField="card_no" HeaderText="卡号" />
        <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="vip_sex" DataField="vip_sex" HeaderText="性别" />
        <tc3:BoundFieldEx ColName="vip_tel" DataField="vip_tel" HeaderText="电话" />
        <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机" />
    </Columns>
    </tc3:GridViewEx>
    <uc:UCBaseCode ID="txtBranch2" runat="server" />
    <asp:DropDownList ID="ddlVip2" runat="server" />
    <uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" />
    <uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" />
    <asp:TextBox ID="txtShowItem" runat="server" />
    <asp:Button ID="btnNO" runat="server" Text="btnNO" />
    <asp:TextBox ID="txtItemNo" runat="server" OnTextChanged="txtItemNo_TextChanged" AutoPostBack="True" />
    <asp:ImageButton ID="imgBtnItem" runat="server" />
    <asp:TextBox ID="txtItemName" runat="server" />
    <uc:UCCalendar ID="txtSaleDate" runat="server" />
    <asp:DropDownList ID="ddlSex2" runat="server"><asp:ListItem Value="全部" Text="全部" /><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList>
    <asp:Button ID="btnSelectVip2" runat="server" OnClick="btnSelectVip2_Click" Text="btnSelectVip2" />
    <tc3:GridViewEx ID="gvVipInfo2" runat="server" OnBind="gvVipInfo2_Bind" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk">
            <HeaderTemplate><asp:CheckBox ID="chkColorAll" runat="server" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="chkColor" runat="server" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="卡ID" />
        <tc3:BoundFieldEx ColName="card_no" DataField="card_no" HeaderText="卡号" />
        <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="vip_sex" DataField="vip_sex" HeaderText="性别" />
        <tc3:BoundFieldEx ColName="vip_tel" DataField="vip_tel" HeaderText="电话" />
        <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机" />
    </Columns>
    </tc3:GridViewEx>
    <uc:UCBaseCode ID="txtBranch3" runat="server" />
    <asp:RadioButton ID="rdoVipBirth" runat="server" OnCheckedChanged="rdoVipBirth_CheckedChanged" AutoPostBack="True" />
    <asp:Label ID="lblVipBirth" runat="server"></asp:Label>
    <asp:TextBox ID="txtVipBirth" runat="server" />
    <asp:RadioButton ID="rdoVipSale" runat="server" OnCheckedChanged="rdoVipSale_CheckedChanged" AutoPostBack="True" />
    <asp:Label ID="lblVipSale" runat="server"></asp:Label>
    <asp:TextBox ID="txtVipSale" runat="server" />
    <asp:DropDownList ID="ddlVipType3" runat="server" />
    <asp:RadioButton ID="rdoVipMoney" runat="server" OnCheckedChanged="rdoVipMoney_CheckedChanged" AutoPostBack="True" />
    <asp:Label ID="lblVipMoney" runat="server"></asp:Label>
    <asp:TextBox ID="txtVipMoney" runat="server" />
    <asp:RadioButton ID="rdoVipScore" runat="server" OnCheckedChanged="rdoVipScore_CheckedChanged" AutoPostBack="True" />
    <asp:Label ID="lblVipScore" runat="server"></asp:Label>
    <asp:TextBox ID="txtVipScore" runat="server" />
    <asp:DropDownList ID="ddlSex3" runat="server"><asp:ListItem Value="全部" Text="全部" /><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList>
    <asp:RadioButton ID="rdoVipNew" runat="server" />
    <asp:Label ID="lblVipNew" runat="server"></asp:Label>
    <asp:TextBox ID="txtVipNew" runat="server" />
    <asp:TextBox ID="txtVipLast" runat="server" />
    <asp:Button ID="btnVipPre" runat="server" OnClick="btnVipPre_Click" Text="btnVipPre" />
    <tc3:GridViewEx ID="gvVipInfo3" runat="server" OnBind="gvVipInfo3_Bind" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk">
            <HeaderTemplate><asp:CheckBox ID="chkColorAll" runat="server" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="chkColor" runat="server" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="卡ID" />
        <tc3:BoundFieldEx ColName="card_no" DataField="card_no" HeaderText="卡号" />
        <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="vip_sex" DataField="vip_sex" HeaderText="性别" />
        <tc3:BoundFieldEx ColName="vip_tel" DataField="vip_tel" HeaderText="电话" />
        <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机" />
    </Columns>
    </tc3:GridViewEx>
    <asp:TextBox ID="hidBtnState" runat="server" />
    <asp:TextBox ID="hidCardID" runat="server" />
    <asp:TextBox ID="hidOPSTATE" runat="server" />
    <asp:TextBox ID="hidSocialIdIsChanged" runat="server" />
    <asp:TextBox ID="hidChkRow" runat="server" />
    <asp:TextBox ID="hidSelectID" runat="server" />
    <asp:HiddenField ID="hidNO" runat="server" />
    <div id="spanDiv" runat="server"></div>
    <asp:Button ID="btnSelectOK" runat="server" OnClick="btnSelectOK_Click" Text="btnSelectOK" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="btnClose" />
    <asp:TextBox ID="SelItem" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
</form>
</body>
</html>
