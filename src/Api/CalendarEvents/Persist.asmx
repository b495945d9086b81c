<%@ WebService Language="C#" Class="LorsaFen.App.Api.CalendarEvents.Persist" %>
