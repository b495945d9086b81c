<%@ Page Language="C#" AutoEventWireup="false" MasterPageFile="~/Site.master" Inherits="LorsaFen.App.Admin.SiteLinks.Delete" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1>Delete link</h1>
    <p>Delete the link "<asp:Label ID="lblSectionTitle" runat="server" />"?</p>
    <asp:Button ID="btnYes" runat="server" Text="Yes" OnClick="btnYes_Click" />
    <asp:Button ID="btnNo" runat="server" Text="No" OnClick="btnNo_Click" />
</asp:Content>
