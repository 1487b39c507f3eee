/*
 * Builds a fixed-size, centred dialog with a read-only single-row-select grid on the left, two
 * buttons above it, and a group box of practice registration and address text boxes with a save
 * button.
 */
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using System.Drawing;
using Microsoft.Win32;

namespace Dentist
{
    public class formPraktiki : Form
    {
        private System.ComponentModel.IContainer components = null;

        private DataGridView gridAmb;
        private GroupBox groupBox1;
        /// <summary>
        /// These text boxes are public fields, so code outside the form can read or fill them; the
        /// labels, grid and buttons stay private.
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
        public TextBox txtRegN;
        private Label label5;
        public TextBox txtSity;
        private Label label2;
        private Label label1;
        private Button button50;
        private Button button44;
        private Button button1;

        public formPraktiki() { InitializeComponent(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls added to groupBox1 take locations relative to it. Layout is suspended until
        /// every property is set, and the grid's BeginInit is closed by EndInit.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formPraktiki));
            this.gridAmb = new DataGridView();
            this.groupBox1 = new GroupBox();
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
            this.txtRegN = new TextBox();
            this.label5 = new Label();
            this.txtSity = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.button50 = new Button();
            this.button44 = new Button();
            this.button1 = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridAmb)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridAmb
            // 
            this.gridAmb.AllowUserToAddRows = false;
            this.gridAmb.AllowUserToDeleteRows = false;
            this.gridAmb.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.Azure;
            dataGridViewCellStyle1.ForeColor = Color.Navy;
            this.gridAmb.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridAmb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridAmb.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gridAmb.BackgroundColor = Color.White;
            this.gridAmb.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.White;
            dataGridViewCellStyle2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = Color.DeepSkyBlue;
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.gridAmb.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridAmb.Location = new Point(12, 99);
            this.gridAmb.MultiSelect = false;
            this.gridAmb.Name = "gridAmb";
            this.gridAmb.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = Color.DimGray;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.gridAmb.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridAmb.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new Font("Times New Roman", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle4.ForeColor = Color.Navy;
            dataGridViewCellStyle4.SelectionBackColor = Color.LightSkyBlue;
            this.gridAmb.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gridAmb.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridAmb.Size = new Size(188, 354);
            this.gridAmb.TabIndex = 246;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.txtApp);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.txtEt);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.txtVh);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.txtBl);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.txtJk);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.txtNumb);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.txtStreet);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.txtObshtina);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.txtOblast);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.txtRegN);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtSity);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new Point(211, 68);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(392, 361);
            this.groupBox1.TabIndex = 247;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Информация за практиката";
            // 
            // txtApp
            // 
            this.txtApp.BackColor = Color.White;
            this.txtApp.BorderStyle = BorderStyle.FixedSingle;
            this.txtApp.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtApp.ForeColor = Color.DodgerBlue;
            this.txtApp.Location = new Point(201, 284);
            this.txtApp.MaxLength = 5;
            this.txtApp.Name = "txtApp";
            this.txtApp.Size = new Size(56, 21);
            this.txtApp.TabIndex = 319;
            // 
            // label22
            // 
            this.label22.BackColor = Color.Transparent;
            this.label22.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = Color.Black;
            this.label22.Location = new Point(199, 264);
            this.label22.Name = "label22";
            this.label22.Size = new Size(58, 23);
            this.label22.TabIndex = 330;
            this.label22.Text = "Ап:";
            // 
            // txtEt
            // 
            this.txtEt.BackColor = Color.White;
            this.txtEt.BorderStyle = BorderStyle.FixedSingle;
            this.txtEt.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtEt.ForeColor = Color.DodgerBlue;
            this.txtEt.Location = new Point(137, 284);
            this.txtEt.MaxLength = 3;
            this.txtEt.Name = "txtEt";
            this.txtEt.Size = new Size(56, 21);
            this.txtEt.TabIndex = 318;
            // 
            // label21
            // 
            this.label21.BackColor = Color.Transparent;
            this.label21.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = Color.Black;
            this.label21.Location = new Point(135, 264);
            this.label21.Name = "label21";
            this.label21.Size = new Size(58, 23);
            this.label21.TabIndex = 329;
            this.label21.Text = "Ет:";
            // 
            // txtVh
            // 
            this.txtVh.BackColor = Color.White;
            this.txtVh.BorderStyle = BorderStyle.FixedSingle;
            this.txtVh.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtVh.ForeColor = Color.DodgerBlue;
            this.txtVh.Location = new Point(74, 284);
            this.txtVh.MaxLength = 3;
            this.txtVh.Name = "txtVh";
            this.txtVh.Size = new Size(56, 21);
            this.txtVh.TabIndex = 317;
            // 
            // label20
            // 
            this.label20.BackColor = Color.Transparent;
            this.label20.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label20.ForeColor = Color.Black;
            this.label20.Location = new Point(72, 265);
            this.label20.Name = "label20";
            this.label20.Size = new Size(58, 23);
            this.label20.TabIndex = 328;
            this.label20.Text = "Вх:";
            // 
            // txtBl
            // 
            this.txtBl.BackColor = Color.White;
            this.txtBl.BorderStyle = BorderStyle.FixedSingle;
            this.txtBl.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtBl.ForeColor = Color.DodgerBlue;
            this.txtBl.Location = new Point(230, 239);
            this.txtBl.MaxLength = 5;
            this.txtBl.Name = "txtBl";
            this.txtBl.Size = new Size(56, 21);
            this.txtBl.TabIndex = 316;
            // 
            // label18
            // 
            this.label18.BackColor = Color.Transparent;
            this.label18.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label18.ForeColor = Color.Black;
            this.label18.Location = new Point(228, 220);
            this.label18.Name = "label18";
            this.label18.Size = new Size(58, 23);
            this.label18.TabIndex = 327;
            this.label18.Text = "Бл.";
            // 
            // txtJk
            // 
            this.txtJk.BackColor = Color.White;
            this.txtJk.BorderStyle = BorderStyle.FixedSingle;
            this.txtJk.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtJk.ForeColor = Color.DodgerBlue;
            this.txtJk.Location = new Point(75, 239);
            this.txtJk.MaxLength = 30;
            this.txtJk.Name = "txtJk";
            this.txtJk.Size = new Size(145, 21);
            this.txtJk.TabIndex = 315;
            // 
            // label19
            // 
            this.label19.BackColor = Color.Transparent;
            this.label19.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label19.ForeColor = Color.Black;
            this.label19.Location = new Point(73, 221);
            this.label19.Name = "label19";
            this.label19.Size = new Size(100, 23);
            this.label19.TabIndex = 326;
            this.label19.Text = "Ж.к.";
            // 
            // txtNumb
            // 
            this.txtNumb.BackColor = Color.White;
            this.txtNumb.BorderStyle = BorderStyle.FixedSingle;
            this.txtNumb.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtNumb.ForeColor = Color.DodgerBlue;
            this.txtNumb.Location = new Point(244, 194);
            this.txtNumb.MaxLength = 5;
            this.txtNumb.Name = "txtNumb";
            this.txtNumb.Size = new Size(60, 21);
            this.txtNumb.TabIndex = 314;
            // 
            // label17
            // 
            this.label17.BackColor = Color.Transparent;
            this.label17.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = Color.Black;
            this.label17.Location = new Point(242, 175);
            this.label17.Name = "label17";
            this.label17.Size = new Size(62, 23);
            this.label17.TabIndex = 325;
            this.label17.Text = "No:";
            // 
            // txtStreet
            // 
            this.txtStreet.BackColor = Color.White;
            this.txtStreet.BorderStyle = BorderStyle.FixedSingle;
            this.txtStreet.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtStreet.ForeColor = Color.DodgerBlue;
            this.txtStreet.Location = new Point(74, 194);
            this.txtStreet.MaxLength = 30;
            this.txtStreet.Name = "txtStreet";
            this.txtStreet.Size = new Size(165, 21);
            this.txtStreet.TabIndex = 313;
            // 
            // label16
            // 
            this.label16.BackColor = Color.Transparent;
            this.label16.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = Color.Black;
            this.label16.Location = new Point(72, 175);
            this.label16.Name = "label16";
            this.label16.Size = new Size(100, 23);
            this.label16.TabIndex = 324;
            this.label16.Text = "Улица:";
            // 
            // txtObshtina
            // 
            this.txtObshtina.BackColor = Color.White;
            this.txtObshtina.BorderStyle = BorderStyle.FixedSingle;
            this.txtObshtina.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtObshtina.ForeColor = Color.DodgerBlue;
            this.txtObshtina.Location = new Point(200, 104);
            this.txtObshtina.MaxLength = 30;
            this.txtObshtina.Name = "txtObshtina";
            this.txtObshtina.Size = new Size(121, 21);
            this.txtObshtina.TabIndex = 311;
            // 
            // label15
            // 
            this.label15.BackColor = Color.Transparent;
            this.label15.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = Color.Black;
            this.label15.Location = new Point(198, 85);
            this.label15.Name = "label15";
            this.label15.Size = new Size(100, 23);
            this.label15.TabIndex = 323;
            this.label15.Text = "Община:";
            // 
            // txtOblast
            // 
            this.txtOblast.BackColor = Color.White;
            this.txtOblast.BorderStyle = BorderStyle.FixedSingle;
            this.txtOblast.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtOblast.ForeColor = Color.DodgerBlue;
            this.txtOblast.Location = new Point(75, 104);
            this.txtOblast.MaxLength = 30;
            this.txtOblast.Name = "txtOblast";
            this.txtOblast.Size = new Size(118, 21);
            this.txtOblast.TabIndex = 310;
            // 
            // label14
            // 
            this.label14.BackColor = Color.Transparent;
            this.label14.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = Color.Black;
            this.label14.Location = new Point(73, 85);
            this.label14.Name = "label14";
            this.label14.Size = new Size(100, 23);
            this.label14.TabIndex = 322;
            this.label14.Text = "Област:";
            // 
            // txtRegN
            // 
            this.txtRegN.BackColor = Color.White;
            this.txtRegN.BorderStyle = BorderStyle.FixedSingle;
            this.txtRegN.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtRegN.ForeColor = Color.DodgerBlue;
            this.txtRegN.Location = new Point(76, 47);
            this.txtRegN.MaxLength = 10;
            this.txtRegN.Name = "txtRegN";
            this.txtRegN.Size = new Size(212, 21);
            this.txtRegN.TabIndex = 309;
            // 
            // label5
            // 
            this.label5.BackColor = Color.Transparent;
            this.label5.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = Color.Red;
            this.label5.Location = new Point(72, 27);
            this.label5.Name = "label5";
            this.label5.Size = new Size(216, 23);
            this.label5.TabIndex = 321;
            this.label5.Text = "Рег. № на лечебното заведение:";
            // 
            // txtSity
            // 
            this.txtSity.BackColor = Color.White;
            this.txtSity.BorderStyle = BorderStyle.FixedSingle;
            this.txtSity.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtSity.ForeColor = Color.DodgerBlue;
            this.txtSity.Location = new Point(74, 149);
            this.txtSity.MaxLength = 20;
            this.txtSity.Name = "txtSity";
            this.txtSity.Size = new Size(173, 21);
            this.txtSity.TabIndex = 312;
            // 
            // label2
            // 
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = Color.Black;
            this.label2.Location = new Point(72, 130);
            this.label2.Name = "label2";
            this.label2.Size = new Size(100, 23);
            this.label2.TabIndex = 320;
            this.label2.Text = "Град/Село:";
            // 
            // label1
            // 
            this.label1.BackColor = Color.White;
            this.label1.BorderStyle = BorderStyle.FixedSingle;
            this.label1.Location = new Point(12, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(591, 46);
            this.label1.TabIndex = 248;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // button50
            // 
            this.button50.BackColor = Color.FromArgb(230, 239, 242);
            this.button50.BackgroundImage = ((Image)(resources.GetObject("button50.BackgroundImage")));
            this.button50.FlatAppearance.BorderColor = Color.DarkGray;
            this.button50.FlatStyle = FlatStyle.Flat;
            this.button50.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.World);
            this.button50.ForeColor = Color.Black;
            this.button50.Location = new Point(106, 69);
            this.button50.Name = "button50";
            this.button50.Size = new Size(94, 24);
            this.button50.TabIndex = 253;
            this.button50.Text = "Изтрии";
            this.button50.UseVisualStyleBackColor = false;
            // 
            // button44
            // 
            this.button44.BackColor = Color.FromArgb(230, 239, 242);
            this.button44.BackgroundImage = ((Image)(resources.GetObject("button44.BackgroundImage")));
            this.button44.FlatAppearance.BorderColor = Color.DarkGray;
            this.button44.FlatStyle = FlatStyle.Flat;
            this.button44.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.World);
            this.button44.ForeColor = Color.Black;
            this.button44.Location = new Point(12, 69);
            this.button44.Name = "button44";
            this.button44.Size = new Size(92, 24);
            this.button44.TabIndex = 252;
            this.button44.Text = "Нова";
            this.button44.UseVisualStyleBackColor = false;
            // 
            // button1
            // 
            this.button1.BackColor = Color.FromArgb(230, 239, 242);
            this.button1.BackgroundImage = ((Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.FlatAppearance.BorderColor = Color.DarkGray;
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.World);
            this.button1.ForeColor = Color.Black;
            this.button1.Location = new Point(81, 323);
            this.button1.Name = "button1";
            this.button1.Size = new Size(240, 30);
            this.button1.TabIndex = 331;
            this.button1.Text = "Запази данните";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // formPraktiki
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = pazient_res.fon_panel;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(615, 465);
            this.Controls.Add(this.button50);
            this.Controls.Add(this.button44);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gridAmb);
            this.DoubleBuffered = true;
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formPraktiki";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Практики";
            ((System.ComponentModel.ISupportInitialize)(this.gridAmb)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
