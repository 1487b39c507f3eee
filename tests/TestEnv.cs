using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>What the tests share: the checkout, scratch Firebird databases, the PDF printer, modal windows.</summary>
    public static class TestEnv
    {
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (d != null && !File.Exists(Path.Combine(d, "setup.sh"))) d = Path.GetDirectoryName(d);
            return d;
        }

        /// <summary>Creates an empty UTF8 database (the setup's user DENTIST) and runs the script file on it, if given.</summary>
        public static string NewDatabase(string scriptFile = null)
        {
            string dir = "/tmp/dentist-tests";
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".fdb");
            string cs = "DataSource=127.0.0.1;Database=" + path + ";User=DENTIST;Password=dentist;Charset=UTF8";
            FbConnection.CreateDatabase(cs, 4096, true, false);
            if (scriptFile != null)
            {
                using (FbConnection c = new FbConnection(cs))
                {
                    c.Open();
                    FbScript script = new FbScript(File.ReadAllText(scriptFile));
                    script.Parse();
                    FbBatchExecution batch = new FbBatchExecution(c);
                    batch.AppendSqlStatements(script);
                    batch.Execute(true);
                }
            }
            return cs;
        }

        public static string PdfDir
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF"); }
        }

        public static DateTime PdfStamp()
        {
            Thread.Sleep(1100);
            return DateTime.Now;
        }

        /// <summary>Waits for the PDF files that cups-pdf writes after the stamp and returns their text.</summary>
        public static List<string> PdfsSince(DateTime stamp, int count = 1, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            List<string> files = new List<string>();
            while (DateTime.Now < end)
            {
                files = Directory.Exists(PdfDir)
                    ? Directory.GetFiles(PdfDir, "*.pdf").Where(f => File.GetLastWriteTime(f) >= stamp).OrderBy(File.GetLastWriteTime).ToList()
                    : new List<string>();
                if (files.Count >= count) break;
                Thread.Sleep(500);
            }
            Thread.Sleep(1500); // cups-pdf may still be writing
            return files.Select(PdfText).ToList();
        }

        public static string PdfText(string file)
        {
            ProcessStartInfo si = new ProcessStartInfo("pdftotext", "-layout \"" + file + "\" -");
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            using (Process p = Process.Start(si))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }

        /// <summary>
        /// Runs the action; each modal window that opens meanwhile (MessageBox, ShowDialog; not one already
        /// open) is handed once to the handler, which answers it (sets a value, clicks a button or closes it).
        /// </summary>
        public static void WithModal(Action action, Action<Form> handler)
        {
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>().Where(f => f.Modal));
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Modal && f.Visible && seen.Add(f)) handler(f);
                }
            };
            t.Start();
            try { action(); }
            finally { t.Stop(); t.Dispose(); }
        }
    }
}
