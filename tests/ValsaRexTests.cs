/*
 * Tests the report designer and its printer. Build lays out a five-section page holding text,
 * shape, line, date, page-number and check-box components plus a summed field. One test saves that
 * page through bridaRel, reads it back and compares each listed property of each component. The
 * print tests save the page, run GalleNiaExecute on a generated table and read back the PDF that
 * cups-pdf writes. Print and Pdf carry that path: a stamp taken before printing, a wait for new
 * PDF files, then a split of the text into pages on form feeds.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BelraDor;
using BravoVex;
using DrareZa;
using GalleNia;
using RallaRio;
using ValsaRex;
using Xunit;

namespace Tests
{
	public class ValsaRexTests
	{
		/// <summary>The text of the PDF printed since the stamp that holds the marker (other jobs print too).</summary>
		public static string Pdf(DateTime stamp, string marker)
		{
			// Each round waits up to 40 seconds for one more PDF written after the stamp and looks
			// again, so a file from another print job that lands first cannot hide this one. After
			// eleven rounds it returns an empty string, which makes the callers' assertions fail.
			for (int n = 1; n < 12; n++)
			{
				string t = TestEnv.PdfsSince(stamp, n, 40).FirstOrDefault(x => x.Contains(marker));
				if (t != null) return t;
			}
			return "";
		}

		/// <summary>A page built as the design surface builds it: sections docked in a page, components in them.</summary>
		static BRAVOVIO_Page Build(out _PageProperty prop)
		{
			BRAVOVIO_Page page = new BRAVOVIO_Page();
			page.Parent = new Form();
			prop = new _PageProperty();
			prop._page = page;
			prop._G = page.CreateGraphics();
			prop.PageHeight = 100;
			prop.PageWidth = 200;
			prop.Margin = new Padding(15, 10, 12, 9);
			Panel footer = new BRAVOVIO_PageFooter(), final = new BRAVOVIO_PageDetailFinal(), detail = new BRAVOVIO_PageDetail();
			Panel hedar = new BRAVOVIO_PageHedar(), title = new BRAVOVIO_PageTitle();
			// The parenting order fixes the Controls indices: 0 footer, 1 final, 2 detail, 3
			// hedar, 4 title. The save test pairs these indices with the loaded sections and picks
			// the title and detail panels by index.
			foreach (Panel p in new[] { footer, final, detail, hedar, title }) p.Parent = page;
			title.Height = 50; hedar.Height = 30; detail.Height = 20; final.Height = 40; footer.Height = 24;

			bravovio_DrawText t = new bravovio_DrawText(title);
			t.Text = "Отчет за прегледи";
			t.Font = new Font("Arial", 14f, FontStyle.Bold | FontStyle.Underline);
			t.Size = new Size(300, 30);
			t.ColorText = Color.Navy;
			bravovio_Shape frame = new bravovio_Shape(title);
			frame.Location = new Point(320, 4);
			frame.Size = new Size(80, 40);
			frame.bravovioRegion = bravovio_Shape.TypeRegion.bravovioElipse;
			frame.FillRegion = false;
			frame.LineColor = Color.Red;
			frame.LineWidth = 2;

			bravovio_DrawText name = new bravovio_DrawText(hedar);
			name.Text = "Име";
			bravovio_DrawDateTime year = new bravovio_DrawDateTime(hedar);
			year.FormatDataTime = "yyyy";
			year.Location = new Point(320, 0);
			year.TextAligment = StringAlignment.Far;
			bravovio_DrawLine line = new bravovio_DrawLine(hedar);
			line.Orientation = bravovio_DrawLine.LineOrientation.Vertikal;
			line.LineWidth = 3;
			line.Location = new Point(420, 0);

			bravovio_DrawText f = new bravovio_DrawText(detail);
			f.FieldName = "NAME";
			f.Size = new Size(200, 20);
			f.LeftLine = f.BottomLine = true;
			bravovio_DrawText price = new bravovio_DrawText(detail);
			price.FieldName = "PRICE";
			// Under en-US, row 3's price of 1037.5 prints as 1,037.50. The print tests build their
			// expected text with the same format string, so both sides use the current culture.
			price.FormatString = "{0:N2}";
			price.TextAligment = StringAlignment.Far;
			price.LineAligment = StringAlignment.Center;
			price.Location = new Point(200, 0);
			price.Size = new Size(100, 20);
			bravovio_drawCheckBox paid = new bravovio_drawCheckBox(detail);
			paid.FieldName = "PAID";
			paid.Checked = true;
			paid.BackColor = Color.Yellow;
			paid.Location = new Point(310, 2);
			paid.Size = new Size(16, 16);

			bravovio_DrawText sum = new bravovio_DrawText(final);
			sum.FieldName = "PRICE";
			// The summed field totals PRICE over the printed rows. The print tests expect the
			// total once, in the final section on the last page.
			sum.SumField = true;
			sum.FormatString = "Общо: {0:N2}";
			sum.Location = new Point(100, 10);
			sum.Size = new Size(200, 20);

			bravovio_DrawText page1 = new bravovio_DrawText(footer);
			page1.Text = "Стр.";
			bravovio_DrawDateTime number = new bravovio_DrawDateTime(footer);
			// Prints the current page number after the "Стр." label, which the print tests match
			// as "Стр." followed by the page's number.
			number.TypText = bravovio_DrawDateTime.TypeText.bravovioNumberPage;
			number.Location = new Point(60, 0);
			bravovio_DrawText spaces = new bravovio_DrawText(footer);
			spaces.Text = "   ";
			spaces.Location = new Point(200, 0);
			spaces.TopLine = spaces.RightLine = spaces.SeparatedText = true;
			spaces.FillRegion = false;
			spaces.AutoSizeText = true;
			return page;
		}

		/// <summary>
		/// These properties are compared after reloading. A name that a component's type lacks
		/// gives no PropertyInfo and is skipped, so one list serves every component type.
		/// </summary>
		static readonly string[] Props = { "Location", "Size", "BackColor", "LineColor", "LineWidth", "Text", "ColorText",
			"FieldName", "SumField", "FormatString", "TextAligment", "LineAligment", "LeftLine", "RightLine", "TopLine",
			"BottomLine", "SeparatedText", "AutoSizeText", "FillRegion", "FormatDataTime", "TypText", "Orientation",
			"Checked", "bravovioRegion", "Field" };

		[Fact]
		public void SavedLayoutComesBackWithSizesSectionsAndComponents()
		{
			_PageProperty prop;
			BRAVOVIO_Page page = Build(out prop);
			// A text between tildes, in a colour of its own.
			bravovio_DrawText note = new bravovio_DrawText(page.Controls[4]);
			note.Text = "~ бележка ~";
			note.ColorText = Color.FromArgb(18, 52, 86);
			string file = Path.GetTempFileName();
			bridaRel.bridaRel b = new bridaRel.bridaRel();
			b.SavePageProperty(page, prop, file);

			bravovio_pageStruct s = b.GetPageProperty(file);
			Assert.Equal(100f, s.PageHeight);
			Assert.Equal(200f, s.PageWidth);
			Assert.Equal(new Padding(15, 10, 12, 9), s.margin);
			DetailsPage d = b.GetDetaiPage();
			// This is the same order in which Build parented the sections, so loaded[i] belongs
			// with page.Controls[i]. Loaded heights come back as strings, hence the ToString on
			// the expected side.
			DetailsPage._Height[] loaded = { d.footer, d.final, d.detail, d.hedar, d.title };
			for (int i = 0; i < 5; i++)
			{
				Control panel = page.Controls[i];
				Assert.Equal(panel.Height.ToString(), loaded[i].Height);
				ArrayList comps = loaded[i]._component;
				Assert.Equal(panel.Controls.Count, comps.Count);
				for (int c = 0; c < comps.Count; c++)
				{
					Control a = panel.Controls[c], l = (Control)comps[c];
					Assert.Equal(a.GetType(), l.GetType());
					foreach (string p in Props)
					{
						// A line keeps no colour of its own behind it: its BackColor is the section's.
						var pi = a is bravovio_DrawLine && p == "BackColor" ? null : a.GetType().GetProperty(p);
						// A null value counts as an empty string on either side. The failure
						// message names the type and the property that differ.
						if (pi != null) Assert.True(Equals(pi.GetValue(a, null) ?? "", pi.GetValue(l, null) ?? ""), a.GetType().Name + "." + p);
					}
					if (a is bravovio_DrawText) Assert.Equal(a.Font, l.Font);
				}
			}
			File.Delete(file);

			// A copied box shows its tick: the middle of the box's lower half is black.
			bravovio_drawCheckBox copy = new bravovio_drawCheckBox(page.Controls[2].Controls.OfType<bravovio_drawCheckBox>().Single());
			Bitmap shown = new Bitmap(copy.Width, copy.Height);
			copy.DrawToBitmap(shown, copy.ClientRectangle);
			Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(copy.Width / 2, copy.Height - 6).ToArgb());
		}

		[Fact]
		public void EmptyTablePrintsTheSectionsWithAZeroSum()
		{
			DataTable table;
			string[] pages = Print(0, out table);
			Assert.Single(pages);
			Assert.Matches("Име\\s+" + DateTime.Now.ToString("yyyy"), pages[0]);
			// With no rows the final section still prints its sum, as 0.00 in the current
			// culture's N2 form.
			Assert.Contains(string.Format("Общо: {0:N2}", 0m), pages[0]);
			Assert.Matches("Стр\\.\\s+1\\b", pages[0]);
		}

		/// <summary>Prints the designed page on a table of the given number of rows; returns the PDF's pages.</summary>
		static string[] Print(int rows, out DataTable table)
		{
			_PageProperty prop;
			BRAVOVIO_Page page = Build(out prop);
			string file = Path.GetTempFileName();
			new bridaRel.bridaRel().SavePageProperty(page, prop, file);
			table = new DataTable();
			table.Columns.Add("NAME", typeof(string));
			table.Columns.Add("PRICE", typeof(decimal));
			table.Columns.Add("PAID", typeof(bool));
			// Row i gets a zero-padded name and the price 1000 + 12.5·i; for example, row 2 is
			// "Пациент 02", 1025.00, paid, since only even rows are paid.
			for (int i = 1; i <= rows; i++) table.Rows.Add("Пациент " + i.ToString("00"), 1000m + i * 12.5m, i % 2 == 0);
			// PdfStamp sleeps 1.1 s before reading the clock, so a PDF written by an earlier print
			// does not share the stamp's second.
			DateTime stamp = TestEnv.PdfStamp();
			DralaLor.GalleNiaViewr.GalleNiaExecute(file, false, "PDF", 1, false, table);
			File.Delete(file);
			// pdftotext ends each page with a form feed. The piece after the last one is blank and
			// dropped, leaving one entry per printed page.
			return Pdf(stamp, "Отчет за прегледи").Split('\f').Where(x => x.Trim() != "").ToArray();
		}

		[Fact]
		public void PrintsAllSectionsOverTwoPagesWithSumAndFormat()
		{
			DataTable table;
			string[] pages = Print(14, out table);
			Assert.Equal(2, pages.Length);
			Assert.Contains("Отчет за прегледи", pages[0]);
			Assert.DoesNotContain("Отчет за прегледи", pages[1]);
			string year = DateTime.Now.ToString("yyyy");
			for (int p = 0; p < 2; p++)
			{
				Assert.Matches("Име\\s+" + year, pages[p]);
				Assert.Matches("Стр\\.\\s+" + (p + 1) + "\\b", pages[p]);
			}
			string all = string.Join("\n", pages);
			// Each name, followed by its formatted price, must appear exactly once across both
			// pages: no row is lost at the page break and none is repeated.
			foreach (DataRow r in table.Rows)
				Assert.Single(Regex.Matches(all, r["NAME"] + "\\s+" + Regex.Escape(string.Format("{0:N2}", r["PRICE"]))).Cast<Match>());
			Assert.Contains("Пациент 01", pages[0]);
			Assert.Contains("Пациент 14", pages[1]);
			// For 14 rows the total is 14·1000 + 12.5·(1+…+14) = 15312.5, expected as "Общо:
			// 15,312.50" under en-US.
			Assert.Contains(string.Format("Общо: {0:N2}", table.Compute("SUM(PRICE)", "")), pages[1]);
		}

		[Fact]
		public void FinalSectionThatNoLongerFitsGoesToANewPage()
		{
			// Nine rows end just above the footer: room for a tenth row, none for the final section.
			DataTable table;
			string[] pages = Print(9, out table);
			Assert.Equal(2, pages.Length);
			Assert.Contains("Пациент 09", pages[0]);
			Assert.DoesNotContain("Общо", pages[0]);
			Assert.DoesNotContain("Пациент", pages[1]);
			// For nine rows the total is 9000 + 12.5·45 = 9562.5. It stands alone on the second
			// page, with that page's own footer.
			Assert.Contains(string.Format("Общо: {0:N2}", table.Compute("SUM(PRICE)", "")), pages[1]);
			Assert.Matches("Стр\\.\\s+2\\b", pages[1]);
		}

		[Fact]
		public void PrintingWithoutPrinterNameOnlyTellsSo()
		{
			string shown = null;
			// The report runs with an empty printer name and no table. The handler records the
			// type of the modal window and closes it, and the test expects a message box.
			TestEnv.WithModal(() => DralaLor.GalleNiaViewr.GalleNiaExecute("none.rep", false, "", 1, false, null),
				f => { shown = f.GetType().Name; f.Close(); });
			Assert.Contains("MessageBox", shown);
		}
	}
}
