/*
 * Shows a question with two answer buttons and a cancel button, and reports the choice through the
 * static diag_res. Load resets diag_res to 2, and each click handler writes its own code and then
 * closes the form, so the value should be read after the dialog has closed. lblQuest and the three
 * buttons are public and carry the placeholder text set in InitializeComponent.
 */
namespace Dentist
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class diagQuestion : Form
    {
        private IContainer components = null;
        /// <summary>
        /// Static and shared by all instances. Read it after the dialog closes: 1 is the first
        /// answer, 0 the second, 2 cancel or close.
        /// </summary>
        public static int diag_res = 2;
        private Label label1;
        public Label lblQuest;
        public Button button1;
        public Button button0;
        public Button button2;

        public diagQuestion()
        {
            this.InitializeComponent();
        }

        private void button0_Click(object sender, EventArgs e)
        {
            // The value is set before Close so that it is already in place when the dialog ends.
            diag_res = 0;
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            diag_res = 1;
            this.Close();
        }

        /// <summary>
        /// Uses sender, not button1, because button0 also uses these hover handlers.
        /// </summary>
        private void button1_MouseHover(object sender, EventArgs e)
        {
            ((Button) sender).BackgroundImage = pazient_res.bt_ora_dark;
        }

        /// <summary>
        /// Puts back the normal image on whichever of button1 or button0 the pointer has left.
        /// </summary>
        private void button1_MouseLeave(object sender, EventArgs e)
        {
            ((Button) sender).BackgroundImage = pazient_res.bt_ora;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            diag_res = 2;
            this.Close();
        }

        private void diagQuestion_Load(object sender, EventArgs e)
        {
            // Reset on each load so that closing with the title-bar X, which runs no click
            // handler, yields 2 instead of the previous answer.
            diag_res = 2;
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null in this class, so only base.Dispose does any work here.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(diagQuestion));
            this.label1 = new Label();
            this.lblQuest = new Label();
            this.button1 = new Button();
            this.button0 = new Button();
            this.button2 = new Button();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 204);
            this.label1.ForeColor = Color.SlateGray;
            this.label1.Location = new Point(4, 1);
            this.label1.Name = "label1";
            this.label1.Size = new Size(19, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "?";
            this.lblQuest.Location = new Point(5, 28);
            this.lblQuest.Name = "lblQuest";
            this.lblQuest.Size = new Size(360, 117);
            this.lblQuest.TabIndex = 1;
            this.lblQuest.Text = "label2";
            this.button1.BackColor = Color.Gainsboro;
            this.button1.BackgroundImage = (Image) manager.GetObject("button1.BackgroundImage");
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.Location = new Point(18, 152);
            this.button1.Name = "button1";
            this.button1.Size = new Size(162, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button1.MouseLeave += new EventHandler(this.button1_MouseLeave);
            this.button1.MouseHover += new EventHandler(this.button1_MouseHover);
            this.button0.BackColor = Color.Gainsboro;
            this.button0.BackgroundImage = (Image) manager.GetObject("button0.BackgroundImage");
            this.button0.FlatStyle = FlatStyle.Flat;
            this.button0.Location = new Point(186, 152);
            this.button0.Name = "button0";
            this.button0.Size = new Size(167, 23);
            this.button0.TabIndex = 3;
            this.button0.Text = "button2";
            this.button0.UseVisualStyleBackColor = false;
            this.button0.Click += new EventHandler(this.button0_Click);
            this.button0.MouseLeave += new EventHandler(this.button1_MouseLeave);
            this.button0.MouseHover += new EventHandler(this.button1_MouseHover);
            this.button2.BackColor = Color.SteelBlue;
            this.button2.BackgroundImage = pazient_res.clo_bt;
            this.button2.FlatStyle = FlatStyle.Flat;
            this.button2.ForeColor = Color.White;
            this.button2.Location = new Point(243, 179);
            this.button2.Name = "button2";
            this.button2.Size = new Size(110, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "Отказ";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new EventHandler(this.button2_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.ClientSize = new Size(368, 205);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button0);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.lblQuest);
            base.Controls.Add(this.label1);
            this.ForeColor = Color.Black;
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "diagQuestion";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Въпрос";
            base.Load += new EventHandler(this.diagQuestion_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
