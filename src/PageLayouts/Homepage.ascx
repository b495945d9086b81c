<%@ Control Language="C#" AutoEventWireup="false" EnableViewState="false" Inherits="LorsaFen.App.PageLayouts.Homepage" %>
<%@ Register TagPrefix="cms" TagName="PagePublishingControls" Src="~/Controls/PagePublishingControls.ascx" %>
<%@ Register TagPrefix="cms" TagName="PageProtectionControls" Src="~/Controls/PageProtectionControls.ascx" %>
<asp:Panel ID="pnlView" runat="server">
    <cms:PagePublishingControls ID="publishingControls" runat="server" />
    <cms:PageProtectionControls ID="protectionControls" runat="server" />
    <h1><asp:Literal ID="titleView" runat="server" Mode="Encode" /></h1>
    <h2><asp:Literal ID="subtitleView" runat="server" /></h2>
    <div class="left-text"><asp:Literal ID="leftTextView" runat="server" /></div>
    <div class="right-text"><asp:Literal ID="rightTextView" runat="server" /></div>
    <div class="infographic">
        <asp:HyperLink ID="hlMeetings" runat="server" Text="Meetings" />
        <asp:HyperLink ID="hlNews" runat="server" Text="News" />
        <asp:HyperLink ID="hlAwards" runat="server" Text="Awards" />
        <asp:HyperLink ID="hlInitiatives" runat="server" Text="Initiatives" />
    </div>
</asp:Panel>
<asp:Panel ID="pnlEdit" runat="server">
    <p>Layout: <asp:DropDownList ID="ddlPageLayout" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPageLayout_SelectedIndexChanged" /></p>
    <p>Title: <asp:TextBox ID="tbTitle" runat="server" /></p>
    <p>Subtitle: <asp:TextBox ID="tbSubtitle" runat="server" /></p>
    <p>Show in navigation: <asp:DropDownList ID="ddlShowInNav" runat="server"><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></p>
    <p>Live: <asp:DropDownList ID="ddlLive" runat="server"><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></p>
    <p>Left text: <asp:TextBox ID="tbLeftText" runat="server" TextMode="MultiLine" /></p>
    <p>Right text: <asp:TextBox ID="tbRightText" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btnSavePage" runat="server" Text="Save" UseSubmitBehavior="false" OnClick="btnSave_Click" />
    <asp:Button ID="btnPublish" runat="server" Text="Publish" UseSubmitBehavior="false" OnClick="btnPublish_Click" />
</asp:Panel>
