<%@ WebService Language="C#" Class="LorsaFen.App.Public.Css.Custom" %>
