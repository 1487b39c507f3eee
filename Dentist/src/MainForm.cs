/*
 * Starts the program and runs the main window for the signed-in doctor. Main opens the shared
 * static connection mainConn, runs the database update behind a wait window, reads a service
 * option into srv_rejim and shows the sign-in form. The form's queries use mainConn and
 * splashForm.id_lekar, so these steps come before MainForm is created. The window lists the
 * doctor's patients and, for the selected patient, their ambulatory sheets: loadPazient fills the
 * first grid and calls loadAmb, and loadAmb runs again whenever the patient selection changes.
 * Buttons and menu items open other forms as modal dialogs, passing IDs and values read by
 * position from the selected grid rows, and some of them reload a grid after the dialog closes.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace Dentist
{
	/// <summary>
	/// The program's start and main window.
	/// </summary>
	public class MainForm : Form
	{
		/// <summary>
		/// Shared by every screen and by dentistLib. Main opens it before anything else and closes
		/// it after the main window exits.
		/// </summary>
		public static FbConnection mainConn;
		/// <summary>
		/// Day, month and four-digit year, each part separated by a dot. Used for the sheet grid's
		/// date column and for printed dates.
		/// </summary>
		public static string formatDate = "dd.MM.yyyy";
		public static string curDir = AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// Set once in Main from service option 3; it is 0 when that option row is absent.
		/// </summary>
		public static int srv_rejim;

		private System.ComponentModel.IContainer components = null;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem mnuAmbLista;
		private ToolStripMenuItem mnuGraphic;
		private ToolStripMenuItem mnuOtchet;
		private ToolStripMenuItem mnuNeblag;
		private ToolStripMenuItem mnuPraktiki;
		private ToolStripMenuItem mnuExport;
		private ToolStripMenuItem mnuImport;
		private Label label1;
		private DataGridView gridPaz;
		private Button btnDebit;
		private Button btnDelHours;
		private Label label2;
		private DataGridView gridAmb;
		private Button btnNewAmb;
		private Button btnEditAmb;
		private Button btnBlank6;

		/// <summary>
		/// The program starts here: it opens the database named in the .config, brings it to the
		/// current version, lets the doctor sign in and then shows the main window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			mainConn = new FbConnection(ConfigurationManager.AppSettings["ConnectionString"]);
			mainConn.Open();

			formWait wait = new formWait();
			wait.Show();
			// Lets the wait window paint before the update blocks the UI thread.
			Application.DoEvents();
			int updated = dentistUpdate.updateDentist(156);
			wait.Close();
			// A failed step has shown its message and asked to exit: the program stops here.
			if (updated == 0)
			{
				mainConn.Close();
				return;
			}

			srv_rejim = dentistLib.getSrvOptFromNumber(3);

			splashForm splash = new splashForm();
			// Any result other than OK ends the program without opening the main window.
			if (splash.ShowDialog() != DialogResult.OK)
			{
				mainConn.Close();
				return;
			}
			splash.Dispose();

			Application.Run(new MainForm());
			mainConn.Close();
		}

		public MainForm()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.menuStrip1 = new MenuStrip();
			this.mnuAmbLista = new ToolStripMenuItem();
			this.mnuGraphic = new ToolStripMenuItem();
			this.mnuOtchet = new ToolStripMenuItem();
			this.mnuNeblag = new ToolStripMenuItem();
			this.mnuPraktiki = new ToolStripMenuItem();
			this.mnuExport = new ToolStripMenuItem();
			this.mnuImport = new ToolStripMenuItem();
			this.label1 = new Label();
			this.gridPaz = new DataGridView();
			this.btnDebit = new Button();
			this.btnDelHours = new Button();
			this.label2 = new Label();
			this.gridAmb = new DataGridView();
			this.btnNewAmb = new Button();
			this.btnEditAmb = new Button();
			this.btnBlank6 = new Button();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridPaz)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridAmb)).BeginInit();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.mnuAmbLista, this.mnuGraphic, this.mnuOtchet, this.mnuNeblag, this.mnuPraktiki, this.mnuExport, this.mnuImport });
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new Size(900, 24);
			this.menuStrip1.TabIndex = 0;
			this.mnuAmbLista.Name = "mnuAmbLista";
			this.mnuAmbLista.Text = "Амбулаторни листа";
			this.mnuAmbLista.Click += new EventHandler(this.mnuAmbLista_Click);
			this.mnuGraphic.Name = "mnuGraphic";
			this.mnuGraphic.Text = "Седмичен график";
			this.mnuGraphic.Click += new EventHandler(this.mnuGraphic_Click);
			this.mnuOtchet.Name = "mnuOtchet";
			this.mnuOtchet.Text = "Моите отчети";
			this.mnuOtchet.Click += new EventHandler(this.mnuOtchet_Click);
			this.mnuNeblag.Name = "mnuNeblag";
			this.mnuNeblag.Text = "Адрес за неблагоприятна практика";
			this.mnuNeblag.Click += new EventHandler(this.mnuNeblag_Click);
			this.mnuPraktiki.Name = "mnuPraktiki";
			this.mnuPraktiki.Text = "Практики";
			this.mnuPraktiki.Click += new EventHandler(this.mnuPraktiki_Click);
			this.mnuExport.Name = "mnuExport";
			this.mnuExport.Text = "Експорт";
			this.mnuExport.Click += new EventHandler(this.mnuExport_Click);
			this.mnuImport.Name = "mnuImport";
			this.mnuImport.Text = "Импорт";
			this.mnuImport.Click += new EventHandler(this.mnuImport_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new Point(12, 32);
			this.label1.Name = "label1";
			this.label1.Text = "Пациенти";
			// 
			// gridPaz
			// 
			this.gridPaz.AllowUserToAddRows = false;
			this.gridPaz.AllowUserToDeleteRows = false;
			this.gridPaz.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.gridPaz.BackgroundColor = Color.White;
			this.gridPaz.Location = new Point(12, 52);
			this.gridPaz.MultiSelect = false;
			this.gridPaz.Name = "gridPaz";
			this.gridPaz.ReadOnly = true;
			this.gridPaz.RowHeadersVisible = false;
			this.gridPaz.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.gridPaz.Size = new Size(520, 500);
			this.gridPaz.TabIndex = 1;
			this.gridPaz.SelectionChanged += new EventHandler(this.gridPaz_SelectionChanged);
			// 
			// btnDebit
			// 
			this.btnDebit.Location = new Point(12, 560);
			this.btnDebit.Name = "btnDebit";
			this.btnDebit.Size = new Size(120, 30);
			this.btnDebit.TabIndex = 2;
			this.btnDebit.Text = "Дебит";
			this.btnDebit.Click += new EventHandler(this.btnDebit_Click);
			// 
			// btnDelHours
			// 
			this.btnDelHours.Location = new Point(138, 560);
			this.btnDelHours.Name = "btnDelHours";
			this.btnDelHours.Size = new Size(160, 30);
			this.btnDelHours.TabIndex = 3;
			this.btnDelHours.Text = "Отказани посещения";
			this.btnDelHours.Click += new EventHandler(this.btnDelHours_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label2.Location = new Point(545, 32);
			this.label2.Name = "label2";
			this.label2.Text = "Амбулаторни листа на пациента";
			// 
			// gridAmb
			// 
			this.gridAmb.AllowUserToAddRows = false;
			this.gridAmb.AllowUserToDeleteRows = false;
			this.gridAmb.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.gridAmb.BackgroundColor = Color.White;
			this.gridAmb.Location = new Point(545, 52);
			this.gridAmb.MultiSelect = false;
			this.gridAmb.Name = "gridAmb";
			this.gridAmb.ReadOnly = true;
			this.gridAmb.RowHeadersVisible = false;
			this.gridAmb.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.gridAmb.Size = new Size(343, 500);
			this.gridAmb.TabIndex = 4;
			// 
			// btnNewAmb
			// 
			this.btnNewAmb.Location = new Point(545, 560);
			this.btnNewAmb.Name = "btnNewAmb";
			this.btnNewAmb.Size = new Size(80, 30);
			this.btnNewAmb.TabIndex = 5;
			this.btnNewAmb.Text = "Нов лист";
			this.btnNewAmb.Click += new EventHandler(this.btnNewAmb_Click);
			// 
			// btnEditAmb
			// 
			this.btnEditAmb.Location = new Point(631, 560);
			this.btnEditAmb.Name = "btnEditAmb";
			this.btnEditAmb.Size = new Size(150, 30);
			this.btnEditAmb.TabIndex = 6;
			this.btnEditAmb.Text = "Номер и дата";
			this.btnEditAmb.Click += new EventHandler(this.btnEditAmb_Click);
			// 
			// btnBlank6
			// 
			this.btnBlank6.Location = new Point(787, 560);
			this.btnBlank6.Name = "btnBlank6";
			this.btnBlank6.Size = new Size(101, 30);
			this.btnBlank6.TabIndex = 7;
			this.btnBlank6.Text = "Талон за МЕ";
			this.btnBlank6.Click += new EventHandler(this.btnBlank6_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.ClientSize = new Size(900, 600);
			this.Controls.Add(this.btnBlank6);
			this.Controls.Add(this.btnEditAmb);
			this.Controls.Add(this.btnNewAmb);
			this.Controls.Add(this.gridAmb);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnDelHours);
			this.Controls.Add(this.btnDebit);
			this.Controls.Add(this.gridPaz);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Dentist";
			this.Load += new EventHandler(this.MainForm_Load);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridPaz)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridAmb)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			loadPazient();
		}

		/// <summary>
		/// Fills the patient grid with the signed-in doctor's patients; column 0 is the hidden ID.
		/// </summary>
		private void loadPazient()
		{
			// The rows are filtered by the signed-in doctor's ID. The column order matters because
			// idPaz, the header texts and the name cells 1 and 3 are all addressed by index.
			FbDataAdapter da = new FbDataAdapter("SELECT ID,NAME,PREZIME,FAMILY,EGN FROM PAZIENT WHERE ID_LEKAR=@id_lekar ORDER BY FAMILY,NAME", mainConn);
			da.SelectCommand.Parameters.AddWithValue("@id_lekar", splashForm.id_lekar);
			DataTable dt = new DataTable();
			da.Fill(dt);
			gridPaz.DataSource = dt;
			gridPaz.Columns[0].Visible = false;
			gridPaz.Columns[1].HeaderText = "Име";
			gridPaz.Columns[2].HeaderText = "Презиме";
			gridPaz.Columns[3].HeaderText = "Фамилия";
			gridPaz.Columns[4].HeaderText = "ЕГН";
			da.Dispose();
			// Refreshes the sheet grid for the row that is now current. It clears the grid when
			// the patient list is empty.
			loadAmb();
		}

		/// <summary>
		/// Fills the sheet grid with the selected patient's ambulatory sheets of this doctor:
		/// number, date and year, in that column order.
		/// </summary>
		private void loadAmb()
		{
			// With no patient selected, the grid is cleared so that sheets of an earlier patient
			// are not left showing.
			if (gridPaz.CurrentRow == null)
			{
				gridAmb.DataSource = null;
				return;
			}
			FbDataAdapter da = new FbDataAdapter("SELECT AMBLIST_NO,DATES,YEARS FROM AMBLIST WHERE ID_LEKAR=@id_lekar AND ID_PAZIENT=@id_pazient ORDER BY YEARS,AMBLIST_NO", mainConn);
			da.SelectCommand.Parameters.AddWithValue("@id_lekar", splashForm.id_lekar);
			da.SelectCommand.Parameters.AddWithValue("@id_pazient", idPaz());
			DataTable dt = new DataTable();
			da.Fill(dt);
			gridAmb.DataSource = dt;
			gridAmb.Columns[0].HeaderText = "Номер";
			gridAmb.Columns[1].HeaderText = "Дата";
			// btnEditAmb and btnBlank6 read cells 0 to 2 of this grid by position, so this column
			// order must be kept.
			gridAmb.Columns[1].DefaultCellStyle.Format = formatDate;
			gridAmb.Columns[2].HeaderText = "Година";
			da.Dispose();
		}

		/// <summary>
		/// Reads the hidden ID column of the current patient row. Every caller checks CurrentRow
		/// for null first.
		/// </summary>
		private string idPaz()
		{
			return gridPaz.CurrentRow.Cells[0].Value.ToString();
		}

		private int execParam(string sql, params object[] values)
		{
			FbCommand cmd = new FbCommand(sql, mainConn);
			for (int i = 0; i < values.Length; i++)
			{
				cmd.Parameters.AddWithValue("@p" + i, values[i]);
			}
			int res = cmd.ExecuteNonQuery();
			cmd.Dispose();
			return res;
		}

		private void gridPaz_SelectionChanged(object sender, EventArgs e)
		{
			loadAmb();
		}

		/// <summary>
		/// Each menu handler disposes its dialog after ShowDialog, because a form shown modally is
		/// not disposed when it closes.
		/// </summary>
		private void mnuAmbLista_Click(object sender, EventArgs e)
		{
			formAmbLista f = new formAmbLista();
			f.ShowDialog();
			f.Dispose();
		}

		private void mnuGraphic_Click(object sender, EventArgs e)
		{
			formMountGraphic f = new formMountGraphic();
			f.ShowDialog();
			f.Dispose();
		}

		private void mnuOtchet_Click(object sender, EventArgs e)
		{
			formUseOtchet f = new formUseOtchet();
			f.ShowDialog();
			f.Dispose();
		}

		private void mnuNeblag_Click(object sender, EventArgs e)
		{
			formLekarAddresNeblag f = new formLekarAddresNeblag();
			f.ShowDialog();
			f.Dispose();
		}

		private void mnuPraktiki_Click(object sender, EventArgs e)
		{
			formPraktiki f = new formPraktiki();
			f.ShowDialog();
			f.Dispose();
		}

		/// <summary>
		/// With a patient selected, diagQuestion asks whether all patients or only that one go
		/// into the file; txtId 0 exports all.
		/// </summary>
		private void mnuExport_Click(object sender, EventArgs e)
		{
			formExport f = new formExport();
			f.txtId.Text = "0";
			if (gridPaz.CurrentRow != null)
			{
				diagQuestion q = new diagQuestion();
				q.lblQuest.Text = "Да се експортират ли всички пациенти или само избраният?";
				q.button1.Text = "Всички пациенти";
				q.button0.Text = "Само избрания";
				q.ShowDialog();
				q.Dispose();
				// A result of 2 stops without opening the export form. A result of 0 passes the
				// selected patient. Any other result leaves txtId at 0, which exports all
				// patients.
				if (diagQuestion.diag_res == 2)
				{
					f.Dispose();
					return;
				}
				if (diagQuestion.diag_res == 0)
				{
					f.txtId.Text = idPaz();
					f.txtName.Text = gridPaz.CurrentRow.Cells[1].Value + " " + gridPaz.CurrentRow.Cells[3].Value;
				}
			}
			f.ShowDialog();
			f.Dispose();
		}

		private void mnuImport_Click(object sender, EventArgs e)
		{
			// Reuses the export form with import captions. txtId is 0, as for an export of all
			// patients.
			formExport f = new formExport();
			f.Text = "Импорт";
			f.button1.Text = "Избери файл";
			f.button2.Text = "ИМПОРТ";
			f.lblExport.Text = "Пациентите от файла се добавят като нови пациенти!";
			f.txtId.Text = "0";
			f.ShowDialog();
			f.Dispose();
			// The patient list is reloaded because imported patients are added as new rows.
			loadPazient();
		}

		/// <summary>
		/// formDebit only updates the DEBIT row, so a patient without one gets it here at 0.
		/// </summary>
		private void btnDebit_Click(object sender, EventArgs e)
		{
			if (gridPaz.CurrentRow == null)
				return;
			FbDataAdapter da = new FbDataAdapter("SELECT DEBIT FROM DEBIT WHERE ID_LEKAR=@id_lekar AND ID_PAZIENT=@id_pazient", mainConn);
			da.SelectCommand.Parameters.AddWithValue("@id_lekar", splashForm.id_lekar);
			da.SelectCommand.Parameters.AddWithValue("@id_pazient", idPaz());
			DataTable dt = new DataTable();
			da.Fill(dt);
			// The balance is shown with two decimals: a stored 12.5 shows as 12.50, with the
			// current culture's decimal separator.
			double debit = 0;
			if (dt.Rows.Count > 0)
				debit = Convert.ToDouble(dt.Rows[0]["DEBIT"]);
			else
				execParam("INSERT INTO DEBIT (ID_LEKAR,ID_PAZIENT,DEBIT) VALUES (@p0,@p1,0)", splashForm.id_lekar, idPaz());
			da.Dispose();

			formDebit f = new formDebit();
			f.txtIdPaz.Text = idPaz();
			f.lblDebit.Text = debit.ToString("F2");
			f.otPaz = gridPaz.CurrentRow.Cells[1].Value + " " + gridPaz.CurrentRow.Cells[3].Value;
			f.ShowDialog();
			f.Dispose();
		}

		private void btnDelHours_Click(object sender, EventArgs e)
		{
			if (gridPaz.CurrentRow == null)
				return;
			formPazDelHours f = new formPazDelHours();
			f.idPaz = idPaz();
			f.ShowDialog();
			f.Dispose();
		}

		/// <summary>
		/// Offers the next number of the sheet counter (shared by all doctors when SRV_OPT 5 is 1)
		/// and today; the sheet is written only when formAmbEditNumber accepts the number.
		/// </summary>
		private void btnNewAmb_Click(object sender, EventArgs e)
		{
			if (gridPaz.CurrentRow == null)
				return;
			// The counter belongs to this doctor, or to ID 0 when option 5 is 1.
			string idLekar = splashForm.id_lekar.ToString();
			if (dentistLib.getSrvOptFromNumber(5) == 1)
				idLekar = "0";
			int no = 0;
			try
			{
				// getBroiach returns "" when no counter exists and none could be created.
				// int.Parse then throws and no becomes 0, so the offered number is 1. A counter of
				// 41 offers 42.
				no = int.Parse(dentistLib.getBroiach(idLekar, "1", true));
			}
			catch
			{
				no = 0;
			}

			formAmbEditNumber f = new formAmbEditNumber();
			f._ID_LEKAR = splashForm.id_lekar.ToString();
			f._ID_PAZIENT = idPaz();
			f._OLD_AMB_NOMER = (no + 1).ToString();
			f._OLD_AMB_DATE = DateTime.Today;
			f.is_from_load_amb = true;
			f.ShowDialog();
			f.Dispose();
			// is_ok and the _RES_ values are static, so they can still be read after the form is
			// disposed.
			if (formAmbEditNumber.is_ok)
			{
				// Stores this doctor's ID even when the shared counter was used. YEARS is taken
				// from the year of the accepted date.
				execParam("INSERT INTO AMBLIST (ID_LEKAR,ID_PAZIENT,AMBLIST_NO,YEARS,DATES) VALUES (@p0,@p1,@p2,@p3,@p4)",
					splashForm.id_lekar, idPaz(), formAmbEditNumber._RES_AMB_NO, formAmbEditNumber._RES_DATE_AMB.Year, formAmbEditNumber._RES_DATE_AMB);
				loadAmb();
			}
		}

		private void btnEditAmb_Click(object sender, EventArgs e)
		{
			if (gridAmb.CurrentRow == null)
				return;
			formAmbEditNumber f = new formAmbEditNumber();
			f._ID_LEKAR = splashForm.id_lekar.ToString();
			f._ID_PAZIENT = idPaz();
			// Cells 0 and 1 hold the number and the date, in loadAmb's column order.
			f._OLD_AMB_NOMER = gridAmb.CurrentRow.Cells[0].Value.ToString();
			f._OLD_AMB_DATE = Convert.ToDateTime(gridAmb.CurrentRow.Cells[1].Value);
			f.is_from_load_amb = false;
			f.ShowDialog();
			f.Dispose();
			if (formAmbEditNumber.is_ok)
				loadAmb();
		}

		/// <summary>
		/// With saved slips on the selected sheet, diagQuestion asks for a new slip or the last
		/// saved one (highest NOMER), which formBlank6 opens for editing with its stored fields.
		/// </summary>
		private void btnBlank6_Click(object sender, EventArgs e)
		{
			if (gridAmb.CurrentRow == null)
				return;
			formBlank6 f = new formBlank6();
			f.is_update = "insert";
			f.id_lekar = splashForm.id_lekar.ToString();
			f.id_pazient = idPaz();
			// The sheet is identified by its number in cell 0 and its year in cell 2.
			f.id_amb = gridAmb.CurrentRow.Cells[0].Value.ToString();
			f.years = gridAmb.CurrentRow.Cells[2].Value.ToString();
			// FIRST 1 with NOMER DESC picks the highest-numbered slip. The order of the SELECT
			// columns fixes the indexes read below.
			FbDataAdapter da = new FbDataAdapter("SELECT FIRST 1 NOMER,DATES,TIP,KOD_SIMP1,KOD_SIMP2,KOD_SIMP3,KOD_SIMP4,KOD_SIMP5,MKB1,MKB2,MKB3,MKB4 FROM AMB_BL_6 WHERE ID_LEKAR=@p0 AND ID_PAZIENT=@p1 AND ID_AMB=@p2 AND YEARS=@p3 ORDER BY NOMER DESC", mainConn);
			da.SelectCommand.Parameters.AddWithValue("@p0", f.id_lekar);
			da.SelectCommand.Parameters.AddWithValue("@p1", f.id_pazient);
			da.SelectCommand.Parameters.AddWithValue("@p2", f.id_amb);
			da.SelectCommand.Parameters.AddWithValue("@p3", f.years);
			DataTable dt = new DataTable();
			da.Fill(dt);
			da.Dispose();
			if (dt.Rows.Count > 0)
			{
				diagQuestion q = new diagQuestion();
				q.lblQuest.Text = "Да се попълни ли нов талон или да се отвори последният записан?";
				q.button1.Text = "Нов талон";
				q.button0.Text = "Последния записан";
				q.ShowDialog();
				q.Dispose();
				// A result of 2 closes without opening the slip. A result of 0 loads the last slip
				// for update. Any other result opens a new slip with is_update left at "insert".
				if (diagQuestion.diag_res == 2)
				{
					f.Dispose();
					return;
				}
				if (diagQuestion.diag_res == 0)
				{
					DataRow r = dt.Rows[0];
					f.is_update = "update";
					f.blank_n.Text = r["NOMER"].ToString();
					f.dateTimePicker1.Value = Convert.ToDateTime(r["DATES"]);
					f.txtTip.Text = r["TIP"].ToString();
					TextBox[] boxes = { f.simp1, f.simp2, f.simp3, f.simp4, f.simp5, f.mkb1, f.mkb2, f.mkb3, f.mkb4 };
					// Fields 3 to 11 are KOD_SIMP1 to KOD_SIMP5 and then MKB1 to MKB4, in the same
					// order as boxes. For example, i = 5 puts field 8, which is MKB1, into mkb1.
					for (int i = 0; i < boxes.Length; i++)
						boxes[i].Text = r[i + 3].ToString();
				}
			}
			f.ShowDialog();
			f.Dispose();
		}
	}
}
