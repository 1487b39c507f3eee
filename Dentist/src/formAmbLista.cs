/*
 * Lists ambulatory sheets from getInfo.getAmbList.getAmbBySpec, filtered by doctor, date range,
 * category, a specialised-care flag and an optional sheet number typed in the search box.
 * showAmbLista reads every filter straight from the controls, binds the returned table to gridAmb,
 * names its columns and shows the row count. Both the show button and every edit of the search box
 * call it. Printing selected sheets reads hidden columns 0 and 9 of the bound rows and sends each
 * sheet to blank_nzok on one chosen printer. The list printout hands the same bound table to an
 * HTML print dialog.
 */
namespace Dentist
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using DralaLor;
    

    /// <summary>
    /// Only checkBox1 is public; the handlers below reach the other controls.
    /// </summary>
    public class formAmbLista : Form
    {
        private GroupBox groupBox1;
        private Label label2;
        private Label label1;
        private DateTimePicker dateTimePicker2;
        private DateTimePicker dateTimePicker1;
        private CheckBox chDate;
        private Button button1;
        private DataGridView gridAmb;
        private Button newHours;
        private Panel panel45;
        private Button button53;
        private Button button54;
        public CheckBox checkBox1;
        private Label label3;
        private Button button2;
        private ComboBox comboBox1;
        private Label label4;
        private CheckBox checkBox2;
        private TextBox textBox1;
        private Label label5;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components = null;

        public formAmbLista()
        {
            this.InitializeComponent();
        }

        private void formAmbLista_Load(object sender, EventArgs e)
        {
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.CustomFormat = MainForm.formatDate;
            this.dateTimePicker2.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker2.CustomFormat = MainForm.formatDate;

            // With DropDownList, setting Text selects the matching item, so the first search has
            // no category filter.
            this.comboBox1.Text = "Всички";
        }

        /// <summary>
        /// Example: with "т. 297" chosen, "all, no dates" unticked and specialised ticked, the
        /// query gets spec "304", b_spec true, i_sp 1 and b_date_chk true. Both picker dates are
        /// sent, with the time of day dropped by .Date. ambNo is "" from the show button and the
        /// typed text from the search box. The last argument is always "".
        /// </summary>
        private void showAmbLista(string ambNo)
        {
            // The same custom format as in Load is applied again on every search.
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.CustomFormat = MainForm.formatDate;
            this.dateTimePicker2.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker2.CustomFormat = MainForm.formatDate;

            // The id goes to the query as a string.
            int doc_id = splashForm.id_lekar;
            // Ticking "all doctors" sends 0 instead of the logged-in doctor's id.
            if (this.checkBox1.Checked) doc_id = 0;
            bool b_spec = true;
            bool b_date_chk = false;
            string spec = "";

            // The flag is the inverse of the "all, no dates" box.
            if (!this.chDate.Checked) b_date_chk = true;
            // These texts must match the combo items exactly. A renamed item keeps b_spec true
            // with spec left empty.
            if (this.comboBox1.Text == "Всички") b_spec = false;
            if (this.comboBox1.Text == "т. 293") spec = "300";
            if (this.comboBox1.Text == "т. 297") spec = "304";
            if (this.comboBox1.Text == "т. 298") spec = "305";
            if (this.comboBox1.Text == "Неблагоприятни") spec = "NEB";

            getInfo.getAmbList p = new getInfo.getAmbList();
            int i_sp = 0;
            // The specialised-care box is passed as 0 or 1.
            if (this.checkBox2.Checked) i_sp = 1;
            DataTable dt = p.getAmbBySpec(spec, b_spec, i_sp, doc_id.ToString(), b_date_chk, 
                this.dateTimePicker1.Value.Date, 
                this.dateTimePicker2.Value.Date, ambNo, "");

            // Binding replaces the previous table. button2_Click later reads this DataSource back
            // as a DataTable for the list printout.
            this.gridAmb.DataSource = dt;
            // Column indexes follow the query's column order. Hidden columns 0 and 9 are still
            // read when printing, so reordering the query breaks printing.
            this.gridAmb.Columns[0].Visible = false;
            this.gridAmb.Columns[1].HeaderText = "Дата";
            this.gridAmb.Columns[2].HeaderText = "Амб.№";
            this.gridAmb.Columns[3].HeaderText = "За година";
            this.gridAmb.Columns[4].HeaderText = "Пациент Име";
            this.gridAmb.Columns[5].HeaderText = "Пациент Фамилия";
            this.gridAmb.Columns[6].HeaderText = "Пациент ЕГН";
            this.gridAmb.Columns[7].HeaderText = "Лекар Име";
            this.gridAmb.Columns[8].HeaderText = "Лекар Фамилия";
            this.gridAmb.Columns[9].Visible = false;
            dt.Dispose();
            // The count has no placeholder row, because users cannot add rows.
            this.label3.Text = "Общо: " + this.gridAmb.Rows.Count;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.showAmbLista("");
        }

        private void button54_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Prints every selected row, not only the current one. Because the grid uses full-row
        /// selection, SelectedRows holds whole rows.
        /// </summary>
        private void newHours_Click(object sender, EventArgs e)
        {
            int index = 0;
            try
            {
                // Only checks that a row is current. On an empty grid CurrentRow is null, the
                // throw is caught, and the user is asked to mark a sheet.
                index = Convert.ToInt32(this.gridAmb[0, this.gridAmb.CurrentRow.Index].Value.ToString());
            }
            catch
            {
                MessageBox.Show("Маркирайте лист!");
                return;
            }

            // The printer is chosen once, and every selected sheet prints to it.
            blank_nzok.printSet = DralaLor.GalleNiaViewr.SetPrinter();
            for (int i = 0; i < this.gridAmb.SelectedRows.Count; i++)
            {
                // For each row this passes hidden column 0, the sheet number (column 2), the year
                // (column 3) and hidden column 9 parsed as an integer, with four fixed flags.
                blank_nzok.getAmbList(this.gridAmb[0, this.gridAmb.SelectedRows[i].Index].Value.ToString(), 
                   this.gridAmb[2, this.gridAmb.SelectedRows[i].Index].Value.ToString(), 
                   this.gridAmb[3, this.gridAmb.SelectedRows[i].Index].Value.ToString(),
                   Convert.ToInt32(this.gridAmb[9, this.gridAmb.SelectedRows[i].Index].Value.ToString()), 
                   true, true, false, false);
            }

            return;
        }

        private void button53_Click(object sender, EventArgs e)
        {
            // The help file is found under MainForm.curDir and opens at the ambulatory sheets
            // topic.
            Help.ShowHelp(this, MainForm.curDir + "\\Help\\Help.chm",
            HelpNavigator.Topic,
            "Амбулаторни листа.htm");
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // A new dialog is made on each click and is disposed once the modal dialog closes.
            EMGHtmlPrint.EMGPrintDialog frm = new EMGHtmlPrint.EMGPrintDialog();
            // Prints whatever the last search bound to the grid.
            frm.Data = (DataTable)this.gridAmb.DataSource;
            // The first argument is the DataTable column index, so these indexes follow the same
            // query column order as the grid headers.
            frm.addColumns(1, "Дата", 0, 1);
            frm.addColumns(2, "Амб.No", 0, 0);
            frm.addColumns(4, "Име", 0, 0);
            frm.addColumns(5, "Фамилия", 0, 0);
            frm.addColumns(6, "ЕГН", 0, 0);
            // The dialog renders the title as HTML, so the category goes in its own paragraph.
            frm.Title = "Списък на амбулаторните листа за период от " + this.dateTimePicker1.Text + " до " + this.dateTimePicker2.Text + "<p>" + this.comboBox1.Text + "</p>";
            frm.ShowDialog();
            frm.Dispose();
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
           // Reassigning e changes only this local copy. Any filtering must act on the original
           // args inside isINT.
           e = dentistLib.isINT(sender, e);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke re-runs the query with the current filters. An empty box searches
            // the same way as the show button.
            this.showAmbLista(this.textBox1.Text);
        }

        /// <summary>
        /// Components are released only on an explicit dispose. The base form then cleans up its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. gridAmb is read-only, allows no added or deleted rows and
        /// selects whole rows, which the row count in showAmbLista and the multi-row printing rely
        /// on. comboBox1 is a DropDownList holding exactly the five texts that showAmbLista
        /// compares against.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(formAmbLista));
            this.checkBox1 = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.checkBox2 = new CheckBox();
            this.comboBox1 = new ComboBox();
            this.label4 = new Label();
            this.chDate = new CheckBox();
            this.button1 = new Button();
            this.label2 = new Label();
            this.label1 = new Label();
            this.dateTimePicker2 = new DateTimePicker();
            this.dateTimePicker1 = new DateTimePicker();
            this.gridAmb = new DataGridView();
            this.newHours = new Button();
            this.panel45 = new Panel();
            this.button53 = new Button();
            this.button54 = new Button();
            this.label3 = new Label();
            this.button2 = new Button();
            this.textBox1 = new TextBox();
            this.label5 = new Label();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.gridAmb)).BeginInit();
            this.panel45.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.BackColor = Color.Transparent;
            this.checkBox1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.checkBox1.Location = new Point(8, 4);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(132, 17);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "За всички лекари";
            this.checkBox1.UseVisualStyleBackColor = false;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.checkBox2);
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.chDate);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dateTimePicker2);
            this.groupBox1.Controls.Add(this.dateTimePicker1);
            this.groupBox1.Location = new Point(12, 31);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(786, 72);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Покажи за период";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new Point(558, 25);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new Size(111, 17);
            this.checkBox2.TabIndex = 8;
            this.checkBox2.Text = "Специализирана";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // comboBox1
            // 
            this.comboBox1.BackColor = Color.White;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.ForeColor = Color.Black;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Всички",
            "т. 293",
            "т. 297",
            "т. 298",
            "Неблагоприятни"});
            this.comboBox1.Location = new Point(430, 23);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(121, 21);
            this.comboBox1.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(369, 26);
            this.label4.Name = "label4";
            this.label4.Size = new Size(55, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "По точка:";
            // 
            // chDate
            // 
            this.chDate.AutoSize = true;
            this.chDate.Location = new Point(127, 49);
            this.chDate.Name = "chDate";
            this.chDate.Size = new Size(119, 17);
            this.chDate.TabIndex = 5;
            this.chDate.Text = "Всички /без дати/";
            this.chDate.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.button1.Location = new Point(683, 22);
            this.button1.Name = "button1";
            this.button1.Size = new Size(97, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Покажи";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(186, 26);
            this.label2.Name = "label2";
            this.label2.Size = new Size(22, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "До";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(20, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "От";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Location = new Point(211, 23);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new Size(152, 20);
            this.dateTimePicker2.TabIndex = 1;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new Point(32, 23);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new Size(152, 20);
            this.dateTimePicker1.TabIndex = 0;
            // 
            // gridAmb
            // 
            this.gridAmb.AllowUserToAddRows = false;
            this.gridAmb.AllowUserToDeleteRows = false;
            this.gridAmb.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = Color.Azure;
            alternatingStyle.ForeColor = Color.Navy;
            this.gridAmb.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.gridAmb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridAmb.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gridAmb.BackgroundColor = Color.White;
            this.gridAmb.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = Color.White;
            defaultStyle.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            defaultStyle.ForeColor = Color.Black;
            defaultStyle.SelectionBackColor = Color.DeepSkyBlue;
            defaultStyle.SelectionForeColor = Color.Black;
            defaultStyle.WrapMode = DataGridViewTriState.False;
            this.gridAmb.DefaultCellStyle = defaultStyle;
            this.gridAmb.Location = new Point(12, 139);
            this.gridAmb.Name = "gridAmb";
            this.gridAmb.ReadOnly = true;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = Color.DimGray;
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.gridAmb.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.gridAmb.RowHeadersVisible = false;
            rowsStyle.Font = new Font("Times New Roman", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            rowsStyle.ForeColor = Color.Navy;
            rowsStyle.SelectionBackColor = Color.LightSkyBlue;
            this.gridAmb.RowsDefaultCellStyle = rowsStyle;
            this.gridAmb.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridAmb.Size = new Size(786, 361);
            this.gridAmb.TabIndex = 270;
            // 
            // newHours
            // 
            this.newHours.BackColor = Color.Silver;
            this.newHours.BackgroundImage = ((Image)(resources.GetObject("newHours.BackgroundImage")));
            this.newHours.FlatAppearance.BorderColor = Color.DarkGray;
            this.newHours.FlatStyle = FlatStyle.Flat;
            this.newHours.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.World);
            this.newHours.ForeColor = Color.Black;
            this.newHours.Location = new Point(12, 109);
            this.newHours.Name = "newHours";
            this.newHours.Size = new Size(267, 26);
            this.newHours.TabIndex = 271;
            this.newHours.Text = "Печат на избраните листа";
            this.newHours.UseVisualStyleBackColor = false;
            this.newHours.Click += new EventHandler(this.newHours_Click);
            // 
            // panel45
            // 
            this.panel45.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.panel45.BackColor = Color.Gray;
            this.panel45.BorderStyle = BorderStyle.FixedSingle;
            this.panel45.Controls.Add(this.button53);
            this.panel45.Controls.Add(this.button54);
            this.panel45.Location = new Point(669, 503);
            this.panel45.Name = "panel45";
            this.panel45.Size = new Size(129, 33);
            this.panel45.TabIndex = 273;
            // 
            // button53
            // 
            this.button53.BackColor = Color.GhostWhite;
            this.button53.BackgroundImage = ((Image)(resources.GetObject("button53.BackgroundImage")));
            this.button53.FlatStyle = FlatStyle.Flat;
            this.button53.ForeColor = Color.White;
            this.button53.Location = new Point(3, 2);
            this.button53.Name = "button53";
            this.button53.Size = new Size(34, 27);
            this.button53.TabIndex = 2;
            this.button53.Text = "?";
            this.button53.UseVisualStyleBackColor = false;
            this.button53.Click += new EventHandler(this.button53_Click);
            // 
            // button54
            // 
            this.button54.BackColor = Color.GhostWhite;
            this.button54.BackgroundImage = ((Image)(resources.GetObject("button54.BackgroundImage")));
            this.button54.FlatStyle = FlatStyle.Flat;
            this.button54.ForeColor = Color.White;
            this.button54.Image = ((Image)(resources.GetObject("button54.Image")));
            this.button54.ImageAlign = ContentAlignment.MiddleLeft;
            this.button54.Location = new Point(40, 2);
            this.button54.Name = "button54";
            this.button54.Size = new Size(84, 27);
            this.button54.TabIndex = 1;
            this.button54.Text = "    Затвори";
            this.button54.UseVisualStyleBackColor = false;
            this.button54.Click += new EventHandler(this.button54_Click);
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new Point(19, 506);
            this.label3.Name = "label3";
            this.label3.Size = new Size(66, 20);
            this.label3.TabIndex = 274;
            this.label3.Text = "Общо: ";
            // 
            // button2
            // 
            this.button2.BackColor = Color.Silver;
            this.button2.BackgroundImage = ((Image)(resources.GetObject("button2.BackgroundImage")));
            this.button2.FlatAppearance.BorderColor = Color.DarkGray;
            this.button2.FlatStyle = FlatStyle.Flat;
            this.button2.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.World);
            this.button2.ForeColor = Color.Black;
            this.button2.Location = new Point(285, 109);
            this.button2.Name = "button2";
            this.button2.Size = new Size(206, 26);
            this.button2.TabIndex = 275;
            this.button2.Text = "Печат на списъка с листата";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // textBox1
            // 
            this.textBox1.BackColor = Color.White;
            this.textBox1.ForeColor = Color.Black;
            this.textBox1.Location = new Point(741, 113);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(57, 20);
            this.textBox1.TabIndex = 276;
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.label5.Location = new Point(635, 116);
            this.label5.Name = "label5";
            this.label5.Size = new Size(100, 13);
            this.label5.TabIndex = 277;
            this.label5.Text = "Намери лист №";
            // 
            // formAmbLista
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.AliceBlue;
            this.BackgroundImage = pazient_res.fon_new;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(810, 540);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel45);
            this.Controls.Add(this.newHours);
            this.Controls.Add(this.gridAmb);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkBox1);
            this.DoubleBuffered = true;
            this.ForeColor = Color.Black;
            this.MinimizeBox = false;
            this.Name = "formAmbLista";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Амбулаторни листа";
            this.Load += new EventHandler(this.formAmbLista_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.gridAmb)).EndInit();
            this.panel45.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
