/*
 * Turns cash-register events into journal entries and hands each one to the thread pool, so the
 * caller never waits for the write. Each class is bound at construction to one record (a booking,
 * position, cash movement, day, credit or employee) and to the acting employee, and nothing is
 * logged until one of its Add or Edit methods runs. Each method builds a Kassenjournal from the
 * record's ID, a LogArt naming the record kind, a LogTat action, an optional detail, the
 * employee's ID and full name and free info text, then queues it for
 * RegKasseLogger.GeThreadeteMethode. The thread pool does not promise an order, so two entries
 * queued close together may be processed in either order.
 */
using System;
using System.Threading;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.Kasse
{
	/// <summary>
	/// Logs actions on a cash booking, using the booking's ID as the entry's subject and Buchung as
	/// its kind.
	/// </summary>
	public class LoggerBuchung
    {
        private Kassenbuchung Kabu { get; set; }

        private Employee Mitarbeiter { get; set; }

        /// <summary>
        /// Both references are only stored here; they are read when a log method runs, so later
        /// changes to their IDs or names show up in entries written afterwards.
        /// </summary>
        public LoggerBuchung(Kassenbuchung kabu, Employee employee)
        {
            Kabu = kabu;
            Mitarbeiter = employee;
        }

        public void Add()
        {
            // A plain Add has no detail, so the detail and info slots are empty strings.
            Kassenjournal oKassenjournal = new Kassenjournal(Kabu.ID, Convert.ToString(RegKasseLogger.LogArt.Buchung), Convert.ToString(RegKasseLogger.LogTat.Add), string.Empty, Mitarbeiter.ID, Mitarbeiter.VollerName, string.Empty);

            // Queued rather than written inline, so the UI thread is not held up by the journal
            // write.
            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }

        public void Del(RegKasseLogger.LogTatDetail detail)
        {
            // LogTatDetail.Keine is stored as an empty detail, and any other value as its enum
            // name. The same mapping is used throughout.
            Kassenjournal oKassenjournal = new Kassenjournal(Kabu.ID, Convert.ToString(RegKasseLogger.LogArt.Buchung), Convert.ToString(RegKasseLogger.LogTat.Del), detail == RegKasseLogger.LogTatDetail.Keine ? string.Empty : Convert.ToString(detail), Mitarbeiter.ID, Mitarbeiter.VollerName, string.Empty);

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }

        /// <summary>
        /// Records a change on the booking that can point at one customer or article as a
        /// sub-element, using the longer Kassenjournal constructor that has sub-element slots.
        /// </summary>
        public void Edit(RegKasseLogger.LogTatDetail detail, WelleNex.DbModel.TableDescription.KassenbuchungPosition artikel, RegKasseKunde kunde, RegKasseLogger.LogTat subelementtat, string info = "")
        {
            // -1 stays as the sub-element ID when neither a customer nor an article is given.
            int iId = -1;

            if (kunde != null || artikel != null)
            {
                if (kunde != null)
                {
                    iId = kunde.Id;
                }

                // Checked after the customer, so if both are passed the article's ID wins. For
                // example, kunde.Id 7 and artikel.ID 12 store 12.
                if (artikel != null)
                {
                    iId = artikel.ID;
                }
            }

            // The sub-element kind is filled only when the detail is Artikel or Kunde. For any
            // other detail it is empty, even when an ID was taken above.
            string strSubelement = detail == RegKasseLogger.LogTatDetail.Artikel ? Convert.ToString(RegKasseLogger.LogArt.Artikel) : detail == RegKasseLogger.LogTatDetail.Kunde ? Convert.ToString(RegKasseLogger.LogArt.Kunde) : string.Empty;
            // The sub-element action follows the same rule, so subelementtat is ignored unless the
            // detail is Artikel or Kunde.
            string strSubelementtat = detail == RegKasseLogger.LogTatDetail.Artikel || detail == RegKasseLogger.LogTatDetail.Kunde ? Convert.ToString(subelementtat) : string.Empty;

            // The empty string before the employee ID fills the sub-element detail slot.
            Kassenjournal oKassenjournal = new Kassenjournal(Kabu.ID, Convert.ToString(RegKasseLogger.LogArt.Buchung), Convert.ToString(RegKasseLogger.LogTat.Edit), detail == RegKasseLogger.LogTatDetail.Keine ? string.Empty : Convert.ToString(detail), iId, strSubelement, strSubelementtat, string.Empty, Mitarbeiter.ID, Mitarbeiter.VollerName, info);

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }

        public void Edit(RegKasseLogger.LogTatDetail detail, string info = "")
        {
            Kassenjournal oKassenjournal = new Kassenjournal(Kabu.ID, Convert.ToString(RegKasseLogger.LogArt.Buchung), Convert.ToString(RegKasseLogger.LogTat.Edit), detail == RegKasseLogger.LogTatDetail.Keine ? string.Empty : Convert.ToString(detail), Mitarbeiter.ID, Mitarbeiter.VollerName, info);

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }

    }

    /// <summary>
    /// Logs edits of a single booking position, recorded as the Artikel kind under the position's
    /// own ID.
    /// </summary>
    public class LoggerPosition
    {
        private WelleNex.DbModel.TableDescription.KassenbuchungPosition KabuPos { get; set; }

        private Employee Mitarbeiter { get; set; }

        public LoggerPosition(WelleNex.DbModel.TableDescription.KassenbuchungPosition position, Employee employee)
        {
            KabuPos = position;
            Mitarbeiter = employee;
        }

        public void Edit(RegKasseLogger.LogTatDetail detail, string info = "")
        {
            Kassenjournal oKassenjournal = new Kassenjournal(KabuPos.ID, Convert.ToString(RegKasseLogger.LogArt.Artikel), Convert.ToString(RegKasseLogger.LogTat.Edit), detail == RegKasseLogger.LogTatDetail.Keine ? string.Empty : Convert.ToString(detail), Mitarbeiter.ID, Mitarbeiter.VollerName, info);

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }
    }

    /// <summary>
    /// Logs cash movements (Kassenbewegung) under the Beleg kind.
    /// </summary>
    public class LoggerBewegung
    {
        private Kassenbewegung Kabe { get; set; }

        private Employee Mitarbeiter { get; set; }

        public LoggerBewegung(Kassenbewegung kabe, Employee employee)
        {
            Kabe = kabe;
            Mitarbeiter = employee;
        }

        public void Add(RegKasseLogger.LogTatDetail detail)
        {
            Kassenjournal oKassenjournal = new Kassenjournal(Kabe.ID, Convert.ToString(RegKasseLogger.LogArt.Beleg), Convert.ToString(RegKasseLogger.LogTat.Add), detail == RegKasseLogger.LogTatDetail.Keine ? string.Empty : Convert.ToString(detail), Mitarbeiter.ID, Mitarbeiter.VollerName, string.Empty);

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }

        /// <summary>
        /// Records a link between the movement and an invoice document.
        /// </summary>
        public void Add(RegKasseLogger.LogTatDetail detail, WelleNex.DbModel.TableDescription.DokumentRechnung rechnung, RegKasseLogger.LogTatDetail subelementtatdetail, decimal? betrag)
        {
            // "c" formats the amount as currency in the current culture. A null amount leaves the
            // info empty.
            string strInfo = betrag != null
                                  ? $"{betrag:c}"
                                  : string.Empty;
            // Although the method is Add, the main action stored is Edit, and the invoice is the
            // sub-element with kind DokumentRechnung and action Edit. Unlike the main detail,
            // subelementtatdetail is not mapped from Keine to empty, so Keine is stored as its
            // name.
            Kassenjournal oKassenjournal = new Kassenjournal(Kabe.ID, Convert.ToString(RegKasseLogger.LogArt.Beleg), Convert.ToString(RegKasseLogger.LogTat.Edit), detail == RegKasseLogger.LogTatDetail.Keine ? string.Empty : Convert.ToString(detail), rechnung.ID, Convert.ToString(RegKasseLogger.LogArt.DokumentRechnung), Convert.ToString(RegKasseLogger.LogTat.Edit), Convert.ToString(subelementtatdetail), Mitarbeiter.ID, Mitarbeiter.VollerName, strInfo);

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }
    }

    /// <summary>
    /// Logs edits of an employee. The employee is both the subject of the entry and the one
    /// recorded as acting.
    /// </summary>
    public class LoggerMitarbeiter
    {
        private Employee Mitarbeiter { get; set; }

        public LoggerMitarbeiter(Employee employee)
        {
            Mitarbeiter = employee;
        }

        /// <summary>
        /// Takes the Employee from the settings-side Mitarbeiter through EmployeeZuMitarbeiter.
        /// </summary>
        public LoggerMitarbeiter(WelleNex.Einstellungen.Mitarbeiter mitarbeiter)
        {
            Mitarbeiter = mitarbeiter.EmployeeZuMitarbeiter;
        }

        public void Edit(RegKasseLogger.LogTatDetail detail, string info = "")
        {
            Kassenjournal oKassenjournal = new Kassenjournal(Mitarbeiter.ID, Convert.ToString(RegKasseLogger.LogArt.Mitarbeiter), Convert.ToString(RegKasseLogger.LogTat.Edit), detail == RegKasseLogger.LogTatDetail.Keine ? string.Empty : Convert.ToString(detail), Mitarbeiter.ID, Mitarbeiter.VollerName, info);

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }
    }

    /// <summary>
    /// Logs opening and editing of a cash day (Kassentag) under the Tag kind.
    /// </summary>
    public class LoggerKassentag
    {
        private Kassentag Katag { get; set; }

        private Employee Mitarbeiter { get; set; }

        public LoggerKassentag(Kassentag tag, Employee employee)
        {
            Katag = tag;
            Mitarbeiter = employee;
        }

        public void Add()
        {
            // The info holds the day's date as a short date in the current culture, or is empty
            // when Datum has no value.
            Kassenjournal oKassenjournal = new Kassenjournal(Katag.ID, Convert.ToString(RegKasseLogger.LogArt.Tag), Convert.ToString(RegKasseLogger.LogTat.Add), string.Empty, Mitarbeiter.ID, Mitarbeiter.VollerName, Katag.Datum != null ? Katag.Datum.Value.ToShortDateString() : string.Empty);

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }

        public void Edit(RegKasseLogger.LogTatDetail detail, string info = "")
        {
            Kassenjournal oKassenjournal = new Kassenjournal(Katag.ID, Convert.ToString(RegKasseLogger.LogArt.Tag), Convert.ToString(RegKasseLogger.LogTat.Edit), detail == RegKasseLogger.LogTatDetail.Keine ? string.Empty : Convert.ToString(detail), Mitarbeiter.ID, Mitarbeiter.VollerName, info);

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }
    }

    /// <summary>
    /// Logs credit notes, which are also Kassenbuchung records but are stored under the Gutschrift
    /// kind.
    /// </summary>
    public class LoggerGutschrift
    {
        private Kassenbuchung Gutschrift { get; set; }

        private Employee Mitarbeiter { get; set; }

        public LoggerGutschrift(Kassenbuchung gutschrift, Employee employee)
        {
            Gutschrift = gutschrift;
            Mitarbeiter = employee;
        }

        public void Add()
        {
            Kassenjournal oKassenjournal = new Kassenjournal(Gutschrift.ID, Convert.ToString(RegKasseLogger.LogArt.Gutschrift), Convert.ToString(RegKasseLogger.LogTat.Add), string.Empty, Mitarbeiter.ID, Mitarbeiter.VollerName, string.Empty);

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }

        public void Edit(WelleNex.DbModel.TableDescription.KassenbuchungGutschrift position)
        {
            // Adding a credit position is logged as an Edit of the credit, with the position as a
            // GutschriftPosition sub-element whose action is Add. The info records quantity and
            // currency-formatted sum.
            Kassenjournal oKassenjournal = new Kassenjournal(Gutschrift.ID, Convert.ToString(RegKasseLogger.LogArt.Gutschrift), Convert.ToString(RegKasseLogger.LogTat.Edit), string.Empty, position.ID, Convert.ToString(RegKasseLogger.LogArt.GutschriftPosition), Convert.ToString(RegKasseLogger.LogTat.Add), string.Empty, Mitarbeiter.ID, Mitarbeiter.VollerName, $"Menge: {position.Menge}, Summe: {position.Summe:C}");

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }

        public void Edit()
        {
            // The detail is always GutschriftBar here, and the info holds the credit's gross total
            // formatted as currency.
            Kassenjournal oKassenjournal = new Kassenjournal(Gutschrift.ID, Convert.ToString(RegKasseLogger.LogArt.Gutschrift), Convert.ToString(RegKasseLogger.LogTat.Edit), Convert.ToString(RegKasseLogger.LogTatDetail.GutschriftBar), Mitarbeiter.ID, Mitarbeiter.VollerName, $"{Gutschrift.SummeBrutto:C}");

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }
    }

    /// <summary>
    /// Logs changes to settings, which belong to no single record.
    /// </summary>
    public class LoggerEinstellungen
    {
        private Employee Mitarbeiter { get; set; }

        public LoggerEinstellungen(Employee employee)
        {
            Mitarbeiter = employee;
        }

        public LoggerEinstellungen(WelleNex.Einstellungen.Mitarbeiter mitarbeiter)
        {
            Mitarbeiter = mitarbeiter.EmployeeZuMitarbeiter;
        }

        public void Edit(RegKasseLogger.LogTatDetail detail, string info = "")
        {
            // -1 is passed as the subject ID because there is no record to point to. Only the
            // acting employee identifies the entry.
            Kassenjournal oKassenjournal = new Kassenjournal(-1, Convert.ToString(RegKasseLogger.LogArt.Einstellungen), Convert.ToString(RegKasseLogger.LogTat.Edit), detail == RegKasseLogger.LogTatDetail.Keine ? string.Empty : Convert.ToString(detail), Mitarbeiter.ID, Mitarbeiter.VollerName, info);

            ThreadPool.QueueUserWorkItem(RegKasseLogger.GeThreadeteMethode, oKassenjournal);
        }
    }
}
