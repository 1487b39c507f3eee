/*
 * Shows a dialog that enters or edits one numbered slip row in the AMB_BL_6 table of the Firebird
 * database. The caller sets is_update and the id fields before showing it. On load the form fills
 * the type list from KOD_TIPS_BL and, in insert mode, proposes the next number from the doctor's
 * DOCSBROI counter row. Four picker buttons copy a diagnosis code from a modal dialog into their
 * own box. Saving checks the required fields, writes through execParamSQL, advances the counter
 * after a successful insert, and closes only when exactly one row was affected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
namespace Dentist
{
	public class formBlank6 : Form
	{
		private System.ComponentModel.IContainer components = null;

		public DateTimePicker dateTimePicker1;

		private Label label2;

		public TextBox blank_n;

		private Label label1;

		private GroupBox groupBox1;

		private Label label6;

		private Label label3;

		private Label label5;

		private Label label4;

		private Button button5;

		private Button button6;

		private Button button1;

		private Button button22;

		public TextBox mkb4;

		private Label label8;

		public TextBox mkb3;

		public TextBox mkb2;

		private Label label7;

		public TextBox mkb1;

		public TextBox txtTip;

		public ComboBox comboBox2;

		private Label label13;

		private GroupBox groupBox2;

		private Label label14;

		public TextBox simp5;

		private Label label12;

		public TextBox simp4;

		private Label label11;

		public TextBox simp3;

		private Label label9;

		public TextBox simp2;

		private Label label10;

		public TextBox simp1;

		public ComboBox hiden_tip;

		/// <summary>
		/// Mode switch for load and save. Only "insert" and "update" trigger any database work; any
		/// other value shows the form but saves nothing.
		/// </summary>
		public string is_update = "insert";

		public string id_lekar = "";

		public string id_pazient = "";

		public string id_amb = "";

		/// <summary>
		/// Written to the years column on insert, and used as part of the row key on update.
		/// </summary>
		public string years = "";

		public string napravlenie_nomer = "";

		private Button button3;

		private Button button44;

		public formBlank6()
		{
			InitializeComponent();
		}

		/// <summary>
		/// InitializeComponent never assigns components, so only the base disposal does work here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. blank_n and txtTip are read-only, so only code changes them.
		/// hiden_tip is invisible and serves only as a code list that runs parallel to comboBox2.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formBlank6));
			this.dateTimePicker1 = new DateTimePicker();
			this.label2 = new Label();
			this.blank_n = new TextBox();
			this.label1 = new Label();
			this.groupBox1 = new GroupBox();
			this.label6 = new Label();
			this.label3 = new Label();
			this.label5 = new Label();
			this.label4 = new Label();
			this.button5 = new Button();
			this.button6 = new Button();
			this.button1 = new Button();
			this.button22 = new Button();
			this.mkb4 = new TextBox();
			this.label8 = new Label();
			this.mkb3 = new TextBox();
			this.mkb2 = new TextBox();
			this.label7 = new Label();
			this.mkb1 = new TextBox();
			this.txtTip = new TextBox();
			this.comboBox2 = new ComboBox();
			this.label13 = new Label();
			this.groupBox2 = new GroupBox();
			this.label14 = new Label();
			this.simp5 = new TextBox();
			this.label12 = new Label();
			this.simp4 = new TextBox();
			this.label11 = new Label();
			this.simp3 = new TextBox();
			this.label9 = new Label();
			this.simp2 = new TextBox();
			this.label10 = new Label();
			this.simp1 = new TextBox();
			this.hiden_tip = new ComboBox();
			this.button3 = new Button();
			this.button44 = new Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.CustomFormat = "dd.MM.yyyy";
			this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
			this.dateTimePicker1.Location = new Point(332, 42);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new Size(100, 20);
			this.dateTimePicker1.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = Color.Transparent;
			this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label2.Location = new Point(285, 46);
			this.label2.Name = "label2";
			this.label2.Size = new Size(41, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Дата:";
			// 
			// blank_n
			// 
			this.blank_n.BackColor = Color.Gainsboro;
			this.blank_n.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.blank_n.ForeColor = Color.Black;
			this.blank_n.Location = new Point(332, 12);
			this.blank_n.MaxLength = 6;
			this.blank_n.Name = "blank_n";
			this.blank_n.ReadOnly = true;
			this.blank_n.Size = new Size(100, 26);
			this.blank_n.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = Color.Transparent;
			this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new Point(223, 20);
			this.label1.Name = "label1";
			this.label1.Size = new Size(103, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Талон за МЕ №:";
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = Color.Transparent;
			this.groupBox1.BackgroundImageLayout = ImageLayout.Stretch;
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.button5);
			this.groupBox1.Controls.Add(this.button6);
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.button22);
			this.groupBox1.Controls.Add(this.mkb4);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.mkb3);
			this.groupBox1.Controls.Add(this.mkb2);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.mkb1);
			this.groupBox1.Location = new Point(12, 123);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(420, 139);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Диагнози";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.BackColor = Color.Transparent;
			this.label6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label6.Location = new Point(6, 107);
			this.label6.Name = "label6";
			this.label6.Size = new Size(182, 13);
			this.label6.TabIndex = 29;
			this.label6.Text = "Придружаващи заболявания:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = Color.Transparent;
			this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label3.Location = new Point(67, 53);
			this.label3.Name = "label3";
			this.label3.Size = new Size(121, 13);
			this.label3.TabIndex = 28;
			this.label3.Text = "Основна диагноза:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = Color.Transparent;
			this.label5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label5.Location = new Point(350, 82);
			this.label5.Name = "label5";
			this.label5.Size = new Size(63, 13);
			this.label5.TabIndex = 27;
			this.label5.Text = "Код МКБ:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = Color.Transparent;
			this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label4.Location = new Point(350, 28);
			this.label4.Name = "label4";
			this.label4.Size = new Size(63, 13);
			this.label4.TabIndex = 26;
			this.label4.Text = "Код МКБ:";
			// 
			// button5
			// 
			this.button5.BackColor = Color.LightSkyBlue;
			this.button5.FlatStyle = FlatStyle.Flat;
			this.button5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.button5.ForeColor = Color.DarkGray;
			this.button5.Image = pazient_res.Document_Add;
			this.button5.Location = new Point(306, 102);
			this.button5.Name = "button5";
			this.button5.Size = new Size(41, 20);
			this.button5.TabIndex = 24;
			this.button5.TextAlign = ContentAlignment.TopCenter;
			this.button5.UseVisualStyleBackColor = false;
			this.button5.Click += new EventHandler(this.button5_Click);
			// 
			// button6
			// 
			this.button6.BackColor = Color.LightSkyBlue;
			this.button6.FlatStyle = FlatStyle.Flat;
			this.button6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.button6.ForeColor = Color.DarkGray;
			this.button6.Image = pazient_res.Document_Add;
			this.button6.Location = new Point(306, 48);
			this.button6.Name = "button6";
			this.button6.Size = new Size(41, 20);
			this.button6.TabIndex = 23;
			this.button6.TextAlign = ContentAlignment.TopCenter;
			this.button6.UseVisualStyleBackColor = false;
			this.button6.Click += new EventHandler(this.button6_Click);
			// 
			// button1
			// 
			this.button1.BackColor = Color.LightSkyBlue;
			this.button1.FlatStyle = FlatStyle.Flat;
			this.button1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.button1.ForeColor = Color.DarkGray;
			this.button1.Image = pazient_res.Document_Add;
			this.button1.Location = new Point(194, 102);
			this.button1.Name = "button1";
			this.button1.Size = new Size(41, 20);
			this.button1.TabIndex = 21;
			this.button1.TextAlign = ContentAlignment.TopCenter;
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// button22
			// 
			this.button22.BackColor = Color.LightSkyBlue;
			this.button22.FlatStyle = FlatStyle.Flat;
			this.button22.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.button22.ForeColor = Color.DarkGray;
			this.button22.Image = pazient_res.Document_Add;
			this.button22.Location = new Point(194, 48);
			this.button22.Name = "button22";
			this.button22.Size = new Size(41, 20);
			this.button22.TabIndex = 20;
			this.button22.TextAlign = ContentAlignment.TopCenter;
			this.button22.UseVisualStyleBackColor = false;
			this.button22.Click += new EventHandler(this.button22_Click);
			// 
			// mkb4
			// 
			this.mkb4.BackColor = Color.White;
			this.mkb4.ForeColor = Color.Black;
			this.mkb4.Location = new Point(353, 102);
			this.mkb4.MaxLength = 9;
			this.mkb4.Name = "mkb4";
			this.mkb4.Size = new Size(60, 20);
			this.mkb4.TabIndex = 15;
			this.mkb4.KeyPress += new KeyPressEventHandler(this.mkb1_KeyPress);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.BackColor = Color.Transparent;
			this.label8.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label8.Location = new Point(238, 82);
			this.label8.Name = "label8";
			this.label8.Size = new Size(63, 13);
			this.label8.TabIndex = 14;
			this.label8.Text = "Код МКБ:";
			// 
			// mkb3
			// 
			this.mkb3.BackColor = Color.White;
			this.mkb3.ForeColor = Color.Black;
			this.mkb3.Location = new Point(241, 102);
			this.mkb3.MaxLength = 9;
			this.mkb3.Name = "mkb3";
			this.mkb3.Size = new Size(60, 20);
			this.mkb3.TabIndex = 13;
			this.mkb3.KeyPress += new KeyPressEventHandler(this.mkb1_KeyPress);
			// 
			// mkb2
			// 
			this.mkb2.BackColor = Color.White;
			this.mkb2.ForeColor = Color.Black;
			this.mkb2.Location = new Point(353, 48);
			this.mkb2.MaxLength = 9;
			this.mkb2.Name = "mkb2";
			this.mkb2.Size = new Size(60, 20);
			this.mkb2.TabIndex = 11;
			this.mkb2.KeyPress += new KeyPressEventHandler(this.mkb1_KeyPress);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.BackColor = Color.Transparent;
			this.label7.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label7.Location = new Point(238, 28);
			this.label7.Name = "label7";
			this.label7.Size = new Size(63, 13);
			this.label7.TabIndex = 10;
			this.label7.Text = "Код МКБ:";
			// 
			// mkb1
			// 
			this.mkb1.BackColor = Color.Cornsilk;
			this.mkb1.ForeColor = Color.Black;
			this.mkb1.Location = new Point(241, 48);
			this.mkb1.MaxLength = 9;
			this.mkb1.Name = "mkb1";
			this.mkb1.Size = new Size(60, 20);
			this.mkb1.TabIndex = 9;
			this.mkb1.KeyPress += new KeyPressEventHandler(this.mkb1_KeyPress);
			// 
			// txtTip
			// 
			this.txtTip.BackColor = Color.Cornsilk;
			this.txtTip.ForeColor = Color.Black;
			this.txtTip.Location = new Point(303, 96);
			this.txtTip.MaxLength = 4;
			this.txtTip.Name = "txtTip";
			this.txtTip.ReadOnly = true;
			this.txtTip.Size = new Size(43, 20);
			this.txtTip.TabIndex = 259;
			// 
			// comboBox2
			// 
			this.comboBox2.BackColor = Color.Cornsilk;
			this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox2.ForeColor = Color.Black;
			this.comboBox2.FormattingEnabled = true;
			this.comboBox2.Location = new Point(12, 96);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new Size(285, 21);
			this.comboBox2.TabIndex = 258;
			this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox2_SelectedIndexChanged);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.BackColor = Color.Transparent;
			this.label13.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label13.Location = new Point(9, 78);
			this.label13.Name = "label13";
			this.label13.Size = new Size(33, 13);
			this.label13.TabIndex = 257;
			this.label13.Text = "Тип:";
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = Color.Transparent;
			this.groupBox2.BackgroundImageLayout = ImageLayout.Stretch;
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Controls.Add(this.simp5);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.simp4);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.simp3);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.simp2);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.simp1);
			this.groupBox2.Location = new Point(12, 268);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(420, 125);
			this.groupBox2.TabIndex = 260;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Кодове на специалисти";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.BackColor = Color.Transparent;
			this.label14.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label14.Location = new Point(222, 91);
			this.label14.Name = "label14";
			this.label14.Size = new Size(92, 13);
			this.label14.TabIndex = 30;
			this.label14.Text = "Специалист 5:";
			// 
			// simp5
			// 
			this.simp5.BackColor = Color.White;
			this.simp5.ForeColor = Color.Black;
			this.simp5.Location = new Point(327, 88);
			this.simp5.MaxLength = 9;
			this.simp5.Name = "simp5";
			this.simp5.Size = new Size(60, 20);
			this.simp5.TabIndex = 29;
			this.simp5.KeyPress += new KeyPressEventHandler(this.simp1_KeyPress);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.BackColor = Color.Transparent;
			this.label12.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label12.Location = new Point(222, 59);
			this.label12.Name = "label12";
			this.label12.Size = new Size(92, 13);
			this.label12.TabIndex = 28;
			this.label12.Text = "Специалист 4:";
			// 
			// simp4
			// 
			this.simp4.BackColor = Color.White;
			this.simp4.ForeColor = Color.Black;
			this.simp4.Location = new Point(327, 56);
			this.simp4.MaxLength = 9;
			this.simp4.Name = "simp4";
			this.simp4.Size = new Size(60, 20);
			this.simp4.TabIndex = 27;
			this.simp4.KeyPress += new KeyPressEventHandler(this.simp1_KeyPress);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.BackColor = Color.Transparent;
			this.label11.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label11.Location = new Point(23, 59);
			this.label11.Name = "label11";
			this.label11.Size = new Size(92, 13);
			this.label11.TabIndex = 26;
			this.label11.Text = "Специалист 3:";
			// 
			// simp3
			// 
			this.simp3.BackColor = Color.White;
			this.simp3.ForeColor = Color.Black;
			this.simp3.Location = new Point(128, 56);
			this.simp3.MaxLength = 9;
			this.simp3.Name = "simp3";
			this.simp3.Size = new Size(60, 20);
			this.simp3.TabIndex = 25;
			this.simp3.KeyPress += new KeyPressEventHandler(this.simp1_KeyPress);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.BackColor = Color.Transparent;
			this.label9.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label9.Location = new Point(222, 26);
			this.label9.Name = "label9";
			this.label9.Size = new Size(92, 13);
			this.label9.TabIndex = 24;
			this.label9.Text = "Специалист 2:";
			// 
			// simp2
			// 
			this.simp2.BackColor = Color.White;
			this.simp2.ForeColor = Color.Black;
			this.simp2.Location = new Point(327, 23);
			this.simp2.MaxLength = 9;
			this.simp2.Name = "simp2";
			this.simp2.Size = new Size(60, 20);
			this.simp2.TabIndex = 23;
			this.simp2.KeyPress += new KeyPressEventHandler(this.simp1_KeyPress);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.BackColor = Color.Transparent;
			this.label10.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label10.Location = new Point(23, 26);
			this.label10.Name = "label10";
			this.label10.Size = new Size(92, 13);
			this.label10.TabIndex = 22;
			this.label10.Text = "Специалист 1:";
			// 
			// simp1
			// 
			this.simp1.BackColor = Color.Cornsilk;
			this.simp1.ForeColor = Color.Black;
			this.simp1.Location = new Point(128, 23);
			this.simp1.MaxLength = 9;
			this.simp1.Name = "simp1";
			this.simp1.Size = new Size(60, 20);
			this.simp1.TabIndex = 21;
			this.simp1.KeyPress += new KeyPressEventHandler(this.simp1_KeyPress);
			// 
			// hiden_tip
			// 
			this.hiden_tip.FormattingEnabled = true;
			this.hiden_tip.Location = new Point(103, 46);
			this.hiden_tip.Name = "hiden_tip";
			this.hiden_tip.Size = new Size(85, 21);
			this.hiden_tip.TabIndex = 261;
			this.hiden_tip.Visible = false;
			// 
			// button3
			// 
			this.button3.BackColor = Color.FromArgb(230, 239, 242);
			this.button3.BackgroundImage = ((Image)(resources.GetObject("button3.BackgroundImage")));
			this.button3.FlatAppearance.BorderColor = Color.DarkGray;
			this.button3.FlatStyle = FlatStyle.Flat;
			this.button3.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.World);
			this.button3.ForeColor = Color.Black;
			this.button3.Location = new Point(247, 399);
			this.button3.Name = "button3";
			this.button3.Size = new Size(99, 31);
			this.button3.TabIndex = 263;
			this.button3.Text = "ОТКАЗ";
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Click += new EventHandler(this.button3_Click);
			// 
			// button44
			// 
			this.button44.BackColor = Color.FromArgb(230, 239, 242);
			this.button44.BackgroundImage = ((Image)(resources.GetObject("button44.BackgroundImage")));
			this.button44.FlatAppearance.BorderColor = Color.DarkGray;
			this.button44.FlatStyle = FlatStyle.Flat;
			this.button44.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.World);
			this.button44.ForeColor = Color.Red;
			this.button44.Location = new Point(100, 399);
			this.button44.Name = "button44";
			this.button44.Size = new Size(146, 31);
			this.button44.TabIndex = 262;
			this.button44.Text = "ЗАПИС";
			this.button44.UseVisualStyleBackColor = false;
			this.button44.Click += new EventHandler(this.button44_Click);
			// 
			// formBlank6
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackgroundImage = pazient_res.fon_new;
			this.BackgroundImageLayout = ImageLayout.Stretch;
			this.ClientSize = new Size(444, 436);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button44);
			this.Controls.Add(this.hiden_tip);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.txtTip);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dateTimePicker1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.blank_n);
			this.Controls.Add(this.label1);
			this.DoubleBuffered = true;
			this.ForeColor = Color.Black;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "formBlank6";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Бл. МЗ-НЗОК №6 (Талон за МЕ)";
			this.Load += new EventHandler(this.formBlank6_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void formBlank6_Load(object sender, EventArgs e)
		{
			dateTimePicker1.Format = DateTimePickerFormat.Custom;
			// Replaces the designer format "dd.MM.yyyy". dateTimePicker1.Text, in this format, is
			// the value saved as DATES.
			dateTimePicker1.CustomFormat = MainForm.formatDate;
			string sql = "";
			// Only the type codes 61 to 64 are offered, in the order the query returns them.
			sql = "SELECT * FROM KOD_TIPS_BL WHERE KOD='61' or KOD='62'  or KOD='63' or KOD='64'";
			FbDataAdapter fbDataAdapter = new FbDataAdapter(sql, MainForm.mainConn);
			DataTable dataTable = new DataTable();
			fbDataAdapter.Fill(dataTable);
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				comboBox2.Items.Add("[" + dataTable.Rows[i]["KOD"].ToString() + "] " + dataTable.Rows[i]["NAME"].ToString());
				// hiden_tip holds the bare codes at the same indexes as the labelled comboBox2
				// items; both lists must stay in step.
				hiden_tip.Items.Add(dataTable.Rows[i]["KOD"].ToString());
			}
			fbDataAdapter.Dispose();
			dataTable.Dispose();
			// In update mode txtTip must already hold the stored type code. If no loaded code
			// matches, the first type is shown; if no types were loaded, Items[0] throws.
			if (is_update == "update")
			{
				// If a code appears more than once, the last matching index wins.
				int tipIndex = 0;
				for (int j = 0; j < hiden_tip.Items.Count; j++)
				{
					if (hiden_tip.Items[j].ToString() == txtTip.Text)
					{
						tipIndex = j;
					}
				}
				// Setting Text on a DropDownList selects the item, which raises
				// comboBox2_SelectedIndexChanged and rewrites txtTip.
				comboBox2.Text = comboBox2.Items[tipIndex].ToString();
			}
			if (is_update == "insert")
			{
				string broiachSql = "";
				// DOCS=5 selects this form's counter for the doctor. Only the first returned row
				// is read.
				broiachSql = "SELECT NUMBER FROM DOCSBROI WHERE DOCS=5 and ID_LEKAR=@ID_LEKAR";
				FbDataAdapter broiachAdapter = new FbDataAdapter(broiachSql, MainForm.mainConn);
				broiachAdapter.SelectCommand.Parameters.AddWithValue("@ID_LEKAR", id_lekar);
				DataTable broiachTable = new DataTable();
				broiachAdapter.Fill(broiachTable);
				if (broiachTable.Rows.Count > 0)
				{
					// For example, a stored counter of 41 shows the slip as 42, and a successful
					// save then writes 42 back as the counter.
					int broiach = 0;
					try
					{
						// A non-numeric counter aborts the load with blank_n left empty.
						broiach = Convert.ToInt32(broiachTable.Rows[0]["NUMBER"].ToString());
					}
					catch
					{
						MessageBox.Show("Невалиден номер на направлението!");
						return;
					}
					// checked makes an int.MaxValue counter throw instead of wrapping to a
					// negative number.
					blank_n.Text = checked(broiach + 1).ToString();
				}
				else
				{
					// The first slip for a doctor creates the counter row at 0 and shows 1; the
					// insert in button44_Click then raises the counter to 1.
					dentistLib.execSQL("INSERT INTO DOCSBROI (ID_LEKAR,NUMBER,DOCS) VALUES (" + id_lekar + ",0,5)", "Грешка при въвеждането на броячите!");
					blank_n.Text = "1";
				}
				broiachAdapter.Dispose();
				broiachTable.Dispose();
			}
		}

		private void mkb1_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Each character typed into the four diagnosis boxes is replaced by whatever
			// dentistLib.changeDangerSumbols returns for it.
			e.KeyChar = dentistLib.changeDangerSumbols(e.KeyChar);
		}

		/// <summary>
		/// Specialist codes accept only digits and backspace; pasted text bypasses this check.
		/// </summary>
		private void simp1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// The four picker handlers differ only in their target box: button22 fills mkb1, button6
		/// fills mkb2, button1 fills mkb3 and button5 fills mkb4. An empty result leaves the box
		/// unchanged.
		/// </summary>
		private void button22_Click(object sender, EventArgs e)
		{
			formMKB10 formMKB = new formMKB10();
			formMKB.button2.Visible = true;
			formMKB.button3.Visible = true;
			formMKB.ShowDialog();
			formMKB.Dispose();
			// retMKB is a static field read after the dialog closes.
			if (formMKB10.retMKB != "")
			{
				mkb1.Text = formMKB10.retMKB;
			}
		}

		private void button6_Click(object sender, EventArgs e)
		{
			formMKB10 formMKB = new formMKB10();
			formMKB.button2.Visible = true;
			formMKB.button3.Visible = true;
			formMKB.ShowDialog();
			formMKB.Dispose();
			if (formMKB10.retMKB != "")
			{
				mkb2.Text = formMKB10.retMKB;
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			formMKB10 formMKB = new formMKB10();
			formMKB.button2.Visible = true;
			formMKB.button3.Visible = true;
			formMKB.ShowDialog();
			formMKB.Dispose();
			if (formMKB10.retMKB != "")
			{
				mkb3.Text = formMKB10.retMKB;
			}
		}

		private void button5_Click(object sender, EventArgs e)
		{
			formMKB10 formMKB = new formMKB10();
			formMKB.button2.Visible = true;
			formMKB.button3.Visible = true;
			formMKB.ShowDialog();
			formMKB.Dispose();
			if (formMKB10.retMKB != "")
			{
				mkb4.Text = formMKB10.retMKB;
			}
		}

		private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Relies on the index pairing with hiden_tip; SelectedIndex -1 would throw here.
			txtTip.Text = hiden_tip.Items[comboBox2.SelectedIndex].ToString();
		}

		/// <summary>
		/// Closes without writing. In insert mode, the load step may already have created a counter
		/// row at 0.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void button44_Click(object sender, EventArgs e)
		{
			// Specialist 1, type and the first diagnosis are required; the other fields may be
			// saved empty.
			if (simp1.Text == "")
			{
				MessageBox.Show("Изберете специалист към който насочвате направлението!");
				return;
			}
			if (txtTip.Text == "")
			{
				MessageBox.Show("Изберете тип на направлението!");
				return;
			}
			if (mkb1.Text == "")
			{
				MessageBox.Show("Изберете поне една диагноза МКБ!");
				return;
			}
			// Stays 0 when is_update is neither "insert" nor "update", so nothing is written and
			// the form stays open.
			int returnValue = 0;
			// Parameter names are positional. The value order must match @p0 to @p15 in the column
			// list.
			if (is_update == "insert")
			{
				string sql = "INSERT INTO AMB_BL_6 (id_lekar,id_pazient,id_amb,years,nomer,dates,kod_simp1,kod_simp2,kod_simp3,kod_simp4,kod_simp5,mkb1,mkb2,mkb3,mkb4,tip) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15)";
				returnValue = execParamSQL(sql, "Грешка! Опитайте отново!", id_lekar, id_pazient, id_amb, years, blank_n.Text, dateTimePicker1.Text, simp1.Text, simp2.Text, simp3.Text, simp4.Text, simp5.Text, mkb1.Text, mkb2.Text, mkb3.Text, mkb4.Text, txtTip.Text);
			}
			if (is_update == "update")
			{
				// The row is found by doctor, patient, amb, year and number; the number itself
				// cannot change here.
				string sql = "UPDATE AMB_BL_6 SET DATES=@p0,KOD_SIMP1=@p1,KOD_SIMP2=@p2,KOD_SIMP3=@p3,KOD_SIMP4=@p4,KOD_SIMP5=@p5,MKB1=@p6,MKB2=@p7,MKB3=@p8,MKB4=@p9,TIP=@p10 WHERE ID_LEKAR=@p11 AND ID_PAZIENT=@p12 AND ID_AMB=@p13 AND YEARS=@p14 AND NOMER=@p15";
				// Here the SET values come first, so @p11 to @p15 are the row key. An update that
				// matches no row returns 0 and keeps the form open.
				returnValue = execParamSQL(sql, "Грешка! Опитайте отново!", dateTimePicker1.Text, simp1.Text, simp2.Text, simp3.Text, simp4.Text, simp5.Text, mkb1.Text, mkb2.Text, mkb3.Text, mkb4.Text, txtTip.Text, id_lekar, id_pazient, id_amb, years, blank_n.Text);
			}
			// The counter is bumped only after exactly one slip row was inserted, so a failed
			// insert does not use up a number.
			if (is_update == "insert" && returnValue == 1)
			{
				// The slip number itself becomes the new counter value, so a later load offers
				// this number plus one.
				execParamSQL("UPDATE DOCSBROI SET NUMBER=@p0 WHERE ID_LEKAR=@p1 AND DOCS=5", "Грешка при промяната на брояча", blank_n.Text, id_lekar);
			}
			// A result of 0 (an error or no affected row) leaves the form open so the user can
			// retry.
			if (returnValue == 1)
			{
				Close();
			}
		}

		private int execParamSQL(string sql, string errorMessage, params object[] values)
		{
			using (FbDataAdapter adapter = new FbDataAdapter(sql, MainForm.mainConn))
			{
				FbCommand command = adapter.SelectCommand;
				for (int i = 0; i < values.Length; i++)
				{
					command.Parameters.AddWithValue("@p" + i, values[i]);
				}
				FbConnection connection = command.Connection;
				bool opened = false;
				try
				{
					// A connection that is already open is left open; only one opened here is
					// closed again.
					if (connection.State != ConnectionState.Open)
					{
						connection.Open();
						opened = true;
					}
					// The returned count is the only signal of success that the callers check.
					return command.ExecuteNonQuery();
				}
				catch (Exception)
				{
					MessageBox.Show(errorMessage);
					return 0;
				}
				finally
				{
					if (opened)
					{
						connection.Close();
					}
				}
			}
		}
	}
}
