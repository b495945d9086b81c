<%@ Control Language="C#" AutoEventWireup="false" Inherits="LorsaFen.App.Controls.PageProtectionControls" %>
<div class="protection-controls">
    <asp:PlaceHolder ID="protectedMessage" runat="server">This <asp:Literal ID="scopeProtected" runat="server" /> is protected.</asp:PlaceHolder>
    <asp:PlaceHolder ID="publicMessage" runat="server">This <asp:Literal ID="scopePublic" runat="server" /> is public.</asp:PlaceHolder>
    <asp:Button ID="protectButton" runat="server" Text="Protect" OnClick="ProtectButtonHandler" />
    <asp:Button ID="makePublicButton" runat="server" Text="Make public" OnClick="MakePublicButtonHandler" />
</div>
