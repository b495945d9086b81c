<%@ Application Language="C#" Inherits="LorsaFen.App.Global" %>
