/*
 * Adjusts one patient's debit balance for the current doctor and shows the result. The add button
 * checks the entered sum and operator. When a negative balance is raised with "+", it first books
 * an income row in PRIHOD. It then updates the DEBIT row and calls refresh, which rereads the
 * stored balance into lblDebit. The hidden txtIdPaz text selects the patient, and otPaz supplies
 * the name used in the income entry.
 */
namespace Dentist
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using FirebirdSql.Data.FirebirdClient;

    /// <summary>
    /// Form for managing patient debits and releasing them into income.
    /// </summary>
    public class formDebit : Form
    {
        private GroupBox groupBox1;
        private Label label2;
        private TextBox txtSum;
        private ComboBox txtOperat;
        private Button button1;
        private Label label3;
        public TextBox txtIdPaz;
        public Label lblDebit;
        private Button button2;

        private IContainer components = null;

        /// <summary>
        /// Put into the income row's name text; a null value is treated as empty there.
        /// </summary>
        public string otPaz = string.Empty;

        public formDebit()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            groupBox1 = new GroupBox();
            lblDebit = new Label();
            label2 = new Label();
            txtSum = new TextBox();
            txtOperat = new ComboBox();
            button1 = new Button();
            label3 = new Label();
            txtIdPaz = new TextBox();
            button2 = new Button();
            groupBox1.SuspendLayout();
            this.SuspendLayout();

            // groupBox1
            groupBox1.Controls.Add(lblDebit);
            groupBox1.Location = new Point(10, 67);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(292, 73);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Наличен дебит";

            // lblDebit
            lblDebit.AutoSize = true;
            lblDebit.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, 204);
            lblDebit.Location = new Point(129, 25);
            lblDebit.Name = "lblDebit";
            lblDebit.Size = new Size(27, 29);
            lblDebit.TabIndex = 0;
            lblDebit.Text = "0";

            // label2
            label2.AutoSize = true;
            label2.Location = new Point(13, 13);
            label2.Name = "label2";
            label2.Size = new Size(33, 13);
            label2.TabIndex = 1;
            label2.Text = "Сума";

            // txtSum
            txtSum.BackColor = Color.White;
            txtSum.ForeColor = Color.Black;
            txtSum.Location = new Point(16, 33);
            txtSum.Name = "txtSum";
            txtSum.Size = new Size(100, 20);
            txtSum.TabIndex = 2;
            txtSum.KeyPress += new KeyPressEventHandler(txtSum_KeyPress);

            // txtOperat
            txtOperat.BackColor = Color.White;
            txtOperat.DropDownStyle = ComboBoxStyle.DropDownList;
            txtOperat.ForeColor = Color.Black;
            txtOperat.FormattingEnabled = true;
            txtOperat.Items.AddRange(new object[] { "+", "-" });
            txtOperat.Location = new Point(122, 32);
            txtOperat.Name = "txtOperat";
            txtOperat.Size = new Size(76, 21);
            txtOperat.TabIndex = 3;

            // button1
            button1.Location = new Point(204, 27);
            button1.Name = "button1";
            button1.Size = new Size(95, 29);
            button1.TabIndex = 4;
            button1.Text = "Добави";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);

            // label3
            label3.AutoSize = true;
            label3.Location = new Point(119, 13);
            label3.Name = "label3";
            label3.Size = new Size(56, 13);
            label3.TabIndex = 5;
            label3.Text = "Оператор";

            // txtIdPaz
            txtIdPaz.Location = new Point(12, 146);
            txtIdPaz.Name = "txtIdPaz";
            txtIdPaz.Size = new Size(69, 20);
            txtIdPaz.TabIndex = 6;
            txtIdPaz.Visible = false;

            // button2
            button2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
            button2.Location = new Point(82, 147);
            button2.Name = "button2";
            button2.Size = new Size(143, 29);
            button2.TabIndex = 7;
            button2.Text = "Затвори";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);

            // formDebit
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(315, 188);
            this.Controls.Add(button2);
            this.Controls.Add(txtIdPaz);
            this.Controls.Add(label3);
            this.Controls.Add(button1);
            this.Controls.Add(txtOperat);
            this.Controls.Add(txtSum);
            this.Controls.Add(label2);
            this.Controls.Add(groupBox1);
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formDebit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Дебит";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The combo box is a DropDownList, so its text is empty only while no operator is
            // selected.
            if (txtOperat.Text == string.Empty || txtSum.Text == string.Empty)
            {
                MessageBox.Show("Изберете оператор и въведете сума!");
                return;
            }

            double sum;
            try
            {
                // Parsing uses the current culture, matching the separator that txtSum_KeyPress
                // lets through; a failed parse returns before any SQL runs.
                sum = Convert.ToDouble(txtSum.Text);
            }
            catch
            {
                MessageBox.Show("Не е въведена валидна сума!");
                return;
            }

            // Invariant formatting keeps a '.' decimal point in the SQL text, so 12,5 typed under
            // a comma culture is written as 12.5.
            string sumSql = sum.ToString(CultureInfo.InvariantCulture);
            string idPazSql = "'" + txtIdPaz.Text.Replace("'", "''") + "'";

            double debitBefore;
            try
            {
                // The label holds the balance as formatted by refresh; unparsable text counts as
                // 0, so no income row is booked.
                debitBefore = Convert.ToDouble(lblDebit.Text);
            }
            catch
            {
                debitBefore = 0;
            }

            // When a positive operator is used with an existing negative debit, first release it into income (PRIHOD).
            if (debitBefore < 0 && txtOperat.Text == "+")
            {
                // The next id_uni is this doctor's maximum plus one, e.g. 41 gives 42; a null
                // maximum fails conversion and yields 1; checked throws OverflowException at
                // int.MaxValue.
                var adMaxUni = new FbDataAdapter(
                    "select MAX(id_uni) AS ID_UNI from PRIHOD where id_lekar=" + splashForm.id_lekar,
                    MainForm.mainConn);
                var dtMaxUni = new DataTable();
                adMaxUni.Fill(dtMaxUni);
                int maxId;
                try
                {
                    maxId = Convert.ToInt32(dtMaxUni.Rows[0]["ID_UNI"].ToString());
                }
                catch
                {
                    maxId = 0;
                }
                maxId = checked(maxId + 1);
                adMaxUni.Dispose();
                dtMaxUni.Dispose();

                // The amount booked is the whole entered sum, e.g. a balance of -30 raised by 50
                // books 50.
                string sqlPrihodIns = "insert into PRIHOD (id_lekar,id_uni,dates,name,suma) values (" +
                    splashForm.id_lekar + "," + maxId + ",'" + DateTime.Now.ToString(MainForm.formatDate)
                    + "','Погасен дебит от " + (otPaz ?? string.Empty).Replace("'", "''") + "'," + sumSql + ")";
                dentistLib.execSQL(sqlPrihodIns, "Грешка при въвеждането на дебита в Други приходи!");
            }

            string sqlDebitUpdate = string.Empty;
            // The combo box offers only "+" and "-", so exactly one of these branches builds the
            // statement.
            if (txtOperat.Text == "-")
            {
                sqlDebitUpdate = "UPDATE DEBIT SET DEBIT = DEBIT-" + sumSql + " WHERE ID_LEKAR=" + splashForm.id_lekar +
                                 " and ID_PAZIENT=" + idPazSql;
            }

            if (txtOperat.Text == "+")
            {
                sqlDebitUpdate = "UPDATE DEBIT SET DEBIT = DEBIT+" + sumSql + " WHERE ID_LEKAR=" + splashForm.id_lekar +
                                 " and ID_PAZIENT=" + idPazSql;
            }

            dentistLib.execSQL(sqlDebitUpdate, "Грешка при въвеждането на сумата!");
            // Rereading from the database shows the stored value rather than locally computed
            // arithmetic.
            refresh();
        }

        private void refresh()
        {
            var ad = new FbDataAdapter(
                "select DEBIT from DEBIT where id_lekar=@idLekar and id_pazient=@idPaz",
                MainForm.mainConn);
            ad.SelectCommand.Parameters.AddWithValue("@idLekar", splashForm.id_lekar);
            ad.SelectCommand.Parameters.AddWithValue("@idPaz", txtIdPaz.Text);
            var dt = new DataTable();
            ad.Fill(dt);
            // With no DEBIT row for the patient, the label keeps its previous text.
            if (dt.Rows.Count > 0)
            {
                double debit = Convert.ToDouble(dt.Rows[0]["DEBIT"].ToString());
                // Two decimals in the current culture, e.g. 12.5 shows as 12.50 or 12,50.
                lblDebit.Text = debit.ToString("F2");
            }

            ad.Dispose();
            dt.Dispose();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtSum_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allows digits, backspace (char 8) and the first character of the culture's currency
            // decimal separator.
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8
                && e.KeyChar != CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0])
            {
                e.Handled = true;
            }
            else if (e.KeyChar == CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0]
                     && dentistLib.Pos((sender as TextBox).Text, CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator) > 0)
            {
                e.Handled = true;
            }
        }
    }
}
