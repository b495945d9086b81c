/*
 * Creates or updates a calendar event from a JSON form field and answers with the stored values as
 * JSON. The "event" field is deserialized into a CalendarEventDto. A positive Id loads that event;
 * otherwise a new event is attached to the calendar named by CalendarId. The event is saved in its
 * own transaction, and the DTO is then refilled from the entity, so the caller gets back the
 * assigned id and the dates as stored.
 */
using System.Web;
using System.Web.Services;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;
using LorsaFen.App.Models.Dtos;

namespace LorsaFen.App.Api.CalendarEvents
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Persist : CmsHttpHandler, IHttpHandler, System.Web.SessionState.IReadOnlySessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            var evt = new CalendarEvent();

            var eventDtoJson = context.Request.Form["event"];
            var eventDto = JsonHelper.Deserialize<CalendarEventDto>(eventDtoJson);

            // An Id of 0 or less means a new event. Get returns null for an unknown id, which
            // fails at the first property assignment below.
            if (eventDto.Id > 0)
                evt = DbSession.Get<CalendarEvent>(eventDto.Id);
            else
                evt.Calendar = DbSession.Get<Calendar>(eventDto.CalendarId);

            evt.Title = eventDto.Title;
            evt.FromDateTime = DateTimeHelpers.ConvertFromUnixTimestamp(eventDto.Start);
            evt.ToDateTime = DateTimeHelpers.ConvertFromUnixTimestamp(eventDto.End);
            evt.IsAllDay = eventDto.AllDay;
            evt.Description = eventDto.Description;

            using (var transaction = DbSession.BeginTransaction())
            {
                DbSession.Save(evt);
                transaction.Commit();
            }

            // The DTO is refilled after the commit, so a new event returns the id the save
            // assigned to it.
            eventDto.Id = evt.CalendarEventId;
            eventDto.CalendarId = evt.Calendar.CalendarId;
            eventDto.Title = evt.Title;
            eventDto.Start = DateTimeHelpers.ConvertToUnixTimestamp(evt.FromDateTime);
            eventDto.End = DateTimeHelpers.ConvertToUnixTimestamp(evt.ToDateTime);
            eventDto.AllDay = evt.IsAllDay;
            eventDto.Description = evt.Description;

            var jsonResponse = new JsonResponse { Status = "ok", Data = eventDto };
            context.Response.ContentType = "text/json";
            context.Response.Write(JsonHelper.Serialize(jsonResponse));
        }

        public bool IsReusable
        {
            get
            {
                // Each request gets its own handler instance.
                return false;
            }
        }
    }
}
