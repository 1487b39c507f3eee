/*
 * Brings a Firebird database's schema and seeded data up to the newest version the program knows,
 * one numbered step at a time. updateDentist reads the stored version from DBVER once, then walks
 * a fixed ladder of steps in ascending order, and every step numbered above that starting version
 * runs within the same call. Steps take their SQL from inline string arrays, from the text boxes
 * of a formSqlUpdate form, or from script resources run through ExecuteSctipt. All of them share
 * the static MainForm.mainConn connection. Most steps record their number in DBVER after success,
 * and a step that reports failure asks the application to exit and returns 0 so no later step
 * runs.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;

namespace Dentist
{
	/// <summary>
	/// Holds the two static methods of the upgrade and keeps no fields of its own. Everything it
	/// touches is reached through MainForm.mainConn, dentistLib, formSqlUpdate, formWait and
	/// res_database.
	/// </summary>
	internal class dentistUpdate
	{
        /// <summary>
        /// Runs a whole multi-statement script held in strFile, while dentistLib.execSQL takes one
        /// statement string per call. FbScript splits the text into statements, and
        /// FbBatchExecution runs them on mainConn. Nothing is returned, so a caller cannot tell
        /// success from failure except by an exception escaping. The second parameter has no effect
        /// on what is executed.
        /// </summary>
        private static void ExecuteSctipt(string strFile, string list)
        {
            // Closing and then opening the shared connection means the batch starts on a
            // just-opened connection, before any statement of the script runs.
            MainForm.mainConn.Close();
            MainForm.mainConn.Open();
            // The reader is drained at once with ReadToEnd, so the script text is handed to
            // FbScript whole rather than streamed.
            System.IO.TextReader SQLScript = new System.IO.StringReader(strFile);
            FbScript script = new FbScript(SQLScript.ReadToEnd());
            // Parse has to run before Results is read, because it is the call that fills Results
            // with the separate statements found in the text.
            script.Parse();
            // The batch runs on the same shared connection that the version query and the
            // dentistLib calls in updateDentist use.
            FbBatchExecution fbe = new FbBatchExecution(MainForm.mainConn);
            foreach (FbStatement strCommand in script.Results)
            {
                // Statements are added in the order the script gives them, so the batch runs them
                // from top to bottom.
                fbe.Statements.Add(strCommand);
                if (list != null)
                    list += list;
            }
            // Execute runs every collected statement. Nothing in this method catches an exception
            // from it, so an error would propagate out through updateDentist.
            fbe.Execute();
            SQLScript.Dispose();
            // The second close and open leave mainConn open on return for the steps that follow.
            MainForm.mainConn.Close();
            MainForm.mainConn.Open();
        }

		/// <summary>
		/// Walks the database upward from the version in DBVER.VER, row ID 1, with one block per
		/// version. Each block runs its statements through dentistLib and, on a zero return, asks
		/// the application to exit and returns 0 at once, so no later step writes a higher version
		/// over the failed one. The version is written as a quoted string and read back with
		/// Convert.ToInt32.
		/// </summary>
		public static int updateDentist(int dbVer)
		{
            // Returned unchanged when no step assigns it. Only steps 102, 140, 141, 143, 145 and
            // 147 overwrite it, so the caller sees the code of the last of those that ran, or 2
            // when none did; 0 only when a step failed.
            int result = 2;
            // get current db ver
            FbDataAdapter daDbver = new FbDataAdapter("SELECT VER as VER FROM DBVER WHERE ID=1",MainForm.mainConn);
            // The VER column of the single queried row is loaded into this table. The table and
            // the adapter stay alive until the end of the method.
            DataTable dtdbver = new DataTable();
            daDbver.Fill(dtdbver);
            // Rows[0] expects DBVER to have a row with ID 1. With no such row, this indexer throws
            // before any step runs.
            DataRow drDbver = dtdbver.Rows[0];
            // VER is written as quoted text by every step, as in VER='102', so Convert.ToInt32
            // parses it; '135' becomes 135. curDbVer is never reassigned, so each later check
            // compares against the version found at the start and not against what earlier steps
            // wrote.
            int curDbVer = Convert.ToInt32(drDbver["VER"]);								

			// Only steps 102 through 132 sit inside this test against the requested dbVer. From
			// step 133 on, the checks come after the closing brace and depend on curDbVer alone.
			// For example, a stored 101 with dbVer 150 runs every step from 102 to 156, and a
			// stored 140 with dbVer 100 still runs steps 141 to 156.
			if (dbVer>curDbVer)
			{
                // 102
                if (curDbVer < 102)
                {
                    // The array holds exactly twenty-four statements, indices 0 to 23. It drops
                    // four PAZIENT columns, adds three columns, and creates the LABS tables
                    // together with their generators and fixed lookup rows.
                    string[] q102=new string[24];
                    q102[0]="ALTER TABLE \"PAZIENT\" DROP YEARS"; 
                    q102[1]="ALTER TABLE \"PAZIENT\" DROP LKNO"; 
                    q102[2]="ALTER TABLE \"PAZIENT\" DROP LKIZD"; 
                    q102[3]="ALTER TABLE \"PAZIENT\" DROP LKFROM"; 
                    q102[4]="ALTER TABLE \"MANIPUL\" ADD KOEF INT"; 
                    q102[5]="ALTER TABLE \"PAZIENT\" ADD ALERGIA VARCHAR(2000)"; 
                    q102[6]="ALTER TABLE \"PAZIENT\" ADD BLOD_ZAB VARCHAR(2000)";
                    //new base data 
                    q102[7]="CREATE TABLE \"FIRST_STATYS\" (\"ID_PAZIENT\" INTEGER,\"ID_LEKAR\" INTEGER,\"ID_ZUB\" INTEGER,\"STATYS\" VARCHAR(20))";
                    q102[8]="CREATE TABLE \"LABS\" (\"ID\" INTEGER,\"ID_LEKAR\" INTEGER,\"NAME\" VARCHAR(30),\"FACE\" VARCHAR(30),\"PHONE\" VARCHAR(30),\"ADDRESS\" VARCHAR(50))"; 
                    // Each generator is created and then set to 0 in a separate statement, and the
                    // SET has to follow its CREATE.
                    q102[9]="CREATE GENERATOR ID_LABS"; 
                    q102[10]="SET GENERATOR ID_LABS TO 0"; 
                    // LABS_KONST takes its IDs from the ID_KONST generator created just below, as
                    // LABS does from ID_LABS.
                    q102[11]="CREATE TABLE \"LABS_KONST\" (\"ID\" INTEGER,\"ID_LABS\" INTEGER,\"ID_LEKAR\" INTEGER,\"VID\" VARCHAR(70),\"ZENA\" DOUBLE PRECISION,\"ZENAPAZ\" DOUBLE PRECISION)";
                    q102[12]="CREATE GENERATOR ID_KONST";
                    q102[13]="SET GENERATOR ID_KONST TO 0";
                    q102[14]="CREATE TABLE \"LABS_PORACHKI\" (\"ID_UNI\" INTEGER,\"ID_PAZIENT\" INTEGER,\"ID_LABS\" INTEGER,\"ID_LEKAR\" INTEGER,\"VID\" VARCHAR(70),\"LABEL\" VARCHAR(10),\"DATES\" DATE,\"ZENA\" DOUBLE PRECISION,\"ZENAPAZ\" DOUBLE PRECISION,\"TIP\" INTEGER,\"IS_PAY\" INTEGER DEFAULT 0)";
                    q102[15]="CREATE TABLE \"LABS_PORACHKI_IS_PAY\"(\"ID\" INTEGER,\"VAL\" VARCHAR(10))";
                    // These are fixed lookup rows with IDs 0 and 1. The IS_PAY column of
                    // LABS_PORACHKI defaults to 0, which matches the first of them.
                    q102[16]="INSERT INTO LABS_PORACHKI_IS_PAY (ID,VAL) VALUES (0,'Неплатена')";
                    q102[17]="INSERT INTO LABS_PORACHKI_IS_PAY (ID,VAL) VALUES (1,'Платена')";
                    q102[18]="CREATE TABLE \"LABS_PORACHKI_TIP\"(\"ID\" INTEGER,\"TIP\" VARCHAR(10))";
                    // IDs 1 to 3 are seeded here. Step 140 later widens TIP and adds IDs 4 and 5.
                    q102[19]="INSERT INTO LABS_PORACHKI_TIP (ID,TIP) VALUES (1,'Непоръчана')";
                    q102[20]="INSERT INTO LABS_PORACHKI_TIP (ID,TIP) VALUES (2,'Поръчана')";
                    q102[21]="INSERT INTO LABS_PORACHKI_TIP (ID,TIP) VALUES (3,'Получена')";
                    q102[22]="CREATE TABLE \"LABS_PORACHKI_ZUBS\" (\"ID_PORACHKA\" INTEGER,\"ID_PAZIENT\" INTEGER,\"ID_LEKAR\" INTEGER,\"ZUB\" INTEGER)";
                    q102[23]="CREATE TABLE \"LABS_PORACHKI_PAY\" (\"ID_UNI\" INTEGER,\"ID_PORACHKA\" INTEGER,\"ID_PAZIENT\" INTEGER,\"ID_LEKAR\" INTEGER,\"PAY_ZENA\" DOUBLE PRECISION,\"DATES\" DATE)";
                    // result keeps the code from insertToDB. Exactly 1 writes the version and
                    // exactly 0 exits. Any other value skips both, so DBVER stays below 102 while
                    // the later steps still run.
                    result=dentistLib.insertToDB(q102,102);
                    if (result==1)
			            dentistLib.execSQL("update DBVER set VER='102' WHERE ID=1",  "Грешка при обновяване 102,при обновяване на номер DB Version");
                    if (result==0)
                        { Application.Exit(); return 0; }
                }
                //103
                if (curDbVer<103) 
                {
                    // The form is created only to read the SQL held in its text controls. Each
                    // step that uses it makes its own instance and disposes it.
                    formSqlUpdate FormSql=new formSqlUpdate();
                    // Each line of sql103_1 is run as its own statement. The first line that
                    // returns 0 shows a message and ends the whole update with 0, and DBVER is
                    // left below 103.
                    for (int l=0;l<FormSql.sql103_1.Lines.Length;l=l+1)
                    {
                        int e103=dentistLib.execSQL(FormSql.sql103_1.Lines[l].ToString(), "Грешка при обновяване 103.1!");
                        if (e103== 0) 
                        {
                            MessageBox.Show("Грешка при обновяване 103.1");
                            Application.Exit();
                            return 0;
                        }
                    }
                    // The second part is sent as one batch instead. The array is sized exactly to
                    // the line count, so an empty text box gives an empty array.
                    string[]  SBuf= new string[FormSql.sql103_2.Lines.Length];
                    for (int l2=0;l2<FormSql.sql103_2.Lines.Length;l2=l2+1)
                    {
                        SBuf[l2]=FormSql.sql103_2.Lines[l2].ToString();
                    }
                    // The form can be disposed here because SBuf already holds all of the lines.
                    FormSql.Dispose();
                    // The step number 103 is passed with the statements. Any nonzero return counts
                    // as success here and leads to the version write.
                    int retVal=dentistLib.execSQLBig( SBuf,103);
                    if (retVal==0) 
                        { Application.Exit(); return 0; }
                    else
			            dentistLib.execSQL("update DBVER set VER='103' WHERE ID=1",  "Грешка при обновяване 103, при обновяване на номер DB Version");
                }

                // 104
                if (curDbVer < 104)
                {
                    // Sets ZENA_NZOK and ZENA_FROM_NZOK on MANIPUL rows picked by fixed ID. IDs 1
                    // to 4 get the same pair of prices, and IDs 5, 7 and 8 are not touched.
                    string[] q104=new string[8];
                    q104[0]="UPDATE MANIPUL SET ZENA_NZOK=1.80,ZENA_FROM_NZOK=5.20 WHERE ID=1";
                    q104[1]="UPDATE MANIPUL SET ZENA_NZOK=1.80,ZENA_FROM_NZOK=5.20 WHERE ID=2";
                    q104[2]="UPDATE MANIPUL SET ZENA_NZOK=1.80,ZENA_FROM_NZOK=5.20 WHERE ID=3";
                    q104[3]="UPDATE MANIPUL SET ZENA_NZOK=1.80,ZENA_FROM_NZOK=5.20 WHERE ID=4";
                    q104[4]="UPDATE MANIPUL SET ZENA_NZOK=4.00,ZENA_FROM_NZOK=13.39 WHERE ID=6";
                    q104[5]="UPDATE MANIPUL SET ZENA_NZOK=4.00,ZENA_FROM_NZOK=13.39 WHERE ID=9";
                    q104[6]="UPDATE MANIPUL SET ZENA_NZOK=4.70,ZENA_FROM_NZOK=17.61 WHERE ID=10";
                    q104[7]="UPDATE MANIPUL SET ZENA_NZOK=12.30,ZENA_FROM_NZOK=55.49 WHERE ID=11";
                    // This step uses execSQLBig, while step 102 used insertToDB. Only 0 counts as
                    // failure here, whereas step 102 needed exactly 1 before it wrote the version.
                    int retVal=dentistLib.execSQLBig(q104,104);
                    if (retVal==0) 
                        { Application.Exit(); return 0; }
                    else
			            dentistLib.execSQL("update DBVER set VER='104' WHERE ID=1",  "Грешка при обновяване 104, при обновяване на номер DB Version");
                }
                // 105
                if (curDbVer <105)
                {
                    // The order inside the array matters. BROI and ALL_SUM must exist before the
                    // UPDATE at index 2 fills them, and PAY_SUM must exist before indices 4 and 5
                    // fill it.
                    string[] q105 =new string[7];
                    q105[0]="ALTER TABLE LABS_PORACHKI ADD BROI INT DEFAULT 0";
                    q105[1]="ALTER TABLE LABS_PORACHKI ADD ALL_SUM DOUBLE PRECISION";
                    q105[2]="UPDATE LABS_PORACHKI SET BROI=1,ALL_SUM=ZENA";
                    q105[3]="ALTER TABLE MANIPUL_PAZIENT ADD PAY_SUM DOUBLE PRECISION DEFAULT 0";
                    // Rows are split by IS_PAY. Paid rows copy ZENA into PAY_SUM and the rest get
                    // 0. In SQL, a row with a null IS_PAY matches neither condition.
                    q105[4]="UPDATE MANIPUL_PAZIENT SET PAY_SUM=ZENA WHERE IS_PAY=1";
                    q105[5]="UPDATE MANIPUL_PAZIENT SET PAY_SUM=0 WHERE IS_PAY != 1";
                    // PRAVA has one INT flag column per area, and each flag defaults to 0.
                    q105[6]="CREATE TABLE PRAVA (ID INT, ID_LEKAR INT, USERNAME VARCHAR(20), PASS VARCHAR(100),NAME VARCHAR(50), FAMILY VARCHAR(50),KASA INT DEFAULT 0, LABS INT DEFAULT 0, OTCHETI INT DEFAULT 0, SPRAVKI INT DEFAULT 0, DEINOSTI INT DEFAULT 0, DEL_PAZ INT DEFAULT 0)"; 
                    int retVal=dentistLib.insertToDB(q105,105);
                    if (retVal==0) 
                        { Application.Exit(); return 0; }
                    else
			            dentistLib.execSQL("update DBVER set VER='105' WHERE ID=1",  "Грешка при обновяване 105, при обновяване на номер DB Version");
                }

                if (curDbVer<106)
                {
                    // SRV_OPT is created and seeded with rows 1 and 2 set to OPT 0. Step 131 later
                    // adds rows 3 to 6 and the VAL column.
                    string[] q106=new string[4];
                    q106[0]="CREATE TABLE SRV_OPT (ID INT, NAME VARCHAR(20), OPT INT)";
                    q106[1]="INSERT INTO SRV_OPT (ID,NAME,OPT) VALUES (1,'DEINOSTI',0)";
                    q106[2]="INSERT INTO SRV_OPT (ID,NAME,OPT) VALUES (2,'LABS',0)";
                    q106[3]="ALTER TABLE MANIPUL ADD IND_SRV INT";
                    int retVal=dentistLib.insertToDB(q106, 106);
                    if (retVal==0) 
                        { Application.Exit(); return 0; }
                    else
			            dentistLib.execSQL("update DBVER set VER='106' WHERE ID=1",  "Грешка при обновяване 106, при обновяване на номер DB Version");
                }

                if (curDbVer<107)
                {
                    string[] q107=new string[13];
                    // Each insert takes its ID from the id_manipul sequence through NEXT VALUE FOR
                    // and tags the row with an IND_VGRADENA value from 337 to 347. Steps 131 and
                    // 143 find these rows again by that value, not by ID.
                    q107[0]="insert into manipul (id,id_lekar,name,kod,zena,dds,is_nzok,zena_nzok,zena_from_nzok,years,KOEF,IND_MEDICAMENT,IND_VGRADENA) values (next value for id_manipul,0,'Обстоен профилактичен преглед със снемане на зъбен статус и изготвяне на амбулаторен лист - до 18 г., п.1','101',0,0,1,1.80,5.20,2008,0,337,337)";
                    q107[1]="insert into manipul (id,id_lekar,name,kod,zena,dds,is_nzok,zena_nzok,zena_from_nzok,years,KOEF,IND_MEDICAMENT,IND_VGRADENA) values (next value for id_manipul,0,'Обстоен профилактичен преглед със снемане на зъбен статус и изготвяне на амбулаторен лист - над 18 г., п.1','101',0,0,1,1.80,5.20,2008,0,338,338)";
                    q107[2]="insert into manipul (id,id_lekar,name,kod,zena,dds,is_nzok,zena_nzok,zena_from_nzok,years,KOEF,IND_MEDICAMENT,IND_VGRADENA) values (next value for id_manipul,0,'Обстоен профилактичен преглед със снемане на зъбен статус и изготвяне на амбулаторен лист - за бременни - до 18 г., п.1','103',0,0,1,1.80,5.20,2008,0,339,339)";
                    q107[3]="insert into manipul (id,id_lekar,name,kod,zena,dds,is_nzok,zena_nzok,zena_from_nzok,years,KOEF,IND_MEDICAMENT,IND_VGRADENA) values (next value for id_manipul,0,'Обстоен профилактичен преглед със снемане на зъбен статус и изготвяне на амбулаторен лист - за бременни - над 18 г., п.1','103',0,0,1,1.80,5.20,2008,0,340,340)";
                    q107[4]="insert into manipul (id,id_lekar,name,kod,zena,dds,is_nzok,zena_nzok,zena_from_nzok,years,KOEF,IND_MEDICAMENT,IND_VGRADENA) values (next value for id_manipul,0,'Обтурация с амалгама или химичен композит - до 18 г., п.1','301',0,0,1,0,21.00,2008,0,341,341)";
                    q107[5]="insert into manipul (id,id_lekar,name,kod,zena,dds,is_nzok,zena_nzok,zena_from_nzok,years,KOEF,IND_MEDICAMENT,IND_VGRADENA) values (next value for id_manipul,0,'Обтурация с амалгама или химичен композит - над 18 г., п.1','301',0,0,1,4.00,17.00,2008,0,342,342)";
                    q107[6]="insert into manipul (id,id_lekar,name,kod,zena,dds,is_nzok,zena_nzok,zena_from_nzok,years,KOEF,IND_MEDICAMENT,IND_VGRADENA) values (next value for id_manipul,0,'Екстракция на временен зъб с анестезия - до 18 г., п.1','508',0,0,1,0,9.60,2008,0,343,343)";
                    q107[7]="insert into manipul (id,id_lekar,name,kod,zena,dds,is_nzok,zena_nzok,zena_from_nzok,years,KOEF,IND_MEDICAMENT,IND_VGRADENA) values (next value for id_manipul,0,'Екстракция на постоянен зъб с анестезия - до 18 г., п.1','509',0,0,1,0,21.00,2008,0,344,344)";
                    q107[8]="insert into manipul (id,id_lekar,name,kod,zena,dds,is_nzok,zena_nzok,zena_from_nzok,years,KOEF,IND_MEDICAMENT,IND_VGRADENA) values (next value for id_manipul,0,'Екстракция на постоянен зъб с анестезия - над 18 г., п.1','509',0,0,1,4.00,17.00,2008,0,345,345)";
                    q107[9]="insert into manipul (id,id_lekar,name,kod,zena,dds,is_nzok,zena_nzok,zena_from_nzok,years,KOEF,IND_MEDICAMENT,IND_VGRADENA) values (next value for id_manipul,0,'Лечение на пулпит или периодонтит на временен зъб - до 18 г., п.1','332',0,0,1,4.70,17.61,2008,0,346,346)";
                    q107[10]="insert into manipul (id,id_lekar,name,kod,zena,dds,is_nzok,zena_nzok,zena_from_nzok,years,KOEF,IND_MEDICAMENT,IND_VGRADENA) values (next value for id_manipul,0,'Лечение на пулпит или периодонтит на постоянен зъб - до 18 г., п.1','333',0,0,1,12.30,55.49,2008,0,347,347)";
                    // The two LABS_PORACHKI columns are sent in the same execSQLBig batch as the
                    // eleven inserts.
                    q107[11]="ALTER TABLE LABS_PORACHKI ADD COLORS VARCHAR(10)";
                    q107[12]="ALTER TABLE LABS_PORACHKI ADD GOTOVA_ZA DATE";
                    int retVal=dentistLib.execSQLBig(q107,107);
                    if (retVal==0) 
                        { Application.Exit(); return 0; }
                    else
			            dentistLib.execSQL("update DBVER set VER='107' WHERE ID=1",  "Грешка при обновяване 107, при обновяване на номер DB Version");
                }

                if (curDbVer<130)
                {
                    // Adds JK to PAZIENT and TRID to three LABS tables, and creates ten tables.
                    // FIRST3D, NOW3D and ZUB3D share one column layout, and ZUB3D also has
                    // id_lechenie.
                    string[] q130=new string[14];
                    q130[0]="ALTER TABLE PAZIENT ADD JK VARCHAR(20)";
                    q130[1]="CREATE TABLE DOCSBROI (id_lekar int, number int, docs int)";
                    q130[2]="CREATE TABLE PREGLEDI (id_uni int,id_lekar int, id_pazient int, dates date, title varchar(30), belejki varchar(200), belejki_sled varchar(200))";
                    // AMBLIST_DEI, created just below, gets an ID_MANIPUL column in step 143.
                    // MANIPUL_PAZIENT_PAYS gets ID_OBEKT in step 140.
                    q130[3]="CREATE TABLE AMBLIST (id_lekar int,id_pazient int,amblist_no int,years int,dates date)";
                    q130[4]="CREATE TABLE AMBLIST_DEI (id_lekar int,id_pazient int,id_amb int,id_uni int, years int,dates date, diag varchar(50),zub int,deinost varchar(200),kod_deinost varchar(3))";
                    q130[5]="CREATE TABLE PRIHOD (id_lekar int,id_uni int, dates date, name varchar(80),suma DOUBLE PRECISION)";
                    q130[6]="CREATE TABLE RAZHOD (id_lekar int,id_uni int, dates date, name varchar(80),suma DOUBLE PRECISION)";
                    q130[7]="CREATE TABLE MANIPUL_PAZIENT_PAYS (id_lekar int,id_pazient int,id_uni int, dates date,operat varchar(1), sums DOUBLE PRECISION)";
                    q130[8]="CREATE TABLE FIRST3D (id_lekar int,id_pazient int,id_zub int,d1 varchar(20),d2 varchar(20),d3 int default 0,d4 int default 0,d5 int default 0,d6 int default 0,d7 int default 0,d8 int default 0,d9 int default 0,d10 int default 0,d11 int default 0,d12 int default 0,d13 int default 0,d14 int default 0,d15 int default 0,d16 int default 0,d1_1 int default 0,d2_1 int default 0,d15_1 int default 0,rot int default 0,tipm int default 0,d17 varchar(20))";
                    q130[9]="CREATE TABLE NOW3D (id_lekar int,id_pazient int,id_zub int,d1 varchar(20),d2 varchar(20),d3 int default 0,d4 int default 0,d5 int default 0,d6 int default 0,d7 int default 0,d8 int default 0,d9 int default 0,d10 int default 0,d11 int default 0,d12 int default 0,d13 int default 0,d14 int default 0,d15 int default 0,d16 int default 0,d1_1 int default 0,d2_1 int default 0,d15_1 int default 0,rot int default 0,tipm int default 0,d17 varchar(20))";
                    q130[10]="ALTER TABLE LABS_KONST ADD TRID varchar(10)";
                    q130[11]="ALTER TABLE LABS_PORACHKI ADD TRID varchar(10)";
                    q130[12]="ALTER TABLE LABS_PORACHKI_ZUBS ADD TRID varchar(10)";
                    q130[13]="CREATE TABLE ZUB3D (id_lekar int,id_pazient int,id_zub int, id_lechenie int,d1 varchar(20),d2 varchar(20),d3 int default 0,d4 int default 0,d5 int default 0,d6 int default 0,d7 int default 0,d8 int default 0,d9 int default 0,d10 int default 0,d11 int default 0,d12 int default 0,d13 int default 0,d14 int default 0,d15 int default 0,d16 int default 0,d1_1 int default 0,d2_1 int default 0,d15_1 int default 0,rot int default 0,tipm int default 0,d17 varchar(20))";
                    int retVal=dentistLib.execSQLBig(q130,130);
                    if (retVal==0) 
                        { Application.Exit(); return 0; }
                    else
			            dentistLib.execSQL("update DBVER set VER='130' WHERE ID=1",  "Грешка при обновяване 130, при обновяване на номер DB Version");
                }

                if (curDbVer<131)
                {
                    // The four SRV_OPT inserts name only ID, NAME and OPT. They run before VAL is
                    // added at index 4, so VAL is null in those rows.
                    string[] q131=new string[20];
                    q131[0]="INSERT INTO SRV_OPT (ID,NAME,OPT) VALUES (3,'VID_REJIM',0)";
                    q131[1]="INSERT INTO SRV_OPT (ID,NAME,OPT) VALUES (4,'PIC_FOLDER',0)";
                    q131[2]="INSERT INTO SRV_OPT (ID,NAME,OPT) VALUES (5,'AMB_BROI',0)";
                    q131[3]="INSERT INTO SRV_OPT (ID,NAME,OPT) VALUES (6,'LAB_BROI',0)";
                    q131[4]="ALTER TABLE SRV_OPT ADD VAL VARCHAR(500)";
                    q131[5]="ALTER TABLE MANIPUL_PAZIENT ADD NAPRAVIL_LEKAR INT DEFAULT 0";
                    q131[6]="ALTER TABLE LABS_PORACHKI ADD NAPRAVIL_LEKAR INT DEFAULT 0";
                    // USERS_SRV gets a single row with ID 0 right after it is created. Steps 133,
                    // 136, 140 and 141 later add columns to it.
                    q131[7]="CREATE TABLE USERS_SRV (ID INTEGER NOT NULL,NAME VARCHAR(20),PASS VARCHAR(50),TITLE VARCHAR(10),LNAME VARCHAR(30),PREZIME VARCHAR(30),FAMILY VARCHAR(30),SITY VARCHAR(20),EGN VARCHAR(20),LPK VARCHAR(20),REGN VARCHAR(30),SISP VARCHAR(30),FIRM VARCHAR(30),BULSTAT VARCHAR(20),OBLAST VARCHAR(30),OBSHTINA VARCHAR(30),STREET VARCHAR(30),NUMB VARCHAR(5),JK VARCHAR(30),BL VARCHAR(5),VH VARCHAR(3),ET VARCHAR(3),APP VARCHAR(5),BANK VARCHAR(50),IBAN VARCHAR(30),BIC VARCHAR(20),PRIMARY KEY (ID))";
                    q131[8]="INSERT INTO USERS_SRV (ID) VALUES (0)";
                    // These eleven updates rename the rows that step 107 inserted, matched by
                    // IND_VGRADENA values 337 to 347.
                    q131[9]="UPDATE MANIPUL SET NAME='Обстоен профилактичен преглед със снемане на зъбен статус и изготвяне на амбулаторен лист - до 18 г.' WHERE IND_VGRADENA=337";
                    q131[10]="UPDATE MANIPUL SET NAME='Обстоен профилактичен преглед със снемане на зъбен статус и изготвяне на амбулаторен лист - над 18 г.' WHERE IND_VGRADENA=338";
                    q131[11]="UPDATE MANIPUL SET NAME='Обстоен профилактичен преглед със снемане на зъбен статус и изготвяне на амбулаторен лист - за бременни - до 18 г.' WHERE IND_VGRADENA=339";
                    q131[12]="UPDATE MANIPUL SET NAME='Обстоен профилактичен преглед със снемане на зъбен статус и изготвяне на амбулаторен лист - за бременни - над 18 г.' WHERE IND_VGRADENA=340";
                    q131[13]="UPDATE MANIPUL SET NAME='Обтурация с амалгама или химичен композит - до 18 г.' WHERE IND_VGRADENA=341";
                    q131[14]="UPDATE MANIPUL SET NAME='Обтурация с амалгама или химичен композит - над 18 г.' WHERE IND_VGRADENA=342";
                    q131[15]="UPDATE MANIPUL SET NAME='Екстракция на временен зъб с анестезия - до 18 г.' WHERE IND_VGRADENA=343";
                    q131[16]="UPDATE MANIPUL SET NAME='Екстракция на постоянен зъб с анестезия - до 18 г.' WHERE IND_VGRADENA=344";
                    q131[17]="UPDATE MANIPUL SET NAME='Екстракция на постоянен зъб с анестезия - над 18 г.' WHERE IND_VGRADENA=345";
                    q131[18]="UPDATE MANIPUL SET NAME='Лечение на пулпит или периодонтит на временен зъб - до 18 г.' WHERE IND_VGRADENA=346";
                    q131[19]="UPDATE MANIPUL SET NAME='Лечение на пулпит или периодонтит на постоянен зъб - до 18 г.' WHERE IND_VGRADENA=347";
                    // Any nonzero code from insertToDB leads to the write of version 131.
                    int retVal=dentistLib.insertToDB(q131,131);
                    if (retVal==0) 
                        { Application.Exit(); return 0; }
                    else
			            dentistLib.execSQL("update DBVER set VER='131' WHERE ID=1",  "Грешка при обновяване 131, при обновяване на номер DB Version");
                }

                if (curDbVer<132)
                {
                    // Every patient's ID and AMB are read before the sql132 statements run, so AMB
                    // can be cleaned first.
                    FbDataAdapter da132=new FbDataAdapter("SELECT ID,AMB FROM PAZIENT",MainForm.mainConn);
                    DataTable dt132 = new DataTable();
                    da132.Fill(dt132);
                    for (int i=0;i<dt132.Rows.Count;i=i+1)
                    {
                        // val132 only serves as a parse probe, and its value is never used after
                        // the try.
                        int val132=0;
                        try
                        {
                            // The value goes through ToString, so a numeric AMB such as 12 parses.
                            // Text such as '12a' throws and lands in the catch. A database null
                            // becomes an empty string and also lands there.
                            val132=Convert.ToInt32(dt132.Rows[i]["AMB"].ToString());
                        }
                        catch
                        {
                            // The patient ID is joined into the SQL text. A 0 return stops the
                            // whole update with 0 before the version moves.
                            int eAmb132=dentistLib.execSQL("UPDATE PAZIENT SET AMB=null WHERE ID="+dt132.Rows[i]["ID"].ToString(),"Грешка при обновляването на AMB поле!");
                            if (eAmb132==0) 
                                { Application.Exit(); return 0; }
                        }
                    }
                    // The loaded rows are no longer needed once every unparsable AMB has been
                    // cleared.
                    da132.Dispose();
                    dt132.Dispose();

                    formSqlUpdate FormSql=new formSqlUpdate();
                    // As in step 103.1, each sql132 line is its own statement, and the first
                    // failure shows a message and exits with 0.
                    for (int l=0;l<FormSql.sql132.Lines.Length;l=l+1)
                    {
                        int e132=dentistLib.execSQL(FormSql.sql132.Lines[l].ToString(), "Грешка при обновяване 132!");
                        if (e132== 0) 
                        {
                            MessageBox.Show("Грешка при обновяване 132");
                            Application.Exit();
                            return 0;
                        }
                    }
                    FormSql.Dispose();
                    //update dbver 132
			        dentistLib.execSQL("update DBVER set VER='132' WHERE ID=1",  "Грешка при обновяване 132, при обновяване на номер DB Version");

                }


            }
                // Step 133 adds columns to USERS_SRV, which step 131 creates, as well as to
                // PAZIENT, USERS, HOURS and MANIPUL.
                if (curDbVer < 133)
                {
                    string[] q133 = new string[9];
                    q133[0] = "ALTER TABLE PAZIENT ADD IDNOMER VARCHAR(20)";
                    q133[1] = "ALTER TABLE PAZIENT ADD IS_LN4 INT DEFAULT 0";
                    q133[2] = "ALTER TABLE PAZIENT ADD KOD_DARJABA VARCHAR(3)";
                    q133[3] = "ALTER TABLE USERS ADD PRAKTIKA VARCHAR(50)";
                    q133[4] = "ALTER TABLE USERS_SRV ADD PRAKTIKA VARCHAR(50)";
                    q133[5] = "ALTER TABLE HOURS ADD TIME_PREGLED INT";
                    q133[6] = "ALTER TABLE MANIPUL ADD DO18 INT";
                    q133[7] = "ALTER TABLE MANIPUL ADD SPEZIAL INT";
                    q133[8] = "ALTER TABLE MANIPUL ADD TOCHKA VARCHAR(5)";
                    int retVal = dentistLib.insertToDB(q133,133);
                    // If the first batch fails, the program is told to exit and the update stops.
                    // The version is written only after the second batch returns a nonzero value.
                    if (retVal == 0)
                    {
                        MessageBox.Show("Грешка при обновяване 133.1");
                        Application.Exit();
                        return 0;
                    }

                    // The second batch comes from the sql133 text box. Its lines are copied into
                    // an array sized to the line count before the form is disposed.
                    formSqlUpdate FormSql = new formSqlUpdate();
                    string[] q133_1 = new string[FormSql.sql133.Lines.Length];
                    for (int k = 0; k < FormSql.sql133.Lines.Length; k++)
                    {
                        q133_1[k] = FormSql.sql133.Lines[k].ToString();
                    }
                    FormSql.Dispose();
                    // Only a return of 0 shows the 133.2 message and exits. Any other value leads
                    // to the version write.
                    int retVal133 = dentistLib.execSQLBig(q133_1,133);
                    if (retVal133 == 0)
                    {
                        MessageBox.Show("Грешка при обновяване 133.2");
                        Application.Exit();
                        return 0;
                    }
                    else
                        dentistLib.execSQL("update DBVER set VER='133' WHERE ID=1", "Грешка при обновяване 133, при обновяване на номер DB Version");
                }

                if (curDbVer < 135)
                {
                    // The version write is the fourth statement of this batch, so it goes through
                    // execSQLBig with the three CREATE TABLE statements and no separate execSQL
                    // follows.
                    string[] q135 = new string[4];
                    q135[0] = "CREATE TABLE AMB_3_3A_6 (ID_LEKAR INT, ID_PAZIENT INT,ID_AMB INT,YEARS INT, NOMER INT, DATES DATE,BLANK_N VARCHAR(3),KOD_SIMP VARCHAR(2),KOD_VSD_1 VARCHAR(2),KOD_VSD_2 VARCHAR(2))";
                    q135[1] = "CREATE TABLE AMB_MDD (ID_LEKAR INT, ID_PAZIENT INT,ID_AMB INT,YEARS INT, NOMER INT,DATES DATE,KOD_1_1 VARCHAR(2),KOD_1_2 VARCHAR(2),KOD_2_1 VARCHAR(2),KOD_2_2 VARCHAR(2))";
                    q135[2] = "CREATE TABLE AMB_119A (ID_LEKAR INT, ID_PAZIENT INT,ID_AMB INT,YEARS INT, NOMER INT,DATES DATE,KOD_SIDP_1 VARCHAR(2),KOD_SIDP_2 VARCHAR(2))";
                    q135[3] = "update DBVER set VER='135' WHERE ID=1";
                    // On failure the step exits with 0. On success nothing more is done, because
                    // the batch has already set DBVER to 135.
                    int retVal135 = dentistLib.execSQLBig(q135, 135);
                    if (retVal135 == 0)
                    {
                        MessageBox.Show("Грешка при обновяване 135");
                        Application.Exit();
                        return 0;
                    }
                }

                if (curDbVer < 136)
                {
                    // Creates the two tables keyed by doctor, patient and tooth and the GRAPHIC2
                    // table. It also adds DIAGNOZA, AMB, YEARS and AMB_UNI to MANIPUL_PAZIENT,
                    // which step 143 later matches on.
                    string[] q136 = new string[10];
                    q136[0] = "CREATE TABLE FIRST_MLECHNI (ID_LEKAR INT, ID_PAZIENT INT, ID_ZUB INT, IS_ML INT DEFAULT 0)";
                    q136[1] = "CREATE TABLE TEK_MLECHNI (ID_LEKAR INT, ID_PAZIENT INT, ID_ZUB INT, IS_ML INT DEFAULT 0)";
                    q136[2] = "CREATE TABLE GRAPHIC2 (ID_LEKAR INT, CHETNI_NECHETNI INT, OTH VARCHAR(2), OTM VARCHAR(2), TOH VARCHAR(2), TOM VARCHAR(2))";
                    q136[3] = "ALTER TABLE USERS ADD IS_CHETNI INT";
                    q136[4] = "ALTER TABLE USERS_SRV ADD IS_CHETNI INT";
                    q136[5] = "ALTER TABLE MANIPUL_PAZIENT ADD DIAGNOZA VARCHAR(70)";
                    q136[6] = "ALTER TABLE MANIPUL_PAZIENT ADD AMB INT DEFAULT 0";
                    q136[7] = "ALTER TABLE MANIPUL_PAZIENT ADD YEARS INT DEFAULT 0";
                    q136[8] = "ALTER TABLE MANIPUL_PAZIENT ADD AMB_UNI INT DEFAULT 0";
                    // This update is kept out of the array because it fills the DIAGNOZA column
                    // that the batch adds. For each MANIPUL_PAZIENT row it takes the first
                    // DIAGNOZA.NAME whose DIAGNOZA_PAZIENT row matches on doctor, patient, tooth
                    // and LECHENIE. Rows with no match get null.
                    string sqldbupd136 = "UPDATE MANIPUL_PAZIENT SET MANIPUL_PAZIENT.DIAGNOZA = (SELECT FIRST 1 DIAGNOZA.NAME FROM DIAGNOZA_PAZIENT,DIAGNOZA  WHERE DIAGNOZA_PAZIENT.ID_LEKAR=MANIPUL_PAZIENT.ID_LEKAR AND DIAGNOZA_PAZIENT.ID_PAZIENT=MANIPUL_PAZIENT.ID_PAZIENT  AND DIAGNOZA_PAZIENT.ID_ZUB=MANIPUL_PAZIENT.ZUB  AND DIAGNOZA_PAZIENT.LECHENIE=MANIPUL_PAZIENT.LECHENIE  AND DIAGNOZA_PAZIENT.ID_DIAGNOZA=DIAGNOZA.ID)";
                    q136[9] = "update DBVER set VER='136' WHERE ID=1";
                    // The batch includes the version write at index 9, so DBVER already reads 136
                    // by the time the update above runs. The update's own return value is ignored.
                    int retVal136 = dentistLib.execSQLBig(q136, 136);
                    if (retVal136 == 0)
                        { Application.Exit(); return 0; }
                    else
                        dentistLib.execSQL(sqldbupd136, "ВНИМАНИЕ!!! При тази грешка се свържете с представител на фирмата! Грешка 136 - Дейности!");
                }

                if (curDbVer < 137)
                {
                    string[] q137 =new string[3];
                    // The three tables are created empty. The sql137 lines in the second batch run
                    // only after this batch returns nonzero.
                    q137[0]="CREATE TABLE MKB10 (ID INTEGER,KOD VARCHAR(10),NAME VARCHAR(150))";
                    q137[1]="CREATE TABLE KOD_SPECIAL (KOD VARCHAR(5),NAME VARCHAR(50));";
                    q137[2]="CREATE TABLE KOD_TIPS_BL (KOD VARCHAR(5),NAME VARCHAR(80));";
                    int retVal = dentistLib.insertToDB(q137,137);
                    if (retVal == 0)
                    {
                        MessageBox.Show("Грешка при обновяване 137.1! Свържете се с представител на фирмата!");
                        Application.Exit();
                        return 0;
                    }

                    // Uses the same copy-then-dispose pattern as step 133. The lines are taken
                    // from sql137 before the form is disposed.
                    formSqlUpdate FormSql = new formSqlUpdate();
                    string[] q137_1 = new string[FormSql.sql137.Lines.Length];
                    for (int k = 0; k < FormSql.sql137.Lines.Length; k++)
                    {
                        q137_1[k] = FormSql.sql137.Lines[k].ToString();
                    }
                    FormSql.Dispose();
                    int retVal137 = dentistLib.execSQLBig(q137_1, 137);
                    if (retVal137 == 0)
                    {
                        MessageBox.Show("Грешка при обновяване 137.2! Свържете се с представител на фирмата!");
                        Application.Exit();
                        return 0;
                    }
                    else
                        dentistLib.execSQL("update DBVER set VER='137' WHERE ID=1", "Грешка при обновяване 137, при обновяване на номер DB Version");
                }

                if (curDbVer < 138)
                {
                    // Step 138 is a single batch from the sql138 text box. Nothing in this block
                    // writes DBVER, so after success the stored version keeps its old value until
                    // the batch of step 139, which always runs next, sets 139.
                    formSqlUpdate FormSql = new formSqlUpdate();
                    string[] q138 = new string[FormSql.sql138.Lines.Length];
                    for (int k = 0; k < FormSql.sql138.Lines.Length; k++)
                    {
                        q138[k] = FormSql.sql138.Lines[k].ToString();
                    }
                    FormSql.Dispose();
                    int retVal138 = dentistLib.execSQLBig(q138, 138);
                    if (retVal138 == 0)
                    {
                        MessageBox.Show("Грешка при обновяване 138! Опитайте отново да стартирате програмата!");
                        Application.Exit();
                        return 0;
                    }
                }

                if (curDbVer < 139)
                {
                    string[] q139 =new string[3];
                    // Changes the type of FIRM to varchar(100) in both USERS and USERS_SRV, using
                    // Firebird's ALTER COLUMN TYPE. The version write follows as the third
                    // statement of the batch.
                    q139[0]="alter table USERS alter column FIRM type varchar(100)";
                    q139[1]="alter table USERS_SRV alter column FIRM type varchar(100)";
                    q139[2]="update DBVER set VER='139' WHERE ID=1";
                    int retVal139 = dentistLib.execSQLBig(q139, 139);
                    if (retVal139 == 0)
                    {
                        MessageBox.Show("Грешка при обновяване 139");
                        Application.Exit();
                        return 0;
                    }
                }

                if (curDbVer < 140)
                {
                    // formWait.message is a static text set at the start of each step from here
                    // on, before the step's work begins.
                    formWait.message = "Актуализиране към версия 140 ...";
                    string[] q140 =new string[20];
                    // Creates the FIRM, FACTURI, FACTURI_STOKI and OBEKTI tables and the
                    // generators for three of them. OBEKTI gets a fixed row with ID 0 and a null
                    // ID_LEKAR, which matches the default of 0 given to ID_OBEKT below.
                    q140[0]="CREATE TABLE FIRM (ID INT,BULSTAT VARCHAR(20),NODDS VARCHAR(30),NAME_FIRM VARCHAR(50),SITY VARCHAR(40),STREET VARCHAR(80),MOL VARCHAR(50),ID_LEKAR INT)";
                    q140[1]="CREATE GENERATOR ID_FIRM";
                    q140[2]="SET GENERATOR ID_FIRM TO 0";
                    q140[3]="CREATE TABLE FACTURI (ID INT,FACTN INT, DATES DATE, IS_PROFORMA INT DEFAULT 0,ID_FIRM INT,SASTAVIL VARCHAR(50), DDS DOUBLE PRECISION,PAYS_NACHIN INT, ID_LEKAR INT)";
                    q140[4]="CREATE GENERATOR ID_FACTURI";
                    q140[5]="SET GENERATOR ID_FACTURI TO 0";
                    q140[6]="CREATE TABLE FACTURI_STOKI (ID_FACTURA INT,NOMER INT,VID VARCHAR(1000),MARKA VARCHAR(15),KOL INT,ED_SUM DOUBLE PRECISION,ALL_SUM DOUBLE PRECISION)";
                    q140[7]= "ALTER TABLE AMB_BL_119A ADD KOD_SIMP1 VARCHAR(5)";
                    q140[8]="CREATE TABLE OBEKTI (ID INT, ID_LEKAR INT, NAME VARCHAR(60))";
                    q140[9]="CREATE GENERATOR ID_OBEKTI";
                    q140[10]="SET GENERATOR ID_OBEKTI TO 0";
                    q140[11]="INSERT INTO OBEKTI (ID,ID_LEKAR,NAME) VALUES (0,null,'БЕЗ ОБЕКТ')";
                    q140[12]="ALTER TABLE MANIPUL_PAZIENT_PAYS ADD ID_OBEKT INT DEFAULT 0";
                    // Every existing payment row is set to object 0 explicitly, including rows
                    // added before the column existed.
                    q140[13]="UPDATE MANIPUL_PAZIENT_PAYS SET ID_OBEKT=0";
                    q140[14]="ALTER TABLE LABS_PORACHKI ADD BEL VARCHAR(100)";
                    // TIP is widened from varchar(10) to varchar(20) before the rows with IDs 4
                    // and 5 are inserted.
                    q140[15]="ALTER TABLE LABS_PORACHKI_TIP alter column TIP type varchar(20)";
                    q140[16]="INSERT INTO LABS_PORACHKI_TIP (ID,TIP) VALUES (4,'Фиксирана')";
                    q140[17]="INSERT INTO LABS_PORACHKI_TIP (ID,TIP) VALUES (5,'Циментирана')";
                    q140[18]="ALTER TABLE USERS ADD NEBLAG_REGNO VARCHAR(10)";
                    q140[19]="ALTER TABLE USERS_SRV ADD NEBLAG_REGNO VARCHAR(10)";
                    // As in step 102, exactly 1 writes the version and exactly 0 exits. Other
                    // codes leave DBVER at its old value and let the update go on.
                    result = dentistLib.insertToDB(q140,140);
                    if (result == 1)
                        dentistLib.execSQL("update DBVER set VER='140' WHERE ID=1", "Грешка при обновяване 140,при обновяване на номер DB Version");
                    if (result == 0)
                        { Application.Exit(); return 0; }
                }

                if (curDbVer < 141)
                {
                    formWait.message = "Актуализиране към версия 141 ...";
                    // The version write is the last of the ten statements. Any starting version
                    // below 141 is also below 143, 145 and 147, so those steps run as well and
                    // overwrite result unless one of them exits first.
                    string[] q141_1 =new string[10];
                    q141_1[0]="ALTER TABLE PAZIENT ADD IS_NEBLAG INT";
                    q141_1[1]="ALTER TABLE PAZIENT ADD IS_NO_TAKSA INT";
                    q141_1[2]="ALTER TABLE USERS ADD D_OBL1 VARCHAR(4)";
                    q141_1[3]="ALTER TABLE USERS ADD D_OBL2 VARCHAR(4)";
                    q141_1[4]="ALTER TABLE USERS_SRV ADD D_OBL1 VARCHAR(4)";
                    q141_1[5]="ALTER TABLE USERS_SRV ADD D_OBL2 VARCHAR(4)";
                    q141_1[6]="ALTER TABLE FACTURI ADD POLUCHIL_NAME VARCHAR(50)";
                    q141_1[7]="ALTER TABLE FACTURI ADD PLACE_I VARCHAR(30)";
                    q141_1[8]="ALTER TABLE FIRM alter column NAME_FIRM type varchar(100)";
                    q141_1[9]="update DBVER set VER='141' WHERE ID=1";
                    result = dentistLib.execSQLBig(q141_1, 141);
                    if(result==0)
                    {
                        MessageBox.Show("Грешка при обновяването на версията към 141! Опитайте отново да стартирате програмата!");
                        Application.Exit();
                        return 0;
                    }
                }

                if (curDbVer < 143)
                {
                    formWait.message = "Актуализиране към версия 143 ...";
                    // The column is added on its own first because q143[1] fills it. Any return
                    // other than exactly 1 exits with 0 without running the batch.
                    int e143=dentistLib.execSQL("ALTER TABLE AMBLIST_DEI ADD ID_MANIPUL INT", "Грешка при актуализиране на 143, грешка 00001");
                    if (e143 == 1)
                    {
                        //update dbver 143
                        string[] q143 =new string[74];
                        // Rows of MANIPUL_PAZIENT whose ID_PAZIENT is -1 are removed before the
                        // copy at index 1 reads that table.
                        q143[0]="DELETE FROM MANIPUL_PAZIENT WHERE ID_PAZIENT=-1";
                        // For each AMBLIST_DEI row, this copies the first
                        // MANIPUL_PAZIENT.ID_MANIPUL whose doctor, YEARS, AMB and AMB_UNI equal
                        // the row's ID_LEKAR, YEARS, ID_AMB and ID_UNI. Those MANIPUL_PAZIENT
                        // columns were added in step 136. A row with no match gets null.
                        q143[1]="UPDATE AMBLIST_DEI SET AMBLIST_DEI.ID_MANIPUL=(SELECT FIRST 1 MANIPUL_PAZIENT.ID_MANIPUL FROM MANIPUL_PAZIENT WHERE AMBLIST_DEI.ID_LEKAR=MANIPUL_PAZIENT.ID_LEKAR AND AMBLIST_DEI.YEARS=MANIPUL_PAZIENT.YEARS AND AMBLIST_DEI.ID_AMB=MANIPUL_PAZIENT.AMB AND AMBLIST_DEI.ID_UNI=MANIPUL_PAZIENT.AMB_UNI)";
                        // Seventy-one price updates follow, at indices 2 to 72. Each one sets
                        // ZENA_FROM_NZOK for a single IND_VGRADENA value, from 337 up to 408, and
                        // value 389 has no update.
                        q143[2]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=5.70 WHERE IND_VGRADENA=337";
                        q143[3]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=5.70 WHERE IND_VGRADENA=338";
                        q143[4]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=5.70 WHERE IND_VGRADENA=339";
                        q143[5]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=5.70 WHERE IND_VGRADENA=340";
                        q143[6]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=22.70 WHERE IND_VGRADENA=341";
                        q143[7]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=18.70 WHERE IND_VGRADENA=342";
                        q143[8]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=10.60 WHERE IND_VGRADENA=343";
                        q143[9]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=22.70 WHERE IND_VGRADENA=344";
                        q143[10]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=18.70 WHERE IND_VGRADENA=345";
                        q143[11]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=19.40 WHERE IND_VGRADENA=346";
                        q143[12]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=61.00 WHERE IND_VGRADENA=347";
                        q143[13]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=5.70 WHERE IND_VGRADENA=348";
                        q143[14]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=5.70 WHERE IND_VGRADENA=349";
                        q143[15]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=13.00 WHERE IND_VGRADENA=350";
                        q143[16]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=8.50 WHERE IND_VGRADENA=351";
                        q143[17]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=24.00 WHERE IND_VGRADENA=352";
                        q143[18]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=15.50 WHERE IND_VGRADENA=353";
                        q143[19]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=3.00 WHERE IND_VGRADENA=354";
                        q143[20]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=3.00 WHERE IND_VGRADENA=355";
                        q143[21]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=7.50 WHERE IND_VGRADENA=356";
                        q143[22]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=7.50 WHERE IND_VGRADENA=357";
                        q143[23]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=7.50 WHERE IND_VGRADENA=358";
                        q143[24]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=7.50 WHERE IND_VGRADENA=359";
                        q143[25]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=22.70 WHERE IND_VGRADENA=360";
                        q143[26]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=22.70 WHERE IND_VGRADENA=361";
                        q143[27]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=10.60 WHERE IND_VGRADENA=362";
                        q143[28]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=22.70 WHERE IND_VGRADENA=363";
                        q143[29]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=22.70 WHERE IND_VGRADENA=364";
                        q143[30]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=24.10 WHERE IND_VGRADENA=365";
                        q143[31]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=73.30 WHERE IND_VGRADENA=366";
                        q143[32]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=7.50 WHERE IND_VGRADENA=367";
                        q143[33]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=7.50 WHERE IND_VGRADENA=368";
                        q143[34]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=16.00 WHERE IND_VGRADENA=369";
                        q143[35]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=16.00 WHERE IND_VGRADENA=370";
                        q143[36]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=29.00 WHERE IND_VGRADENA=371";
                        q143[37]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=29.00 WHERE IND_VGRADENA=372";
                        q143[38]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=3.80 WHERE IND_VGRADENA=373";
                        q143[39]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=3.80 WHERE IND_VGRADENA=374";
                        q143[40]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=14.30 WHERE IND_VGRADENA=375";
                        q143[41]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=31.90 WHERE IND_VGRADENA=376";
                        q143[42]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=34.10 WHERE IND_VGRADENA=377";
                        q143[43]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=34.10 WHERE IND_VGRADENA=378";
                        q143[44]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=20.90 WHERE IND_VGRADENA=379";
                        q143[45]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=16.50 WHERE IND_VGRADENA=380";
                        q143[46]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=31.90 WHERE IND_VGRADENA=381";
                        q143[47]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=35.20 WHERE IND_VGRADENA=382";
                        q143[48]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=115.50 WHERE IND_VGRADENA=383";
                        q143[49]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=25.30 WHERE IND_VGRADENA=384";
                        q143[50]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=46.20 WHERE IND_VGRADENA=385";
                        q143[51]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=6.60 WHERE IND_VGRADENA=386";
                        q143[52]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=1.21 WHERE IND_VGRADENA=387";
                        q143[53]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=11.22 WHERE IND_VGRADENA=388";
                        q143[54]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=5.70 WHERE IND_VGRADENA=390";
                        q143[55]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=5.70 WHERE IND_VGRADENA=391";
                        q143[56]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=5.70 WHERE IND_VGRADENA=392";
                        q143[57]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=5.70 WHERE IND_VGRADENA=393";
                        q143[58]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=22.70 WHERE IND_VGRADENA=394";
                        q143[59]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=18.70 WHERE IND_VGRADENA=395";
                        q143[60]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=10.60 WHERE IND_VGRADENA=396";
                        q143[61]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=22.70 WHERE IND_VGRADENA=397";
                        q143[62]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=18.70 WHERE IND_VGRADENA=398";
                        q143[63]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=19.40 WHERE IND_VGRADENA=399";
                        q143[64]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=61.00 WHERE IND_VGRADENA=400";
                        q143[65]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=5.70 WHERE IND_VGRADENA=401";
                        q143[66]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=5.70 WHERE IND_VGRADENA=402";
                        q143[67]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=13.00 WHERE IND_VGRADENA=403";
                        q143[68]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=8.50 WHERE IND_VGRADENA=404";
                        q143[69]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=24.00 WHERE IND_VGRADENA=405";
                        q143[70]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=15.50 WHERE IND_VGRADENA=406";
                        q143[71]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=3.00 WHERE IND_VGRADENA=407";
                        q143[72]="UPDATE  MANIPUL SET ZENA_FROM_NZOK=3.00 WHERE IND_VGRADENA=408";
                        // The version write is the final statement of the 74, at index 73.
                        q143[73]="update DBVER set VER='143' WHERE ID=1";
                        result = dentistLib.execSQLBig(q143, 143);
                        if (result == 0)
                        {
                            MessageBox.Show("Грешка при обновяването на версията към 143! Опитайте отново да стартирате програмата!");
                            // Dropping ID_MANIPUL undoes the separate ALTER above. On the next
                            // start curDbVer is still below 143, so the ADD at the top of this
                            // step can succeed again. The return value of the drop is not checked.
                            dentistLib.execSQL("ALTER TABLE AMBLIST_DEI DROP ID_MANIPUL", "Грешка DROP ID_MANIPUL");
                            Application.Exit();
                            return 0;
                        }
                    }
                    else
                    {
                        // This path is reached when the separate ALTER returned anything other
                        // than 1.
                        Application.Exit();
                        return 0;
                    }
                }

                // 144
                if (curDbVer < 144)
                {
                    //update dbver 144
                    formWait.message = "Актуализиране към версия 144 ...";
                    // Steps 144, 146, 150, 151, 153 and 155 only move the version number, and a 0
                    // from that write exits.
                    int e144 = dentistLib.execSQL("update DBVER set VER='144' WHERE ID=1", "Грешка при актуализиране на 144!");
                    if (e144 == 0)
                    {
                        Application.Exit();
                        return 0;
                    }
                }

                // 145
                if (curDbVer < 145)
                {
                    formWait.message = "Актуализиране към версия 145 ...";
                    string[] q145 = new string[13];
                    // STATYS_LE and ARTIKUL each get a primary-key ID and a generator set to 0.
                    // The FACTURI flag columns added between them default to 0.
                    q145[0]="CREATE TABLE STATYS_LE (ID INT NOT NULL PRIMARY KEY, ID_LEKAR INT, PRI_STATYS VARCHAR(30), NEXT_STATYS VARCHAR(10), DIAGNOZA VARCHAR(80), ID_OS_NAD18 INT, ID_OS_DO18 INT, ID_NO_OS INT)";
                    q145[1]="CREATE GENERATOR ID_STATYS_LE";
                    q145[2]="SET GENERATOR ID_STATYS_LE TO 0";
                    q145[3]="ALTER TABLE FACTURI ADD KAM_FACT_N VARCHAR(10)";
                    q145[4]="ALTER TABLE FACTURI ADD IZVESTIE_DEBIT INT DEFAULT 0";
                    q145[5]="ALTER TABLE FACTURI ADD IZVESTIE_KREDIT INT DEFAULT 0";
                    q145[6]="ALTER TABLE FACTURI ADD NO_DDS_113 INT DEFAULT 0";
                    q145[7]="ALTER TABLE FACTURI ADD NO_DDS_OTHER INT DEFAULT 0";
                    q145[8]="ALTER TABLE FACTURI ADD NO_DDS_OTHER_TEXT VARCHAR(50)";
                    q145[9]="CREATE TABLE ARTIKUL (ID INT NOT NULL PRIMARY KEY, ID_LEKAR INT, NAME VARCHAR(1000))";
                    q145[10]="CREATE GENERATOR ID_ARTIKUL";
                    q145[11]="SET GENERATOR ID_ARTIKUL TO 0";
                    q145[12]="update DBVER set VER='145' WHERE ID=1";
                    // result keeps the batch code. The version is written inside the batch, at
                    // index 12.
                    result=dentistLib.execSQLBig(q145, 145);
                    if (result == 0)
                    {
                        MessageBox.Show("Грешка при обновяването на версията към 145! Опитайте отново да стартирате програмата!");
                        Application.Exit();
                        return 0;
                    }
                }

                // 146
                if (curDbVer < 146)
                {
                    //update dbver 146
                    formWait.message = "Актуализиране към версия 146 ...";
                    // This step only writes the version, in the same way as step 144.
                    int e146 = dentistLib.execSQL("update DBVER set VER='146' WHERE ID=1", "Грешка при актуализиране на 146!");
                    if (e146 == 0)
                    {
                        Application.Exit();
                        return 0;
                    }
                }

                // 147
                if (curDbVer < 147)
                {
                    formWait.message = "Актуализиране към версия 147 ...";
                    string[] q147 = new string[4];
                    // The first batch only adds columns, and the sql147 batch runs only when it
                    // returns exactly 1. Nothing in this block writes DBVER.
                    q147[0]="ALTER TABLE MANIPUL ADD FULL_KOD VARCHAR(10)";
                    q147[1]="ALTER TABLE FACTURI ADD DATE_SABITIE DATE";
                    q147[2]="ALTER TABLE OBEKTI ADD ID_STORE INT";
                    q147[3]="ALTER TABLE MANIPUL ADD ID_STORE_REZ BIGINT";
                    result=dentistLib.execSQLBig(q147, 147);
                    // Any code other than 1 exits with 0, not just 0 itself. If the second batch
                    // returns nonzero, result holds that code, and since steps 148 to 156 never
                    // assign result, it is the value the method returns whenever step 147
                    // completes.
                    if (result == 1)
                    {
                        formSqlUpdate FormSql = new formSqlUpdate();
                        string[] q147_sql = new string[FormSql.sql147.Lines.Length];
                        for (int k = 0; k < FormSql.sql147.Lines.Length; k++)
                        {
                            q147_sql[k] = FormSql.sql147.Lines[k].ToString();
                        }
                        FormSql.Dispose();
                        // The lines copied from sql147 run as one batch under step number 147, and
                        // only a 0 here exits.
                        result = dentistLib.execSQLBig(q147_sql, 147);
                        if (result == 0)
                            { Application.Exit(); return 0; }
                    }
                    else
                        { Application.Exit(); return 0; }
                }

                // 148
                if (curDbVer < 148)
                {
                    formWait.message = "Актуализиране към версия 148 ...";
                    // Runs a whole script resource through ExecuteSctipt. There is no return code
                    // to test, so this step has no exit path of its own, and the block writes
                    // nothing to DBVER.
                    ExecuteSctipt(res_database.part_24_change_Dentist148_DB148, null);
                }

                // 149
                if (curDbVer < 149)
                {
                    formWait.message = "Актуализиране към версия 149 ...";
                    // Follows the same pattern as step 148, with the next script resource.
                    ExecuteSctipt(res_database.part_25_change_Dentist149_DB149, null);
                }

                // 150
                if (curDbVer < 150)
                {
                    formWait.message = "Актуализиране към версия 150 ...";
                    // This step only writes the version, and a 0 from the write exits.
                    int r150_1 = dentistLib.execSQL("update DBVER set VER='150' WHERE ID=1", "Грешка при актуализиране на 150!");
                    if (r150_1 == 0)
                    {
                        Application.Exit();
                        return 0;
                    }
                }

                // 151
                if (curDbVer < 151)
                {
                    formWait.message = "Актуализиране към версия 151 ...";
                    // This step only writes the version, like step 150.
                    int r151_1 = dentistLib.execSQL("update DBVER set VER='151' WHERE ID=1", "Грешка при актуализиране на 151!");
                    if (r151_1 == 0)
                    {
                        Application.Exit();
                        return 0;
                    }
                }

                // 152
                if (curDbVer < 152)
                {
                    formWait.message = "Актуализиране към версия 152 ...";
                    // Runs the script resource for 152 through ExecuteSctipt, with no return code
                    // to check.
                    ExecuteSctipt(res_database.part_26_change_Dentist152_DB152, null);
                }

                // 153
                if (curDbVer < 153)
                {
                    formWait.message = "Актуализиране към версия 153 ...";
                    // This step only writes the version, and a 0 from the write exits.
                    int r153_1 = dentistLib.execSQL("update DBVER set VER='153' WHERE ID=1", "Грешка при актуализиране на 153!");
                    if (r153_1 == 0)
                    {
                        Application.Exit();
                        return 0;
                    }
                }

                // 154
                if (curDbVer < 154)
                {
                    formWait.message = "Актуализиране към версия 154 ...";
                    // Runs the script resource for 154 through ExecuteSctipt, in the same way as
                    // steps 148 and 152.
                    ExecuteSctipt(res_database.part_27_change_Dentist154_DB154, null);
                }

                // 155
                if (curDbVer < 155)
                {
                    formWait.message = "Актуализиране към версия 155 ...";
                    // This step only writes the version, like steps 150, 151 and 153.
                    int r155_1 = dentistLib.execSQL("update DBVER set VER='155' WHERE ID=1", "Грешка при актуализиране на 155!");
                    if (r155_1 == 0)
                    {
                        Application.Exit();
                        return 0;
                    }
                }

                // 156
                if (curDbVer < 156)
                {
                    formWait.message = "Актуализиране към версия 156 ...";
                    // This is the last step of the ladder. Like the other script steps, it has no
                    // return code to test.
                    ExecuteSctipt(res_database.part_28_change_Dentist156_DB156, null);
                }

            // The version query's table and adapter are disposed here, after the last step.
            dtdbver.Dispose();
            daDbver.Dispose();
			// For example, starting at 148 runs steps 149 to 156, and none of them assign result,
			// so 2 comes back. Starting at 146 runs step 147 onward and returns the code of the
			// sql147 batch.
			return result;
		}
	}
}
