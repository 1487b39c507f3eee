/*
 * Tests the slip screen formBlank6, with its diagnosis chooser formMKB10, and the report screen
 * formUseOtchet, each on a fresh database at 156. The slip test runs under the bg-BG culture.
 * Validation messages are counted by Save, and the slip number is followed through the DOCSBROI
 * counter across saving, reopening and starting a new slip. The report test sets a period and then
 * generates the report under all 12 combinations of MainForm.srv_rejim, OTCHET.PRILAGANE and the
 * all-dates box. It expects no message except the first one, shown when no report is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dentist;
using FirebirdSql.Data.FirebirdClient;
using Xunit;
using static Tests.AmbListaTests;
using static Tests.DentistScreenTests;

using static Tests.DentistDb;

namespace Tests
{
    /// <summary>Талон за МЕ (formBlank6 with formMKB10) and Моите отчети (formUseOtchet).</summary>
    public class ReportsTests
    {
        /// <summary>Presses ЗАПИС and returns the number of messages it showed.</summary>
        static int Save(formBlank6 f)
        {
            // Each window the press opens is closed and counted. 0 means the save passed every
            // check.
            int messages = 0;
            TestEnv.WithModal(() => ((Button)F(f, "button44")).PerformClick(), d => { messages++; d.Close(); });
            return messages;
        }

        [Fact]
        public void SlipGetsTheNextNumberIsSavedWithMkb10DiagnosesAndTheLastOneReopensFromTheMainWindow()
        {
            // The slip passes its date as the picker's text (dd.MM.yyyy), which the client reads in
            // the user's culture: the program's users work in Bulgarian.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The previous culture is restored in finally, so a failing assert does not leave
            // bg-BG set for other tests.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("bg-BG");
            try { Slip(); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        static void Slip()
        {
            DentistDb.New156();
            int paz = NewPaz(1, "Ана", "Иванова");
            // Sheet 1001 for the patient, plus a slip counter (DOCS 5) of doctor 1 standing at 7,
            // so a new slip should take 7 + 1 = 8.
            Exec("INSERT INTO AMBLIST (ID_LEKAR,ID_PAZIENT,AMBLIST_NO,YEARS,DATES) VALUES (1," + paz + ",1001,2026,'05.03.2026')",
                "INSERT INTO DOCSBROI (ID_LEKAR, NUMBER, DOCS) VALUES (1, 7, 5)");
            List<string> seen = new List<string>();
            using (MainForm m = Open(paz))
            {
                // No slip on the sheet yet: the button opens a new one with the next number.
                Modal(() => C<Button>(m, "btnBlank6").PerformClick(), d =>
                {
                    formBlank6 f = (formBlank6)d;
                    seen.Add(f.blank_n.Text);
                    // Specialist, type and main diagnosis are each required in turn.
                    seen.Add(Save(f).ToString());
                    f.simp1.Text = "123456789";
                    f.simp2.Text = "2002";
                    // With both specialist codes filled, the save is still refused with one
                    // message, because the type is missing.
                    seen.Add(Save(f).ToString());
                    // Choosing index 1 puts the type code "62" into txtTip.
                    f.comboBox2.SelectedIndex = 1;
                    seen.Add(f.txtTip.Text);
                    // With the type chosen, the save is still refused once because the main
                    // diagnosis is missing, and AMB_BL_6 is still empty, so the entry is "1 0".
                    seen.Add(Save(f) + " " + Count("AMB_BL_6"));

                    // The diagnosis is searched and chosen in formMKB10; cancelling there changes nothing.
                    TestEnv.WithModal(() => ((Button)F(f, "button22")).PerformClick(), q =>
                    {
                        ((TextBox)F(q, "textBox1")).Text = "пулпит";
                        // The search lists one row for the word, and button2 takes it, so mkb1
                        // becomes K04.0.
                        seen.Add(((DataGridView)F(q, "gridMKB")).Rows.Count.ToString());
                        ((formMKB10)q).button2.PerformClick();
                    });
                    // The second chooser is cancelled with button3: mkb2 stays empty and
                    // formMKB10.retMKB reads empty.
                    TestEnv.WithModal(() => ((Button)F(f, "button6")).PerformClick(), q => ((formMKB10)q).button3.PerformClick());
                    seen.Add(f.mkb1.Text + "|" + f.mkb2.Text + "|" + formMKB10.retMKB);
                    // With the sheet's date set, the save shows no message, giving the last "0".
                    f.dateTimePicker1.Value = new DateTime(2026, 3, 5);
                    seen.Add(Save(f).ToString());
                });
                // In order: the number 8, the three refusals (the third with 0 rows), the type 62,
                // the 1 search hit, the two diagnosis fields with retMKB, and the save with no
                // message.
                Assert.Equal(new[] { "8", "1", "1", "62", "1 0", "1", "K04.0||", "0" }, seen);
                Assert.Equal("8|2026-03-05|123456789|2002|K04.0||62", Scalar("SELECT NOMER||'|'||DATES||'|'||KOD_SIMP1||'|'||KOD_SIMP2||'|'||MKB1||'|'||MKB2||'|'||TIP FROM AMB_BL_6 WHERE ID_LEKAR=1 AND ID_PAZIENT=" + paz + " AND ID_AMB=1001 AND YEARS=2026"));
                // Saving the new slip moved the counter from 7 to 8.
                Assert.Equal(8, Scalar("SELECT NUMBER FROM DOCSBROI WHERE ID_LEKAR=1 AND DOCS=5"));

                // Now the user is asked: the last saved slip opens with its fields and is edited in
                // place, the counter stays; a new one takes the next number.
                seen.Clear();
                Modal(() => C<Button>(m, "btnBlank6").PerformClick(), d =>
                {
                    // button0 in the question reopens the last saved slip.
                    if (d is diagQuestion) { Click(d, "button0"); return; }
                    formBlank6 f = (formBlank6)d;
                    // The reopened slip shows number 8, its date, the type text "[62]
                    // Рентгенография", both specialist codes and K04.0.
                    seen.Add(string.Join("|", f.blank_n.Text, f.dateTimePicker1.Text, f.comboBox2.Text, f.simp1.Text, f.simp2.Text, f.mkb1.Text));
                    f.mkb1.Text = "K02.1";
                    Click(f, "button44");
                });
                Modal(() => C<Button>(m, "btnBlank6").PerformClick(), d =>
                {
                    // button1 starts a new slip. It shows number 9 and is closed without saving.
                    if (d is diagQuestion) { Click(d, "button1"); return; }
                    seen.Add(((formBlank6)d).blank_n.Text);
                    d.Close();
                });
            }
            Assert.Equal(new[] { "8|05.03.2026|[62] Рентгенография|123456789|2002|K04.0", "9" }, seen);
            // Still one row, now with K02.1, so the reopened slip was updated in place.
            Assert.Equal("K02.1|1", Scalar("SELECT MAX(MKB1)||'|'||COUNT(*) FROM AMB_BL_6"));
            // The counter is still 8: reopening took no number, and the 9 that was offered was
            // never saved.
            Assert.Equal(8, Scalar("SELECT NUMBER FROM DOCSBROI WHERE ID_LEKAR=1 AND DOCS=5"));
        }

        [Fact]
        public void MyReportIsGeneratedForAPeriodAndAllDatesUnderEachPriceRule()
        {
            DentistDb.New156();
            // Procedure 11 has no NZOK price, which none of its rules reads.
            Exec("UPDATE MANIPUL SET ZENA=30, ZENA_NZOK=4, ZENA_FROM_NZOK=17, KOEF=2 WHERE ID IN (6, 11)", "UPDATE MANIPUL SET ZENA_NZOK=NULL WHERE ID=11",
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
            // Procedure 6 is done for the NZOK patient inside the chosen period and for the
            // private patient outside it. Procedure 11 is done inside it. Each procedure sits
            // under two NZOK_PAY rules of the one report: 0 and 1 for 6, 2 and 3 for 11.
            formUseOtchet f = new formUseOtchet();
            f.Show();
            try
            {
                Button generate = (Button)F(f, "button1");
                int messages = 0;
                // Counts and closes each message, so a run that shows one raises messages above
                // the expected value.
                Action<Form> count = d => { messages++; d.Close(); };
                // Nothing chosen yet: the user is asked to choose a report.
                TestEnv.WithModal(() => generate.PerformClick(), count);
                Assert.Equal(1, messages);

                ToolStripComboBox combo = (ToolStripComboBox)F(f, "comboOtc");
                // The combo lists the single report of doctor 1.
                Assert.Equal(new object[] { "Месечен" }, combo.Items.Cast<object>());
                combo.SelectedIndex = 0;
                ((DateTimePicker)F(f, "dateOt")).Value = new DateTime(2026, 3, 1);
                ((DateTimePicker)F(f, "dateTo")).Value = new DateTime(2026, 3, 31);
                // 2 × 3 × 2 = 12 generations. messages must stay at 1, so none of them may show a
                // message.
                foreach (int rejim in new[] { 0, 1 })
                    foreach (int prilagane in new[] { 1, 2, 3 })
                        foreach (bool allDates in new[] { false, true })
                        {
                            MainForm.srv_rejim = rejim;
                            // No WHERE clause is needed, because OTCHET holds the one report.
                            Exec("UPDATE OTCHET SET PRILAGANE=" + prilagane);
                            ((CheckBox)F(f, "checkBox1")).Checked = allDates;
                            TestEnv.WithModal(() => generate.PerformClick(), count);
                        }
                Assert.Equal(1, messages);
            }
            finally
            {
                // srv_rejim is static and is reset so that later tests do not inherit the last
                // value set by the loop.
                MainForm.srv_rejim = 0;
                f.Close();
            }
        }
    }
}
