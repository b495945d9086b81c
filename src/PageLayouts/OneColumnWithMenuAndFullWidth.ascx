<%@ Control Language="C#" AutoEventWireup="false" EnableViewState="false" Inherits="LorsaFen.App.PageLayouts.OneColumnWithMenuAndFullWidth" %>
<%@ Register TagPrefix="cms" TagName="PagePublishingControls" Src="~/Controls/PagePublishingControls.ascx" %>
<%@ Register TagPrefix="cms" TagName="PageProtectionControls" Src="~/Controls/PageProtectionControls.ascx" %>
<%@ Register TagPrefix="cms" TagName="LeftNavigation" Src="~/Controls/LeftNavigation.ascx" %>
<%@ Register TagPrefix="cms" TagName="NodeImage" Src="~/Controls/NodeImage.ascx" %>
<asp:Panel ID="pnlView" runat="server">
    <cms:LeftNavigation ID="leftNavigationView" runat="server" />
    <cms:NodeImage ID="nodeImageView" runat="server" />
    <cms:PagePublishingControls ID="publishingControls" runat="server" />
    <cms:PageProtectionControls ID="protectionControls" runat="server" />
    <h1><asp:Literal ID="titleView" runat="server" Mode="Encode" /></h1>
    <h2><asp:Literal ID="subtitleView" runat="server" /></h2>
    <div class="body-text"><asp:Literal ID="bodyTextView" runat="server" /></div>
    <div class="full-width-text"><asp:Literal ID="fullWidthTextView" runat="server" /></div>
</asp:Panel>
<asp:Panel ID="pnlEdit" runat="server">
    <cms:LeftNavigation ID="leftNavigationEdit" runat="server" />
    <cms:NodeImage ID="nodeImageEdit" runat="server" />
    <p>Layout: <asp:DropDownList ID="ddlPageLayout" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPageLayout_SelectedIndexChanged" /></p>
    <p>Title: <asp:TextBox ID="tbTitle" runat="server" /></p>
    <p>Subtitle: <asp:TextBox ID="tbSubtitle" runat="server" /></p>
    <p>Friendly URL: <asp:TextBox ID="tbFriendlyUrl" runat="server" /></p>
    <p>Show in navigation: <asp:DropDownList ID="ddlShowInNav" runat="server"><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></p>
    <p>Live: <asp:DropDownList ID="ddlLive" runat="server"><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></p>
    <p>Body text: <asp:TextBox ID="tbBodyText" runat="server" TextMode="MultiLine" /></p>
    <p>Full width text: <asp:TextBox ID="tbFullWidthText" runat="server" TextMode="MultiLine" /></p>
    <p>Image: <asp:TextBox ID="tbImageUrl" runat="server" /></p>
    <p>Caption: <asp:TextBox ID="tbCaption" runat="server" /></p>
    <asp:Button ID="btnSavePage" runat="server" Text="Save" UseSubmitBehavior="false" OnClick="btnSave_Click" />
    <asp:Button ID="btnPublish" runat="server" Text="Publish" UseSubmitBehavior="false" OnClick="btnPublish_Click" />
</asp:Panel>
