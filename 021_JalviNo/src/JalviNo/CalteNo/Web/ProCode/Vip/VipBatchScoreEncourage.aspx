<%@ Page MasterPageFile="~/MasterPage.master" Title="批量积分奖励" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipBatchScoreEncourage" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>批量积分奖励</h3>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <asp:CheckBox ID="chkSYJF" runat="server" Text="剩余积分大于" />
    <asp:CheckBox ID="chkXFJED" runat="server" Text="消费金额大于" />
    <asp:CheckBox ID="chkXFJEX" runat="server" Text="消费金额小于" />
    <div>导入文件：<asp:FileUpload ID="fileUploadItemNo" runat="server" onchange="takeFileName(this, 'hideFileName')" /></div>
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvVip" runat="server" OnBind="gvVip_Bind" AutoGenerateColumns="False" data-selbox="hidVipSheet_No" data-selcol="1">
        <Columns>
            <tc3:CheckBoxFieldEx ColName="chk" HeaderText="选择" />
            <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="会员ID" />
            <tc3:BoundFieldEx ColName="card_no" DataField="card_no" HeaderText="会员卡号" />
            <tc3:BoundFieldEx ColName="vip_name" DataField="vip_name" HeaderText="姓名" />
            <tc3:BoundFieldEx ColName="Type_Name" DataField="Type_Name" HeaderText="会员等级" />
            <tc3:BoundFieldEx ColName="mobile_hidden" DataField="mobile_hidden" HeaderText="手机" />
            <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="发卡门店" />
            <tc3:BoundFieldEx ColName="now_acc_num" DataField="now_acc_num" HeaderText="剩余积分" />
            <tc3:BoundFieldEx ColName="consum_amt" DataField="consum_amt" HeaderText="消费金额" />
        </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:TextBox ID="hidNum" runat="server" Style="display: none" onchange="_postBack('ctl00_MPContent_btnSet', 'SaveInfo')" />
    <asp:TextBox ID="hidVipSheet_No" runat="server" Style="display: none" />
    <asp:HiddenField ID="hideFileName" runat="server" />
    <div>发卡门店：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" /></div>
    <div>会员ID：<asp:TextBox ID="txtCardId" runat="server" /></div>
    <div>会员等级：<uc:UCBaseCode ID="txtCardType" runat="server" UCBaseType="VipType" /></div>
    <div>剩余积分大于：<asp:TextBox ID="txtSYJF" runat="server" /></div>
    <div>消费金额大于：<asp:TextBox ID="txtXFJED" runat="server" /></div>
    <div>消费金额小于：<asp:TextBox ID="txtXFJEX" runat="server" /></div>
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" Text="导入" />
    <button type="button" id="btnEncourage" onclick="PopWindow('VipBatchScoreEncourageVal.aspx', 'dialogWidth=400px;dialogHeight=200px;title=批量积分调整', 'hidNum')">积分奖励</button>
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
</asp:Content>
