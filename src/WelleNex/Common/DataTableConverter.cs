/*
 * Turns sequences of model objects into DataTable instances for printing and export. Both public
 * converters pick the same subset of properties through IsPropertyValid and add one column per
 * property, with nullable types unwrapped. They then copy each object into a row, writing DBNull
 * where a property is null. The first converter labels columns with display names supplied by the
 * item type and refuses to convert when two properties share a display name. The second keeps the
 * property names and adds computed columns for Payment, Dokument and Eingangsrechnung items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using static WelleNex.DbModel.StaticTables;
using Settings = WelleNex.Einstellungen.Settings;
using WelleNex.Einstellungen;
using WelleNex._Resources;

namespace WelleNex.Common
{
    public class DataTableConverter
    {
        /// <summary>
        /// Default and Export share the value 0, so code receiving a ConvertType cannot tell them
        /// apart; Print and ExportMitId have values of their own.
        /// </summary>
        public enum ConvertType
        {
            Default = 0,
            Print = 1,
            Export = 0,
            ExportMitId = 2
        }

        /// <summary>
        /// Column headers are the display names returned by GetPropertyDisplayNames on a fresh T,
        /// which is why T needs a parameterless constructor. Returns null after showing a message
        /// box when two properties map to the same header or when a selected property has no
        /// display-name entry.
        /// </summary>
        public static DataTable ConvertDataToDataTableWithUserReadableHeaders<T>(IEnumerable<T> data, ConvertType type = ConvertType.Default) where T : IPropertyNames, new()
        {
            T item = new T();

            // Materialised to a list because it is enumerated once for the columns and again for
            // every data item.
            var props = TypeDescriptor.GetProperties(typeof(T))
                .Cast<PropertyDescriptor>()
                .Where(propertyDescriptor => IsPropertyValid(propertyDescriptor, type))
                .ToList();

            var table = new DataTable();
            var names = item.GetPropertyDisplayNames();

            // Duplicate headers would make Columns.Add throw, so the check runs up front; it
            // covers every value in the dictionary, including names of properties the filter later
            // drops.
            var doublePropertyNames = GetDoublePropertyNames(names);

            if (doublePropertyNames != null)
            {
                MessageBox.Show(_Resources.Languages.Strings.KONNTE_EXPORT_NICHT_AUSFUEHREN_FELDNAME_MEHRFACH_GESETZT + " " + doublePropertyNames + "\n" + _Resources.Languages.Strings.UM_DIESEN_FEHLER_ZU_BEHEBEN_FELD_UNBENENNEN);

                return null;
            }

            foreach (var propertyDescriptor in props)
            {
                try
                {
                    // DataColumn cannot hold Nullable<T>, so a DateTime? property becomes a
                    // DateTime column and nulls are stored as DBNull. A property missing from the
                    // display-name dictionary raises KeyNotFoundException here, which the catch
                    // turns into a null result.
                    table.Columns.Add(names[propertyDescriptor.Name], Nullable.GetUnderlyingType(propertyDescriptor.PropertyType) ?? propertyDescriptor.PropertyType);
                }
                catch (Exception exc)
                {
                    MessageBox.Show(propertyDescriptor.Name +" nicht vorhanden: " + exc.StackTrace);
                    return null;
                }
            }

            // Payment gets four extra columns added without a type, which DataTable creates as
            // string columns; their names are fixed rather than taken from the display names.
            if (typeof(T) == typeof(Payment))
            {
                table.Columns.Add("IstFibuUebertragen");
                table.Columns.Add("RechnungsBezeichnung");
                table.Columns.Add("RechnungsKundeNummer");
                table.Columns.Add("RechnungsKundeName");
            }

            foreach (var obj in data)
            {
                var row = table.NewRow();

                foreach (var property in props)
                {
                    // Uses the same header lookup as the column loop, so every key here is already
                    // known to exist.
                    row[names[property.Name]] = property.GetValue(obj) ?? DBNull.Value;
                }

                if (obj is Payment)
                {
                    var payment = obj as Payment;

                    row["IstFibuUebertragen"] = payment.IstFibuUebertragen;
                    row["RechnungsBezeichnung"] = payment.RechnungsBezeichnung;
                    row["RechnungsKundeNummer"] = payment.RechnungsKundeNummer;
                    row["RechnungsKundeName"] = payment.RechnungsKundeName;
                }

                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Es wird die erste Eigenschaft zurück gegeben, die doppelt gesetzt ist
        /// </summary>
        static string GetDoublePropertyNames(Dictionary<string, string> propertyNames)
        {
            // Example: values "Nr", "Name", "Name" give "Name"; with no repeated value the result
            // is null, which the caller reads as no conflict. Strings are grouped with the default
            // case-sensitive comparer.
            return propertyNames.Values.GroupBy(propName => propName).Where(group => group.Count() > 1).Select(group => group.Key).FirstOrDefault();
        }

        /// <summary>
        /// Exact type match: DateTime? is accepted but plain DateTime is not, and int, decimal and
        /// bool are accepted only in their non-nullable form.
        /// </summary>
        static bool IsExportSupportedType(Type t)
        {
            var handledTypes = new[] { typeof(string), typeof(DateTime?), typeof(TimeSpan), typeof(int), typeof(decimal), typeof(bool), typeof(NumberString) };
            return handledTypes.Contains(t);
        }

        /// <summary>
        /// Excludes a fixed set of property names; the ConvertType argument is not consulted, so
        /// every conversion mode drops the same properties.
        /// </summary>
        static bool IsExportSupportedName(string name, ConvertType type)
        {
            var notSupportedProperties = new List<string>() { "_DELETE", "StockDiff", "Productprice", "ProductMovements", "ID_Carrier", "ID_DokumentRechnung" , "ID_KassenbuchEintrag"};
            
            return !notSupportedProperties.Contains(name);
        }

        /// <summary>
        /// A property qualifies only if its type is listed in IsExportSupportedType, it has a
        /// setter, and its name is not on the exclusion list; both converters rely on this filter.
        /// </summary>
        static bool IsPropertyValid(PropertyDescriptor propertyDescriptor, ConvertType type)
        {
            return IsExportSupportedType(propertyDescriptor.PropertyType) && !propertyDescriptor.IsReadOnly && IsExportSupportedName(propertyDescriptor.Name, type);
        }
        
        /// <summary>
        /// Columns are named after the properties themselves and T has no constraint. Payment gains
        /// invoice subject and customer name, Dokument gains one decimal column per configured VAT
        /// rate, and every table gains a type column. Eingangsrechnung rows add rate columns as
        /// they are met.
        /// </summary>
        public static DataTable ConvertToDataTable<T>(IEnumerable<T> data, ConvertType type = ConvertType.Default)
        {
            IEnumerable<PropertyDescriptor> props = TypeDescriptor.GetProperties(typeof(T)).Cast<PropertyDescriptor>().Where(prop => IsPropertyValid(prop, type));
            var table = new DataTable();

            // Reuses the sequence if it already is a list, otherwise materialises it so the filter
            // is not re-run for each row.
            var propDescriptors = props as IList<PropertyDescriptor> ?? props.ToList();
            
            foreach (var prop in propDescriptors)
            {
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            
            if (typeof(T) == typeof(Payment))
            {
                table.Columns.Add("Rechnungsbetreff");
                table.Columns.Add("Kundenname");
            }

            if (typeof(T) == typeof(Dokument))
            {
                foreach (var mwst in DbModel.StaticTables.Mehrwertsteuer.Collection)
                {
                    // Header is the rate with at most two decimals in the current culture plus the
                    // configured suffix, e.g. 19.00 gives "19" and 7.50 gives "7.5"; the row code
                    // below must build the same string to hit the column.
                    table.Columns.Add(mwst.Prozent.ToString("0.##") + " " + Settings.Instance.MwstProzentText, typeof(decimal));
                }
            }

            // mwstArray lives for the whole conversion and remembers which rate columns were
            // already added; listMwst collects per-rate net sums for the current row only and is
            // cleared after each Eingangsrechnung.
            var mwstArray = new List<decimal>();
            var listMwst = new List<Mehrwert>();
            // Added for every T, but only Eingangsrechnung rows fill it; all other rows keep
            // DBNull there.
            table.Columns.Add(_Resources.Languages.Strings.TYP);

            foreach (var obj in data)
            {
                var row = table.NewRow();

                foreach (var prop in propDescriptors)
                {
                    row[prop.Name] = prop.GetValue(obj) ?? DBNull.Value;
                }

                var document = obj as Dokument;
                if (document != null)
                {
                    // DokumentRechner supplies the totals and the per-rate VAT breakdown.
                    // SummeNetto and SummeBrutto must be among the selected columns for these
                    // assignments to succeed, and the gross value passes the Swiss rounding helper
                    // before "N" formatting.
                    var info = DokumentRechner.Berechnung(document);

                    row["SummeNetto"] = info.SummeNetto.ToString("N");
                    row["SummeBrutto"] = CommonCode.RoundWithSwissCultureIfNecessary(info.SummeBrutto).ToString("N");
                    foreach (var breakdown in info.Aufteilungen)
                    {
                        try
                        {
                            // A breakdown rate with no matching column throws here; the catch logs
                            // a warning and the row is still added without that amount.
                            row[breakdown.MwStSatz.ToString("0.##") + " " + Settings.Instance.MwstProzentText] = breakdown.MwStBetragGerundet;
                        }
                        catch (Exception exc)
                        {
                            Logger.Warning("MwSt-Satz konnte beim Export nicht zugewiesen werden (missmatch): " + exc.StackTrace);
                        }
                    }
                }

                var payment = obj as Payment;
                if (payment != null)
                {
                    // Looks up the invoice by ID_DokumentRechnung in the cached Rechnungen
                    // collection; when none matches, both extra columns stay DBNull.
                    var check = Rechnungen.Collection.FirstOrDefault(rechnung => rechnung.ID == payment.ID_DokumentRechnung);
                    if (check != null)
                    {
                        row["Rechnungsbetreff"] = check.Betreff;
                        row["Kundenname"] = check.KundeName;
                    }
                }

                var tmp = obj as Eingangsrechnung;
                if (tmp != null)
                {
                    foreach (EingangsrechnungPosition tmpRechnung in tmp.EingangsrechnungenPositionen)
                    {
                        // Positions with zero or negative net are skipped entirely, so they add no
                        // column, no amount and no type.
                        if (tmpRechnung.Netto > 0)
                        {
                            decimal tmpMwst = Math.Round(tmpRechnung.MwSt, 2, MidpointRounding.AwayFromZero),
                                tmpLineBrutto = Math.Round(tmpRechnung.Netto, 2, MidpointRounding.AwayFromZero);
                            if (!mwstArray.Contains(tmpRechnung.MwSt))
                            {
                                // A column added after earlier rows exist leaves those rows with
                                // DBNull in it, so rate columns can be sparse across rows.
                                table.Columns.Add("MwstSatz " + tmpMwst);
                                mwstArray.Add(tmpMwst);
                            }
                            var updated = false;
                            // Merges this position into the per-row accumulator: an entry with the
                            // same rounded rate gets the new net added, otherwise a new entry is
                            // created below.
                            for (var j = 0; j < listMwst.Count; j++)
                            {
                                //check if mwst entry allready exists to replace it with new netto val
                                var satz = Math.Round(listMwst[j].Satz, 2, MidpointRounding.AwayFromZero);
                                var netto = Math.Round(listMwst[j].Netto, 2, MidpointRounding.AwayFromZero);
                                if (satz == tmpMwst)
                                {
                                    updated = true;
                                    listMwst[j].Netto = netto + tmpLineBrutto;
                                }
                            }
                            if (!updated)
                            {
                                listMwst.Add(new Mehrwert(tmpMwst, tmpLineBrutto));
                            }

                            // Rewrites the VAT amount for every accumulated rate after each
                            // position, so the row ends with the totals of the last pass. Example:
                            // two 19 percent positions with net 100 and 50 accumulate to 150, and
                            // that rate's column receives 150 / 100 * 19 = 28.5.
                            for (var j = 0; j < listMwst.Count; j++)
                            {
                                var benLineMwstSatz = Math.Round(listMwst[j].Satz, 2, MidpointRounding.AwayFromZero);
                                var tmpMwstIndex = "MwstSatz " + benLineMwstSatz;
                                var benLineMwstBrutto = Math.Round(listMwst[j].Netto / 100 * listMwst[j].Satz, 2, MidpointRounding.AwayFromZero);
                                row[tmpMwstIndex] = benLineMwstBrutto;
                            }


                            // Set inside the position loop, so an invoice without any positive-net
                            // position leaves the type column empty; an invoice without a type
                            // writes the fallback text.
                            row[_Resources.Languages.Strings.TYP] = tmp.EingangsrechnungenRechnungsarten != null ? tmp.EingangsrechnungenRechnungsarten.Name : _Resources.Languages.Strings.KEINE_EINTRAEGE_GEFUNDEN;
                        }
                    }
                    listMwst.Clear();
                }

                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// Mutable accumulator pairing a VAT rate with the summed net amount of one row's
        /// positions; Netto is overwritten as positions are merged.
        /// </summary>
        internal class Mehrwert
        {
            public Mehrwert(decimal satz, decimal netto)
            {
                Satz = satz;
                Netto = netto;
            }

            public decimal Satz { get; set; }
            public decimal Netto { get; set; }
        }
    }
}
