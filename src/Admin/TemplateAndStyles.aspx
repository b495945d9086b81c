<%@ Page Language="C#" AutoEventWireup="false" MasterPageFile="~/Site.master" Inherits="LorsaFen.App.Admin.TemplateAndStyles" %>
<%@ Register TagPrefix="cms" TagName="LeftNavigation" Src="~/Controls/LeftNavigation.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <cms:LeftNavigation ID="leftNavigationEdit" runat="server" />
    <h1>Template and styles</h1>
    <p>Header image: <asp:TextBox ID="tbHeaderImage" runat="server" /></p>
    <p>Footer content: <asp:TextBox ID="tbFooterContent" runat="server" TextMode="MultiLine" /></p>
    <p>Custom styles: <asp:TextBox ID="tbCustomStyles" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_OnClick" />
</asp:Content>
