/*
 * Loads one practitioner's address for the unfavourable-conditions practice from the USERS row
 * whose ID is splashForm.id_lekar, and saves it back to that row. The Load event, wired in
 * InitializeComponent, copies eleven NEBLAG_ columns into eleven text boxes. The save button sends
 * all eleven boxes back in one UPDATE through dentistLib.execSQL. Both the read and the write
 * depend on splashForm.id_lekar being set before the form opens.
 */
namespace Dentist
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using FirebirdSql.Data.FirebirdClient;

    public class formLekarAddresNeblag : Form
    {
        private Button button24;
        private Button button25;
        /// <summary>
        /// The MaxLength values set in InitializeComponent limit what these boxes accept; for
        /// example, txtApp takes at most 5 characters and txtRegNo at most 10.
        /// </summary>
        public TextBox txtApp;
        private Label label22;
        public TextBox txtEt;
        private Label label21;
        public TextBox txtVh;
        private Label label20;
        public TextBox txtBl;
        private Label label18;
        public TextBox txtJk;
        private Label label19;
        public TextBox txtNumb;
        private Label label17;
        public TextBox txtStreet;
        private Label label16;
        public TextBox txtObshtina;
        private Label label15;
        public TextBox txtOblast;
        private Label label14;
        public TextBox txtSity;
        private Label label2;
        private Label label1;
        public TextBox txtRegNo;
        private Label label3;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent never assigns components, so it stays null here and only the base
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(formLekarAddresNeblag));
            this.txtApp = new TextBox();
            this.label22 = new Label();
            this.txtEt = new TextBox();
            this.label21 = new Label();
            this.txtVh = new TextBox();
            this.label20 = new Label();
            this.txtBl = new TextBox();
            this.label18 = new Label();
            this.txtJk = new TextBox();
            this.label19 = new Label();
            this.txtNumb = new TextBox();
            this.label17 = new Label();
            this.txtStreet = new TextBox();
            this.label16 = new Label();
            this.txtObshtina = new TextBox();
            this.label15 = new Label();
            this.txtOblast = new TextBox();
            this.label14 = new Label();
            this.txtSity = new TextBox();
            this.label2 = new Label();
            this.button24 = new Button();
            this.button25 = new Button();
            this.label1 = new Label();
            this.txtRegNo = new TextBox();
            this.label3 = new Label();
            base.SuspendLayout();
            this.txtApp.BackColor = Color.White;
            this.txtApp.BorderStyle = BorderStyle.FixedSingle;
            this.txtApp.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtApp.ForeColor = Color.DodgerBlue;
            this.txtApp.Location = new Point(152, 260);
            this.txtApp.MaxLength = 5;
            this.txtApp.Name = "txtApp";
            this.txtApp.Size = new Size(56, 21);
            this.txtApp.TabIndex = 340;
            this.label22.BackColor = Color.Transparent;
            this.label22.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label22.ForeColor = Color.Black;
            this.label22.Location = new Point(150, 240);
            this.label22.Name = "label22";
            this.label22.Size = new Size(58, 23);
            this.label22.TabIndex = 350;
            this.label22.Text = "Ап:";
            this.txtEt.BackColor = Color.White;
            this.txtEt.BorderStyle = BorderStyle.FixedSingle;
            this.txtEt.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtEt.ForeColor = Color.DodgerBlue;
            this.txtEt.Location = new Point(88, 260);
            this.txtEt.MaxLength = 3;
            this.txtEt.Name = "txtEt";
            this.txtEt.Size = new Size(56, 21);
            this.txtEt.TabIndex = 339;
            this.label21.BackColor = Color.Transparent;
            this.label21.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label21.ForeColor = Color.Black;
            this.label21.Location = new Point(86, 240);
            this.label21.Name = "label21";
            this.label21.Size = new Size(58, 23);
            this.label21.TabIndex = 349;
            this.label21.Text = "Ет:";
            this.txtVh.BackColor = Color.White;
            this.txtVh.BorderStyle = BorderStyle.FixedSingle;
            this.txtVh.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtVh.ForeColor = Color.DodgerBlue;
            this.txtVh.Location = new Point(25, 260);
            this.txtVh.MaxLength = 3;
            this.txtVh.Name = "txtVh";
            this.txtVh.Size = new Size(56, 21);
            this.txtVh.TabIndex = 338;
            this.label20.BackColor = Color.Transparent;
            this.label20.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label20.ForeColor = Color.Black;
            this.label20.Location = new Point(23, 241);
            this.label20.Name = "label20";
            this.label20.Size = new Size(58, 23);
            this.label20.TabIndex = 348;
            this.label20.Text = "Вх:";
            this.txtBl.BackColor = Color.White;
            this.txtBl.BorderStyle = BorderStyle.FixedSingle;
            this.txtBl.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtBl.ForeColor = Color.DodgerBlue;
            this.txtBl.Location = new Point(181, 215);
            this.txtBl.MaxLength = 5;
            this.txtBl.Name = "txtBl";
            this.txtBl.Size = new Size(56, 21);
            this.txtBl.TabIndex = 337;
            this.label18.BackColor = Color.Transparent;
            this.label18.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label18.ForeColor = Color.Black;
            this.label18.Location = new Point(179, 196);
            this.label18.Name = "label18";
            this.label18.Size = new Size(58, 23);
            this.label18.TabIndex = 347;
            this.label18.Text = "Бл.";
            this.txtJk.BackColor = Color.White;
            this.txtJk.BorderStyle = BorderStyle.FixedSingle;
            this.txtJk.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtJk.ForeColor = Color.DodgerBlue;
            this.txtJk.Location = new Point(26, 215);
            this.txtJk.MaxLength = 30;
            this.txtJk.Name = "txtJk";
            this.txtJk.Size = new Size(145, 21);
            this.txtJk.TabIndex = 336;
            this.label19.BackColor = Color.Transparent;
            this.label19.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label19.ForeColor = Color.Black;
            this.label19.Location = new Point(24, 197);
            this.label19.Name = "label19";
            this.label19.Size = new Size(100, 23);
            this.label19.TabIndex = 346;
            this.label19.Text = "Ж.к.";
            this.txtNumb.BackColor = Color.White;
            this.txtNumb.BorderStyle = BorderStyle.FixedSingle;
            this.txtNumb.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtNumb.ForeColor = Color.DodgerBlue;
            this.txtNumb.Location = new Point(195, 170);
            this.txtNumb.MaxLength = 5;
            this.txtNumb.Name = "txtNumb";
            this.txtNumb.Size = new Size(60, 21);
            this.txtNumb.TabIndex = 335;
            this.label17.BackColor = Color.Transparent;
            this.label17.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label17.ForeColor = Color.Black;
            this.label17.Location = new Point(193, 151);
            this.label17.Name = "label17";
            this.label17.Size = new Size(62, 23);
            this.label17.TabIndex = 345;
            this.label17.Text = "No:";
            this.txtStreet.BackColor = Color.White;
            this.txtStreet.BorderStyle = BorderStyle.FixedSingle;
            this.txtStreet.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtStreet.ForeColor = Color.DodgerBlue;
            this.txtStreet.Location = new Point(25, 170);
            this.txtStreet.MaxLength = 30;
            this.txtStreet.Name = "txtStreet";
            this.txtStreet.Size = new Size(165, 21);
            this.txtStreet.TabIndex = 334;
            this.label16.BackColor = Color.Transparent;
            this.label16.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label16.ForeColor = Color.Black;
            this.label16.Location = new Point(23, 151);
            this.label16.Name = "label16";
            this.label16.Size = new Size(100, 23);
            this.label16.TabIndex = 344;
            this.label16.Text = "Улица:";
            this.txtObshtina.BackColor = Color.White;
            this.txtObshtina.BorderStyle = BorderStyle.FixedSingle;
            this.txtObshtina.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtObshtina.ForeColor = Color.DodgerBlue;
            this.txtObshtina.Location = new Point(151, 80);
            this.txtObshtina.MaxLength = 30;
            this.txtObshtina.Name = "txtObshtina";
            this.txtObshtina.Size = new Size(121, 21);
            this.txtObshtina.TabIndex = 332;
            this.label15.BackColor = Color.Transparent;
            this.label15.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label15.ForeColor = Color.Black;
            this.label15.Location = new Point(149, 61);
            this.label15.Name = "label15";
            this.label15.Size = new Size(100, 23);
            this.label15.TabIndex = 343;
            this.label15.Text = "Община:";
            this.txtOblast.BackColor = Color.White;
            this.txtOblast.BorderStyle = BorderStyle.FixedSingle;
            this.txtOblast.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtOblast.ForeColor = Color.DodgerBlue;
            this.txtOblast.Location = new Point(26, 80);
            this.txtOblast.MaxLength = 30;
            this.txtOblast.Name = "txtOblast";
            this.txtOblast.Size = new Size(118, 21);
            this.txtOblast.TabIndex = 331;
            this.label14.BackColor = Color.Transparent;
            this.label14.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label14.ForeColor = Color.Black;
            this.label14.Location = new Point(24, 61);
            this.label14.Name = "label14";
            this.label14.Size = new Size(100, 23);
            this.label14.TabIndex = 342;
            this.label14.Text = "Област:";
            this.txtSity.BackColor = Color.White;
            this.txtSity.BorderStyle = BorderStyle.FixedSingle;
            this.txtSity.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtSity.ForeColor = Color.DodgerBlue;
            this.txtSity.Location = new Point(25, 125);
            this.txtSity.MaxLength = 20;
            this.txtSity.Name = "txtSity";
            this.txtSity.Size = new Size(173, 21);
            this.txtSity.TabIndex = 333;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label2.ForeColor = Color.Black;
            this.label2.Location = new Point(23, 106);
            this.label2.Name = "label2";
            this.label2.Size = new Size(100, 23);
            this.label2.TabIndex = 341;
            this.label2.Text = "Град/Село:";
            this.button24.BackColor = Color.GhostWhite;
            this.button24.BackgroundImage = (Image) manager.GetObject("button24.BackgroundImage");
            this.button24.FlatStyle = FlatStyle.Flat;
            this.button24.ForeColor = Color.White;
            this.button24.Image = (Image) manager.GetObject("button24.Image");
            this.button24.ImageAlign = ContentAlignment.MiddleLeft;
            this.button24.Location = new Point(215, 328);
            this.button24.Name = "button24";
            this.button24.Size = new Size(84, 27);
            this.button24.TabIndex = 352;
            this.button24.Text = "    Затвори";
            this.button24.UseVisualStyleBackColor = false;
            this.button24.Click += new EventHandler(this.button24_Click);
            this.button25.BackColor = Color.GhostWhite;
            this.button25.BackgroundImage = (Image) manager.GetObject("button25.BackgroundImage");
            this.button25.FlatStyle = FlatStyle.Flat;
            this.button25.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.button25.ForeColor = Color.White;
            this.button25.Image = (Image) manager.GetObject("button25.Image");
            this.button25.ImageAlign = ContentAlignment.MiddleLeft;
            this.button25.Location = new Point(65, 328);
            this.button25.Name = "button25";
            this.button25.Size = new Size(150, 27);
            this.button25.TabIndex = 351;
            this.button25.Text = "    Запиши";
            this.button25.UseVisualStyleBackColor = false;
            this.button25.Click += new EventHandler(this.button25_Click);
            this.label1.Location = new Point(12, 292);
            this.label1.Name = "label1";
            this.label1.Size = new Size(279, 29);
            this.label1.TabIndex = 353;
            this.label1.Text = "Тези данни се използват в спецификацията за неблагоприятни условия";
            this.txtRegNo.BackColor = Color.White;
            this.txtRegNo.BorderStyle = BorderStyle.FixedSingle;
            this.txtRegNo.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtRegNo.ForeColor = Color.DodgerBlue;
            this.txtRegNo.Location = new Point(26, 24);
            this.txtRegNo.MaxLength = 10;
            this.txtRegNo.Name = "txtRegNo";
            this.txtRegNo.Size = new Size(246, 21);
            this.txtRegNo.TabIndex = 330;
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label3.ForeColor = Color.Black;
            this.label3.Location = new Point(24, 5);
            this.label3.Name = "label3";
            this.label3.Size = new Size(248, 23);
            this.label3.TabIndex = 355;
            this.label3.Text = "Рег. номер на лечебното заведение:";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.PapayaWhip;
            base.ClientSize = new Size(303, 358);
            base.Controls.Add(this.txtRegNo);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.button24);
            base.Controls.Add(this.button25);
            base.Controls.Add(this.txtApp);
            base.Controls.Add(this.label22);
            base.Controls.Add(this.txtEt);
            base.Controls.Add(this.label21);
            base.Controls.Add(this.txtVh);
            base.Controls.Add(this.label20);
            base.Controls.Add(this.txtBl);
            base.Controls.Add(this.label18);
            base.Controls.Add(this.txtJk);
            base.Controls.Add(this.label19);
            base.Controls.Add(this.txtNumb);
            base.Controls.Add(this.label17);
            base.Controls.Add(this.txtStreet);
            base.Controls.Add(this.label16);
            base.Controls.Add(this.txtObshtina);
            base.Controls.Add(this.label15);
            base.Controls.Add(this.txtOblast);
            base.Controls.Add(this.label14);
            base.Controls.Add(this.txtSity);
            base.Controls.Add(this.label2);
            this.ForeColor = Color.Black;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "formLekarAddresNeblag";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Адрес за неблагоприятна практика";
            base.Load += new EventHandler(this.formLekarAddresNeblag_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public formLekarAddresNeblag()
        {
            this.components = null;
            // This call must come before Load fires, because it creates the boxes the load handler
            // fills and it attaches that handler.
            this.InitializeComponent();
        }

        /// <summary>
        /// Doubling each apostrophe keeps a typed value such as a street name inside its quoted SQL
        /// literal. A null value becomes an empty string, so a cleared box is saved as '' and never
        /// as NULL.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return (value == null) ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Closes the window without writing anything, so any edits typed since loading are
        /// dropped.
        /// </summary>
        private void button24_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button25_Click(object sender, EventArgs e)
        {
            string sqlText = "";
            // All eleven columns are rewritten on every save, so a blank box clears its stored
            // value.
            sqlText = "UPDATE USERS SET  NEBLAG_OBLAST='" + EscapeSql(this.txtOblast.Text) + "',NEBLAG_OBSHTINA='" + EscapeSql(this.txtObshtina.Text) + "',NEBLAG_STREET='" + EscapeSql(this.txtStreet.Text) + "',NEBLAG_NUMB='" + EscapeSql(this.txtNumb.Text) + "',NEBLAG_JK='" + EscapeSql(this.txtJk.Text) + "',NEBLAG_BL='" + EscapeSql(this.txtBl.Text) + "',NEBLAG_VH='" + EscapeSql(this.txtVh.Text) + "',NEBLAG_ET='" + EscapeSql(this.txtEt.Text) + "',NEBLAG_APP='" + EscapeSql(this.txtApp.Text) + "',NEBLAG_REGNO='" + EscapeSql(this.txtRegNo.Text) + "',NEBLAG_SITY='" + EscapeSql(this.txtSity.Text) + "' WHERE ID=" + splashForm.id_lekar;
            // Only a result of 1 confirms and closes the window. Any other result leaves it open
            // with the typed values kept, so the user can retry.
            if (dentistLib.execSQL(sqlText, "Грешка при въвеждането на данните! Опитайте отново!") == 1)
            {
                MessageBox.Show("Данните са въведени!");
                this.Close();
            }
        }

        /// <summary>
        /// Reads the whole row with SELECT *, but copies only the NEBLAG_ columns into the boxes.
        /// </summary>
        private void formLekarAddresNeblag_Load(object sender, EventArgs e)
        {
            DataTable dataTable = new DataTable();
            FbDataAdapter adapter = new FbDataAdapter("SELECT * FROM USERS WHERE ID=" + splashForm.id_lekar, MainForm.mainConn);
            // Fill runs outside the try block, so a query or connection failure is not swallowed
            // by the empty catch and escapes this handler.
            adapter.Fill(dataTable);
            try
            {
                // With no row for this practitioner, Rows[0] throws and the empty catch leaves
                // every box blank.
                DataRow row = dataTable.Rows[0];
                // DataRow column lookup ignores case, so "NEBLAG_sity" finds the NEBLAG_SITY
                // column. A NULL value's ToString() gives an empty string.
                this.txtSity.Text = row["NEBLAG_sity"].ToString();
                this.txtOblast.Text = row["NEBLAG_oblast"].ToString();
                this.txtObshtina.Text = row["NEBLAG_OBSHTINA"].ToString();
                this.txtStreet.Text = row["NEBLAG_STREET"].ToString();
                this.txtNumb.Text = row["NEBLAG_NUMB"].ToString();
                this.txtJk.Text = row["NEBLAG_JK"].ToString();
                this.txtBl.Text = row["NEBLAG_BL"].ToString();
                this.txtVh.Text = row["NEBLAG_VH"].ToString();
                this.txtEt.Text = row["NEBLAG_ET"].ToString();
                this.txtApp.Text = row["NEBLAG_APP"].ToString();
                this.txtRegNo.Text = row["NEBLAG_REGNO"].ToString();
            }
            catch { }
            // The adapter and table are only needed while copying the values into the boxes, so
            // they are released here.
            adapter.Dispose();
            dataTable.Dispose();
        }
    }
}
