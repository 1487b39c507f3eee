using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dentist;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace Tests
{
    /// <summary>The ambulatory sheets screen (formAmbLista), its prints, Талон за МЕ (formBlank6) and Моите отчети.</summary>
    public class AmbListaTests
    {
        /// <summary>
        /// Reads a field of any visibility by name. A misspelt name makes GetField return null, and
        /// the test then fails with a NullReferenceException.
        /// </summary>
        internal static object F(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Runs each statement in its own command, in the order given. A failing statement throws,
        /// and the ones after it are not run.
        /// </summary>
        internal static void Exec(params string[] sql)
        {
            foreach (string s in sql)
                using (FbCommand c = new FbCommand(s, MainForm.mainConn)) c.ExecuteNonQuery();
        }

        /// <summary>
        /// Doctor 1 (signed in) and 2; sheets 1001 (5.3, т. 293), 1002 (10.3, т. 297, specialised, patient
        /// in unfavourable conditions), 1003 (20.4, т. 298) of doctor 1 and 1004 (6.3, т. 293) of doctor 2.
        /// </summary>
        static void Sheets()
        {
            // Doctor 1 and procedures 6, 8, 10 and 11 are not inserted here; the rows below rely
            // on them already being there.
            DentistDb.New156();
            Exec("INSERT INTO USERS (ID, NAME, LNAME, FAMILY) VALUES (2, 'd2', 'Мария', 'Второва')",
                "INSERT INTO PAZIENT (ID, ID_LEKAR, NAME, PREZIME, FAMILY, EGN, IS_NEBLAG) VALUES (101, 1, 'Стоян', 'Иванов', 'Пациентов', '8001010001', 0)",
                "INSERT INTO PAZIENT (ID, ID_LEKAR, NAME, PREZIME, FAMILY, EGN, IS_NEBLAG) VALUES (102, 1, 'Елена', 'Петрова', 'Неблагова', '8001010002', 1)",
                "INSERT INTO PAZIENT (ID, ID_LEKAR, NAME, PREZIME, FAMILY, EGN, IS_NEBLAG) VALUES (103, 2, 'Георги', 'Колев', 'Другов', '8001010003', 0)",
                "UPDATE MANIPUL SET SPEZIAL=1 WHERE ID=10",
                "INSERT INTO AMBLIST VALUES (1, 101, 1001, 2026, '05.03.2026')",
                "INSERT INTO AMBLIST VALUES (1, 102, 1002, 2026, '10.03.2026')",
                "INSERT INTO AMBLIST VALUES (1, 101, 1003, 2026, '20.04.2026')",
                "INSERT INTO AMBLIST VALUES (2, 103, 1004, 2026, '06.03.2026')",
                "INSERT INTO AMBLIST_DEI (ID_LEKAR, ID_PAZIENT, ID_AMB, ID_UNI, YEARS, DATES, DIAG, ZUB, DEINOST, KOD_DEINOST, ID_MANIPUL) VALUES (1, 101, 1001, 1, 2026, '05.03.2026', 'K02.1', 36, 'Обтурация с амалгама', '300', 6)",
                "INSERT INTO AMBLIST_DEI (ID_LEKAR, ID_PAZIENT, ID_AMB, ID_UNI, YEARS, DATES, DIAG, ZUB, DEINOST, KOD_DEINOST, ID_MANIPUL) VALUES (1, 101, 1001, 2, 2026, '05.03.2026', 'K04.0', 46, 'Лечение на пулпит', '300', 11)",
                "INSERT INTO AMBLIST_DEI (ID_LEKAR, ID_PAZIENT, ID_AMB, ID_UNI, YEARS, DATES, DIAG, ZUB, DEINOST, KOD_DEINOST, ID_MANIPUL) VALUES (1, 102, 1002, 1, 2026, '10.03.2026', 'K04.0', 75, 'Лечение на временен зъб', '304', 10)",
                "INSERT INTO AMBLIST_DEI (ID_LEKAR, ID_PAZIENT, ID_AMB, ID_UNI, YEARS, DATES, DIAG, ZUB, DEINOST, KOD_DEINOST, ID_MANIPUL) VALUES (1, 101, 1003, 1, 2026, '20.04.2026', 'K02.0', 11, 'Екстракция', '305', 8)",
                "INSERT INTO AMBLIST_DEI (ID_LEKAR, ID_PAZIENT, ID_AMB, ID_UNI, YEARS, DATES, DIAG, ZUB, DEINOST, KOD_DEINOST, ID_MANIPUL) VALUES (2, 103, 1004, 1, 2026, '06.03.2026', 'K02.1', 21, 'Обтурация', '300', 6)");
        }

        /// <summary>
        /// The period is all of March 2026, so sheet 1003 (20.4) falls outside it unless all dates
        /// are searched.
        /// </summary>
        static formAmbLista Open()
        {
            formAmbLista f = new formAmbLista();
            f.Show();
            ((DateTimePicker)F(f, "dateTimePicker1")).Value = new DateTime(2026, 3, 1);
            ((DateTimePicker)F(f, "dateTimePicker2")).Value = new DateTime(2026, 3, 31);
            return f;
        }

        /// <summary>Sets the filters as the user does, presses Покажи and returns the sheet numbers shown.</summary>
        static string Search(formAmbLista f, string point, bool allDates = false, bool spec = false, bool allDoctors = false)
        {
            ((ComboBox)F(f, "comboBox1")).Text = point;
            ((CheckBox)F(f, "chDate")).Checked = allDates;
            ((CheckBox)F(f, "checkBox2")).Checked = spec;
            f.checkBox1.Checked = allDoctors;
            ((Button)F(f, "button1")).PerformClick();
            return Shown(f);
        }

        /// <summary>
        /// Every check of the grid also checks that the count label agrees with it. Cell 2 holds
        /// the sheet number.
        /// </summary>
        static string Shown(formAmbLista f)
        {
            DataGridView g = (DataGridView)F(f, "gridAmb");
            Assert.Equal("Общо: " + g.Rows.Count, ((Label)F(f, "label3")).Text);
            return string.Join(",", g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value.ToString()));
        }

        [Fact]
        public void SheetListSearchesByPeriodPointSpecialisedDoctorAndNumber()
        {
            Sheets();
            formAmbLista f = Open();
            try
            {
                // Only the signed-in doctor's sheets in the period are listed. 1003 is in April
                // and 1004 belongs to doctor 2.
                Assert.Equal("1001,1002", Search(f, "Всички"));
                Assert.Equal("1001", Search(f, "т. 293"));
                Assert.Equal("1002", Search(f, "т. 297"));
                Assert.Equal("", Search(f, "т. 298"));
                Assert.Equal("1003", Search(f, "т. 298", allDates: true));
                // Only patient 102 has IS_NEBLAG=1.
                Assert.Equal("1002", Search(f, "Неблагоприятни"));
                Assert.Equal("1002", Search(f, "Всички", spec: true));
                // With all doctors, doctor 2's 1004 joins at the same point and sorts after 1001.
                Assert.Equal("1001,1004", Search(f, "т. 293", allDoctors: true));
                DataGridView g = (DataGridView)F(f, "gridAmb");
                // Row 1 is sheet 1004. Cell 5 is the patient's family, cell 8 the doctor's family,
                // and the hidden cell 9 the doctor's ID.
                Assert.Equal("Другов", g.Rows[1].Cells[5].Value);
                Assert.Equal("Второва", g.Rows[1].Cells[8].Value);
                Assert.Equal(2, g.Rows[1].Cells[9].Value);
                Assert.False(g.Columns[0].Visible || g.Columns[9].Visible);
                // Typed digit by digit: each keystroke searches again.
                TextBox no = (TextBox)F(f, "textBox1");
                // "100" begins every sheet number yet lists nothing, so the number is matched
                // whole, not as a prefix.
                no.Text = "100";
                Assert.Equal("", Shown(f));
                no.Text = "1004";
                Assert.Equal("1004", Shown(f));
            }
            finally { f.Close(); }
        }

        /// <summary>
        /// Single() fails the test if the printer dialog ever has a second checkbox, or a second
        /// button with the same result.
        /// </summary>
        static void Printer(Form d, bool ok)
        {
            d.Controls.OfType<CheckBox>().Single().Checked = false;
            d.Controls.OfType<Button>().Single(b => b.DialogResult == (ok ? DialogResult.OK : DialogResult.Cancel)).PerformClick();
        }

        [Fact]
        public void SelectedSheetsPrintOnThePrinterChosenOnceAndNothingWhenCancelled()
        {
            Sheets();
            formAmbLista f = Open();
            try
            {
                Search(f, "Всички");
                DataGridView g = (DataGridView)F(f, "gridAmb");
                g.Rows[0].Selected = true;
                g.Rows[1].Selected = true;
                int dialogs = 0;
                DateTime stamp = TestEnv.PdfStamp();
                TestEnv.WithModal(() => ((Button)F(f, "newHours")).PerformClick(), d => { dialogs++; Printer(d, true); });
                // Two selected sheets, one printer dialog: the printer is chosen once for the
                // whole batch.
                Assert.Equal(1, dialogs);
                // Other prints may land in the same folder meanwhile.
                var pdfs = new System.Collections.Generic.List<string>();
                // Polls for up to six rounds until both sheet PDFs appear. The title filter leaves
                // out unrelated PDFs.
                for (int n = 2; pdfs.Count < 2 && n < 8; n++)
                    pdfs = TestEnv.PdfsSince(stamp, n, 30).Where(t => t.Contains("АМБУЛАТОРЕН ЛИСТ")).ToList();
                string p1 = pdfs.Single(t => t.Contains("Стоян Иванов Пациентов"));
                Assert.Contains("1001", p1);
                Assert.Contains("8001010001", p1);
                Assert.Contains("Обтурация с амалгама", p1);
                Assert.Contains("Лечение на пулпит", p1);
                Assert.Contains("05.03.2026", p1);
                string p2 = pdfs.Single(t => t.Contains("Елена Петрова Неблагова"));
                Assert.Contains("1002", p2);
                Assert.Contains("Лечение на временен зъб", p2);
                // Doctor 1 is the user already in the database under this name; none is inserted
                // here.
                Assert.Contains("Иван Иванов", p2);

                stamp = TestEnv.PdfStamp();
                TestEnv.WithModal(() => ((Button)F(f, "newHours")).PerformClick(), d => Printer(d, false));
                // Cancelling the printer dialog produces no new sheet of patient 101.
                Assert.DoesNotContain(TestEnv.PdfsSince(stamp, 1, 10), t => t.Contains("Пациентов"));
            }
            finally { f.Close(); }
        }

        [Fact]
        public void ListPrintOpensOnTheGridRowsWithChosenColumns()
        {
            Sheets();
            formAmbLista f = Open();
            try
            {
                DataTable data = null;
                string page = null;
                Action print = () => TestEnv.WithModal(() => ((Button)F(f, "button2")).PerformClick(), d =>
                {
                    data = ((EMGHtmlPrint.EMGPrintDialog)d).Data;
                    // getHtml is private and is reached by reflection. The dialog is then closed,
                    // so nothing is actually printed.
                    page = (string)d.GetType().GetMethod("getHtml", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, null);
                    d.Close();
                });
                // Before any search: the title and the column heads, no rows.
                print();
                Assert.Contains("<th>Амб.No</th>", page);
                // With no search done, only the header row is rendered.
                Assert.DoesNotContain("<td>", page);

                Search(f, "Всички");
                print();
                // Same instance: the dialog prints the grid's own table, so the printout follows
                // whatever the grid holds.
                Assert.Same(((DataGridView)F(f, "gridAmb")).DataSource, data);
                Assert.Contains("Списък на амбулаторните листа за период от 01.03.2026 до 31.03.2026<p>Всички</p>", page);
                foreach (string s in new[] { "Амб.No", "ЕГН", "<td>05.03.2026</td><td>1001</td><td>Стоян</td><td>Пациентов</td><td>8001010001</td>", "<td>10.03.2026</td><td>1002</td>" })
                    Assert.Contains(s, page);
                // Dates are printed without a time part.
                Assert.DoesNotContain("0:00", page);
                // Doctor 2's sheet is not in the grid, so nothing of it reaches the print.
                Assert.DoesNotContain("Второва", page);
            }
            finally { f.Close(); }
        }
    }
}
