<%@ Control Language="C#" AutoEventWireup="false" Inherits="LorsaFen.App.Controls.Footer" %>
<div id="footer"><asp:Literal ID="footerContent" runat="server" /></div>
