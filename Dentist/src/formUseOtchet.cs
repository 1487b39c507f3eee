/*
 * Lets the logged-in doctor choose one of their saved report templates and an optional date
 * period, then renders the report as an HTML table in an embedded browser for preview and
 * printing. On load, readOtchet fills a visible list of names and a hidden list of IDs in the same
 * order. readSpravka later reads both lists by one index. It then reads the template's patient
 * filter and walks its sections and the procedures in each, counting and pricing matching
 * performed-procedure records and writing rows through the gen helpers between getTop and
 * getBottom. The page is replaced only after every query finishes, and all queries share
 * MainForm's connection, date format and mode flag and splashForm's doctor ID.
 */
namespace Dentist
{
    using FirebirdSql.Data.FirebirdClient;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;

    public class formUseOtchet : Form
    {
        private Button button1;
        private Button button2;
        /// <summary>
        /// Read only when the report is generated, so ticking or clearing it changes nothing on
        /// screen until the next click on button1.
        /// </summary>
        private CheckBox checkBox1;
        /// <summary>
        /// Created with Visible set to false, so it never takes user input and only stores template
        /// IDs for readSpravka.
        /// </summary>
        private ComboBox comboOtc1;
        private IContainer components = null;
        /// <summary>
        /// Start of the period; its text goes both into the record filter and into the report
        /// title.
        /// </summary>
        private DateTimePicker dateOt;
        /// <summary>
        /// End of the period, used the same way as dateOt.
        /// </summary>
        private DateTimePicker dateTo;
        private StatusStrip statusStrip1;
        private ToolStrip toolStrip1;
        private ToolStrip toolStrip2;
        /// <summary>
        /// DropDownList style lets the user pick only a listed name, so every selectable index has
        /// a matching entry in comboOtc1.
        /// </summary>
        private ToolStripComboBox comboOtc;
        private ToolStripLabel toolStripLabel1;
        private ToolStripLabel toolStripLabel2;
        private ToolStripLabel toolStripLabel3;
        private ToolStripLabel toolStripLabel4;
        private ToolStripLabel toolStripLabel6;
        private ToolStripLabel toolStripLabel7;
        /// <summary>
        /// Its DocumentText is set only by readSpravka, and button2 prints whatever page it holds.
        /// </summary>
        private WebBrowser webBrowser1;

        public formUseOtchet()
        {
            // Builds only the controls. The template list is loaded later, in formUseOtchet_Load.
            this.InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Each click rebuilds the report from the database with the current template, dates
            // and checkbox state.
            this.readSpravka();
        }

        /// <summary>
        /// This handler is shared by both buttons, so it acts on the sender rather than on button1.
        /// </summary>
        private void button1_MouseHover(object sender, EventArgs e)
        {
            ((Button) sender).BackgroundImage = pazient_res.bt_ora_dark;
        }

        /// <summary>
        /// Paired with button1_MouseHover and wired to both buttons, it puts back the normal
        /// background image.
        /// </summary>
        private void button1_MouseLeave(object sender, EventArgs e)
        {
            ((Button) sender).BackgroundImage = pazient_res.bt_ora;
        }

        /// <summary>
        /// The user prints from the preview dialog, so nothing is sent to a printer without it.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Before any report is generated, this previews an empty browser.
            this.webBrowser1.ShowPrintPreviewDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so it stays null and only the
            // base disposal runs.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void formUseOtchet_Load(object sender, EventArgs e)
        {
            // The same format is also set in readSpravka. Both places must use MainForm.formatDate
            // so the shown dates and the filter text agree.
            this.dateOt.Format = DateTimePickerFormat.Custom;
            this.dateOt.CustomFormat = MainForm.formatDate;
            this.dateTo.Format = DateTimePickerFormat.Custom;
            this.dateTo.CustomFormat = MainForm.formatDate;
            // readOtchet appends to both lists without clearing them, so it must run once per form
            // or the names would repeat.
            this.readOtchet();
        }

        /// <summary>
        /// Grand-total row. The count lands in the fourth (Брой) column and the sum in the last,
        /// and both arguments are already-formatted strings inserted unchanged.
        /// </summary>
        private string genAll(string iAllBroi, string iAllSuma)
        {
            return string.Concat(new object[] { "<tr><td class=\"style3\">&nbsp;</td><td class=\"style4\"><strong>Общо за всички точки</strong></td><td class=\"style3\"></td><td class=\"style3\"><span lang=\"en-us\">", iAllBroi, "</span></td><td class=\"style3\">&nbsp;</td><td class=\"style3\" style=\"text-align: right\">", iAllSuma, "</td></tr>" });
        }

        /// <summary>
        /// Same layout as genAll, written once after each section's procedure rows.
        /// </summary>
        private string genAllTohka(string iAllBroi, string iAllSuma)
        {
            return string.Concat(new object[] { "<tr><td class=\"style3\">&nbsp;</td><td class=\"style4\"><strong>Общо за точката</strong></td><td class=\"style3\"></td><td class=\"style3\"><span lang=\"en-us\">", iAllBroi, "</span></td><td class=\"style3\">&nbsp;</td><td class=\"style3\" style=\"text-align: right\">", iAllSuma, "</td></tr>" });
        }

        /// <summary>
        /// One row per template procedure. readSpravka passes "--" as iEdSuma when the total is
        /// built from each record's own price.
        /// </summary>
        private string genDeinost(string iName, string iBroi, string iEdSuma, string iAllSuma, string kod, string koef)
        {
            // Parameter order differs from the column order. Columns run code, name, coefficient,
            // count, unit price, total.
            return string.Concat(new object[] { "<tr><td class=\"style3\">", kod, "</td><td class=\"style3\"><span lang=\"en-us\">&nbsp;&nbsp; </span>", iName, "</td><td class=\"style3\">", koef, "</td><td class=\"style3\">", iBroi, "</td><td class=\"style3\" style=\"text-align: right\">", iEdSuma, "</td><td class=\"style3\" style=\"text-align: right\">", iAllSuma, "</td></tr>" });
        }

        /// <summary>
        /// Section header row. Only the code and name cells are shaded, and the other four cells
        /// stay empty so the row still fills all six columns.
        /// </summary>
        private string genTochka(string iKod, string iName)
        {
            return string.Concat(new object[] { "<tr><td class=\"style3\" style=\"height: 21px; background-color: #E3E2DF;\">", iKod, "</td><td class=\"style3\" style=\"height: 21px; background-color: #E3E2DF;\"><strong>", iName, "</strong></td><td class=\"style3\"></td><td class=\"style3\" style=\"height: 21px\">&nbsp;</td><td class=\"style3\" style=\"height: 21px\"></td><td class=\"style3\" style=\"height: 21px\"></td></tr>" });
        }

        private string getBottom()
        {
            // Closes the table and page that getTop opened, so it is written last.
            return "</table></body></html>";
        }

        /// <summary>
        /// This opens the table that getBottom closes, so every report needs both, with rows
        /// written in between.
        /// </summary>
        private string getTop(string oName)
        {
            // oName goes unchanged into the heading. The six header cells fix the column order
            // that genDeinost, genTochka, genAllTohka and genAll each fill with six cells.
            return ("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta http-equiv=\"Content-Language\" content=\"bg\" /><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><title>TalvaNor Dentist - Otchet - http://clinicsoft.example</title><style type=\"text/css\">.style1 {text-align: center;font-size: x-large;text-decoration: underline;}.style2 {border-collapse: collapse;border-style: solid;border-width: 1px;border-color: #000000;}.style3 {border-style:solid; border-width: 1px;border-color: #000000;}.style4 {border-style:solid;border-width: 1px;border-color: #000000;text-align: right;}</style></head><body><p class=\"style1\"><strong>" + oName + "</strong></p><table style=\"width: 100%\" class=\"style2\"><tr><td class=\"style3\" style=\"text-align: center\"><strong>Код</strong></td><td class=\"style3\" style=\"text-align: center\"><strong>Наименование</strong></td><td class=\"style3\" style=\"text-align: center\"><strong>Общо Коеф.</strong></td><td class=\"style3\" style=\"text-align: center\"><strong>Брой</strong></td><td class=\"style3\" style=\"text-align: center\"><strong>Ед. цена</strong></td><td class=\"style3\" style=\"text-align: center\"><strong>Обща сума</strong></td></tr>");
        }

        /// <summary>
        /// Besides layout, this wires the shared hover and leave handlers to both buttons and hooks
        /// the Load handler that fills the template lists.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(formUseOtchet));
            this.button1 = new Button();
            this.statusStrip1 = new StatusStrip();
            this.webBrowser1 = new WebBrowser();
            this.button2 = new Button();
            this.dateOt = new DateTimePicker();
            this.dateTo = new DateTimePicker();
            this.checkBox1 = new CheckBox();
            this.toolStrip1 = new ToolStrip();
            this.toolStripLabel1 = new ToolStripLabel();
            this.comboOtc = new ToolStripComboBox();
            this.toolStripLabel2 = new ToolStripLabel();
            this.toolStripLabel3 = new ToolStripLabel();
            this.toolStripLabel4 = new ToolStripLabel();
            this.comboOtc1 = new ComboBox();
            this.toolStrip2 = new ToolStrip();
            this.toolStripLabel6 = new ToolStripLabel();
            this.toolStripLabel7 = new ToolStripLabel();
            this.toolStrip1.SuspendLayout();
            base.SuspendLayout();
            this.button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button1.BackgroundImage = (Image) manager.GetObject("button1.BackgroundImage");
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
            this.button1.Image = pazient_res.about;
            this.button1.ImageAlign = ContentAlignment.MiddleLeft;
            this.button1.Location = new Point(473, 39);
            this.button1.Name = "button1";
            this.button1.Size = new Size(155, 35);
            this.button1.TabIndex = 2;
            this.button1.Text = "Генерирай отчета";
            this.button1.TextAlign = ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.MouseLeave += new EventHandler(this.button1_MouseLeave);
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button1.MouseHover += new EventHandler(this.button1_MouseHover);
            this.statusStrip1.Location = new Point(0, 545);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(768, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            this.webBrowser1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.webBrowser1.Location = new Point(0, 80);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(768, 462);
            this.webBrowser1.TabIndex = 4;
            this.button2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button2.BackgroundImage = (Image) manager.GetObject("button2.BackgroundImage");
            this.button2.FlatStyle = FlatStyle.Flat;
            this.button2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
            this.button2.Image = pazient_res.Printer_2;
            this.button2.ImageAlign = ContentAlignment.MiddleLeft;
            this.button2.Location = new Point(629, 39);
            this.button2.Name = "button2";
            this.button2.Size = new Size(134, 35);
            this.button2.TabIndex = 7;
            this.button2.Text = "Принтирай";
            this.button2.TextAlign = ContentAlignment.MiddleRight;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.MouseLeave += new EventHandler(this.button1_MouseLeave);
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button2.MouseHover += new EventHandler(this.button1_MouseHover);
            this.dateOt.CalendarForeColor = Color.Black;
            this.dateOt.CalendarMonthBackground = Color.White;
            this.dateOt.CalendarTitleBackColor = Color.DodgerBlue;
            this.dateOt.CalendarTitleForeColor = Color.White;
            this.dateOt.CalendarTrailingForeColor = Color.DarkGray;
            this.dateOt.Font = new Font("Times New Roman", 12f, FontStyle.Regular, GraphicsUnit.World);
            this.dateOt.Location = new Point(411, 8);
            this.dateOt.Name = "dateOt";
            this.dateOt.Size = new Size(114, 21);
            this.dateOt.TabIndex = 15;
            this.dateTo.CalendarForeColor = Color.Black;
            this.dateTo.CalendarMonthBackground = Color.White;
            this.dateTo.CalendarTitleBackColor = Color.DodgerBlue;
            this.dateTo.CalendarTitleForeColor = Color.White;
            this.dateTo.CalendarTrailingForeColor = Color.DarkGray;
            this.dateTo.Font = new Font("Times New Roman", 12f, FontStyle.Regular, GraphicsUnit.World);
            this.dateTo.Location = new Point(557, 8);
            this.dateTo.Name = "dateTo";
            this.dateTo.Size = new Size(109, 21);
            this.dateTo.TabIndex = 16;
            this.checkBox1.AutoSize = true;
            this.checkBox1.BackColor = Color.Transparent;
            this.checkBox1.Location = new Point(676, 10);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(84, 17);
            this.checkBox1.TabIndex = 17;
            this.checkBox1.Text = "Без период";
            this.checkBox1.UseVisualStyleBackColor = false;
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackgroundImage = pazient_res.bt_silver;
            this.toolStrip1.BackgroundImageLayout = ImageLayout.Stretch;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripLabel1, this.comboOtc, this.toolStripLabel2, this.toolStripLabel7, this.toolStripLabel6, this.toolStripLabel3, this.toolStripLabel4 });
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(768, 37);
            this.toolStrip1.TabIndex = 57;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStripLabel1.Font = new Font("Tahoma", 8.25f, FontStyle.Bold);
            this.toolStripLabel1.ForeColor = Color.White;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(120, 34);
            this.toolStripLabel1.Text = "Избиране на отчет:";
            this.comboOtc.BackColor = Color.White;
            this.comboOtc.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboOtc.ForeColor = Color.Black;
            this.comboOtc.Name = "comboOtc";
            this.comboOtc.Size = new Size(260, 37);
            this.toolStripLabel2.Font = new Font("Tahoma", 8.25f, FontStyle.Bold);
            this.toolStripLabel2.ForeColor = Color.White;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new Size(24, 34);
            this.toolStripLabel2.Text = "от:";
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new Size(124, 34);
            this.toolStripLabel3.Text = "                                       ";
            this.toolStripLabel4.Font = new Font("Tahoma", 8.25f, FontStyle.Bold);
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new Size(26, 34);
            this.toolStripLabel4.Text = "до:";
            this.comboOtc1.FormattingEnabled = true;
            this.comboOtc1.Location = new Point(557, 96);
            this.comboOtc1.Name = "comboOtc1";
            this.comboOtc1.Size = new Size(121, 21);
            this.comboOtc1.TabIndex = 58;
            this.comboOtc1.Visible = false;
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.BackColor = Color.Silver;
            this.toolStrip2.BackgroundImageLayout = ImageLayout.Stretch;
            this.toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip2.Location = new Point(0, 37);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new Size(768, 40);
            this.toolStrip2.TabIndex = 59;
            this.toolStrip2.Text = "toolStrip2";
            this.toolStripLabel6.Font = new Font("Tahoma", 8.25f, FontStyle.Bold);
            this.toolStripLabel6.ForeColor = Color.White;
            this.toolStripLabel6.Name = "toolStripLabel6";
            this.toolStripLabel6.Size = new Size(26, 34);
            this.toolStripLabel6.Text = "до:";
            this.toolStripLabel7.Name = "toolStripLabel7";
            this.toolStripLabel7.Size = new Size(124, 34);
            this.toolStripLabel7.Text = "                                       ";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.AliceBlue;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            base.ClientSize = new Size(768, 567);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.toolStrip2);
            base.Controls.Add(this.comboOtc1);
            base.Controls.Add(this.checkBox1);
            base.Controls.Add(this.dateTo);
            base.Controls.Add(this.dateOt);
            base.Controls.Add(this.toolStrip1);
            base.Controls.Add(this.webBrowser1);
            base.Controls.Add(this.statusStrip1);
            base.DoubleBuffered = true;
            this.ForeColor = Color.Black;
            base.MinimizeBox = false;
            base.Name = "formUseOtchet";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Използване на отчет от редактор \"Моите отчети\"";
            base.Load += new EventHandler(this.formUseOtchet_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void readOtchet()
        {
            // Filtering by the doctor ID lists only templates made by the current doctor.
            FbDataAdapter adapter = new FbDataAdapter("SELECT ID,NAME FROM OTCHET WHERE ID_LEKAR=@lekar", MainForm.mainConn);
            adapter.SelectCommand.Parameters.AddWithValue("@lekar", splashForm.id_lekar);
            DataTable dataTable = new DataTable();
            try
            {
                // If this read fails, the error is shown and the lists keep whatever rows were
                // added so far.
                adapter.Fill(dataTable);
                int row;
                for (row = 0; row < dataTable.Rows.Count; row++)
                {
                    this.comboOtc.Items.Add(dataTable.Rows[row]["NAME"].ToString());
                    // This list must stay index-aligned with comboOtc. readSpravka maps the chosen
                    // name to its ID by position.
                    this.comboOtc1.Items.Add(dataTable.Rows[row]["ID"].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void readSpravka()
        {
            // The custom format is applied again before reading .Text, because that text goes into
            // both the filter and the title.
            this.dateOt.Format = DateTimePickerFormat.Custom;
            this.dateOt.CustomFormat = MainForm.formatDate;
            this.dateTo.Format = DateTimePickerFormat.Custom;
            this.dateTo.CustomFormat = MainForm.formatDate;
            // Collects the whole page in memory, and the browser receives it only once it is
            // complete.
            TextWriter writer = new StringWriter();
            string otchetId = "";
            string otchetName = "";
            try
            {
                // comboOtc shows the template names and the hidden comboOtc1 holds their IDs in
                // the same order, so one index reads both. With nothing selected, SelectedIndex is
                // -1, the lookup throws and the user is asked to pick a template.
                otchetId = this.comboOtc1.Items[this.comboOtc.SelectedIndex].ToString();
                otchetName = this.comboOtc.Items[this.comboOtc.SelectedIndex].ToString();
            }
            catch
            {
                MessageBox.Show("Изберете отчет!");
                // Returning here leaves the browser showing the previous report, if any.
                return;
            }
            // dateFilter starts with a space and AND so it can be appended straight after any
            // other condition, and empty means no date condition.
            string dateFilter;
            string periodText;
            // With the checkbox ticked, all dates are counted and the title gets no period.
            if (this.checkBox1.Checked)
            {
                dateFilter = "";
                periodText = "";
            }
            else
            {
                // Both bounds are inclusive. The filter compares DATES with the picker text, so
                // that text must be in MainForm.formatDate.
                dateFilter = " AND MANIPUL_PAZIENT.DATES>='" + this.dateOt.Text + "' AND MANIPUL_PAZIENT.DATES<='" + this.dateTo.Text + "' ";
                // Appended to the template name, so the title reads as the name followed by the
                // chosen period.
                periodText = " - от " + this.dateOt.Text + " до " + this.dateTo.Text;
            }
            // 3 means no NZOK filter. It stays 3 when the template row is missing for this doctor
            // or PRILAGANE is not an integer, because Rows[0] or the conversion throws.
            int prilagane = 3;
            // Has no leading space, and relies on the trailing space of the SELECT text it is
            // appended to.
            string nzokFilter = "";
            // A template belongs to the doctor who made it (ID_LEKAR) in either mode, as readOtchet
            // lists it. With srv_rejim 1 only the procedure records below are matched by who
            // performed the work (NAPRAVIL_LEKAR). Sections and their procedures are always
            // matched by ID_LEKAR.
            FbDataAdapter otchetAdapter = new FbDataAdapter("SELECT PRILAGANE FROM OTCHET WHERE ID=@otchet AND ID_LEKAR=@lekar", MainForm.mainConn);
            otchetAdapter.SelectCommand.Parameters.AddWithValue("@otchet", otchetId);
            otchetAdapter.SelectCommand.Parameters.AddWithValue("@lekar", splashForm.id_lekar);
            DataTable otchetTable = new DataTable();
            try
            {
                otchetAdapter.Fill(otchetTable);
                // Only the first returned row is read.
                prilagane = Convert.ToInt32(otchetTable.Rows[0]["PRILAGANE"].ToString());
                // 1 keeps only NZOK patients and 2 only non-NZOK patients. The filter text is
                // appended straight into the procedure query.
                if (prilagane == 1)
                {
                    nzokFilter = "AND PAZIENT.IS_NZOK=1";
                }
                if (prilagane == 2)
                {
                    nzokFilter = "AND PAZIENT.IS_NZOK=0";
                }
                // Any value other than 1 or 2 leaves nzokFilter empty, so this branch only
                // restates the default.
                if (prilagane == 3)
                {
                    nzokFilter = "";
                }
            }
            catch
            {
                // nzokFilter is still empty here, because it is assigned only after the conversion
                // succeeds.
                prilagane = 3;
            }
            // The title and header row go first, so every later row falls under the six column
            // headings.
            writer.WriteLine(this.getTop(otchetName + periodText));
            // Grand totals run across all sections and are printed once after the last one.
            double allSuma = 0.0;
            double allBroi = 0.0;
            // There is no ORDER BY, so sections appear in whatever order the database returns
            // them.
            FbDataAdapter tochkaAdapter = new FbDataAdapter("SELECT * FROM OTCHET_TOCHKA WHERE ID_OTCHET=@otchet AND ID_LEKAR=@lekar", MainForm.mainConn);
            tochkaAdapter.SelectCommand.Parameters.AddWithValue("@otchet", otchetId);
            tochkaAdapter.SelectCommand.Parameters.AddWithValue("@lekar", splashForm.id_lekar);
            DataTable tochkaTable = new DataTable();
            // Unlike the reads above, failures from here on are not caught, and no page is shown.
            tochkaAdapter.Fill(tochkaTable);
            for (int tochkaRow = 0; tochkaRow < tochkaTable.Rows.Count; tochkaRow++)
            {
                double tochkaSuma = 0.0;
                int tochkaBroi = 0;
                writer.WriteLine(this.genTochka(tochkaTable.Rows[tochkaRow]["KOD"].ToString(), tochkaTable.Rows[tochkaRow]["NAME"].ToString()));
                // ID_UNI joins the section to its procedures through OTCHET_DEINOST.ID_TOCHKA. KOD
                // and NAME are only displayed.
                string tochkaId = tochkaTable.Rows[tochkaRow]["ID_UNI"].ToString();
                // The join with MANIPUL is an inner one, so a template procedure with no MANIPUL
                // row produces no report row at all.
                FbDataAdapter deinostAdapter = new FbDataAdapter("SELECT MANIPUL.ZENA AS ZENA, MANIPUL.ZENA_NZOK AS ZENA_NZOK, MANIPUL.ZENA_FROM_NZOK AS ZENA_FROM_NZOK, OTCHET_DEINOST.NZOK_PAY AS NZOK_PAY, OTCHET_DEINOST.ID_DEINOST AS ID_DEINOST, MANIPUL.NAME AS NAME, MANIPUL.KOD AS KOD, MANIPUL.KOEF AS KOEF FROM OTCHET_DEINOST, MANIPUL WHERE OTCHET_DEINOST.ID_OTCHET=@otchet AND OTCHET_DEINOST.ID_TOCHKA=@tochka AND OTCHET_DEINOST.ID_LEKAR=@lekar AND OTCHET_DEINOST.ID_DEINOST=MANIPUL.ID", MainForm.mainConn);
                deinostAdapter.SelectCommand.Parameters.AddWithValue("@otchet", otchetId);
                deinostAdapter.SelectCommand.Parameters.AddWithValue("@tochka", tochkaId);
                deinostAdapter.SelectCommand.Parameters.AddWithValue("@lekar", splashForm.id_lekar);
                DataTable table = new DataTable();
                deinostAdapter.Fill(table);
                for (int deinostRow = 0; deinostRow < table.Rows.Count; deinostRow++)
                {
                    string kod = table.Rows[deinostRow]["KOD"].ToString();
                    string koefText = table.Rows[deinostRow]["KOEF"].ToString();
                    int koef;
                    try
                    {
                        koef = Convert.ToInt32(koefText);
                    }
                    catch
                    {
                        koef = 0;
                    }
                    string idDeinost = table.Rows[deinostRow]["ID_DEINOST"].ToString();
                    string name = table.Rows[deinostRow]["NAME"].ToString();
                    // Kept as text and compared below with exact string literals, so only "0",
                    // "1", "2" or "3" select a price rule.
                    string nzokPay = table.Rows[deinostRow]["NZOK_PAY"].ToString();
                    // Prices go through string conversion in the current culture. An empty value
                    // from a NULL column counts as 0.
                    double.TryParse(table.Rows[deinostRow]["ZENA"].ToString(), out double zena);
                    double.TryParse(table.Rows[deinostRow]["ZENA_NZOK"].ToString(), out double zenaNzok);
                    double.TryParse(table.Rows[deinostRow]["ZENA_FROM_NZOK"].ToString(), out double zenaFromNzok);
                    double suma = 0.0;
                    string selectString = "";
                    // Both queries append the NZOK and date filters the same way and differ only
                    // in which doctor column is matched.
                    if (MainForm.srv_rejim != 1)
                    {
                        selectString = "SELECT MANIPUL_PAZIENT.ZENA FROM MANIPUL_PAZIENT,PAZIENT WHERE MANIPUL_PAZIENT.ID_LEKAR=@lekar AND MANIPUL_PAZIENT.ID_MANIPUL=@manipul AND PAZIENT.ID=MANIPUL_PAZIENT.ID_PAZIENT " + nzokFilter + dateFilter;
                    }
                    else
                    {
                        selectString = "SELECT MANIPUL_PAZIENT.ZENA FROM MANIPUL_PAZIENT,PAZIENT WHERE MANIPUL_PAZIENT.NAPRAVIL_LEKAR=@lekar AND MANIPUL_PAZIENT.ID_MANIPUL=@manipul AND PAZIENT.ID=MANIPUL_PAZIENT.ID_PAZIENT " + nzokFilter + dateFilter;
                    }
                    FbDataAdapter manipulAdapter = new FbDataAdapter(selectString, MainForm.mainConn);
                    // Binds to ID_LEKAR or NAPRAVIL_LEKAR depending on which query text was chosen
                    // above.
                    manipulAdapter.SelectCommand.Parameters.AddWithValue("@lekar", splashForm.id_lekar);
                    manipulAdapter.SelectCommand.Parameters.AddWithValue("@manipul", idDeinost);
                    DataTable table2 = new DataTable();
                    // One row per performed record. Every rule uses the row count, and only rule
                    // "0" reads the ZENA values.
                    manipulAdapter.Fill(table2);
                    // The coefficient column shows the total for the section, not the unit value.
                    // For example, KOEF 2 with 5 matching records gives 10. A KOEF that is not an
                    // integer counts as 0.
                    koef *= table2.Rows.Count;
                    // NZOK_PAY picks the price rule. With "0" the recorded price of each performed
                    // procedure is summed and no unit price is shown. With "1", "2" or "3" a fixed
                    // price (ZENA_NZOK, ZENA_FROM_NZOK or ZENA) is multiplied by the count. For
                    // example, 3 records at 12.50 give 37.50. Any other value writes no row, yet
                    // its count still adds to the section total with a sum of 0.
                    if (nzokPay == "0")
                    {
                        for (int manipulRow = 0; manipulRow < table2.Rows.Count; manipulRow++)
                        {
                            suma += Convert.ToDouble(table2.Rows[manipulRow]["ZENA"].ToString());
                        }
                        // Because the total comes from each record's own price, the unit-price
                        // column shows "--".
                        writer.WriteLine(this.genDeinost(name, table2.Rows.Count.ToString(), "--", suma.ToString("F2"), kod, koef.ToString()));
                    }
                    if (nzokPay == "1")
                    {
                        suma = zenaNzok * table2.Rows.Count;
                        // F2 formats with the current culture, so the decimal separator follows
                        // the machine's settings.
                        writer.WriteLine(this.genDeinost(name, table2.Rows.Count.ToString(), zenaNzok.ToString("F2"), suma.ToString("F2"), kod, koef.ToString()));
                    }
                    if (nzokPay == "2")
                    {
                        suma = zenaFromNzok * table2.Rows.Count;
                        writer.WriteLine(this.genDeinost(name, table2.Rows.Count.ToString(), zenaFromNzok.ToString("F2"), suma.ToString("F2"), kod, koef.ToString()));
                    }
                    if (nzokPay == "3")
                    {
                        suma = zena * table2.Rows.Count;
                        writer.WriteLine(this.genDeinost(name, table2.Rows.Count.ToString(), zena.ToString("F2"), suma.ToString("F2"), kod, koef.ToString()));
                    }
                    // Section totals accumulate per procedure and are reset for each section.
                    tochkaSuma += suma;
                    // The count is added whether or not a row was written for this procedure.
                    tochkaBroi += table2.Rows.Count;
                }
                // Written even for a section with no procedures, showing 0 and 0.00.
                writer.WriteLine(this.genAllTohka(tochkaBroi.ToString(), tochkaSuma.ToString("F2")));
                // The grand total is the sum of the section totals. Counts stay whole numbers, so
                // allBroi prints with no decimals.
                allSuma += tochkaSuma;
                allBroi += tochkaBroi;
            }
            // With no sections the report holds only the header and this row, showing 0 and 0.00.
            writer.WriteLine(this.genAll(allBroi.ToString(), allSuma.ToString("F2")));
            writer.WriteLine(this.getBottom());
            // This replaces the whole page. Printing uses whatever was generated last.
            this.webBrowser1.DocumentText = writer.ToString();
            // Disposed only after its text has been handed to the browser.
            writer.Dispose();
        }
    }
}
