using System;
using System.Data;
using System.Windows.Forms;

using FirebirdSql.Data.FirebirdClient;

// The tests run the update and the helpers through the program's own classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace Dentist
{
	/// <summary>
	/// Shared helpers of the screens and the update: statements on the main connection, the
	/// service options, the document counters and the keyboard filters.
	/// </summary>
	internal class dentistLib
	{
		/// <summary>
		/// Runs one statement on the main connection in its own transaction. Returns 1 when it is
		/// committed, 0 when it failed, after the error text is shown.
		/// </summary>
		public static int execSQL(string sql, string errorText)
		{
			return runSQL(new string[] { sql }, errorText);
		}

		/// <summary>
		/// Runs all statements in one transaction: 1 when all are committed, 0 when one failed and
		/// nothing of them was kept. The message names the version of the update.
		/// </summary>
		public static int execSQLBig(string[] sql, int version)
		{
			return runSQL(sql, "Грешка при обновяване на базата към версия " + version.ToString() + "!");
		}

		/// <summary>
		/// The same as execSQLBig, with the error text given by the caller.
		/// </summary>
		public static int execSQLBig1(string[] sql, string errorText)
		{
			return runSQL(sql, errorText);
		}

		/// <summary>
		/// Runs the statements one after another, each committed on its own, so a table created by
		/// one is there for the next. Stops at the first failure and returns 0; 1 when all went
		/// through.
		/// </summary>
		public static int insertToDB(string[] sql, int version)
		{
			for (int i = 0; i < sql.Length; i++)
			{
				if (runSQL(new string[] { sql[i] }, "Грешка при обновяване на базата към версия " + version.ToString() + "!") == 0)
					return 0;
			}
			return 1;
		}

		/// <summary>
		/// Statements left null or empty (an unused slot of the caller's array) are skipped.
		/// </summary>
		private static int runSQL(string[] sql, string errorText)
		{
			FbConnection connection = MainForm.mainConn;
			bool opened = false;
			FbTransaction transaction = null;
			try
			{
				if (connection.State != ConnectionState.Open)
				{
					connection.Open();
					opened = true;
				}
				transaction = connection.BeginTransaction();
				for (int i = 0; i < sql.Length; i++)
				{
					if (sql[i] == null || sql[i].Trim() == "")
						continue;
					FbCommand command = new FbCommand(sql[i], connection, transaction);
					command.ExecuteNonQuery();
					command.Dispose();
				}
				transaction.Commit();
				return 1;
			}
			catch (Exception ex)
			{
				if (transaction != null)
					transaction.Rollback();
				MessageBox.Show(errorText + "\n" + ex.Message);
				return 0;
			}
			finally
			{
				if (transaction != null)
					transaction.Dispose();
				if (opened)
					connection.Close();
			}
		}

		/// <summary>
		/// SRV_OPT.OPT of the option row with this ID, 0 when there is none.
		/// </summary>
		public static int getSrvOptFromNumber(int id)
		{
			FbDataAdapter da = new FbDataAdapter("SELECT OPT FROM SRV_OPT WHERE ID=@ID", MainForm.mainConn);
			da.SelectCommand.Parameters.AddWithValue("@ID", id);
			DataTable dt = new DataTable();
			da.Fill(dt);
			int opt = 0;
			if (dt.Rows.Count > 0 && dt.Rows[0]["OPT"] != DBNull.Value)
				opt = Convert.ToInt32(dt.Rows[0]["OPT"]);
			da.Dispose();
			dt.Dispose();
			return opt;
		}

		/// <summary>
		/// The counter DOCSBROI.NUMBER of the doctor for this kind of document, as text. When the
		/// doctor has no such counter, create makes it at 0 and "0" is returned; otherwise "".
		/// </summary>
		public static string getBroiach(string idLekar, string docs, bool create)
		{
			FbDataAdapter da = new FbDataAdapter("SELECT NUMBER FROM DOCSBROI WHERE ID_LEKAR=@ID_LEKAR AND DOCS=@DOCS", MainForm.mainConn);
			da.SelectCommand.Parameters.AddWithValue("@ID_LEKAR", idLekar);
			da.SelectCommand.Parameters.AddWithValue("@DOCS", docs);
			DataTable dt = new DataTable();
			da.Fill(dt);
			string number = "";
			if (dt.Rows.Count > 0)
				number = dt.Rows[0]["NUMBER"].ToString();
			else if (create)
			{
				FbCommand cmd = new FbCommand("INSERT INTO DOCSBROI (ID_LEKAR,NUMBER,DOCS) VALUES (@ID_LEKAR,0,@DOCS)");
				cmd.Parameters.AddWithValue("@ID_LEKAR", idLekar);
				cmd.Parameters.AddWithValue("@DOCS", docs);
				if (execCommand(cmd, "Грешка при въвеждането на броячите!") == 1)
					number = "0";
			}
			da.Dispose();
			dt.Dispose();
			return number;
		}

		private static int execCommand(FbCommand command, string errorText)
		{
			FbConnection connection = MainForm.mainConn;
			bool opened = false;
			try
			{
				if (connection.State != ConnectionState.Open)
				{
					connection.Open();
					opened = true;
				}
				command.Connection = connection;
				command.ExecuteNonQuery();
				return 1;
			}
			catch (Exception ex)
			{
				MessageBox.Show(errorText + "\n" + ex.Message);
				return 0;
			}
			finally
			{
				command.Dispose();
				if (opened)
					connection.Close();
			}
		}

		/// <summary>
		/// Key filter of the number boxes: digits and backspace go through, every other key is
		/// marked handled. Returns the same args.
		/// </summary>
		public static KeyPressEventArgs isINT(object sender, KeyPressEventArgs e)
		{
			if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != (char)8)
				e.Handled = true;
			return e;
		}

		/// <summary>
		/// The apostrophe ends an SQL string literal, so it is typed as the closing quotation mark.
		/// Every other character is kept.
		/// </summary>
		public static char changeDangerSumbols(char c)
		{
			if (c == '\'')
				return '\u2019';
			return c;
		}

		/// <summary>
		/// 1-based position of part in text, 0 when it is not there.
		/// </summary>
		public static int Pos(string text, string part)
		{
			return text.IndexOf(part) + 1;
		}
	}
}
