/*
 * Tests the calendar page and its JSON endpoints. An editor creates or opens a calendar page, then
 * saves, lists, changes and deletes events through Persist.asmx, List.ashx and Delete.ashx, and
 * the database confirms what was stored. Events are posted as camelCase JSON in an "event" form
 * field, every reply must report status "ok", and dates travel as Unix seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace LorsaFen.App.Tests
{
    public class CalendarTests
    {
        private readonly string key = Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly Site editor = new Site();

        public CalendarTests()
        {
            editor.LogIn();
        }

        /// <summary>
        /// Returns seconds since the Unix epoch at 12:00 UTC on the given day; for example,
        /// Unix(2030, 3, 10) is noon UTC on 10 March 2030.
        /// </summary>
        private static long Unix(int year, int month, int day)
        {
            return new DateTimeOffset(year, month, day, 12, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds();
        }

        private JsonElement Send(string handler, object calendarEvent)
        {
            // The camelCase policy turns the anonymous type's Id and CalendarId into "id" and
            // "calendarId", the same names read back from the replies.
            var json = JsonSerializer.Serialize(calendarEvent, new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });
            var reply = JsonDocument.Parse(editor.Post("/Api/CalendarEvents/" + handler, new Dictionary<string, string> { { "event", json } })).RootElement;
            // Any status other than "ok" fails the test. The "data" object is returned; for
            // Persist it carries the saved event with its id.
            Assert.Equal("ok", reply.GetProperty("status").GetString());
            return reply.GetProperty("data");
        }

        private List<JsonElement> List(long start, long end)
        {
            // Start and end are Unix seconds; the handler replies with a bare JSON array of
            // events.
            return JsonDocument.Parse(editor.Get("/Api/CalendarEvents/List.ashx?start=" + start + "&end=" + end)).RootElement.EnumerateArray().ToList();
        }

        private int CalendarOf(string title)
        {
            // The page is seeded straight into the database. The editor opens it before the
            // calendar row is looked up, and the int cast throws if the select finds no row.
            var page = Db.Page(1, "Calendar Page", title);
            editor.Get("/Default.aspx?node_id=" + page);
            return (int)Db.Scalar("select calendarid from cms_calendars where nodeid = $1", page);
        }

        [Fact]
        public void CalendarPageAddsChangesAndDeletesEvents()
        {
            // Adding a page takes three requests: load the add form, post back the layout dropdown
            // as event target so the form is rebuilt for the Calendar Page layout, then publish.
            editor.Get("/Default.aspx?page_mode=add&parent_id=1");
            editor.PostBack(null, new Dictionary<string, string> { { "ddlPageLayout", Db.LayoutId("Calendar Page") } }, "ddlPageLayout");
            editor.PostBack("btnPublish", new Dictionary<string, string> { { "tbTitle", "Events " + key }, { "tbFriendlyUrl", "events-" + key } });
            var page = (int)Db.Scalar("select nodeid from cms_nodes where title = $1", "Events " + key);
            // The visitor fetches the page by its friendly URL; this view must lack the editor's
            // event form.
            var html = new Site().Get("/events-" + key);
            editor.Get("/Default.aspx?node_id=" + page);
            // After both visits exactly one calendar row exists for the node, titled like the
            // page.
            Assert.Equal(1L, Db.Scalar("select count(*) from cms_calendars where nodeid = $1 and title = $2", page, "Events " + key));
            var calendar = (int)Db.Scalar("select calendarid from cms_calendars where nodeid = $1", page);
            Assert.Contains("<h1>Events " + key + "</h1>", html);
            Assert.Contains("data-calendar-id=\"" + calendar + "\"", html);
            Assert.Contains("/Api/CalendarEvents/List.ashx", html);
            Assert.DoesNotContain("id=\"calendar-form\"", html);
            Assert.Contains("id=\"calendar-form\"", editor.Html);

            // Id 0 asks Persist to create the event; the positive id in the reply is used for the
            // following update and delete.
            var added = Send("Persist.asmx", new { Id = 0, CalendarId = calendar, Title = "Meeting " + key, Start = Unix(2030, 3, 10), End = Unix(2030, 3, 11), AllDay = false, Description = "Room 1" });
            var id = added.GetProperty("id").GetInt32();
            Assert.True(id > 0);
            // Single fails if the event is missing from the March range or listed more than once.
            var listed = List(Unix(2030, 3, 1), Unix(2030, 4, 1)).Single(e => e.GetProperty("id").GetInt32() == id);
            Assert.Equal(calendar, listed.GetProperty("calendarId").GetInt32());
            Assert.Equal(Unix(2030, 3, 10), listed.GetProperty("start").GetInt64());
            Assert.Equal("Room 1", listed.GetProperty("description").GetString());

            // Sending the same Id updates the event in place; the count of one below shows no
            // second row was inserted.
            Send("Persist.asmx", new { Id = id, CalendarId = calendar, Title = "Moved " + key, Start = Unix(2030, 3, 20), End = Unix(2030, 3, 21), AllDay = true, Description = "Room 2" });
            listed = List(Unix(2030, 3, 1), Unix(2030, 4, 1)).Single(e => e.GetProperty("id").GetInt32() == id);
            Assert.Equal("Moved " + key, listed.GetProperty("title").GetString());
            Assert.True(listed.GetProperty("allDay").GetBoolean());
            Assert.Equal(1L, Db.Scalar("select count(*) from cms_calendarevents where calendarid = $1", calendar));

            // Delete's reply echoes the id it removed.
            Assert.Equal(id, Send("Delete.ashx", new { Id = id }).GetProperty("id").GetInt32());
            Assert.DoesNotContain(List(Unix(2030, 3, 1), Unix(2030, 4, 1)), e => e.GetProperty("id").GetInt32() == id);
        }

        [Fact]
        public void ListReturnsEventsOverlappingTheRangeOnly()
        {
            // Neither end of the May event lies inside 12–19 May, but the event covers that span,
            // so it must be listed; the June event does not overlap and must not be.
            var calendar = CalendarOf("Range " + key);
            var spanning = Send("Persist.asmx", new { Id = 0, CalendarId = calendar, Title = "Month " + key, Start = Unix(2031, 5, 1), End = Unix(2031, 5, 31), AllDay = true, Description = "" });
            var outside = Send("Persist.asmx", new { Id = 0, CalendarId = calendar, Title = "Later " + key, Start = Unix(2031, 6, 10), End = Unix(2031, 6, 11), AllDay = false, Description = "" });

            var ids = List(Unix(2031, 5, 12), Unix(2031, 5, 19)).Select(e => e.GetProperty("id").GetInt32()).ToList();

            Assert.Contains(spanning.GetProperty("id").GetInt32(), ids);
            Assert.DoesNotContain(outside.GetProperty("id").GetInt32(), ids);
        }
    }
}
