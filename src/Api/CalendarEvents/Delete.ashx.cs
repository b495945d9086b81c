/*
 * Deletes a calendar event in response to a JSON request. The form field "event" is deserialized
 * into a CalendarEventDto, and its Id loads the CalendarEvent. The event is deleted in a committed
 * transaction, and the same DTO is echoed back inside a JsonResponse with status "ok".
 */
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using LorsaFen.App.Helpers;
using LorsaFen.App.Models;
using LorsaFen.App.Models.Dtos;

namespace LorsaFen.App.Api.CalendarEvents {
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Delete : CmsHttpHandler, IHttpHandler, IReadOnlySessionState, IRequiresSessionState {

        public void ProcessRequest(HttpContext context) {
            var eventArg = JsonHelper.Deserialize<CalendarEventDto>(context.Request.Form["event"]);
            var ev = DbSession.Get<CalendarEvent>(eventArg.Id);

            using(var tx = DbSession.BeginTransaction()) {
                // delete event
                DbSession.Delete(ev);
                tx.Commit();
            }

            var jr = new JsonResponse { Status = "ok", Data = eventArg };
            context.Response.ContentType = "text/json";
            context.Response.Write(JsonHelper.Serialize(jr));
        }

        public bool IsReusable {
            get {
                // False makes ASP.NET create a new handler instance for each request instead of
                // reusing this one.
                return false;
            }
        }
    }
}
