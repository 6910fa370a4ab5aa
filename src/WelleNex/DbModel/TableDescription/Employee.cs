/*
 * Holds one employee's record: personal and contact data, a working window (Von/Bis) plus target
 * hours and break per weekday, start values for overtime and vacation, login and account flags,
 * and the state of the employee's cash register day. Every property setter compares the new value
 * with its backing field and calls the base class's OnPropertyChanged only when they differ.
 * Refresh copies a freshly loaded record from DAL.Employee.GetOne into this instance by
 * reflection. Check fills every empty date with the current time. AktualisiereKassenInfos looks up
 * the register and its day through RegKasseInstance and turns them into a RegKaTagStatus.
 */
#region Using Directives

using System;
using System.Linq;
using System.Reflection;
using WelleNex.Apps;
using WelleNex.Apps.Kasse;
using WelleNex.DbModel.DAL;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using System.ComponentModel;

#endregion

namespace WelleNex.DbModel.TableDescription
{
  /// <summary>
  /// Serializable, and cloneable through a shallow MemberwiseClone; change notification, ID and the
  /// Refresh/RefreshAll contract come from DbModelBase.
  /// </summary>
  [Serializable]
  public class Employee : DbModelBase, ICloneable
  {
    #region Properties

    /// <summary>
    /// Backing field of BerechnungStart; Check replaces a null here with DateTime.Now.
    /// </summary>
    private DateTime? _berechnungStart;

    /// <summary>
    /// Stored as whole minutes in an int; the getter rebuilds a TimeSpan and the setter truncates,
    /// e.g. 7 h 30 min gives 450, and 450.75 minutes also stores 450.
    /// </summary>
    [DisplayName("SoSollstunden")]
    public TimeSpan SoSollstunden
    {
      // A new object has 0 here, so the getter returns TimeSpan.Zero until a value is set.
      get => TimeSpan.FromMinutes(_soSollstunden);

      set
      {
        // Compares the int field with the double TotalMinutes, so a value with a fraction of a
        // minute never compares equal and always reaches the assignment.
        if (_soSollstunden != value.TotalMinutes)
        {
          _soSollstunden = (int)value.TotalMinutes;
          OnPropertyChanged("SoSollstunden");
        }
      }
    }


    /// <summary>
    /// Break length for this day, with the same minute storage and truncation as the target-hours
    /// properties.
    /// </summary>
    [DisplayName("SaPause")]
    public TimeSpan SaPause
    {
      get => TimeSpan.FromMinutes(_saPause);

      set
      {
        if (_saPause != value.TotalMinutes)
        {
          _saPause = (int)value.TotalMinutes;
          OnPropertyChanged("SaPause");
        }
      }
    }

    private DateTime? _moBis;



    /// <summary>
    /// Nullable comparison with != treats null and null as equal, so assigning null to an already
    /// empty field raises no event.
    /// </summary>
    [DisplayName("DoVon")]
    public DateTime? DoVon
    {
      get => _doVon;

      set
      {
        if (_doVon != value)
        {
          _doVon = value;
          OnPropertyChanged("DoVon");
        }
      }
    }

    [DisplayName("MiVon")]
    public DateTime? MiVon
    {
      get => _miVon;

      set
      {
        if (_miVon != value)
        {
          _miVon = value;
          OnPropertyChanged("MiVon");
        }
      }
    }

    /// <summary>
    /// Same minute-based storage as SoSollstunden: 8 h stores 480, and TimeSpan.FromMinutes(480)
    /// returns 8 h again.
    /// </summary>
    [DisplayName("SaSollstunden")]
    public TimeSpan SaSollstunden
    {
      get => TimeSpan.FromMinutes(_saSollstunden);

      set
      {
        if (_saSollstunden != value.TotalMinutes)
        {
          _saSollstunden = (int)value.TotalMinutes;
          OnPropertyChanged("SaSollstunden");
        }
      }
    }

    [DisplayName("MoSollstunden")]
    public TimeSpan MoSollstunden
    {
      get { return TimeSpan.FromMinutes(_moSollstunden); }

      set
      {
        if (_moSollstunden != value.TotalMinutes)
        {
          _moSollstunden = (int)value.TotalMinutes;
          OnPropertyChanged("MoSollstunden");
        }
      }
    }

    /// <summary>
    /// Start (Von) and end (Bis) of the working window for each weekday, Mo to So; each one is null
    /// until it is set or until Check fills it.
    /// </summary>
    private DateTime? _moVon;
    private DateTime? _diBis;
    private DateTime? _diVon;
    private DateTime? _miBis;
    private DateTime? _miVon;
    private DateTime? _doBis;
    private DateTime? _doVon;
    private DateTime? _frBis;
    private DateTime? _frVon;
    private DateTime? _saBis;
    private DateTime? _saVon;
    private DateTime? _soBis;
    private DateTime? _soVon;
    /// <summary>
    /// Break (Pause) and target hours (Sollstunden) per weekday, each in whole minutes; the
    /// matching TimeSpan properties convert on every read and write.
    /// </summary>
    private int _moPause;
    private int _moSollstunden;
    private int _diPause;
    private int _diSollstunden;
    private int _miPause;
    private int _miSollstunden;
    private int _doPause;
    private int _doSollstunden;
    private int _frPause;
    private int _frSollstunden;
    private int _saPause;
    private int _saSollstunden;
    private int _soPause;
    private int _soSollstunden;

    [DisplayName("SaBis")]
    public DateTime? SaBis
    {
      get => _saBis;

      set
      {
        if (_saBis != value)
        {
          _saBis = value;
          OnPropertyChanged("SaBis");
        }
      }
    }

    [DisplayName("DiSollstunden")]
    public TimeSpan DiSollstunden
    {
      get { return TimeSpan.FromMinutes(_diSollstunden); }

      set
      {
        if (_diSollstunden != value.TotalMinutes)
        {
          _diSollstunden = (int)value.TotalMinutes;
          OnPropertyChanged("DiSollstunden");
        }
      }
    }

    /// <summary>
    /// Plain int that UeberstundenStart exposes as it is, with no minute conversion unlike the
    /// per-day fields.
    /// </summary>
    private int _ueberstundenStart;





    [DisplayName("UeberstundenStart")]
    public int UeberstundenStart
    {
      get => _ueberstundenStart;

      set
      {
        if (_ueberstundenStart != value)
        {
          _ueberstundenStart = value;
          OnPropertyChanged("UeberstundenStart");
        }
      }
    }


    [DisplayName("MiSollstunden")]
    public TimeSpan MiSollstunden
    {
      get => TimeSpan.FromMinutes(_miSollstunden);

      set
      {
        if (_miSollstunden != value.TotalMinutes)
        {
          _miSollstunden = (int)value.TotalMinutes;
          OnPropertyChanged("MiSollstunden");
        }
      }
    }

    [DisplayName("MoVon")]
    public DateTime? MoVon
    {
      get => _moVon;

      set
      {
        if (_moVon != value)
        {
          _moVon = value;
          OnPropertyChanged("MoVon");
        }
      }
    }

    [DisplayName("DiPause")]
    public TimeSpan DiPause
    {
      get { return TimeSpan.FromMinutes(_diPause); }

      set
      {
        if (_diPause != value.TotalMinutes)
        {
          _diPause = (int)value.TotalMinutes;
          OnPropertyChanged("DiPause");
        }
      }
    }

    [DisplayName("DoSollstunden")]
    public TimeSpan DoSollstunden
    {
      get { return TimeSpan.FromMinutes(_doSollstunden); }

      set
      {
        if (_doSollstunden != value.TotalMinutes)
        {
          _doSollstunden = (int)value.TotalMinutes;
          OnPropertyChanged("DoSollstunden");
        }
      }
    }

    [DisplayName("MiPause")]
    public TimeSpan MiPause
    {
      get { return TimeSpan.FromMinutes(_miPause); }

      set
      {
        if (_miPause != value.TotalMinutes)
        {
          _miPause = (int)value.TotalMinutes;
          OnPropertyChanged("MiPause");
        }
      }
    }

    [DisplayName("SoPause")]
    public TimeSpan SoPause
    {
      get => TimeSpan.FromMinutes(_soPause);

      set
      {
        if (_soPause != value.TotalMinutes)
        {
          _soPause = (int)value.TotalMinutes;
          OnPropertyChanged("SoPause");
        }
      }
    }

    /// <summary>
    /// Backing fields for the vacation start date and the vacation day count; Check fills only the
    /// date when it is null.
    /// </summary>
    private DateTime? _urlaubBerechnungStart;
    private int _urlaubstage;



    [DisplayName("Urlaubstage")]
    public int Urlaubstage
    {
      get => _urlaubstage;

      set
      {
        if (_urlaubstage != value)
        {
          _urlaubstage = value;
          OnPropertyChanged("Urlaubstage");
        }
      }
    }

    [DisplayName("DoBis")]
    public DateTime? DoBis
    {
      get => _doBis;

      set
      {
        if (_doBis != value)
        {
          _doBis = value;
          OnPropertyChanged("DoBis");
        }
      }
    }

    [DisplayName("MoBis")]
    public DateTime? MoBis
    {
      get => _moBis;
      set
      {
        if (_moBis != value)
        {
          _moBis = value;
          OnPropertyChanged("MoBis");
        }
      }
    }

    [DisplayName("SaVon")]
    public DateTime? SaVon
    {
      get => _saVon;
      set
      {
        if (_saVon != value)
        {
          _saVon = value;
          OnPropertyChanged("SaVon");
        }
      }
    }

    [DisplayName("DoPause")]
    public TimeSpan DoPause
    {
      get { return TimeSpan.FromMinutes(_doPause); }

      set
      {
        if (_doPause != value.TotalMinutes)
        {
          _doPause = (int)value.TotalMinutes;
          OnPropertyChanged("DoPause");
        }
      }
    }

    [DisplayName("FrVon")]
    public DateTime? FrVon
    {
      get => _frVon;
      set
      {
        if (_frVon != value)
        {
          _frVon = value;
          OnPropertyChanged("FrVon");
        }
      }
    }

    [DisplayName("SoVon")]
    public DateTime? SoVon
    {
      get => _soVon;

      set
      {
        if (_soVon != value)
        {
          _soVon = value;
          OnPropertyChanged("SoVon");
        }
      }
    }

    [DisplayName("MoPause")]
    public TimeSpan MoPause
    {
      get { return TimeSpan.FromMinutes(_moPause); }

      set
      {
        if (_moPause != value.TotalMinutes)
        {
          _moPause = (int)value.TotalMinutes;
          OnPropertyChanged("MoPause");
        }
      }
    }

    [DisplayName("MiBis")]
    public DateTime? MiBis
    {
      get => _miBis;

      set
      {
        if (_miBis != value)
        {
          _miBis = value;
          OnPropertyChanged("MiBis");
        }
      }
    }

    [DisplayName("FrSollstunden")]
    public TimeSpan FrSollstunden
    {
      get { return TimeSpan.FromMinutes(_frSollstunden); }

      set
      {
        if (_frSollstunden != value.TotalMinutes)
        {
          _frSollstunden = (int)value.TotalMinutes;
          OnPropertyChanged("FrSollstunden");
        }
      }
    }

    [DisplayName("SoBis")]
    public DateTime? SoBis
    {
      get => _soBis;

      set
      {
        if (_soBis != value)
        {
          _soBis = value;
          OnPropertyChanged("SoBis");
        }
      }
    }

    [DisplayName("DiBis")]
    public DateTime? DiBis
    {
      get => _diBis;

      set
      {
        if (_diBis != value)
        {
          _diBis = value;
          OnPropertyChanged("DiBis");
        }
      }
    }

    private int _urlaubstageStart;

    [DisplayName("UrlaubstageStart")]
    public int UrlaubstageStart
    {
      get => _urlaubstageStart;

      set
      {
        if (_urlaubstageStart != value)
        {
          _urlaubstageStart = value;
          OnPropertyChanged("UrlaubstageStart");
        }
      }
    }

    [DisplayName("FrBis")]
    public DateTime? FrBis
    {
      get => _frBis;

      set
      {
        if (_frBis != value)
        {
          _frBis = value;
          OnPropertyChanged("FrBis");
        }
      }
    }

    [DisplayName("UrlaubBerechnungStart")]
    public DateTime? UrlaubBerechnungStart
    {
      get => _urlaubBerechnungStart;

      set
      {
        if (_urlaubBerechnungStart != value)
        {
          _urlaubBerechnungStart = value;
          OnPropertyChanged("UrlaubBerechnungStart");
        }
      }
    }

    [DisplayName("FrPause")]
    public TimeSpan FrPause
    {
      get { return TimeSpan.FromMinutes(_frPause); }

      set
      {
        if (_frPause != value.TotalMinutes)
        {
          _frPause = (int)value.TotalMinutes;
          OnPropertyChanged("FrPause");
        }
      }
    }

    /// <summary>
    /// String fields; their setters use ==, which compares string contents, so assigning an equal
    /// string raises no event.
    /// </summary>
    private string _anrede;
    private string _username;
    private string _titel;
    private string _land;
    private string _faxFirma;
    private string _telefonPrivat;

    [DisplayName("DiVon")]
    public DateTime? DiVon
    {
      get => _diVon;

      set
      {
        if (_diVon != value)
        {
          _diVon = value;
          OnPropertyChanged("DiVon");
        }
      }
    }

    [DisplayName("BerechnungStart")]
    public DateTime? BerechnungStart
    {
      get { return _berechnungStart; }
      set
      {
        if (_berechnungStart != value)
        {
          _berechnungStart = value;
          OnPropertyChanged("BerechnungStart");
        }
      }
    }

    [DisplayName("Username")]
    public string Username
    {
      get { return _username; }
      set
      {
        if (value == _username)
          return;
        _username = value;
        OnPropertyChanged("Username");
      }
    }

    [DisplayName("Titel")]
    public string Titel
    {
      get => _titel;
      set
      {
        if (value == _titel)
          return;
        _titel = value;
        OnPropertyChanged("Titel");
      }
    }

    [DisplayName("FaxFirma")]
    public string FaxFirma
    {
      get => _faxFirma;
      set
      {
        if (value == _faxFirma)
          return;
        _faxFirma = value;
        OnPropertyChanged("FaxFirma");
      }
    }

    [DisplayName("Land")]
    public string Land
    {
      get => _land;
      set
      {
        if (value == _land)
          return;
        _land = value;
        OnPropertyChanged("Land");
      }
    }

    /// <summary>
    /// Remaining personal, address and employment fields; the three dates are nullable and are
    /// filled by Check when empty.
    /// </summary>
    private string _position;
    private string _gruppe;
    private string _bemerkungen;
    private string _vorname;
    private string _nachname;
    private string _plz;
    private string _ort;
    private string _strasse;
    private string _abteilung;
    private string _emailPrivat;
    private string _emailFirma;
    private string _telefonMobil;
    private string _telefonFirma;
    private bool _istAusgetreten;
    private string _svNummer;
    private string _kommentar;
    private DateTime? _datumGeburt;
    private DateTime? _datumEintritt;
    private DateTime? _datumAustritt;

    [DisplayName("Bemerkungen")]
    public string Bemerkungen
    {
      get => _bemerkungen;
      set
      {
        if (value == _bemerkungen)
          return;
        _bemerkungen = value;
        OnPropertyChanged("Bemerkungen");
      }
    }

    [DisplayName("Position")]
    public string Position
    {
      get => _position;
      set
      {
        if (value == _position)
          return;
        _position = value;
        OnPropertyChanged("Position");
      }
    }

    [DisplayName("TelefonPrivat")]
    public string TelefonPrivat
    {
      get => _telefonPrivat;
      set
      {
        if (value == _telefonPrivat)
          return;
        _telefonPrivat = value;
        OnPropertyChanged("TelefonPrivat");
      }
    }

    [DisplayName("Anrede")]
    public string Anrede
    {
      get => _anrede;
      set
      {
        if (value == _anrede)
          return;
        _anrede = value;
        OnPropertyChanged("Anrede");
      }
    }

    [DisplayName("Gruppe")]
    public string Gruppe
    {
      get => _gruppe;
      set
      {
        if (value == _gruppe)
          return;
        _gruppe = value;
        OnPropertyChanged("Gruppe");
      }
    }

    /// <summary>
    /// The getter turns null into an empty string, but the setter compares against the raw field,
    /// so setting "" on a null field still stores it and raises the events.
    /// </summary>
    [DisplayName("Vorname")]
    public string Vorname
    {
      get => _vorname ?? string.Empty;
      set
      {
        if (value == _vorname)
          return;
        _vorname = value;
        OnPropertyChanged("Vorname");
        // VollerName has no setter and is derived from the first and last name, so it must be
        // announced here for bound views to update.
        OnPropertyChanged("VollerName");
      }
    }

    [DisplayName("Nachname")]
    public string Nachname
    {
      get => _nachname ?? string.Empty;
      set
      {
        if (value == _nachname)
          return;
        _nachname = value;
        OnPropertyChanged("Nachname");
        // Also raises VollerName, for the same reason as in Vorname.
        OnPropertyChanged("VollerName");
      }
    }

    [DisplayName("Plz")]
    public string Plz
    {
      get => _plz;
      set
      {
        if (value == _plz)
          return;
        _plz = value;
        OnPropertyChanged("Plz");
      }
    }

    [DisplayName("Ort")]
    public string Ort
    {
      get => _ort;
      set
      {
        if (value == _ort)
          return;
        _ort = value;
        OnPropertyChanged("Ort");
      }
    }

    [DisplayName("Strasse")]
    public string Strasse
    {
      get => _strasse;
      set
      {
        if (value == _strasse)
          return;
        _strasse = value;
        OnPropertyChanged("Strasse");
      }
    }

    [DisplayName("Abteilung")]
    public string Abteilung
    {
      get => _abteilung;
      set
      {
        if (value == _abteilung)
          return;
        _abteilung = value;
        OnPropertyChanged("Abteilung");
      }
    }

    [DisplayName("EmailPrivat")]
    public string EmailPrivat
    {
      get => _emailPrivat;
      set
      {
        if (value == _emailPrivat)
          return;
        _emailPrivat = value;
        OnPropertyChanged("EmailPrivat");
      }
    }

    [DisplayName("EmailFirma")]
    public string EmailFirma
    {
      get => _emailFirma;
      set
      {
        if (value == _emailFirma)
          return;
        _emailFirma = value;
        OnPropertyChanged("EmailFirma");
      }
    }

    [DisplayName("TelefonMobil")]
    public string TelefonMobil
    {
      get => _telefonMobil;
      set
      {
        if (value == _telefonMobil)
          return;
        _telefonMobil = value;
        OnPropertyChanged("TelefonMobil");
      }
    }

    [DisplayName("TelefonFirma")]
    public string TelefonFirma
    {
      get => _telefonFirma;
      set
      {
        if (value == _telefonFirma)
          return;
        _telefonFirma = value;
        OnPropertyChanged("TelefonFirma");
      }
    }

    /// <summary>
    /// Uses bool.Equals instead of ==, with the same only-on-change behaviour.
    /// </summary>
    [DisplayName("IstAusgetreten")]
    public bool IstAusgetreten
    {
      get => _istAusgetreten;
      set
      {
        if (value.Equals(_istAusgetreten))
          return;
        _istAusgetreten = value;
        OnPropertyChanged("IstAusgetreten");
      }
    }

    [DisplayName("SvNummer")]
    public string SvNummer
    {
      get => _svNummer;
      set
      {
        if (value == _svNummer)
          return;
        _svNummer = value;
        OnPropertyChanged("SvNummer");
      }
    }

    [DisplayName("Kommentar")]
    public string Kommentar
    {
      get => _kommentar;
      set
      {
        if (value == _kommentar)
          return;
        _kommentar = value;
        OnPropertyChanged("Kommentar");
      }
    }

    [DisplayName("DatumGeburt")]
    public DateTime? DatumGeburt
    {
      get => _datumGeburt;

      set
      {
        if (_datumGeburt != value)
        {
          _datumGeburt = value;
          OnPropertyChanged("DatumGeburt");
        }
      }
    }

    [DisplayName("DatumEintritt")]
    public DateTime? DatumEintritt
    {
      get => _datumEintritt;

      set
      {
        if (_datumEintritt != value)
        {
          _datumEintritt = value;
          OnPropertyChanged("DatumEintritt");
        }
      }
    }

    [DisplayName("DatumAustritt")]
    public DateTime? DatumAustritt
    {
      get { return _datumAustritt; }

      set
      {
        if (_datumAustritt != value)
        {
          _datumAustritt = value;
          OnPropertyChanged("DatumAustritt");
        }
      }
    }

    /// <summary>
    /// A value above 0 links the employee to a register; IstRegistrierkassenNutzer reads this
    /// field.
    /// </summary>
    private int _idKassenbuchKassa;

    /// <summary>
    /// Only the IdKassenbuchKassa event is raised; IstRegistrierkassenNutzer is recomputed on every
    /// read.
    /// </summary>
    public int IdKassenbuchKassa
    {
      get => _idKassenbuchKassa;
      set
      {
        if (value == _idKassenbuchKassa)
          return;
        _idKassenbuchKassa = value;
        OnPropertyChanged("IdKassenbuchKassa");
      }
    }

    /// <summary>
    /// Public fields, not properties, so writing them raises no change event;
    /// AktualisiereKassenInfos fills all three.
    /// </summary>
    public Kassenkassa RegKaKassa;
    public Kassentag RegKaKassaTag;
    /// <summary>
    /// Stays Keiner until AktualisiereKassenInfos runs.
    /// </summary>
    public RegKaTagStatus RegKaKassaTagStatus = RegKaTagStatus.Keiner;

    /// <summary>
    /// Reloads the employee's register and that register's day, then derives a status from whether
    /// a day exists, its date compared with today, the NutzeEndlostag setting and whether the day
    /// is closed.
    /// </summary>
    public void AktualisiereKassenInfos()
    {
      // The day lookup takes the register just loaded, so these two calls must stay in this order.
      this.RegKaKassa = RegKasseInstance.DbKassenkassa(this);
      this.RegKaKassaTag = RegKasseInstance.DbKassentag(this.RegKaKassa);

      // Reset first so that a status from an earlier call cannot remain when none of the branches
      // below matches.
      this.RegKaKassaTagStatus = RegKaTagStatus.Keiner;

      // A register with no day yet means a day can be created today.
      if (this.RegKaKassa != null && this.RegKaKassaTag == null)
      {
        this.RegKaKassaTagStatus = RegKaTagStatus.HeuteErstellbar;
      }
      else if (this.RegKaKassaTag != null)
      {
        // Day from an earlier date: e.g. a day dated yesterday gives EndlosTagLaeuft when
        // Settings.Instance.NutzeEndlostag is on, and otherwise HeuteErstellbar.
        if (this.RegKaKassaTag.Datum != null &&
            this.RegKaKassaTag.Datum.Value.Date < DateTime.Now.Date)
        {
          this.RegKaKassaTagStatus = Settings.Instance.NutzeEndlostag
            ? RegKaTagStatus.EndlosTagLaeuft
            : RegKaTagStatus.HeuteErstellbar;
        }

        // Day dated today: closed gives HeuteAbgeschlossen, open gives HeuteOffen; a day with a
        // null or future Datum, or no register and no day, leaves Keiner.
        if (this.RegKaKassaTag.Datum != null &&
            this.RegKaKassaTag.Datum.Value.Date == DateTime.Now.Date)
        {
          this.RegKaKassaTagStatus = this.RegKaKassaTag.IstAbgeschlossen
            ? RegKaTagStatus.HeuteAbgeschlossen
            : RegKaTagStatus.HeuteOffen ;
        }
      }
    }



    /// <summary>
    /// True for any positive register id; 0 or a negative value means no register.
    /// </summary>
    public bool IstRegistrierkassenNutzer => this.IdKassenbuchKassa > 0;

    /// <summary>
    /// Computed on every read and never cached; it lists the employee picture folder for files
    /// named ID plus any extension (ID 42 gives the pattern "42.*"), top level only.
    /// </summary>
    [DisplayName("PhotoPath")]
    public string PhotoPath
    {
      get
      {
        if (Paths.MitarbeiterBilderOrdner.Existiert())
        {
          var files = System.IO.Directory.GetFiles(Paths.MitarbeiterBilderOrdner.AbsoluterPfadIntern,
                                                   ID + ".*",
                                                   System.IO.SearchOption.TopDirectoryOnly);
          if (files.Length > 0)
          {
            // When several files match, such as 42.jpg and 42.png, the first entry returned by
            // Directory.GetFiles is used; that API does not guarantee any order.
            return files[0];
          }
          // Null both when the folder exists but holds no match and when the folder is missing.
          return null;
        }
        return null;
      }
    }

    /// <summary>
    /// Read-only and computed on every read; the Vorname and Nachname setters raise its change
    /// event.
    /// </summary>
    public string VollerName
    {
      get
      {
        var vorname = _vorname ?? string.Empty;
        var nachname = _nachname ?? string.Empty;
        // Each part is trimmed, then the whole string is trimmed so one missing part leaves no
        // stray space, e.g. " Anna" and null give "Anna".
        return (vorname.Trim() + " " + nachname.Trim()).Trim();
      }
    }

    /// <summary>
    /// PhotoPath has neither a setter nor a backing field, so after the picture file changes this
    /// call tells bound views to read it again.
    /// </summary>
    public void SetzeBild()
    {
      OnPropertyChanged("PhotoPath");
    }

    private string _passwort;

    public string Passwort
    {
      get => _passwort;
      set
      {
        if (value == _passwort)
          return;
        _passwort = value;
        OnPropertyChanged("Passwort");
      }
    }

    /// <summary>
    /// Login and account state; the DateTime fields are not nullable and default to
    /// DateTime.MinValue.
    /// </summary>
    private string _token;
    private string _emailBestaetigt;
    private string _maschine;
    private bool _istSetzePasswort;
    private bool _istGeloescht;
    private bool _istMerkePasswort;
    private bool _istAdmin;
    private bool _letzteLoginErfolg;
    private DateTime _letzteLogin;
    private DateTime _letzteLogout;

    public string Token
    {
      get => _token;
      set
      {
        if (value == _token)
          return;
        _token = value;
        OnPropertyChanged("Token");
      }
    }

    public string EmailBestaetigt
    {
      get => _emailBestaetigt;
      set
      {
        if (value == _emailBestaetigt)
          return;
        _emailBestaetigt = value;
        OnPropertyChanged("EmailBestaetigt");
      }
    }

    public string Maschine
    {
      get => _maschine;
      set
      {
        if (value == _maschine)
          return;
        _maschine = value;
        OnPropertyChanged("Maschine");
      }
    }

    public bool IstSetzePasswort
    {
      get => _istSetzePasswort;
      set
      {
        if (value.Equals(_istSetzePasswort))
          return;
        _istSetzePasswort = value;
        OnPropertyChanged("IstSetzePasswort");
      }
    }

    public bool IstGeloescht
    {
      get => _istGeloescht;
      set
      {
        if (value.Equals(_istGeloescht))
          return;
        _istGeloescht = value;
        OnPropertyChanged("IstGeloescht");
      }
    }

    public bool IstMerkePasswort
    {
      get => _istMerkePasswort;
      set
      {
        if (value.Equals(_istMerkePasswort))
          return;
        _istMerkePasswort = value;
        OnPropertyChanged("IstMerkePasswort");
      }
    }

    public bool IstAdmin
    {
      get => _istAdmin;
      set
      {
        if (value.Equals(_istAdmin))
          return;
        _istAdmin = value;
        OnPropertyChanged("IstAdmin");
      }
    }

    public bool LetzteLoginErfolg
    {
      get => _letzteLoginErfolg;
      set
      {
        if (value.Equals(_letzteLoginErfolg))
          return;
        _letzteLoginErfolg = value;
        OnPropertyChanged("LetzteLoginErfolg");
      }
    }

    /// <summary>
    /// DateTime.Equals compares ticks only, so a value that differs just in Kind counts as
    /// unchanged.
    /// </summary>
    public DateTime LetzteLogin
    {
      get => _letzteLogin;
      set
      {
        if (value.Equals(_letzteLogin))
          return;
        _letzteLogin = value;
        OnPropertyChanged("LetzteLogin");
      }
    }

    public DateTime LetzteLogout
    {
      get => _letzteLogout;
      set
      {
        if (value.Equals(_letzteLogout))
          return;
        _letzteLogout = value;
        OnPropertyChanged("LetzteLogout");
      }
    }
    /// <summary>
    /// Status set by AktualisiereKassenInfos; Keiner is the reset value and the default of
    /// RegKaKassaTagStatus.
    /// </summary>
    public enum RegKaTagStatus
    {
      Keiner = 0,
      HeuteOffen = 1,
      HeuteAbgeschlossen = 2,
      HeuteErstellbar = 3,
      EndlosTagLaeuft = 4
    }

    #endregion

    #region Method

    /// <summary>
    /// Shallow copy: strings and value fields are copied, while reference fields such as RegKaKassa
    /// and RegKaKassaTag stay shared between the original and the clone.
    /// </summary>
    public object Clone()
    {
      return this.MemberwiseClone();
    }

    /// <summary>
    /// Reloads the whole shared StaticTables.Employees collection, not just this instance, and
    /// returns that call's result.
    /// </summary>
    public override bool RefreshAll()
    {
      return StaticTables.Employees.Refresh(RefreshArt.Standard);
    }

    /// <summary>
    /// Loads the row with this ID again and copies its values onto this object, so existing
    /// references to the instance see the new data.
    /// </summary>
    public override bool Refresh()
    {
      var refreshedDbModel = DAL.Employee.GetOne(this.ID);
      if (refreshedDbModel != null)
      {
        // Requiring both a getter and a setter excludes VollerName, PhotoPath and
        // IstRegistrierkassenNutzer; the RegKa members are fields, which GetProperties does not
        // return.
        var props = refreshedDbModel.GetType()
                .GetProperties()
                .Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));

        foreach (var prop in props)
        {
          // Writes go through the normal setters, so each property whose value actually differs
          // raises its own change event.
          prop.SetValue(this, prop.GetValue(refreshedDbModel));
        }
        return true;
      }
      // Nothing is changed when GetOne returns null.
      return false;
    }

    /// <summary>
    /// Gives all nineteen nullable DateTime properties a value: each empty one gets the current
    /// time, and any value already set is kept.
    /// </summary>
    public void Check()
    {
      #region check Fields

      // Each assignment reads DateTime.Now separately and goes through the setter, so the filled
      // values can differ by a few ticks and each one raises an event.
      if (!this.SaBis.HasValue) this.SaBis = DateTime.Now;
      if (!this.DoVon.HasValue) this.DoVon = DateTime.Now;
      if (!this.MiVon.HasValue) this.MiVon = DateTime.Now;
      if (!this.MoVon.HasValue) this.MoVon = DateTime.Now;
      if (!this.DatumEintritt.HasValue) this.DatumEintritt = DateTime.Now;
      if (!this.DatumAustritt.HasValue) this.DatumAustritt = DateTime.Now;
      if (!this.DatumGeburt.HasValue) this.DatumGeburt = DateTime.Now;
      if (!this.SoBis.HasValue) this.SoBis = DateTime.Now;
      if (!this.DiBis.HasValue) this.DiBis = DateTime.Now;
      if (!this.MiBis.HasValue) this.MiBis = DateTime.Now;
      if (!this.BerechnungStart.HasValue) this.BerechnungStart = DateTime.Now;
      if (!this.FrVon.HasValue) this.FrVon = DateTime.Now;
      if (!this.SoVon.HasValue) this.SoVon = DateTime.Now;
      if (!this.SaVon.HasValue) this.SaVon = DateTime.Now;
      if (!this.DoBis.HasValue) this.DoBis = DateTime.Now;
      if (!this.MoBis.HasValue) this.MoBis = DateTime.Now;
      if (!this.FrBis.HasValue) this.FrBis = DateTime.Now;
      if (!this.UrlaubBerechnungStart.HasValue) this.UrlaubBerechnungStart = DateTime.Now;
      if (!this.DiVon.HasValue) this.DiVon = DateTime.Now;
      #endregion
    }

    /// <summary>
    /// Uses the null-safe getters, but unlike VollerName it does not trim the joined result, e.g.
    /// an empty first name and "Meier" give " Meier".
    /// </summary>
    public override string ToString()
    {
      return (this.Vorname.Trim() + " " + this.Nachname.Trim());
    }

    #endregion
  }
}
