/*
 * Asks the user for print settings in a hand-built modal dialog and hands them, with a report file
 * path and a DataTable, to a new BRAVOVIO_PrintReport. The first GalleNiaExecute overload gets its
 * settings from SetPrinter and does nothing if the dialog is cancelled; the second takes the
 * settings from the caller. Both stop with a message box when the printer name is empty.
 */
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using RenteTro;

namespace DralaLor
{
	public static class GalleNiaViewr
	{
		public static void GalleNiaExecute(string FilePathReport,DataTable table)
		{
			BRAVOVIO_PrintSet SetPrint=SetPrinter();
			// Cancelling the dialog leaves isPrint false, so no report object is created.
			if(SetPrint.isPrint)
			{
				if(!isPrinterExsist(SetPrint.PrinterName))return;
				new BRAVOVIO_PrintReport
					(FilePathReport,SetPrint.Preview,SetPrint.PrinterName,SetPrint.Copy,SetPrint.Horizontal,table);
			}
		}
		/// <summary>
		/// Skips the dialog; the preview flag, copy count and orientation come straight from the
		/// caller.
		/// </summary>
		public static void GalleNiaExecute(string FilePathReport,bool Preview,string PrinterName,int Copy,bool Horizontal,DataTable table)
		{
			if(!isPrinterExsist(PrinterName))return;
			new BRAVOVIO_PrintReport(FilePathReport,Preview,PrinterName,Copy,Horizontal,table);
		}
		/// <summary>
		/// Only the empty string fails this check; a null name passes, because null == "" is false.
		/// </summary>
		static bool isPrinterExsist(string namePrinter)
		{
			if(namePrinter=="")
			{
				MessageBox.Show("Нямате инсталиран принетр !");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Carries the dialog's result; unless OK was pressed, every field other than isPrint keeps
		/// its default (null name, 0 copies, false flags).
		/// </summary>
		public struct BRAVOVIO_PrintSet
		{
			public bool isPrint;
			public string PrinterName;
			public bool Preview;
			public int Copy;
			public bool Horizontal;
		}
		public static BRAVOVIO_PrintSet SetPrinter()
		{
			BRAVOVIO_PrintSet s=new BRAVOVIO_PrintSet();
			s.isPrint=false;

			Form f=new Form();
			f.Text="Избор на принтер";
			f.FormBorderStyle =FormBorderStyle.FixedDialog;
			f.ControlBox=false;
			f.MaximizeBox =false;
			f.MinimizeBox =false;
			f.ShowInTaskbar =false;
			f.StartPosition=FormStartPosition.CenterParent;
			f.ClientSize=new Size(240,130);

			Label lb=new Label();
			lb.Parent=f;
			lb.Text="Принтер:";
			lb.Location= new Point(8,15);
			lb.AutoSize=true;

			ComboBox cb=new ComboBox();
			cb.Parent=f;
			cb.Location = new Point(62,8);
			cb.Size = new Size(170,8);
			cb.DropDownStyle = ComboBoxStyle.DropDownList;

			// A PrinterSettings created without a name refers to the default printer, so each pass
			// selects that name in the drop-down list. With no printers installed the loop never
			// runs, cb.Text stays empty and isPrinterExsist later rejects it.
			PrinterSettings sd=new PrinterSettings();
			for(int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
			{
				string sPrinterName = PrinterSettings.InstalledPrinters[i];
				cb.Items.Add(sPrinterName);

				if(sd.IsDefaultPrinter)cb.Text = sd.PrinterName;
			}

			CheckBox ckb=new CheckBox();
			ckb.Parent=f;
			ckb.Location=new Point(62,46);
			ckb.Text="Преглед";
			ckb.AutoSize=true;
			ckb.Checked=true;

			Label lb2=new Label();
			lb2.Parent=f;
			lb2.Location= new Point(150,48);
			lb2.Text="Копия:";
			lb2.AutoSize=true;

			NumericUpDown nud=new NumericUpDown();
			nud.Parent=f;
			nud.Location= new Point(192,40);
			nud.Width=40;
			nud.Value=1;
			// ReadOnly blocks typing, but the arrows still change the value within 1 to 100.
			nud.ReadOnly=true;
			nud.Minimum=1;

			// Both radio buttons share the form as parent, so checking one clears the other;
			// vertical is the default, and Horizontal is read from rb1.
			RadioButton rb=new RadioButton();
			rb.Parent=f;
			rb.Location= new Point(140,70);
			rb.Text="Вертикално";
			rb.Checked=true;

			RadioButton rb1=new RadioButton();
			rb1.Parent=f;
			rb1.Location= new Point(14,70);
			rb1.Text="Хоризонтално";


			// AcceptButton and CancelButton make Enter and Escape act as b and b1, and each
			// button's DialogResult closes the dialog with that result.
			Button b=new Button();
			b.Parent=f;
			b.Text="Да";
			b.Location=new Point(60,100);
			b.Size=new Size(52,22);
			b.DialogResult =DialogResult.OK; 
			f.AcceptButton = b;

			Button b1=new Button();
			b1.Parent=f;
			b1.Text="Затвори";
			b1.Location=new Point(142,100);
			b1.Size=b.Size;
			b1.DialogResult = DialogResult.Cancel;
			f.CancelButton = b1;


			if(f.ShowDialog()== DialogResult.OK)
			{
				s.isPrint=true;
				s.PrinterName=cb.Text;
				// nud holds whole numbers from 1 to 100, so a value of 3 becomes "3" and parses to
				// 3.
				s.Copy=short.Parse(nud.Value.ToString());
				s.Preview=ckb.Checked;
				s.Horizontal=rb1.Checked;
			}
			// A form shown with ShowDialog is hidden, not disposed, when it closes, so it is freed
			// here after its controls have been read.
			f.Dispose();	
			return s;
		}
	}

}
