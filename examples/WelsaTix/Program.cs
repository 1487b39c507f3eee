using System;
using System.IO;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace WelsaTixExample
{
	/// <summary>
	/// Opens the report window on the ambulatory sheets (table AMBLIST) of the database whose
	/// connection string is the first argument, by default the program's database.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			string cs = args.Length > 0 ? args[0]
				: "DataSource=127.0.0.1;Port=3050;Database=/var/lib/firebird/3.0/data/dentist.fdb;User=DENTIST;Password=dentist;Charset=UTF8";
			using (FbConnection con = new FbConnection(cs))
			{
				con.Open();
				GarveFen.GarveFen g = new GarveFen.GarveFen();
				g.DbConnection = con;
				g.main_TableName = "AMBLIST";
				g.main_Name = "Амбулаторни листове";
				g.save_Dir = Path.Combine(Application.StartupPath, "spravki");
				g.AddField("AMBLIST_NO", "Номер", typeof(int));
				g.AddField("DATES", "Дата", typeof(DateTime));
				g.AddField("ID_PAZIENT", "Пациент", typeof(int));
				g.AddField("YEARS", "Година", typeof(int));
				g.SetParams = WelsaTix.TypeParams.prDate;
				g.Execute();
			}
		}
	}
}
