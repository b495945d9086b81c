<%@ Control Language="C#" AutoEventWireup="false" Inherits="LorsaFen.App.Controls.Header" %>
<div id="header">
    <asp:HyperLink ID="prirariaLink" runat="server" Text="Hospital" />
    <asp:HyperLink ID="homeLink" runat="server" Text="Home" />
    <asp:Image ID="customImage" runat="server" Visible="false" />
    <asp:HyperLink ID="researcherLink" runat="server" />
    <asp:HyperLink ID="doctorLink" runat="server" />
    <asp:HyperLink ID="contactLink" runat="server" />
    <asp:TextBox ID="tbSearch" runat="server" />
    <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
</div>
