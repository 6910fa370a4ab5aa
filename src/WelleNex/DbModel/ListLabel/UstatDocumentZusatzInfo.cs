/*
 * Copies a record's comment, creation time, reminder flag and reminder date into report
 * properties, reading every field from the given DatensatzInformation.
 */
using System;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
	class UstatDocumentZusatzInfo
	{
        public UstatDocumentZusatzInfo(DatensatzInformation datasetinfo)
        {
            Kommentar = datasetinfo.Comment;
            ErstellungsDatum = datasetinfo.CreateTime;
            ZeigeErinnerung = datasetinfo.ShowErinnerung;
            ErinnerungsDatum = datasetinfo.ShowErinnerungDate;
        }

	    public string Kommentar { get; set; }
	    public DateTime? ErstellungsDatum { get; set; }
	    public bool ZeigeErinnerung { get; set; }
	    public DateTime? ErinnerungsDatum { get; set; }
	}
}
