/*
 * Static data-access helpers for the DokumentAuftrag table: they read rows through one shared
 * DalTable and save one record together with its positions, action log entries and status entries.
 * UpdateInsertDelete writes the header row on the calling thread. It then starts two
 * BackgroundWorkers, and each waits on the shared lock until BackgroundWorkerHandler reports no
 * active worker before it saves child rows. Each worker's completion calls End. The StaticTables
 * collections for action logs and statuses are kept in step with what was saved.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using WelleNex._Resources.Languages;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;
using WelleNex.Dokumente;
using WelleNex.ExceptionHandler;

namespace WelleNex.DbModel.DAL
{
	public static class DokumentAuftrag
	{
		/// <summary>
		/// Shared DalTable bound to "DokumentAuftrag"; every read and the table name used for
		/// writes come from it.
		/// </summary>
		private static readonly DalTable<TableDescription.DokumentAuftrag> table =
			new DalTable<TableDescription.DokumentAuftrag>("DokumentAuftrag");

		/// <summary>
		/// The lock is the handler's StartSperre, so checking IsAnyWorkerActive and calling
		/// Activate happen as one step against other code using the same lock.
		/// </summary>
		private static readonly object workerLock = BackgroundWorkerHandler.StartSperre;

		public static ObservableCollection<TableDescription.DokumentAuftrag> GetHigherIdThen(int x)
		{
			// The filter is built by concatenation; with x = 10 it becomes "ID > 10".
			return table.Get("ID > " + x);
		}

		public static long Checksum()
		{
			return table.Checksum();
		}

		public static DataTable GetDataTable(int idCustomers = -1)
		{
			return Dokument.GetDataTable(table.TableName, idCustomers);
		}

		public static TableDescription.DokumentAuftrag First(int id)
		{
			// Returns null when no row matches, otherwise the first row Get returned.
			ObservableCollection<TableDescription.DokumentAuftrag> result = Get(id);
			TableDescription.DokumentAuftrag first = null;
			if (result.Count > 0) {
				first = result[0];
			}
			return first;
		}

		public static ObservableCollection<TableDescription.DokumentAuftrag> Get(int id)
		{
			return table.Get(@" ID = " + id);
		}


		public static ObservableCollection<TableDescription.DokumentAuftrag> Get()
		{
			return table.Get("");
		}


		public static void Delete(TableDescription.DokumentAuftrag auftrag)
		{
			// Routing through UpdateInsertDelete means deleting also removes the document text
			// and, in the background, marks every position deleted.
			auftrag._DELETE = true;
			UpdateInsertDelete(auftrag);
		}

		public static int UpdateInsertDelete(TableDescription.DokumentAuftrag auftrag)
		{
			// A null record saves nothing and returns 0.
			if (auftrag == null) {
				return 0;
			}

			// An ID of 0 marks a record not yet stored; both flags are captured before the save so
			// the workers see the original intent.
			bool isInsert = auftrag.ID == 0;
			bool isDelete = auftrag._DELETE;

			if (isInsert) {
				// A subject that differs from CreateBetreff only raises a warning; the insert
				// still proceeds.
				if (auftrag.Betreff.Value != auftrag.CreateBetreff().Value) {
					MessageBox.Show(Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);
				}
			}

			if (isInsert) {
				// Each insert advances the NummerAuftrag counter through Hochzaehlen and writes it
				// back to the settings.
				var countHelper = new Hochzaehlen(Settings.Instance.NummerAuftrag);
				countHelper.Increment();
				Settings.Instance.NummerAuftrag = countHelper.SourceString;
			}

			if (isDelete) {
				auftrag.DeleteDokumentText();
			}

			// This id becomes the foreign key of every position in the first worker.
			int id = DalBase.UpdateInsertDelete(table.TableName, auftrag, false);

			BackgroundWorker saveChildObjectsWorker = new BackgroundWorker();
			saveChildObjectsWorker.DoWork += (sender, args) => {
				try {
					lock (workerLock) {
						// Polls every 250 ms while holding the lock, so other workers queue at the
						// lock until this one has activated.
						while (BackgroundWorkerHandler.IsAnyWorkerActive) {
							System.Threading.Thread.Sleep(250);
						}
						BackgroundWorkerHandler.Activate();
					}

					// Null entries in Positionen are skipped.
					var allPositionen = from position in auftrag.Positionen where position != null select position;
					foreach (TableDescription.DokumentAuftragPosition oDokumentAuftragPosition in allPositionen) {
						oDokumentAuftragPosition.SetDokumentAuftrag(id);
						DokumentAuftragPosition.UpdateInsertDelete(oDokumentAuftragPosition);
					}
				}
				catch (System.Exception e) {
					// Errors are logged and handed to Handler; RunWorkerCompleted still calls End,
					// so the active state is released.
					Logger.Warning("BGW-TC - DAL.DokumentAuftrag " + auftrag.Betreff + "Fehler: " + e);
					Handler.HandleException(e);
				}
			};
			saveChildObjectsWorker.RunWorkerCompleted += (sender, args) => {
				BackgroundWorkerHandler.End();
			};
			saveChildObjectsWorker.RunWorkerAsync();

			if (!isDelete) {
				// Runs on the calling thread while the workers may still be waiting or saving.
				auftrag.SaveDokumentText();
			}

			BackgroundWorker assignWorker = new BackgroundWorker();
			assignWorker.DoWork += (sender, args) => {
				try {
					lock (workerLock) {
						while (BackgroundWorkerHandler.IsAnyWorkerActive) {
							System.Threading.Thread.Sleep(250);
						}
						BackgroundWorkerHandler.Activate();
					}

					// Only entries whose Source_ID_DokumentAuftrag equals this record's ID are
					// saved. Each one is then added to or removed from the static collection
					// according to _DELETE, without adding duplicates.
					foreach (var dokActionLog in auftrag.ActionLog.Where(dokActionLog => dokActionLog != null && dokActionLog.Source_ID_DokumentAuftrag == auftrag.ID)) {
						ActionLog.UpdateInsertDelete(dokActionLog);
						var log = dokActionLog;
						if (!log._DELETE) {
							if (!StaticTables.Actionlog.Collection.Contains(log)) {
								StaticTables.Actionlog.Collection.Add(log);
							}
						}
						else {
							if (StaticTables.Actionlog.Collection.Contains(log)) {
								StaticTables.Actionlog.Collection.Remove(log);
							}
						}
					}

					// Status entries follow the same pattern against DatensatzInformationen.
					foreach (var status in from status in auftrag.DokumentStatus where status != null select status) {
						DatensatzInformation.UpdateInsertDelete(status);
						var no = status;
						if (!no._DELETE) {
							if (!StaticTables.DatensatzInformationen.Collection.Contains(no)) {
								StaticTables.DatensatzInformationen.Collection.Add(no);
							}
						}
						else {
							if (StaticTables.DatensatzInformationen.Collection.Contains(no)) {
								StaticTables.DatensatzInformationen.Collection.Remove(no);
							}
						}
					}

					// A new record has no stored positions to reconcile, so the worker stops after
					// logs and statuses.
					if (isInsert) {
						return;
					}

					if (isDelete) {
						foreach (var position in auftrag.Positionen) {
							position._DELETE = true;
							DokumentAuftragPosition.UpdateInsertDelete((TableDescription.DokumentAuftragPosition)position);
						}
					}
					// Reloads the stored record; if no row exists, nothing more is done.
					TableDescription.DokumentAuftrag oldAuftrag = First(auftrag.ID);
					if (oldAuftrag == null) return;
					// Stored positions whose ID is absent from the current list are deleted;
					// stored 1, 2, 3 against current 1, 3 deletes 2.
					var deleteSequence = from altePosition in oldAuftrag.Positionen where
						auftrag.Positionen.All(neuePosition => neuePosition.ID != altePosition.ID) select altePosition;

					foreach (var position in deleteSequence) {
						position._DELETE = true;
						DokumentAuftragPosition.UpdateInsertDelete((TableDescription.DokumentAuftragPosition)position);
					}

				}
				catch (System.Exception e) {
					Logger.Warning("BGW-TC - DAL.DokumentAuftrag " + auftrag.Betreff + "Fehler: " + e);
					Handler.HandleException(e);
				}
			};
			assignWorker.RunWorkerCompleted += (sender, args) => {
				BackgroundWorkerHandler.End();
			};
			assignWorker.RunWorkerAsync();

			// Returns auftrag.ID rather than the id from DalBase, and returns before either worker
			// has finished.
			return auftrag.ID;
		}

		public static TableDescription.DokumentAuftrag GetOne(int id)
		{
			ObservableCollection<TableDescription.DokumentAuftrag> searchResult = table.Get(@"ID = " + id);
			// SingleOrDefault yields null for no match and throws if more than one row matches.
			return searchResult.SingleOrDefault();
		}
	}
}
