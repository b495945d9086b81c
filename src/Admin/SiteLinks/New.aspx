<%@ Page Language="C#" AutoEventWireup="false" MasterPageFile="~/Site.master" Inherits="LorsaFen.App.Admin.SiteLinks.New" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1>Add link</h1>
    <p>Title: <asp:TextBox ID="tbTitle" runat="server" /></p>
    <p>URL: <asp:TextBox ID="tbUrl" runat="server" /></p>
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_OnClick" />
</asp:Content>
