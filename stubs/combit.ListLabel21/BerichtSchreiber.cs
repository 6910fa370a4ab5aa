// Stand-in for combit List & Label 21 (a commercial report renderer and designer that cannot be had here).
// This file replaces the rendering engine: instead of a report it writes the variables and the data rows
// (DataSet, DataTable, ObjectDataProvider or any object, read through reflection) as plain text, one line
// per variable and per row; nested IEnumerable properties become indented child rows.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using combit.ListLabel21.DataProviders;

namespace combit.ListLabel21
{
    internal class BerichtSchreiber
    {
        private const int MaxTiefe = 5;

        private readonly CultureInfo _kultur;
        private readonly StringBuilder _text = new StringBuilder();
        private readonly HashSet<object> _aufDemWeg = new HashSet<object>(ReferenceEqualityComparer.Instance);

        public BerichtSchreiber(CultureInfo kultur)
        {
            _kultur = kultur ?? CultureInfo.CurrentCulture;
        }

        public string Erstelle(string projekt, string art, VariableCollection variablen, object datenquelle)
        {
            _text.AppendLine("List & Label 21 (Stand-in): Inhalt des Berichts");
            // The project file is never opened here and only its name is written, whereas List &
            // Label loads the report layout from it.
            _text.AppendLine("Projekt: " + projekt);
            _text.AppendLine("Ausgabe: " + art);
            _text.AppendLine();

            _text.AppendLine("[Variablen]");
            foreach(var v in variablen.Eintraege) {
                _text.AppendLine(v.Key + "=" + Wert(v.Value));
            }
            _text.AppendLine();

            _text.AppendLine("[Daten]");
            var provider = datenquelle as ObjectDataProvider;
            SchreibeQuelle(provider != null ? provider.Objekt : datenquelle);
            return _text.ToString();
        }

        private void SchreibeQuelle(object quelle)
        {
            if(quelle == null) {
                return;
            }

            var set = quelle as DataSet;
            if(set != null) {
                foreach(DataTable tabelle in set.Tables) {
                    SchreibeTabelle(tabelle);
                }
                return;
            }

            var tab = quelle as DataTable;
            if(tab != null) {
                SchreibeTabelle(tab);
                return;
            }

            var view = quelle as DataView;
            if(view != null) {
                SchreibeTabelle(view.ToTable());
                return;
            }

            if(quelle is IEnumerable && !IstEinfach(quelle.GetType())) {
                _text.AppendLine("Tabelle " + ElementName(quelle.GetType()));
                SchreibeZeilen((IEnumerable)quelle, 1, 1);
                return;
            }

            _text.AppendLine("Objekt " + quelle.GetType().Name);
            SchreibeZeile(quelle, 1, 1);
        }

        private void SchreibeTabelle(DataTable tabelle)
        {
            _text.AppendLine("Tabelle " + tabelle.TableName);
            foreach(DataRow zeile in tabelle.Rows) {
                if(zeile.RowState == DataRowState.Deleted) {
                    continue;
                }
                _text.AppendLine(Einzug(1) + ZeilenText(zeile));
            }
        }

        private string ZeilenText(DataRow zeile)
        {
            return string.Join("; ", zeile.Table.Columns.Cast<DataColumn>().Select(s => s.ColumnName + "=" + Wert(zeile[s])));
        }

        private void SchreibeZeilen(IEnumerable liste, int einzug, int tiefe)
        {
            if(!_aufDemWeg.Add(liste)) {
                return;
            }
            try {
                foreach(var element in liste) {
                    SchreibeZeile(element, einzug, tiefe);
                }
            }
            catch(Exception e) {
                _text.AppendLine(Einzug(einzug) + "#Fehler: " + Zeile(e.Message));
            }
            finally {
                _aufDemWeg.Remove(liste);
            }
        }

        /// <summary>Eine Zeile mit den einfachen Eigenschaften, darunter die Listen-Eigenschaften als Unterzeilen.</summary>
        private void SchreibeZeile(object element, int einzug, int tiefe)
        {
            if(element == null || IstEinfach(element.GetType())) {
                _text.AppendLine(Einzug(einzug) + "Wert=" + Wert(element));
                return;
            }

            var dataRow = element as DataRow;
            if(dataRow != null) {
                _text.AppendLine(Einzug(einzug) + ZeilenText(dataRow));
                return;
            }

            var rowView = element as DataRowView;
            if(rowView != null) {
                _text.AppendLine(Einzug(einzug) + ZeilenText(rowView.Row));
                return;
            }

            if(element is IEnumerable) {
                if(tiefe < MaxTiefe) {
                    SchreibeZeilen((IEnumerable)element, einzug, tiefe + 1);
                }
                return;
            }

            if(!_aufDemWeg.Add(element)) {
                return;
            }

            try {
                var felder = new List<string>();
                var listen = new List<KeyValuePair<string, IEnumerable>>();
                var eigenschaften = element.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(w => w.CanRead && w.GetIndexParameters().Length == 0);

                foreach(var eigenschaft in eigenschaften) {
                    object wert;
                    try {
                        wert = eigenschaft.GetValue(element);
                    }
                    catch(Exception e) {
                        var grund = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                        felder.Add(eigenschaft.Name + "=#Fehler: " + Zeile(grund.Message));
                        continue;
                    }

                    if(wert is IEnumerable && !IstEinfach(wert.GetType())) {
                        listen.Add(new KeyValuePair<string, IEnumerable>(eigenschaft.Name, (IEnumerable)wert));
                    }
                    else {
                        felder.Add(eigenschaft.Name + "=" + Wert(wert));
                    }
                }

                if(felder.Count > 0) {
                    _text.AppendLine(Einzug(einzug) + string.Join("; ", felder));
                }

                if(tiefe >= MaxTiefe) {
                    return;
                }

                foreach(var liste in listen) {
                    _text.AppendLine(Einzug(einzug + 1) + liste.Key + ":");
                    SchreibeZeilen(liste.Value, einzug + 2, tiefe + 1);
                }
            }
            finally {
                _aufDemWeg.Remove(element);
            }
        }

        private static bool IstEinfach(Type typ)
        {
            typ = Nullable.GetUnderlyingType(typ) ?? typ;
            return typ.IsPrimitive || typ.IsEnum || typ == typeof(string) || typ == typeof(decimal) ||
                   typ == typeof(DateTime) || typ == typeof(DateTimeOffset) || typ == typeof(TimeSpan) ||
                   typ == typeof(Guid) || typ == typeof(byte[]) || typ == typeof(DBNull);
        }

        private static string ElementName(Type typ)
        {
            var element = typ.IsArray ? typ.GetElementType() : typ.IsGenericType ? typ.GetGenericArguments().LastOrDefault() : null;
            return (element ?? typ).Name;
        }

        private string Wert(object wert)
        {
            if(wert == null || wert is DBNull) {
                return string.Empty;
            }
            var bytes = wert as byte[];
            if(bytes != null) {
                return string.Format(CultureInfo.InvariantCulture, "<{0} Bytes>", bytes.Length);
            }
            var formatierbar = wert as IFormattable;
            return Zeile(formatierbar != null ? formatierbar.ToString(null, _kultur) : wert.ToString());
        }

        /// <summary>Zeilenumbrüche in einem Wert werden als \n geschrieben, damit jede Variable und Zeile eine Zeile bleibt.</summary>
        private static string Zeile(string text)
        {
            return text == null ? string.Empty : text.Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }

        private static string Einzug(int ebene)
        {
            return new string(' ', ebene * 2);
        }
    }
}
