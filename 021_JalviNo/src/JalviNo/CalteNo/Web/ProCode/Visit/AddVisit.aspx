<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Visit_AddVisit" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>会员回访-会员选择</title></head>
<body>
<form id="form1" runat="server">
    <h3>会员回访-会员选择</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>
    <asp:Button ID="btnAllVip" runat="server" Text="指定会员" />
    <asp:Button ID="btnSaleVip" runat="server" Text="按销售" />
    <asp:Button ID="btnPreVip" runat="server" Text="按条件查询" />
    </div>
    <div id="divBlock1">
    门店：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    会员类型：<asp:DropDownList ID="ddlVipType" runat="server" />
    性别：<asp:DropDownList ID="ddlSex" runat="server"><asp:ListItem Value="全部" Text="全部" /><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList>
    会员卡号：<asp:TextBox ID="txtVipNo" runat="server" />
    <asp:Button ID="btnSelectVip" runat="server" OnClick="btnSelectVip_Click" Text="查询" />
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
    </div>
    <div id="divBlock2" style="display: none">
    门店：<uc:UCBaseCode ID="txtBranch2" runat="server" UCBaseType="Branch" />
    会员类型：<asp:DropDownList ID="ddlVip2" runat="server" />
    商品类别：<uc:UCBaseCode ID="txtItemCls" runat="server" UCBaseType="ItemCls" />
    品牌：<uc:UCBaseCode ID="txtBrand" runat="server" UCBaseType="TrandMark" />
    商品：<asp:TextBox ID="txtShowItem" runat="server" />
    <asp:Button ID="btnNO" runat="server" Text="选择商品" />
    商品编码：<asp:TextBox ID="txtItemNo" runat="server" OnTextChanged="txtItemNo_TextChanged" AutoPostBack="True" />
    <asp:ImageButton ID="imgBtnItem" runat="server" />
    商品名称：<asp:TextBox ID="txtItemName" runat="server" />
    销售日期：<uc:UCCalendar ID="txtSaleDate" runat="server" />
    性别：<asp:DropDownList ID="ddlSex2" runat="server"><asp:ListItem Value="全部" Text="全部" /><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList>
    <asp:Button ID="btnSelectVip2" runat="server" OnClick="btnSelectVip2_Click" Text="查询" />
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
    </div>
    <div id="divBlock3" style="display: none">
    门店：<uc:UCBaseCode ID="txtBranch3" runat="server" UCBaseType="Branch" />
    <asp:RadioButton ID="rdoVipBirth" runat="server" Text="生日会员(天内)" OnCheckedChanged="rdoVipBirth_CheckedChanged" AutoPostBack="True" />
    <asp:Label ID="lblVipBirth" runat="server"></asp:Label>
    <asp:TextBox ID="txtVipBirth" runat="server" />
    <asp:RadioButton ID="rdoVipSale" runat="server" Text="未消费会员(天)" OnCheckedChanged="rdoVipSale_CheckedChanged" AutoPostBack="True" />
    <asp:Label ID="lblVipSale" runat="server"></asp:Label>
    <asp:TextBox ID="txtVipSale" runat="server" />
    会员类型：<asp:DropDownList ID="ddlVipType3" runat="server" />
    <asp:RadioButton ID="rdoVipMoney" runat="server" Text="消费金额大于" OnCheckedChanged="rdoVipMoney_CheckedChanged" AutoPostBack="True" />
    <asp:Label ID="lblVipMoney" runat="server"></asp:Label>
    <asp:TextBox ID="txtVipMoney" runat="server" />
    <asp:RadioButton ID="rdoVipScore" runat="server" Text="积分大于" OnCheckedChanged="rdoVipScore_CheckedChanged" AutoPostBack="True" />
    <asp:Label ID="lblVipScore" runat="server"></asp:Label>
    <asp:TextBox ID="txtVipScore" runat="server" />
    性别：<asp:DropDownList ID="ddlSex3" runat="server"><asp:ListItem Value="全部" Text="全部" /><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList>
    <asp:RadioButton ID="rdoVipNew" runat="server" Text="新会员(天)" />
    <asp:Label ID="lblVipNew" runat="server"></asp:Label>
    <asp:TextBox ID="txtVipNew" runat="server" />
    至：<asp:TextBox ID="txtVipLast" runat="server" />
    <asp:Button ID="btnVipPre" runat="server" OnClick="btnVipPre_Click" Text="查询" />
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
    </div>
    <asp:TextBox ID="hidBtnState" runat="server" Style="display: none" />
    <asp:TextBox ID="hidCardID" runat="server" Style="display: none" />
    <asp:TextBox ID="hidOPSTATE" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSocialIdIsChanged" runat="server" Style="display: none" />
    <asp:TextBox ID="hidChkRow" runat="server" Style="display: none" />
    <asp:TextBox ID="hidSelectID" runat="server" Style="display: none" />
    <asp:HiddenField ID="hidNO" runat="server" />
    <div id="spanDiv" runat="server"></div>
    <asp:Button ID="btnSelectOK" runat="server" OnClick="btnSelectOK_Click" Text="确定" />
    <asp:Button ID="btnClose" runat="server" OnClick="btnClose_Click" Text="关闭" />
    <asp:TextBox ID="SelItem" runat="server" Style="display: none" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" Style="display: none" />
</form>
</body>
</html>
