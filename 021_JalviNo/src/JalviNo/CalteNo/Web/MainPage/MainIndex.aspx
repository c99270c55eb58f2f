<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MainPage_MainIndex.aspx.cs" Inherits="JalviNo.CalteNo.Web.MainPage_MainIndex" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>主页</title>
  <script type="text/javascript" src="../Scripts/mainFrame/menu.js"></script>
</head>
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
          <a id="lnkNavigation" runat="server" href="javascript:void(0)"><%# Eval("menu_name") %></a>
          <asp:Repeater ID="SubMenu" runat="server" OnItemDataBound="SubMenu_ItemDataBound">
            <ItemTemplate>
              <div><%# Eval("sub_name") %>
                <asp:Repeater ID="PageMenu" runat="server">
                  <ItemTemplate><div><a href="javascript:void(0)" onclick="AddMenu('<%# Eval("menu_id") %>', '<%# Eval("menu_name") %>', '<%# Eval("menu_code") + (Eval("menu_code").ToString().Contains("?") ? "&" : "?") + "menuId=" + Eval("menu_id") %>', 'BROW')"><%# Eval("menu_name") %></a></div></ItemTemplate>
                </asp:Repeater>
              </div>
            </ItemTemplate>
          </asp:Repeater>
          <asp:Repeater ID="rpEXPLMenus" runat="server">
            <ItemTemplate><div><a href="javascript:void(0)" onclick="AddMenu('<%# Eval("menu_id") %>', '<%# Eval("menu_name") %>', '<%# Eval("menu_code") + (Eval("menu_code").ToString().Contains("?") ? "&" : "?") + "menuId=" + Eval("menu_id") %>', 'BROW')"><%# Eval("menu_name") %></a></div></ItemTemplate>
          </asp:Repeater>
        </div>
      </ItemTemplate>
    </asp:Repeater>
  </form>
</body>
</html>
