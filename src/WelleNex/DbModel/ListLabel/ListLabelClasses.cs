/*
 * Flattens database entities into plain property holders whose values are copied once, in the
 * constructors. KundenDetailBlatt builds the nested graph for one customer: an Ansprechpartner for
 * each contact, a Dokument for each document that GetDokumente returns, and inside each Dokument a
 * DokumentPositionen for each position. Missing dates are replaced by today's date, and the
 * document subclass becomes a set of boolean type flags. The copies hold no reference back to
 * their source entities, so later changes on either side do not reach the other. ProvisionenListe
 * has no constructor logic and is filled only through its setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex.Apps.Kasse;

namespace WelleNex.DbModel.ListLabel
{
    public class Ansprechpartner
    {
        /// <summary>
        /// Copies the ten contact fields one to one. It reads every field straight from its
        /// argument, so a null contact throws NullReferenceException before any property is set.
        /// </summary>
        public Ansprechpartner(TableDescription.Ansprechpartner ansprechpartner)
        {
            this.AnsprechpartnerAdresse = ansprechpartner.Adresse;
            this.AnsprechpartnerEmail = ansprechpartner.Email;
            this.AnsprechpartnerFirma = ansprechpartner.Firma;
            this.AnsprechpartnerFunktion = ansprechpartner.Funktion;
            this.AnsprechpartnerMobil = ansprechpartner.Mobil;
            this.AnsprechpartnerNachname = ansprechpartner.Nachname;
            this.AnsprechpartnerOrt = ansprechpartner.Ort;
            this.AnsprechpartnerPLZ = ansprechpartner.PLZ;
            this.AnsprechpartnerTelefon = ansprechpartner.Telefon;
            this.AnsprechpartnerVorname = ansprechpartner.Vorname;
        }

        /// <summary>
        /// Every property of this class has a DisplayName of the form Ansprechpartner.X. Consumers
        /// that read names through TypeDescriptor see that dotted string instead of the C# property
        /// name, so renaming the property alone does not change the name those consumers show.
        /// </summary>
        [DisplayName("Ansprechpartner.Adresse")]
        public string AnsprechpartnerAdresse { get; set; }

        [DisplayName("Ansprechpartner.Email")]
        public string AnsprechpartnerEmail { get; set; }

        [DisplayName("Ansprechpartner.Firma")]
        public string AnsprechpartnerFirma { get; set; }

        [DisplayName("Ansprechpartner.Funktion")]
        public string AnsprechpartnerFunktion { get; set; }

        [DisplayName("Ansprechpartner.Mobil")]
        public string AnsprechpartnerMobil { get; set; }

        [DisplayName("Ansprechpartner.Nachname")]
        public string AnsprechpartnerNachname { get; set; }

        [DisplayName("Ansprechpartner.Ort")]
        public string AnsprechpartnerOrt { get; set; }

        [DisplayName("Ansprechpartner.PLZ")]
        public string AnsprechpartnerPLZ { get; set; }

        [DisplayName("Ansprechpartner.Telefon")]
        public string AnsprechpartnerTelefon { get; set; }

        [DisplayName("Ansprechpartner.Vorname")]
        public string AnsprechpartnerVorname { get; set; }
    }

    public class Dokument
    {
        /// <summary>
        /// Copies one document entity field by field into a flat object. The entity itself is not
        /// kept, so any later edit to it is not seen here.
        /// </summary>
        public Dokument(TableDescription.Dokument dokument)
        {
            // Builds a new list with one wrapper per position, in the entity's order. Adding or
            // removing entries here leaves the entity's position collection unchanged.
            this.Positionen = dokument.Positionen.Select((position) =>
                {
                    return new DokumentPositionen(position);
                })
                .ToList();
            this.Bearbeiter = dokument.Bearbeiter;
            // Subject is unwrapped through its Value member, while the other text fields are
            // copied as they stand.
            this.Betreff = dokument.Betreff.Value;
            this.Waehrung = dokument.CurCode;
            // An unset date falls back to DateTime.Today at the moment of construction. For
            // example, a document without Datum that is wrapped on the 3rd shows the 3rd.
            // FaelligkeitsDatum, NextMahnDatum and Wiederholung use the same fallback, so a report
            // cannot tell an unset date from today's date.
            this.Datum = dokument.Datum.HasValue ? dokument.Datum.Value : DateTime.Today;
            this.ExtraText = dokument.ExtraText;
            this.FaelligkeitsDatum = dokument.FaelligkeitsDatum.HasValue ? dokument.FaelligkeitsDatum.Value : DateTime.Today;
            this.ID = dokument.ID;
            this.IsBrutto = dokument.IsBrutto;
            this.KontaktPerson = dokument.KontaktPerson;
            this.Adresse = dokument.KundeAdresse;
            this.Anrede = dokument.KundeAnrede;
            this.Email = dokument.KundeEmail;
            this.Land = dokument.KundeLand;
            this.Name = dokument.KundeName;
            this.Nummer = dokument.KundeNummer;
            this.Ort = dokument.KundeOrt;
            this.PLZ = dokument.KundePLZ;
            this.Telefon = dokument.KundeTelefon;
            this.Titel = dokument.KundeTitel;
            this.Leistungszeitraum = dokument.Leistungszeitraum;
            this.LieferAdresse = dokument.LieferAdresse;
            this.MahnStatus = dokument.MahnStatus;
            this.NextMahnDatum = dokument.NextMahnDatum.HasValue ? dokument.NextMahnDatum.Value : DateTime.Today;
            this.NotUseMwSt = dokument.NotUseMwst;
            this.OffeneBetrag = dokument.OffeneBetrag;
            // This discount comes from the linked customer, not from the document; a document
            // without a customer gets 0. The document's own discount values are copied separately
            // into RabattProzent and RabattNetto.
            this.Rabatt = dokument.Customer != null ? dokument.Customer.Rabatt : 0;
            this.RabattMwStProzent = dokument.RabattMwStProzent;
            this.RabattName = dokument.RabattName;
            this.RabattNetto = dokument.RabattNetto;
            this.RabattProzent = dokument.RabattProzent;
            this.ReferenzText = dokument.ReferenzText;
            this.Schlusstext = dokument.Schlusstext;
            this.Status = dokument.Status;
            this.SummeBrutto = dokument.SummeBrutto;
            this.SummeNetto = dokument.SummeNetto;
            this.SummeMwSt = dokument.SummeMwSt;
            this.Template = dokument.Template;
            this.TemplateDatei = dokument.TemplateDatei;
            this.UID = dokument.UID;
            this.VersandkostenMwStProzent = dokument.VersandkostenMwStProzent;
            this.VersandkostenName = dokument.VersandkostenName;
            this.VersandkostenNetto = dokument.VersandkostenNetto;
            this.Vortext = dokument.Vortext;
            this.Wiederholung = dokument.Wiederholung.HasValue ? dokument.Wiederholung.Value : DateTime.Today;
            this.WiederholungStatus = dokument.WiederholungStatus;
            this.ZahlungsBedingungen = dokument.ZahlungsBedingungen;
            this.ZeigeFaelligkeit = dokument.ZeigeFaelligkeit;
            this.ZeigeLogo = dokument.ZeigeLogo;
            this.Zeigesumme = dokument.ZeigeSumme;
            this.ZuschlagMwStProzent = dokument.ZuschlagMwStProzent;
            this.ZuschlagName = dokument.ZuschlagName;
            this.ZuschlagNetto = dokument.ZuschlagNetto;
            this.ZuschlagProzent = dokument.ZuschlagProzent;
            // Each flag is set with an is-check, so it is also true for any type that derives from
            // that subclass. A document that is none of these six types leaves all six flags
            // false.
            this.DokumentTypRechnung = dokument is DokumentRechnung;
            this.DokumentTypAngebot = dokument is DokumentAngebot;
            this.DokumentTypAuftrag = dokument is DokumentAuftrag;
            this.DokumentTypLieferschein = dokument is DokumentLieferschein;
            this.DokumentTypGutschrift = dokument is DokumentGutschrift;
            this.DokumentTypBestellung = dokument is DokumentBestellung;
        }

        /// <summary>
        /// Placeholder document with today's date and a "keine Dokumente vorhanden" subject.
        /// Positionen stays null, as do all other reference properties, so a consumer that walks
        /// its positions must handle null.
        /// </summary>
        public Dokument()
        {
            this.Datum = DateTime.Today;
            this.Betreff = "keine Dokumente vorhanden";
        }

        public List<DokumentPositionen> Positionen { get; set; }
        public string Bearbeiter { get; set; }
        public string Betreff { get; set; }
        public string Waehrung { get; set; }
        public DateTime Datum { get; set; }
        public string ExtraText { get; set; }
        public DateTime FaelligkeitsDatum { get; set; }
        public int ID { get; set; }
        public Boolean IsBrutto { get; set; }



        /// <summary>
        /// Customer fields carry a Kunde.X DisplayName while their property names have no prefix,
        /// so the name read through the attribute differs from the one read through reflection.
        /// </summary>
        [DisplayName("Kunde.KontaktPerson")]
        public string KontaktPerson { get; set; }
        [DisplayName("Kunde.Adresse")]
        public string Adresse { get; set; }
        [DisplayName("Kunde.Anrede")]
        public string Anrede { get; set; }
        [DisplayName("Kunde.Email")]
        public string Email { get; set; }
        [DisplayName("Kunde.Land")]
        public string Land { get; set; }
        [DisplayName("Kunde.Name")]
        public string Name { get; set; }
        [DisplayName("Kunde.Nummer")]
        public string Nummer { get; set; }
        [DisplayName("Kunde.Ort")]
        public string Ort { get; set; }
        [DisplayName("Kunde.PLZ")]
        public string PLZ { get; set; }
        [DisplayName("Kunde.Telefon")]
        public string Telefon { get; set; }
        [DisplayName("Kunde.Titel")]
        public string Titel { get; set; }
        /// <summary>
        /// Holds the customer-level discount set in the constructor, not the document's
        /// RabattProzent.
        /// </summary>
        [DisplayName("Kunde.Rabatt")]
        public decimal Rabatt { get; set; }




        /// <summary>
        /// Declared apart from the other customer fields, but it still carries the Kunde prefix in
        /// its DisplayName.
        /// </summary>
        [DisplayName("Kunde.UID")]
        public string UID { get; set; }
        public string Leistungszeitraum { get; set; }
        public string LieferAdresse { get; set; }
        public int MahnStatus { get; set; }
        public DateTime NextMahnDatum { get; set; }
        public Boolean NotUseMwSt { get; set; }
        public decimal OffeneBetrag { get; set; }
        public decimal RabattMwStProzent { get; set; }
        public string RabattName { get; set; }
        public decimal RabattNetto { get; set; }
        public decimal RabattProzent { get; set; }
        public string ReferenzText { get; set; }
        public string Schlusstext { get; set; }
        public int Status { get; set; }
        public decimal SummeNetto { get; set; }
        public decimal SummeMwSt { get; set; }
        public decimal SummeBrutto { get; set; }
        public string Template { get; set; }
        public string TemplateDatei { get; set; }
        public decimal VersandkostenMwStProzent { get; set; }
        public string VersandkostenName { get; set; }
        public decimal VersandkostenNetto { get; set; }
        public string Vortext { get; set; }
        public DateTime Wiederholung { get; set; }
        public Boolean WiederholungStatus { get; set; }
        public string ZahlungsBedingungen { get; set; }
        public Boolean ZeigeFaelligkeit { get; set; }
        public Boolean ZeigeLogo { get; set; }
        public Boolean Zeigesumme { get; set; }
        public decimal ZuschlagMwStProzent { get; set; }
        public string ZuschlagName { get; set; }
        public decimal ZuschlagNetto { get; set; }
        public decimal ZuschlagProzent { get; set; }


        /// <summary>
        /// The six type flags are grouped under a DokumentTyp DisplayName prefix. Together they
        /// replace the runtime type of the entity, which is not kept in this object.
        /// </summary>
        [DisplayName("DokumentTyp.Rechnung")]
        public Boolean DokumentTypRechnung { get; set; }
        [DisplayName("DokumentTyp.Angebot")]
        public Boolean DokumentTypAngebot { get; set; }
        [DisplayName("DokumentTyp.Auftrag")]
        public Boolean DokumentTypAuftrag { get; set; }
        [DisplayName("DokumentTyp.Lieferschein")]
        public Boolean DokumentTypLieferschein { get; set; }
        [DisplayName("DokumentTyp.Gutschrift")]
        public Boolean DokumentTypGutschrift { get; set; }
        [DisplayName("DokumentTyp.Bestellung")]
        public Boolean DokumentTypBestellung { get; set; }
    }

    /// <summary>
    /// Flat copy of one document position. Each setter writes only when the new value differs;
    /// because the setters do nothing else, this has the same effect as always writing.
    /// </summary>
    public class DokumentPositionen
    {
        private int _prodID = new int();
        private string _artikelname;
        private string _artikelnummer;
        private string _beschreibung;
        private string _einheit;
        private decimal _einzelpreisNetto = new decimal();
        private string _hauptGruppe;
        private Boolean _isAlternativposition = new Boolean();
        private decimal _menge = new decimal();
        /// <summary>
        /// Starts at -1 instead of 0, but the only constructor always assigns MwStProzent. The -1
        /// is overwritten before any reader can see it.
        /// </summary>
        private decimal _mwStProzent = new decimal(-1);
        private string _posNummer;
        private decimal _rabattProzent = new decimal();
        private string _subGruppe;

        public DokumentPositionen(DokumentPosition position)
        {
            this.ProdID = position.ID_Product;
            this.Artikelname = position.Artikelname;
            // Prefers the linked product's CodeNr, turned into text, over the number stored on the
            // position. A position without a product keeps its own Artikelnummer.
            this.Artikelnummer = position.Product != null ? position.Product.CodeNr.ToString() : position.Artikelnummer;
            this.Beschreibung = position.Beschreibung;
            this.Einheit = position.Einheit;
            // Takes the rounded net unit price, not an unrounded one.
            this.EinzelpreisNetto = position.EinzelpreisNettoGerundet;
            // HauptGruppe is published as Kapitel and SubGruppe as Unterkapitel; the backing
            // fields still use the group names.
            this.Kapitel = position.HauptGruppe;
            this.IsAlternativposition = position.IsAlternativposition;
            this.Menge = position.Menge;
            this.MwStProzent = position.MwStProzent;
            this.PosNummer = position.PosNummer;
            this.RabattProzent = position.RabattProzent;
            this.Unterkapitel = position.SubGruppe;
        }

        public string Artikelname
        {
            get { return _artikelname; }
            set
            {
                if (_artikelname != value)
                {
                    _artikelname = value;
                }
            }
        }

        public int ProdID
        {
            get { return _prodID; }
            set
            {
                if (_prodID != value)
                {
                    _prodID = value;
                }
            }
        }


        public string Artikelnummer
        {
            get { return _artikelnummer; }
            set
            {
                if (_artikelnummer != value)
                {
                    _artikelnummer = value;
                }
            }
        }


        public string Beschreibung
        {
            get { return _beschreibung; }
            set
            {
                if (_beschreibung != value)
                {
                    _beschreibung = value;
                }
            }
        }

        public string Einheit
        {
            get { return _einheit; }
            set
            {
                if (_einheit != value)
                {
                    _einheit = value;
                }
            }
        }

        public decimal EinzelpreisNetto
        {
            get { return _einzelpreisNetto; }
            set
            {
                if (_einzelpreisNetto != value)
                {
                    _einzelpreisNetto = value;
                }
            }
        }

        /// <summary>
        /// Public name Kapitel over the _hauptGruppe field; code that searches for HauptGruppe on
        /// this class will not find a property of that name.
        /// </summary>
        public string Kapitel
        {
            get { return _hauptGruppe; }
            set
            {
                if (_hauptGruppe != value)
                {
                    _hauptGruppe = value;
                }
            }
        }

        public Boolean IsAlternativposition
        {
            get { return _isAlternativposition; }
            set
            {
                if (_isAlternativposition != value)
                {
                    _isAlternativposition = value;
                }
            }
        }

        public decimal Menge
        {
            get { return _menge; }
            set
            {
                if (_menge != value)
                {
                    _menge = value;
                }
            }
        }

        public decimal MwStProzent
        {
            get { return _mwStProzent; }
            set
            {
                if (_mwStProzent != value)
                {
                    _mwStProzent = value;
                }
            }
        }

        public string PosNummer
        {
            get { return _posNummer; }
            set
            {
                if (_posNummer != value)
                {
                    _posNummer = value;
                }
            }
        }

        public decimal RabattProzent
        {
            get { return _rabattProzent; }
            set
            {
                if (_rabattProzent != value)
                {
                    _rabattProzent = value;
                }
            }
        }


        /// <summary>
        /// Public name Unterkapitel over the _subGruppe field.
        /// </summary>
        public string Unterkapitel
        {
            get { return _subGruppe; }
            set
            {
                if (_subGruppe != value)
                {
                    _subGruppe = value;
                }
            }
        }
    }

    public class KundenDetailBlatt
    {
        /// <summary>
        /// Builds a customer sheet from the customer's contacts and documents. Documents are sorted
        /// newest first by Datum, with ties broken by Betreff in descending order. Undated
        /// documents have already been given today's date by the Dokument constructor, so they sort
        /// as if dated today. For example, documents dated yesterday, undated and last week come
        /// out as undated, yesterday, last week.
        /// </summary>
        public KundenDetailBlatt(TableDescription.Customer customer)
        {
            this.Ansprechpartner = new List<Ansprechpartner>(customer.Ansprechpartner.Select((ansprechpartner) =>
            {
                return new Ansprechpartner(ansprechpartner);
            }).ToList());
            // A customer with no documents yields an empty list here; the parameterless
            // placeholder Dokument is not added.
            this.Dokumente = new List<Dokument>(customer.GetDokumente().Select((dokument) =>
                {
                    return new Dokument(dokument);
                }).OrderByDescending(o => o.Datum).ThenByDescending(o => o.Betreff).ToList());
        }

        public List<Ansprechpartner> Ansprechpartner { get; set; }
        public List<Dokument> Dokumente { get; set; }
    }

    /// <summary>
    /// Plain row type with no constructor logic; every value is whatever the code that fills it
    /// assigns.
    /// </summary>
    public class ProvisionenListe
    {
        public string KundeName { get; set; }
        public string Betreff { get; set; }
        public decimal RechnungSummeNetto { get; set; }
        public DateTime RechnungsDatum { get; set; }
        public string KundeNummer { get; set; }
        public decimal OffenerBetrag { get; set; }
        public DateTime ProvisionVerrechnungsDatum { get; set; }
        public string ProvisionKommentar { get; set; }
        public decimal ProvisionProzent { get; set; }
        public Boolean ProvisionVerrechnet { get; set; }
        public decimal ProvisionWert { get; set; }
        public string ProduktArtikelnummer { get; set; }
        public decimal ProduktPreis { get; set; }
        public string ProduktName { get; set; }
        public decimal ProduktVAT { get; set; }
    }
}
