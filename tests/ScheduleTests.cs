/*
 * Puts four visits into HOURS, three for the signed-in doctor and one for doctor 2, then shows
 * formMountGraphic and reads what its DayView shows after each change of the date pickers.
 * schedule() pumps messages and draws the view into a bitmap before reading shown, the list last
 * passed to ResolveAppointments. It returns the start day, the number of days shown and each visit
 * as "day start-end title".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Calendar;
using Dentist;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The week schedule (formMountGraphic): the signed-in doctor's visits of the chosen days. It binds the
	/// pickers' "dd.MM.yyyy" text as dates, as the program does on a Bulgarian machine.
	/// </summary>
	public class ScheduleTests
	{
		[Fact]
		public void ScheduleShowsTheDoctorsVisitsOfTheChosenDaysAndReloadsOnEitherDate()
		{
			DateTime today = DateTime.Today;
			DentistDb.New156();
			// Every visit points at patient 7, so that patient row has to exist.
			new FbCommand("INSERT INTO PAZIENT (ID) VALUES (7)", MainForm.mainConn).ExecuteNonQuery();
			// Values follow the parameter order at 535. The last value is TIME_PREGLED: 09:00 + 45
			// ends at 09:45, 16:15 + 20 ends at 16:35, and the null gives 10:30-11:00.
			object[][] visits = {
				new object[] { 1, DentistDb.Lekar, today, "09:00", "кариес", "Иван", "Петров", 45 },
				new object[] { 2, DentistDb.Lekar, today.AddDays(2), "10:30", "контрол", "Мария", "Иванова", DBNull.Value },
				new object[] { 3, 2, today, "11:00", "чужд", "Петър", "Георгиев", 30 },
				new object[] { 4, DentistDb.Lekar, today.AddDays(9), "16:15", "", "Георги", "Димитров", 20 },
			};
			foreach (object[] v in visits)
			{
				FbCommand ins = new FbCommand("INSERT INTO HOURS (ID, ID_PAZIENT, ID_LEKAR, DATES, HOURS, BEL, NAME, FAMILY, PHONE, TIME_PREGLED) VALUES (@id, 7, @lekar, @dates, @hours, @bel, @name, @family, '0888', @time)", MainForm.mainConn);
				string[] names = { "@id", "@lekar", "@dates", "@hours", "@bel", "@name", "@family", "@time" };
				for (int i = 0; i < names.Length; i++)
					ins.Parameters.AddWithValue(names[i], v[i]);
				ins.ExecuteNonQuery();
			}

			formMountGraphic f = new formMountGraphic();
			DayView view = f.Controls.OfType<DayView>().Single();
			List<Appointment> shown = null;
			view.ResolveAppointments += (s, a) => shown = a.Appointments;
			Func<string> schedule = () =>
			{
				Application.DoEvents();
				view.DrawToBitmap(new Bitmap(view.Width, view.Height), view.ClientRectangle);
				return view.StartDate.ToString("dd.MM ") + view.DaysToShow + ": " + string.Join(", ", shown.OrderBy(a => a.StartDate)
					.Select(a => a.StartDate.ToString("dd.MM HH:mm-") + a.EndDate.ToString("HH:mm ") + a.Title));
			};
			string d0 = today.ToString("dd.MM "), d1 = today.AddDays(1).ToString("dd.MM "), d2 = today.AddDays(2).ToString("dd.MM "), d9 = today.AddDays(9).ToString("dd.MM ");
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// The culture is switched only around the form's showing and reading, and restored in
			// finally.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("bg-BG");
			try
			{
				f.Show();
				// The first view covers 7 days from today. The +9 visit is outside it, and doctor
				// 2's 11:00 visit never shows.
				Assert.Equal(d0 + "7: " + d0 + "09:00-09:45 Иван Петров /кариес/, " + d2 + "10:30-11:00 Мария Иванова /контрол/", schedule());
				((DateTimePicker)f.Controls["dateTo"]).Value = today.AddDays(9);
				// An end 9 days ahead makes 10 days and brings in the +9 visit, whose empty BEL
				// gives "//".
				Assert.Equal(d0 + "10: " + d0 + "09:00-09:45 Иван Петров /кариес/, " + d2 + "10:30-11:00 Мария Иванова /контрол/, " + d9 + "16:15-16:35 Георги Димитров //", schedule());
				((DateTimePicker)f.Controls["dateOt"]).Value = today.AddDays(1);
				// A start at tomorrow leaves 9 days and drops today's visit.
				Assert.Equal(d1 + "9: " + d2 + "10:30-11:00 Мария Иванова /контрол/, " + d9 + "16:15-16:35 Георги Димитров //", schedule());
				// An end before the start: the start day alone, with no visits.
				((DateTimePicker)f.Controls["dateTo"]).Value = today;
				Assert.Equal(d1 + "1: ", schedule());
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
				f.Close();
				f.Dispose();
			}
		}
	}
}
