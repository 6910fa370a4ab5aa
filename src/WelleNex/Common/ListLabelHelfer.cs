/*
 * Holds the parameters for list printouts: each nested class bundles the filter and selection
 * values for one kind of printout, fills them once in a constructor and exposes them as read-only
 * properties. Only the expense helper acts on its values itself, selecting and ordering incoming
 * invoices in Auswahl. Copy constructors build a second holder from an existing one, passing model
 * objects through their Clone method where the code calls it and assigning the rest directly.
 */
namespace WelleNex.Common
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using WelleNex.DbModel;
  using WelleNex.DbModel.TableDescription;

  /// <summary>
  /// Parameterklassen für Listendruck
  /// </summary>
  public static class ListLabelHelfer
  {
    /// <summary>
    /// Parameterklassen für Listendruck
    /// </summary>
    public class AusgabenLlHelfer
    {
      /// <summary>
      /// Parameterklassen für Listendruck
      /// </summary>
      public AusgabenLlHelfer(bool zeigepos, bool nuroffene, bool datfilter, DateTime datvon, DateTime datbis)
      {
        // Values are stored as given; nothing checks that datvon lies before datbis, so with
        // DatumFiltern set and a reversed range Auswahl returns an empty list.
        ZeigePositionen = zeigepos;
        NurOffene = nuroffene;
        DatumFiltern = datfilter;
        DatumVon = datvon;
        DatumBis = datbis;
      }

      /// <summary>
      /// Parameterklassen für Listendruck
      /// </summary>
      public AusgabenLlHelfer(AusgabenLlHelfer aushelf)
      {
        // Every property here is a bool or DateTime, so the copy shares no state with aushelf; a
        // null aushelf throws NullReferenceException.
        ZeigePositionen = aushelf.ZeigePositionen;
        NurOffene = aushelf.NurOffene;
        DatumFiltern = aushelf.DatumFiltern;
        DatumVon = aushelf.DatumVon;
        DatumBis = aushelf.DatumBis;
      }

      /// <summary>
      /// Positionsanzeige?
      /// </summary>
      public bool ZeigePositionen { get; private set; }

      /// <summary>
      /// Nur offene anzeigen?
      /// </summary>
      public bool NurOffene { get; private set; }

      /// <summary>
      /// Wird nach Datum gefiltert?
      /// </summary>
      public bool DatumFiltern { get; private set; }

      /// <summary>
      /// Datum von
      /// </summary>
      public DateTime DatumVon { get; private set; }

      /// <summary>
      /// Datum bis
      /// </summary>
      public DateTime DatumBis { get; private set; }

      /// <summary>
      /// Die zu druckenden Eingangsrechnungen: nur offene bzw. nur die im Zeitraum (Rechnungsdatum), nach Datum.
      /// </summary>
      public List<Eingangsrechnung> Auswahl(IEnumerable<Eingangsrechnung> rechnungen)
      {
        // Each Where passes everything when its flag is false. The date bounds ignore time of day
        // and include the whole end day. For example, DatumVon 3 March 14:30 and DatumBis 5 March
        // 09:00 give the range from 3 March 00:00 up to, but excluding, 6 March 00:00, so an
        // invoice dated 5 March 23:59 is kept. OrderBy keeps the input order for equal dates, and
        // empty input gives an empty list.
        return rechnungen.Where(x => !NurOffene || !x.Bezahlt)
                         .Where(x => !DatumFiltern || (x.DatumRechnung >= DatumVon.Date && x.DatumRechnung < DatumBis.Date.AddDays(1)))
                         .OrderBy(x => x.DatumRechnung).ToList();
      }
    }

    /// <summary>
    /// Parameterklassen für Listendruck
    /// </summary>
    public class RegKassaLlHelfer
    {
      /// <summary>
      /// Parameterklassen für Listendruck
      /// </summary>
      public RegKassaLlHelfer(Kassenkassa kassa, Kassentag katag, DateTime? von, DateTime? bis)
      {
        // Constructor for a till or till day with an optional period; the receipt fields and Kunde
        // stay null and Duplikat stays null, meaning no duplicate choice was made.
        Kassa = kassa;
        Kassatag = katag;
        Von = von;
        Bis = bis;
        KassaBeleg = null;
        KassaBon = null;
        Duplikat = null;
        Kunde = null;
      }

      /// <summary>
      /// Parameterklassen für Listendruck
      /// </summary>
      public RegKassaLlHelfer(RegKassaLlHelfer aushelf)
      {
        // Kassa, Kassatag and Kunde are assigned as the same references, while KassaBeleg and
        // KassaBon go through Clone; a null aushelf throws NullReferenceException.
        Kassa = aushelf.Kassa;
        Kassatag = aushelf.Kassatag;
        Von = aushelf.Von;
        Bis = aushelf.Bis;
        // The null checks are needed because Clone is called on the instance; a missing receipt
        // stays null in the copy.
        KassaBeleg = (aushelf.KassaBeleg == null) ? null : (Kassenbewegung)aushelf.KassaBeleg.Clone();
        KassaBon = (aushelf.KassaBon == null) ? null : (Kassenbuchung)aushelf.KassaBon.Clone();
        Duplikat = aushelf.Duplikat;
        Kunde = aushelf.Kunde;
      }

      /// <summary>
      /// Parameterklassen für Listendruck
      /// </summary>
      public RegKassaLlHelfer(Kassenbewegung beleg, bool duplikat)
      {
        // Constructor for printing a single till movement; till, day and period stay null, and
        // Duplikat takes the given bool, so it is never null here.
        Kassa = null;
        Kassatag = null;
        Von = null;
        Bis = null;
        KassaBeleg = (beleg == null) ? null : (Kassenbewegung)beleg.Clone();
        KassaBon = null;
        Duplikat = duplikat;
        Kunde = null;
      }

      /// <summary>
      /// Parameterklassen für Listendruck
      /// </summary>
      public RegKassaLlHelfer(Kassenbuchung bon, bool duplikat)
      {
        // Constructor for printing a single till booking, mirroring the movement constructor but
        // also resolving the customer.
        Kassa = null;
        Kassatag = null;
        Von = null;
        Bis = null;
        KassaBeleg = null;
        KassaBon = (bon == null) ? null : (Kassenbuchung)bon.Clone();
        Duplikat = duplikat;
        // A missing bon or an IdKunde of zero or below collapses to 0, which skips the lookup. For
        // example, IdKunde -1 gives Kunde null without a search, while IdKunde 17 takes the first
        // entry in StaticTables.Customers.Collection with ID 17, or null if none matches.
        int idkunde = (bon == null || bon.IdKunde <= 0) ? 0 : bon.IdKunde;
        Kunde = (idkunde == 0) ? null : StaticTables.Customers.Collection.FirstOrDefault(x => x.ID == idkunde);
      }

      /// <summary>
      /// Kassa
      /// </summary>
      public Kassenkassa Kassa { get; private set; }

      /// <summary>
      /// Kassatag
      /// </summary>
      public Kassentag Kassatag { get; private set; }    

      /// <summary>
      /// Von
      /// </summary>
      public DateTime? Von { get; private set; }

      /// <summary>
      /// Bis
      /// </summary>
      public DateTime? Bis { get; private set; }

      /// <summary>
      /// KassaBeleg
      /// </summary>
      public Kassenbewegung KassaBeleg { get; private set; }

      /// <summary>
      /// KassaBon
      /// </summary>
      public Kassenbuchung KassaBon { get; private set; }

      /// <summary>
      /// Duplikat
      /// </summary>
      public bool? Duplikat { get; private set; }

      /// <summary>
      /// Kunde
      /// </summary>
      public Customer Kunde { get; private set; }
    }

    /// <summary>
    /// Parameterklassen für Listendruck
    /// </summary>
    public class StatistikLlHelfer
    {
      /// <summary>
      /// Parameterklassen für Listendruck
      /// </summary>
      public StatistikLlHelfer(DateTime? von, DateTime? bis)
      {
        // Constructor with a period only; Gruppe starts as an empty string rather than null and
        // Anzahl as 0, while every object and flag property stays null.
        Von = von;
        Bis = bis;
        Kunde = null;
        Produkt = null;
        Lieferant = null;
        Spediteur = null;
        Anzahl = 0;
        Gruppe = string.Empty;
        Mwst = null;
        Zahlung = null;
        Kommentar = null;
        Aktionen = null;
      }

      /// <summary>
      /// Parameterklassen für Listendruck
      /// </summary>
      public StatistikLlHelfer(DateTime? von, DateTime? bis, Customer kunde, Product produkt, int anzahl, string gruppe)
      {
        // Kunde and Produkt are cloned when present; gruppe is stored as passed, so unlike the
        // other constructors Gruppe can end up null here.
        Von = von;
        Bis = bis;
        Kunde = (kunde == null) ? null : (Customer)kunde.Clone();
        Produkt = (produkt == null) ? null : (Product)produkt.Clone();
        Lieferant = null;
        Spediteur = null;
        Anzahl = anzahl;
        Gruppe = gruppe;
        Mwst = null;
        Zahlung = null;
        Kommentar = null;
        Aktionen = null;
      }

      /// <summary>
      /// Konstruktor für Umsatzstatistik
      /// </summary>
      public StatistikLlHelfer(DateTime? von, DateTime? bis, bool? mwst, bool? zahlung, bool? kommentar, bool? aktionen)
      {
        // Constructor for the revenue statistic; the four nullable flags are stored as passed, so
        // null stays distinct from false.
        Von = von;
        Bis = bis;
        Kunde = null;
        Produkt = null;
        Lieferant = null;
        Spediteur = null;
        Anzahl = 0;
        Gruppe = string.Empty;
        Mwst = mwst;
        Zahlung = zahlung;
        Kommentar = kommentar;
        Aktionen = aktionen;
      }

      /// <summary>
      /// Parameterklassen für Listendruck
      /// </summary>
      public StatistikLlHelfer(DateTime? von, DateTime? bis, Customer kunde, Distributor lieferant, Carrier spediteur)
      {
        // Constructor for a customer, distributor or carrier selection; each given object is
        // cloned and a null argument stays null.
        Von = von;
        Bis = bis;
        Kunde = (kunde == null) ? null : (Customer)kunde.Clone();
        Produkt = null;
        Lieferant = (lieferant == null) ? null : (Distributor)lieferant.Clone();
        Spediteur = (spediteur == null) ? null : (Carrier)spediteur.Clone();
        Anzahl = 0;
        Gruppe = string.Empty;
        Mwst = null;
        Zahlung = null;
        Kommentar = null;
        Aktionen = null;
      }

      /// <summary>
      /// Parameterklassen für Listendruck
      /// </summary>
      public StatistikLlHelfer(StatistikLlHelfer aushelf)
      {
        // The four model objects are cloned when present, and the remaining values are assigned
        // directly; Gruppe shares the same string, which cannot change because strings are
        // immutable.
        Von = aushelf.Von;
        Bis = aushelf.Bis;
        Kunde = (aushelf.Kunde == null) ? null : (Customer)aushelf.Kunde.Clone();
        Produkt = (aushelf.Produkt == null) ? null : (Product)aushelf.Produkt.Clone();
        Lieferant = (aushelf.Lieferant == null) ? null : (Distributor)aushelf.Lieferant.Clone();
        Spediteur = (aushelf.Spediteur == null) ? null : (Carrier)aushelf.Spediteur.Clone();
        Anzahl = aushelf.Anzahl;
        Gruppe = aushelf.Gruppe;
        Mwst = aushelf.Mwst;
        Zahlung = aushelf.Zahlung;
        Kommentar = aushelf.Kommentar;
        Aktionen = aushelf.Aktionen;
      }

      /// <summary>
      /// Von
      /// </summary>
      public DateTime? Von { get; private set; }    

      /// <summary>
      /// Bis
      /// </summary>
      public DateTime? Bis { get; private set; }

      /// <summary>
      /// Kunde
      /// </summary>
      public Customer Kunde { get; private set; }

      /// <summary>
      /// Produkt
      /// </summary>
      public Product Produkt { get; private set; }

      /// <summary>
      /// Lieferant
      /// </summary>
      public Distributor Lieferant { get; private set; }

      /// <summary>
      /// Spediteur
      /// </summary>
      public Carrier Spediteur { get; private set; }

      /// <summary>
      /// Anzahl
      /// </summary>
      public int Anzahl { get; private set; }

      /// <summary>
      /// Gruppe
      /// </summary>
      public string Gruppe { get; private set; }

      /// <summary>
      /// Mwst
      /// </summary>
      public bool? Mwst { get; private set; }

      /// <summary>
      /// Zahlung
      /// </summary>
      public bool? Zahlung { get; private set; }

      /// <summary>
      /// Kommentar
      /// </summary>
      public bool? Kommentar { get; private set; }

      /// <summary>
      /// Aktionen
      /// </summary>
      public bool? Aktionen { get; private set; }
    }
  }
}
