using System.Collections.Generic;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Tabellen, deren Spalten beim Export und Druck lesbare Überschriften bekommen.
    /// </summary>
    public interface IPropertyNames
    {
        /// <summary>
        /// Eigenschaftsname → angezeigter (übersetzter) Spaltenname.
        /// </summary>
        Dictionary<string, string> GetPropertyDisplayNames();
    }
}
