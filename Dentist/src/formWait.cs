using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dentist
{
    /// <summary>
    /// The wait window of the database update. It is shown with Show() before the update runs and
    /// closed after it; each step sets message, and the window shows it at once.
    /// </summary>
    public class formWait : Form
    {
        private Label lblMessage;
        private IContainer components = null;
        private static formWait shown;
        private static string text = "Моля, изчакайте ...";

        /// <summary>
        /// The text of the window. Setting it while the window is shown lets it repaint at once,
        /// since the update keeps the message loop from running.
        /// </summary>
        public static string message
        {
            get { return text; }
            set
            {
                text = value;
                if (shown != null)
                {
                    shown.lblMessage.Text = value;
                    Application.DoEvents();
                }
            }
        }

        public formWait()
        {
            this.InitializeComponent();
        }

        private void formWait_Load(object sender, EventArgs e)
        {
            shown = this;
            this.lblMessage.Text = text;
        }

        private void formWait_FormClosed(object sender, FormClosedEventArgs e)
        {
            shown = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblMessage = new Label();
            SuspendLayout();
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            lblMessage.ForeColor = Color.Navy;
            lblMessage.Name = "lblMessage";
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(360, 90);
            ControlBox = false;
            Controls.Add(lblMessage);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "formWait";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Актуализиране на базата данни";
            TopMost = true;
            Load += new EventHandler(formWait_Load);
            FormClosed += new FormClosedEventHandler(formWait_FormClosed);
            ResumeLayout(false);
        }
    }
}
