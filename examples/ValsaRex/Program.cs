using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalleNia;
using BelraDor;
using BravoVex;
using DrareZa;
using RallaRio;

namespace ValsaRexExample
{
	/// <summary>
	/// Builds a report page as the design surface does, saves it and prints it on a small table
	/// to the printer "PDF".
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			string file = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "example.rep");
			Form f = new Form();
			BRAVOVIO_Page page = new BRAVOVIO_Page();
			page.Parent = f;
			ValsaRex._PageProperty prop = new ValsaRex._PageProperty();
			prop._page = page;
			prop._G = page.CreateGraphics();
			prop.PageHeight = 148;
			prop.PageWidth = 210;
			prop.Margin = new Padding(15, 10, 15, 10);

			// Sections dock to the top, so the one added last is shown first.
			BRAVOVIO_PageFooter footer = new BRAVOVIO_PageFooter();
			footer.Parent = page;
			footer.Height = 30;
			BRAVOVIO_PageDetailFinal final = new BRAVOVIO_PageDetailFinal();
			final.Parent = page;
			final.Height = 40;
			BRAVOVIO_PageDetail detail = new BRAVOVIO_PageDetail();
			detail.Parent = page;
			detail.Height = 24;
			BRAVOVIO_PageHedar hedar = new BRAVOVIO_PageHedar();
			hedar.Parent = page;
			hedar.Height = 30;
			BRAVOVIO_PageTitle title = new BRAVOVIO_PageTitle();
			title.Parent = page;
			title.Height = 60;

			bravovio_DrawText t = new bravovio_DrawText(title);
			t.Text = "Ценоразпис";
			t.Font = new Font("Arial", 16f, FontStyle.Bold);
			t.Size = new Size(300, 30);
			bravovio_Shape frame = new bravovio_Shape(title);
			frame.Location = new Point(0, 0);
			frame.Size = new Size(700, 40);
			frame.FillRegion = false;

			bravovio_DrawDateTime date = new bravovio_DrawDateTime(hedar);
			date.FormatDataTime = "dd.MM.yyyy";
			date.Size = new Size(120, 20);
			bravovio_DrawLine line = new bravovio_DrawLine(hedar);
			line.Location = new Point(0, 24);
			line.Width = 700;

			bravovio_DrawText name = new bravovio_DrawText(detail);
			name.FieldName = "NAME";
			name.Size = new Size(300, 20);
			name.LeftLine = name.TopLine = name.RightLine = name.BottomLine = true;
			bravovio_DrawText price = new bravovio_DrawText(detail);
			price.FieldName = "PRICE";
			price.FormatString = "{0:N2}";
			price.TextAligment = StringAlignment.Far;
			price.Location = new Point(300, 0);
			price.Size = new Size(100, 20);
			bravovio_drawCheckBox paid = new bravovio_drawCheckBox(detail);
			paid.FieldName = "PAID";
			paid.Location = new Point(410, 2);
			paid.Size = new Size(16, 16);

			bravovio_DrawText sum = new bravovio_DrawText(final);
			sum.FieldName = "PRICE";
			sum.SumField = true;
			sum.FormatString = "Общо: {0:N2}";
			sum.TextAligment = StringAlignment.Far;
			sum.Location = new Point(200, 10);
			sum.Size = new Size(200, 20);

			new bridaRel.bridaRel().SavePageProperty(page, prop, file);

			DataTable table = new DataTable();
			table.Columns.Add("NAME", typeof(string));
			table.Columns.Add("PRICE", typeof(decimal));
			table.Columns.Add("PAID", typeof(bool));
			table.Rows.Add("Преглед", 30m, true);
			table.Rows.Add("Пломба", 85.5m, false);
			table.Rows.Add("Почистване", 60m, true);
			DralaLor.GalleNiaViewr.GalleNiaExecute(file, false, "PDF", 1, false, table);
		}
	}
}
