/*
 * Tests that WelvoRa prints a data view's chosen columns through a printer dialog, checked by
 * reading the text of the PDFs produced after a timestamp. Each test builds a DataTable, answers
 * the modal SetPrinter dialog, then sets Data, the columns and a title, and calls Print. The title
 * carries a random Guid part so its PDF can be picked out from any others.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	public class WelvoRaTests
	{
		[Fact]
		public void PrintsViewColumnsPageAfterPageWithWidthsFormatsAndAutoSize()
		{
			DataTable t = new DataTable();
			t.Columns.Add("NAME", typeof(string));
			t.Columns.Add("SUMA", typeof(decimal));
			t.Columns.Add("DATA", typeof(DateTime));
			for (int i = 1; i <= 100; i++) t.Rows.Add("Име Презиме Фамилия " + i.ToString("000"), i * 10.5m, new DateTime(2024, 1, 1).AddDays(i));
			// The filter is strict, so i = 1 (10.50) and i = 2 (21.00) are left out and 98 rows
			// remain, sorted from 1050.00 down.
			DataView v = new DataView(t, "SUMA > 21", "SUMA DESC", DataViewRowState.CurrentRows);

			WelvoRa.WelvoRa w = new WelvoRa.WelvoRa();
			// As the report window does: the printer dialog first, answered with its OK button.
			TestEnv.WithModal(w.SetPrinter, f => ((Button)f.AcceptButton).PerformClick());
			w.Data = v;
			w.AddColumns("NAME", "Пациент", 80);
			w.AddColumns("SUMA", "Сума", 90, "{0:N2} лв.");
			w.AddColumns("DATA", "Дата", 90, "{0:dd.MM.yyyy}");
			string title = "Справка " + Guid.NewGuid().ToString("N").Substring(0, 8);
			w.Title = title;
			DateTime stamp = TestEnv.PdfStamp();
			w.Print();
			// The PDF text is split at form feeds into pages, and blank pieces are dropped.
			string[] pages = ValsaRexTests.Pdf(stamp, title).Split('\f').Where(x => x.Trim() != "").ToArray();

			// The 98 filtered rows must fill exactly three pages, with the title only on the
			// first.
			Assert.Equal(3, pages.Length);
			Assert.Contains(title, pages[0]);
			Assert.DoesNotContain(title, pages[1]);
			for (int p = 0; p < 3; p++)
			{
				Assert.Matches("Пациент\\s+Сума\\s+Дата", pages[p]);
				// Each page ends with its page number followed by the footer text.
				Assert.Matches("\\n\\s*" + (p + 1) + "\\s+BRAVOVIO Soft", pages[p]);
			}
			// 80 is too narrow for the name: it is cut short with an ellipsis.
			string all = string.Join("\n", pages);
			Assert.DoesNotContain("Фамилия", all);
			foreach (DataRowView r in v)
				Assert.Single(Regex.Matches(all, Regex.Escape(string.Format("{0:N2} лв.", r["SUMA"])) + "\\s*" + ((DateTime)r["DATA"]).ToString("dd\\.MM\\.yyyy")).Cast<Match>());
			Assert.DoesNotContain(string.Format("{0:N2} лв.", 21m), all);
			// Descending sort: i = 100 (1050.00) comes before i = 50 (525.00).
			Assert.True(all.IndexOf(string.Format("{0:N2}", 1050m)) < all.IndexOf(string.Format("{0:N2}", 525m)));

			// With auto size the columns share the page width, so the whole name fits.
			w.SetAutoSize = true;
			// A fresh stamp makes sure only the second print's PDF is read.
			stamp = TestEnv.PdfStamp();
			w.Print();
			all = ValsaRexTests.Pdf(stamp, title);
			Assert.Contains("Име Презиме Фамилия 100", all);
			Assert.Contains("Име Презиме Фамилия 003", all);
		}

		[Fact]
		public void TwoCopiesInThePrinterDialogPrintTheTableTwice()
		{
			DataTable t = new DataTable();
			t.Columns.Add("NAME", typeof(string));
			t.Rows.Add("Иван");
			WelvoRa.WelvoRa w = new WelvoRa.WelvoRa();
			TestEnv.WithModal(w.SetPrinter, f =>
			{
				// Raises the dialog's single number box by one step, to ask for a second copy.
				f.Controls.OfType<NumericUpDown>().Single().UpButton();
				((Button)f.AcceptButton).PerformClick();
			});
			w.Data = t.DefaultView;
			w.AddColumns("NAME", "Име", 100);
			string title = "Копия " + Guid.NewGuid().ToString("N");
			w.Title = title;
			DateTime stamp = TestEnv.PdfStamp();
			w.Print();
			// Only PDFs containing the title are joined, so the title count equals the number of
			// copies printed.
			string all = string.Join("\f", TestEnv.PdfsSince(stamp, 2).Where(x => x.Contains(title)));
			Assert.Equal(2, Regex.Matches(all, title).Count);
		}

		[Fact]
		public void CancelledPrinterDialogPrintsNothing()
		{
			DataTable t = new DataTable();
			t.Columns.Add("NAME", typeof(string));
			t.Rows.Add("x");
			WelvoRa.WelvoRa w = new WelvoRa.WelvoRa();
			TestEnv.WithModal(w.SetPrinter, f => ((Button)f.CancelButton).PerformClick());
			w.Data = t.DefaultView;
			w.AddColumns("NAME", "Име", 100);
			string title = "Отказана " + Guid.NewGuid().ToString("N");
			w.Title = title;
			DateTime stamp = TestEnv.PdfStamp();
			int modals = 0;
			// After a cancelled dialog, Print must not open any modal window and must produce no
			// PDF with this title.
			TestEnv.WithModal(w.Print, f => { modals++; f.Close(); });
			Assert.Equal(0, modals);
			Assert.DoesNotContain(TestEnv.PdfsSince(stamp, 99, 8), x => x.Contains(title));
		}
	}
}
