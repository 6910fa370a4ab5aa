/*
 * Stores DokumentLieferschein rows and passes each save on to the document's positions, action-log
 * entries and status records. UpdateInsertDelete writes the main row synchronously, then starts
 * one BackgroundWorker that stamps the returned id onto each position and saves it. A second
 * worker saves log and status entries, applies their StaticTables updates on the UI thread through
 * the Dispatcher, and for existing documents flags positions that are no longer present as
 * deleted. Both workers use the shared workerLock and BackgroundWorkerHandler's wait, Activate and
 * End sequence, so each starts only once the handler reports no active worker.
 */
namespace WelleNex.DbModel.DAL
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using global::WelleNex.Common;
    using global::WelleNex.Dokumente;
    using global::WelleNex.DbModel.TableDescription;
    using global::WelleNex.Einstellungen;
    using global::WelleNex.ExceptionHandler;
    using global::WelleNex._Resources.Languages;

    public static class DokumentLieferschein
    {
        /// <summary>
        /// Bound to "DokumentLieferschein"; TableName also feeds the SQL built in Get and the
        /// DalBase write.
        /// </summary>
        private static readonly DalTable<DbModel.TableDescription.DokumentLieferschein> table = new DalTable<DbModel.TableDescription.DokumentLieferschein>("DokumentLieferschein");

        public static long Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// Taken from BackgroundWorkerHandler.StartSperre, the same source DokumentGutschrift uses,
        /// so both classes' workers queue on one lock.
        /// </summary>
        private static readonly object workerLock = BackgroundWorkerHandler.StartSperre;

        /// <summary>
        /// x = 50 yields the filter "ID &gt; 50", returning only rows with a larger ID.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentLieferschein> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        /// <summary>
        /// Each base Dokument is wrapped through the DokumentLieferschein constructor; a null list
        /// gives an empty collection.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentLieferschein> ConvertFromBase(List<DbModel.TableDescription.Dokument> aDokument)
        {
            var dokGutschriften = new List<DbModel.TableDescription.DokumentLieferschein>();

            if (aDokument != null)
            {
                dokGutschriften.AddRange(aDokument.Select(oDokument => new DbModel.TableDescription.DokumentLieferschein(oDokument)));
            }

            return new ObservableCollection<DbModel.TableDescription.DokumentLieferschein>(dokGutschriften);
        }

        /// <summary>
        /// Forwards this table's name and idCustomer to Dokument.GetDataTable, which decides what
        /// -1 means.
        /// </summary>
        public static DataTable GetDataTable(int idCustomer = -1)
        {
            return Dokument.GetDataTable(table.TableName, idCustomer);
        }

        /// <summary>
        /// First row of Get(id) or null; First(-1) returns the first row of the unfiltered table,
        /// since -1 disables the filter.
        /// </summary>
        public static DbModel.TableDescription.DokumentLieferschein First(int id)
        {
            ObservableCollection<DbModel.TableDescription.DokumentLieferschein> oGutschriften = Get(id);
            DbModel.TableDescription.DokumentLieferschein dokumentLieferschein = null;

            if (oGutschriften.Count > 0)
            {
                dokumentLieferschein = oGutschriften[0];
            }

            return dokumentLieferschein;
        }

        /// <summary>
        /// Get() selects all rows; Get(9) appends " WHERE ID = 9". The rows are copied into a new
        /// ObservableCollection.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentLieferschein> Get(int id = -1)
        {
            string sql = "SELECT * FROM " + table.TableName;
            if (id != -1)
            {
                sql += " WHERE ID = " + id;
            }

            var resultCollection = DalBase.SQL_select<DbModel.TableDescription.DokumentLieferschein>(sql);

            var oResult = new ObservableCollection<DbModel.TableDescription.DokumentLieferschein>(resultCollection);
            return oResult;
        }

        /// <summary>
        /// Sets the delete flag and goes through UpdateInsertDelete so text, positions, log and
        /// status are handled as for any delete.
        /// </summary>
        public static void Delete(DbModel.TableDescription.DokumentLieferschein lieferschein)
        {
            lieferschein._DELETE = true;
            UpdateInsertDelete(lieferschein);
        }

        /// <summary>
        /// Null input returns 0 and touches nothing. The return happens while both workers may
        /// still be running, so callers cannot rely on positions or log entries being stored yet.
        /// </summary>
        public static int UpdateInsertDelete(DbModel.TableDescription.DokumentLieferschein lieferschein)
        {
            if (lieferschein == null)
            {
                return 0;
            }

            // ID 0 means the row has never been stored; both flags are captured once and read by
            // the worker closures.
            bool isInsert = lieferschein.ID == 0;
            bool isDelete = lieferschein._DELETE;

            if (isInsert)
            {
                // A mismatch between the current subject and a freshly created one only shows a
                // warning; the save is not stopped.
                if (lieferschein.Betreff.Value != lieferschein.CreateBetreff().Value)
                {
                    MessageBox.Show(WelleNex._Resources.Languages.Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);
                }

                // The NummerLieferschein setting is advanced on every insert, whether or not the
                // warning appeared.
                var number = new Hochzaehlen(Settings.Instance.NummerLieferschein);
                number.Increment();
                Settings.Instance.NummerLieferschein = number.SourceString;
            }

            if (isDelete)
            {
                // Text is removed before the row write on delete and saved after it otherwise.
                lieferschein.DeleteDokumentText();
            }

            // The id returned here is the one written into each position by the first worker.
            int id = DalBase.UpdateInsertDelete(table.TableName, lieferschein, false);

            var bgwAnfragePositions = new BackgroundWorker();
            bgwAnfragePositions.DoWork += (sender, args) => {
                try
                {
                    // Waiting and Activate share one lock, so two workers cannot both see no
                    // active worker and activate together; the check repeats every 250 ms.
                    lock (workerLock)
                    {
                        while (BackgroundWorkerHandler.IsAnyWorkerActive)
                        {
                            Thread.Sleep(250);
                        }

                        BackgroundWorkerHandler.Activate();
                    }
                
                    // Null positions are skipped; each other position is given the document id
                    // before being saved; no revenue account is set here.
                    foreach (var position in lieferschein.Positionen.Where(position => position != null))
                    {
                        ((DbModel.TableDescription.DokumentLieferscheinPosition) position).SetDokumentLieferschein(id);
                        DokumentLieferscheinPosition.UpdateInsertDelete((DbModel.TableDescription.DokumentLieferscheinPosition)position);
                    }
                }
                catch (Exception e)
                {
                    // Failures are logged with the subject and sent to the central handler; they
                    // are not rethrown.
                    Logger.Warning("BGW-TC - DAL.DokumentLieferschein " + lieferschein.Betreff + "Fehler: " + e);
                    ExceptionHandler.Handler.HandleException(e);
                }
            };

            // End is called on completion in every case, pairing with Activate.
            bgwAnfragePositions.RunWorkerCompleted += (sender, args) => BackgroundWorkerHandler.End();
            bgwAnfragePositions.RunWorkerAsync();

            // Skipped on delete because the text was already removed above.
            if (!isDelete)
            {
                lieferschein.SaveDokumentText();
            }

            var bgwAnfragen = new BackgroundWorker();
            bgwAnfragen.DoWork += (delegate
                {
                    try
                    {
                        lock (workerLock)
                        {
                            while (BackgroundWorkerHandler.IsAnyWorkerActive)
                            {
                                Thread.Sleep(250);
                            }

                            BackgroundWorkerHandler.Activate();
                        }

                        // Only entries whose Source_ID_DokumentLieferschein equals this document's
                        // ID are saved.
                        foreach (var oLogentry in lieferschein.ActionLog.Where(dokActionLog => dokActionLog != null && dokActionLog.Source_ID_DokumentLieferschein == lieferschein.ID)
                            )
                        {
                            ActionLog.UpdateInsertDelete(oLogentry);
                            var logentryLocalCopy = oLogentry;

                            // Invoke blocks the worker until the UI thread has applied the change,
                            // so each collection update finishes before the next entry is saved;
                            // the Contains checks stop duplicates and removals of absent items.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                if (logentryLocalCopy._DELETE == false)
                                {
                                    if (!StaticTables.Actionlog.Collection.Contains(logentryLocalCopy))
                                    {
                                        StaticTables.Actionlog.Collection.Add(logentryLocalCopy);
                                    }
                                }
                                else
                                {
                                    if (StaticTables.Actionlog.Collection.Contains(logentryLocalCopy))
                                    {
                                        StaticTables.Actionlog.Collection.Remove(logentryLocalCopy);
                                    }
                                }
                            });

                        }

                        // Status records follow the same pattern, mirrored into
                        // StaticTables.DatensatzInformationen on the UI thread.
                        foreach (var status in lieferschein.DokumentStatus.Where(status => status != null))
                        {
                            DatensatzInformation.UpdateInsertDelete(status);
                            var statusLocalCopy = status;

                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                if (statusLocalCopy._DELETE == false)
                                {
                                    if (!StaticTables.DatensatzInformationen.Collection.Contains(statusLocalCopy))
                                    {
                                        StaticTables.DatensatzInformationen.Collection.Add(statusLocalCopy);
                                    }
                                }
                                else
                                {
                                    if (StaticTables.DatensatzInformationen.Collection.Contains(statusLocalCopy))
                                    {
                                        StaticTables.DatensatzInformationen.Collection.Remove(statusLocalCopy);
                                    }
                                }
                            });
                        }

                        // Only a document that already existed can have stored positions to
                        // reconcile.
                        if (!isInsert)
                        {
                            if (isDelete)
                            {
                                // On delete every current position is flagged and saved as
                                // deleted, with no null filter here.
                                foreach (var position in lieferschein.Positionen)
                                {
                                    position._DELETE = true;
                                    DokumentLieferscheinPosition.UpdateInsertDelete((DbModel.TableDescription.DokumentLieferscheinPosition)position);
                                }
                            }

                            // The stored copy is reloaded to find positions removed from the
                            // in-memory list.
                            var alteLieferschein = First(lieferschein.ID);

                            if (alteLieferschein != null)
                            {
                                // Stored positions with no matching current ID are deleted, e.g.
                                // stored 4, 5, 6 against current 4, 6 deletes 5.
                                foreach (var
                                    position in
                                    alteLieferschein.Positionen.Where(
                                        altePosition => lieferschein.Positionen.All(neuePosition => neuePosition.ID != altePosition.ID)))
                                {
                                    position._DELETE = true;
                                    DokumentLieferscheinPosition.UpdateInsertDelete((DbModel.TableDescription.DokumentLieferscheinPosition)position);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Warning("BGW-TC - DAL.DokumentLieferschein " + lieferschein.Betreff + "Fehler: " + e);
                        ExceptionHandler.Handler.HandleException(e);
                    }
                });

            bgwAnfragen.RunWorkerCompleted += delegate
            {
                BackgroundWorkerHandler.End();
            };

            bgwAnfragen.RunWorkerAsync();

            // Returned from the object, not from the id DalBase gave back.
            return lieferschein.ID;
        }

        /// <summary>
        /// Null when nothing matches; more than one row with this ID throws.
        /// </summary>
        public static DbModel.TableDescription.DokumentLieferschein GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
