// Stand-in for an outside calendar control (a day view with appointments) that no package registry
// serves: only the members the program uses, worked out from formMountGraphic.
using System;
using System.Collections.Generic;

namespace Calendar
{
	public delegate void ResolveAppointmentsEventHandler(object sender, ResolveAppointmentsEventArgs args);

	/// <summary>The day view asks its owner for the appointments from StartDate to EndDate.</summary>
	public class ResolveAppointmentsEventArgs : EventArgs
	{
		public DateTime StartDate;
		public DateTime EndDate;
		public List<Appointment> Appointments = new List<Appointment>();

		public ResolveAppointmentsEventArgs(DateTime start, DateTime end)
		{
			StartDate = start;
			EndDate = end;
		}
	}
}
