using System;
using System.Linq;
using System.Windows.Forms;
using Dentist;
using FirebirdSql.Data.FirebirdClient;
using Xunit;
using static Tests.AmbListaTests;

using static Tests.DentistDb;

namespace Tests
{
    /// <summary>Талон за МЕ (formBlank6 with formMKB10) and Моите отчети (formUseOtchet).</summary>
    public class ReportsTests
    {
        static formBlank6 Slip(string mode)
        {
            formBlank6 f = new formBlank6();
            f.is_update = mode;
            f.id_lekar = "1";
            f.id_pazient = "101";
            f.id_amb = "1001";
            f.years = "2026";
            if (mode == "update")
            {
                f.blank_n.Text = "8";
                f.txtTip.Text = "62";
            }
            f.Show();
            return f;
        }

        /// <summary>Presses ЗАПИС and returns the number of messages it showed.</summary>
        static int Save(formBlank6 f)
        {
            int messages = 0;
            TestEnv.WithModal(() => ((Button)F(f, "button44")).PerformClick(), d => { messages++; d.Close(); });
            return messages;
        }

        [Fact]
        public void SlipGetsTheNextNumberIsSavedWithMkb10DiagnosesAndEdited()
        {
            // The slip passes its date as the picker's text (dd.MM.yyyy), which the client reads in
            // the user's culture: the program's users work in Bulgarian.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("bg-BG");
            try { Slip(); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        static void Slip()
        {
            DentistDb.New156();
            Exec("INSERT INTO DOCSBROI (ID_LEKAR, NUMBER, DOCS) VALUES (1, 7, 5)");
            formBlank6 f = Slip("insert");
            Assert.Equal("8", f.blank_n.Text);

            // Specialist, type and main diagnosis are each required in turn.
            Assert.Equal(1, Save(f));
            f.simp1.Text = "1001";
            f.simp2.Text = "2002";
            Assert.Equal(1, Save(f));
            f.comboBox2.SelectedIndex = 1;
            Assert.Equal("62", f.txtTip.Text);
            Assert.Equal(1, Save(f));
            Assert.False(f.IsDisposed);
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AMB_BL_6")));

            // The diagnosis is searched and chosen in formMKB10; cancelling there changes nothing.
            int found = 0;
            TestEnv.WithModal(() => ((Button)F(f, "button22")).PerformClick(), d =>
            {
                ((TextBox)F(d, "textBox1")).Text = "пулпит";
                found = ((DataGridView)F(d, "gridMKB")).Rows.Count;
                ((formMKB10)d).button2.PerformClick();
            });
            Assert.Equal(1, found);
            Assert.Equal("K04.0", f.mkb1.Text);
            TestEnv.WithModal(() => ((Button)F(f, "button6")).PerformClick(), d => ((formMKB10)d).button3.PerformClick());
            Assert.Equal("", f.mkb2.Text);
            Assert.Equal("", formMKB10.retMKB);

            Assert.Equal(0, Save(f));
            Assert.True(f.IsDisposed);
            Assert.Equal("8|1001|2002|K04.0||62", Scalar("SELECT NOMER||'|'||KOD_SIMP1||'|'||KOD_SIMP2||'|'||MKB1||'|'||MKB2||'|'||TIP FROM AMB_BL_6 WHERE ID_LEKAR=1 AND ID_PAZIENT=101 AND ID_AMB=1001 AND YEARS=2026"));
            Assert.Equal(8, Scalar("SELECT NUMBER FROM DOCSBROI WHERE ID_LEKAR=1 AND DOCS=5"));

            // The saved slip opened again, with its fields as the caller fills them, is edited in
            // place; the counter stays.
            f = Slip("update");
            Assert.Equal("[62] Рентгенография", f.comboBox2.Text);
            f.simp1.Text = "1001";
            f.mkb1.Text = "K02.1";
            Assert.Equal(0, Save(f));
            Assert.Equal("K02.1|1", Scalar("SELECT MAX(MKB1)||'|'||COUNT(*) FROM AMB_BL_6"));
            Assert.Equal(8, Scalar("SELECT NUMBER FROM DOCSBROI WHERE ID_LEKAR=1 AND DOCS=5"));
        }

        [Fact]
        public void MyReportIsGeneratedForAPeriodAndAllDatesUnderEachPriceRule()
        {
            DentistDb.New156();
            Exec("UPDATE MANIPUL SET ZENA=30, ZENA_NZOK=4, ZENA_FROM_NZOK=17, KOEF=2 WHERE ID IN (6, 11)",
                "INSERT INTO PAZIENT (ID, ID_LEKAR, NAME, IS_NZOK) VALUES (101, 1, 'НЗОК', 1)",
                "INSERT INTO PAZIENT (ID, ID_LEKAR, NAME, IS_NZOK) VALUES (102, 1, 'Частен', 0)",
                "INSERT INTO MANIPUL_PAZIENT (ID_LEKAR, ID_PAZIENT, ID_MANIPUL, DATES, ZENA, NAPRAVIL_LEKAR) VALUES (1, 101, 6, '05.03.2026', 25, 1)",
                "INSERT INTO MANIPUL_PAZIENT (ID_LEKAR, ID_PAZIENT, ID_MANIPUL, DATES, ZENA, NAPRAVIL_LEKAR) VALUES (1, 102, 6, '05.05.2026', 30, 1)",
                "INSERT INTO MANIPUL_PAZIENT (ID_LEKAR, ID_PAZIENT, ID_MANIPUL, DATES, ZENA, NAPRAVIL_LEKAR) VALUES (1, 101, 11, '06.03.2026', 50, 1)",
                "INSERT INTO OTCHET (ID, ID_LEKAR, NAME, PRILAGANE) VALUES (1, 1, 'Месечен', 3)",
                "INSERT INTO OTCHET_TOCHKA (ID_UNI, ID_OTCHET, ID_LEKAR, KOD, NAME) VALUES (1, 1, 1, 'т.1', 'Обтурации')",
                "INSERT INTO OTCHET_TOCHKA (ID_UNI, ID_OTCHET, ID_LEKAR, KOD, NAME) VALUES (2, 1, 1, 'т.2', 'Лечения')",
                "INSERT INTO OTCHET_DEINOST (ID_OTCHET, ID_TOCHKA, ID_LEKAR, ID_DEINOST, NZOK_PAY) VALUES (1, 1, 1, 6, 0)",
                "INSERT INTO OTCHET_DEINOST (ID_OTCHET, ID_TOCHKA, ID_LEKAR, ID_DEINOST, NZOK_PAY) VALUES (1, 1, 1, 6, 1)",
                "INSERT INTO OTCHET_DEINOST (ID_OTCHET, ID_TOCHKA, ID_LEKAR, ID_DEINOST, NZOK_PAY) VALUES (1, 2, 1, 11, 2)",
                "INSERT INTO OTCHET_DEINOST (ID_OTCHET, ID_TOCHKA, ID_LEKAR, ID_DEINOST, NZOK_PAY) VALUES (1, 2, 1, 11, 3)");
            formUseOtchet f = new formUseOtchet();
            f.Show();
            try
            {
                Button generate = (Button)F(f, "button1");
                int messages = 0;
                Action<Form> count = d => { messages++; d.Close(); };
                // Nothing chosen yet: the user is asked to choose a report.
                TestEnv.WithModal(() => generate.PerformClick(), count);
                Assert.Equal(1, messages);

                ToolStripComboBox combo = (ToolStripComboBox)F(f, "comboOtc");
                Assert.Equal(new object[] { "Месечен" }, combo.Items.Cast<object>());
                combo.SelectedIndex = 0;
                ((DateTimePicker)F(f, "dateOt")).Value = new DateTime(2026, 3, 1);
                ((DateTimePicker)F(f, "dateTo")).Value = new DateTime(2026, 3, 31);
                foreach (int rejim in new[] { 0, 1 })
                    foreach (int prilagane in new[] { 1, 2, 3 })
                        foreach (bool allDates in new[] { false, true })
                        {
                            MainForm.srv_rejim = rejim;
                            Exec("UPDATE OTCHET SET PRILAGANE=" + prilagane);
                            ((CheckBox)F(f, "checkBox1")).Checked = allDates;
                            TestEnv.WithModal(() => generate.PerformClick(), count);
                        }
                Assert.Equal(1, messages);
            }
            finally
            {
                MainForm.srv_rejim = 0;
                f.Close();
            }
        }
    }
}
