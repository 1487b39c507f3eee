/*
 * Exposes update scripts stored as strings in the res_database resources, one property per
 * numbered part. Each getter reads its string through one lazily created ResourceManager, passing
 * the optional Culture.
 */
using System;
using System.Globalization;
using System.Resources;

namespace Dentist
{
	/// <summary>
	/// The update scripts of res_database.resx, run by dentistUpdate.ExecuteSctipt.
	/// </summary>
	internal class res_database
	{
		/// <summary>
		/// Created on the first read of ResourceManager and reused after that.
		/// </summary>
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("Dentist.res_database", typeof(res_database).Assembly);
				return resourceMan;
			}
		}

		/// <summary>
		/// Null means lookups use the current thread's UI culture.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		internal static string part_24_change_Dentist148_DB148
		{
			// GetString returns null when the resource has no string with this name.
			get { return ResourceManager.GetString("part_24_change_Dentist148_DB148", Culture); }
		}

		internal static string part_25_change_Dentist149_DB149
		{
			get { return ResourceManager.GetString("part_25_change_Dentist149_DB149", Culture); }
		}

		internal static string part_26_change_Dentist152_DB152
		{
			get { return ResourceManager.GetString("part_26_change_Dentist152_DB152", Culture); }
		}

		internal static string part_27_change_Dentist154_DB154
		{
			get { return ResourceManager.GetString("part_27_change_Dentist154_DB154", Culture); }
		}

		internal static string part_28_change_Dentist156_DB156
		{
			get { return ResourceManager.GetString("part_28_change_Dentist156_DB156", Culture); }
		}
	}
}
