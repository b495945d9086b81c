/*
 * Serves calendar events as JSON for a range given as Unix timestamps in the start and end query
 * strings. Both bounds are converted to DateTime, and an NHibernate criteria query loads every
 * event that overlaps the range. Each event is mapped to a DTO whose start and end are turned back
 * into Unix timestamps, and the list is written to the response.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Web.SessionState;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models.Dtos;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using Newtonsoft.Json.Serialization;

namespace LorsaFen.App.Api.CalendarEvents
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class List : CmsHttpHandler, IHttpHandler, IReadOnlySessionState, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            var startUnixTimestamp = Request.QueryString["start"].ToInt();
            var endUnixTimestamp = Request.QueryString["end"].ToInt();

            var start = startUnixTimestamp.ConvertFromUnixTimestamp();
            var end = endUnixTimestamp.ConvertFromUnixTimestamp();

            // Both bounds are inclusive. For a 10:00–12:00 range, an event from 11:30 to 13:00
            // matches (11:30 ≤ 12:00 and 13:00 ≥ 10:00), and so does one ending exactly at 10:00.
            var events = new List<CalendarEventDto>();

            // Matches events that overlap the range: they start before it ends and end after it starts.
            var dbEvents = DbSession.CreateCriteria<Models.CalendarEvent>()
                .Add(Restrictions.Le("FromDateTime", end) && Restrictions.Ge("ToDateTime", start))
                .List<Models.CalendarEvent>();

            foreach (var dbEvent in dbEvents)
            {
                // CalendarId is read through the event's Calendar reference, so an event with no
                // calendar would throw here.
                var calendarEventDto = new CalendarEventDto
                {
                    Id = dbEvent.CalendarEventId,
                    CalendarId = dbEvent.Calendar.CalendarId,
                    Title = dbEvent.Title,
                    Start = dbEvent.FromDateTime.ConvertToUnixTimestamp(),
                    End = dbEvent.ToDateTime.ConvertToUnixTimestamp(),
                    AllDay = dbEvent.IsAllDay,
                    Description = dbEvent.Description
                };

                events.Add(calendarEventDto);
            }

            var settings = new JsonSerializerSettings()
                               {
                                   ContractResolver = new CamelCasePropertyNamesContractResolver()
                               };

            context.Response.ContentType = "text/json";
            context.Response.Write(JsonHelper.Serialize(events));
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler for each request instead of reusing
        /// this instance.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
