<%@ Control Language="C#" AutoEventWireup="false" Inherits="LorsaFen.App.Controls.TopNavigation" %>
<asp:Repeater ID="mainNav" runat="server">
    <HeaderTemplate><ul id="top-navigation"></HeaderTemplate>
    <ItemTemplate>
        <li class="<%# GetItemCssClass(Container) %>">
            <a href="<%# GetNodeUrl(Container.DataItem) %>"><%# GetNodeTitle(Container.DataItem) %></a>
            <asp:Repeater runat="server" DataSource="<%# GetVisibleChildren(Container.DataItem) %>">
                <HeaderTemplate><ul></HeaderTemplate>
                <ItemTemplate><li><a href="<%# GetNodeUrl(Container.DataItem) %>"><%# GetNodeTitle(Container.DataItem) %></a></li></ItemTemplate>
                <FooterTemplate></ul></FooterTemplate>
            </asp:Repeater>
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
