<%@ Control Language="C#" AutoEventWireup="false" Inherits="LorsaFen.App.Controls.LeftNavigation" %>
<div class="left-navigation">
    <asp:Literal ID="ltrMenu" runat="server" />
    <asp:PlaceHolder ID="adminNav" runat="server">
        <ul class="admin-navigation">
            <li><asp:HyperLink ID="moveLink" runat="server" NavigateUrl="~/Admin/Move.aspx" Text="Move Pages" /></li>
            <li><asp:HyperLink ID="siteSettingsLink" runat="server" NavigateUrl="~/Admin/SiteSettings.aspx" Text="Site Settings" /></li>
            <li><asp:HyperLink ID="templateAndStyles" runat="server" NavigateUrl="~/Admin/TemplateAndStyles.aspx" Text="Template and Styles" /></li>
            <li><asp:HyperLink ID="logoutLink" runat="server" NavigateUrl="~/Logout.aspx" Text="Log out" /></li>
        </ul>
    </asp:PlaceHolder>
</div>
