/*
 * Fills a drop-down with every USERS row, shown as title, name and family. Signing in stores the
 * chosen row's ID in the static id_lekar and closes with OK. The exit button closes with Cancel as
 * the form's CancelButton.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace Dentist
{
	/// <summary>
	/// The sign-in at start: the doctor chosen here is the one every screen works for.
	/// </summary>
	public class splashForm : Form
	{
		/// <summary>
		/// Stays 0 until a sign-in succeeds.
		/// </summary>
		public static int id_lekar;

		private System.ComponentModel.IContainer components = null;
		private Label label1;
		private ComboBox comboLekar;
		private Button button1;
		private Button button2;
		/// <summary>
		/// The USERS IDs, at the same indexes as the names in comboLekar.
		/// </summary>
		private DataTable dtLekar = new DataTable();

		public splashForm()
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
			this.comboLekar = new ComboBox();
			this.button1 = new Button();
			this.button2 = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Text = "Лекар:";
			// 
			// comboLekar
			// 
			this.comboLekar.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboLekar.Location = new Point(15, 35);
			this.comboLekar.Name = "comboLekar";
			this.comboLekar.Size = new Size(290, 21);
			this.comboLekar.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.Location = new Point(15, 70);
			this.button1.Name = "button1";
			this.button1.Size = new Size(140, 30);
			this.button1.TabIndex = 1;
			this.button1.Text = "Вход";
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = DialogResult.Cancel;
			this.button2.Location = new Point(165, 70);
			this.button2.Name = "button2";
			this.button2.Size = new Size(140, 30);
			this.button2.TabIndex = 2;
			this.button2.Text = "Изход";
			// 
			// splashForm
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.CancelButton = this.button2;
			this.ClientSize = new Size(320, 115);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.comboLekar);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "splashForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Вход";
			this.Load += new EventHandler(this.splashForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void splashForm_Load(object sender, EventArgs e)
		{
			FbDataAdapter da = new FbDataAdapter("SELECT ID,TITLE,LNAME,FAMILY FROM USERS ORDER BY ID", MainForm.mainConn);
			da.Fill(dtLekar);
			for (int i = 0; i < dtLekar.Rows.Count; i++)
			{
				// A null column adds nothing to the text, so Trim removes the spaces left by an
				// empty title or name.
				comboLekar.Items.Add((dtLekar.Rows[i]["TITLE"] + " " + dtLekar.Rows[i]["LNAME"] + " " + dtLekar.Rows[i]["FAMILY"]).Trim());
			}
			if (comboLekar.Items.Count > 0)
				comboLekar.SelectedIndex = 0;
			da.Dispose();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// Nothing is selected when USERS has no rows.
			if (comboLekar.SelectedIndex < 0)
				return;
			// The list is unsorted and filled in row order, so the selected index is also the row
			// index in dtLekar.
			id_lekar = Convert.ToInt32(dtLekar.Rows[comboLekar.SelectedIndex]["ID"]);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
