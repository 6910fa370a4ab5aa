/*
 * Describes an order-document line item. It adds the key of its order and resolves the parent
 * order lazily from the in-memory StaticTables.Bestellungen collection. It can reload its own
 * column values from the database through the DAL. The key can be set through the notifying
 * property or silently through SetDokumentBestellung, and the Dokument getter caches whichever
 * order it first finds for that key.
 */
using WelleNex.DbModel.DAL;
using System.ComponentModel;
using System.Linq;
using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Datendefinition der entsprechenden Datenbanktabelle (wird per Codegenerator erstellt).
    /// </summary>
    [Serializable]
    public class DokumentBestellungPosition : DokumentPosition
    {
        #region Fields (1) 

        private int _idDokumentBestellung;

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Delegates to the init overload with false, which passes that flag on to the
        /// DokumentPosition base.
        /// </summary>
        public DokumentBestellungPosition()
            : this(false)
        {
        }

        public DokumentBestellungPosition(bool init)
            : base(init)
        {
        }

        /// <summary>
        /// Starts from an uninitialised base and then copies the values of an existing generic
        /// position onto this instance.
        /// </summary>
        public DokumentBestellungPosition(DokumentPosition oBASE)
            : base(false)
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

        #endregion Constructors 

        #region Properties (2) 


        /// <summary>
        /// <para>Sql type: INTEGER NOT NULL</para>
        /// </summary>
        /// <returns>INTEGER</returns>
        [DisplayName("ID_DokumentBestellung")]
        public int ID_DokumentBestellung
        {
            get { return _idDokumentBestellung; }
            set
            {
                // PropertyChanged is raised only when the key actually changes.
                if (_idDokumentBestellung != value)
                {
                    _idDokumentBestellung = value;
                    OnPropertyChanged("ID_DokumentBestellung");
                }
            }
        }


        /// <summary>
        /// Returns the dokument
        /// </summary>
        public override Dokument Dokument
        {
            // Caches the first order whose ID matches. If none matches, the cache stays null and
            // the lookup runs again on the next read. A found order stays cached after
            // ID_DokumentBestellung changes, until the setter replaces it.
            get { return (_dokument = _dokument ?? StaticTables.Bestellungen.Collection.FirstOrDefault(bestellung => bestellung.ID == ID_DokumentBestellung)); }
            set { _dokument = value; }
        }

        #endregion Properties 

        #region Methods (4) 

        // Public Methods (4) 
        public override bool Refresh()
        {
            // Loads this row again by ID; false means no row came back and nothing was changed.
            var item = DAL.DokumentBestellungPosition.GetOne(ID);

            if (item != null)
            {
                // Only readable and writable properties of a database-supported type are taken
                // from the loaded item and set on this instance.
                var itemProperties = item.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite
                                                                            && DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var pInItem in itemProperties)
                {
                    pInItem.SetValue(this, pInItem.GetValue(item));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            return false;
        }

        #endregion Methods 

        public void SetDokumentBestellung(int id)
        {
            // Writes the backing field directly, so unlike the property setter no PropertyChanged
            // event is raised.
            _idDokumentBestellung = id;
        }
    }
}
