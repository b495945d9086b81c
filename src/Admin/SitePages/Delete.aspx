<%@ Page Language="C#" AutoEventWireup="false" MasterPageFile="~/Site.master" Inherits="LorsaFen.App.Admin.SitePages.Delete" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1>Delete page</h1>
    <p>Delete the page "<asp:Label ID="lblPageTitle" runat="server" />"?</p>
    <asp:Button ID="btnYes" runat="server" Text="Yes" OnClick="btnYes_Click" />
    <asp:Button ID="btnNo" runat="server" Text="No" OnClick="btnNo_Click" />
</asp:Content>
