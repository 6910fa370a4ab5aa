/*
 * Static data-access helpers for the DokumentBestellungPosition table: they read rows by where
 * filters through a shared DalTable and save them by table name through DalBase. Deletion sets the
 * _DELETE flag and reuses the save path. Saving reports the position's own ID afterwards.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
	public static class DokumentBestellungPosition
	{
		private static readonly DalTable<TableDescription.DokumentBestellungPosition> table =
			new DalTable<TableDescription.DokumentBestellungPosition>("DokumentBestellungPosition");

		public static ObservableCollection<TableDescription.DokumentBestellungPosition> GetHigherIdThen(int x)
		{
			// With x = 10 the filter becomes "ID > 10".
			return table.Get("ID > " + x);
		}

		public static long Checksum()
		{
			return table.Checksum();
		}

		public static DataTable GetDataTable(string addWhere = "")
		{
			// The extra filter and this table's name are passed on to DokumentPositionen.
			return DokumentPositionen.GetDataTable(table.TableName, addWhere);
		}


		public static ObservableCollection<TableDescription.DokumentBestellungPosition> Get(string where = "")
		{
			return table.Get(where);
		}


		public static void Delete(TableDescription.DokumentBestellungPosition position)
		{
			// Marks the position deleted before the shared save path runs.
			position._DELETE = true;
			UpdateInsertDelete(position);
		}

		public static int UpdateInsertDelete(TableDescription.DokumentBestellungPosition position)
		{
			// A null position saves nothing and returns 0.
			if (position == null) {
				return 0;
			}
			// DalBase's return value is discarded; the result is position.ID read after the call.
			DalBase.UpdateInsertDelete(table.TableName, position, false);
			return position.ID;
		}

		public static TableDescription.DokumentBestellungPosition GetOne(int id)
		{
			// Null for no match; throws if more than one row has this ID.
			return table.Get("ID = " + id).SingleOrDefault();
		}
	}
}
