<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_CustGiftCertificateBatch" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCCalendar.ascx" TagName="UCCalendar" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>客户礼券批量生成</title></head>
<body>
<form id="form1" runat="server">
    <h3>客户礼券批量生成</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    客户：<asp:TextBox ID="txtVipSearch" runat="server" />
    状态：<asp:DropDownList ID="ddlStatusAll" runat="server" />
    <asp:TextBox ID="hidGiftType" runat="server" Style="display: none" />
    <div id="divVipInfo">
    <tc3:GridViewEx ID="gvVipInfo" runat="server" OnBind="gvVipInfo_Bind" AutoGenerateColumns="False">
        <Columns>
            <tc3:CheckBoxFieldEx ColName="chk" HeaderText="选择" />
            <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="卡号" />
            <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
            <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机号码" />
            <tc3:BoundFieldEx ColName="type_name" DataField="type_name" HeaderText="会员等级" />
            <tc3:BoundFieldEx ColName="branch_no" DataField="branch_no" HeaderText="门店" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    会员等级：<asp:DropDownList ID="ddlVipGrade" runat="server" />
    <br />券类型：<asp:DropDownList ID="ddlCertTypeAll" runat="server" />
    编码：<asp:TextBox ID="txtCertCodeAll" runat="server" />
    描述：<asp:TextBox ID="txtDescribleAll" runat="server" />
    券面金额：<asp:TextBox ID="txtCertValAll" runat="server" /><span id="yy">元</span>
    <br />有效期：<uc:UCCalendar ID="txtValidDateAll" runat="server" />
    发放门店：<asp:TextBox ID="txtBranchAll" runat="server" />
    操作员：<asp:TextBox ID="txtOperIdAll" runat="server" />
    操作日期：<asp:TextBox ID="txtOperDateAll" runat="server" />
    <asp:Button ID="btnVipSearch" runat="server" OnClick="btnVipSearch_Click" Text="查询" />
</form>
</body>
</html>
