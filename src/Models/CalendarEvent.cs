/*
 * A persisted calendar event: its owning calendar, title, start and end times, description,
 * all-day flag, and who created and last updated it and when. Its members are virtual so
 * NHibernate can create lazy proxies.
 */
using LorsaFen.App.Helpers;

namespace LorsaFen.App.Models
{
    public class CalendarEvent : IHaveAuditInformation
    {
        public virtual int CalendarEventId { get; set; }
        public virtual Calendar Calendar { get; set; }
        public virtual string Title { get; set; }
        public virtual System.DateTime FromDateTime { get; set; }
        public virtual System.DateTime ToDateTime { get; set; }
        public virtual string Description { get; set; }
        public virtual bool IsAllDay { get; set; }
        public virtual System.DateTime CreatedAt { get; set; }
        public virtual User CreatedBy { get; set; }
        public virtual System.DateTime UpdatedAt { get; set; }
        public virtual User UpdatedBy { get; set; }
    }
}
