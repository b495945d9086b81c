<%@ Page Language="C#" AutoEventWireup="false" MasterPageFile="~/Site.master" Inherits="LorsaFen.App.Logout" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server" />
