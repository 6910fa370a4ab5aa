/*
 * Stores DokumentGutschrift rows and passes each save on to the document's positions, action-log
 * entries and status records. UpdateInsertDelete writes the main row synchronously on the caller's
 * thread. It then starts two BackgroundWorkers: the first stamps the returned id onto each
 * position and saves it; the second saves log and status entries, mirrors them into the
 * StaticTables collections and, for existing documents, flags positions that are no longer present
 * as deleted. Both workers enter the shared workerLock and poll until BackgroundWorkerHandler
 * reports no active worker before calling Activate, and End runs when each completes. Reads use
 * either table.Get with a where fragment or a full SELECT built in Get.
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

    public static class DokumentGutschrift
    {
        /// <summary>
        /// Bound to the table name "DokumentGutschrift"; its TableName is also used for the
        /// hand-built SQL in Get and for the DalBase write.
        /// </summary>
        private static readonly DalTable<DbModel.TableDescription.DokumentGutschrift> table = new DalTable<DbModel.TableDescription.DokumentGutschrift>("DokumentGutschrift");

        /// <summary>
        /// Read from BackgroundWorkerHandler.StartSperre, the same source DokumentLieferschein
        /// uses, so workers from both classes contend for this one wait-and-Activate step.
        /// </summary>
        private static readonly object workerLock = BackgroundWorkerHandler.StartSperre;

        public static long Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// Builds a filter from x, e.g. x = 120 gives "ID &gt; 120", so only rows added after that
        /// ID are returned.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentGutschrift> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        /// <summary>
        /// Wraps each base Dokument through the DokumentGutschrift constructor; a null list yields
        /// an empty collection, never null.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentGutschrift> ConvertFromBase(List<DbModel.TableDescription.Dokument> aDokument)
        {
            var dokGutschriften = new List<DbModel.TableDescription.DokumentGutschrift>();

            if (aDokument != null)
            {
                dokGutschriften.AddRange(aDokument.Select(oDokument => new DbModel.TableDescription.DokumentGutschrift(oDokument)));
            }

            return new ObservableCollection<DbModel.TableDescription.DokumentGutschrift>(dokGutschriften);
        }

        /// <summary>
        /// Passes this table's name and the customer id to Dokument.GetDataTable; the default -1 is
        /// forwarded unchanged and interpreted there.
        /// </summary>
        public static DataTable GetDataTable(int idCustomers = -1)
        {
            return Dokument.GetDataTable(table.TableName, idCustomers);
        }

        /// <summary>
        /// Takes the first row of Get(id) or null when none matches; because -1 means "no filter"
        /// in Get, First(-1) returns the first row of the whole table.
        /// </summary>
        public static DbModel.TableDescription.DokumentGutschrift First(int id)
        {
            ObservableCollection<DbModel.TableDescription.DokumentGutschrift> oGutschriften = Get(id);
            DbModel.TableDescription.DokumentGutschrift dokumentGutschrift = null;

            if (oGutschriften.Count > 0)
            {
                dokumentGutschrift = oGutschriften[0];
            }

            return dokumentGutschrift;
        }

        /// <summary>
        /// -1 is the no-filter value: Get() selects every row, Get(7) appends " WHERE ID = 7"; the
        /// result is copied into a new ObservableCollection.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentGutschrift> Get(int id = -1)
        {
            string sql = "SELECT * FROM " + table.TableName;

            if (id != -1)
            {
                sql += " WHERE ID = " + id;
            }

            var resultCollection = DalBase.SQL_select<DbModel.TableDescription.DokumentGutschrift>(sql);

            var oResult = new ObservableCollection<DbModel.TableDescription.DokumentGutschrift>(resultCollection);
            return oResult;
        }

        /// <summary>
        /// Sets the flag and reuses UpdateInsertDelete, so a delete also removes the text and runs
        /// the same position, log and status cascade.
        /// </summary>
        public static void Delete(DbModel.TableDescription.DokumentGutschrift gutschrift)
        {
            gutschrift._DELETE = true;
            UpdateInsertDelete(gutschrift);
        }

        /// <summary>
        /// Null input returns 0 without any database call. The method returns before either worker
        /// has finished, so positions, log entries and status records may still be pending when the
        /// caller regains control; exceptions inside the workers are handled there and never reach
        /// the caller.
        /// </summary>
        public static int UpdateInsertDelete(DbModel.TableDescription.DokumentGutschrift gutschrift)
        {
            if (gutschrift == null)
            {
                return 0;
            }

            // ID 0 marks a row not yet stored; both flags are captured here and used by the worker
            // closures, so later changes to the object do not change insert/delete handling.
            bool isInsert = gutschrift.ID == 0;
            bool isDelete = gutschrift._DELETE;

            if (isInsert)
            {
                // The warning is shown when the subject differs from what CreateBetreff produces
                // now; the save goes on either way.
                if (gutschrift.Betreff.Value != gutschrift.CreateBetreff().Value)
                {
                    MessageBox.Show(WelleNex._Resources.Languages.Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);
                }

                // The NummerGutschrift setting is advanced on every insert, including when the
                // warning above was shown.
                var number = new Hochzaehlen(Settings.Instance.NummerGutschrift);
                number.Increment();
                Settings.Instance.NummerGutschrift = number.SourceString;
            }

            if (isDelete)
            {
                // On delete the document text is removed before the row write; on save it is
                // written after it.
                gutschrift.DeleteDokumentText();
            }

            // This id, not gutschrift.ID, is what the positions worker stamps onto each position.
            int id = DalBase.UpdateInsertDelete(table.TableName, gutschrift, false);

            var bgwGutschriftPositions = new BackgroundWorker();
            bgwGutschriftPositions.DoWork += (sender, args) => {
                try
                {
                    // The wait and Activate sit inside one lock so no second worker can pass the
                    // IsAnyWorkerActive check between this worker's wait ending and its
                    // activation; polling runs every 250 ms.
                    lock (workerLock)
                    {
                        while (BackgroundWorkerHandler.IsAnyWorkerActive)
                        {
                            Thread.Sleep(250);
                        }

                        BackgroundWorkerHandler.Activate();
                    }
                
                    // Null positions are skipped; each other position gets the document id and the
                    // customer's ErloesKonto, which is null when Customer is null, before it is
                    // saved.
                    foreach (var position in gutschrift.Positionen.Where(position => position != null))
                    {
                        ((DbModel.TableDescription.DokumentGutschriftPosition)position).SetIdDokumentGutschrift(id);
                        ((DbModel.TableDescription.DokumentGutschriftPosition)position).SetErloeskonto(gutschrift.Customer?.ErloesKonto);
                        DokumentGutschriftPosition.UpdateInsertDelete((DbModel.TableDescription.DokumentGutschriftPosition)position);
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged with the subject and passed to the central handler instead
                    // of being rethrown.
                    Logger.Warning("BGW-TC - DAL.DokumentGutschrift " + gutschrift.Betreff + "Fehler: " + e);
                    ExceptionHandler.Handler.HandleException(e);
                }
            };

            // End runs on completion whether DoWork succeeded or caught an error, balancing the
            // Activate above.
            bgwGutschriftPositions.RunWorkerCompleted += (sender, args) => BackgroundWorkerHandler.End();
            bgwGutschriftPositions.RunWorkerAsync();

            if (!isDelete)
            {
                // Runs after the positions worker has started, so text saving may overlap with
                // position writes.
                gutschrift.SaveDokumentText();
            }

            var bgwGutschriften = new BackgroundWorker();
            bgwGutschriften.DoWork += (delegate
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

                    // Only log entries whose Source_ID_DokumentGutschrift equals this document's
                    // ID are saved; each saved entry is then added to or removed from
                    // StaticTables.Actionlog according to its delete flag, and the Contains checks
                    // prevent duplicates and removing missing items.
                    foreach (var oLogentry in gutschrift.ActionLog.Where(dokActionLog => dokActionLog != null && dokActionLog.Source_ID_DokumentGutschrift == gutschrift.ID)
                        )
                    {
                        ActionLog.UpdateInsertDelete(oLogentry);
                        var logentryLocalCopy = oLogentry;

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
                    }

                    // Status records are saved and mirrored into
                    // StaticTables.DatensatzInformationen by the same add-or-remove rule.
                    foreach (var status in gutschrift.DokumentStatus.Where(status => status != null))
                    {
                        DatensatzInformation.UpdateInsertDelete(status);
                        var statusLocalCopy = status;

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
                    }

                    // A fresh insert has no stored positions to reconcile.
                    if (!isInsert)
                    {
                        if (isDelete)
                        {
                            // On delete every current position is flagged and saved as deleted;
                            // unlike the first worker, nulls are not filtered here.
                            foreach (var position in gutschrift.Positionen)
                            {
                                position._DELETE = true;
                                DokumentGutschriftPosition.UpdateInsertDelete((DbModel.TableDescription.DokumentGutschriftPosition)position);
                            }
                        }

                        // Reloads the stored document so its positions can be compared with the
                        // in-memory list.
                        var alteGutschrift = First(gutschrift.ID);

                        if (alteGutschrift != null)
                        {
                            // A stored position whose ID matches no current position is flagged
                            // deleted, e.g. stored IDs 1, 2, 3 against current 1, 3 deletes
                            // position 2.
                            foreach (var
                                position in
                                alteGutschrift.Positionen.Where(
                                    altePosition => gutschrift.Positionen.All(neuePosition => neuePosition.ID != altePosition.ID)))
                            {
                                position._DELETE = true;
                                DokumentGutschriftPosition.UpdateInsertDelete((DbModel.TableDescription.DokumentGutschriftPosition)position);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Warning("BGW-TC - DAL.DokumentGutschrift " + gutschrift.Betreff + "Fehler: " + e);
                    ExceptionHandler.Handler.HandleException(e);
                }
            });

            bgwGutschriften.RunWorkerCompleted += (sender, args) => BackgroundWorkerHandler.End();
            bgwGutschriften.RunWorkerAsync();

            return gutschrift.ID;
        }

        /// <summary>
        /// SingleOrDefault gives null when no row has this ID and throws if more than one does.
        /// </summary>
        public static DbModel.TableDescription.DokumentGutschrift GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
