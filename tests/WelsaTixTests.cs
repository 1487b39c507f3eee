/*
 * Drives the report window that GarveFen opens over a three-row VISIT table. Run sets GarveFen up
 * with the table, three captioned fields and a parameter mode, starts it, and gives the report
 * window to the test's steps. Other modal windows, such as the editor, messages, file dialogs and
 * the print dialog, go to a second handler. Saved reports are files in a per-test directory, each
 * holding a _TAG_SQL line and optional _TAG_EX_FIELD caption lines. The helpers reach the forms'
 * private controls by field name and click their toolbar buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRAVOVIOFormInformation;
using FirebirdSql.Data.FirebirdClient;
using WelsaTix;
using Xunit;

namespace Tests
{
    /// <summary>The report window of 002 as GarveFen opens it, on a small table of its own.</summary>
    public class WelsaTixTests
    {
        /// <summary>
        /// This is the default report's name, handed to GarveFen as main_Name and expected in the
        /// report list next to the saved reports.
        /// </summary>
        const string Main = "Всички";
        /// <summary>
        /// The connection string is static, so every test in the class shares one database, created
        /// the first time Db runs.
        /// </summary>
        static string _cs;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test writes its report files into a
        /// directory of its own.
        /// </summary>
        readonly string _dir = "/tmp/dentist-tests/" + Guid.NewGuid().ToString("N");

        static string Db()
        {
            if (_cs != null) return _cs;
            string f = Path.GetTempFileName();
            // The rows are dated 1 March 00:00, 2 March 10:00 and 3 March 00:00; the date-bound
            // tests rely on these times.
            File.WriteAllText(f, "create table VISIT (ID integer, NAME varchar(40), SUMA numeric(9,2), DATES timestamp);\ncommit;\n" +
                "insert into VISIT values (1, 'Иван', 10.50, '01.03.2024 00:00');\n" +
                "insert into VISIT values (2, 'Петър', 20.25, '02.03.2024 10:00');\n" +
                "insert into VISIT values (3, 'Мария', 5, '03.03.2024 00:00');\ncommit;\n");
            return _cs = TestEnv.NewDatabase(f);
        }

        static T F<T>(object o, string name)
        {
            // Private fields declared in a base class are not found this way. A missing name makes
            // GetField return null, and GetValue then throws a NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        static void Click(Form f, string button) { F<ToolStripButton>(f, button).PerformClick(); }

        static ToolStripComboBox Combo(Form f) { return F<ToolStripComboBox>(f, "cmbNameSp"); }

        /// <summary>Chooses the report and runs it; returns the grid's header texts.</summary>
        static List<string> Exec(Form f, string report)
        {
            // Asserting that the name is listed first makes a missing report fail here, instead of
            // running whatever report was selected before.
            Assert.Contains(report, Combo(f).Items.Cast<string>());
            Combo(f).SelectedItem = report;
            Click(f, "btnExecute");
            return F<DataGridView>(f, "dataView").Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToList();
        }

        static List<string> Cells(Form f, int col)
        {
            // Convert.ToString turns both null and DBNull into "", which is how the empty name
            // cell of a sum row reads.
            return F<DataGridView>(f, "dataView").Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[col].Value)).ToList();
        }

        void Report(string name, params string[] lines)
        {
            Directory.CreateDirectory(_dir);
            // The file name is the report's name as the combo lists it; each line becomes one line
            // of the report file.
            File.WriteAllLines(_dir + "/" + name, lines);
        }

        /// <summary>Opens the window through GarveFen; steps runs in it, other answers each other modal window.</summary>
        void Run(TypeParams pr, Action<BRAVOVIO_FormInformationEx> steps, Action<Form> other = null)
        {
            // Only the first failure is kept. It is rethrown once the window is closed and the
            // connection released, with its original stack trace.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo error = null;
            using (FbConnection con = new FbConnection(Db()))
            {
                con.Open();
                GarveFen.GarveFen g = new GarveFen.GarveFen();
                g.DbConnection = con;
                g.main_TableName = "VISIT";
                g.main_Name = Main;
                g.save_Dir = _dir;
                g.AddField("ID", "Номер", typeof(int));
                g.AddField("NAME", "Име", typeof(string));
                g.AddField("SUMA", "Сума", typeof(decimal));
                g.SetParams = pr;
                // BeginInvoke queues the handler on the form's message loop, so it runs after the
                // timer tick returns, with the form already shown.
                TestEnv.WithModal(g.Execute, f => f.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        // When no other handler is given, any second modal window makes the call
                        // on null throw. That exception is captured like any other failure.
                        if (f is BRAVOVIO_FormInformationEx) steps((BRAVOVIO_FormInformationEx)f);
                        else other(f);
                    }
                    catch (Exception e) { error = error ?? System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e); f.Close(); }
                    // Closing the report window lets g.Execute return and ends WithModal.
                    if (f is BRAVOVIO_FormInformationEx) f.Close();
                })));
            }
            if (error != null) error.Throw();
        }

        [Fact]
        public void DefaultReportListsTableRowsUnderFieldCaptions_ASavedReportWithOtherColumnsAndTheDefaultAgain()
        {
            Report("Имена", BRAVOVIO_FormInformation._TAG_SQL + "select NAME from VISIT");
            Run(TypeParams.prNone, f =>
            {
                Assert.Equal(new[] { "Номер", "Име", "Сума" }, Exec(f, Main));
                Assert.Equal(new[] { "Иван", "Петър", "Мария" }, Cells(f, 1));
                // With prNone the parameter toolbar and the date pickers stay hidden.
                Assert.False(F<ToolStrip>(f, "toolBarParam").Visible);
                Assert.False(F<DateTimePicker>(f, "dtDateOt").Visible);
                Assert.Single(Exec(f, "Имена"));
                Assert.Equal(new[] { "Иван", "Петър", "Мария" }, Cells(f, 0));
                // Going back to the default report restores all three captioned columns.
                Assert.Equal(new[] { "Номер", "Име", "Сума" }, Exec(f, Main));
                Assert.Equal(new[] { "1", "2", "3" }, Cells(f, 0));
            });
        }

        [Fact]
        public void EditorWritesReportThatRunsSumsEditsAndDeletes()
        {
            // Each editor action is enqueued before the click that opens the editor, because the
            // other handler dequeues one as soon as the editor appears.
            Queue<Action<BRAVOVIO_FormInformation>> editors = new Queue<Action<BRAVOVIO_FormInformation>>();
            List<string> messages = new List<string>();
            Action<Form> other = f =>
            {
                if (f is BRAVOVIO_FormInformation) editors.Dequeue()((BRAVOVIO_FormInformation)f);
                else { messages.Add(f.Text); f.DialogResult = DialogResult.OK; }
            };
            Run(TypeParams.prNone, f =>
            {
                editors.Enqueue(e =>
                {
                    F<TextBox>(e, "txtName").Text = "Платени";
                    // The indices follow the AddField order: 0 ID, 1 NAME, 2 SUMA.
                    F<CheckedListBox>(e, "lstFields").SetItemChecked(1, true);
                    F<CheckedListBox>(e, "lstFields").SetItemChecked(2, true);
                    F<CheckedListBox>(e, "lstSum").SetItemChecked(2, true);
                    F<TextBox>(e, "txtWhere").Text = "ID > 1";
                    Click(e, "btnSave");
                });
                Click(f, "btnNew");
                Assert.Equal(new[] { "Име", "Сума" }, Exec(f, "Платени"));
                // Rows with ID > 1 come first, then a sum row whose name cell is empty.
                Assert.Equal(new[] { "Петър", "Мария", "" }, Cells(f, 0));
                // The sum row holds 20.25 + 5 = 25.25, shown in red.
                Assert.Equal(25.25m, F<DataGridView>(f, "dataView").Rows[2].Cells[1].Value);
                Assert.Equal(System.Drawing.Color.Red, F<DataGridView>(f, "dataView").Rows[2].Cells[1].Style.ForeColor);

                editors.Enqueue(e =>
                {
                    // The editor reopens with the report's saved condition and sum column.
                    Assert.Equal("ID > 1", F<TextBox>(e, "txtWhere").Text);
                    Assert.Equal(new[] { "Сума" }, F<CheckedListBox>(e, "lstSum").CheckedItems.Cast<string>());
                    F<TextBox>(e, "txtWhere").Text = "ID > 2";
                    Click(e, "btnSave");
                });
                Click(f, "btnEdit");
                Exec(f, "Платени");
                Assert.Equal(new[] { "Мария", "" }, Cells(f, 0));
                // With ID > 2 only Мария remains, so the sum row holds 5.
                Assert.Equal(5m, F<DataGridView>(f, "dataView").Rows[1].Cells[1].Value);

                // a new report may take neither the default report's name nor an existing one
                editors.Enqueue(e =>
                {
                    // A valid field set is checked so that only the name can cause a rejection.
                    F<CheckedListBox>(e, "lstFields").SetItemChecked(0, true);
                    foreach (string name in new[] { Main, "Платени" })
                    {
                        F<TextBox>(e, "txtName").Text = name;
                        Click(e, "btnSave");
                    }
                    e.Close();
                });
                Click(f, "btnNew");
                // Each rejected name shows one message, so there are two.
                Assert.Equal(2, messages.Count);

                Combo(f).SelectedIndex = 0;
                Click(f, "btnDelete");
                Combo(f).SelectedItem = "Платени";
                Click(f, "btnDelete");
                // The two delete clicks raise one message window between them.
                Assert.Equal(3, messages.Count);
                Assert.Equal(new[] { Main }, Combo(f).Items.Cast<string>());
            }, other);
            // Deleting Платени removed its file, and the default report leaves none, so the
            // directory ends up empty.
            Assert.Empty(Directory.GetFiles(_dir));
        }

        [Theory]
        [InlineData(TypeParams.prDate, "Иван", "bg-BG")]
        // a time shown with AM/PM
        [InlineData(TypeParams.prDateTime, "Петър", "en-US")]
        public void DateBoundsReachTheQuery(TypeParams pr, string found, string culture)
        {
            System.Globalization.CultureInfo old = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The culture changes how the pickers' values are shown and read. The old culture is
            // restored in finally, so later tests are unaffected.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(culture);
            try { DateBounds(pr, found); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = old; }
        }

        void DateBounds(TypeParams pr, string found)
        {
            // The query takes its bounds as @d and @d1, and the _TAG_EX_FIELD line names its
            // single column.
            Report("Период", BRAVOVIO_FormInformation._TAG_SQL + "select NAME from VISIT where DATES between @d and @d1", BRAVOVIO_FormInformation._TAG_EX_FIELD + "Име");
            Run(pr, f =>
            {
                F<DateTimePicker>(f, "dtDateOt").Value = new DateTime(2024, 3, 1);
                F<DateTimePicker>(f, "dtTimeOt").Value = new DateTime(2024, 3, 1, 0, 30, 0);
                F<DateTimePicker>(f, "dtDateDo").Value = new DateTime(2024, 3, 2);
                F<DateTimePicker>(f, "dtTimeDo").Value = new DateTime(2024, 3, 2, 12, 0, 0);
                // With prDate the test expects only Иван: 1 March 00:00 falls inside and 2 March
                // 10:00 does not, so the 00:30 and 12:00 times play no part. With prDateTime,
                // 00:30 leaves Иван out and 12:00 takes Петър in.
                Assert.Equal(new[] { "Име" }, Exec(f, "Период"));
                Assert.Equal(new[] { found }, Cells(f, 0));
                // The time pickers are enabled only in the date-and-time mode.
                Assert.Equal(pr == TypeParams.prDateTime, F<DateTimePicker>(f, "dtTimeOt").Enabled);
                Exec(f, Main);
                // The default report ignores the bounds and lists all three rows.
                Assert.Equal(3, Cells(f, 0).Count);
            });
        }

        [Fact]
        public void ExportCopiesReportOutImportMovesOneIn()
        {
            Report("Период", BRAVOVIO_FormInformation._TAG_SQL + "select NAME from VISIT");
            string outDir = _dir + "-x";
            Directory.CreateDirectory(outDir);
            File.WriteAllText(outDir + "/Внесена", BRAVOVIO_FormInformation._TAG_SQL + "select ID from VISIT\n");
            // The first file dialog is the export's save and the second is the import's open, so
            // the names are dequeued in that order.
            Queue<string> picks = new Queue<string>(new[] { outDir + "/Изнесена", outDir + "/Внесена" });
            Run(TypeParams.prNone, f =>
            {
                Combo(f).SelectedItem = "Период";
                Click(f, "btnExport");
                Click(f, "btnImport");
                Assert.Contains("Внесена", Combo(f).Items.Cast<string>());
            }, d =>
            {
                // the file dialog: its name box, then Save / Open
                d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = picks.Dequeue();
                // The accept button confirms the name typed into the box.
                d.AcceptButton.PerformClick();
            });
            // The export copies the report: the original stays and the copy has the same text.
            Assert.Equal(File.ReadAllText(_dir + "/Период"), File.ReadAllText(outDir + "/Изнесена"));
            Assert.True(File.Exists(_dir + "/Внесена"));
            // The import moves the file into the report directory and removes it from the source.
            Assert.False(File.Exists(outDir + "/Внесена"));
        }

        [Fact]
        public void PrintHandsResultToWelvoRaAndNothingWhenEmpty()
        {
            Report("Няма", BRAVOVIO_FormInformation._TAG_SQL + "select NAME from VISIT where ID < 0");
            // The stamp is taken before Run, so only PDFs written by this print count.
            DateTime stamp = TestEnv.PdfStamp();
            int dialogs = 0;
            Run(TypeParams.prNone, f =>
            {
                Exec(f, "Няма");
                Click(f, "btnPrint");
                // An empty result opens no print dialog.
                Assert.Equal(0, dialogs);
                Exec(f, Main);
                Click(f, "btnPrint");
            }, d => { dialogs++; d.DialogResult = DialogResult.OK; });
            Assert.Equal(1, dialogs);
            string pdf = null;
            // Up to four rounds, each waiting for one more PDF with the default 60 seconds, until
            // one holds this report's heading.
            for (int n = 1; n < 5 && pdf == null; n++) pdf = TestEnv.PdfsSince(stamp, n).FirstOrDefault(t => t.Contains("Справка : " + Main));
            Assert.Contains("Сума", pdf);
            Assert.Contains("Иван", pdf);
        }

        [Fact]
        public void QueryErrorShowsMessageAndNextReportRuns()
        {
            // The query names a column that VISIT does not have.
            Report("Лоша", BRAVOVIO_FormInformation._TAG_SQL + "select NOPE from VISIT");
            // More caption lines than the query has columns.
            Report("Дълга", BRAVOVIO_FormInformation._TAG_SQL + "select NAME from VISIT", BRAVOVIO_FormInformation._TAG_EX_FIELD + "Име", BRAVOVIO_FormInformation._TAG_EX_FIELD + "Сума");
            List<string> messages = new List<string>();
            Run(TypeParams.prNone, f =>
            {
                Exec(f, Main);
                // The failing query leaves an empty grid and one message titled "Грешка".
                Assert.Empty(Exec(f, "Лоша"));
                Assert.Equal(new[] { "Грешка" }, messages);
                // The default report still runs after a failed one.
                Assert.Equal(3, Exec(f, Main).Count);
                // Two caption lines for a one-column query also end in an error message and an
                // empty grid.
                Assert.Empty(Exec(f, "Дълга"));
                Assert.Equal(new[] { "Грешка", "Грешка" }, messages);
                Assert.Equal(3, Exec(f, Main).Count);
            }, d => { messages.Add(d.Text); d.Close(); });
        }
    }
}
