/*
 * Drives the program's windows as a user would, each test on a fresh database from
 * DentistDb.New156, which leaves MainForm.mainConn open and signs in doctor 1. A test inserts rows
 * with Scalar, opens MainForm on a patient, and presses buttons or menu items. Windows that open
 * modally are answered in handlers passed to Modal, a wrapper over TestEnv.WithModal. Handlers
 * press buttons through Click, which queues the press so the handler returns first. Results are
 * checked on the screens' controls and by counting table rows. MainForm.mainConn and
 * splashForm.id_lekar are static, so each test relies on its own New156 call at its start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Dentist;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

using static Tests.DentistDb;

namespace Tests
{
    /// <summary>The sign-in, the main window and the screens it opens, clicked through as a user does.</summary>
    public class DentistScreenTests
    {
        /// <summary>
        /// Inserts the row with a fixed EGN and reads back, through RETURNING, the ID that the
        /// sequence ID_PAZIENT gave it.
        /// </summary>
        internal static int NewPaz(int lekar, string name, string family)
        {
            return Convert.ToInt32(Scalar("INSERT INTO PAZIENT (ID,ID_LEKAR,NAME,FAMILY,EGN) VALUES (NEXT VALUE FOR ID_PAZIENT," + lekar + ",'" + name + "','" + family + "','8001011234') RETURNING ID"));
        }

        /// <summary>
        /// Find with true also searches nested containers. An empty result throws
        /// IndexOutOfRangeException at [0], and a control of another type throws
        /// InvalidCastException.
        /// </summary>
        internal static T C<T>(Control f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }

        /// <summary>Clicks once the handler has returned, so a window the click opens is handed over in turn.</summary>
        internal static void Click(Control f, string name)
        {
            // The button is looked up only when the queued action runs on f's thread, not when
            // Click is called.
            f.BeginInvoke(new Action(() => C<Button>(f, name).PerformClick()));
        }

        /// <summary>
        /// The close is queued on f's thread, so it runs after the current handler has returned.
        /// </summary>
        static void CloseLater(Form f)
        {
            f.BeginInvoke(new Action(f.Close));
        }

        /// <summary>
        /// TestEnv.WithModal, where a window the handler cannot answer closes every open dialog, so a
        /// broken job fails its asserts instead of hanging.
        /// </summary>
        internal static void Modal(Action action, Action<Form> handler)
        {
            // A handler that throws, whether from an assert, a missing control or a failed cast,
            // is caught here. The exception is not rethrown, so the test's later asserts report
            // the failure.
            TestEnv.WithModal(action, f =>
            {
                try { handler(f); }
                catch (Exception)
                {
                    // The window that could not be answered is closed first, which ends its own
                    // modal loop.
                    f.Close();
                    // ToList takes a snapshot of the other modal forms before any close is queued.
                    foreach (Form o in Application.OpenForms.Cast<Form>().Where(o => o.Modal && o != f).ToList()) CloseLater(o);
                }
            });
        }

        /// <summary>The main window of the signed-in doctor with the patient selected.</summary>
        internal static MainForm Open(int paz)
        {
            // Show rather than ShowDialog keeps the call returning, so the test can go on working
            // with the window.
            MainForm m = new MainForm();
            m.Show();
            DataGridView g = C<DataGridView>(m, "gridPaz");
            // Column 0 is compared with the patient ID. When no row matches, as with Open(0), this
            // loop selects nothing; with duplicate IDs the last match wins.
            foreach (DataGridViewRow r in g.Rows)
                if (Convert.ToInt32(r.Cells[0].Value) == paz) g.CurrentCell = r.Cells[1];
            return m;
        }

        /// <summary>
        /// Presses a top-level item of the main menu, found by its name, and answers the windows it
        /// opens through Modal.
        /// </summary>
        static void Menu(MainForm m, string item, Action<Form> handler)
        {
            Modal(() => m.MainMenuStrip.Items[item].PerformClick(), handler);
        }

        [Fact]
        public void SignIn_ListsTheDoctorsOfUsers_AndSignsInTheChosenOne()
        {
            DentistDb.New156();
            // A second doctor, ID 7, is added next to the schema's doctor 1, so the combo should
            // list two entries.
            Scalar("INSERT INTO USERS (ID,TITLE,LNAME,FAMILY) VALUES (7,'д-р','Мария','Георгиева')");
            List<string> names = new List<string>();
            DialogResult r = DialogResult.None;
            // The using block disposes the sign-in form after ShowDialog has returned the result
            // stored in r.
            using (splashForm s = new splashForm())
                Modal(() => r = s.ShowDialog(), f =>
                {
                    ComboBox c = C<ComboBox>(f, "comboLekar");
                    names.AddRange(c.Items.Cast<object>().Select(o => o.ToString()));
                    // Index 1 is the added doctor. The asserts below expect "д-р Мария Георгиева",
                    // built from title, first name and family name, and then id_lekar 7.
                    c.SelectedIndex = 1;
                    Click(f, "button1");
                });
            Assert.Equal(new[] { "д-р Иван Иванов", "д-р Мария Георгиева" }, names);
            Assert.Equal(DialogResult.OK, r);
            Assert.Equal(7, splashForm.id_lekar);
        }

        [Fact]
        public void AmbSheet_NewOnesTakeTheNextNumbers_EditMovesNumberAndDateInAllTables_AUsedNumberIsRefused()
        {
            DentistDb.New156();
            int paz = NewPaz(1, "Ана", "Иванова");
            int y = DateTime.Today.Year;
            List<string> offered = new List<string>();
            using (MainForm m = Open(paz))
            {
                // Two presses of btnNewAmb. Each dialog offers the next number of this year with
                // today's date, so the expected values are "1 <today>" and then "2 <today>".
                for (int i = 0; i < 2; i++)
                    Modal(() => C<Button>(m, "btnNewAmb").PerformClick(), f =>
                    {
                        offered.Add(C<TextBox>(f, "txtAmbNo").Text + " " + C<DateTimePicker>(f, "dateAmb").Value.Date.ToString("dd.MM.yyyy"));
                        Click(f, "button1");
                    });
                string today = DateTime.Today.ToString("dd.MM.yyyy");
                Assert.Equal(new[] { "1 " + today, "2 " + today }, offered);
                // Both sheets are saved for doctor 1 and this patient, with this year in YEARS and
                // today in DATES.
                Assert.Equal(2, Count("AMBLIST WHERE ID_LEKAR=1 AND ID_PAZIENT=" + paz + " AND YEARS=" + y + " AND DATES=CURRENT_DATE"));
                Assert.Equal(2, C<DataGridView>(m, "gridAmb").Rows.Count);

                // Each of these tables gets a row pointing at sheet 1 through ID_AMB, and
                // MANIPUL_PAZIENT gets one through AMB. This lets the renumbering of sheet 1 be
                // seen in every table.
                string[] tables = { "AMBLIST_DEI", "AMB_BL_119A", "AMB_BL_3", "AMB_BL_3A", "AMB_BL_4_MDD", "AMB_BL_6" };
                foreach (string t in tables)
                    Scalar("INSERT INTO " + t + " (ID_LEKAR,ID_PAZIENT,ID_AMB,YEARS) VALUES (1," + paz + ",1," + y + ")");
                Scalar("INSERT INTO MANIPUL_PAZIENT (ID_LEKAR,ID_PAZIENT,AMB,YEARS) VALUES (1," + paz + ",1," + y + ")");

                // Sheet 1 becomes 9 on another day of the same month.
                DateTime day = DateTime.Today.Day == 1 ? DateTime.Today.AddDays(1) : DateTime.Today.AddDays(-1);
                // day stays in this month, and so in this year: on the 1st it moves forward one
                // day, on any later day it moves back one.
                DataGridView ga = C<DataGridView>(m, "gridAmb");
                // The first grid row is edited, and the asserts below expect it to be sheet 1.
                ga.CurrentCell = ga.Rows[0].Cells[0];
                Modal(() => C<Button>(m, "btnEditAmb").PerformClick(), f =>
                {
                    C<TextBox>(f, "txtAmbNo").Text = "9";
                    C<DateTimePicker>(f, "dateAmb").Value = day;
                    Click(f, "button1");
                });
                // The sheet now holds number 9 with the new day, and each linked row follows it to
                // 9.
                Assert.Equal(1, Count("AMBLIST WHERE AMBLIST_NO=9 AND DATES='" + day.ToString("dd.MM.yyyy") + "'"));
                foreach (string t in tables)
                    Assert.Equal(1, Count(t + " WHERE ID_AMB=9"));
                Assert.Equal(1, Count("MANIPUL_PAZIENT WHERE AMB=9"));
                // The counter of doctor 1 for document kind 1 now reads 9: the edit moved the
                // counter along with the number.
                Assert.Equal("9", dentistLib.getBroiach("1", "1", false));

                // Sheet 2 may not take the 9 of this year.
                int refused = 0;
                // The row is picked by its value, "2" in column 0, not by its position.
                ga.CurrentCell = ga.Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].Value.ToString() == "2").Cells[0];
                // The number dialog opens first and is given 9. Its button then opens a second
                // window, the refusal, which is counted and closed. The number dialog, still open,
                // is then queued to close so the modal chain ends.
                Modal(() => C<Button>(m, "btnEditAmb").PerformClick(), f =>
                {
                    if (f.Name == "formAmbEditNumber")
                    {
                        C<TextBox>(f, "txtAmbNo").Text = "9";
                        Click(f, "button1");
                        return;
                    }
                    refused++;
                    f.Close();
                    CloseLater(Application.OpenForms.Cast<Form>().First(o => o.Name == "formAmbEditNumber"));
                });
                // Exactly one refusal, and both numbers still occur once, so the refused edit
                // changed nothing.
                Assert.Equal(1, refused);
                Assert.Equal(1, Count("AMBLIST WHERE AMBLIST_NO=2"));
                Assert.Equal(1, Count("AMBLIST WHERE AMBLIST_NO=9"));
            }
        }

        [Fact]
        public void Debit_PlusAndMinusChangeTheBalance_PlusOnADebtBooksIncome_EmptySumOrOperatorRefused()
        {
            DentistDb.New156();
            int paz = NewPaz(1, "Ана", "Иванова");
            List<string> seen = new List<string>();
            int refused = 0;
            using (MainForm m = Open(paz))
                Modal(() => C<Button>(m, "btnDebit").PerformClick(), f =>
                {
                    if (f is formDebit)
                    {
                        formDebit d = (formDebit)f;
                        seen.Add(d.lblDebit.Text);
                        foreach (string step in new[] { "-30", "+10" })
                        {
                            // The first character of step gives the operator, "-" or "+", and the
                            // rest gives the amount, "30" or "10".
                            C<ComboBox>(f, "txtOperat").SelectedItem = step.Substring(0, 1);
                            C<TextBox>(f, "txtSum").Text = step.Substring(1);
                            // Pressed directly rather than through Click, so lblDebit can be read
                            // right after each step: 0 - 30 = -30, then -30 + 10 = -20.
                            C<Button>(f, "button1").PerformClick();
                            seen.Add(d.lblDebit.Text);
                        }
                        // An empty sum is pressed through Click, because the refusal it shows is
                        // answered by this same handler.
                        C<TextBox>(f, "txtSum").Text = "";
                        Click(f, "button1");
                        return;
                    }
                    refused++;
                    f.Close();
                    formDebit o = Application.OpenForms.OfType<formDebit>().First();
                    if (refused == 1)
                    {
                        C<TextBox>(o, "txtSum").Text = "5";
                        C<ComboBox>(o, "txtOperat").SelectedIndex = -1;
                        Click(o, "button1");
                    }
                    else
                        CloseLater(o);
                });
            // The comma is replaced by a point so that the check does not depend on the culture's
            // decimal separator.
            Assert.Equal(new[] { "0.00", "-30.00", "-20.00" }, seen.Select(s => s.Replace(',', '.')));
            Assert.Equal(2, refused);
            Assert.Equal(-20.0, Convert.ToDouble(Scalar("SELECT DEBIT FROM DEBIT WHERE ID_LEKAR=1 AND ID_PAZIENT=" + paz)));
            // Only the +10, applied while the balance was negative, booked income: a single PRIHOD
            // row of 10 with ID_UNI 1.
            Assert.Equal(10.0, Convert.ToDouble(Scalar("SELECT SUMA FROM PRIHOD WHERE ID_LEKAR=1 AND ID_UNI=1")));
            Assert.Equal(1, Count("PRIHOD"));
        }

        [Fact]
        public void ExportOneAndAllPatientsToXml_ThenImportTheFileAsNewPatients()
        {
            DentistDb.New156();
            int ana = NewPaz(1, "Ана", "Иванова");
            NewPaz(1, "Боян", "Петров");
            // This patient belongs to doctor 2, so it must stay out of doctor 1's export of all
            // patients.
            NewPaz(2, "Цвета", "Колева");
            // Unique names in the temp folder keep runs from sharing files.
            string one = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            string all = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            using (MainForm m = Open(ana))
            {
                foreach (string file in new[] { one, all })
                    Menu(m, "mnuExport", f =>
                    {
                        // In the question, button0 exports the selected patient and button1
                        // exports all patients. formExport takes the path and button2 starts the
                        // job. Any later window is closed, and the export form is queued to close.
                        if (f is diagQuestion) Click(f, file == one ? "button0" : "button1");
                        else if (f is formExport) { ((formExport)f).txtFile.Text = file; Click(f, "button2"); }
                        else { f.Close(); CloseLater(Application.OpenForms.OfType<formExport>().First()); }
                    });
                XmlDocument x = new XmlDocument();
                x.Load(one);
                Assert.Equal(new[] { "Ана" }, x.SelectNodes("/emg/patients/name").Cast<XmlNode>().Select(n => n.InnerText));
                x.Load(all);
                // The file of all patients holds only doctor 1's two patients, sorted here because
                // their order in the file is not checked.
                Assert.Equal(new[] { "Ана", "Боян" }, x.SelectNodes("/emg/patients/name").Cast<XmlNode>().Select(n => n.InnerText).OrderBy(s => s));

                Menu(m, "mnuImport", f =>
                {
                    if (f is formExport) { ((formExport)f).txtFile.Text = all; Click(f, "button2"); }
                    else { f.Close(); CloseLater(Application.OpenForms.OfType<formExport>().First()); }
                });
                // Importing the all-patients file adds copies for doctor 1, so Боян now occurs
                // twice.
                Assert.Equal(2, Count("PAZIENT WHERE ID_LEKAR=1 AND NAME='Боян'"));
                // Only one of the two Петров rows carries the upper-case SERFAMILY.
                Assert.Equal(1, Count("PAZIENT WHERE SERFAMILY='ПЕТРОВ'"));
                // Four rows: Ана and Боян, each twice. Doctor 2's patient is not listed.
                Assert.Equal(4, C<DataGridView>(m, "gridPaz").Rows.Count);
            }
            File.Delete(one);
            File.Delete(all);
        }

        [Fact]
        public void AdversePracticeAddress_IsSavedAndReadBack()
        {
            DentistDb.New156();
            string read = null;
            // Open(0) selects no patient row, which this screen does not need.
            using (MainForm m = Open(0))
            {
                // The first opening fills the town and registration number and saves with
                // button25. Any window that follows is closed.
                Menu(m, "mnuNeblag", f =>
                {
                    if (f is formLekarAddresNeblag)
                    {
                        ((formLekarAddresNeblag)f).txtSity.Text = "Варна";
                        ((formLekarAddresNeblag)f).txtRegNo.Text = "0312345678";
                        Click(f, "button25");
                    }
                    else f.Close();
                });
                // The second opening reads both fields back from the database and leaves with
                // button24.
                Menu(m, "mnuNeblag", f =>
                {
                    read = ((formLekarAddresNeblag)f).txtSity.Text + " " + ((formLekarAddresNeblag)f).txtRegNo.Text;
                    Click(f, "button24");
                });
            }
            Assert.Equal("Варна 0312345678", read);
        }

        [Fact]
        public void CancelledVisits_AreListedOnlyWithTheSignedInDoctor()
        {
            DentistDb.New156();
            int paz = NewPaz(1, "Ана", "Иванова");
            // Two cancelled visits belong to doctor 1 and one belongs to doctor 2, all for the
            // same patient.
            foreach (int lekar in new[] { 1, 1, 2 })
                Scalar("INSERT INTO DEL_HOURS (ID_PAZIENT,ID_LEKAR,HOUR_DATE,HOUR_HOUR,BEL) VALUES (" + paz + "," + lekar + ",'10.03.2026','10:30','болен')");
            int rows = -1;
            using (MainForm m = Open(paz))
                Modal(() => C<Button>(m, "btnDelHours").PerformClick(), f =>
                {
                    rows = C<DataGridView>(f, "gridHourPaz").Rows.Count;
                    Click(f, "button7");
                });
            // Only the two rows of doctor 1, the signed-in doctor, are listed.
            Assert.Equal(2, rows);
        }

        [Fact]
        public void PracticesScreen_Opens()
        {
            DentistDb.New156();
            string text = null;
            using (MainForm m = Open(0))
                Menu(m, "mnuPraktiki", f =>
                {
                    // The window's title and label1 are joined as "title: text", and only the
                    // start of the text is checked.
                    text = f.Text + ": " + C<Label>(f, "label1").Text;
                    f.Close();
                });
            Assert.StartsWith("Практики: Практиките", text);
        }
    }
}
