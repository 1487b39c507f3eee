namespace getInfo
{
    using System;
    using System.Data;
    using Dentist;
    using FirebirdSql.Data.FirebirdClient;

    public class getAmbList
    {
        /// <summary>
        /// Ambulatory sheets with their patient and doctor. The column order is read by index in
        /// formAmbLista and its prints: 0 patient ID, 1 date, 2 number, 3 year, 4-6 patient's
        /// name, family and EGN, 7-8 doctor's name and family, 9 doctor ID.
        /// </summary>
        public DataTable getAmbBySpec(string spec, bool b_spec, int i_sp, string doc_id, bool b_date_chk, DateTime dateFrom, DateTime dateTo, string ambNo, string text)
        {
            // An activity of the sheet: same doctor, patient, number and year.
            string dei = " FROM AMBLIST_DEI WHERE AMBLIST_DEI.ID_LEKAR=AMBLIST.ID_LEKAR AND AMBLIST_DEI.ID_PAZIENT=AMBLIST.ID_PAZIENT AND AMBLIST_DEI.ID_AMB=AMBLIST.AMBLIST_NO AND AMBLIST_DEI.YEARS=AMBLIST.YEARS";
            string sql = "SELECT AMBLIST.ID_PAZIENT, AMBLIST.DATES, AMBLIST.AMBLIST_NO, AMBLIST.YEARS, PAZIENT.NAME AS P_NAME, PAZIENT.FAMILY AS P_FAMILY, PAZIENT.EGN, USERS.LNAME AS L_NAME, USERS.FAMILY AS L_FAMILY, AMBLIST.ID_LEKAR FROM AMBLIST, PAZIENT, USERS WHERE PAZIENT.ID=AMBLIST.ID_PAZIENT AND USERS.ID=AMBLIST.ID_LEKAR";
            FbDataAdapter adapter = new FbDataAdapter("", MainForm.mainConn);
            // "0" stands for all doctors.
            if (doc_id != "0")
            {
                sql += " AND AMBLIST.ID_LEKAR=@doc_id";
                adapter.SelectCommand.Parameters.AddWithValue("@doc_id", doc_id);
            }
            if (b_date_chk)
            {
                sql += " AND AMBLIST.DATES>=@date_from AND AMBLIST.DATES<=@date_to";
                adapter.SelectCommand.Parameters.AddWithValue("@date_from", dateFrom.Date);
                adapter.SelectCommand.Parameters.AddWithValue("@date_to", dateTo.Date);
            }
            if (ambNo != "")
            {
                sql += " AND AMBLIST.AMBLIST_NO=@amb_no";
                adapter.SelectCommand.Parameters.AddWithValue("@amb_no", ambNo);
            }
            // "NEB" keeps the patients in unfavourable conditions; any other point keeps the
            // sheets holding an activity of that code.
            if (b_spec)
            {
                if (spec == "NEB")
                {
                    sql += " AND PAZIENT.IS_NEBLAG=1";
                }
                else
                {
                    sql += " AND EXISTS (SELECT 1" + dei + " AND AMBLIST_DEI.KOD_DEINOST=@spec)";
                    adapter.SelectCommand.Parameters.AddWithValue("@spec", spec);
                }
            }
            if (i_sp == 1)
            {
                sql += " AND EXISTS (SELECT 1" + dei + " AND EXISTS (SELECT 1 FROM MANIPUL WHERE MANIPUL.ID=AMBLIST_DEI.ID_MANIPUL AND MANIPUL.SPEZIAL=1))";
            }
            if (text != "")
            {
                sql += " AND (PAZIENT.NAME CONTAINING @text OR PAZIENT.FAMILY CONTAINING @text OR PAZIENT.EGN CONTAINING @text)";
                adapter.SelectCommand.Parameters.AddWithValue("@text", text);
            }
            sql += " ORDER BY AMBLIST.YEARS, AMBLIST.AMBLIST_NO";
            adapter.SelectCommand.CommandText = sql;
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            adapter.Dispose();
            return dt;
        }
    }
}
