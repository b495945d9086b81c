<%@ Control Language="C#" AutoEventWireup="false" Inherits="LorsaFen.App.Controls.NodeImage" %>
<div class="node-image">
    <asp:Image ID="image" runat="server" />
    <asp:Panel ID="divider" runat="server" />
    <asp:Panel ID="captionBox" runat="server"><asp:Literal ID="caption" runat="server" /></asp:Panel>
    <asp:HyperLink ID="supportWelvirio" runat="server"><asp:Image ID="supportWelvirioButton" runat="server" AlternateText="Support Welvirio" /></asp:HyperLink>
</div>
