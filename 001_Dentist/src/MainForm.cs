using System;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace Dentist
{
	/// <summary>
	/// The program's start and main window.
	/// </summary>
	public class MainForm : Form
	{
		public static FbConnection mainConn;
		public static string formatDate = "dd.MM.yyyy";
		public static string curDir = AppDomain.CurrentDomain.BaseDirectory;
		public static int srv_rejim;
	}
}
