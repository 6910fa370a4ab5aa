/*
 * Selects, from the cached DatensatzInformationen table, the entries whose reminder is switched on
 * and whose reminder date is today or earlier.
 */
using WelleNex.DbModel.TableDescription;
using System.Collections.Generic;
using WelleNex.DbModel;
using System.Linq;

namespace WelleNex.Common
{
    public static class DatensatzInformationen
    {
        public static IEnumerable<DatensatzInformation> GetAktuelleDatensatzInformationen()
        {
            // Deferred query, so Today is read when the result is enumerated, not when this method
            // is called.
            return (from erinnerung in StaticTables.DatensatzInformationen.Collection
                    where erinnerung.ShowErinnerungDate != null && erinnerung.ShowErinnerung == true &&
                    System.DateTime.Today >= erinnerung.ShowErinnerungDate.Value
                    select erinnerung);
        }
    }
}
