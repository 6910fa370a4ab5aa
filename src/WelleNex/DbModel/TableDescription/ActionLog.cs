/*
 * Models one action-log record that ties a source document and a target document, each stored as
 * one of six kind-specific integer IDs, to a task number and a time, with an optional
 * product-movement link. Every ID setter raises OnPropertyChanged only when the value changes, and
 * a matching read-only property resolves each ID against the shared in-memory StaticTables
 * collections. CreateLog and SetzeZielDokument pick the right ID field from the runtime type of a
 * Dokument, while QuellDokument and ZielDokument turn the stored IDs back into a Dokument. Refresh
 * reloads this instance's values from the store through DAL.ActionLog.GetOne, and RefreshAll
 * reloads the whole shared Actionlog table.
 */
using System;
using System.ComponentModel;
using System.Linq;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class ActionLog : DbModelBase, ICloneable
    {
        /// <summary>
        /// Members are stored as plain numbers in Task; CreateLog casts the chosen member, so
        /// ActionLogTask.Email is saved as 3.
        /// </summary>
        public enum ActionLogTask
        {
            Undefined = 0,
            Print = 1,
            Copy = 2,
            Email = 3
        }

        #region Fields

        /// <summary>
        /// Nullable so a record can exist without a time; Check fills it with the current local
        /// time when it is still null.
        /// </summary>
        private DateTime? _actionTime;
        /// <summary>
        /// Set only through the ID_ProductMovement property; neither CreateLog nor
        /// SetzeZielDokument assigns it.
        /// </summary>
        private int _idProductMovement;
        /// <summary>
        /// Every ID field starts at 0, and the lookup properties treat 0 or any negative value as
        /// no link, so an unset ID resolves to null.
        /// </summary>
        private int _sourceIdDokumentAngebot;
        private int _sourceIdDokumentAuftrag;
        private int _sourceIdDokumentBestellung;
        private int _sourceIdDokumentGutschrift;
        private int _sourceIdDokumentLieferschein;
        private int _sourceIdDokumentRechnung;
        /// <summary>
        /// CreateLog sets at most one source ID and at most one target ID, leaving all the others
        /// at 0.
        /// </summary>
        private int _targetIdDokumentAngebot;
        private int _targetIdDokumentAuftrag;
        private int _targetIdDokumentBestellung;
        private int _targetIdDokumentGutschrift;
        private int _targetIdDokumentLieferschein;
        private int _targetIdDokumentRechnung;
        /// <summary>
        /// Holds the numeric value of an ActionLogTask member; as a plain int it accepts numbers
        /// outside the enum without complaint.
        /// </summary>
        private int _task;

        #endregion Fields

        #region Properties

        [DisplayName("Source_ID_DokumentGutschrift")]
        public int Source_ID_DokumentGutschrift
        {
            get { return _sourceIdDokumentGutschrift; }
            set
            {
                // Comparing first keeps OnPropertyChanged from firing when the same value is
                // assigned again; every ID setter in this class follows the same pattern.
                if (_sourceIdDokumentGutschrift != value)
                {
                    _sourceIdDokumentGutschrift = value;
                    OnPropertyChanged("Source_ID_DokumentGutschrift");
                }
            }
        }

        [DisplayName("Source_DokumentGutschrift")]
        public DokumentGutschrift Source_DokumentGutschrift
        {
            get
            {
                // The ID > 0 test sits inside the predicate, so with ID 0 no element matches and
                // the result is null, yet the whole collection is still scanned. Each read runs a
                // fresh linear search; nothing is cached.
                return
                    StaticTables.Gutschriften.Collection.FirstOrDefault(
                        x => Source_ID_DokumentGutschrift > 0 && x.ID == Source_ID_DokumentGutschrift);
            }
        }

        [DisplayName("ActionTime")]
        public DateTime? ActionTime
        {
            get { return _actionTime; }
            set
            {
                // Nullable comparison: null to null counts as equal, so clearing an already empty
                // time raises no notification.
                if (_actionTime != value)
                {
                    _actionTime = value;
                    OnPropertyChanged("ActionTime");
                }
            }
        }

        [DisplayName("Target_ID_DokumentRechnung")]
        public int Target_ID_DokumentRechnung
        {
            get { return _targetIdDokumentRechnung; }
            set
            {
                if (_targetIdDokumentRechnung != value)
                {
                    _targetIdDokumentRechnung = value;
                    OnPropertyChanged("Target_ID_DokumentRechnung");
                }
            }
        }

        [DisplayName("Target_DokumentRechnung")]
        public DokumentRechnung Target_DokumentRechnung
        {
            get
            {
                return
                    StaticTables.Rechnungen.Collection.FirstOrDefault(
                        x => Target_ID_DokumentRechnung > 0 && x.ID == Target_ID_DokumentRechnung);
            }
        }

        /// <summary>
        /// Any int is accepted; the value is not checked against ActionLogTask.
        /// </summary>
        [DisplayName("Task")]
        public int Task
        {
            get { return _task; }
            set
            {
                if (_task != value)
                {
                    _task = value;
                    OnPropertyChanged("Task");
                }
            }
        }

        [DisplayName("Target_ID_DokumentLieferschein")]
        public int Target_ID_DokumentLieferschein
        {
            get { return _targetIdDokumentLieferschein; }
            set
            {
                if (_targetIdDokumentLieferschein != value)
                {
                    _targetIdDokumentLieferschein = value;
                    OnPropertyChanged("Target_ID_DokumentLieferschein");
                }
            }
        }

        [DisplayName("Target_DokumentLieferschein")]
        public DokumentLieferschein Target_DokumentLieferschein
        {
            get
            {
                // Lieferscheine backs both this target lookup and Source_DokumentLieferschein, so
                // the same document can appear on both sides.
                return
                    StaticTables.Lieferscheine.Collection.FirstOrDefault(
                        x => Target_ID_DokumentLieferschein > 0 && x.ID == Target_ID_DokumentLieferschein);
            }
        }

        [DisplayName("Source_ID_DokumentAuftrag")]
        public int Source_ID_DokumentAuftrag
        {
            get { return _sourceIdDokumentAuftrag; }
            set
            {
                if (_sourceIdDokumentAuftrag != value)
                {
                    _sourceIdDokumentAuftrag = value;
                    OnPropertyChanged("Source_ID_DokumentAuftrag");
                }
            }
        }

        [DisplayName("Source_DokumentAuftrag")]
        public DokumentAuftrag Source_DokumentAuftrag
        {
            get
            {
                return
                    StaticTables.Auftraege.Collection.FirstOrDefault(
                        x => Source_ID_DokumentAuftrag > 0 && x.ID == Source_ID_DokumentAuftrag);
            }
        }

        [DisplayName("Target_ID_DokumentBestellung")]
        public int Target_ID_DokumentBestellung
        {
            get { return _targetIdDokumentBestellung; }
            set
            {
                if (_targetIdDokumentBestellung != value)
                {
                    _targetIdDokumentBestellung = value;
                    OnPropertyChanged("Target_ID_DokumentBestellung");
                }
            }
        }

        [DisplayName("Target_DokumentBestellung")]
        public DokumentBestellung Target_DokumentBestellung
        {
            get
            {
                return
                    StaticTables.Bestellungen.Collection.FirstOrDefault(
                        x => Target_ID_DokumentBestellung > 0 && x.ID == Target_ID_DokumentBestellung);
            }
        }

        [DisplayName("Source_ID_DokumentLieferschein")]
        public int Source_ID_DokumentLieferschein
        {
            get { return _sourceIdDokumentLieferschein; }
            set
            {
                if (_sourceIdDokumentLieferschein != value)
                {
                    _sourceIdDokumentLieferschein = value;
                    OnPropertyChanged("Source_ID_DokumentLieferschein");
                }
            }
        }

        [DisplayName("Source_DokumentLieferschein")]
        public DokumentLieferschein Source_DokumentLieferschein
        {
            get
            {
                return
                    StaticTables.Lieferscheine.Collection.FirstOrDefault(
                        x => Source_ID_DokumentLieferschein > 0 && x.ID == Source_ID_DokumentLieferschein);
            }
        }

        [DisplayName("Source_ID_DokumentRechnung")]
        public int Source_ID_DokumentRechnung
        {
            get { return _sourceIdDokumentRechnung; }
            set
            {
                if (_sourceIdDokumentRechnung != value)
                {
                    _sourceIdDokumentRechnung = value;
                    OnPropertyChanged("Source_ID_DokumentRechnung");
                }
            }
        }

        [DisplayName("Source_DokumentRechnung")]
        public DokumentRechnung Source_DokumentRechnung
        {
            get
            {
                return
                    StaticTables.Rechnungen.Collection.FirstOrDefault(
                        x => Source_ID_DokumentRechnung > 0 && x.ID == Source_ID_DokumentRechnung);
            }
        }

        [DisplayName("Source_ID_DokumentAngebot")]
        public int Source_ID_DokumentAngebot
        {
            get { return _sourceIdDokumentAngebot; }
            set
            {
                if (_sourceIdDokumentAngebot != value)
                {
                    _sourceIdDokumentAngebot = value;
                    OnPropertyChanged("Source_ID_DokumentAngebot");
                }
            }
        }

        [DisplayName("Source_DokumentAngebot")]
        public DokumentAngebot Source_DokumentAngebot
        {
            get
            {
                // Same lookup rule as the other links: a non-positive ID yields null.
                return StaticTables.Angebote.Collection.FirstOrDefault(x => Source_ID_DokumentAngebot > 0 && x.ID == Source_ID_DokumentAngebot);
            }
        }

        [DisplayName("Target_ID_DokumentAngebot")]
        public int Target_ID_DokumentAngebot
        {
            get { return _targetIdDokumentAngebot; }
            set
            {
                if (_targetIdDokumentAngebot != value)
                {
                    _targetIdDokumentAngebot = value;
                    OnPropertyChanged("Target_ID_DokumentAngebot");
                }
            }
        }

        [DisplayName("Target_DokumentAngebot")]
        public DokumentAngebot Target_DokumentAngebot
        {
            get
            {
                return StaticTables.Angebote.Collection.FirstOrDefault(x => Target_ID_DokumentAngebot > 0 && x.ID == Target_ID_DokumentAngebot);
            }
        }

        [DisplayName("ID_ProductMovement")]
        public int ID_ProductMovement
        {
            get { return _idProductMovement; }
            set
            {
                if (_idProductMovement != value)
                {
                    _idProductMovement = value;
                    OnPropertyChanged("ID_ProductMovement");
                }
            }
        }

        /// <summary>
        /// Returns a single ProductMovement or null, resolved from ID_ProductMovement with the same
        /// positive-ID rule as the document links.
        /// </summary>
        [DisplayName("ProductMovements")]
        public ProductMovement ProductMovements
        {
            get
            {
                return
                    StaticTables.ProductMovements.Collection.FirstOrDefault(
                        x => ID_ProductMovement > 0 && x.ID == ID_ProductMovement);
            }
        }

        [DisplayName("Target_ID_DokumentAuftrag")]
        public int Target_ID_DokumentAuftrag
        {
            get { return _targetIdDokumentAuftrag; }
            set
            {
                if (_targetIdDokumentAuftrag != value)
                {
                    _targetIdDokumentAuftrag = value;
                    OnPropertyChanged("Target_ID_DokumentAuftrag");
                }
            }
        }

        [DisplayName("Target_DokumentAuftrag")]
        public DokumentAuftrag Target_DokumentAuftrag
        {
            get
            {
                return
                    StaticTables.Auftraege.Collection.FirstOrDefault(
                        x => Target_ID_DokumentAuftrag > 0 && x.ID == Target_ID_DokumentAuftrag);
            }
        }

        [DisplayName("Source_ID_DokumentBestellung")]
        public int Source_ID_DokumentBestellung
        {
            get { return _sourceIdDokumentBestellung; }
            set
            {
                if (_sourceIdDokumentBestellung != value)
                {
                    _sourceIdDokumentBestellung = value;
                    OnPropertyChanged("Source_ID_DokumentBestellung");
                }
            }
        }

        [DisplayName("Source_DokumentBestellung")]
        public DokumentBestellung Source_DokumentBestellung
        {
            get
            {
                return
                    StaticTables.Bestellungen.Collection.FirstOrDefault(
                        x => Source_ID_DokumentBestellung > 0 && x.ID == Source_ID_DokumentBestellung);
            }
        }

        [DisplayName("Target_ID_DokumentGutschrift")]
        public int Target_ID_DokumentGutschrift
        {
            get { return _targetIdDokumentGutschrift; }
            set
            {
                if (_targetIdDokumentGutschrift != value)
                {
                    _targetIdDokumentGutschrift = value;
                    OnPropertyChanged("Target_ID_DokumentGutschrift");
                }
            }
        }

        [DisplayName("Target_DokumentGutschrift")]
        public DokumentGutschrift Target_DokumentGutschrift
        {
            get
            {
                return
                    StaticTables.Gutschriften.Collection.FirstOrDefault(
                        x => Target_ID_DokumentGutschrift > 0 && x.ID == Target_ID_DokumentGutschrift);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Shallow copy; all fields declared here are value types, so the copy's IDs, task and time
        /// change independently of the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Builds a new, unsaved log stamped with the current local time and the task number, then
        /// records the source and target IDs according to each document's runtime type.
        /// </summary>
        public static ActionLog CreateLog(Dokument sourceDokument, Dokument targetDokument, ActionLogTask task)
        {
            var log = new ActionLog { Task = (int)task, ActionTime = DateTime.Now };

            // Only the first type test that matches sets an ID. A null sourceDokument, or one of a
            // type not listed, fails every test, so no source ID is set and the log is still
            // returned.
            if (sourceDokument is DokumentRechnung)
            {
                log.Source_ID_DokumentRechnung = sourceDokument.ID;
            }
            else
                if (sourceDokument is DokumentAngebot)
                {
                    log.Source_ID_DokumentAngebot = sourceDokument.ID;
                }
                else
                    if (sourceDokument is DokumentBestellung)
                    {
                        log.Source_ID_DokumentBestellung = sourceDokument.ID;
                    }
                    else
                        if (sourceDokument is DokumentGutschrift)
                        {
                            log.Source_ID_DokumentGutschrift = sourceDokument.ID;
                        }
                        else
                            if (sourceDokument is DokumentLieferschein)
                            {
                                log.Source_ID_DokumentLieferschein = sourceDokument.ID;
                            }
                            else
                                if (sourceDokument is DokumentAuftrag)
                                {
                                    log.Source_ID_DokumentAuftrag = sourceDokument.ID;
                                }


            // The target side repeats the same chain; for example a DokumentLieferschein with ID
            // 12 ends with Target_ID_DokumentLieferschein = 12 and every other target ID at 0.
            if (targetDokument is DokumentRechnung)
            {
                log.Target_ID_DokumentRechnung = targetDokument.ID;
            }
            else
                if (targetDokument is DokumentAngebot)
                {
                    log.Target_ID_DokumentAngebot = targetDokument.ID;
                }
                else
                    if (targetDokument is DokumentBestellung)
                    {
                        log.Target_ID_DokumentBestellung = targetDokument.ID;
                    }
                    else
                        if (targetDokument is DokumentGutschrift)
                        {
                            log.Target_ID_DokumentGutschrift = targetDokument.ID;
                        }
                        else
                            if (targetDokument is DokumentLieferschein)
                            {
                                log.Target_ID_DokumentLieferschein = targetDokument.ID;
                            }
                            else
                                if (targetDokument is DokumentAuftrag)
                                {
                                    log.Target_ID_DokumentAuftrag = targetDokument.ID;
                                }

            return log;
        }


        /// <summary>
        /// Sets the target ID on an existing log using the same type order as CreateLog, returning
        /// right after the first match. Target IDs set earlier for other document kinds are left as
        /// they are, and a null or unlisted document changes nothing.
        /// </summary>
        public static void SetzeZielDokument(ActionLog log, Dokument targetDokument)
        {
            if (targetDokument is DokumentRechnung)
            {
                log.Target_ID_DokumentRechnung = targetDokument.ID;
                return;
            }

            if (targetDokument is DokumentAngebot)
            {
                log.Target_ID_DokumentAngebot = targetDokument.ID;
                return;
            }

            if (targetDokument is DokumentBestellung)
            {
                log.Target_ID_DokumentBestellung = targetDokument.ID;
                return;
            }

            if (targetDokument is DokumentGutschrift)
            {
                log.Target_ID_DokumentGutschrift = targetDokument.ID;
                return;
            }

            if (targetDokument is DokumentLieferschein)
            {
                log.Target_ID_DokumentLieferschein = targetDokument.ID;
                return;
            }

            if (targetDokument is DokumentAuftrag)
            {
                log.Target_ID_DokumentAuftrag = targetDokument.ID;
                return;
            }
        }



        /// <summary>
        /// Resolves the source side by testing the lookups in a fixed order: Angebot, Auftrag,
        /// Bestellung, Gutschrift, Lieferschein, Rechnung. If several source IDs resolve, the
        /// earliest in this order wins; with Source_ID_DokumentAuftrag 5 and
        /// Source_ID_DokumentRechnung 7 both found, the Auftrag is returned. Returns null when no
        /// ID resolves, including IDs that point to documents missing from the shared collections.
        /// </summary>
        public Dokument QuellDokument
        {
            get
            {
                // The null test and the return each evaluate the lookup property, so a match scans
                // its collection twice.
                if (Source_DokumentAngebot != null)
                {
                    return Source_DokumentAngebot;
                }

                if (Source_DokumentAuftrag != null)
                {
                    return Source_DokumentAuftrag;
                }

                if (Source_DokumentBestellung != null)
                {
                    return Source_DokumentBestellung;
                }

                if (Source_DokumentGutschrift != null)
                {
                    return Source_DokumentGutschrift;
                }

                if (Source_DokumentLieferschein != null)
                {
                    return Source_DokumentLieferschein;
                }

                if (Source_DokumentRechnung != null)
                {
                    return Source_DokumentRechnung;
                }

                return null;
            }
        }

        /// <summary>
        /// Mirror of QuellDokument for the target IDs, with the same test order and the same null
        /// result when nothing resolves.
        /// </summary>
        public Dokument ZielDokument
        {
            get
            {
                if (Target_DokumentAngebot != null)
                {
                    return Target_DokumentAngebot;
                }

                if (Target_DokumentAuftrag != null)
                {
                    return Target_DokumentAuftrag;
                }

                if (Target_DokumentBestellung != null)
                {
                    return Target_DokumentBestellung;
                }

                if (Target_DokumentGutschrift != null)
                {
                    return Target_DokumentGutschrift;
                }

                if (Target_DokumentLieferschein != null)
                {
                    return Target_DokumentLieferschein;
                }

                if (Target_DokumentRechnung != null)
                {
                    return Target_DokumentRechnung;
                }

                return null;
            }
        }

        /// <summary>
        /// Every access calls DAL.ActionLog.GetOne with this record's ID again; nothing is kept
        /// between reads.
        /// </summary>
        private ActionLog AktionsLog
        {
            get { return DAL.ActionLog.GetOne(ID); }
        }


        /// <summary>
        /// Copies the stored values of this record onto this instance by reflection. Returns false
        /// and leaves the instance unchanged when GetOne finds nothing for ID, and true after
        /// copying.
        /// </summary>
        public override bool Refresh()
        {
            if (AktionsLog != null)
            {
                // Public properties, inherited ones included, qualify only when they have both
                // getter and setter and a type DalBase.IsDataBaseSupportedType accepts; the
                // get-only lookups, QuellDokument and ZielDokument are skipped for lack of a
                // setter.
                var rdn = AktionsLog.GetType().GetProperties().Where(
                        x =>
                            x.CanRead && x.CanWrite &&
                            DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var p in rdn)
                {
                    // AktionsLog is read anew in each pass, so each copied property makes its own
                    // GetOne call. For the properties of this class the setters raise
                    // OnPropertyChanged only where the stored value differs.
                    p.SetValue(this, p.GetValue(AktionsLog));
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Reloads the whole shared Actionlog table with RefreshArt.Standard and passes on its
        /// result; this instance is not updated directly.
        /// </summary>
        public override bool RefreshAll()
        {
            return StaticTables.Actionlog.Refresh(RefreshArt.Standard);
        }

        /// <summary>
        /// Fills a missing ActionTime with the current local time; an existing time is kept.
        /// </summary>
        public void Check()
        {
            if (ActionTime == null)
            {
                ActionTime = DateTime.Now;
            }
        }

        #endregion Methods
    }
}
