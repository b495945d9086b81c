<%@ WebHandler Language="C#" Class="LorsaFen.App.Api.CalendarEvents.List" %>
