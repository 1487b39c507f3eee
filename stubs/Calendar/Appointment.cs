// Stand-in for an outside calendar control (a day view with appointments) that no package registry
// serves: only the members the program uses, worked out from formMountGraphic.
using System;
using System.Drawing;

namespace Calendar
{
	/// <summary>
	/// One visit in the day view: drawn from StartDate to EndDate with its Title, Color and BorderColor.
	/// The remaining fields are data the program keeps with the visit.
	/// </summary>
	public class Appointment
	{
		public DateTime StartDate;
		public DateTime EndDate;
		public Color Color = Color.White;
		public Color BorderColor = Color.Blue;
		/// <summary>Not to be moved with the mouse; this stand-in moves none.</summary>
		public bool Locked;
		public string Title = "";

		public string idHour;
		public string idPazient;
		public string sTime;
		public string Belejki;
		public string uName;
		public string uFamily;
		public string uPhone;
		public string sTimePregled;
	}
}
