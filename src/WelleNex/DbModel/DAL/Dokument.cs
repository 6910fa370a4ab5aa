/*
 * Reads document rows as a DataTable and passes changes of a document to the list view for its
 * concrete type. GetDataTable reads either a whole table or only the rows of one customer. Update
 * checks which of six document types the object has. It then hands the new and the previous
 * version to the helper of the matching list view instance as an update action.
 */
using System.Data;
using WelleNex.DbModel.TableDescription;
using WelleNex.ListViews.Documents;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Wird von DAL-Tables Dokuement-Angebot, Auftrag,... verwendet
    /// </summary>
    public static class Dokument
    {
        public static DataTable GetDataTable(string tableName, int idCustomer)
        {
            DataTable dataTable;

            // -1 means no customer filter, so the whole table is read; any other value adds a
            // condition such as "ID_Customer = 42" for idCustomer 42.
            if (idCustomer != -1)
            {
                dataTable =
                    DalBase.SQL_select_DataTable(DbSyntax.DbSelect(
                        null,
                        tableName,
                        new[] { $"ID_Customer = {idCustomer}" },
                        null,
                        null
                        ));
            }
            else
            {
                dataTable =
                    DalBase.SQL_select_DataTable(DbSyntax.DbSelect(tableName));
            }
            return dataTable;
        }

        public static void Update(TableDescription.Dokument dokument, TableDescription.Dokument oldDokument)
        {
            // Each as-cast yields null unless the document has that type; the checks below are
            // separate ifs, not an else-if chain.
            TableDescription.DokumentAngebot angebot = dokument as TableDescription.DokumentAngebot;
            TableDescription.DokumentAuftrag auftrag = dokument as TableDescription.DokumentAuftrag;
            TableDescription.DokumentBestellung bestellung = dokument as TableDescription.DokumentBestellung;
            TableDescription.DokumentGutschrift gutschrift = dokument as TableDescription.DokumentGutschrift;
            TableDescription.DokumentLieferschein lieferschein = dokument as TableDescription.DokumentLieferschein;
            TableDescription.DokumentRechnung rechnung = dokument as TableDescription.DokumentRechnung;

            // A document of none of the six types is only logged and nothing is updated.
            if (angebot == null && auftrag == null && bestellung == null && gutschrift == null && lieferschein == null &&
                rechnung == null)
            {
                Logger.Error("Unknown Document");
                return;
            }

            if (angebot != null)
            {
                // oldDokument is cast directly, so it must be of the same type as dokument or
                // null; any other type throws InvalidCastException.
                OffersListView.Instance.Helper.DoInsertUpdateDelete(angebot, Extensions.Lists.ElementAction.Update, (TableDescription.DokumentAngebot)oldDokument);
            }
            if (auftrag != null)
            {
                OrderConfirmationsListView.Instance.Helper.DoInsertUpdateDelete(auftrag, Extensions.Lists.ElementAction.Update, (TableDescription.DokumentAuftrag)oldDokument);
            }
            if (bestellung != null)
            {
                OrdersListView.Instance.Helper.DoInsertUpdateDelete(bestellung, Extensions.Lists.ElementAction.Update, (TableDescription.DokumentBestellung)oldDokument);
            }
            if (gutschrift != null)
            {
                CreditNotesListView.Instance.Helper.DoInsertUpdateDelete(gutschrift, Extensions.Lists.ElementAction.Update, (TableDescription.DokumentGutschrift)oldDokument);
            }
            if (lieferschein != null)
            {
                DeliveryNotesListView.Instance.Helper.DoInsertUpdateDelete(lieferschein, Extensions.Lists.ElementAction.Update, (TableDescription.DokumentLieferschein)oldDokument);
            }
            if (rechnung != null)
            {
                InvoicesListView.Instance.Helper.DoInsertUpdateDelete(rechnung, Extensions.Lists.ElementAction.Update, (TableDescription.DokumentRechnung)oldDokument);
            }
        }
    }
}
