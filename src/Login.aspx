<%@ Page Language="C#" AutoEventWireup="false" MasterPageFile="~/Site.master" Inherits="LorsaFen.App.Login" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1>Log in</h1>
    <asp:Panel ID="pnlMessage" runat="server"><asp:Label ID="lblMessage" runat="server" /></asp:Panel>
    <asp:Panel ID="pnlErrors" runat="server" Visible="false">
        <asp:Label ID="lblErrorMessage" runat="server" />
        <asp:ValidationSummary ID="vsErrorMessage" runat="server" />
    </asp:Panel>
    <p>Login: <asp:TextBox ID="tbLogin" runat="server" />
        <asp:RequiredFieldValidator ID="rfvLogin" runat="server" ControlToValidate="tbLogin" Display="None" ErrorMessage="Login is required." /></p>
    <p>Password: <asp:TextBox ID="tbPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="tbPassword" Display="None" ErrorMessage="Password is required." /></p>
    <asp:Button ID="btnLogin" runat="server" Text="Log in" OnClick="btnLogin_Click" />
</asp:Content>
