/*
 * Reads and writes order documents of the DokumentBestellung table, loading them by ID or in bulk
 * and saving them through a single routine that inserts, updates or deletes depending on the
 * record's state. UpdateInsertDelete writes the header row and document text at once, then hands
 * positions, action log entries and status records to a background worker, so the call returns
 * before those child rows are stored. It also advances the order number counter kept in Settings
 * and keeps the shared StaticTables collections in step with what was saved.
 */
using System;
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

namespace WelleNex.DbModel.DAL
{
	public static class DokumentBestellung
	{
		private static readonly DalTable<TableDescription.DokumentBestellung> table = new DalTable<TableDescription.DokumentBestellung>("DokumentBestellung");

		/// <summary>
		/// Only rows whose ID is strictly greater match, so x = 10 yields IDs 11 and up.
		/// </summary>
		public static ObservableCollection<TableDescription.DokumentBestellung> GetHigherIdThen(Int32 x)
		{
			return table.Get(@"ID > " + x);
		}

		public static Int64 Checksum()
		{
			return table.Checksum();
		}

		public static DataTable GetDataTable(Int32 idCustomers = -1)
		{
			return Dokument.GetDataTable(table.TableName, idCustomers);
		}

		/// <summary>
		/// Returns null when no row has this ID.
		/// </summary>
		public static TableDescription.DokumentBestellung First(Int32 id)
		{
			ObservableCollection<TableDescription.DokumentBestellung> result = Get(id);
			TableDescription.DokumentBestellung first = null;
			if (result.Count > 0)
			{
				first = result[0];
			}
			return first;
		}

		/// <summary>
		/// The default -1 drops the WHERE clause and loads every row of the table.
		/// </summary>
		public static ObservableCollection<TableDescription.DokumentBestellung> Get(Int32 id = -1)
		{
			String query = "SELECT * FROM " + table.TableName;
			if (id != -1)
			{
				query += @" WHERE ID = " + id;
			}

			List<TableDescription.DokumentBestellung> CollectionQuery = DalBase.SQL_select<TableDescription.DokumentBestellung>(query);

			return new ObservableCollection<TableDescription.DokumentBestellung>(CollectionQuery);
		}

		/// <summary>
		/// Setting the flag first makes UpdateInsertDelete take its delete path, which also marks
		/// every position as deleted in the background.
		/// </summary>
		public static void Delete(TableDescription.DokumentBestellung bestellung)
		{
			bestellung._DELETE = true;
			UpdateInsertDelete(bestellung);
		}

		/// <summary>
		/// Returns 0 for null input; otherwise returns bestellung.ID at once, while the child
		/// records may still be saving on the worker thread.
		/// </summary>
		public static int UpdateInsertDelete(TableDescription.DokumentBestellung bestellung)
		{
			if (bestellung == null)
				return 0;

			// An ID of 0 marks a record that has never been stored.
			bool isInsert = bestellung.ID == 0;
			bool isDelete = bestellung._DELETE;

			if (isInsert)
			{
				if (bestellung.Betreff.Value != bestellung.CreateBetreff().Value)
				{
					MessageBox.Show(Strings.HOCHZAEHLSYSTEM_DOKUMENTE_WARNING);
				}
			}

			if (isInsert)
			{
				// The stored order number advances only on insert, so updates and deletes leave it
				// unchanged.
				var countHelper = new Hochzaehlen(Settings.Instance.NummerBestellung);
				countHelper.Increment();
				Settings.Instance.NummerBestellung = countHelper.SourceString;
			}

			if (isDelete)
			{
				bestellung.DeleteDokumentText();
			}

			// Document text is removed before the row is deleted and saved only after the row is
			// written.
			int id = DalBase.UpdateInsertDelete(table.TableName, bestellung, false);

			if (!isDelete)
			{
				bestellung.SaveDokumentText();
			}

			var bw = new BackgroundWorker();
			bw.DoWork += (sender, args) =>
			{
				BackgroundWorkerHandler.Activate();
				try
				{
					// Each non-null position is pointed at the parent ID returned by the database
					// write before it is saved.
					foreach (var position in from position in bestellung.Positionen where position != null select position)
					{
						((TableDescription.DokumentBestellungPosition)position).SetDokumentBestellung(id);
						DokumentBestellungPosition.UpdateInsertDelete((TableDescription.DokumentBestellungPosition)position);
					}

					// Only log entries whose source matches this order are saved, and the shared
					// collection gains or loses each one according to its delete flag.
					foreach (var dokActionLog in bestellung.ActionLog.Where(dokActionLog => dokActionLog != null && dokActionLog.Source_ID_DokumentBestellung == bestellung.ID))
					{
						ActionLog.UpdateInsertDelete(dokActionLog);
						var log = dokActionLog;
						if (!log._DELETE)
						{
							if (!StaticTables.Actionlog.Collection.Contains(log))
							{
								StaticTables.Actionlog.Collection.Add(log);
							}
						}
						else
						{
							if (StaticTables.Actionlog.Collection.Contains(log))
							{
								StaticTables.Actionlog.Collection.Remove(log);
							}
						}
					}

					foreach (var status in from status in bestellung.DokumentStatus where status != null select status)
					{
						DatensatzInformation.UpdateInsertDelete(status);
						var no = status;
						if (!no._DELETE)
						{
							if (!StaticTables.DatensatzInformationen.Collection.Contains(no))
							{
								StaticTables.DatensatzInformationen.Collection.Add(no);
							}
						}
						else
						{
							if (StaticTables.DatensatzInformationen.Collection.Contains(no))
							{
								StaticTables.DatensatzInformationen.Collection.Remove(no);
							}
						}
					}


					// A new order has no stored positions to compare against, so the cleanup below
					// is skipped.
					if (isInsert)
						return;

					if (isDelete)
					{
						foreach (var position in bestellung.Positionen)
						{
							position._DELETE = true;
							DokumentBestellungPosition.UpdateInsertDelete((TableDescription.DokumentBestellungPosition)position);
						}
					}

					// Loads the stored version and deletes every old position whose ID is missing
					// from the current list, so positions removed in memory are also removed from
					// the table.
					TableDescription.DokumentBestellung oldBestellung = DokumentBestellung.First(bestellung.ID);
					if (oldBestellung == null) return;

					var deleteSequence = from altePosition in oldBestellung.Positionen where
						bestellung.Positionen.All(neuePosition => neuePosition.ID != altePosition.ID) select altePosition;

					foreach (var position in deleteSequence)
					{
						position._DELETE = true;
						DokumentBestellungPosition.UpdateInsertDelete((TableDescription.DokumentBestellungPosition)position);
					}
				}
				catch (Exception e)
				{
					Logger.Warning("BGW-TC - DAL.DokumentBestellung " + bestellung.Betreff + "Fehler: " + e);
					ExceptionHandler.Handler.HandleException(e);
				}
			};
			// End pairs with the Activate call at the start of DoWork.
			bw.RunWorkerCompleted += (sender, args) =>
			{
				BackgroundWorkerHandler.End();
			};
			bw.RunWorkerAsync();

			return bestellung.ID;
		}

		public static TableDescription.DokumentBestellung GetOne(int id)
		{
			ObservableCollection<TableDescription.DokumentBestellung> searchResult = table.Get(@"ID = " + id);
			// Throws if more than one row matches; returns null if none does.
			return searchResult.SingleOrDefault();
		}
	}
}
