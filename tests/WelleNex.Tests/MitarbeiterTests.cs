/*
 * Checks which employee AnzumeldenderMitarbeiter picks when there is no password: the one whose
 * last login succeeded for this machine user, else the administrator. Speichern writes each change
 * and forces a refresh of the cached Employees, so the next call sees it.
 */
using System;
using WelleNex.Common;
using WelleNex.DbModel;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    public class MitarbeiterTests
    {
        [Fact]
        public void OhnePasswortWirdDerGemerkteSonstDerErsteAdministratorAngemeldet()
        {
            Testumgebung.NeueOrdner();
            var start = StartInitModel.Instance;
            Assert.True(start.DatenbankBereitstellen());
            var kassier = Speichern(new Db.Employee { Vorname = "Kurt", Nachname = "Kassier" });
            var admin = Speichern(new Db.Employee { Vorname = "Anna", Nachname = "Admin", IstAdmin = true });
            // A remembered login under another Maschine value must be ignored.
            Speichern(new Db.Employee { Vorname = "Fremd", Nachname = "Gemerkt", LetzteLoginErfolg = true, Maschine = "jemand-anderer" });

            Assert.Equal(admin.ID, start.AnzumeldenderMitarbeiter().ID);

            kassier.LetzteLoginErfolg = true;
            // Maschine is matched against Environment.UserName.
            kassier.Maschine = Environment.UserName;
            Speichern(kassier);
            Assert.Equal(kassier.ID, start.AnzumeldenderMitarbeiter().ID);

            // A former employee is skipped even when remembered, so the choice falls back to the
            // administrator.
            kassier.IstAusgetreten = true;
            Speichern(kassier);
            Assert.Equal(admin.ID, start.AnzumeldenderMitarbeiter().ID);
        }

        private static Db.Employee Speichern(Db.Employee employee)
        {
            DbModel.DAL.Employee.UpdateInsertDelete(employee);
            StaticTables.Employees.Refresh(RefreshArt.Erzwingen);
            return employee;
        }
    }
}
