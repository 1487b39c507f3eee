/*
 * Shows one patient's cancelled visits in a read-only grid, with the date, hour and reason for
 * each, plus a total. The caller sets idPaz and then shows the form. On Load, a parameterised
 * Firebird query fills a DataTable, which is bound to the grid. The headers are then relabelled
 * and the count is written.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Dentist
{
    public class formPazDelHours : Form
    {
        private DataGridView gridHourPaz;
        private Panel panel23;
        private Button button7;
        private Label label1;
        private IContainer components = null;
        /// <summary>
        /// Set before showing the form; Load reads it once.
        /// </summary>
        public string idPaz = "";

        public formPazDelHours()
        {
            this.InitializeComponent();
        }

        private void button7_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void formPazDelHours_Load(object sender, EventArgs e)
        {
            // Only cancellations with the current doctor are listed.
            FirebirdSql.Data.FirebirdClient.FbDataAdapter fbDataAdapter = new FirebirdSql.Data.FirebirdClient.FbDataAdapter("select HOUR_DATE,HOUR_HOUR,BEL FROM DEL_HOURS WHERE ID_PAZIENT=@idPaz AND ID_LEKAR=@idLekar", MainForm.mainConn);
            fbDataAdapter.SelectCommand.Parameters.AddWithValue("@idPaz", this.idPaz);
            fbDataAdapter.SelectCommand.Parameters.AddWithValue("@idLekar", splashForm.id_lekar);
            DataTable dataTable = new DataTable();
            // Fill still adds the three columns when no rows match, so the header indexes below
            // stay valid on an empty result.
            fbDataAdapter.Fill(dataTable);
            this.gridHourPaz.DataSource = dataTable;
            // Column indexes follow the select list order, so reordering HOUR_DATE, HOUR_HOUR or
            // BEL relabels the headers.
            this.gridHourPaz.Columns[0].HeaderText = "Дата";
            this.gridHourPaz.Columns[1].HeaderText = "Час";
            this.gridHourPaz.Columns[2].HeaderText = "Причина за отказването";
            // AllowUserToAddRows is false, so Rows.Count holds only fetched rows, with no
            // placeholder row; it is zero when nothing matches.
            this.label1.Text = "Общо отказани: " + this.gridHourPaz.Rows.Count;
            fbDataAdapter.Dispose();
            dataTable.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // The controls added to Controls are disposed by the base Form; components holds only
            // non-control designer items.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and SuspendLayout pair with EndInit and ResumeLayout at the end, so the
        /// settings apply in a single layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(formPazDelHours));
            gridHourPaz = new DataGridView();
            panel23 = new Panel();
            button7 = new Button();
            label1 = new Label();
            ((System.ComponentModel.ISupportInitialize)gridHourPaz).BeginInit();
            panel23.SuspendLayout();
            SuspendLayout();
            gridHourPaz.AllowUserToAddRows = false;
            gridHourPaz.AllowUserToDeleteRows = false;
            gridHourPaz.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.Azure;
            dataGridViewCellStyle1.ForeColor = Color.Navy;
            gridHourPaz.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            gridHourPaz.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
            gridHourPaz.BackgroundColor = Color.White;
            gridHourPaz.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.White;
            dataGridViewCellStyle2.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = Color.DeepSkyBlue;
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            gridHourPaz.DefaultCellStyle = dataGridViewCellStyle2;
            gridHourPaz.Location = new Point(12, 12);
            gridHourPaz.MultiSelect = false;
            gridHourPaz.Name = "gridHourPaz";
            gridHourPaz.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = Color.DimGray;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            gridHourPaz.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            gridHourPaz.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new Font("Times New Roman", 10f, FontStyle.Regular, GraphicsUnit.Point, 204);
            dataGridViewCellStyle4.ForeColor = Color.Navy;
            dataGridViewCellStyle4.SelectionBackColor = Color.LightSkyBlue;
            gridHourPaz.RowsDefaultCellStyle = dataGridViewCellStyle4;
            gridHourPaz.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridHourPaz.Size = new Size(526, 252);
            gridHourPaz.TabIndex = 24;
            panel23.BackColor = Color.Gray;
            panel23.BorderStyle = BorderStyle.FixedSingle;
            panel23.Controls.Add(button7);
            panel23.Location = new Point(432, 270);
            panel23.Name = "panel23";
            panel23.Size = new Size(106, 32);
            panel23.TabIndex = 32;
            button7.BackColor = Color.GhostWhite;
            button7.BackgroundImage = (Image)componentResourceManager.GetObject("button7.BackgroundImage");
            button7.FlatStyle = FlatStyle.Flat;
            button7.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            button7.ForeColor = Color.White;
            button7.Image = (Image)componentResourceManager.GetObject("button7.Image");
            button7.ImageAlign = ContentAlignment.MiddleLeft;
            button7.Location = new Point(2, 2);
            button7.Name = "button7";
            button7.Size = new Size(100, 27);
            button7.TabIndex = 3;
            button7.Text = "      Затвори";
            button7.UseVisualStyleBackColor = false;
            button7.Click += new EventHandler(button7_Click);
            label1.AutoSize = true;
            label1.Location = new Point(12, 280);
            label1.Name = "label1";
            label1.Size = new Size(92, 13);
            label1.TabIndex = 33;
            label1.Text = "Общо отказани: ";
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(550, 308);
            Controls.Add(label1);
            Controls.Add(panel23);
            Controls.Add(gridHourPaz);
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = nameof(formPazDelHours);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Отказани от пациента посещения";
            Load += new EventHandler(formPazDelHours_Load);
            ((System.ComponentModel.ISupportInitialize)gridHourPaz).EndInit();
            panel23.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
