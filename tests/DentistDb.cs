using System.IO;
using Dentist;
using FirebirdSql.Data.FirebirdClient;

namespace Tests
{
    /// <summary>Scratch databases of the program: at 101 from its schema script, or at 156 after its own update.</summary>
    public static class DentistDb
    {
        /// <summary>The doctor of the schema script (USERS.ID).</summary>
        public const int Lekar = 1;

        public static string New101()
        {
            return TestEnv.NewDatabase(Path.Combine(TestEnv.Root, "Dentist", "db", "dentist101.sql"));
        }

        /// <summary>
        /// A new database brought to 156 by dentistUpdate as Main does; MainForm.mainConn is left open on it
        /// and the schema's doctor is signed in.
        /// </summary>
        public static string New156()
        {
            string cs = New101();
            Open(cs);
            // A failing step shows a message: it is closed and the database is refused.
            bool failed = false;
            TestEnv.WithModal(() => dentistUpdate.updateDentist(156), f => { failed = true; f.Close(); });
            if (failed) throw new System.InvalidOperationException("The update to 156 failed on " + cs);
            splashForm.id_lekar = Lekar;
            return cs;
        }

        public static object Scalar(string sql)
        {
            using (FbCommand c = new FbCommand(sql, MainForm.mainConn)) return c.ExecuteScalar();
        }

        public static int Count(string from)
        {
            return System.Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + from));
        }

        /// <summary>Points MainForm.mainConn at the database, open.</summary>
        public static void Open(string cs)
        {
            if (MainForm.mainConn != null) MainForm.mainConn.Close();
            MainForm.mainConn = new FbConnection(cs);
            MainForm.mainConn.Open();
        }
    }
}
