/*
 * Reads, saves and deletes invoices in the DokumentRechnung table and carries each save through to
 * the invoice's positions, payments, action log entries and status entries. UpdateInsertDelete
 * writes the invoice row on the calling thread, advances the invoice number in Settings on insert,
 * then starts two BackgroundWorkers that write the child records. Both workers wait until
 * BackgroundWorkerHandler reports no active worker, register with Activate under the shared
 * workerLock, and call End when they complete. The method returns before either worker finishes,
 * so child rows and the StaticTables collections may not be up to date when it returns.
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
using WelleNex._Resources.Languages;

namespace WelleNex.DbModel.DAL
{
    public static class DokumentRechnung
    {
        public static long Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// The filter is built by appending x to "ID &gt; ", so GetHigherIdThen(100) requests rows
        /// with IDs 101 and up.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentRechnung> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        /// <summary>
        /// Goes through Get(id) and takes the first row, or null when none matches; unlike GetOne
        /// it does not throw when several rows match.
        /// </summary>
        public static DbModel.TableDescription.DokumentRechnung First(int id)
        {
            ObservableCollection<DbModel.TableDescription.DokumentRechnung> collection = Get(id);
            DbModel.TableDescription.DokumentRechnung oDokumentRechnung = null;
            if (collection.Count > 0) oDokumentRechnung = collection[0];
            return oDokumentRechnung;
        }

        /// <summary>
        /// Passes this table's name and the customer value through to Dokument.GetDataTable
        /// unchanged; -1 is the default.
        /// </summary>
        public static DataTable GetDataTable(int idCustomers = -1)
        {
            return Dokument.GetDataTable(table.TableName, idCustomers);
        }

        /// <summary>
        /// With the default id of -1 no WHERE clause is added and every invoice is returned; any
        /// other value, including 0, restricts the query to that ID.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentRechnung> Get(int id = -1)
        {
            string query = "SELECT * FROM " + table.TableName;
            if (id != -1)
                query += " WHERE ID = " + id;
            var dataTableCollection = DalBase.SQL_select<DbModel.TableDescription.DokumentRechnung>(query);
            return new ObservableCollection<DbModel.TableDescription.DokumentRechnung>(dataTableCollection);
        }

        /// <summary>
        /// Sets the delete flag and runs the full save path, so the document text is removed and
        /// the background worker flags and writes positions and payments as deleted.
        /// </summary>
        public static void Delete(DbModel.TableDescription.DokumentRechnung rechnung)
        {
            rechnung._DELETE = true;
            UpdateInsertDelete(rechnung);
        }

        /// <summary>
        /// Returns 0 for a null invoice and writes nothing; otherwise returns rechnung.ID as it
        /// stands after the row write, while child records are still being written in the
        /// background.
        /// </summary>
        public static int UpdateInsertDelete(DbModel.TableDescription.DokumentRechnung rechnung)
        {
            if (rechnung == null) return 0;

            // Both flags are read before the row write, and the workers use these captured values
            // instead of reading the invoice again.
            bool isInsert = (rechnung.ID == 0);
            bool isDelete = rechnung._DELETE;

            if (isInsert)
            {
                // This only warns; the insert and the number increment go ahead either way.
                if (!rechnung.IstBetreffImSystem())
                {
                    MessageBox.Show(Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);
                }
                // Every insert advances the stored invoice number one step through Hochzaehlen and
                // writes the new string back to Settings.
                Hochzaehlen incrementHelper = new Hochzaehlen(Settings.Instance.NummerRechnung);
                incrementHelper.Increment();
                Settings.Instance.NummerRechnung = incrementHelper.SourceString;
            }

            if (isDelete)
            {
                // On delete the document text is removed before the row write; on other saves it
                // is stored after the positions worker has been started.
                rechnung.DeleteDokumentText();
            }

            // ergebnis, the value returned by the row write, is used by both workers as the parent
            // invoice ID for positions and payments.
            var ergebnis = DalBase.UpdateInsertDelete(table.TableName, rechnung);

            BackgroundWorker positionenWorker = new BackgroundWorker();
            positionenWorker.DoWork += delegate (object sender, DoWorkEventArgs args)
            {
                try
                {
                    // Waiting and Activate run under one lock so two workers cannot both see no
                    // active worker and activate together; the 250 ms poll keeps holding the lock,
                    // which also holds back the second worker started by this call.
                    lock (workerLock)
                    {
                        while (BackgroundWorkerHandler.IsAnyWorkerActive)
                        {
                            Thread.Sleep(250);
                        }
                        BackgroundWorkerHandler.Activate();
                    }

                    // Each non-null position is cast to DokumentRechnungPosition, given the parent
                    // ID and the customer's ErloesKonto (null when there is no customer), then
                    // saved.
                    foreach (DbModel.TableDescription.DokumentPosition pos in rechnung.Positionen.Where(position => position != null))
                    {
                        ((DbModel.TableDescription.DokumentRechnungPosition)pos).SetIdDokumentRechnungFromBackground(ergebnis);
                        ((DbModel.TableDescription.DokumentRechnungPosition)pos).SetErloeskonto(rechnung.Customer?.ErloesKonto);
                        DokumentRechnungPosition.UpdateInsertDelete((DbModel.TableDescription.DokumentRechnungPosition)pos);
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged with the invoice subject and handed to Handler instead of
                    // being rethrown, so the caller of UpdateInsertDelete gets no exception from
                    // this work.
                    Logger.Warning("BGW-TC - DAL.DokumentRechnung " + rechnung.Betreff + "Fehler: " + e);
                    Handler.HandleException(e);
                }
            };
            // BackgroundWorker raises RunWorkerCompleted after DoWork returns, so End is called
            // whether the loop finished or went through the catch.
            positionenWorker.RunWorkerCompleted += delegate (object sender, RunWorkerCompletedEventArgs args)
            {
                BackgroundWorkerHandler.End();
            };
            positionenWorker.RunWorkerAsync();

            if (!isDelete)
            {
                rechnung.SaveDokumentText();
            }

            // The second worker saves payments, action log and status entries, keeps the
            // StaticTables collections in step, and for existing invoices deletes children that
            // are no longer attached.
            BackgroundWorker sonstigesWorker = new BackgroundWorker();
            sonstigesWorker.DoWork += delegate (object sender, DoWorkEventArgs args)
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

                    foreach (DbModel.TableDescription.Payment zahlung in rechnung.Payments.Where(payment => payment != null))
                    {
                        zahlung.ID_DokumentRechnung = ergebnis;
                        Payment.UpdateInsertDelete(zahlung);
                        var newPayment = zahlung;
                        // A payment is added to the shared Payments collection only when it is not
                        // already in it, so saving the same invoice twice adds no duplicates.
                        if (!StaticTables.Payments.Collection.Contains(zahlung))
                            StaticTables.Payments.Collection.Add(newPayment);
                    }

                    // Only entries whose Source_ID_DokumentRechnung equals rechnung.ID, read when
                    // the worker runs, are saved.
                    foreach (DbModel.TableDescription.ActionLog dokActionLog in rechnung.ActionLog.Where(dokActionLog =>
                            dokActionLog != null && dokActionLog.Source_ID_DokumentRechnung == rechnung.ID))
                    {
                        ActionLog.UpdateInsertDelete(dokActionLog);
                        DbModel.TableDescription.ActionLog updatedActionLog = dokActionLog;
                        // Entries flagged for deletion are removed from the shared collection and
                        // the rest are added if absent, so the collection follows what was just
                        // written.
                        if (!updatedActionLog._DELETE)
                        {
                            if (!StaticTables.Actionlog.Collection.Contains(updatedActionLog))
                                StaticTables.Actionlog.Collection.Add(updatedActionLog);
                        }
                        else
                        {
                            if (StaticTables.Actionlog.Collection.Contains(updatedActionLog))
                                StaticTables.Actionlog.Collection.Remove(updatedActionLog);
                        }
                    }

                    // Status entries get the same add-or-remove handling as the action log entries
                    // above.
                    foreach (DbModel.TableDescription.DatensatzInformation status in rechnung.DokumentStatus.Where(status => status != null))
                    {
                        DatensatzInformation.UpdateInsertDelete(status);
                        DbModel.TableDescription.DatensatzInformation updatedStatus = status;
                        if (!updatedStatus._DELETE)
                        {
                            if (!StaticTables.DatensatzInformationen.Collection.Contains(updatedStatus))
                                StaticTables.DatensatzInformationen.Collection.Add(updatedStatus);
                        }
                        else
                        {
                            if (StaticTables.DatensatzInformationen.Collection.Contains(updatedStatus))
                                StaticTables.DatensatzInformationen.Collection.Remove(updatedStatus);
                        }
                    }

                    // A new invoice has no stored children to reconcile, so the worker stops here.
                    if (isInsert) return;
                    // On delete every position and payment is flagged and written as deleted, and
                    // the comparison with the stored copy below still runs afterwards.
                    if (isDelete)
                    {
                        foreach (DbModel.TableDescription.DokumentPosition altePosition in rechnung.Positionen)
                        {
                            altePosition._DELETE = true;
                            DokumentRechnungPosition.UpdateInsertDelete(((DbModel.TableDescription.DokumentRechnungPosition)altePosition));
                        }

                        foreach (DbModel.TableDescription.Payment altePosition in rechnung.Payments)
                        {
                            altePosition._DELETE = true;
                            Payment.UpdateInsertDelete(altePosition);
                        }
                    }

                    // The stored copy is reloaded to find children that exist in the database but
                    // not in the in-memory lists; stored positions 5, 6 and 7 against in-memory
                    // positions 5 and 7 delete position 6. The worker stops if no row with this ID
                    // is found.
                    DbModel.TableDescription.DokumentRechnung rechnungInDb = First(rechnung.ID);
                    if (rechnungInDb == null) return;
                    foreach (DbModel.TableDescription.DokumentPosition altePosition in rechnungInDb.Positionen.Where(
                        altePosition => rechnung.Positionen.All(neuePosition => neuePosition.ID != altePosition.ID)))
                    {
                        altePosition._DELETE = true;
                        DokumentRechnungPosition.UpdateInsertDelete(((DbModel.TableDescription.DokumentRechnungPosition)altePosition));
                    }

                    // Payments removed this way are also taken out of the shared Payments
                    // collection.
                    foreach (DbModel.TableDescription.Payment altePayment in rechnungInDb.Payments.Where(
                        altePosition => rechnung.Payments.All(neuePayment => neuePayment.ID != altePosition.ID)))
                    {
                        altePayment._DELETE = true;
                        Payment.UpdateInsertDelete(altePayment);
                        DbModel.TableDescription.Payment newPayment = altePayment;
                        if (StaticTables.Payments.Collection.Contains(newPayment))
                            StaticTables.Payments.Collection.Remove(newPayment);
                    }
                }
                catch (Exception e)
                {
                    Logger.Warning("BGW-TC - DAL.DokumentRechnung " + rechnung.Betreff + "Fehler: " + e);
                    Handler.HandleException(e);
                }
            };
            sonstigesWorker.RunWorkerCompleted += delegate (object sender, RunWorkerCompletedEventArgs args)
            {
                BackgroundWorkerHandler.End();
            };
            sonstigesWorker.RunWorkerAsync();

            // The workers started above may still be running when this value is returned.
            return rechnung.ID;
        }

        public static DbModel.TableDescription.DokumentRechnung GetOne(int id)
        {
            // SingleOrDefault returns null when no row matches and throws when more than one row
            // has the ID.
            var myAccessType = table.Get("ID = " + id);
            return myAccessType.SingleOrDefault();
        }

        #region private variable
        /// <summary>
        /// One DalTable bound to the table name serves every query and the table name used in this
        /// class.
        /// </summary>
        private static readonly DalTable<DbModel.TableDescription.DokumentRechnung> table = new DalTable<DbModel.TableDescription.DokumentRechnung>("DokumentRechnung");
        /// <summary>
        /// This is the same object as BackgroundWorkerHandler.StartSperre, so any code that locks
        /// that object also excludes the wait-and-activate steps here.
        /// </summary>
        private static readonly object workerLock = BackgroundWorkerHandler.StartSperre;
        #endregion
    }
}
