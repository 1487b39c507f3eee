/*
 * Builds an HTML table from Data and the registered columns and shows it in an embedded browser,
 * whose own print dialog does the printing. The caller sets Data and Title and calls addColumns
 * before the form is shown. The page is generated once, in the Load handler, so later changes to
 * these do not reach it. Columns appear in the order they were added.
 */
namespace EMGHtmlPrint
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Security;
    using System.Windows.Forms;

    /// <summary>
    /// Shows a table of the chosen columns of Data under the HTML title, ready to print.
    /// </summary>
    public class EMGPrintDialog : Form
    {
        private WebBrowser webBrowser1;
        private Button button1;
        private Button button2;
        private IContainer components = null;

        public DataTable Data;
        public string Title = "";

        private struct PrintColumn
        {
            public int index;
            public string caption;
            public int width;
            public int type;
        }
        /// <summary>
        /// Holds PrintColumn values in addColumns call order. getHtml reads them for the header row
        /// and again for every data row.
        /// </summary>
        private ArrayList columns = new ArrayList();

        public EMGPrintDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Adds column index of Data under the caption; width in pixels, 0 leaves it to the page;
        /// type 1 prints the value as a date (dd.MM.yyyy).
        /// </summary>
        public void addColumns(int index, string caption, int width, int type)
        {
            PrintColumn c = new PrintColumn();
            c.index = index;
            c.caption = caption;
            c.width = width;
            c.type = type;
            this.columns.Add(c);
        }

        /// <summary>
        /// Builds the page as one string: the heading, one th per column, then one tr per row of
        /// Data. A null Data gives a table with only the header row. Captions and cell texts are
        /// escaped as XML, so a value such as a&lt;b shows as text and not as markup.
        /// </summary>
        private string getHtml()
        {
            TextWriter writer = new StringWriter();
            writer.WriteLine("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><style type=\"text/css\">table {border-collapse: collapse;} td, th {border: 1px solid #000000; padding: 2px;}</style></head><body>");
            writer.WriteLine("<h3 style=\"text-align: center\">" + this.Title + "</h3>");
            writer.WriteLine("<table style=\"width: 100%\"><tr>");
            foreach (PrintColumn c in this.columns)
            {
                // A width of 0 or less leaves out the attribute; a width of 120 gives width="120".
                writer.WriteLine("<th" + (c.width > 0 ? " width=\"" + c.width + "\"" : "") + ">" + SecurityElement.Escape(c.caption) + "</th>");
            }
            writer.WriteLine("</tr>");
            for (int row = 0; this.Data != null && row < this.Data.Rows.Count; row++)
            {
                writer.Write("<tr>");
                foreach (PrintColumn c in this.columns)
                {
                    // A column index outside Data's columns throws here.
                    object value = this.Data.Rows[row][c.index];
                    // DBNull skips the date branch and prints as empty text. Any other value in a
                    // type-1 column must convert to a date.
                    string text = (c.type == 1 && value != DBNull.Value) ? Convert.ToDateTime(value).ToString("dd.MM.yyyy") : value.ToString();
                    writer.Write("<td>" + SecurityElement.Escape(text) + "</td>");
                }
                writer.WriteLine("</tr>");
            }
            writer.WriteLine("</table></body></html>");
            string html = writer.ToString();
            writer.Dispose();
            return html;
        }

        private void EMGPrintDialog_Load(object sender, EventArgs e)
        {
            this.webBrowser1.DocumentText = this.getHtml();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.webBrowser1.ShowPrintDialog();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The browser fills the window above the two buttons. The anchors keep the buttons at the
        /// bottom right when the window is resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser1 = new WebBrowser();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.webBrowser1.Location = new Point(0, 0);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(784, 520);
            this.webBrowser1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.button1.Location = new Point(582, 527);
            this.button1.Name = "button1";
            this.button1.Size = new Size(97, 27);
            this.button1.TabIndex = 1;
            this.button1.Text = "Печат";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.button2.Location = new Point(685, 527);
            this.button2.Name = "button2";
            this.button2.Size = new Size(97, 27);
            this.button2.TabIndex = 2;
            this.button2.Text = "Затвори";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // EMGPrintDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.AliceBlue;
            this.ClientSize = new Size(784, 561);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.webBrowser1);
            this.MinimizeBox = false;
            this.Name = "EMGPrintDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Печат";
            this.Load += new EventHandler(this.EMGPrintDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
