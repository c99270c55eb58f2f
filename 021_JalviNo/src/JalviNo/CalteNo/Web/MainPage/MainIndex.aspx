<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MainPage_MainIndex.aspx.cs" Inherits="JalviNo.CalteNo.Web.MainPage_MainIndex" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>主页</title></head>
<body>
  <form id="form1" runat="server">
    <img id="mainLogo" runat="server" alt="" />
    <asp:Label ID="lblWelcome" runat="server" />
    <asp:Label ID="lblDemo" runat="server" />
    <asp:LinkButton ID="lbLoginOut" runat="server" Text="退出" OnClick="lbLoginOut_Click" />
    <asp:TextBox ID="isClose" runat="server" style="display:none" />
    <asp:Repeater ID="ModuMenu" runat="server" OnItemDataBound="ModuMenu_ItemDataBound">
      <ItemTemplate>
        <div>
          <a id="lnkNavigation" runat="server"><%# Eval("menu_name") %></a>
          <asp:Repeater ID="SubMenu" runat="server" OnItemDataBound="SubMenu_ItemDataBound">
            <ItemTemplate>
              <div><%# Eval("sub_name") %>
                <asp:Repeater ID="PageMenu" runat="server">
                  <ItemTemplate><a href="<%# Eval("menu_code") %>"><%# Eval("menu_name") %></a></ItemTemplate>
                </asp:Repeater>
              </div>
            </ItemTemplate>
          </asp:Repeater>
          <asp:Repeater ID="rpEXPLMenus" runat="server">
            <ItemTemplate><a href="<%# Eval("menu_code") %>"><%# Eval("menu_name") %></a></ItemTemplate>
          </asp:Repeater>
        </div>
      </ItemTemplate>
    </asp:Repeater>
  </form>
</body>
</html>
