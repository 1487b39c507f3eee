/*
 * Brings fresh databases through dentistUpdate.updateDentist and checks the result. A database at
 * 101 must reach 156 with data converted and every column the screens read. A step that fails must
 * stop the update at the version before it, and a later run must continue from there. A database
 * already at 156 must be left unchanged. Messages are closed and counted by WithModal handlers;
 * the failing run returns 0 and a database already at 156 returns 2. DentistLibTests checks the
 * batch execution, counters and key filter of dentistLib on a database at 156.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Dentist;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

using static Tests.DentistDb;

namespace Tests
{
    /// <summary>The start's database update (dentistUpdate) and the dentistLib rules it and the screens rest on.</summary>
    public class StartTests
    {
        // What the screens read after the update, table by table.
        static readonly string[] Reads =
        {
            "PAZIENT: ID,ID_LEKAR,NAME,PREZIME,FAMILY,EGN,POL,GRAJDAN,PHONE,GSM,MAIL,SITY,STREET,NOM,VHOD,ETAJ,APP,WORKS,AMB,SERNAME,SERFAMILY,IS_NZOK,IS_NEBLAG",
            "USERS: ID,TITLE,LNAME,FAMILY,NEBLAG_OBLAST,NEBLAG_OBSHTINA,NEBLAG_SITY,NEBLAG_STREET,NEBLAG_NUMB,NEBLAG_JK,NEBLAG_BL,NEBLAG_VH,NEBLAG_ET,NEBLAG_APP,NEBLAG_REGNO",
            "AMBLIST: ID_LEKAR,ID_PAZIENT,AMBLIST_NO,YEARS,DATES",
            "AMBLIST_DEI: ID_LEKAR,ID_PAZIENT,ID_AMB,ID_UNI,YEARS,DATES,ZUB,DIAG,DEINOST,KOD_DEINOST,ID_MANIPUL",
            "MANIPUL: ID,NAME,KOD,KOEF,ZENA,ZENA_NZOK,ZENA_FROM_NZOK,SPEZIAL",
            "MANIPUL_PAZIENT: ID_LEKAR,NAPRAVIL_LEKAR,ID_PAZIENT,ID_MANIPUL,ZENA,DATES,AMB,YEARS",
            "AMB_BL_119A: ID_LEKAR,ID_PAZIENT,ID_AMB,YEARS", "AMB_BL_3: ID_LEKAR,ID_PAZIENT,ID_AMB,YEARS",
            "AMB_BL_3A: ID_LEKAR,ID_PAZIENT,ID_AMB,YEARS", "AMB_BL_4_MDD: ID_LEKAR,ID_PAZIENT,ID_AMB,YEARS",
            "AMB_BL_6: ID_LEKAR,ID_PAZIENT,ID_AMB,YEARS,NOMER,DATES,KOD_SIMP1,KOD_SIMP2,KOD_SIMP3,KOD_SIMP4,KOD_SIMP5,MKB1,MKB2,MKB3,MKB4,TIP",
            "DOCSBROI: ID_LEKAR,NUMBER,DOCS", "PRIHOD: ID_LEKAR,ID_UNI,DATES,NAME,SUMA", "DEBIT: ID_LEKAR,ID_PAZIENT,DEBIT",
            "HOURS: ID,ID_PAZIENT,ID_LEKAR,DATES,HOURS,BEL,NAME,FAMILY,PHONE,TIME_PREGLED",
            "DEL_HOURS: ID_PAZIENT,ID_LEKAR,HOUR_DATE,HOUR_HOUR,BEL",
            "OTCHET: ID,ID_LEKAR,NAME,PRILAGANE", "OTCHET_TOCHKA: ID_UNI,ID_OTCHET,ID_LEKAR,KOD,NAME",
            "OTCHET_DEINOST: ID_OTCHET,ID_TOCHKA,ID_LEKAR,ID_DEINOST,NZOK_PAY",
            "MKB10: KOD,NAME", "KOD_TIPS_BL: KOD,NAME", "SRV_OPT: ID,OPT",
        };

        [Fact]
        public void Start_NewDatabaseAt101_IsBroughtTo156_WithWhatTheScreensRead()
        {
            // New101 only creates the database, so Open points MainForm.mainConn at it.
            DentistDb.Open(DentistDb.New101());
            Assert.Equal("101", Scalar("SELECT VER FROM DBVER WHERE ID=1").ToString());
            // Step 132 turns the text AMB into a number; text that is no number is cleared.
            Scalar("INSERT INTO PAZIENT (ID,ID_LEKAR,NAME,FAMILY,AMB) VALUES (1,1,'Ана','Иванова','12')");
            Scalar("INSERT INTO PAZIENT (ID,ID_LEKAR,NAME,FAMILY,AMB) VALUES (2,1,'Боян','Петров','x')");
            List<Form> modals = new List<Form>();
            // Any message shown during the update is collected, and the list must stay empty.
            TestEnv.WithModal(() => dentistUpdate.updateDentist(156), f => { modals.Add(f); f.Close(); });
            Assert.Empty(modals);
            Assert.Equal("156", Scalar("SELECT VER FROM DBVER WHERE ID=1").ToString());
            Assert.Equal(12, Scalar("SELECT AMB FROM PAZIENT WHERE ID=1"));
            Assert.Equal(System.DBNull.Value, Scalar("SELECT AMB FROM PAZIENT WHERE ID=2"));
            // The update filled SERFAMILY with the family name in upper case for the existing row.
            Assert.Equal("ИВАНОВА", Scalar("SELECT SERFAMILY FROM PAZIENT WHERE ID=1"));
            foreach (string r in Reads)
            {
                // t[0] is the table and t[1] the column list. Selecting FIRST 1 throws if any
                // listed column is missing, so the check is that each statement runs at all.
                string[] t = r.Split(':');
                Scalar("SELECT FIRST 1 " + t[1] + " FROM " + t[0]);
            }
            // All four type codes 61 to 64 are present.
            Assert.Equal(4, System.Convert.ToInt32(Scalar("SELECT COUNT(*) FROM KOD_TIPS_BL WHERE KOD IN ('61','62','63','64')")));
            Assert.Equal(0, dentistLib.getSrvOptFromNumber(3));
            // After the call, SRV_OPT holds one row with ID 3.
            Assert.Equal(1, Count("SRV_OPT WHERE ID=3"));
        }

        [Fact]
        public void Start_FailingStepStopsTheUpdateAtTheVersionBeforeIt_AndTheNextStartRetriesIt()
        {
            DentistDb.Open(DentistDb.New101());
            // result starts at 1, so reading 0 afterwards shows that the call itself returned 0.
            int result = 1, modals = 0;
            // A column that step 133 adds is already there: 133 fails and nothing after it runs.
            Scalar("ALTER TABLE PAZIENT ADD IDNOMER VARCHAR(20)");
            TestEnv.WithModal(() => result = dentistUpdate.updateDentist(156), f => { modals++; f.Close(); });
            // The step asked the application to exit: the quit it posted is taken here, as the program's end would.
            Application.DoEvents();
            // The version stays at 132, the step before the failing 133.
            Assert.Equal("0 132", result + " " + Scalar("SELECT VER FROM DBVER WHERE ID=1"));
            Assert.NotEqual(0, modals);
            // The next start runs 133 again; now the column of step 143 is in the way.
            Scalar("ALTER TABLE PAZIENT DROP IDNOMER");
            Scalar("ALTER TABLE AMBLIST_DEI ADD ID_MANIPUL INT");
            TestEnv.WithModal(() => result = dentistUpdate.updateDentist(156), f => f.Close());
            Application.DoEvents();
            Assert.Equal("0 141", result + " " + Scalar("SELECT VER FROM DBVER WHERE ID=1"));
            Scalar("ALTER TABLE AMBLIST_DEI DROP ID_MANIPUL");
            // With both columns gone, the third run goes up to 156 and shows no message.
            modals = 0;
            TestEnv.WithModal(() => result = dentistUpdate.updateDentist(156), f => { modals++; f.Close(); });
            Assert.Equal("156", Scalar("SELECT VER FROM DBVER WHERE ID=1").ToString());
            Assert.Equal(0, modals);
        }

        [Fact]
        public void Start_DatabaseAt156_IsLeftAsItIs()
        {
            DentistDb.New156();
            // The row counts are taken before the run, so equal counts afterwards show that no
            // step filled these tables again.
            int mkb = Count("MKB10"), opt = Count("SRV_OPT");
            List<Form> modals = new List<Form>();
            int result = 0;
            TestEnv.WithModal(() => result = dentistUpdate.updateDentist(156), f => { modals.Add(f); f.Close(); });
            Assert.Empty(modals);
            Assert.Equal(2, result);
            Assert.Equal("156", Scalar("SELECT VER FROM DBVER WHERE ID=1").ToString());
            Assert.Equal(mkb, Count("MKB10"));
            Assert.Equal(opt, Count("SRV_OPT"));
        }
    }

    /// <summary>The rules of dentistLib that the update and the screens rest on.</summary>
    public class DentistLibTests
    {
        [Fact]
        public void ExecSQLBig_RollsBackAllOnAFailure_AndSkipsEmptySlots()
        {
            DentistDb.New156();
            int shown = 0;
            int r = 1;
            // The second statement names no table, so the batch fails. The call returns 0 and
            // shows one message.
            TestEnv.WithModal(() => r = dentistLib.execSQLBig(new[] { "INSERT INTO DOCSBROI (ID_LEKAR,NUMBER,DOCS) VALUES (1,5,9)", "INSERT INTO NO_SUCH_TABLE (ID) VALUES (1)" }, 160),
                f => { shown++; f.Close(); });
            Assert.Equal(0, r);
            Assert.Equal(1, shown);
            // The first insert was not kept either, so counter 9 does not exist.
            Assert.Equal("", dentistLib.getBroiach("1", "9", false));
            // formAmbEditNumber leaves its last slot null when the counter stays.
            Assert.Equal(1, dentistLib.execSQLBig1(new[] { "INSERT INTO DOCSBROI (ID_LEKAR,NUMBER,DOCS) VALUES (1,5,9)", null }, "x"));
            Assert.Equal("5", dentistLib.getBroiach("1", "9", false));
        }

        [Fact]
        public void GetBroiach_CreatesTheCounterAtZeroOnce()
        {
            DentistDb.New156();
            // Read with false, a missing counter gives "". With true it is created at 0.
            Assert.Equal("", dentistLib.getBroiach("1", "1", false));
            Assert.Equal("0", dentistLib.getBroiach("1", "1", true));
            // A second read with true finds the counter already there and does not add a row, as
            // the count of 1 below shows.
            Assert.Equal("0", dentistLib.getBroiach("1", "1", true));
            using (FbCommand c = new FbCommand("SELECT COUNT(*) FROM DOCSBROI WHERE ID_LEKAR=1 AND DOCS=1", MainForm.mainConn))
                Assert.Equal(1, System.Convert.ToInt32(c.ExecuteScalar()));
        }

        [Fact]
        public void IsINT_LetsOnlyDigitsAndBackspaceThrough()
        {
            // isINT returns the event arguments. Handled stays false for digits and backspace and
            // is true for letters, the point, the minus sign, the apostrophe and the space.
            foreach (char k in "07\b") Assert.False(dentistLib.isINT(null, new KeyPressEventArgs(k)).Handled);
            foreach (char k in "a.-' ") Assert.True(dentistLib.isINT(null, new KeyPressEventArgs(k)).Handled);
        }
    }
}
