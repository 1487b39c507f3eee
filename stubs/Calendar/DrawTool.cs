// Stand-in for an outside calendar control (a day view with appointments) that no package registry
// serves: only the members the program uses, worked out from formMountGraphic.
using System;
using System.Windows.Forms;

namespace Calendar
{
	/// <summary>The mouse tool of a day view: pressing and dragging selects half-hour slots.</summary>
	public class DrawTool
	{
		public DayView DayView;

		internal void MouseDown(MouseEventArgs e)
		{
			DateTime slot;
			if (e.Button != MouseButtons.Left || !DayView.SlotAt(e.Location, out slot))
				return;
			DayView.SelectionStart = slot;
			DayView.SelectionEnd = slot.AddMinutes(30);
			DayView.Invalidate();
		}

		internal void MouseMove(MouseEventArgs e)
		{
			DateTime slot;
			if (e.Button != MouseButtons.Left || !DayView.SlotAt(e.Location, out slot) || slot.Date != DayView.SelectionStart.Date || slot < DayView.SelectionStart)
				return;
			DayView.SelectionEnd = slot.AddMinutes(30);
			DayView.Invalidate();
		}
	}
}
