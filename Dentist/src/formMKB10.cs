/*
 * Lets the user search the MKB10 table of codes and names and pick one. On load it clears retMKB
 * and lists every row, and each change to the search box runs the query again with the typed text.
 * The choose button copies the first column of the current row into retMKB and closes the window,
 * while cancel empties retMKB. Because retMKB is static, a caller reads it after the window has
 * closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
namespace Dentist
{
	/// <summary>
	/// The MKB10 diagnoses with a search box. The choose and cancel buttons show only when the
	/// caller makes them visible; the chosen code is left in retMKB.
	/// </summary>
	public class formMKB10 : Form
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The code chosen in the last window, "" when nothing was chosen.
		/// </summary>
		public static string retMKB = "";

		private Label label1;

		private TextBox textBox1;

		private DataGridView gridMKB;

		public Button button2;

		public Button button3;

		public formMKB10()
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
			this.label1 = new Label();
			this.textBox1 = new TextBox();
			this.gridMKB = new DataGridView();
			this.button2 = new Button();
			this.button3 = new Button();
			((System.ComponentModel.ISupportInitialize)(this.gridMKB)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = Color.Transparent;
			this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new Size(48, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Търси:";
			// 
			// textBox1
			// 
			this.textBox1.BackColor = Color.White;
			this.textBox1.ForeColor = Color.Black;
			this.textBox1.Location = new Point(66, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(300, 20);
			this.textBox1.TabIndex = 1;
			this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
			// 
			// gridMKB
			// 
			this.gridMKB.AllowUserToAddRows = false;
			this.gridMKB.AllowUserToDeleteRows = false;
			this.gridMKB.AllowUserToResizeRows = false;
			this.gridMKB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gridMKB.BackgroundColor = Color.White;
			this.gridMKB.Location = new Point(12, 38);
			this.gridMKB.MultiSelect = false;
			this.gridMKB.Name = "gridMKB";
			this.gridMKB.ReadOnly = true;
			this.gridMKB.RowHeadersVisible = false;
			this.gridMKB.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.gridMKB.Size = new Size(560, 350);
			this.gridMKB.TabIndex = 2;
			// 
			// button2
			// 
			this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.button2.Location = new Point(386, 396);
			this.button2.Name = "button2";
			this.button2.Size = new Size(90, 27);
			this.button2.TabIndex = 3;
			this.button2.Text = "Избери";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Visible = false;
			this.button2.Click += new EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.button3.Location = new Point(482, 396);
			this.button3.Name = "button3";
			this.button3.Size = new Size(90, 27);
			this.button3.TabIndex = 4;
			this.button3.Text = "Отказ";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Visible = false;
			this.button3.Click += new EventHandler(this.button3_Click);
			// 
			// formMKB10
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackgroundImage = pazient_res.fon_new;
			this.BackgroundImageLayout = ImageLayout.Stretch;
			this.ClientSize = new Size(584, 431);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.gridMKB);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.DoubleBuffered = true;
			this.ForeColor = Color.Black;
			this.MinimizeBox = false;
			this.Name = "formMKB10";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "МКБ 10";
			this.Load += new EventHandler(this.formMKB10_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridMKB)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void formMKB10_Load(object sender, EventArgs e)
		{
			// Cleared first, so a window closed from its title bar leaves "" rather than the code
			// from an earlier window.
			retMKB = "";
			showMKB("");
		}

		/// <summary>
		/// Lists the codes whose code or name contains the text; an empty text lists them all.
		/// </summary>
		private void showMKB(string text)
		{
			FbDataAdapter fbDataAdapter = new FbDataAdapter("SELECT KOD,NAME FROM MKB10 WHERE KOD CONTAINING @text OR NAME CONTAINING @text ORDER BY KOD", MainForm.mainConn);
			// The one parameter fills both CONTAINING tests, so a row is kept when either its code
			// or its name holds the text.
			fbDataAdapter.SelectCommand.Parameters.AddWithValue("@text", text);
			DataTable dataTable = new DataTable();
			fbDataAdapter.Fill(dataTable);
			fbDataAdapter.Dispose();
			gridMKB.DataSource = dataTable;
			// Headers and widths are set after every binding, because the grid builds its columns
			// again from each new DataSource.
			gridMKB.Columns[0].HeaderText = "Код";
			gridMKB.Columns[0].Width = 80;
			gridMKB.Columns[1].HeaderText = "Наименование";
			gridMKB.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			showMKB(textBox1.Text);
		}

		private void button2_Click(object sender, EventArgs e)
		{
			// CurrentRow is null when the search text leaves no rows.
			if (gridMKB.CurrentRow == null)
			{
				MessageBox.Show("Изберете диагноза!");
				return;
			}
			// Column 0 is KOD, the first field of the SELECT.
			retMKB = gridMKB[0, gridMKB.CurrentRow.Index].Value.ToString();
			Close();
		}

		private void button3_Click(object sender, EventArgs e)
		{
			retMKB = "";
			Close();
		}
	}
}
