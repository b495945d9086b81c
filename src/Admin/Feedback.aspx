<%@ Page Language="C#" AutoEventWireup="false" MasterPageFile="~/Site.master" Inherits="LorsaFen.App.Admin.Feedback" %>
<%@ Register TagPrefix="cms" TagName="LeftNavigation" Src="~/Controls/LeftNavigation.ascx" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <cms:LeftNavigation ID="leftNavigationEdit" runat="server" />
    <h1>Feedback</h1>
    <asp:Repeater ID="rptFeedback" runat="server">
        <HeaderTemplate><table class="feedback"><tr><th>Email</th><th>Details</th><th>Submitted</th><th></th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Email(Container) %></td>
                <td><%# Details(Container) %></td>
                <td><%# Submitted(Container) %></td>
                <td><asp:LinkButton ID="lbDelete" runat="server" Text="Delete" CommandArgument="<%# FeedbackItemId(Container) %>" OnClick="lbDelete_Click" /></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
