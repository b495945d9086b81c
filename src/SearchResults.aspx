<%@ Page Language="C#" AutoEventWireup="false" MasterPageFile="~/Site.master" Inherits="LorsaFen.App.SearchResults" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1>Search results</h1>
    <p><asp:Literal ID="ltrResultMessage" runat="server" /></p>
    <asp:Repeater ID="rptPageResults" runat="server">
        <HeaderTemplate><ul class="page-results"></HeaderTemplate>
        <ItemTemplate><li><a href="<%# ResultLink(Container.DataItem) %>"><%# ResultTitle(Container.DataItem) %></a><p><%# PageSummaryText(Container.DataItem) %></p></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
    <asp:Repeater ID="rptGrantResults" runat="server">
        <HeaderTemplate><ul class="grant-results"></HeaderTemplate>
        <ItemTemplate><li><a href="<%# ResultLink(Container.DataItem) %>"><%# ResultTitle(Container.DataItem) %></a><p><%# PageSummaryText(Container.DataItem) %></p></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
</asp:Content>
