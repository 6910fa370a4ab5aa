using System;
using System.Data;
using System.IO;
using combit.ListLabel21;
using WelleNex.FileUtility;

namespace WelleNex.Common
{
    public static class ListLabelMethoden
    {
        /// <summary>
        ///     Erstellt eine neue List&Label-Instanz und bindet diese (inklusive diverser Settings) an den Output.
        ///     Die erstellte List&Label-Instanz muss durch die aufrufende Methode, nicht mehr benötigt, disposed werden.
        /// </summary>
        /// <returns>die erzeugte List & Label-Instanz</returns>
        public static ListLabel LlInitiieren()
        {
			var localCulture = CommonCode.IsKbo3 && CultureBindingHelper.CurrentCulture.Name == "de-CH" ? new System.Globalization.CultureInfo("de-CH", false) : CultureBindingHelper.CurrentCulture;

            var ll = new ListLabel(localCulture);
            if (!ll.SetzeStandardSettings())
            {
                return null;
            }
            ll.SetzeCoreSettings();
            ll.SetzeDesignerSettings();
            return ll;
        }

        /// <summary>
        ///     Liefert den Pfad zur .ll-Vorlagendatei.
        /// </summary>
        public static string LlTempll(int idx)
        {
            string pfad = Path.Combine(Paths.TempReportsOrdner.AbsoluterPfad, string.Format("temp{0}.ll", idx));
            return pfad;
        }

        /// <summary>
        ///     Überprüft, ob die Datei durch eine andere Instanz geöffnet und somit benutzt wird.
        /// </summary>
        /// <param name="pfad">Der absolute Dateipfad der Datei, die geprüft werden soll.</param>
        /// <returns><em>True</em>, wenn die Datei durch eine andere Instanz in Gebrauch ist; andernfalls <em>False</em>.</returns>
        public static bool LlInGebrauch(string pfad)
        {
            FileStream fs = null;

            if (!File.Exists(pfad))
            {
                return false;
            }

            try
            {
                fs = File.Open(pfad, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            }
            catch
            {
                return true;
            }
            finally
            {
                fs?.Close();
            }

            return false;
        }

        /// <summary>
        ///     Entfernt eine LL-Datei, falls diese nicht durch eine andere Instanz genutzt wird.
        /// </summary>
        /// <param name="idx">Position des TempLL-Objektes in der Datenbank.</param>
        /// <returns>True wenn Datei entfernt werden konnte.</returns>
        public static bool LlEntfernen(int idx)
        {
            return !LlInGebrauch(LlTempll(idx)) && Paths.DateiLoeschen(LlTempll(idx));
        }

        /// <summary>
        /// Behandelt abgebrochene Exports. Loggt die betreffenden Meldungen, zeigt aber keine MessageBox an.
        /// </summary>
        /// <param name="grund">Der Grund für den Abbruch als String.</param>
        /// <param name="exception">Die evtl. Exception in Form eines Strings</param>
        public static void LlExportFehlerhandler(string grund, string exception)
        {
            var errorText = string.IsNullOrEmpty(exception) ? string.Empty : $@"{'\n'}{exception}";
            Logger.Information($"List&Label-Instance (Exportieren): Export abgebrochen. Grund: {grund}{errorText}");
        }

        /// <summary>
        /// Verhindert eine fehlerhafte Kombination von Daten innerhalb List&Label, indem diese aus den Datasets entfernt werden
        /// </summary>
        /// <param name="parenttable">Tabelle mit den Sammeldaten, die eine Verknüpfung zur child-Tabelle in einem Feld besitzen</param>
        /// <param name="childtable">Tabelle mit den Einzeldaten, die eine Verknüpfung zur parent-Tabelle in einem Feld besitzen</param>
        /// <param name="childfield">Name der Spalte, in der die Verknüpfung zur child-Tabelle steht</param>
        /// <param name="isParent">Gibt an ob childtable die parenttable für die parent für die childtable ist</param>
        ///  <param name="parentfield">Name der Spalte, in der die Verknüpfung zur parent-Tabelle steht</param>
        public static DataTable BereinigeDataRows(DataTable parenttable, DataTable childtable, string childfield, bool isParent = false, string parentfield = "ID")
        {
	        if(!isParent)
	        {
				for (int i = childtable.Rows.Count - 1; i >= 0; i--)
				{
					if (childtable.Rows[i].Table.Columns.Contains(childfield))
					{
                        int fieldValue;
                        var cnt = int.TryParse(Convert.ToString(childtable.Rows[i][childfield]), out fieldValue) && fieldValue > 0
                              ? parenttable.Select($@"{parentfield} = {fieldValue}").Length
                              : 0;
						if (cnt == 0)
							childtable.Rows.Remove(childtable.Rows[i]);
					}
				}
			}
			else
	        {
				for (int i = parenttable.Rows.Count - 1; i >= 0; i--)
				{
					if (parenttable.Rows[i].Table.Columns.Contains(childfield))
					{
                        int fieldValue;
                        var cnt = int.TryParse(Convert.ToString(parenttable.Rows[i][childfield]), out fieldValue) && fieldValue > 0
                              ? childtable.Select($@"{parentfield} = {fieldValue}").Length
                              : 0;
						if (cnt == 0)
							parenttable.Rows[i][childfield] = 0;
					}
				}
			}
	        return childtable;
        }
    }
}
