/*
 * Models one file or folder of the application's directory tree, together with a policy (Herkunft,
 * Vorgehen) that decides what happens when it is missing. Each constructor stores its fields and
 * computes the absolute path at once, either from a root chosen by Dateiebene or from the parent's
 * path; objects not flagged Benutzerdefiniert are also registered in Paths.ListeAllerPaths.
 * Reading AbsoluterPfad has side effects: it resolves the parent first, so ancestors are created
 * top-down, and then creates or downloads this object. Creation runs through layers: a policy
 * check, then make-or-load, then the folder or file operations in Paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelleNex.FileUtility
{
    public class Objekt
    {

        # region "Konstruktoren"

        /// <summary>
        /// File below a parent folder; it takes over the parent's Dateiebene, so the parent must
        /// not be null.
        /// </summary>
        public Objekt(string bezeichnung, Objekt ueberordner, Herkunft herkunft, Vorgehen vorgehen, bool x64 = false)
        {
            ObjektInitiieren(bezeichnung, ueberordner, ueberordner.Dateiebene, herkunft, vorgehen, Objekttyp.Datei, x64);
        }

        /// <summary>
        /// Top-level file at a root given by the level; a non-empty fileversion such as "1.2.3" is
        /// parsed into Version, while an empty one leaves Version null.
        /// </summary>
        public Objekt(string bezeichnung, Dateiebene ebene, Herkunft herkunft, Vorgehen vorgehen, bool x64 = false, string fileversion = "")
        {
            ObjektInitiieren(bezeichnung, null, ebene, herkunft, vorgehen, Objekttyp.Datei, x64, fileversion);
        }

        /// <summary>
        /// Folder below a parent, created on demand (Vorgehen.Bedarf) when its path is read.
        /// </summary>
        public Objekt(string bezeichnung, Objekt ueberordner, Herkunft herkunft = Herkunft.Zeugbar)
        {
            ObjektInitiieren(bezeichnung, ueberordner, ueberordner.Dateiebene, herkunft, Vorgehen.Bedarf, Objekttyp.Ordner, false);
        }

        public Objekt(string bezeichnung, Dateiebene ebene, bool x64 = false)
        {
            ObjektInitiieren(bezeichnung, null, ebene, Herkunft.Zeugbar, Vorgehen.Bedarf, Objekttyp.Ordner, x64);
        }

        /// <summary>
        /// Shared setup for the registered constructors; DefReg must run last because path
        /// computation reads Name, UeberOrdner and Dateiebene.
        /// </summary>
        private void ObjektInitiieren(string bezeichnung, Objekt ueberordner, Dateiebene ebene, Herkunft herkunft, Vorgehen vorgehen, Objekttyp objtyp, bool x64 = false, string fileversion = "")
        {
            Name = bezeichnung;
            UeberOrdner = ueberordner;
            Dateiebene = ebene;
            Herkunft = herkunft;
            Vorgehen = vorgehen;
            Objekttyp = objtyp;
            Benutzerdefiniert = false;
            X64 = x64;

            Version = string.IsNullOrEmpty(fileversion) ? null : new Version(fileversion);

            DefReg();
        }

        /// <summary>
        /// Ad-hoc object under an explicit parent path; Dateiebene.Unbekannt makes ErhaltePfade
        /// keep this path instead of replacing it with a root.
        /// </summary>
        public Objekt(string bezeichnung, string ueberordner, Objekttyp objtyp, bool x64 = false)
        {
            CustomObjektInitiieren(bezeichnung, null, ueberordner, objtyp, x64);
        }

        public Objekt(string bezeichnung, Objekt ueberordner, Objekttyp objtyp, bool x64 = false)
        {
            CustomObjektInitiieren(bezeichnung, ueberordner, string.Empty, objtyp, x64);
        }

        /// <summary>
        /// Setup for ad-hoc objects, which are never added to Paths.ListeAllerPaths.
        /// </summary>
        private void CustomObjektInitiieren(string bezeichnung, Objekt ueberordner, string ueberordnerpfad, Objekttyp objtyp, bool x64 = false)
        {
            Name = bezeichnung;
            UeberOrdner = ueberordner;
            UeberOrdnerPfad = ueberordnerpfad;
            Dateiebene = Dateiebene.Unbekannt;
            // Ad-hoc files become Zeugbar/Zwang, so creating them overwrites; ad-hoc folders get
            // Unbekannt, so their AbsoluterPfad only returns the path and Erstellen returns false.
            Herkunft = objtyp == Objekttyp.Datei ? Herkunft.Zeugbar : Herkunft.Unbekannt;
            Vorgehen = objtyp == Objekttyp.Datei ? Vorgehen.Zwang : Vorgehen.Unbekannt;
            Objekttyp = objtyp;
            Benutzerdefiniert = true;
            X64 = x64;

            DefReg();
        }

    	# endregion


        # region "Attribute"

        public string AbsoluterPfadIntern { get; set; }

        public string UeberOrdnerPfad { get; private set;  }

        public string Name { get; private set; }

        public bool Benutzerdefiniert { get; set; }

        public bool X64 { get; set; }

        public Version Version { get; private set; }

        public Objekt UeberOrdner { get; private set; }

        public Dateiebene Dateiebene { get; private set; }

        public Herkunft Herkunft { get; private set; }

        public Vorgehen Vorgehen { get; private set; }

        public Objekttyp Objekttyp { get; private set; }

        /// <summary>
        /// Getter that ensures existence: Kingnotes roots and objects with an unknown policy just
        /// return the stored path.
        /// </summary>
        public string AbsoluterPfad
        {
            get
            {
                if (Dateiebene == Dateiebene.KingnotesDatRoot || Dateiebene == Dateiebene.KingnotesIniRoot || Vorgehen == Vorgehen.Unbekannt || Herkunft == Herkunft.Unbekannt)
                    return AbsoluterPfadIntern;

                // Evaluating the parent's AbsoluterPfad recurses up the chain, so each ancestor is
                // created before this object; the existence result is discarded.
                if (UeberOrdner != null)
                    ObjektExistiert(UeberOrdner.AbsoluterPfad);

                ObjektErstellen(AbsoluterPfadIntern);
                return AbsoluterPfadIntern;
            }
        }
        # endregion


        # region "Rekursive Gültigkeitsprüfung"

        /// <summary>
        /// Computes the paths and registers non-custom objects in the global list, creating the
        /// list on first use.
        /// </summary>
        private void DefReg()
        {
            ErhaltePfade();

            if (Benutzerdefiniert)
                return;
            
            if (Paths.ListeAllerPaths == null)
                Paths.ListeAllerPaths = new List<Objekt>();
            
            Paths.ListeAllerPaths.Add(this);
        }

        /// <summary>
        /// Recomputes both paths from the current root settings; a child reads its parent's stored
        /// AbsoluterPfadIntern, so a recompute has to reach parents before their children.
        /// </summary>
        public void ErhaltePfade()
        {
            // When the roots could not be determined, registered objects get empty paths rather
            // than paths built on a broken root.
            if (!Benutzerdefiniert && Paths.RootFehler)
            {
                UeberOrdnerPfad = string.Empty;
                AbsoluterPfadIntern = string.Empty;
                return;
            }

            // Without a parent the root comes from Dateiebene; any level not listed leaves
            // UeberOrdnerPfad as it already was.
            if (UeberOrdner == null)
            {
                switch (Dateiebene)
                {
                    case Dateiebene.Wellenexdatei:
                        UeberOrdnerPfad = Paths.WellenexdatRoot;
                        break;
                    case Dateiebene.Firmendatei:
                        UeberOrdnerPfad = Paths.FirmendatenRoot;
                        break;
                    case Dateiebene.Benutzerdatei:
                        UeberOrdnerPfad = Paths.NutzerdatenRoot;
                        break;
                    case Dateiebene.KingnotesIniRoot:
                        UeberOrdnerPfad = Paths.KingnotesIniRootPfad;
                        break;
                    case Dateiebene.KingnotesDatRoot:
                        UeberOrdnerPfad = Paths.KingnotesDatRootPfad;
                        break;
                }
            }
            else
            {
                UeberOrdnerPfad = UeberOrdner != null ? UeberOrdner.AbsoluterPfadIntern : string.Empty;
            }

            AbsoluterPfadIntern = Path.Combine(UeberOrdnerPfad, Name);
        }
        # endregion

        # region Auflisten

        /// <summary>
        /// Rebuilds this object's path under another root: the chain is collected from the topmost
        /// ancestor down and each Name is appended to neuerPfad. Example: a.ini in Config in Daten
        /// with neuerPfad X gives X/Daten/Config/a.ini; with ohnename the own name becomes empty
        /// and the result is X/Daten/Config.
        /// </summary>
        public string AbsoluterPfadMitNeuemRoot(string neuerPfad, bool ohnename = false)
        {
            Objekt ueberordner = this;

            var liste = new List<Objekt>();

            do
            {
                liste.Insert(0, ueberordner);
                ueberordner = ueberordner.UeberOrdner;

            } while (ueberordner != null);

            var ergebnis = liste.Aggregate(neuerPfad, (akt, obj) => Path.Combine(akt, (ohnename && obj == this ? string.Empty : obj.Name)));

            return ergebnis;
        }

        /// <summary>
        /// Lists the folder's direct content as ad-hoc objects, subfolders first and then files; a
        /// file returns null and the folder must exist on disk.
        /// </summary>
        public List<Objekt> OrdnerInhaltAlsObjektliste()
        {
            var liste = new List<Objekt>();

            if (Objekttyp == Objekttyp.Datei)
                return null;

            var ordnerliste = Directory.GetDirectories(AbsoluterPfadIntern).ToList();

            // FileInfo also serves for folder paths here: Name gives the last segment and
            // Directory gives the containing folder.
            foreach (var finfo in ordnerliste.Select(ordner => new FileInfo(ordner)))
            {
                var ordnername = finfo.Name;
                var ordnerpfad = finfo.Directory == null ? string.Empty : finfo.Directory.FullName;

                if (string.IsNullOrEmpty(ordnername) || string.IsNullOrEmpty(ordnerpfad))
                    continue;

                liste.Add(new Objekt(ordnername, ordnerpfad, Objekttyp.Ordner, false));
            }

            var dateiliste = Directory.GetFiles(AbsoluterPfadIntern).ToList();
            foreach (var finfo in dateiliste.Select(datei => new FileInfo(datei)))
            {
                var dateiname = finfo.Name;
                var dateipfad = finfo.Directory == null ? string.Empty : finfo.Directory.FullName;

                if (string.IsNullOrEmpty(dateiname) || string.IsNullOrEmpty(dateipfad))
                    continue;

                liste.Add(new Objekt(dateiname, dateipfad, Objekttyp.Datei, false));
            }

            return liste;
        }
        
        # endregion

        /// <summary>
        /// Changes only the policy; the paths stay as computed, but later AbsoluterPfad reads and
        /// Erstellen follow the new values.
        /// </summary>
        public void SetzeHerkunftVorgehen(Herkunft herkunft, Vorgehen vorgehen)
        {
            Herkunft = herkunft;
            Vorgehen = vorgehen;
        }

        # region "Objektfunktionen"

        public bool Existiert()
        {
            return ObjektExistiert(AbsoluterPfadIntern);
        }

        public bool Loeschen()
        {
            return ObjektLoeschen(AbsoluterPfadIntern);
        }

        public bool Kopieren(string ziel, bool ueberschreiben = true)
        {
            return ObjektKopieren(AbsoluterPfadIntern, ziel, ueberschreiben);
        }

        public bool Erstellen()
        {
            return ObjektErstellen(AbsoluterPfadIntern);
        }

        # endregion


        # region "Ebene 0"

        private bool ObjektKopieren(string quelle, string ziel, bool ueberschreiben = true)
        {
            switch (Objekttyp)
            {
                case Objekttyp.Ordner:
                    return Paths.OrdnerKopieren(quelle, ziel, ueberschreiben);
                case Objekttyp.Datei:
                    return Paths.DateiKopieren(quelle, ziel, ueberschreiben);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Any exception from the check counts as not existing, as does an unknown Objekttyp.
        /// </summary>
        private bool ObjektExistiert(string pfad)
        {

            try
            {
				switch (Objekttyp)
				{
					case Objekttyp.Ordner:
						return Directory.Exists(pfad);
					case Objekttyp.Datei:
						return File.Exists(pfad);
					default:
						return false;
				}
			}
			catch 
			{
				return false;
			}
		}

        private bool ObjektLoeschen(string pfad)
        {
            switch (Objekttyp)
            {
                case Objekttyp.Ordner:
                    return Paths.OrdnerLoeschen(pfad, false);
                case Objekttyp.Datei:
                    return Paths.DateiLoeschen(pfad);
                default:
                    return false;
            }
        }
        # endregion


        # region "Ebene 1"

        /// <summary>
        /// Creation is refused when the policy is unknown or the object is 64-bit only and the
        /// process is not; Zwang means an existing file is overwritten.
        /// </summary>
        private bool ObjektErstellen(string pfad)
        {
            if (Vorgehen == Vorgehen.Unbekannt || (X64 && !CommonCode.Is64Bit))
                return false;

            switch (Herkunft)
            {
                case Herkunft.Zeugbar:
                    return ObjektZeugen(pfad, Vorgehen == Vorgehen.Zwang);
                case Herkunft.Ladbar:
                    return ObjektLaden(Vorgehen == Vorgehen.Zwang);
                // Objects marked Muss are never created here, so the call reports false.
                case Herkunft.Muss:
                    return false;
                default:
                    return false;
            }
        }

        # endregion


        # region "Ebene 2"

        private bool ObjektZeugen(string pfad, bool ueberschreiben)
        {
            switch (Objekttyp)
            {
                case Objekttyp.Ordner:
                    return Paths.OrdnerErstellen(pfad);
                case Objekttyp.Datei:
                    return Paths.DateiErstellen(pfad, ueberschreiben);
                default:
                    return false;
            }
        }
       
        private bool ObjektLaden(bool ueberschreiben)
        {
            switch (Objekttyp)
            {
                case Objekttyp.Ordner:
                    return ObjektDownload(ueberschreiben);

                case Objekttyp.Datei:
                    return ObjektDownload(ueberschreiben);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Loads the object from a zip: an existing object is kept unless ueberschreiben, in which
        /// case it is deleted first and a failed delete aborts.
        /// </summary>
        private bool ObjektDownload(bool ueberschreiben)
        {
            var erfolg = true;

            if (Existiert() && !ueberschreiben)
                return true;

            if (ueberschreiben && !Loeschen())
				return false;

			// The zip carries the object's name with a .zip extension, e.g. daten.ini becomes
			// daten.zip in the temp folder, and the unpacked entry is expected at entzippt/Name.
			var zipDatei = new Objekt(Path.ChangeExtension(Name, ".zip"), Paths.TempOrdner.AbsoluterPfad, Objekttyp.Datei, X64);
            var entzippterOrdner = new Objekt("entzippt", Paths.TempOrdner.AbsoluterPfad, Objekttyp.Ordner);
            var tempObjekt = new Objekt(Name, entzippterOrdner, Objekttyp);

			// The extraction folder is emptied and recreated so that leftovers from an earlier run
			// cannot be copied as the result.
			if (!entzippterOrdner.Loeschen())
                erfolg = false;

			if (erfolg && !entzippterOrdner.Erstellen())
                erfolg = false;

			// Each step runs only while all earlier ones succeeded: download, unpack, check the
			// extracted entry, copy it to the target.
			if (erfolg && !Paths.DateiStandardWebClientDownload(zipDatei.Name, zipDatei.AbsoluterPfadIntern, zipDatei.X64))
				erfolg = false;

			if (erfolg && !Paths.DateiEntpacken(zipDatei.AbsoluterPfadIntern, entzippterOrdner.AbsoluterPfadIntern))
                erfolg = false;

			if (erfolg && !tempObjekt.Existiert())
				erfolg = false;

			 if (erfolg && !tempObjekt.Kopieren(AbsoluterPfadIntern, ueberschreiben))
                erfolg = false;

			// Cleanup of the zip and the extraction folder runs whatever the outcome, and the
			// result also requires the target to exist afterwards.
			zipDatei.Loeschen();
			entzippterOrdner.Loeschen();

			return erfolg && Existiert();
		}
        # endregion
    }
}
