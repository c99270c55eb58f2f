<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UCAccountingCode.aspx.cs" Inherits="JalviNo.CalteNo.Web.CommonPage.CommonPage_UCAccountingCode" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>付款方式选择</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>付款方式选择</h3>
    <asp:Button ID="hidQuery" runat="server" OnClick="hidQuery_OnClick" Text="hidQuery" Style="display: none" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <tc3:GridViewEx ID="gvItemList" runat="server" AutoGenerateColumns="False" OnBind="gvItemList_Bind" OnRowDataBound="gvItemList_RowDataBound">
                <Columns>
                    <tc3:CheckBoxFieldEx ColName="chk" ColFlag="2" HeaderText="选择" />
                    <tc3:TemplateFieldEx ColName="row_num" HeaderText="序号"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></tc3:TemplateFieldEx>
                    <tc3:BoundFieldEx ColName="pay_way" DataField="pay_way" HeaderText="编码" />
                    <tc3:BoundFieldEx ColName="pay_name" DataField="pay_name" HeaderText="名称" />
                </Columns>
            </tc3:GridViewEx>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:HiddenField ID="hidMutilSelectFlag" runat="server" />
    <asp:HiddenField ID="hidShowColorCol" runat="server" />
    <asp:HiddenField ID="hidReturnRowData" runat="server" />
    <asp:HiddenField ID="hidCallback" runat="server" />
    <asp:HiddenField ID="hidCallbackArgs" runat="server" />
    <asp:TextBox ID="hidPreItem" runat="server" Style="display: none" />
</form>
</body>
</html>
