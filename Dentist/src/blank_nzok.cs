namespace Dentist
{
    using System;
    using System.Data;
    using System.IO;
    using DralaLor;
    using FirebirdSql.Data.FirebirdClient;

    /// <summary>
    /// Prints the NZOK blanks on the layouts in the Reports folder.
    /// </summary>
    public static class blank_nzok
    {
        /// <summary>
        /// The printer, preview, copies and orientation chosen once for a run of prints.
        /// </summary>
        public static GalleNiaViewr.BRAVOVIO_PrintSet printSet;

        /// <summary>
        /// Prints one ambulatory sheet: its number and date, the patient, the doctor and its
        /// activities. b_pazient and b_lekar fill in the patient and the doctor, b_blank leaves
        /// the activities out, b_printer asks for the printer again instead of printSet.
        /// </summary>
        public static void getAmbList(string id_pazient, string amb_no, string years, int id_lekar, bool b_pazient, bool b_lekar, bool b_blank, bool b_printer)
        {
            // Nothing is printed when the printer choice was cancelled.
            if (!b_printer && !printSet.isPrint) return;

            DataTable dt = new DataTable();
            string[] cols = { "AMB_NO", "AMB_DATE", "PAZIENT", "EGN", "LEKAR", "DATES", "ZUB", "DIAG", "DEINOST", "KOD" };
            for (int i = 0; i < cols.Length; i++) dt.Columns.Add(cols[i]);

            FbDataAdapter da = new FbDataAdapter("SELECT AMBLIST.DATES, PAZIENT.NAME, PAZIENT.PREZIME, PAZIENT.FAMILY, PAZIENT.EGN, USERS.LNAME, USERS.FAMILY AS L_FAMILY FROM AMBLIST, PAZIENT, USERS WHERE AMBLIST.ID_LEKAR=@id_lekar AND AMBLIST.ID_PAZIENT=@id_pazient AND AMBLIST.AMBLIST_NO=@amb_no AND AMBLIST.YEARS=@years AND PAZIENT.ID=AMBLIST.ID_PAZIENT AND USERS.ID=AMBLIST.ID_LEKAR", MainForm.mainConn);
            da.SelectCommand.Parameters.AddWithValue("@id_lekar", id_lekar);
            da.SelectCommand.Parameters.AddWithValue("@id_pazient", id_pazient);
            da.SelectCommand.Parameters.AddWithValue("@amb_no", amb_no);
            da.SelectCommand.Parameters.AddWithValue("@years", years);
            DataTable amb = new DataTable();
            da.Fill(amb);
            da.Dispose();
            if (amb.Rows.Count == 0) return;
            DataRow a = amb.Rows[0];

            DataTable dei = new DataTable();
            if (!b_blank)
            {
                FbDataAdapter da2 = new FbDataAdapter("SELECT DATES, ZUB, DIAG, DEINOST, KOD_DEINOST FROM AMBLIST_DEI WHERE ID_LEKAR=@id_lekar AND ID_PAZIENT=@id_pazient AND ID_AMB=@amb_no AND YEARS=@years ORDER BY DATES, ID_UNI", MainForm.mainConn);
                da2.SelectCommand.Parameters.AddWithValue("@id_lekar", id_lekar);
                da2.SelectCommand.Parameters.AddWithValue("@id_pazient", id_pazient);
                da2.SelectCommand.Parameters.AddWithValue("@amb_no", amb_no);
                da2.SelectCommand.Parameters.AddWithValue("@years", years);
                da2.Fill(dei);
                da2.Dispose();
            }

            // The layout reads the sheet's own fields from the first row, so a sheet without
            // activities still gets one row.
            int n = Math.Max(dei.Rows.Count, 1);
            for (int i = 0; i < n; i++)
            {
                DataRow r = dt.NewRow();
                r["AMB_NO"] = amb_no;
                r["AMB_DATE"] = Convert.ToDateTime(a["DATES"]).ToString(MainForm.formatDate);
                if (b_pazient)
                {
                    r["PAZIENT"] = a["NAME"] + " " + a["PREZIME"] + " " + a["FAMILY"];
                    r["EGN"] = a["EGN"].ToString();
                }
                if (b_lekar) r["LEKAR"] = a["LNAME"] + " " + a["L_FAMILY"];
                if (i < dei.Rows.Count)
                {
                    DataRow d = dei.Rows[i];
                    r["DATES"] = d["DATES"] == DBNull.Value ? "" : Convert.ToDateTime(d["DATES"]).ToString(MainForm.formatDate);
                    r["ZUB"] = d["ZUB"].ToString();
                    r["DIAG"] = d["DIAG"].ToString();
                    r["DEINOST"] = d["DEINOST"].ToString();
                    r["KOD"] = d["KOD_DEINOST"].ToString();
                }
                dt.Rows.Add(r);
            }

            string file = Path.Combine(Path.Combine(MainForm.curDir, "Reports"), "amb_list.xml");
            if (b_printer)
                GalleNiaViewr.GalleNiaExecute(file, dt);
            else
                GalleNiaViewr.GalleNiaExecute(file, printSet.Preview, printSet.PrinterName, printSet.Copy, printSet.Horizontal, dt);
            dt.Dispose();
        }
    }
}
