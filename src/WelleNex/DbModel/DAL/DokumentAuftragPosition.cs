/*
 * Static data-access helpers for the DokumentAuftragPosition table: they read rows by raw where
 * filters and write changes through one shared DalTable. DokumentAuftrag.UpdateInsertDelete calls
 * this class to save and delete its positions.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
	public static class DokumentAuftragPosition
	{
		private static readonly DalTable<TableDescription.DokumentAuftragPosition> table =
			new DalTable<TableDescription.DokumentAuftragPosition>("DokumentAuftragPosition");

		public static long Checksum()
		{
			return table.Checksum();
		}

		public static ObservableCollection<TableDescription.DokumentAuftragPosition> GetHigherIdThen(int x)
		{
			return table.Get("ID > " + x);
		}

		/// <summary>
		/// The extra filter and this table's name are passed on to DokumentPositionen.
		/// </summary>
		public static DataTable GetDataTable(string addWhere = "")
		{
			return DokumentPositionen.GetDataTable(table.TableName, addWhere);
		}


		/// <summary>
		/// The where string is passed through unchanged.
		/// </summary>
		public static ObservableCollection<TableDescription.DokumentAuftragPosition> Get(string where = "")
		{
			return table.Get(where);
		}


		public static void Delete(TableDescription.DokumentAuftragPosition position)
		{
			// Sets the delete flag, then lets the normal save path remove the row.
			position._DELETE = true;
			UpdateInsertDelete(position);
		}

		public static int UpdateInsertDelete(TableDescription.DokumentAuftragPosition position)
		{
			// A null position saves nothing and returns 0.
			if (position == null) {
				return 0;
			}
			// Returns whatever DalTable.UpdateInsertDelete returns for this position.
			return table.UpdateInsertDelete(position);
		}

		public static TableDescription.DokumentAuftragPosition GetOne(int id)
		{
			// Null for no match; throws if more than one row has this ID.
			return table.Get("ID = " + id).SingleOrDefault();
		}
	}
}
