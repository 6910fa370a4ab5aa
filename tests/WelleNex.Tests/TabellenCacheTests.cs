/*
 * Checks when TableHandler reloads its cached collection. Three delegates stand in for the
 * database: one returns a checksum, one a full copy of _tabelle, and one only the rows with an ID
 * above the given one. The tests change _tabelle and _pruefsumme between calls to Refresh and
 * watch what reaches the collection.
 */
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using Xunit;

namespace WelleNex.Tests
{
    public class TabellenCacheTests
    {
        private long _pruefsumme = 1;
        /// <summary>
        /// The table starts with one row of ID 1, read under checksum 1.
        /// </summary>
        private readonly ObservableCollection<Setting> _tabelle = new ObservableCollection<Setting> { new Setting { ID = 1 } };

        private TableHandler<Setting> Handler()
        {
            return new TableHandler<Setting>(() => _pruefsumme,
                () => new ObservableCollection<Setting>(_tabelle),
                id => new ObservableCollection<Setting>(_tabelle.Where(x => x.ID > id)));
        }

        [Fact]
        public void StandardLaedtNurNachGeaenderterPruefsummeUndBehaeltDieCollection()
        {
            var handler = Handler();
            var collection = handler.Collection;
            _tabelle.Add(new Setting { ID = 2 });

            // An unchanged checksum means no reload, so row 2 stays out and Refresh returns false.
            Assert.False(handler.Refresh());
            Assert.Single(collection);

            _pruefsumme = 2;
            Assert.True(handler.Refresh());
            // After the checksum changes, the handler fills its existing collection in place
            // rather than replacing it.
            Assert.Same(collection, handler.Collection);
            Assert.Equal(2, collection.Count);
        }

        [Fact]
        public void NurNeuesHaengtHoehereIdsAnUndErzwingenLaedtImmer()
        {
            var handler = Handler();
            var erster = handler.Collection.Single();
            _tabelle.Add(new Setting { ID = 2 });

            Assert.True(handler.Refresh(RefreshArt.NurNeues));
            // NurNeues appends only the higher ID and keeps the existing object; a second call
            // finds nothing new and returns false.
            Assert.Same(erster, handler.Collection[0]);
            Assert.False(handler.Refresh(RefreshArt.NurNeues));

            // Erzwingen reloads even though the checksum never changed.
            Assert.True(handler.Refresh(RefreshArt.Erzwingen));
            Assert.Equal(new[] { 1, 2 }, handler.Collection.Select(x => x.ID));
        }
    }
}
