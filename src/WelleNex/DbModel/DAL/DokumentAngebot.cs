/*
 * Saves and reads offers in the DokumentAngebot table. The offer row is written on the calling
 * thread, and its positions, action log entries and status records are written by two background
 * workers. Both workers claim the shared BackgroundWorkerHandler slot under one common lock before
 * they start work, so their work runs one after the other. A new offer also moves the offer number
 * counter in Settings forward. A delete removes the document text, marks every position as deleted
 * and still goes through the same write path.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using WelleNex.ExceptionHandler;
using WelleNex.ListViews.Documents;

namespace WelleNex.DbModel.DAL
{
    public static class DokumentAngebot
    {
        //die statische Tabelle enthält alle Informationen zu den Angeboten
        private static readonly DalTable<TableDescription.DokumentAngebot> table
            = new DalTable<TableDescription.DokumentAngebot>("DokumentAngebot");

        /// <summary>
        /// This is the lock object from BackgroundWorkerHandler that every worker here uses, so
        /// only one thread at a time can check that no worker is busy and then claim the slot.
        /// </summary>
        private static readonly object workerStartLock = BackgroundWorkerHandler.StartSperre;

        public static ObservableCollection<TableDescription.DokumentAngebot> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<TableDescription.DokumentAngebot> Get()
        {
            return table.Get();
        }

        /// <summary>
        /// Passes this table's name to the shared document query, which is filtered by customer ID.
        /// </summary>
        public static DataTable GetDataTable(int idCustomers)
        {
            return Dokument.GetDataTable(table.TableName, idCustomers);
        }

        public static TableDescription.DokumentAngebot First(int id)
        {
            var kunden = Get(id);

            TableDescription.DokumentAngebot dt = null;

            if (kunden.Count > 0)
            {
                dt = kunden[0];
            }

            return dt;
        }

        public static ObservableCollection<TableDescription.DokumentAngebot> Get(int id)
        {
            // Reads directly through DalBase instead of table.Get, using a query that matches
            // exactly one ID.
            var query = $"SELECT * FROM {table.TableName} WHERE ID = {id}";

            var items = DalBase.SQL_select<TableDescription.DokumentAngebot>(query);

            return new ObservableCollection<TableDescription.DokumentAngebot>(items);
        }

        public static void Delete(TableDescription.DokumentAngebot angebot)
        {
            angebot._DELETE = true;
            UpdateInsertDelete(angebot);
        }

        public static int UpdateInsertDelete(TableDescription.DokumentAngebot angebot)
        {
            if (angebot == null)
            {
                return 0;
            }

            var isInsert = (angebot.ID == 0);
            var isDelete = angebot._DELETE;

            if (isInsert)
            {
                // A subject that differs from the generated one only causes a warning; the save
                // still goes on.
                if (angebot.Betreff.Value != angebot.CreateBetreff().Value)
                {
                    MessageBox.Show(_Resources.Languages.Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);
                }

                // Every insert moves the stored offer counter forward through Hochzaehlen and
                // writes its SourceString back to Settings.
                var nn = new Hochzaehlen(Settings.Instance.NummerAngebot);
                nn.Increment();
                Settings.Instance.NummerAngebot = nn.SourceString;
            }

            if (isDelete)
            {
                // The document text is removed before the row write, while the offer object still
                // holds the data needed to find it.
                angebot.DeleteDokumentText();
            }


            // tmpId is the result of the row write and becomes the parent key of the positions in
            // the first worker.
            var tmpId = DalBase.UpdateInsertDelete(table.TableName, angebot);
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += (sender, args) =>
            {
                try
                {
                    // The thread polls every 250 ms while it holds the lock until no worker is
                    // active, then claims the slot. This way two workers cannot both see the slot
                    // free and start together.
                    lock (workerStartLock)
                    {
                        while (BackgroundWorkerHandler.IsAnyWorkerActive)
                        {
                            Thread.Sleep(250);
                        }

                        BackgroundWorkerHandler.Activate();
                    }

                    foreach (var position in angebot.Positionen.Where(position => position != null))
                    {
                        ((TableDescription.DokumentAngebotPosition)position).SetDokumentAngebotWithoutPropertyChanging(
                            tmpId);
                        DokumentAngebotPosition.UpdateInsertDelete((TableDescription.DokumentAngebotPosition)position);
                    }

                }
                catch (Exception e)
                {
                    // Exceptions are caught inside DoWork, so RunWorkerCompleted still runs and
                    // frees the slot.
                    Logger.Warning("BGW-TC - DAL.DokumentAngebot " + angebot.Betreff + "Fehler: " + e);
                    Handler.HandleException(e);
                }
            };
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                // Frees the slot after success, early return or a caught exception, so that a
                // waiting worker can start.
                BackgroundWorkerHandler.End();
            };
            backgroundWorker.RunWorkerAsync();

            // The text is saved on the calling thread while the first worker may still be writing
            // positions.
            if (!isDelete)
            {
                angebot.SaveDokumentText();
            }
            var backgroundWorker2 = new BackgroundWorker();
            backgroundWorker2.DoWork += (sender, args) =>
            {
                try
                {
                    lock (workerStartLock)
                    {
                        while (BackgroundWorkerHandler.IsAnyWorkerActive)
                        {
                            Thread.Sleep(250);
                        }

                        BackgroundWorkerHandler.Activate();
                    }

                    // Writes only log entries whose source offer ID matches this offer, and keeps
                    // StaticTables.Actionlog in step with each write.
                    foreach (var dokActionLog in angebot.ActionLog.Where(dokActionLog => dokActionLog != null && dokActionLog.Source_ID_DokumentAngebot == angebot.ID))
                    {
                        ActionLog.UpdateInsertDelete(dokActionLog);
                        var item = dokActionLog;
                        // Saved entries are added to the in-memory table if missing, and deleted
                        // entries are removed from it. Status records below follow the same rule.
                        if (!item._DELETE)
                        {
                            if (
                                !StaticTables.Actionlog.Collection.Contains(item))
                            {
                                StaticTables.Actionlog.Collection.Add(item);
                            }
                        }
                        else
                        {
                            if (
                                StaticTables.Actionlog.Collection.Contains(item))
                            {
                                StaticTables.Actionlog.Collection.Remove(item);
                            }
                        }
                    }

                    foreach (var status in angebot.DokumentStatus.Where(status => status != null))
                    {
                        DatensatzInformation.UpdateInsertDelete(status);
                        var information = status;
                        if (!information._DELETE)
                        {
                            if (
                                !StaticTables.DatensatzInformationen.Collection.Contains(
                                    information))
                            {
                                StaticTables.DatensatzInformationen.Collection.Add(information);
                            }
                        }
                        else
                        {
                            if (
                                StaticTables.DatensatzInformationen.Collection.Contains(
                                    information))
                            {
                                StaticTables.DatensatzInformationen.Collection.Remove(information);
                            }
                        }
                    }

                    // A new offer has no stored version, so there are no old positions to clean
                    // up.
                    if (isInsert)
                    {
                        return;
                    }

                    if (isDelete)
                    {
                        // On delete every position is flagged and written so that the positions
                        // are removed together with the offer.
                        foreach (var position in angebot.Positionen)
                        {
                            position._DELETE = true;
                            DokumentAngebotPosition.UpdateInsertDelete((TableDescription.DokumentAngebotPosition)position);
                        }
                    }

                    // Reloads the stored offer and deletes positions whose IDs no longer appear in
                    // the in-memory list.
                    var alterAngebot = First(angebot.ID);
                    if (alterAngebot == null) return;
                    //Positionen löschen, die es nicht mehr gibt
                    foreach (
                        var altePosition in
                            alterAngebot.Positionen.Where(
                                altePosition => angebot.Positionen.All(neuePosition => neuePosition.ID != altePosition.ID)))
                    {
                        altePosition._DELETE = true;
                        DokumentAngebotPosition.UpdateInsertDelete((TableDescription.DokumentAngebotPosition)altePosition);
                    }
                }
                catch (Exception e)
                {
                    Logger.Warning("BGW-TC - DAL.DokumentAngebot " + angebot.Betreff + "Fehler: " + e);
                    ExceptionHandler.Handler.HandleException(e);
                }
            };
            backgroundWorker2.RunWorkerCompleted += (sender, args) =>
            {
                BackgroundWorkerHandler.End();
            };
            backgroundWorker2.RunWorkerAsync();
            // Returns while both workers may still be running, so positions, log entries and
            // status records may not be written yet.
            return angebot.ID;
        }

        public static TableDescription.DokumentAngebot GetOne(int id)
        {
            var w = table.Get("ID = " + id);
            // Throws if more than one row has this ID, and returns null if none does.
            return w.SingleOrDefault();
        }
    }
}
