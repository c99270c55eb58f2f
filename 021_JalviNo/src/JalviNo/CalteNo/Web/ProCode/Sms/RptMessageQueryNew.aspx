<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Sms_RptMessageQueryNew" Title="短信查询(新)" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>短信查询(新)</h3>
    <div id="div_RootHeader">
    <button type="button" id="btnQuery" runat="server" OnServerClick="btnQuery_Click">查询</button>
    <button type="button" id="btnDelete" runat="server" OnServerClick="btnDelete_Click">删除</button>
    <button type="button" id="btnSend" runat="server">发送</button>
    <asp:Image ID="Image3" runat="server" />
    日期：<uc:UCOperDate ID="ucDate" runat="server" />
    手机号码：<asp:TextBox ID="txtPhoneNum" runat="server" />
    门店：<uc:UCBranchNo ID="txtBranch" runat="server" UCBaseType="Branch" />
    发送状态：<asp:DropDownList ID="ddlstatus" runat="server">
        <asp:ListItem Value="ALL" Text="全部" />
        <asp:ListItem Value="1" Text="已发送" />
        <asp:ListItem Value="0" Text="未发送" />
    </asp:DropDownList>
    查询方式：<asp:RadioButtonList ID="rdbType" runat="server" OnSelectedIndexChanged="rdbType_SelectedIndexChanged" AutoPostBack="True">
        <asp:ListItem Value="1" Text="明细" Selected="True" />
        <asp:ListItem Value="2" Text="汇总" />
    </asp:RadioButtonList>
    <asp:Image ID="Image4" runat="server" />
    </div>
    <div id="SheetDetailDiv">
    <asp:CheckBox ID="chkAll" runat="server" Text="全选" OnCheckedChanged="chkAll_CheckedChanged" AutoPostBack="True" />
    <tc3:GridViewEx ID="gvMess" runat="server" OnBind="gvMess_Bind" OnRowDataBound="gvMess_OnRowDataBound" AutoGenerateColumns="False">
    <Columns>
        <tc3:TemplateFieldEx ColName="chk" HeaderText="选择">
            <ItemTemplate><asp:CheckBox ID="chkColor" runat="server" AutoPostBack="True" OnCheckedChanged="chkColor_CheckedChanged" /></ItemTemplate>
        </tc3:TemplateFieldEx>
        <tc3:TemplateFieldEx ColName="row_number" HeaderText="行号" ColFlag="1" />
        <tc3:BoundFieldEx ColName="flow_id" DataField="flow_id" HeaderText="流水号" />
        <tc3:BoundFieldEx ColName="mobile" DataField="mobile" HeaderText="手机号码" />
        <tc3:BoundFieldEx ColName="cust_name" DataField="cust_name" HeaderText="姓名" />
        <tc3:BoundFieldEx ColName="send_flag" DataField="send_flag" HeaderText="是否发送" />
        <tc3:BoundFieldEx ColName="accept_flag" DataField="accept_flag" HeaderText="是否接收" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="日期" />
        <tc3:BoundFieldEx ColName="mess" DataField="mess" HeaderText="短信内容" />
        <tc3:BoundFieldEx ColName="oper_name" DataField="oper_name" HeaderText="操作员" />
        <tc3:BoundFieldEx ColName="card_id" DataField="card_id" HeaderText="会员卡号" />
        <tc3:BoundFieldEx ColName="send_way" DataField="send_way" HeaderText="发送方式" />
    </Columns>
    </tc3:GridViewEx>
    <tc3:GridViewEx ID="gvMess1" runat="server" OnBind="gvMess_Bind" AutoGenerateColumns="False">
    <Columns>
        <tc3:BoundFieldEx ColName="oper_day" DataField="oper_day" HeaderText="日期" />
        <tc3:BoundFieldEx ColName="mess_count" DataField="mess_count" HeaderText="短信条数" />
        <tc3:BoundFieldEx ColName="send_count" DataField="send_count" HeaderText="已发送" />
        <tc3:BoundFieldEx ColName="wait_count" DataField="wait_count" HeaderText="未发送" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:Button ID="btnSendMessage" runat="server" OnClick="btnSendMessage_Click" Text="发送" />
</asp:Content>
