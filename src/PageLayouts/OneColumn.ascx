<%@ Control Language="C#" AutoEventWireup="false" EnableViewState="false" Inherits="LorsaFen.App.PageLayouts.OneColumn" %>
<%@ Register TagPrefix="cms" TagName="PagePublishingControls" Src="~/Controls/PagePublishingControls.ascx" %>
<%@ Register TagPrefix="cms" TagName="PageProtectionControls" Src="~/Controls/PageProtectionControls.ascx" %>
<asp:Panel ID="pnlView" runat="server">
    <cms:PagePublishingControls ID="publishingControls" runat="server" />
    <cms:PageProtectionControls ID="protectionControls" runat="server" />
    <h1><asp:Literal ID="titleView" runat="server" Mode="Encode" /></h1>
    <h2><asp:Literal ID="subtitleView" runat="server" /></h2>
    <div class="body-text"><asp:Literal ID="bodyTextView" runat="server" /></div>
</asp:Panel>
<asp:Panel ID="pnlEdit" runat="server">
    <p>Layout: <asp:DropDownList ID="ddlPageLayout" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPageLayout_SelectedIndexChanged" /></p>
    <p>Title: <asp:TextBox ID="tbTitle" runat="server" /></p>
    <p>Subtitle: <asp:TextBox ID="tbSubtitle" runat="server" /></p>
    <p>Friendly URL: <asp:TextBox ID="tbFriendlyUrl" runat="server" /></p>
    <p>Show in navigation: <asp:DropDownList ID="ddlShowInNav" runat="server"><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></p>
    <p>Live: <asp:DropDownList ID="ddlLive" runat="server"><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></p>
    <p>Body text: <asp:TextBox ID="tbBodyText" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btnSavePage" runat="server" Text="Save" UseSubmitBehavior="false" OnClick="btnSave_Click" />
    <asp:Button ID="btnPublish" runat="server" Text="Publish" UseSubmitBehavior="false" OnClick="btnPublish_Click" />
</asp:Panel>
