<%@ Page Language="C#" AutoEventWireup="true"
    Inherits="ProCode_Vip_VipCumalativeFullGift" %>

<%@ Register Src="../../Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc8" %>
<%@ Register Src="../../Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc4" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server"><meta charset="utf-8" />
    <title>会员累积买满赠</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>累计满赠</h3>
    <asp:ScriptManager ID="ScriptManager1" runat="server">
    </asp:ScriptManager>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <div class="HeadTit">
                <div id="div_RootHeader">
                    <table width="100%" border="0" cellspacing="0" cellpadding="0">
                        <tr>
                            <td class="HeadTit_01">
                            </td>
                            <td style="width: 15px" height="21px">
                                <img src="/Images/Share/Share_tit.gif" width="10px" height="15px" alt="" />
                            </td>
                            <td class="HeadTit_02">
                                会员累积买满赠
                            </td>
                            <td class="HeadTit_03" align="right">
                                <a href="/HelpFiles/颖通会员管理系统--营销活动部分操作手册(V1.0.5)_20190419.pdf#page=49" target="_blank" style="color: #0066FF">如何设置会员累积买满赠</a>&nbsp;&nbsp;
                                       <button type="button" runat="server" id="btnQuery" onserverclick="btnQuery_Click">
                                        查询<img src="/Images/Share/Query.png" /></button>
                                <button type="button" runat="server" id="btnInsert">
                                    新增<img src="/Images/Share/Add.png" /></button>
                                <button type="button" runat="server" id="btnCopy" onserverclick="btnCopy_Click">
                                    复制<img src="/Images/Share/Copy.png" /></button>
                                <button type="button" runat="server" id="btnDelete" onserverclick="btnDelete_Click">
                                    删除<img src="/Images/Share/Delete.png" /></button>
                                <button type="button" runat="server" id="btnApprove" onserverclick="btnApprove_Click">
                                    审核<img src="/Images/Share/Approve.png" /></button>
                                <button type="button" runat="server" id="btnGqi" onserverclick="btnGqi_Click">
                                    挂起<img src="/Images/Share/gq.png" /></button>
                                <button type="button" runat="server" id="btnHfu" onserverclick="btnHfu_Click">
                                    恢复<img src="/Images/Share/hf.png" /></button>
                                <button type="button" runat="server" id="btnStop" onserverclick="btnStop_Click">
                                    终止<img src="/Images/Share/Stop.png" /></button>
                                <button type="button" runat="server" id="btnPrint" onserverclick="btnPrint_Click">
                                    打印<img src="/Images/Share/Print.png" /></button>
                                <button type="button" runat="server" id="btnSet" onserverclick="btnSet_Click">
                                    设置<img src="/Images/Share/Print.png" /></button>
                                <button type="button" class="back_css" runat="server" id="btnReturn" onclick="CloseTabPage()">
                                    返回</button>
                                <asp:TextBox ID="ctl00_hidSheet_No" runat="server" Style="visibility: hidden; height: 4px;
                                    width: 4px"></asp:TextBox>
                            </td>
                            <td style="width: 13px">
                                <asp:Image ID="Image3" runat="server" ImageUrl="/Images/Share/Share_tit_02.gif" Width="15px"
                                    Height="31px" /></td>
                        </tr>
                    </table>
                </div>
            </div>
            <div>
                <table width="100%" border="0" cellpadding="0" cellspacing="0" class="Tab_02">
                    <tbody>
                        <tr>
                            <td align="right" width="7%">
                                操作日期：
                            </td>
                            <td align="left">
                                <uc4:UCOperDate ID="txtOperDate" runat="server" Width="250px" />
                            </td>
                            <td width="6%">
                                会员类型：
                            </td>
                            <td align="left" width="18%">
                                <uc8:UCBaseCode ID="txtVipType" runat="server" MaxLength="3" objType="VipTypeDef"
                                    PopButton="True" Top="24" ValLabel="" Width="100" ReadOnly="True" LinkNext="txtVipNo" />
                            </td>
                            <td align="right" width="6%">
                                操作员：
                            </td>
                            <td align="left" width="18%">
                                <uc8:UCBaseCode ID="txtOperID" runat="server" MaxLength="6" objType="Operator" PopButton="True"
                                    Top="24" ValLabel="" Width="100" LinkNext="txtVipName" />
                            </td>
                        </tr>
                        <tr>
                            <td align="right">
                                单据号：
                            </td>
                            <td align="left">
                                <asp:TextBox ID="txtSheetNo" CssClass="input_box" ReadOnly="false" Width="150px"
                                    runat="server"></asp:TextBox>
                            </td>
                            <td align="right">
                                单据审核状态：
                            </td>
                            <td align="left">
                                <asp:RadioButtonList ID="rblApproveFlag" runat="server" RepeatDirection="Horizontal">
                                    <asp:ListItem Selected="True" Value="">全部</asp:ListItem>
                                    <asp:ListItem Value="0,1">已挂起</asp:ListItem>
                                    <asp:ListItem Value="0,0">未挂起</asp:ListItem>
                                </asp:RadioButtonList>
                            </td>
                            <td colspan="2">
                                <asp:Image ID="Image4" runat="server" ImageUrl="/Images/Share/Share_tit.gif" Width="10px"
                                    Height="15px" />
                            </td>
                        </tr>
                    </tbody>
                </table>
            </div>
            <div class="DataGridFixed" id="SheetDetailDiv">
                <tc3:GridViewEx ID="gvSheetQuery" runat="server" AutoGenerateColumns="False" BackColor="White"
                    BorderColor="#EEEEEE" BorderStyle="Solid" BorderWidth="1px" CellPadding="1" CellSpacing="1"
                    GridLines="Both" Width="100%" OnBind="gvSheetQuery_Bind" OnRowDataBound="gvSheetQuery_RowDataBound" data-selbox="ctl00_hidSheet_No" data-selcol="0">
                    <Columns>
                        <tc3:HyperLinkFieldEx ColName="sheet_no" DataTextField="sheet_no" HeaderText="单据号" SortExpression="sheet_no">
                            <HeaderStyle Width="80px" HorizontalAlign="Center" />
                            <ItemStyle Width="80px" />
                        </tc3:HyperLinkFieldEx>
                        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="操作日期" SortExpression="changesheet.oper_date">
                            <HeaderStyle Width="130px" HorizontalAlign="Center" />
                            <ItemStyle Width="130px" />
                        </tc3:BoundFieldEx>
                        <tc3:BoundFieldEx ColName="begin_date" DataField="begin_date" HeaderText="有效开始日期" SortExpression="changesheet.begin_date">
                            <HeaderStyle Width="130px" HorizontalAlign="Center" />
                            <ItemStyle Width="130px" />
                        </tc3:BoundFieldEx>
                        <tc3:BoundFieldEx ColName="end_date" DataField="end_date" HeaderText="有效结束日期" SortExpression="changesheet.end_date">
                            <HeaderStyle Width="130px" HorizontalAlign="Center" />
                            <ItemStyle Width="130px" />
                        </tc3:BoundFieldEx>
                        <tc3:BoundFieldEx ColName="vip_type_name" DataField="vip_type_name" HeaderText="会员类型" SortExpression="viptype_def.vip_type_name" Visible="False">
                            <HeaderStyle Width="80px" HorizontalAlign="Center" />
                            <ItemStyle Width="80px" />
                        </tc3:BoundFieldEx>
                        <tc3:BoundFieldEx ColName="oper_man" DataField="oper_man" HeaderText="操作员" SortExpression="loginid">
                            <HeaderStyle Width="80px" HorizontalAlign="Center" />
                            <ItemStyle Width="80px" />
                        </tc3:BoundFieldEx>
                        <tc3:BoundFieldEx ColName="proc_name" DataField="proc_name" HeaderText="处理人" SortExpression="operator.proc_man">
                            <HeaderStyle Width="80px" HorizontalAlign="Center" />
                            <ItemStyle Width="80px" />
                        </tc3:BoundFieldEx>
                        <tc3:BoundFieldEx ColName="proc_date" DataField="proc_date" HeaderText="最近处理日期" SortExpression="changesheet.proc_date">
                            <HeaderStyle Width="130px" HorizontalAlign="Center" />
                            <ItemStyle Width="130px" />
                        </tc3:BoundFieldEx>
                        <tc3:BoundFieldEx ColName="approve_man" DataField="approve_man" HeaderText="审核人" SortExpression="approve_man">
                            <HeaderStyle Width="80px" HorizontalAlign="Center" />
                            <ItemStyle Width="80px" />
                        </tc3:BoundFieldEx>
                        <tc3:BoundFieldEx ColName="approve_date" DataField="approve_date" HeaderText="审核日期" SortExpression="changesheet.approve_date">
                            <HeaderStyle Width="130px" HorizontalAlign="Center" />
                            <ItemStyle Width="130px" />
                        </tc3:BoundFieldEx>
                        <tc3:BoundFieldEx ColName="approve_flag" DataField="approve_flag" HeaderText="审核标志" SortExpression="approve_flag">
                            <HeaderStyle Width="80px" HorizontalAlign="Center" />
                            <ItemStyle Width="80px" />
                        </tc3:BoundFieldEx>
                        <tc3:BoundFieldEx ColName="p_approve_flag" DataField="p_approve_flag" HeaderText="挂起标志" SortExpression="p_approve_flag">
                            <HeaderStyle Width="80px" HorizontalAlign="Center" />
                            <ItemStyle Width="80px" />
                        </tc3:BoundFieldEx>
                    </Columns>
                    <HeaderStyle BackColor="White" Font-Bold="True" />
                    <AlternatingRowStyle BackColor="WhiteSmoke" />
                </tc3:GridViewEx>
            </div>
        </ContentTemplate>
        <%-- 复制, 打印 and 设置 answer scripts with '&' in their addresses, which Mono's partial rendering rejects (it reads
             them as XML): they post the whole page --%>
        <Triggers>
            <asp:PostBackTrigger ControlID="btnCopy" />
            <asp:PostBackTrigger ControlID="btnPrint" />
            <asp:PostBackTrigger ControlID="btnSet" />
        </Triggers>
    </asp:UpdatePanel>
    </form>
</body>
</html>
