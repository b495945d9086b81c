<%@ WebHandler Language="C#" Class="LorsaFen.App.Api.Nodes.Move" %>
