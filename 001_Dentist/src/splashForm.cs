using System;
using System.Windows.Forms;

namespace Dentist
{
	/// <summary>
	/// The sign-in at start: the doctor chosen here is the one every screen works for.
	/// </summary>
	public class splashForm : Form
	{
		public static int id_lekar;
	}
}
