using System.Collections.Generic;

namespace LorsaFen.App.Models
{
	/// <summary>
	/// This is a general purpose Event Calendar. It consists of a number of CalendarEvent items that can be added. 
	/// The calendar exists internally to a Node as a Content Fragment. 
	/// </summary>
	public class Calendar
	{
		public virtual int CalendarId { get; set; }
		public virtual Node Node { get; set; }
		public virtual string Title { get; set; }

		public virtual IList<CalendarEvent> Events { get; set; }

		/// <summary>
		/// Events starts as an empty list, so a new calendar can take events before it is saved.
		/// </summary>
		public Calendar()
		{
			Events = new List<CalendarEvent>();
		}
	}
}
