/*
 * Holds one employee row for the register screen: id, display name and assignment flag; Clone
 * gives a shallow copy.
 */
using System;

namespace WelleNex.Einstellungen
{
	public class KasseViewMitarbeiter : ICloneable
	{
		public KasseViewMitarbeiter(int id, bool check, string name)
		{
			Id = id;
			Check = check;
			Name = name;
		}

		public int Id { get; set; }
		public bool Check { get; set; }
		public string Name { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
