<%@ Page Language="C#" AutoEventWireup="false" MasterPageFile="~/Site.master" Inherits="LorsaFen.App.AccessError" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1>Access denied</h1>
    <p>You do not have access to this page.</p>
</asp:Content>
