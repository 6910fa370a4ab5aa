/*
 * Exposes the webshop settings as typed static properties, each backed by a private Setting field
 * in the "Webshop" region with the IniFile source. Each getter reads the Setting's string Value
 * and converts it: to an int for the port, to a bool where only "1" counts as true, and to a list
 * by splitting on '|'. Each setter converts back and writes Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.Einstellungen;
using System.Globalization;

namespace WelleNex.Apps.WebShop
{
  public static class WebShopSettings
  {
    //Webshop-Einstellungen
    private const string WebshopRegion = "Webshop";
    private const Setting.Source WebshopSource = Setting.Source.IniFile;

    /// <summary>
    /// The list is stored as one string joined by '|', so A and B are written as "A|B" and split
    /// back on reading; an empty stored string reads back as a list with one empty entry.
    /// </summary>
    public static List<String> Auswahl
    {
      get
      {
        return auswahl.Value.Split('|').ToList();
      }
      set
      {
        auswahl.Value = String.Join("|", value);
      }
    }
    public static string Host
    {
      get
      {
        return host.Value;
      }
      set
      {
        host.Value = value;
      }
    }
    public static string Benutzer
    {
      get
      {
        return benutzer.Value;
      }
      set
      {
        benutzer.Value = value;
      }
    }
    public static string Passwort
    {
      get
      {
        return passwort.Value;
      }
      set
      {
        passwort.Value = value;
      }
    }
    /// <summary>
    /// An empty or null value reads as 0, and any other text is parsed, so "21" gives 21; the
    /// setter writes invariant-culture digits.
    /// </summary>
    public static int Port
    {
      get
      {
        return Convert.ToInt32(string.IsNullOrEmpty(port.Value) ? "0" : port.Value);
      }
      set
      {
        port.Value = value.ToString(CultureInfo.InvariantCulture);
      }
    }
    /// <summary>
    /// Only the exact text "1" reads as true; "0", an empty value or any other text reads as false,
    /// and the setter writes "1" or "0".
    /// </summary>
    public static bool Ssl
    {
      get
      {
        return ssl.Value == "1";
      }
      set
      {
        ssl.Value = value ? "1" : "0";
      }
    }
    public static bool PassiverModus
    {
      get
      {
        return passiverModus.Value == "1";
      }
      set
      {
        passiverModus.Value = value ? "1" : "0";
      }
    }
    public static string Daten
    {
      get
      {
        return daten.Value;
      }
      set
      {
        daten.Value = value;
      }
    }
    public static string Bilder
    {
      get
      {
        return bilder.Value;
      }
      set
      {
        bilder.Value = value;
      }
    }    
    /// <summary>
    /// Backed by the key NurGeaenderteBilder, so the stored key differs from the property name; it
    /// uses the same "1"/"0" mapping as Ssl.
    /// </summary>
    public static bool NurNeueBilder
    {
      get
      {
        return nurGeaenderteBilder.Value == "1";
      }
      set
      {
        nurGeaenderteBilder.Value = value ? "1" : "0";
      }
    }    
    /// <summary>
    /// Backed by the key NurGeaenderteDaten, with the same "1"/"0" mapping as Ssl.
    /// </summary>
    public static bool NurCsv
    {
      get
      {
        return nurGeaenderteDaten.Value == "1";
      }
      set
      {
        nurGeaenderteDaten.Value = value ? "1" : "0";
      }
    }
    /// <summary>
    /// Each setting is bound to a key name in the Webshop region; Port is kept with the String
    /// value type although the property exposes an int.
    /// </summary>
    private static readonly Setting host = new Setting(WebshopRegion, "Host", WebshopSource, Setting.ValueType.String);
    private static readonly Setting benutzer = new Setting(WebshopRegion, "Benutzer", WebshopSource, Setting.ValueType.String);
    private static readonly Setting passwort = new Setting(WebshopRegion, "Passwort", WebshopSource, Setting.ValueType.String);
    private static readonly Setting port = new Setting(WebshopRegion, "Port", WebshopSource, Setting.ValueType.String);
    private static readonly Setting ssl = new Setting(WebshopRegion, "Ssl", WebshopSource, Setting.ValueType.StringInt);
    private static readonly Setting passiverModus = new Setting(WebshopRegion, "PassiverModus", WebshopSource, Setting.ValueType.StringInt);
    private static readonly Setting daten = new Setting(WebshopRegion, "Daten", WebshopSource, Setting.ValueType.String);
    private static readonly Setting bilder = new Setting(WebshopRegion, "Bilder", WebshopSource, Setting.ValueType.String);
    private static readonly Setting nurGeaenderteBilder = new Setting(WebshopRegion, "NurGeaenderteBilder", WebshopSource, Setting.ValueType.StringInt);
    private static readonly Setting nurGeaenderteDaten = new Setting(WebshopRegion, "NurGeaenderteDaten", WebshopSource, Setting.ValueType.StringInt);
    private static readonly Setting auswahl = new Setting(WebshopRegion, "Auswahl", WebshopSource, Setting.ValueType.String);

  }
}
