<%@ Page Language="C#" AutoEventWireup="false" MasterPageFile="~/Site.master" Inherits="LorsaFen.App.Default" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="pnlSecurityError" runat="server" Visible="false">You do not have access to this page.</asp:Panel>
    <asp:Panel ID="pnlPageContent" runat="server">
        <asp:Panel ID="pnlView" runat="server">
            <asp:PlaceHolder ID="phPageLayoutControlView" runat="server" />
        </asp:Panel>
        <asp:Panel ID="pnlEdit" runat="server" Visible="false">
            <asp:PlaceHolder ID="phPageLayoutControlEdit" runat="server" />
        </asp:Panel>
    </asp:Panel>
</asp:Content>
