/*
 * Carries a calendar event as JSON between the browser and the persist handler.
 */
namespace LorsaFen.App.Models.Dtos
{
    public class CalendarEventDto
    {
        public int Id { get; set; }
        public int CalendarId { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Start and End are Unix timestamps that the handler converts to and from DateTime.
        /// </summary>
        public int Start { get; set; }
        public int End { get; set; }
        public bool AllDay { get; set; }
        public string Description { get; set; }
    }
}
