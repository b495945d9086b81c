<%@ Control Language="C#" AutoEventWireup="false" Inherits="LorsaFen.App.Controls.PagePublishingControls" %>
<div class="publishing-controls">
    <asp:PlaceHolder ID="unpublishedMessage" runat="server">This version is not published.</asp:PlaceHolder>
    <asp:PlaceHolder ID="publishedMessage" runat="server">This version is published.</asp:PlaceHolder>
    <asp:Button ID="editButton" runat="server" Text="Edit" OnClick="EditButtonHandler" />
    <asp:Button ID="publishButton" runat="server" Text="Publish" OnClick="PublishButtonHandler" />
</div>
