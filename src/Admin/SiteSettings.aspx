<%@ Page Language="C#" AutoEventWireup="false" MasterPageFile="~/Site.master" Inherits="LorsaFen.App.Admin.SiteSettings" %>
<%@ Register TagPrefix="cms" TagName="LeftNavigation" Src="~/Controls/LeftNavigation.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <cms:LeftNavigation ID="leftNavigationEdit" runat="server" />
    <h1>Site settings</h1>
    <p>Find a researcher URL: <asp:TextBox ID="tbResearcher" runat="server" /></p>
    <p>Find a doctor URL: <asp:TextBox ID="tbDoctor" runat="server" /></p>
    <p>Contact us URL: <asp:TextBox ID="tbContact" runat="server" /></p>
    <p>Infographic meetings URL: <asp:TextBox ID="tbInfographicMeetingsUrl" runat="server" /></p>
    <p>Infographic news URL: <asp:TextBox ID="tbInfographicNewsUrl" runat="server" /></p>
    <p>Infographic awards URL: <asp:TextBox ID="tbInfographicAwardsUrl" runat="server" /></p>
    <p>Infographic initiatives URL: <asp:TextBox ID="tbInfographicInitiativesUrl" runat="server" /></p>
    <p>Support Welvirio URL: <asp:TextBox ID="tbSupportWelvirio" runat="server" /></p>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_OnClick" />
</asp:Content>
