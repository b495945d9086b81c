<%@ Control Language="C#" AutoEventWireup="false" Inherits="LorsaFen.App.Controls.Calendar" %>
<div class="calendar"></div>
